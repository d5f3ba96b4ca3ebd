using System;
using System.Windows;
using System.Windows.Controls;

using ShareLink.Transfer;
using ShareLink.DataStructure;

namespace ShareLink
{
    /// <summary>
    /// Callback through which the engine and the views hand each other messages.
    /// </summary>
    public delegate void EventHandler(Message msg);

    /// <summary>
    /// Payload passed through callbacks. Arg stays 0 and Data stays null unless set.
    /// </summary>
    public class Message
    {
        public MessageType Type;
        public Int32 Arg;
        public object Data;

        public Message(MessageType type)
        {
            this.Type = type;
        }

        public Message(MessageType type, object data)
        {
            this.Type = type;
            this.Data = data;
        }
    }

}
