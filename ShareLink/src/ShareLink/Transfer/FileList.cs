/*
 * Describes the contents of one transfer as data-contract classes: FileList and SerializedFileList
 * carry the same sender, session, version and total-size fields and differ only in their item
 * type, while Item nests child Items through its own items list to form a tree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ShareLink.Transfer
{
    [DataContract]
    public class FileList
    {
        private List<Item> _items;

        public FileList()
        {
        }

        /// <summary>
        /// Sets version to "1.0" and totalSize to 0 but leaves items null, so callers must assign a
        /// list before adding entries.
        /// </summary>
        public FileList(string sID, string sName, string sUUID)
        {
            version = "1.0";
            senderID = sID;
            senderName = sName;
            sessionUUID = sUUID;
            totalSize = 0;
        }

        /// <summary>
        /// Each DataMember uses its property name as the serialized member name, so renaming a
        /// property changes the serialized form.
        /// </summary>
        [DataMember]
        public string version { get; set; }

        [DataMember]
        public string senderID { get; set; }

        [DataMember]
        public string senderName { get; set; }

        [DataMember]
        public string sessionUUID { get; set; }

        [DataMember]
        public double totalSize { get; set; }

        [DataMember]
        public List<Item> items
        {
            get { return _items; }
            set { _items = value; }
        }
    }

    [DataContract]
    public class SerializedFileList
    {
        private List<SerializedItem> _items;

        public SerializedFileList()
        {
        }

        [DataMember]
        public string version { get; set; }

        [DataMember]
        public string senderID { get; set; }

        [DataMember]
        public string senderName { get; set; }

        [DataMember]
        public string sessionUUID { get; set; }

        [DataMember]
        public double totalSize { get; set; }

        [DataMember]
        public List<SerializedItem> items
        {
            get { return _items; }
            set { _items = value; }
        }
    }

    [DataContract]
    public class Item
    {
        private List<Item> _items;

        public Item()
        {
        }

        /// <summary>
        /// This overload sets length to 0; the other one takes it explicitly.
        /// </summary>
        public Item(string id, int type, string name, string folder, string mime)
        {
            this.id = id;
            SLType = type;
            this.name = name;
            this.folder = folder;
            length = 0;
            MimeType = mime;
        }

        public Item(string id, int type, string name, string folder, long length, string mime)
        {
            this.id = id;
            SLType = type;
            this.name = name;
            this.folder = folder;
            this.length = length;
            MimeType = mime;
        }

        [DataMember]
        public string id { get; set; }

        [DataMember]
        public int SLType { get; set; }

        [DataMember]
        public string MimeType { get; set; }

        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string folder { get; set; }

        [DataMember]
        public long length { get; set; }

        /// <summary>
        /// Child items of the same type, so an Item can contain nested Items; null unless assigned.
        /// </summary>
        [DataMember]
        public List<Item> items
        {
            get { return _items; }
            set { _items = value; }
        }
    }
}
