/*
 * Turns a received JSON sending list into receive entries. Each top-level item gets a row in the
 * UI list, added on the dispatcher thread. Every item, nested ones included, is appended to the
 * flat total list, and each entry carries the index of its root's UI row. The sender's name, and
 * its id when none is stored yet, are copied onto the device record.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;

using ShareLink.Utility;
using ShareLink.TrustList;

namespace ShareLink.Transfer
{
    class FileListParser
    {
        private ObservableCollection<ReceiveItem> UIList;
        private List<ReceiveItem> TotalList;
        private TrustListSQLiteItem DeviceInfo;

        public FileListParser(ref ObservableCollection<ReceiveItem> uiList, ref List<ReceiveItem> totalList, ref TrustListSQLiteItem deviceInfo)
        {
            UIList = uiList;
            TotalList = totalList;
            DeviceInfo = deviceInfo;
        }

        public void Parse(MemoryStream stream, string SavePath)
        {
            BRIVERIADebug.WriteLine(LogType.Debug, System.Text.Encoding.UTF8.GetString(stream.GetBuffer()));
            FileList list = null;
            // The stream is read here, so it must hold a complete list.
            list = JsonConvertor.Deserialize<FileList>(stream);

            TransferStateMachine.CheckSenderID(list.senderID);
            TransferStateMachine.RemoteName = list.senderName;
            DeviceInfo.DeviceName = list.senderName;
            // An existing UUID is kept; the sender id only fills it in when it is empty.
            if (DeviceInfo.UUID == null)
            {
                DeviceInfo.UUID = list.senderID;
            }

            // New rows follow the existing ones. For example, with 3 rows already present, the
            // items get the indexes 3, 4, and so on.
            int offset = this.UIList.Count;

            for (int i = 0; i < list.items.Count; i++)
            {
                Item item = list.items[i];
                // Invoke runs synchronously, so the captured loop counter still holds this
                // iteration's value and the row exists before the next item.
                Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.UIList.Add(new ReceiveItem(SavePath + item.name ,item.length, item.SLType, item.MimeType, i + offset));
                    }
                    );

                // Root entries are marked true and keep the bare name, while the UI row gets the
                // full save path.
                this.TotalList.Add(new ReceiveItem(item.name, item.length, item.SLType, item.MimeType, i + offset, true));
                if (item.items != null)
                {
                    ParseFolder(item.items, i + offset);
                }
            }

            foreach (ReceiveItem receiveItem in this.TotalList)
            {
                BRIVERIADebug.WriteLine(LogType.Debug, receiveItem.Name);
            }
        }

        /// <summary>
        /// Adds the items depth-first, each before its own children, marked not root and tagged
        /// with the root's UI index.
        /// </summary>
        private void ParseFolder(List<Item> items, int index)
        {
            foreach (Item item in items)
            {
                this.TotalList.Add(new ReceiveItem(item.name, item.length, item.SLType, item.MimeType, index, false));

                if (item.items != null)
                {
                    ParseFolder(item.items, index);
                }
            }
        }
    }
}
