/*
 * A user control that holds a dialog's title, message and up to three button labels with their
 * click handlers, and shows or hides itself by switching its Visibility. It starts collapsed, and
 * callers fill it through the Set methods before calling Show, which requires content to be set.
 * The title and negative label fall back to localized strings from SystemUtil when unset.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using ShareLink.Utility;

namespace ShareLink.Dialog {
  public class DialogBase : UserControl {

    public delegate void EventHandler(Message msg);

    string title = null;
    string contentText;
    string neutralText;
    string nagativeText = null;
    string positiveText;

    /// <summary>
    /// Each event starts with an empty handler, so it holds a non-null delegate even if no trigger
    /// is ever added.
    /// </summary>
    public event ButtonClickTrigger NagativeButtonClickTrigger = delegate(object param) {};

    public event ButtonClickTrigger NeutralButtonClickTrigger = delegate (object param) {};

    public event ButtonClickTrigger PositiveButtonClickTrigger = delegate (object param) {};

    public string Title {
      get {
        // Passing null to SetTitle brings back the "APP_TITLE_EX" fallback.
        if (title != null) {
          return title;

        } else {
          return SystemUtil.GetString("APP_TITLE_EX");
        }
      }
    }
    public string ContentText { get { return contentText; } }

    public string NagativeText {
      get {
        // A null label passed to SetNagativeButton gives "STR_OK" here.
        if (nagativeText != null) {
          return nagativeText;

        } else {
          return SystemUtil.GetString("STR_OK");
        }
      }
    }

    public string NeutralText { get { return neutralText; } }
    public string PositiveText { get { return positiveText; } }

    public DialogBase () {
      this.Visibility = Visibility.Collapsed;
    }

    public void SetTitle (string title) {
      this.title = title;
    }

    public void SetContent (string content) {
      contentText = content;
    }


    /// <summary>
    /// Handlers accumulate, so a second call adds another trigger instead of replacing the first. A
    /// null trigger only changes the label.
    /// </summary>
    public void SetNagativeButton (string nagativeText, ButtonClickTrigger trigger) {
      this.nagativeText = nagativeText;
      if (trigger != null) {
        NagativeButtonClickTrigger += trigger;
      }
    }

    public void SetNeutralButton (string neutralText, ButtonClickTrigger trigger) {
      this.neutralText = neutralText;
      if (trigger != null) {
        NeutralButtonClickTrigger += trigger;
      }
    }

    public void SetPositiveButton (string positiveText, ButtonClickTrigger trigger) {
      this.positiveText = positiveText;
      if (trigger != null) {
        PositiveButtonClickTrigger += trigger;
      }
    }

    public void Show () {
      // Only null is rejected, so an empty string still lets the dialog show.
      if (contentText == null) {
        throw new Exception("No content");
      }
      this.Visibility = Visibility.Visible;
    }

    public void Hide () {
      this.Visibility = Visibility.Collapsed;
    }
  }
}
