using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Media.Imaging;
using BrideNo;
using Intel.STC.Api;
using Intel.STC.Registration;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Singleton over the platform for the profile window, the setup wizard and the invitation
    /// toasts: the local identity (user name, device name, avatar) through the identity
    /// registration server, and invite responses through the invite assistant. It connects on a
    /// worker thread; the calls that need the platform wait until that attempt has ended, and
    /// STCAssistState tells whether the platform answered.
    /// </summary>
    public class STCAssist : INotifyPropertyChanged
    {
        public enum STCAssistStateEnum
        {
            Initializing,
            Running,
            NotRunning
        }

        #region Application GUIDs
        /// <summary>
        /// Framework entries of the agent log.
        /// </summary>
        public static readonly Guid FRAMEWORK_GUID = STCLogging.FRAMEWORK_APP_GUID;

        /// <summary>
        /// Dashboard and settings window entries of the agent log.
        /// </summary>
        public static readonly Guid DASHBOARD_GUID = new Guid("{3A1D6C52-8E4B-4F0D-9B7E-2C5F1A8D4E63}");

        /// <summary>
        /// The file transfer and chat gadgets.
        /// </summary>
        public static readonly Guid FTP_GUID = Intel.STC.Api.STCGadget.FILEDROPGUID;
        public static readonly Guid CHAT_GUID = Intel.STC.Api.STCGadget.CHATGUID;
        #endregion

        #region Members
        private static STCAssist _instance = null;

        private STCAssistStateEnum _stcAssistState = STCAssistStateEnum.Initializing;
        private STCIdentityRegistration _identity = null;
        private ISTCInviteAssistant _inviteAssistant = null;
        private readonly ManualResetEvent _connectionEnded = new ManualResetEvent(false);

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Constructor
        private STCAssist()
        {
            ThreadPool.QueueUserWorkItem(Connect);
        }

        public static STCAssist Instance
        {
            // Created on first access; the connection is made in the background.
            get { return _instance ?? (_instance = new STCAssist()); }
        }

        private void Connect(object state)
        {
            STCAssistStateEnum connectedState = STCAssistStateEnum.NotRunning;
            try
            {
                _identity = new STCIdentityRegistration();
                _identity.ScreenNameChanged += delegate { NotifyPropertyChanged("UserName"); };
                _identity.DeviceNameChanged += delegate { NotifyPropertyChanged("DeviceName"); };
                _identity.AvatarChanged += delegate { NotifyPropertyChanged("Avatar"); };
                _identity.ServerShuttingDown += delegate { SetState(STCAssistStateEnum.NotRunning); };

                _inviteAssistant = new STCInviteAssistantClass();
                connectedState = STCAssistStateEnum.Running;
            }
            catch (Exception ex)
            {
                // No platform: the window shows its "not running" part.
                Logging.Exception(TraceModule.STC, TraceLevel.Error, ex);
            }
            finally
            {
                // Released before the state is announced, so a handler that reads the profile
                // does not wait on this thread.
                _connectionEnded.Set();
            }
            SetState(connectedState);
        }
        #endregion

        #region Properties
        public STCAssistStateEnum STCAssistState
        {
            get { return _stcAssistState; }
        }

        public string UserName
        {
            get { return Read(() => _identity.ScreenName); }
        }

        public string DeviceName
        {
            get { return Read(() => _identity.DeviceName); }
        }

        /// <summary>
        /// The stored avatar, or null when none is set or the platform does not answer.
        /// </summary>
        public BitmapImage Avatar
        {
            get { return AvatarUtilities.GetBitmapFromByteArray(GetAvatarBytes()); }
        }

        /// <summary>
        /// A profile is configured once it has a user name, a device name and an avatar.
        /// </summary>
        public bool IsProfileConfigured
        {
            get
            {
                return !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(DeviceName) && GetAvatarBytes() != null;
            }
        }
        #endregion

        #region Public Methods
        public void SetAvatar(string avatarPath)
        {
            Call(() => _identity.SetAvatar(avatarPath));
        }

        public void SetUserName(string userName)
        {
            Call(() => _identity.ScreenName = userName);
        }

        public void SetDeviceName(string deviceName)
        {
            Call(() => _identity.DeviceName = deviceName);
        }

        /// <summary>
        /// Hands the saved profile to the invite assistant, which shows it to the people invited,
        /// and refreshes everything bound to this object.
        /// </summary>
        public void UpdateUI()
        {
            _connectionEnded.WaitOne();
            if (_inviteAssistant != null)
            {
                try
                {
                    _inviteAssistant.AssignLocalUserName(UserNameType_t.UserNickName, UserName);
                    _inviteAssistant.AssignLocalUserName(UserNameType_t.UserMachineName, DeviceName);
                    byte[] avatar = GetAvatarBytes();
                    if (avatar != null)
                    {
                        _inviteAssistant.AssignLocalAvatar(avatar);
                    }
                    _inviteAssistant.AssignUILocale(CultureInfo.CurrentUICulture.Name);
                }
                catch (Exception ex)
                {
                    Logging.Exception(TraceModule.STC, TraceLevel.Error, ex);
                }
            }

            NotifyPropertyChanged("UserName");
            NotifyPropertyChanged("DeviceName");
            NotifyPropertyChanged("Avatar");
            NotifyPropertyChanged("IsProfileConfigured");
        }

        public void SendResponse(uint inviteHandle, InviteResponse_t response)
        {
            Logging.Event(TraceModule.STC, TraceLevel.Info, string.Format("STCAssist - SendResponse {0} for invite {1}", response, inviteHandle));
            _connectionEnded.WaitOne();
            if (_inviteAssistant == null)
            {
                Logging.Event(TraceModule.STC, TraceLevel.Warning, "STCAssist - SendResponse: the platform is not running.");
                return;
            }

            try
            {
                _inviteAssistant.RespondToInvite(inviteHandle, response);
            }
            catch (Exception ex)
            {
                Logging.Exception(TraceModule.STC, TraceLevel.Error, ex);
            }
        }
        #endregion

        #region Private Methods
        private byte[] GetAvatarBytes()
        {
            byte[] avatar = null;
            Call(() => avatar = _identity.GetAvatarAsByteArray());
            return (avatar != null && avatar.Length > 0) ? avatar : null;
        }

        private string Read(Func<string> read)
        {
            string value = null;
            Call(() => value = read());
            return value ?? string.Empty;
        }

        /// <summary>
        /// Runs a call on the identity server once the connection attempt has ended; a missing or
        /// failing server is logged, not thrown.
        /// </summary>
        private void Call(Action call)
        {
            _connectionEnded.WaitOne();
            if (_identity == null)
            {
                return;
            }

            try
            {
                call();
            }
            catch (Exception ex)
            {
                Logging.Exception(TraceModule.STC, TraceLevel.Error, ex);
            }
        }

        private void SetState(STCAssistStateEnum state)
        {
            _stcAssistState = state;
            NotifyPropertyChanged("STCAssistState");
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
