// Stands in for Windows.UI.Notifications (and the TypedEventHandler of Windows.Foundation), the
// Windows Runtime toast API (Windows 8 and later), whose metadata no registry serves for net48 and
// whose toast centre is part of the OS. Only the members ICCMetro's MetroToast calls: the templates
// are filled in for real, a notifier keeps the toasts it shows and Hide dismisses them as
// ApplicationHidden; no toast centre shows them or reports a user's answer.
using System;
using System.Collections.Generic;
using Windows.Data.Xml.Dom;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.UI.Notifications
{
    using Windows.Foundation;

    public enum ToastTemplateType
    {
        ToastImageAndText03
    }

    public enum ToastDismissalReason
    {
        UserCanceled,
        ApplicationHidden,
        TimedOut
    }

    public sealed class ToastDismissedEventArgs
    {
        internal ToastDismissedEventArgs(ToastDismissalReason reason)
        {
            Reason = reason;
        }

        public ToastDismissalReason Reason { get; private set; }
    }

    public sealed class ToastFailedEventArgs
    {
        public Exception ErrorCode { get; internal set; }
    }

    public sealed class ToastNotification
    {
        public ToastNotification(XmlDocument content)
        {
            Content = content;
        }

        public XmlDocument Content { get; private set; }

        public event TypedEventHandler<ToastNotification, object> Activated;
        public event TypedEventHandler<ToastNotification, ToastDismissedEventArgs> Dismissed;
        public event TypedEventHandler<ToastNotification, ToastFailedEventArgs> Failed;

        internal void RaiseDismissed(ToastDismissalReason reason)
        {
            TypedEventHandler<ToastNotification, ToastDismissedEventArgs> handler = Dismissed;
            if (handler != null)
            {
                handler(this, new ToastDismissedEventArgs(reason));
            }
        }
    }

    public sealed class ToastNotifier
    {
        private readonly List<ToastNotification> _shown = new List<ToastNotification>();

        internal ToastNotifier(string applicationId)
        {
        }

        public void Show(ToastNotification notification)
        {
            lock (_shown)
            {
                _shown.Add(notification);
            }
        }

        public void Hide(ToastNotification notification)
        {
            bool wasShown;
            lock (_shown)
            {
                wasShown = _shown.Remove(notification);
            }
            if (wasShown)
            {
                notification.RaiseDismissed(ToastDismissalReason.ApplicationHidden);
            }
        }
    }

    public static class ToastNotificationManager
    {
        private const string TOASTIMAGEANDTEXT03 =
            "<toast><visual><binding template=\"ToastImageAndText03\">" +
            "<image id=\"1\" src=\"\"/><text id=\"1\"></text><text id=\"2\"></text>" +
            "</binding></visual></toast>";

        public static XmlDocument GetTemplateContent(ToastTemplateType type)
        {
            XmlDocument content = new XmlDocument();
            content.LoadXml(TOASTIMAGEANDTEXT03);
            return content;
        }

        public static ToastNotifier CreateToastNotifier(string applicationId)
        {
            return new ToastNotifier(applicationId);
        }
    }
}
