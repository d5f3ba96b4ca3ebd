using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ShareLink.Transfer
{
	// Custom type which has data serialized within the file.
	[DataContract]
	public class SerializedItem
	{
		/// <summary>
		/// Wire field names stay as declared because DataContract serializes members under their
		/// property names unless a Name is given, so renaming one changes the serialized data.
		/// </summary>
		[DataMember]
		public string id { get; set; }

		[DataMember]
		public int SLType { get; set; }

		[DataMember]
		public string MimeType { get; set; }

		// Note : For files.
		[DataMember]
		public string name { get; set; }

		// Note : For folder, item from the parent folder
		[DataMember]
		public string folder { get; set; }

		// Note : For files.
		[DataMember]
		public long length { get; set; }

		private List<string> _items;

		// Note : For Folders. This dictates if it is a folder.
		[DataMember]
		public List<string> items
		{
			get
			{
				return _items;
			}
			set
			{
				_items = value;
			}
		}
	}
}
