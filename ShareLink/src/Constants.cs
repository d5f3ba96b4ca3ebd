/// <summary>
/// Holds the shared names, codes and switches used across the transfer code: intent action and
/// extra keys, handover status and direction codes, media-scan and batch states, debug flags,
/// preference names, and the MIME type lists for outbound and inbound sharing. Most values are
/// compile-time constants. The type lists and the file name separator are plain static fields, so
/// other code reads them at run time.
/// </summary>
public class Constants
{
    public const string TAG = "BluetoothOpp";
    public const string ACTION_RETRY = "android.btopp.intent.action.RETRY";
    public const string ACTION_OPEN = "android.btopp.intent.action.OPEN";
    public const string ACTION_OPEN_OUTBOUND_TRANSFER = "android.btopp.intent.action.OPEN_OUTBOUND";
    public const string ACTION_OPEN_INBOUND_TRANSFER = "android.btopp.intent.action.OPEN_INBOUND";
    public const string ACTION_OPEN_RECEIVED_FILES = "android.btopp.intent.action.OPEN_RECEIVED_FILES";
    public const string ACTION_WHITELIST_DEVICE = "android.btopp.intent.action.WHITELIST_DEVICE";
    public const string ACTION_STOP_HANDOVER = "android.btopp.intent.action.STOP_HANDOVER_TRANSFER";
    public const string EXTRA_SHOW_ALL_FILES = "android.btopp.intent.extra.SHOW_ALL";
    public const string ACTION_LIST = "android.btopp.intent.action.LIST";
    public const string ACTION_HANDOVER_SEND = "android.btopp.intent.action.HANDOVER_SEND";
    public const string ACTION_HANDOVER_SEND_MULTIPLE = "android.btopp.intent.action.HANDOVER_SEND_MULTIPLE";
    public const string ACTION_HANDOVER_STARTED = "android.btopp.intent.action.BT_OPP_HANDOVER_STARTED";
    public const string ACTION_BT_OPP_TRANSFER_PROGRESS = "android.btopp.intent.action.BT_OPP_TRANSFER_PROGRESS";
    public const string ACTION_BT_OPP_TRANSFER_DONE = "android.btopp.intent.action.BT_OPP_TRANSFER_DONE";
    public const string EXTRA_BT_OPP_TRANSFER_STATUS = "android.btopp.intent.extra.BT_OPP_TRANSFER_STATUS";
    public const string EXTRA_BT_OPP_ADDRESS = "android.btopp.intent.extra.BT_OPP_ADDRESS";
    public const string EXTRA_BT_OPP_OBJECT_COUNT = "android.btopp.intent.extra.BT_OPP_OBJECT_COUNT";
    /// <summary>
    /// A count of -1 can't be a real object count, so this value marks that no count header was
    /// available.
    /// </summary>
    public const int COUNT_HEADER_UNAVAILABLE = -1;
    /// <summary>
    /// Success is 0 and failure is 1, so a zeroed status reads as success.
    /// </summary>
    public const int HANDOVER_TRANSFER_STATUS_SUCCESS = 0;
    public const int HANDOVER_TRANSFER_STATUS_FAILURE = 1;
    public const string EXTRA_BT_OPP_TRANSFER_DIRECTION = "android.btopp.intent.extra.BT_OPP_TRANSFER_DIRECTION";
    /// <summary>
    /// Incoming is 0 and outgoing is 1, so these two codes are the only direction values defined
    /// here.
    /// </summary>
    public const int DIRECTION_BLUETOOTH_INCOMING = 0x0;
    public const int DIRECTION_BLUETOOTH_OUTGOING = 0x1;
    public const string EXTRA_BT_OPP_TRANSFER_ID = "android.btopp.intent.extra.BT_OPP_TRANSFER_ID";
    public const string EXTRA_BT_OPP_TRANSFER_PROGRESS = "android.btopp.intent.extra.BT_OPP_TRANSFER_PROGRESS";
    public const string EXTRA_BT_OPP_TRANSFER_URI = "android.btopp.intent.extra.BT_OPP_TRANSFER_URI";
    public const string EXTRA_BT_OPP_TRANSFER_MIMETYPE = "android.btopp.intent.extra.BT_OPP_TRANSFER_MIMETYPE";
    public const string HANDOVER_STATUS_PERMISSION = "com.android.permission.HANDOVER_STATUS";
    public const string EXTRA_CONNECTION_HANDOVER = "com.android.intent.extra.CONNECTION_HANDOVER";
    public const string ACTION_HIDE = "android.btopp.intent.action.HIDE";
    public const string ACTION_COMPLETE_HIDE = "android.btopp.intent.action.HIDE_COMPLETE";
    public const string ACTION_INCOMING_FILE_CONFIRM = "android.btopp.intent.action.CONFIRM";
    public const string THIS_PACKAGE_NAME = "com.android.bluetooth";
    public const string MEDIA_SCANNED = "scanned";
    /// <summary>
    /// The three scan states are numbered 0 to 2, with not scanned at 0, so a zeroed value reads as
    /// not yet scanned.
    /// </summary>
    public const int MEDIA_SCANNED_NOT_SCANNED = 0x0;
    public const int MEDIA_SCANNED_SCANNED_OK = 0x1;
    public const int MEDIA_SCANNED_SCANNED_FAILED = 0x2;
    public const string DEFAULT_STORE_SUBDIR = "/bluetooth";
    /// <summary>
    /// These switches are const, so any branch on them is fixed when the code is compiled; here
    /// DEBUG is on and every other switch is off.
    /// </summary>
    public const bool DEBUG = true;
    public const bool VERBOSE = false;
    public const bool USE_TCP_DEBUG = false;
    public const bool USE_TCP_SIMPLE_SERVER = false;
    public const int TCP_DEBUG_PORT = 6500;
    public const bool USE_EMULATOR_DEBUG = false;
    public const int MAX_RECORDS_IN_DATABASE = 0x3E8;
    /// <summary>
    /// Batch states run 0 to 3 in the order pending, running, finished, failed.
    /// </summary>
    public const int BATCH_STATUS_PENDING = 0x0;
    public const int BATCH_STATUS_RUNNING = 0x1;
    public const int BATCH_STATUS_FINISHED = 0x2;
    public const int BATCH_STATUS_FAILED = 0x3;
    public const string BLUETOOTHOPP_NAME_PREFERENCE = "btopp_names";
    public const string BLUETOOTHOPP_CHANNEL_PREFERENCE = "btopp_channels";
    public const int DISCOVERY_MAX_SIZE = 0x5DC;
    public static string[] ACCEPTABLE_SHARE_OUTBOUND_TYPES = new string[] {
        "image/*",
        "text/x-vcard"
    };
    /// <summary>
    /// Each direction has both an acceptable list and an unacceptable list.
    /// </summary>
    public static string[] UNACCEPTABLE_SHARE_OUTBOUND_TYPES = new string[] {
        "virus/*"
    };
    /// <summary>
    /// Inbound accepts many more types than outbound: media, plain and HTML text, zip, common
    /// office and PDF formats, and a custom application type at the end.
    /// </summary>
    public static string[] ACCEPTABLE_SHARE_INBOUND_TYPES = new string[] {
        "image/*",
        "video/*",
        "audio/*",
        "text/x-vcard",
        "text/plain",
        "text/html",
        "application/zip",
        "application/vnd.ms-excel",
        "application/msword",
        "application/vnd.ms-powerpoint",
        "application/pdf",
        "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
        "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
        "application/vnd.openxmlformats-officedocument.presentationml.presentation",
        "application/com.briveria.sharelink.sendinglist"
    };
    /// <summary>
    /// Calendar entries are the only type listed as refused inbound, while vCard text is accepted.
    /// </summary>
    public static string[] UNACCEPTABLE_SHARE_INBOUND_TYPES = new string[] {
        "text/x-vcalendar"
    };
    /// <summary>
    /// Unlike the string constants above, this is a mutable static field, so a change to it is seen
    /// by every reader.
    /// </summary>
    public static string filename_SEQUENCE_SEPARATOR = "-";
}
