/*
 * Carries a peer's discovery data. Name, SessionID, UserID and Port are DataMembers written as
 * JSON for query and reply packets. IP is left out of the JSON and set by the receiver from the
 * packet source. Equality compares session, name, IP and port, but not UserID.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization;

using ShareLink.Utility;

namespace ShareLink.TCP
{
    [DataContract]
    public class TCPServiceInfo
    {
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public String SessionID { get; set; }
        [DataMember]
        public String UserID { get; set; }
        [DataMember]
        public int Port { get; set; }
        public IPAddress IP { get; set; }

        public TCPServiceInfo(String sID, String sName, int port)
        {
            Name = sName;
            SessionID = sID;
            Port = port;

            // UserID always comes from RegistryUtil, never from the caller.
            UserID = RegistryUtil.GetUserID();
        }

        public Stream GetStream()
        {
            return JsonConvertor.Serialize(this);
        }

        public bool Equals(TCPServiceInfo a, TCPServiceInfo b)
        {
            if (a.SessionID != b.SessionID)
            {
                return false;
            }
            if (a.Name != b.Name)
            {
                return false;
            }
            if (!object.Equals(a.IP, b.IP))
            {
                return false;
            }
            if (a.Port != b.Port)
            {
                return false;
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            // The as-cast yields null for both a null argument and another type, so both return
            // false.
            if ((obj as TCPServiceInfo) == null)
            {
                return false;
            }
            return Equals(this, (TCPServiceInfo)obj);
        }
    }
}
