/*
 * Describes one gadget, identified by GUID and version, by combining several sources. The
 * constructor reads the LocalMachine registry key for the executable path and argument templates,
 * then a per-GUID PNG icon and a localized XML description from the gadgets folder under common
 * application data. From those it derives the installed status. GetManifestBySession and
 * GetManifestByDevice can later overlay values parsed from a remote manifest obtained through the
 * static registrar, which Start must create first and Stop releases. Launch builds a command line
 * and starts the executable, and for one gadget id it also reports the process exit through
 * ProcessDoneEvent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Diagnostics;

using Microsoft.Win32;

using BrideNo;

namespace Intel.STC.Api
{
	public class STCGadget : INotifyPropertyChanged, ISTCGuidObject
      {
		/// <summary>
		/// Checked in the constructor's manifest exception list and in Launch, where only this id
		/// gets a tracked process and an exit event.
		/// </summary>
		static Guid APPXFERGUID = new Guid("{51D6A3EA-C650-42C6-B4D7-9105A0C71151}");
		public static Guid CHATGUID = new Guid("{D8D00710-ED33-4666-85A5-2D089E6D69F5}");
		public static Guid FILEDROPGUID = new Guid("{6952297D-3617-4C6B-81D9-C89BC5E73ED1}");

		Guid _id = Guid.Empty;
		int _dwVersion = 0;
		byte[] _icon = null;
		string _name = "";
		string _description = "";
            /// <summary>
            /// Kept when the XML has neither a Category element nor a third child in the matching
            /// Strings block.
            /// </summary>
            string _type = "Others";
		int _players = 2;
		bool _bAvailable = false;
		bool _bLaunching = false;
		/// <summary>
		/// Only a GuestSupport element whose Supported attribute is exactly "false" clears this.
		/// </summary>
		bool _bGuestSupported = true;
		string _filename = "";
		string _serverArgs = "";
            string _STCLaunchArgs = "";
		/// <summary>
		/// Set true once the XML description loads; a remote manifest's installed attribute
		/// overwrites it.
		/// </summary>
		bool _bInstalled = false;
                bool _bUsesCloudTransport = false;

		/// <summary>
		/// Stays NotInstalled unless both the registry key and the XML description load in the
		/// constructor.
		/// </summary>
		InstalledStatus _Installed = InstalledStatus.NotInstalled;

		/// <summary>
		/// In this file only InstalledLocally, InstalledLocallyNoManifest and InstalledRemotely are
		/// ever assigned; the rest appear only as declared values.
		/// </summary>
		public enum InstalledStatus
		{
			InstalledLocally,
			InstalledLocallyNoManifest,
			InstalledRemotely,
			InstalledLocallyAndRemotely,
			InstalledLocallyNoManifestAndRemotely,
			NotInstalledRemotely,
			NotInstalled
		}

		public event PropertyChangedEventHandler PropertyChanged;
                        
                public bool UsesCloudTransport { get => _bUsesCloudTransport; }

		/// <summary>
		/// Order matters: without the registry key nothing else is read. The icon loads whether or
		/// not the XML succeeds, and installed status is decided only when LoadXML finds a
		/// localized or English name. Property events raised here reach no one, since nothing can
		/// have subscribed yet.
		/// </summary>
		internal STCGadget(Guid gadgetId, int dwVersion)
		{
			_id = gadgetId;
			_dwVersion = dwVersion;
			if (LoadRegistry())
			{
				LoadIcon();
				if (LoadXML())
				{
					_bInstalled = true;

					// check whether the gadget's manifest is still in the agent folder
					if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Intel\\STC\\Gadgets\\" + gadgetId.ToString("B") + ".manifest.xml"))
					{
                            // The manifest file sits beside the XML and PNG, named by the braced
                            // GUID plus ".manifest.xml".
                            _Installed = InstalledStatus.InstalledLocally;
					}
					else
					{
						// Appshare, chat and file drop are x86 gadgets, and they send their manifests to the agent so make sure the manifest still exits. 
						// Please note that this is a horrible hack.
						if (gadgetId == APPXFERGUID || gadgetId == CHATGUID || gadgetId == FILEDROPGUID)
						{
							_Installed = InstalledStatus.InstalledLocally;
						}
						else
						{
							_Installed = InstalledStatus.InstalledLocallyNoManifest;
						}
					}
				}
			}
		}

        //Global event which will be triggered from _process_Exited
        internal delegate void ProcessDoneEventHandler(object sender, ProcessDoneEventArgs e);
        /// <summary>
        /// Raised only for processes that Launch starts through MyProcess, that is for the
        /// APPXFERGUID gadget given non-null extra parameters.
        /// </summary>
        internal event ProcessDoneEventHandler ProcessDoneEvent;

		/// <summary>
		/// Carries the launching gadget, the gadget id taken from the launch parameters, the
		/// session and the process exit code to ProcessDoneEvent listeners.
		/// </summary>
		public class ProcessDoneEventArgs : EventArgs
		{
			private Guid _invitedGadget;
			private STCGadget _gadget;
			private STCSession _session;
			private int _errorcode;

			public Guid invitedGadget
			{
				get { return _invitedGadget; }
				set { _invitedGadget = value; }
			}

			public STCGadget gadget
			{
				get { return _gadget; }
				set { _gadget = value; }
			}

			public STCSession session
			{
				get { return _session; }
				set { _session = value; }
			}

			public int errorCode
			{
				get { return _errorcode; }
				set { _errorcode = value; }
			}

			// Constructor.
			public ProcessDoneEventArgs(STCGadget _gadget, Guid _invitedgadget, STCSession _session, int _errorcode)
			{
				this.invitedGadget = _invitedgadget;
				this.gadget = _gadget;
				this.session = _session;
				this.errorCode = _errorcode;
			}
		}

		/// <summary>
		/// Process subclass whose extra properties carry the invite context, because the Exited
		/// handler receives only the sender.
		/// </summary>
		private class MyProcess : Process
		{
			private STCGadget _originalInviteGadget;
			private Guid _originalInviteGadgetId;
			private STCSession _originalInviteSession;

			public STCGadget originalInviteGadget
			{
				get	{ return _originalInviteGadget;	}
				set { 
					_originalInviteGadget = value; }
			}
			public Guid originalInviteGadgetId
			{
				get	{ return _originalInviteGadgetId;	}
				set { _originalInviteGadgetId = value; }
			}
            public STCSession originalInviteSession 
			{
				get { return _originalInviteSession;}
				set {_originalInviteSession = value;}
			}

			public MyProcess()
			{
			}
		}

		/// <summary>
		/// With no SynchronizingObject set, Process raises Exited on a thread-pool thread, so
		/// listeners run there. If nothing is subscribed when the process exits, the exit is not
		/// reported later.
		/// </summary>
		void _process_Exited(object sender, EventArgs e)
		{

			//Msg the _processEndedEvent event on exit ; call it STCArgsProcessDone err=x,gadgetid={25},sessionid={e55e43ed-2f72-4a68-966f-5bf97616862a},errortext=[]

			if (ProcessDoneEvent != null) // someone have listens
			{
				if (sender != null)
				{
                                        if (sender is MyProcess)
                                        {
						MyProcess process = sender as MyProcess;

                                                outputDebugToAgent(STCLoggingLevel.LogLevel_Verbose, String.Format("Firing process has exited for gadget with ID {0}. : Session {1}", process.originalInviteGadgetId.ToString(), (null == process.originalInviteSession) ? "is null" : process.originalInviteSession.Id.ToString()));
						
						// ExitCode can be read here because the process has already exited.
						ProcessDoneEvent(sender, new ProcessDoneEventArgs(
							this, 
							process.originalInviteGadgetId,
							process.originalInviteSession, 
							process.ExitCode));
					}
				}
			}
		}

		/// <summary>
		/// Returns true whenever the key exists, even if none of the three values are present;
		/// missing values keep their empty-string defaults.
		/// </summary>
		bool LoadRegistry()
		{
			// The subkey name is the GUID in braced "B" form, the same form used for the file
			// names.
			RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\Intel\\STC\\Gadgets\\" + _id.ToString("B"));

			if (null != regKey)
			{
				object value = regKey.GetValue("gadgetPath");
				if (value != null) 
				{
					_filename = value as string;
				}

				value = regKey.GetValue("serverParams");
				if (value != null) 
				{
					_serverArgs = value as string;
				}

				value = regKey.GetValue("STCLaunchParams");
				if (value != null)
				{
					_STCLaunchArgs = value as string;
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Creates the single shared registrar once; further calls do nothing until Stop clears it.
		/// </summary>
		public static void Start()
		{
			if (null == _registrar)
			{
				_registrar = new BrideNo.STCRegistrar();
			}
		}

		/// <summary>
		/// Releases the COM reference and clears the field, so manifest lookups return false until
		/// Start runs again.
		/// </summary>
		public static void Stop()
		{
			if (null != _registrar)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(_registrar);
				_registrar = null;
			}
		}

		static BrideNo.STCRegistrar _registrar = null;
		/// <summary>
		/// Returns null before Start or after Stop; both manifest lookups test for that before
		/// calling it.
		/// </summary>
		static BrideNo.STCRegistrar GetSTCRegistrar()
		{
                        return _registrar; // _registrar is the single instance of the STCRegistrar. If it's null, business logic is wrong somewhere
		}

		/// <summary>
		/// Returns true only when a Strings block matches the UI culture or an English block
		/// supplies a name. Any exception ends parsing and returns false, but fields already
		/// assigned, such as players or category, keep their new values.
		/// </summary>
		bool LoadXML()
		{
			bool fAvailable = false;

			string fileName = BuildName(_id, ".xml");
			FileInfo info = new FileInfo(fileName);

			if (!info.Exists)return fAvailable;

			try
            {
				// For a UI culture of de-DE, systemLocale is "de" and systemLongLocale is "de-DE";
				// Chinese cultures map to zh-HanS or zh-HanT instead.
				System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
				string systemLocale = ci.TwoLetterISOLanguageName;
				string systemLongLocale = GetFullLanguageName();

				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                doc.XmlResolver = null;
                doc.Load(fileName);


                System.Xml.XmlNodeList nodeList = null;
                nodeList = doc.SelectNodes("/Gadget/Players");
                if (null != nodeList && 0 < nodeList.Count)
                {
                    // A non-numeric or out-of-range value throws here, which skips every later
                    // element and leaves the name unset.
                    _players = System.Convert.ToInt16(nodeList.Item(0).InnerText);
                }

                nodeList = doc.SelectNodes("/Gadget/Category");
                if (null != nodeList && 0 < nodeList.Count)
                {
                    _type = nodeList.Item(0).InnerText;
                }

                // Each GuestSupport element is expected to carry a Supported attribute; the first
                // "false" found stops the scan.
                nodeList = doc.SelectNodes("/Gadget/GuestSupport");
                if (null != nodeList && 0 < nodeList.Count)
                {
                    foreach (System.Xml.XmlNode node in nodeList)
                    {
                        if (null != node.Attributes)
                            if (node.Attributes.GetNamedItem("Supported").Value == "false")
                            {
                                _bGuestSupported = false;
                                break;
                            }
                    }
                }

                string englishName = "";
                string englishDescription = "";
                string englishGroup = "";

                // Children of a Strings block are positional: the first is the name, the second
                // the description and an optional third the category.
                nodeList = doc.SelectNodes("/Gadget/Strings");
                foreach (System.Xml.XmlNode node in nodeList)
                {
                    if (null != node.Attributes)
                    {
						// The English block is remembered as a fallback. The loop continues past
						// it unless it also matches the current culture.
						if (node.Attributes.GetNamedItem("Locale").Value.ToLower() == "en")
						{
							englishName = node.ChildNodes.Item(0).InnerText;
							englishDescription = node.ChildNodes.Item(1).InnerText;
							if (2 < node.ChildNodes.Count)
							{
								englishGroup = node.ChildNodes.Item(2).InnerText;
							}
						}

						// The first block matching either the two-letter or the long name wins.
						// For a zh-TW UI, "zh" or "zh-HanT" both match.
						if (node.Attributes.GetNamedItem("Locale").Value.ToLower() == systemLocale.ToLower()
						 || node.Attributes.GetNamedItem("Locale").Value.ToLower() == systemLongLocale.ToLower())
						{
							_name = node.ChildNodes.Item(0).InnerText;
							_description = node.ChildNodes.Item(1).InnerText;
							if (2 < node.ChildNodes.Count)
							{
								// Overrides the value read from the Category element earlier.
								_type = node.ChildNodes.Item(2).InnerText;
							}
							_bAvailable = true;

							fAvailable = true;
							break;
						}
                    }
                }

				// if no locale was found and the default locale (English) is defined use it
				if (!_bAvailable && 0 < englishName.Length)
				{
					_name = englishName;
					_description = englishDescription;
					_type = englishGroup;

					_bAvailable = true;
					fAvailable = true;
				}
            }
            catch
            {
            }

            return fAvailable;
        }

        /// <summary>
        /// For example, BuildName(id, ".png") yields the common application data folder plus the
        /// gadgets subpath plus "{guid}.png".
        /// </summary>
        static string BuildName(Guid guid, string ext)
        {
            string filename = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            filename += "\\Intel\\STC\\Gadgets\\";
            filename += guid.ToString("B") + ext;

            return filename;
        }

        /// <summary>
        /// Tries the gadget's own PNG first, then the PNG named by the empty GUID as a shared
        /// default; if neither exists, Icon stays null.
        /// </summary>
        void LoadIcon()
        {
            byte[] buffer;
            if (LoadAvatarFromFile(BuildName(_id, ".png"), out buffer))
            {
                Icon = buffer;
            }
            else if (LoadAvatarFromFile(BuildName(Guid.Empty, ".png"), out buffer))
            {
                Icon = buffer;
            }
        }

        /// <summary>
        /// Sizes the buffer to the file length and fills it with one Read call. Returns false
        /// without touching disk further when the file does not exist.
        /// </summary>
        static bool LoadAvatarFromFile(string filename, out byte[] buffer)
        {
            bool ret = false;
            buffer = null;
            FileInfo info = new FileInfo(filename);
            if (info.Exists)
            {
                FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                byte[] buf = new byte[info.Length];
                int count = stream.Read(buf, 0, (int)info.Length);
                stream.Close();
                buffer = buf;

                ret = true;
            }

            return ret;
        }

		/// <summary>
		/// Splits a registry command line at the first space outside quotes. For "\"C:\\Program
		/// Files\\g.exe\" -x" the path becomes C:\Program Files\g.exe and the arguments " -x". For
		/// "C:\\g.exe /a" they are C:\g.exe and " /a". The argument part keeps its leading space,
		/// which Launch relies on when appending it.
		/// </summary>
		public static void SplitFilename(string filename, out string pathname, out string argnames)
		{
			StringBuilder sb = new StringBuilder();
			filename = filename.Trim();
			bool quote = false;
			foreach (char c in filename)
			{
                                if (c == ' ' && !quote)
                                {
                                        break;
                                }

				if (c == '"')quote = !quote;

				sb.Append(c);
			}

			pathname = sb.ToString().Trim(new char[] { '"' });

			// The offset is sb.Length because sb holds the trimmed input up to, but not including,
			// the splitting space.
			argnames = filename.Substring(sb.Length);
		}

        #region Public Fields

        /// <summary>
        /// Every internal setter in this region raises PropertyChanged only when the value really
        /// changes.
        /// </summary>
        public System.Guid Id
        {
            get
            {
                return _id;
            }

            internal set
            {
                if (value != _id)
                {
                    _id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

		public int Version
		{
			get
			{
				return _dwVersion;
			}

			internal set
			{
				if (value == _dwVersion) return;

				_dwVersion = value;
				NotifyPropertyChanged("Version");
			}
		}

		/// <summary>
		/// The comparison is by array reference, so assigning a new array with identical bytes
		/// still raises the event.
		/// </summary>
		public byte[] Icon
		{
			get
			{
				return _icon;
			}

			internal set
			{
				if (value == _icon) return;

				_icon = value;
				NotifyPropertyChanged("Icon");
			}
		}

        public string Name
        {
            get
            {
                return _name;
            }

            internal set
            {
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

		public string GadgetType
        {
			get
			{
				return _type;
			}

			internal set
			{
				if (value != _type)
				{
					_type = value;
					NotifyPropertyChanged("GadgetType");
				}
			}
        }

        public string Description
        {
            get
            {
                return _description;
            }

            internal set
            {
                if (value != _description)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

		public int Players
        {
			get
			{
				return _players;
			}

			internal set
			{
				if (value == _players) return;

				_players = value;
				NotifyPropertyChanged("Players");
			}
		}

		public bool IsAvailable
		{
			get
			{
				return _bAvailable;
			}

			internal set
			{
				if (value == _bAvailable) return;

				_bAvailable = value;
				NotifyPropertyChanged("IsAvailable");
			}
		}

		public bool IsLaunching
		{
			get
			{
				return _bLaunching;
			}

			internal set
			{
				if (value == _bLaunching) return;

				_bLaunching = value;
				NotifyPropertyChanged("IsLaunching");
			}
		}

		public bool GuestSupported
		{
			get
			{
				return _bGuestSupported;
			}
		}

		/// <summary>
		/// Unlike Installed, this flag is also set by a remote manifest's installed attribute and
		/// raises no change event.
		/// </summary>
		public bool bInstalled
		{
			get
			{
				return _bInstalled;
			}

		}

		public InstalledStatus Installed
		{
			get
			{
				return _Installed;
			}

			internal set
			{
				if (value == _Installed) return;

				_Installed = value;
				NotifyPropertyChanged("Installed");
			}
		}

		/// <summary>
		/// The event is logged first and then raised. Fields that ParseManifest assigns directly
		/// (_bInstalled, _Installed, _bAvailable) bypass this, so their changes raise no event.
		/// </summary>
		private void NotifyPropertyChanged(string info)
		{
			if (PropertyChanged != null)
			{
				outputDebugToAgent(STCLoggingLevel.LogLevel_Verbose, String.Format("Firing property changed event for gadget '{0}' with ID {1}. : Property = {2}", Name, Id, info));
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
        #endregion

        #region Public Method

		/// <summary>
		/// One entry from a manifest's asset elements; every attribute is kept as text, length
		/// included, and absent attributes stay null.
		/// </summary>
		public class Asset
		{
			private string _name;
			private string _hash;
			private string _file;
			private string _length;
			private string _uri;

			internal Asset() { }

			public string name { get => _name; internal set => _name = value; }
			public string hash { get => _hash; internal set => _hash = value; }
			public string @file { get => _file; internal set => _file = value; }
			public string length { get => _length; internal set => _length = value; }
			public string uri { get => _uri; internal set => _uri = value; }
		}

		List<Asset> _assets = null;
		/// <summary>
		/// Created on first access, so callers never see null. ParseManifest appends to it, so
		/// repeated parses add further entries.
		/// </summary>
		public List<Asset> Assets
		{
			get
			{
				return (null == _assets) ? _assets = new List<Asset>() : _assets;
			}
		}

                // launch the gadget
		public void Launch(STCSession session, string extraParams)
		{
                        // Starts the registered executable. The argument string is built from the
                        // session template or the no-session template, then the registry
                        // arguments, then extraParams.
                        outputDebugToAgent(STCLoggingLevel.LogLevel_Verbose, String.Format("Attempting to launch gadget '{0}' with ID {1}. : Session {2} : Extra parameters = {3}", Name, Id.ToString(), (null == session) ? "is null" : session.Id.ToString(), extraParams));

			// With no gadgetPath in the registry there is nothing to launch, and the call returns
			// silently.
			if (_filename.Length == 0)return;

			string pathname = "";
			string argname = "";
			SplitFilename(_filename, out pathname, out argname);
			// A missing executable file is also skipped silently.
			if (File.Exists(pathname))
			{
                                // sets arguments for local gadget
				string parms = "";
				// With a session, serverParams is a template: "%1" becomes the braced session id
				// and "%2" the user name. For example, "-s %1 -u %2" becomes "-s {id} -u name "
				// with a trailing space.
				if (null != session && session.Id != Guid.Empty)
				{
					parms = _serverArgs;
					parms = parms.Replace("%1", session.Id.ToString("B"));
					// Doubles a trailing backslash on the session's own user name, which stays
					// changed after the call. Under Windows argument rules, a lone backslash
					// before a closing quote would escape the quote.
					if (session.User.Name.EndsWith("\\"))session.User.Name += "\\";
					parms = parms.Replace("%2", session.User.Name);
					parms += " ";
				}
				else if (null == session)
				{
                                    if (null != _STCLaunchArgs)
                                    {
                                        parms = _STCLaunchArgs;
                                        parms += " ";
                                    }
				}
				// argname already begins with its separating space, as SplitFilename leaves it.
				parms += argname;

                                // gadget's extra parameters
				if (null != extraParams)
				{
					// Appended with no separator, so any spacing must come from extraParams
					// itself.
					parms += extraParams;
				}

				outputDebugToAgent(STCLoggingLevel.LogLevel_Debug, String.Format("Launching gadget '{0}' with ID {1}. : Session {2} : Pathname = {3}", Name, Id.ToString(), (null == session) ? "is null" : session.Id.ToString(), pathname));

                                // builds the process which will launch the gadget
				ProcessStartInfo info = new ProcessStartInfo(pathname, parms);

                                // Without the shell, the path is started directly as an
                                // executable.
                                info.UseShellExecute = false;
				try
				{
					// GetDirectoryName can throw on an invalid path; the process then starts in
					// the default working directory.
					info.WorkingDirectory = System.IO.Path.GetDirectoryName(pathname);
				}
				catch
				{
				}


                                // start the gadget
				if (APPXFERGUID == this.Id && null != extraParams )
				{
					// We must notify the _processEndedEvent on exit ; call it STCArgsProcessDone err=x,gadgetid={25},sessionid={e55e43ed-2f72-4a68-966f-5bf97616862a},errortext=[]

					// extract the gadget id of appxfer
					// create a string with {}
					// remove the { and } caracters
					// create gadget guid object
					// 554DD270-3849-4977-A0C0-46BDCADC9F30
					string s = extraParams.Substring(extraParams.IndexOf('{') + 1, extraParams.IndexOf('}') - extraParams.IndexOf('{') - 1);
					// The id is the text between the first '{' and the first '}' of extraParams.
					// Missing braces or invalid GUID text throw out of Launch before any process
					// starts.
					Guid inviteGuidObject = new Guid(s);

					// prepare associated process
					MyProcess p = new MyProcess();

					p.originalInviteGadgetId = inviteGuidObject;
					p.originalInviteSession = session;

					// wait exit event
					p.EnableRaisingEvents = true;
					// Exited fires only because EnableRaisingEvents is set before Start; the
					// handler reports through this gadget instance.
					p.Exited += new EventHandler(_process_Exited);

					p.StartInfo = info;
					p.Start();
				}
				else
				{
					// Other launches are not tracked; disposing releases only the handle, and the
					// started process keeps running.
					Process started = Process.Start(info);
					if (null != started) started.Dispose();
				}
			}
		}

		/// <summary>
		/// Overlays values from a manifest string. The result comes only from the final check: a
		/// non-empty name, a non-empty description and at least one asset.
		/// </summary>
		bool ParseManifest(string manifest)
		{
			bool ret = false;

			outputDebugToAgent(STCLoggingLevel.LogLevel_Verbose, String.Format("Parsing manifest for gadget '{0}' with ID {1}. : Manifest = {2}", Name, Id.ToString(), manifest));
			if (null != manifest && 0 < manifest.Length)
			{
				using (TextReader textReader = new StringReader(manifest))
				{
					using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(textReader))
					{
						// No resolver, so external entities in the manifest are not fetched.
						reader.XmlResolver = null;
						bool readSkipped = false;
						// ReadBase64 moves the reader past the image content onto the next node,
						// so that node is examined without another Read.
						while (readSkipped || reader.Read())
						{
							readSkipped = false;
							if (reader.IsStartElement())
							{
								string name = reader.Name;
								switch (name)
								{
									case "Gadget":
									{
										// A missing or malformed GUID attribute throws to the
										// caller's catch. A mismatched GUID only skips the
										// element; later elements are still applied.
										Guid gadgetId = new Guid(reader.GetAttribute("GUID"));
										if (gadgetId != _id)
										{
											ret = false;
											continue;
										}
										string val = reader.GetAttribute("installed");
										if (null != val)
										{
											// "0" marks a remote-only install. Any other value
											// counts as installed and leaves _Installed unchanged.
											_bInstalled = (val != "0");
											if (val == "0")
											{
												_Installed = InstalledStatus.InstalledRemotely;
											}
										}
									}
									break;
									case "application":
									{
										string val = reader.GetAttribute("name");
										if (null != val)
										{
											// Uses the property setters, so these changes raise
											// PropertyChanged.
											this.Name = val;
										}
										val = reader.GetAttribute("description");
										if (null != val)
										{
											this.Description = val;
										}
										val = reader.GetAttribute("category");
										if (null != val)
										{
											this.GadgetType = val;
										}
										val = reader.GetAttribute("maxusers");
										if (null != val)
										{
											// A non-numeric maxusers throws to the caller's catch
											// and stops the parse there.
											this.Players = Convert.ToInt32(val);
										}
									}
									break;
									case "image":
									{
										string type = reader.GetAttribute("type");
										// At most 32768 decoded bytes are taken, from a single
										// ReadBase64 call.
										byte[] small_buffer = new byte[32768];
										int count =	reader.ReadBase64(small_buffer, 0, 32768);
										if (0 < count)
										{
											byte[] buffer = new byte[count];
											Array.Copy(small_buffer, buffer, count);
											this.Icon = buffer;
										}
										readSkipped = true;
									}
									break;
									case "asset":
									{
										Asset asset = new Asset();

										string val = reader.GetAttribute("name");
										if (null != val)
										{
											asset.name = val;
										}
										val = reader.GetAttribute("hash");
										if (null != val)
										{
											asset.hash = val;
										}
										val = reader.GetAttribute("uri");
										if (null != val)
										{
											asset.uri = val;
										}
										val = reader.GetAttribute("file");
										if (null != val)
										{
											asset.@file = val;
										}
										val = reader.GetAttribute("length");
										if (null != val)
										{
											asset.length = val;
										}
										this.Assets.Add(asset);
									}
									break;
								}
							}
						}
					}
				}
			}

			// Assets left by earlier parses count too. _bAvailable is set directly and raises no
			// event.
			if (null != Name && 0 < Name.Length && null != Description && 0 < Description.Length && null != Assets && 0 < Assets.Count)
			{
				_bAvailable = true;
				ret = true;
			}

			return ret;
        }

		/// <summary>
		/// Needs Start to have run. Any exception from the registrar or from parsing is swallowed
		/// and gives false.
		/// </summary>
		bool GetManifestByDevice(Guid deviceId)
		{
			bool ret = false;

			outputDebugToAgent(STCLoggingLevel.LogLevel_Verbose, String.Format("Finding manifest by device ID for gadget '{0}' with ID {1}. : deviceId = {2}", Name, Id.ToString(), deviceId.ToString()));
			if (null != GetSTCRegistrar())
			{
				try
				{
					string manifest = GetSTCRegistrar().GetRemoteManifestByDevice(deviceId.ToString(), _id.ToString());
					if (null != manifest && 0 < manifest.Length)
					{
						ret = ParseManifest(manifest);
					}
				}
				catch
				{
				}
			}

			return ret;
		}

        /// <summary>
        /// Returns false when the registrar is absent, the manifest is empty, parsing throws or the
        /// parsed result is incomplete. The ids are passed in default "D" string form, unlike the
        /// braced form used for the registry and files.
        /// </summary>
        public bool GetManifestBySession(Guid sessionId)
        {
			bool ret = false;

			outputDebugToAgent(STCLoggingLevel.LogLevel_Verbose, String.Format("Finding manifest by session ID for gadget '{0}' with ID {1}. : Session {2}", Name, Id.ToString(), sessionId.ToString()));
			if (null != GetSTCRegistrar())
			{
				try
				{
					string manifest = GetSTCRegistrar().GetRemoteManifestBySession(sessionId.ToString(), _id.ToString());
					if (null != manifest && 0 < manifest.Length)
					{
						ret = ParseManifest(manifest);
					}
				}
				catch
				{
				}
			}

			return ret;
        }

		/// <summary>
		/// Returns the first asset whose name matches ignoring case, or null for a null or empty
		/// name or when nothing matches.
		/// </summary>
		public Asset GetAsset(string name)
		{
			Asset ret = null;
			if (null != name && 0 < name.Length)
			{
				foreach (Asset asset in Assets)
				{
					if (asset.name.ToLower() == name.ToLower())
					{
						outputDebugToAgent(STCLoggingLevel.LogLevel_Verbose, String.Format("Returning asset '{0}' for gadget '{1}' with ID {2}.", name, Name, Id.ToString()));
						ret = asset;
						break;
					}
				}
            }
			return ret;
        }


        #endregion

        #region Public Utility Routine

		/// <summary>
		/// Equality follows the operator below: id and version only, ignoring all descriptive
		/// fields.
		/// </summary>
		public override bool Equals(object obj)
         {
            if (obj is STCGadget)
                return this == (obj as STCGadget);
            else
                return false;
         }

		/// <summary>
		/// Combines the same two fields that equality compares, so equal gadgets hash equally.
		/// </summary>
		public override int GetHashCode()
		{
			return _id.GetHashCode() ^ _dwVersion;
		}

		/// <summary>
		/// The arguments are cast to object so the null tests do not call this operator again
		/// recursively.
		/// </summary>
		public static bool operator ==(STCGadget gadget1, STCGadget gadget2)
		{
			object obj1 = gadget1;
			object obj2 = gadget2;
			if (null == obj1 && null == obj2)
			{
				return true;
			}
			else if (null == obj1)
			{
				return false;
			}
			else if (null == obj2)
			{
				return false;
			}
			else if (gadget1._id != gadget2._id)
			{
				return false;
			}
			else if (gadget1._dwVersion != gadget2._dwVersion)
			{
				return false;
			}

			return true;
		}
		public static bool operator !=(STCGadget gadget1, STCGadget gadget2)
		{
			return !(gadget1 == gadget2);
		}

		/// <summary>
		/// Supplies the long locale for LoadXML. zh-CN and zh-SG map to "zh-HanS" and every other
		/// Chinese culture, such as zh-TW, to "zh-HanT"; other cultures return their name, such as
		/// "fr-FR".
		/// </summary>
		public static string GetFullLanguageName()
		{
			System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
			if ("zh" == ci.TwoLetterISOLanguageName.ToLower())
			{
				// Chinese is a special case
				string lang = ci.Name;
				if ("zh-cn" == lang.ToLower() || "zh-sg" == lang.ToLower())
				{
					return "zh-HanS";
				}
				else
				{
					return "zh-HanT";
				}
			}

			return ci.Name;
		}

		#endregion

                /// <summary>
                /// Every log line from this class goes under the framework application id and the
                /// proximity-discovery module.
                /// </summary>
                private static void outputDebugToAgent(STCLoggingLevel eLevel, string logMsg)
                {
                    STCLogging.DebugLogToAgent(STCLogging.FRAMEWORK_APP_GUID, STCLoggingModule.LogModule_ProximityDiscovery,
                        eLevel, logMsg, 0, null);
                }
    }
}
