using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using System.Windows.Media.Imaging;

namespace Intel.STC.Registration
{
    /// <summary>
    /// Provides programmatic access to the STC Registration server for configuring
    /// and editing the current user's profile data (screen name, avatar).
    /// </summary>
    public class STCIdentityRegistration
    {
        #region <<< Handle eventing exposed to the developer >>>

        /// <summary>
        /// Delegate for getting notified that the current user's screen name changed.
        /// </summary>
        /// <param name="newText">Current screen name.</param>
        public delegate void OnTextChangedDelegate(string newText);

        /// <summary>
        /// Delegate for getting notified that the current user changed their screen name.
        /// </summary>
        public event OnTextChangedDelegate ScreenNameChanged;

        /// <summary>
        /// Delegate for getting notified that the current user changed the name of their Intel(R) STC device.
        /// </summary>
        public event OnTextChangedDelegate DeviceNameChanged;

        /// <summary>
        /// The argument is how long, in milliseconds, the service reports it will keep running
        /// before shutting down.
        /// </summary>
        public delegate void OnServerShuttingDownDelegate(int timeInMilliseconds);

        public event OnServerShuttingDownDelegate ServerShuttingDown;

        public delegate void OnAvatarChangedDelegate();

        /// <summary>
        /// Delegate for getting notified that the current user's avatar changed.
        /// </summary>
        public event OnAvatarChangedDelegate AvatarChanged;

        #endregion

        #region <<< Construction >>>

        /// <summary>
        /// Connects to the registration server and forwards its change notifications.
        /// </summary>
        public STCIdentityRegistration()
        {
            _registrationObject = new BrisaTec.IdentityRegistration();
            _registrationObject.ShuttingDown += _registrationObject_ShuttingDown;
            _registrationObject.ScreenNameChanged += _registrationObject_ScreenNameChanged;
            _registrationObject.DeviceNameChanged += _registrationObject_DeviceNameChanged;
            _registrationObject.AvatarChanged += _registrationObject_AvatarChanged;
        }

        #endregion

        #region <<< Properties/values exposed to the end developer >>>

        /// <summary>
        /// Gets or sets the screen name of the current user.
        /// </summary>
        public string ScreenName
        {
            // Every read goes to the COM object; nothing is cached here, so each access crosses
            // the interop boundary.
            get { return _registrationObject.ScreenName; }
            // The change is applied by the service, which then raises its own change notification,
            // forwarded through ScreenNameChanged.
            set { _registrationObject.ScreenName = value; }
        }  // End of ScreenName.

        /// <summary>
        /// Gets or sets the device name of the current user.
        /// </summary>
        public string DeviceName
        {
            get { return _registrationObject.DeviceName; }
            set { _registrationObject.DeviceName = value; }
        }

        #endregion

        #region <<< Avatar access and manipulation methods >>>

        /// <summary>
        /// Gets the current avatar as a byte array.
        /// </summary>
        /// <returns>A byte array suitable for passing to <see cref="System.Drawing.Image" /></returns>
        public byte[] GetAvatarAsByteArray()
        {
            // The COM property comes back as an object; "as" yields null instead of throwing when
            // it is unset or not a byte array.
            return _registrationObject.LocalAvatar as byte[];
        }  // End of GetAvatarAsByteArray.

        /// <summary>
        /// Gets the current avatar as a <see cref="System.Drawing.Image" />.
        /// </summary>
        /// <returns><see cref="System.Drawing.Image" /> representing the avatar; null if something goes wrong
        /// (there is no avatar set or an error occurs converting the stored avatar byte array)</returns>
        public Image GetAvatarAsImage()
        {
            // Starts as null so every failure path, including a converter that returns something
            // other than an Image, returns null.
            Image image = null;

            try
            {
                ImageConverter converter = new ImageConverter();
                // When the service has no avatar, the converter receives null and either returns
                // null or throws; both end as a null Image, so callers must check for null.
                image = converter.ConvertFrom(GetAvatarAsByteArray()) as Image;
            }
            catch (Exception)
            {
                // There really is no way to fix this, something's broken.
                // Something threw, so there's nothing interesting we can do with the
                // save image, so just get rid of it.
                image = null;
            }
 
            return (image);
        }  // End of GetAvatarAsImage.

        /// <summary>
        /// Gets the current avatar as a <see cref="BitmapImage" />.
        /// </summary>
        /// <remarks>
        /// This method makes use of the <see cref="System.Windows.Media.Imaging.BitmapImage" /> class, and
        /// will only work in WPF applications.  The project must have a reference to the
        /// WindowsBase dll, or the compiler won't be able to find <see cref="System.Windows.Media.Imaging.BitmapImage" />.
        /// </remarks>
        /// <returns><see cref="System.Windows.Media.Imaging.BitmapImage" /> representing the avatar; null if something goes wrong
        /// (there is no avatar set or an error occurs converting the stored avatar byte array)</returns>
        public BitmapImage GetAvatarAsBitmapImage()
        {
            // If no avatar is stored, the byte array is null, the MemoryStream constructor throws,
            // and the catch turns that into a null return rather than an empty BitmapImage.
            BitmapImage avatar = new BitmapImage();
            try
            {
                // Convert the avatar byte array to a bitmap.
                MemoryStream memoryStream = new MemoryStream(GetAvatarAsByteArray());
                // A MemoryStream built from an array already starts at position 0; the seek just
                // guarantees the decoder reads from the first byte.
                memoryStream.Seek(0, SeekOrigin.Begin);
                avatar.BeginInit();
                avatar.StreamSource = memoryStream;
                // OnLoad makes the decoder read the whole stream during EndInit, so the image
                // stays usable after the MemoryStream goes out of scope; with the default option,
                // pixels would be read lazily from the stream later.
                avatar.CacheOption = BitmapCacheOption.OnLoad;
                avatar.EndInit();
            }
            catch (Exception)
            {
                // There really is no way to fix this, something's broken.
                // Something threw, so there's nothing interesting we can do with the
                // save image, so just get rid of it.
                avatar = null;
            }

            return (avatar);
        }  // End of GetAvatarAsBitmapImage.

