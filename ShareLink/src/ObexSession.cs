using System;
using System.Security.Cryptography;

/// <summary>
/// Base of the server session: OBEX digest authentication. A challenge holds tag 0 nonce; a
/// response holds tag 0 digest, tag 1 user id and tag 2 nonce, the digest being MD5 of
/// nonce ":" password. No Authenticator supplies a password, so an empty one is used.
/// </summary>
public class ObexSession
{
    public Authenticator mAuthenticator;

    // The nonce this side last sent in a challenge
    public byte[] mChallengeDigest;

    /// <summary>
    /// Checks a response against the nonce this side sent; false when none was sent.
    /// </summary>
    public bool handleAuthResp(byte[] authResp)
    {
        if (mChallengeDigest == null)
        {
            return false;
        }
        byte[] digest = ObexHelper.getTagValue(0, authResp);
        return digest != null && Convert.ToBase64String(digest) == Convert.ToBase64String(makeDigest(mChallengeDigest));
    }

    /// <summary>
    /// Answers the challenge in header.mAuthChall: the response goes to header.mAuthResp.
    /// </summary>
    public void handleAuthChall(HeaderSet header)
    {
        byte[] nonce = ObexHelper.getTagValue(0, header.mAuthChall) ?? new byte[0];
        byte[] digest = makeDigest(nonce);
        byte[] response = new byte[4 + digest.Length + nonce.Length];
        response[0] = 0;
        response[1] = (byte)digest.Length;
        Array.Copy(digest, 0, response, 2, digest.Length);
        response[2 + digest.Length] = 2;
        response[3 + digest.Length] = (byte)nonce.Length;
        Array.Copy(nonce, 0, response, 4 + digest.Length, nonce.Length);
        header.mAuthResp = response;
    }

    private static byte[] makeDigest(byte[] nonce)
    {
        byte[] input = new byte[nonce.Length + 1];
        Array.Copy(nonce, input, nonce.Length);
        input[nonce.Length] = (byte)':';
        using (MD5 md5 = MD5.Create())
        {
            return md5.ComputeHash(input);
        }
    }
}
