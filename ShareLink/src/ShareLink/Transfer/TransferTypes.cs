namespace ShareLink.Transfer
{
    public enum PathType
    {
        File,
        Directory,
        // Steps back to the parent folder
        Back
    }

    /// <summary>
    /// Item type sent in the file list; the receiver takes 7 as a folder.
    /// </summary>
    public enum ContentType
    {
        TYPE_FILE = 0,
        TYPE_IMAGE = 1,
        TYPE_VIDEO = 2,
        TYPE_AUDIO = 3,
        TYPE_FOLDER = 7
    }

    /// <summary>
    /// Stored as a byte in the history table; the history view opens 0 as a folder.
    /// </summary>
    public enum FileType : byte
    {
        Directory = 0,
        File = 1
    }

    /// <summary>
    /// Stored as a byte in the history table; any value but 0 is shown as cancelled.
    /// </summary>
    public enum StatusType : byte
    {
        Sucess = 0,
        Cancelled = 1
    }

    public enum ModeType : byte
    {
        Send = 0,
        Receive = 1
    }
}
