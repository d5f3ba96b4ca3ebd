/// <summary>
/// Holds the shared constants for a transfer record (column names, intent actions, direction,
/// visibility and confirmation codes, numeric statuses) plus static predicates that sort a status
/// into HTTP-style bands.
/// </summary>
public sealed class BluetoothShare
{
    public const string PERMISSION_ACCESS = "android.permission.ACCESS_BLUETOOTH_SHARE";
    public const string TRANSFER_COMPLETED_ACTION = "android.btopp.intent.action.TRANSFER_COMPLETE";
    public const string INCOMING_FILE_CONFIRMATION_REQUEST_ACTION = "android.btopp.intent.action.INCOMING_FILE_NOTIFICATION";
    public const string USER_CONFIRMATION_TIMEOUT_ACTION = "android.btopp.intent.action.USER_CONFIRMATION_TIMEOUT";
    public const string URI = "uri";
    public const string FILENAME_HINT = "hint";
    public const string _DATA = "_data";
    public const string MIMETYPE = "mimetype";
    public const string DIRECTION = "direction";
    public const string DESTINATION = "destination";
    public const string VISIBILITY = "visibility";
    public const string USER_CONFIRMATION = "confirm";
    public const string STATUS = "status";
    public const string TOTAL_BYTES = "total_bytes";
    public const string CURRENT_BYTES = "current_bytes";
    public const string TIMESTAMP = "timestamp";

    public const int DIRECTION_OUTBOUND = 0;
    public const int DIRECTION_INBOUND = 1;

    /// <summary>
    /// Values stored under USER_CONFIRMATION describing whether a share was accepted, refused or
    /// left to time out.
    /// </summary>
    public const int USER_CONFIRMATION_PENDING = 0;
    public const int USER_CONFIRMATION_CONFIRMED = 1;
    public const int USER_CONFIRMATION_AUTO_CONFIRMED = 2;
    public const int USER_CONFIRMATION_DENIED = 3;
    public const int USER_CONFIRMATION_TIMEOUT = 4;
    public const int USER_CONFIRMATION_HANDOVER_CONFIRMED = 5;

    public const int VISIBILITY_VISIBLE = 0;
    public const int VISIBILITY_HIDDEN = 1;

    /// <summary>
    /// Statuses follow HTTP-style bands: 1xx in progress, 2xx success, 4xx and above failure; the
    /// predicates below test bands rather than single values.
    /// </summary>
    public const int STATUS_PENDING = 190;
    public const int STATUS_RUNNING = 192;
    public const int STATUS_SUCCESS = 200;
    public const int STATUS_BAD_REQUEST = 400;
    public const int STATUS_FORBIDDEN = 403;
    public const int STATUS_NOT_ACCEPTABLE = 406;
    public const int STATUS_LENGTH_REQUIRED = 411;
    public const int STATUS_PRECONDITION_FAILED = 412;
    public const int STATUS_CANCELED = 490;
    public const int STATUS_UNKNOWN_ERROR = 491;
    public const int STATUS_FILE_ERROR = 492;
    public const int STATUS_ERROR_NO_SDCARD = 493;
    public const int STATUS_ERROR_SDCARD_FULL = 494;
    public const int STATUS_UNHANDLED_OBEX_CODE = 495;
    public const int STATUS_OBEX_DATA_ERROR = 496;
    public const int STATUS_CONNECTION_ERROR = 497;

    private BluetoothShare()
    {
    }

    /// <summary>
    /// Covers 100 through 199, so both STATUS_PENDING (190) and STATUS_RUNNING (192) count as
    /// informational, while isStatusSuspended matches only 190.
    /// </summary>
    public static bool isStatusInformational(int status)
    {
        return (status >= 100 && status < STATUS_SUCCESS);
    }

    public static bool isStatusSuspended(int status)
    {
        return (status == STATUS_PENDING);
    }

    public static bool isStatusSuccess(int status)
    {
        return (status >= STATUS_SUCCESS && status < 300);
    }

    /// <summary>
    /// Any value from 400 to 599 counts, so every error constant here, 400 through 497, is both an
    /// error and a client error; none falls in the server band.
    /// </summary>
    public static bool isStatusError(int status)
    {
        return (status >= STATUS_BAD_REQUEST && status < 600);
    }

    public static bool isStatusClientError(int status)
    {
        return (status >= STATUS_BAD_REQUEST && status < 500);
    }

    public static bool isStatusServerError(int status)
    {
        return (status >= 500 && status < 600);
    }

    /// <summary>
    /// True for 200..299 or 400..599, meaning finished either way; for example 490 (canceled) is
    /// completed, while 192 (running) is not.
    /// </summary>
    public static bool isStatusCompleted(int status)
    {
        return (status >= STATUS_SUCCESS && status < 300)
            || (status >= STATUS_BAD_REQUEST && status < 600);
    }
}
