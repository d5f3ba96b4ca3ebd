using System;
using System.Windows.Media.Imaging;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Content shown by a ToastDialog, and the data a system (Metro) toast is built from.
    /// </summary>
    public interface IDesktopToast
    {
        ToastDialog ToastContainer { get; set; }
        ToastTypeEnum ToastType { get; }
        Guid ToastKey { get; }
        int ToastTimeout { get; }
        string ToastTitleText { get; }
        BitmapSource ToastTitleIconSource { get; }
        string ToastTitleIconPath { get; }
        string ToastUserName { get; }
        string ToastDescriptiveText { get; }
        string ToastActionText { get; }
        string ToastActionButtonText { get; }
        string ToastIgnoreButtonText { get; }

        void HandleMouseClick();
        void HandleTimeOutOccurred();
        void RespondWithRejection();

        // Outcome of the system toast, reported back by IMetroToast
        void MetroToastAccepted();
        void MetroToastDeclined();
        void MetroToastDismissed();
    }
}
