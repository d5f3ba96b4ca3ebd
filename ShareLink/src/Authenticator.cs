/// <summary>
/// Supplies user names and passwords for OBEX authentication. Sessions are always given null, so
/// a digest is then made over an empty password (ObexSession).
/// </summary>
public class Authenticator
{
}
