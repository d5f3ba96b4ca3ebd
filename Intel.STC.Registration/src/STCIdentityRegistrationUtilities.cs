using System.ComponentModel;

namespace Intel.STC.Registration
{
    /// <summary>
    /// Tells listeners when the identity's screen name ("ScreenName"), device name ("DeviceName")
    /// or avatar ("Avatar") changes, as reported to any STCIdentityRegistration.
    /// </summary>
    public static class STCIdentityRegistrationUtilities
    {
        public static event PropertyChangedEventHandler PropertyChanged;

        internal static void NotifyPropertyChanged(object sender, string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
