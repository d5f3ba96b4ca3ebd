/*
 * Builds the content of an invitation toast and sends the answer to that invitation. The
 * constructor loads display strings: resource defaults, overridden by a per-gadget XML file. It
 * then reads the inviter's avatar, name and registration status from the session, writes the
 * avatar as a PNG for the shell toast, and loads the gadget icon. The buttons, ToastDialog's
 * timeout call and the IMetroToast callbacks each send one response through
 * STCAssist.Instance.SendResponse with the stored handle. Accept and decline then close the window
 * through ToastContainer, which ToastDialog's constructor sets.
 */
using Intel.STC.Api;
using Intel.STC.UI.Utils;
using Intel.Wireless.ConnectCenter.Common;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Linq;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Interaction logic for ToastDialogContent.xaml
    /// </summary>
    public partial class ToastDialogContent : UserControl, IDesktopToast
    {
        /// <summary>
        /// Static because every instance writes the same image file, so concurrent constructors
        /// must take turns writing it.
        /// </summary>
        private static Object _lockObj = new Object();

        /// <summary>
        /// Passed to every SendResponse call to say which invitation is being answered.
        /// </summary>
        private readonly UInt32 _inviteHandle;

        private Guid _sessionGuid = Guid.Empty;
        private Guid _gadgetGuid = Guid.Empty;
        private string _sGadgetName = string.Empty;
        private string _sGadgetIconPath = string.Empty;
        private string _sUserIconPath = string.Empty;

        /// <summary>
        /// Appended to LocalApplicationData; the name is fixed, so each new toast overwrites the
        /// previous toast's image.
        /// </summary>
        private string _sToastImageFilePath = @"\Temp\{6AE04CEB-D61D-40A4-8F0D-BFDFD369A9F8}_ToastImage.png";
        /// <summary>
        /// Appended to the current directory and used only when writing the toast image fails.
        /// </summary>
        private string _sDefaultAvatarFilePath = @"\Avatars\Avatar-Generic-Collection-128x128_002.png";

        private BitmapSource _bmpGadgetIconSource;


        public ToastDialogContent(Guid sessionGuid, Guid gadgetGuid, UInt32 inviteHandle)
        {
            _sessionGuid = sessionGuid;
            _gadgetGuid = gadgetGuid;
            _inviteHandle = inviteHandle;

            InitializeComponent();

            string sUserName = string.Empty;
            string sInviteString = string.Empty;
            string sActionBtn = string.Empty;
            string sIgnoreBtn = string.Empty;
            bool bIsRegistered = false;

            // Get the gadget name and the registry strings
            // No need to catch 
            GetToastStrings(gadgetGuid, ref _sGadgetName, ref sInviteString, ref sActionBtn, ref sIgnoreBtn);

            // Set first so the default avatar remains, and is what gets saved as the PNG, if the
            // session lookup throws or returns null.
            UserAvatar.Source = AvatarUtilities.GetDefaultAvatarBitmap();   // Get the default avatar
            try
            {
                STCSession session = STCSession.GetBySessionId(_sessionGuid);

                if (session != null)
                {
                    // Name and registration come only from here, so a missing session leaves the
                    // name empty and shows the unregistered warning.
                    UserAvatar.Source = AvatarUtilities.GetBitmapFromByteArray(session.Avatar);
                    sUserName = session.User.Name;
                    bIsRegistered = session.IsRegistered;
                }
            }
            catch (Exception)
            {
                // Swallow this - don't need the stack if we couldn't get the contact information.  
            }

            lock (_lockObj)
            {
                try
                {
                    // Serialize the avatar to a folder so the shell toast has an image to use
                    _sUserIconPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + _sToastImageFilePath;
                    using FileStream fs = new FileStream(ToastTitleIconPath, FileMode.Create);
                    // A single frame built from whatever avatar is showing; any failure while
                    // writing lands in the catch, which points the icon path at the default avatar
                    // file.
                    var encoder = new PngBitmapEncoder { Frames = { BitmapFrame.Create(UserAvatar.Source as BitmapSource) } };
                    encoder.Save(fs);
                    fs.Close();
                }
                catch (Exception)
                {
                    // Yes, I know - swallowing isn't good.  But there isn't anything we can do if it doesn't work.  So I'm sorry.
                    _sUserIconPath = Environment.CurrentDirectory + _sDefaultAvatarFilePath;
                }
            }

            try
            {
                // Get the gadget icon from the gadget
                GadgetImageConverter gadgetImageConverter = new GadgetImageConverter();

                // The cast yields null when the converter returns anything other than a
                // BitmapImage; a null icon, like a failed conversion, leaves the title bar icon
                // blank.
                _bmpGadgetIconSource = gadgetImageConverter.Convert(_gadgetGuid, null, null, null) as BitmapImage;
            }
            catch (Exception)
            {
                // Yes, I know - swallowing isn't good.  But there isn't anything we can really do if it doesn't work at the XAML UI level.  
            }

            // Null strings become empty, so ToastActionButtonText and ToastIgnoreButtonText can
            // call ToString on the button Content.
            UserName.Text = !string.IsNullOrEmpty(sUserName) ? sUserName : string.Empty;
            GadgetText.Text = !string.IsNullOrEmpty(sInviteString) ? sInviteString : string.Empty;
            ActionButton.Content = !string.IsNullOrEmpty(sActionBtn) ? sActionBtn : string.Empty;
            IgnoreButton.Content = !string.IsNullOrEmpty(sIgnoreBtn) ? sIgnoreBtn : string.Empty;

            // Exactly one of the two indicators is visible at a time.
            if (bIsRegistered)
            {
                UnregisteredUserWarningTextBlock.Visibility = Visibility.Collapsed;
                RegisteredBadgeImage.Visibility = Visibility.Visible;
            }
            else
            {
                UnregisteredUserWarningTextBlock.Visibility = Visibility.Visible;
                RegisteredBadgeImage.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fills the four strings in order from the Title, ToastAction, ToastAcceptButton and
        /// ToastDeclineButton elements; the constructor passes the gadget name field first, so
        /// Title becomes the window title.
        /// </summary>
        private void GetToastStrings(Guid gadgetGuid, ref string toastTitle, ref string toastAction, ref string toastAcceptBtn, ref string toastDeclineBtn)
        {
            toastTitle = (string)Application.Current.FindResource("Toast_DefaultTitle");
            toastAction = (string)Application.Current.FindResource("Toast_DefaultAction");
            toastAcceptBtn = (string)Application.Current.FindResource("Toast_DefaultAcceptBtn");
            toastDeclineBtn = (string)Application.Current.FindResource("Toast_DefaultDeclineBtn");

            // Intel\STC\Gadgets\{GUID}.xml
            // Build the path
            string gadgetRegistryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Intel");
            gadgetRegistryPath = Path.Combine(gadgetRegistryPath, "STC");
            gadgetRegistryPath = Path.Combine(gadgetRegistryPath, "Gadgets");
            // Guid.ToString() gives the hyphenated form without braces, so the braces are added
            // here to form "{guid}.xml".
            gadgetRegistryPath = Path.Combine(gadgetRegistryPath, "{" + gadgetGuid.ToString() + "}.xml");

            if (File.Exists(gadgetRegistryPath))
            {
                // There's an override.  Do it.
                GetToastStringsForLanguageCode("en", gadgetRegistryPath, ref toastTitle, ref toastAction, ref toastAcceptBtn, ref toastDeclineBtn);

                // The case-insensitive comparison keeps an "EN" code from reading the English
                // block a second time.
                if (L10N.GetCurrentLanguageCode().ToLower() != "en")
                {
                    GetToastStringsForLanguageCode(L10N.GetCurrentLanguageCode(), gadgetRegistryPath, ref toastTitle, ref toastAction, ref toastAcceptBtn, ref toastDeclineBtn);
                }
            }
        }

        private void GetToastStringsForLanguageCode(string languageCode, string fileName, ref string toastTitle, ref string toastAction, ref string toastAcceptBtn, ref string toastDeclineBtn)
        {
            // DTDs are ignored and no resolver is set, so loading the file fetches no external
            // entities.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            XDocument gadgetXDocument;
            using (XmlReader reader = XmlReader.Create(fileName, readerSettings))
            {
                gadgetXDocument = XDocument.Load(reader);
            }

            // Picks Strings elements whose Locale matches the language code, ignoring case; every
            // Strings element needs a Locale attribute, since Single() throws when it is missing.
            var toastStrings = from all in gadgetXDocument.Descendants("Strings")
                               where all.Attributes("Locale").Single().Value.ToLowerInvariant() == languageCode.ToLowerInvariant()
                               select all;

            foreach (var item in toastStrings)
            {
                if (item.Element("Title") != null)
                {
                    toastTitle = item.Element("Title").Value;
                }

                if (item.Element("ToastAction") != null)
                {
                    toastAction = item.Element("ToastAction").Value;
                }

                if (item.Element("ToastAcceptButton") != null)
                {
                    toastAcceptBtn = item.Element("ToastAcceptButton").Value;
                }

                if (item.Element("ToastDeclineButton") != null)
                {
                    toastDeclineBtn = item.Element("ToastDeclineButton").Value;
                }

                // Only the first matching block is used; elements it lacks keep the values passed
                // in.
                break;
            }
        }

        #region Invite Button Handlers
        private void OnActionButtonClick(object sender, RoutedEventArgs e)
        {
            Logging.WriteAgentLog(STCLoggingModule.LogModule_CCFManager, STCLoggingLevel.LogLevel_Info, string.Format("CCF Manager will be instructing the stack to accept the invitation. :: inviteHandle={0}", _inviteHandle));
            // Accepting goes straight to RemoveToast, which closes without the fade and without a
            // timeout response.
            STCAssist.Instance.SendResponse(_inviteHandle, BrideNo.InviteResponse_t.AcceptInvitation);
            ToastContainer.RemoveToast();
        }

        private void OnIgnoreButtonClick(object sender, RoutedEventArgs e)
        {
            // Common behavior
            RespondWithRejection();
            // Sends the same rejection as ToastDialog.RespondWithRejection, then removes the toast
            // immediately, like accept.
            ToastContainer.RemoveToast();
        }
        #endregion
        #region IDecktopToast Members
        public ToastDialog ToastContainer { get; set; }

        public ToastTypeEnum ToastType
        {
            get { return ToastTypeEnum.InvitationToast; }
        }

        public Guid ToastKey
        {
            // Constant, so every invitation toast reports the same key.
            get { return Guid.Empty; }
        }

        public int ToastTimeout
        {
            // ToastDialog passes this to its TimeoutInterval; a value of zero or less turns the
            // timeout off.
            get { return (int)ToastManager.INVITE_TIMEOUT - 2; }
        }

        public string ToastTitleText
        {
            get
            {
                if (string.IsNullOrEmpty(_sGadgetName))
                {
                    return string.Empty;
                }
                else
                {
                    return _sGadgetName;
                }
            }
        }

        public BitmapSource ToastTitleIconSource
        {
            get { return _bmpGadgetIconSource; }
        }

        /// <summary>
        /// Either the PNG written in the constructor or the default avatar path. The constructor
        /// opens its FileStream through this property, so _sUserIconPath must be assigned just
        /// before that.
        /// </summary>
        public string ToastTitleIconPath
        {
            get
            {
                if (string.IsNullOrEmpty(_sUserIconPath))
                {
                    return string.Empty;
                }
                else
                {
                    return _sUserIconPath;
                }
            }
        }

        public string ToastUserName
        {
            get { return UserName.Text; }
        }

        public string ToastDescriptiveText
        {
            get
            {
                // Compose the new format - "{0} {1}" 
                return string.Format((string)Application.Current.FindResource("GadgetToast_MetroFormat"), UserName.Text, GadgetText.Text);
            }
        }

        public string ToastActionText
        {
            get { return (string)Application.Current.FindResource("GadgetToast_ClickToAccept"); }
        }

        public string ToastActionButtonText
        {
            get { return ActionButton.Content.ToString(); }
        }

        public string ToastIgnoreButtonText
        {
            get { return IgnoreButton.Content.ToString(); }
        }
        #endregion
        /// <summary>
        /// Clicks on the toast body do nothing; only the two buttons answer the invitation.
        /// </summary>
        public void HandleMouseClick()
        {
            // Eat it
        }

        /// <summary>
        /// ToastDialog calls this after its fade-out when a timeout caused the close and removes
        /// itself afterwards, so no RemoveToast is needed here.
        /// </summary>
        public void HandleTimeOutOccurred()
        {
            Logging.WriteAgentLog(STCLoggingModule.LogModule_CCFManager, STCLoggingLevel.LogLevel_Info, string.Format("CCF Manager will be instructing the stack to reject the invitation because the user did not respond to the toast withing the allotted timeout peried. :: inviteHandle={0}", _inviteHandle));
            STCAssist.Instance.SendResponse(_inviteHandle, BrideNo.InviteResponse_t.TimedOutInvitation);
        }

        /// <summary>
        /// Shared by the ignore button, dismissal and ToastDialog.RespondWithRejection.
        /// </summary>
        public void RespondWithRejection()
        {
            Logging.WriteAgentLog(STCLoggingModule.LogModule_CCFManager, STCLoggingLevel.LogLevel_Info, string.Format("CCF Manager will be instructing the stack to reject the invitation. :: inviteHandle={0}", _inviteHandle));
            STCAssist.Instance.SendResponse(_inviteHandle, BrideNo.InviteResponse_t.RejectInvitation);
        }

        #region IMetroToast Members
        public void MetroToastAccepted()
        {
            // These callbacks may arrive off the UI thread. Invoke reruns the method synchronously
            // on the dispatcher, where CheckAccess passes and the handler can touch controls and
            // close the window.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                OnActionButtonClick(null, null);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(new Action(MetroToastAccepted));
            }
        }

        public void MetroToastDeclined()
        {
            // Same dispatcher hand-off as MetroToastAccepted, ending in the ignore handler's
            // rejection and removal.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                OnIgnoreButtonClick(null, null);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(new Action(MetroToastDeclined));
            }
        }

        public void MetroToastDismissed()
        {
            // If the user clicks the X on the metro toast, we'll just call the ignored click
            if (Application.Current.Dispatcher.CheckAccess())
            {
                OnIgnoreButtonClick(null, null);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(new Action(MetroToastDismissed));
            }
        }
        #endregion
    }
}