        /// <summary>
        /// Sets the current avatar from a file on disk.
        /// </summary>
        /// <param name="filename">File containing the avatar; can be any image format</param>
        public void SetAvatar(string filename)
        {
            // The file is read by the COM server, not this process, so the path must be one the
            // service can open.
            _registrationObject.SetLocalAvatar(filename);
        }  // End of SetAvatar.

        #endregion

        #region <<< Displaying the various UIs >>>

        /// <summary>
        /// Tells Intel(R) STC to show one of the registration UIs, either the Registration dialog
        /// or the Profile editing dialog.
        /// </summary>
        /// <param name="userInterfaceToShow">Which UI to show, either the registration UI or the
        /// profile editing dialog</param>
        public void RequestServerUI(EnumUserInterface userInterfaceToShow)
        {
            // The cast relies on EnumUserInterface keeping the same numeric values as the COM
            // Enum_UserInterface; EditProfile = 0 and RegisterIdentity = 1 are passed through
            // unchanged, so renumbering either enum silently shows the wrong dialog.
            _registrationObject.RequestServerUI((BrisaTec.Enum_UserInterface)userInterfaceToShow);
        }  // End of RequestServerUI.

        /// <summary>
        /// Tells Intel(R) STC to show the Profile Editing dialog.
        /// </summary>
        public void ShowEditProfileUI()
        {
            // Same as RequestServerUI(EnumUserInterface.EditProfile), without the enum cast.
            _registrationObject.RequestServerUI(BrisaTec.Enum_UserInterface.Enum_UserInterface_EditProfile);
        }  // End of ShowEditProfileUI.

        /// <summary>
        /// Tells Intel(R) STC to show the Registration dialog.  This should usually not be necessary
        /// as Intel(R) STC will show this dialog automatically the first time an app using the
        /// Library tries to connect to the Intel(R) STC server.
        /// </summary>
        public void ShowRegistrationUI()
        {
            _registrationObject.RequestServerUI(BrisaTec.Enum_UserInterface.Enum_UserInterface_RegisterIdentity);
        }  // End of ShowRegistrationUI.

        #endregion

        #region <<< Private/internal helpers and objects >>>

        /// <summary>
        /// The actual registration object, the COM object exposed by Intel(R) STC.
        /// </summary>
        private BrisaTec.IdentityRegistration _registrationObject;

        /// <summary>
        /// Handles the eventing from the Intel(R) STC server shutting down.
        /// </summary>
        private void _registrationObject_ShuttingDown(int timeInMilliseconds)
        {
            // The null check skips raising when no one has subscribed; these handlers run on
            // whatever thread the COM server uses to deliver its notifications.
            if (ServerShuttingDown != null)
            {
                // The value is handed through unchanged, so subscribers see the service's shutdown
                // delay in milliseconds.
                ServerShuttingDown(timeInMilliseconds);
            }
        } // _registrationObject_ShuttingDown.

        /// <summary>
        /// Handles the eventing from the Intel(R) STC Profile Screen Name changing.
        /// </summary>
        /// <param name="newName">New screen name for the current Intel(R) STC profile</param>
        private void _registrationObject_ScreenNameChanged(string newName)
        {
            if (ScreenNameChanged != null)
            {
                // The new name is forwarded as received, so subscribers need not read ScreenName
                // again to get it.
                ScreenNameChanged(newName);
            }
            STCIdentityRegistrationUtilities.NotifyPropertyChanged(this, "ScreenName");
        }  // End of _registrationObject_ScreenNameChanged.

        /// <summary>
        /// Handles the eventing from the Intel(R) STC Profile Device Name changing.
        /// </summary>
        /// <param name="newName">New device name for the current Intel(R) STC profile</param>
        private void _registrationObject_DeviceNameChanged(string newName)
        {
            if (DeviceNameChanged != null)
            {
                DeviceNameChanged(newName);
            }
            STCIdentityRegistrationUtilities.NotifyPropertyChanged(this, "DeviceName");
        }  // End of _registrationObject_DeviceNameChanged.

        /// <summary>
        /// Handles the eventing from the Intel(R) STC Profile Avatar changing.
        /// </summary>
        private void _registrationObject_AvatarChanged()
        {
            if (AvatarChanged != null)
            {
                // No data accompanies this notification; subscribers must call one of the
                // GetAvatar methods to fetch the new picture.
                AvatarChanged();
            }
            STCIdentityRegistrationUtilities.NotifyPropertyChanged(this, "Avatar");
        }  // End of _registrationObject_AvatarChanged.

        #endregion
    }
}
