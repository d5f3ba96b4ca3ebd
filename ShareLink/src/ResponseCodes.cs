/// <summary>
/// OBEX response codes. Each holds the final bit (0x80), so a code is sent as it stands.
/// </summary>
public sealed class ResponseCodes
{
    public const int OBEX_HTTP_CONTINUE = 0x90;

    public const int OBEX_HTTP_OK = 0xA0;
    public const int OBEX_HTTP_PARTIAL = 0xA6;

    public const int OBEX_HTTP_MULT_CHOICE = 0xB0;
    public const int OBEX_HTTP_USE_PROXY = 0xB5;

    public const int OBEX_HTTP_BAD_REQUEST = 0xC0;
    public const int OBEX_HTTP_UNAUTHORIZED = 0xC1;
    public const int OBEX_HTTP_FORBIDDEN = 0xC3;
    public const int OBEX_HTTP_NOT_ACCEPTABLE = 0xC6;
    public const int OBEX_HTTP_REQ_TOO_LARGE = 0xCE;
    public const int OBEX_HTTP_UNSUPPORTED_TYPE = 0xCF;

    public const int OBEX_HTTP_INTERNAL_ERROR = 0xD0;
    public const int OBEX_HTTP_NOT_IMPLEMENTED = 0xD1;
    public const int OBEX_HTTP_VERSION = 0xD5;
}
