/*
 * On a worker thread, walks the files and folders chosen for sending and builds a FileList tree of
 * Item entries, with ids, parent paths, sizes and MIME types. The tree is then serialized to JSON.
 * PathList records the walk as PathInfo steps: a folder, its contents depth-first, then a ".."
 * step back. Counts per content type and one history record per top-level item are gathered along
 * the way. Callers wait on the handle before reading any result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using ShareLink.History;
using ShareLink.Utility;

namespace ShareLink.Transfer
{
    /// <summary>
    /// One step of the walk. It is either a file path with its MIME type, a folder name, or a ".."
    /// back step, and the last two have a null type.
    /// </summary>
    class PathInfo
    {
        public string path;
        public string mimeType;
        public PathType type;

        public PathInfo(string path, string mimeType, PathType type)
        {
            this.path = path;
            this.mimeType = mimeType;
            this.type = type;
        }
    }

    class FileListGenerator
    {
        private const string TAG = "FileListGenerator";

        private FileList list;
        private List<PathInfo> PathList;
        /// <summary>
        /// Created with the object. The other results stay null until the worker thread assigns
        /// them.
        /// </summary>
        private Dictionary<ContentType, int> FileTypeDictionary = new Dictionary<ContentType, int>();
        private Queue<HistorySQLiteItem> HistoryQueue;

        private string JsonFileList;
        /// <summary>
        /// Builds the list on a worker thread. No getter may be read until ewh is signalled. ewh is
        /// signalled even when a file or folder cannot be read; GetJson then returns null.
        /// </summary>
        public FileListGenerator(String sid, String sname, String suuid, List<SendItem> files, EventWaitHandle ewh)
        {
            // An exception ends the walk, and the lists keep what was added before it.
            new Thread(() =>
                {
                    try
                    {
                        list = new FileList(sid, sname, suuid);
                        PathList = new List<PathInfo>();
                        HistoryQueue = new Queue<HistorySQLiteItem>();
                        parseFileListIntoFileInfos(files);
                        // JsonFileList is assigned only when the whole walk succeeded.
                        JsonFileList = JsonConvertor.SerializeToString<FileList>(list);
                    }
                    catch (Exception e)
                    {
                        BRIVERIADebug.WriteLine(LogType.Error, TAG, e.ToString());
                    }
                    ewh.Set();
                }).Start();
        }

        public double GetTotalSize()
        {
            // The sum of the top-level item lengths; each folder already carries the total of its
            // contents.
            return list.totalSize;
        }

        public string GetJson()
        {
            return JsonFileList;
        }
        
        public List<PathInfo> GetFileList()
        {
            return PathList;
        }

        public Queue<HistorySQLiteItem> GetHistoryQueue()
        {
            return HistoryQueue;
        }

        public Dictionary<ContentType, int> GetFileType()
        {
            return FileTypeDictionary;
        }

        private void parseFileListIntoFileInfos(List<SendItem> files)
        {
            List<Item> items = new List<Item>();
            BRIVERIADebug.WriteLine(LogType.Info, TAG, "parse file path...");

            // Top-level items have an empty parent and get the ids "0", "1", and so on.
            string parent = "";
            for (int i = 0; i < files.Count; i++)
            {
                SendItem item = files[i];
                Item newItem = null;

                if (item.IsDirectory)
                {
                    newItem = GenerateDirectory(item.FullName, parent, i.ToString());
                }
                else
                {
                    newItem = GenerateFile(item.FullName, parent, i.ToString());
                }
                
                list.totalSize += newItem.length;
                items.Add(newItem);

                // One history record per top-level item, with the size computed above.
                HistoryQueue.Enqueue(new HistorySQLiteItem(item.Name, item.IsDirectory ? FileType.Directory : FileType.File,
                    item.FullName, newItem.length, StatusType.Cancelled, ModeType.Send, TransferStateMachine.RemoteName, DateTime.Now.Ticks));
                // After each top-level item's steps, a null entry is added to PathList.
                PathList.Add(null);
            }
            list.items = items;
        }

        /// <summary>
        /// Child ids extend the folder id with "-" and a position: subfolders first, then files
        /// numbered after them, then ".." last. For example, folder "2" with two subfolders and
        /// three files gives "2-0" and "2-1", then "2-2" to "2-4", then "2-5".
        /// </summary>
        private Item GenerateDirectory(string path, string parent, string id)
        {
            DirectoryInfo info = new DirectoryInfo(path);
            // For folders only the name is stored, while files store their full path.
            PathList.Add(new PathInfo(info.Name, null, PathType.Directory));

            Item item = new Item(id, (int) ContentType.TYPE_FOLDER, info.Name, parent, ConstantValue.MIME_FOLDER);
            if (FileTypeDictionary.ContainsKey(ContentType.TYPE_FOLDER))
            {
                FileTypeDictionary[ContentType.TYPE_FOLDER] += 1;
            }
            else
            {
                FileTypeDictionary.Add(ContentType.TYPE_FOLDER, 1);
            }

            int i = 0;
            int j = 0;
            List<Item> subitems = new List<Item>();
            Item subitem = null;

            // Parent paths build up from the top, for example "/Photos" and then "/Photos/2020".
            parent = parent + "/" + info.Name;
            id = id + "-";

            string[] dirs = Directory.GetDirectories(path);
            if (dirs != null && dirs.Length > 0)
            {
                for (; i < dirs.Length; i++)
                {
                    subitem = GenerateDirectory(dirs[i], parent, id + i);
                    // A folder's length is the sum of its subfolders and files.
                    item.length += subitem.length;
                    subitems.Add(subitem);
                }
            }

            string[] files = Directory.GetFiles(path);
            if (files != null && files.Length > 0)
            {
                for (j = 0; j < files.Length; j++)
                {
                    subitem = GenerateFile(files[j], parent, id + (i + j));
                    item.length += subitem.length;
                    subitems.Add(subitem);
                }
            }
            
            // Each folder's content ends with a ".." in both PathList and the item tree, so the
            // receiver steps back to the enclosing folder.
            PathList.Add(new PathInfo("..", null, PathType.Back));
            subitems.Add(new Item(id + (i + j), (int)ContentType.TYPE_FOLDER, "..", parent, ConstantValue.MIME_FOLDER));
            item.items = subitems;


            return item;
        }

        private Item GenerateFile(string path, string parent, string id)
        {
            
            FileInfo info = new FileInfo(path);
            // The type is looked up from the file extension alone.
            string mimeType = System.Web.MimeMapping.GetMimeMapping(info.Name);
            PathList.Add(new PathInfo(path, mimeType, PathType.File));

            ContentType type = ContentType.TYPE_FILE;
            // The prefix checks ignore case; any other type counts as TYPE_FILE.
            if (mimeType != null && mimeType.ToLower().StartsWith("video"))
            {
                type = ContentType.TYPE_VIDEO;
            }
            else if (mimeType != null && mimeType.ToLower().StartsWith("audio"))
            {
                type = ContentType.TYPE_AUDIO;
            }
            else if (mimeType != null && mimeType.ToLower().StartsWith("image"))
            {
                type = ContentType.TYPE_IMAGE;
            }

            if (FileTypeDictionary.ContainsKey(type))
            {
                FileTypeDictionary[type] += 1;
            }
            else
            {
                FileTypeDictionary.Add(type, 1);
            }

            return new Item(id, (int) type, info.Name, parent, info.Length, mimeType);
        }
    }
}
