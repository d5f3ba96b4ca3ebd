/// <summary>
/// MIME type strings used by the transfer code to mark sending lists, plain file data and folders.
/// </summary>
public class ConstantValue
{
	public const string MIME_FILELIST = "application/com.briveria.sharelink.sendinglist";
	public const string MIME_OCT_STREAM = "application/octet-stream";
	public const string MIME_FOLDER = "application/com.briveria.sharelink.folder";
}
