/*
 * Checks FileListGenerator, which signals the handle it is given once the send list is built. The
 * first test lays a small tree in a temp folder and waits for the signal. It then checks the total
 * size, the flat PUT order, the counts per content type, the history rows and the JSON that a
 * receiver parses back. The second test checks that the signal still comes when the only item does
 * not exist.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ShareLink.History;
using ShareLink.Transfer;
using ShareLink.Utility;
using Xunit;

namespace ShareLink.Tests
{
    [Collection("Engine")]
    public class EngineFileListGeneratorTests
    {
        /// <summary>
        /// Creates the parent folders and writes a zero-filled file of the given size.
        /// </summary>
        private static string Lay(string path, int size)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[size]);
            return path;
        }

        [Fact]
        public void SendListOfFilesAndNestedFoldersParsesBack()
        {
            EngineTestEnv.LayDeviceID();
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The sizes 3 + 7 + 11 + 5 give 26 in total, and dir holds 7 + 11 = 18.
            Lay(Path.Combine(root, "a.txt"), 3);
            Lay(Path.Combine(root, "dir", "sub", "song.mp3"), 7);
            Lay(Path.Combine(root, "dir", "b.txt"), 11);
            Lay(Path.Combine(root, "pic.png"), 5);
            // RemoteName is static; the history rows take it, as checked below.
            TransferStateMachine.RemoteName = "Peer";

            EventWaitHandle ready = new EventWaitHandle(false, EventResetMode.ManualReset);
            FileListGenerator generator = new FileListGenerator("uid", "Me", "session", new List<SendItem> {
                new SendItem(Path.Combine(root, "a.txt")),
                new SendItem(Path.Combine(root, "dir")),
                new SendItem(Path.Combine(root, "pic.png")) }, ready);
            // Fails if the list is not signalled within 10 s.
            Assert.True(ready.WaitOne(10000));

            Assert.Equal(26, generator.GetTotalSize());

            // One entry a PUT in order; a null after each top-level entry, ".." closes each folder
            List<string> paths = generator.GetFileList().Select(p => p == null ? null : p.type + ":" + Path.GetFileName(p.path)).ToList();
            Assert.Equal(new[] { "File:a.txt", null, "Directory:dir", "Directory:sub", "File:song.mp3", "Back:..", "File:b.txt", "Back:..", null, "File:pic.png", null }, paths);

            // The counts are two plain files (a.txt, b.txt), two folders (dir, sub), one image
            // (png) and one audio file (mp3).
            Dictionary<ContentType, int> types = generator.GetFileType();
            Assert.Equal(2, types[ContentType.TYPE_FILE]);
            Assert.Equal(2, types[ContentType.TYPE_FOLDER]);
            Assert.Equal(1, types[ContentType.TYPE_IMAGE]);
            Assert.Equal(1, types[ContentType.TYPE_AUDIO]);

            List<HistorySQLiteItem> history = generator.GetHistoryQueue().ToList();
            Assert.Equal(new[] { "a.txt", "dir", "pic.png" }, history.Select(h => h.FileName));
            // A folder's history size is the sum of everything inside it: 7 + 11 = 18.
            Assert.Equal(new long[] { 3, 18, 5 }, history.Select(h => h.FileSize));
            Assert.Equal((byte)FileType.Directory, history[1].FileType);
            Assert.Equal((byte)FileType.File, history[0].FileType);
            Assert.All(history, h => Assert.Equal((byte)ModeType.Send, h.Mode));
            Assert.All(history, h => Assert.Equal("Peer", h.RemoteName));

            // The receiver reads the list from a stream left at its end
            MemoryStream stream = new MemoryStream();
            byte[] json = Encoding.UTF8.GetBytes(generator.GetJson());
            stream.Write(json, 0, json.Length);
            FileList list = JsonConvertor.Deserialize<FileList>(stream);

            Assert.Equal("1.0", list.version);
            Assert.Equal("uid", list.senderID);
            Assert.Equal("Me", list.senderName);
            Assert.Equal("session", list.sessionUUID);
            Assert.Equal(26, list.totalSize);
            Assert.Equal(new[] { "a.txt", "dir", "pic.png" }, list.items.Select(i => i.name));
            Item dir = list.items[1];
            Assert.Equal(7, dir.SLType);
            Assert.Equal(18, dir.length);
            // The children of top-level item 1 are numbered 1-0 to 1-2, and the closing ".." is
            // the third child.
            Assert.Equal(new[] { "1-0", "1-1", "1-2" }, dir.items.Select(i => i.id));
            Assert.Equal(new[] { "sub", "b.txt", ".." }, dir.items.Select(i => i.name));
            // Each child's folder is its parent's path from the sent root, written with forward
            // slashes.
            Assert.All(dir.items, i => Assert.Equal("/dir", i.folder));
            Item sub = dir.items[0];
            Assert.Equal(new[] { "song.mp3", ".." }, sub.items.Select(i => i.name));
            Assert.Equal("/dir/sub", sub.items[0].folder);
            Assert.Equal((int)ContentType.TYPE_AUDIO, sub.items[0].SLType);
            Assert.Equal((int)ContentType.TYPE_IMAGE, list.items[2].SLType);
            Assert.Equal("image/png", list.items[2].MimeType);
            // A plain file has null items rather than an empty list.
            Assert.Null(list.items[0].items);
        }

        [Fact]
        public void AFileGoneBeforeTheListIsBuiltStillSignalsTheCaller()
        {
            EngineTestEnv.LayDeviceID();
            EventWaitHandle ready = new EventWaitHandle(false, EventResetMode.ManualReset);
            // A random name in the temp folder that is never created.
            new FileListGenerator("uid", "Me", "session", new List<SendItem> {
                new SendItem(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())) }, ready);
            Assert.True(ready.WaitOne(10000));
        }
    }
}
