using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Windows.Threading;

using BrideNo;

namespace Intel.STC.Api
{
    /// <summary>
    /// A user on a device as the platform's discovery sees it. One object stands for each
    /// session id, so it can be compared by reference; discovery updates it in place.
    /// <para>
    /// The platform describes a session by a record such as
    /// &lt;session id="{GUID}" name="device name" registered="true" proximity="true"&gt;
    /// &lt;user name="screen name"/&gt;&lt;avatar&gt;base64 image&lt;/avatar&gt;&lt;/session&gt;.
    /// </para>
    /// </summary>
    public class STCSession : ISTCGuidObject
    {
        private static readonly Dictionary<Guid, STCSession> _sessions = new Dictionary<Guid, STCSession>();
        private static STCSessions _discovery = null;
        private static STCService _service = null;
        private static ObservableCollection<STCSession> _neighborhood = null;
        private static ReadOnlyObservableCollection<STCSession> _readOnlyNeighborhood = null;
        private static Dispatcher _dispatcher = null;

        private readonly Guid _id;
        private readonly STCUser _user = new STCUser("");
        private string _sessionName = "";
        private byte[] _avatar = null;
        private bool _bRegistered = false;
        private bool _bAvailableViaProximity = false;

        private STCSession(Guid id)
        {
            _id = id;
        }

        public Guid Id
        {
            get { return _id; }
        }

        public string SessionName
        {
            get { return _sessionName; }
        }

        public STCUser User
        {
            get { return _user; }
        }

        public byte[] Avatar
        {
            get { return _avatar; }
        }

        public bool IsRegistered
        {
            get { return _bRegistered; }
        }

        public bool IsAvailableViaProximity
        {
            get { return _bAvailableViaProximity; }
        }

        /// <summary>
        /// True when the registrar holds a usable manifest of that application for this session.
        /// </summary>
        public bool ContainsGadget(Guid gadgetId, int version)
        {
            STCGadget.Start();
            return new STCGadget(gadgetId, version).GetManifestBySession(_id);
        }

        public override string ToString()
        {
            return _id.ToString();
        }

        #region Platform access

        private static STCSessions GetDiscovery()
        {
            lock (_sessions)
            {
                return _discovery ?? (_discovery = new STCSessions());
            }
        }

        public static STCSession GetLocalSession()
        {
            STCService service;
            lock (_sessions)
            {
                service = _service ?? (_service = new STCService());
            }
            string localId;
            service.ConvertSessionID(null, IdentifierType_t.SessionIDType, out localId);
            return GetBySessionId(new Guid(localId));
        }

        /// <summary>
        /// Null when the platform has no record of the session.
        /// </summary>
        public static STCSession GetBySessionId(Guid sessionId)
        {
            string record;
            GetDiscovery().GetSessionRecord(sessionId.ToString("B"), (uint)UpdateFilter_t.All, out record, Type.Missing);
            return FromRecord(record);
        }

        /// <summary>
        /// The sessions discovery currently sees. The collection is changed on the dispatcher of
        /// the first call, which must be the thread its observers run on.
        /// </summary>
        public static ReadOnlyObservableCollection<STCSession> GetNeighborhood(Dispatcher dispatcher)
        {
            STCSessions discovery = GetDiscovery();
            lock (_sessions)
            {
                if (null == _readOnlyNeighborhood)
                {
                    _dispatcher = dispatcher;
                    _neighborhood = new ObservableCollection<STCSession>();
                    _readOnlyNeighborhood = new ReadOnlyObservableCollection<STCSession>(_neighborhood);
                    discovery.SessionUpdate += OnSessionUpdate;
                    discovery.SetSessionUpdateFilter(true, (uint)UpdateFilter_t.All, null);
                    discovery.RefreshSessions();
                }
                return _readOnlyNeighborhood;
            }
        }

        /// <summary>
        /// data is the session's new record; an empty record means the session has gone.
        /// </summary>
        private static void OnSessionUpdate(string session, string data)
        {
            STCSession found = null;
            bool gone = String.IsNullOrEmpty(data);
            try
            {
                if (gone)
                {
                    lock (_sessions)
                    {
                        _sessions.TryGetValue(new Guid(session), out found);
                    }
                }
                else
                {
                    found = FromRecord(data);
                }
            }
            catch (Exception ex)
            {
                STCLogging.DebugLogToAgent(STCLogging.FRAMEWORK_APP_GUID, STCLoggingModule.LogModule_ProximityDiscovery,
                    STCLoggingLevel.LogLevel_Error, String.Format("Unreadable session update. : Session {0} : {1}", session, ex.Message), 0, null);
            }
            if (null == found)
                return;

            _dispatcher.BeginInvoke(new Action(delegate
            {
                if (gone)
                    _neighborhood.Remove(found);
                else if (!_neighborhood.Contains(found))
                    _neighborhood.Add(found);
            }));
        }

        /// <summary>
        /// Returns the object for the record's session id, filled from the record.
        /// </summary>
        private static STCSession FromRecord(string record)
        {
            if (String.IsNullOrEmpty(record))
                return null;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(record);
            XmlElement root = doc.DocumentElement;
            Guid id = new Guid(root.GetAttribute("id"));

            STCSession session;
            lock (_sessions)
            {
                if (!_sessions.TryGetValue(id, out session))
                {
                    session = new STCSession(id);
                    _sessions[id] = session;
                }

                session._sessionName = root.GetAttribute("name");
                session._bRegistered = root.GetAttribute("registered") == "true";
                session._bAvailableViaProximity = root.GetAttribute("proximity") == "true";
                XmlElement user = root["user"];
                if (null != user)
                    session._user.Name = user.GetAttribute("name");
                XmlElement avatar = root["avatar"];
                if (null != avatar)
                    session._avatar = Convert.FromBase64String(avatar.InnerText);
            }
            return session;
        }

        #endregion
    }
}
