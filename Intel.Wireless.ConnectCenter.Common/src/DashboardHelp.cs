/*
 * Maps help topics to pages inside a compiled help file and opens them. The static constructor
 * fills the topic table once. LaunchHelp finds the file through a localized fallback lookup and
 * caches the path until the file disappears. It creates one hidden form to own the help window,
 * then opens the table of contents and jumps to the mapped page.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Xml.Schema;
using Microsoft.Win32;

namespace Intel.Wireless.ConnectCenter.Common
{
    public class DashboardHelp
    {
        /// <summary>
        /// Only the bare file name is stored here; the full path found by the lookup is cached in
        /// _helpFilename.
        /// </summary>
        private const String HELP_FILENAME = "ccdash.chm";

        /// <summary>
        /// Created once and never shown; it exists only to parent the help window.
        /// </summary>
        private static Form _fakeForm;
        /// <summary>
        /// Keys are HelpTopicsEnum values and values are page paths inside the help file. Several
        /// topics share a page, for example the setup wizard, reauthentication and Default all map
        /// to get_started. A topic with no entry gives null from the indexer.
        /// </summary>
        private static Hashtable _helpTopicHash;
        private static String _helpFilename;

        // Initialize hashed list of moniker names to strings so we know each function contains valid moniker
        static DashboardHelp()
        {
            _helpTopicHash = new Hashtable();
            _helpFilename = null;
            
            _helpTopicHash.Add(HelpTopicsEnum.Dashboard_People, "/people_tab1.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dashboard_Apps, "/my_apps.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dashboard_Transfer, "/transfer.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dashboard_Options, "/options.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dashboard_SendFiles, "/send_file.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dashboard_ReceiveFiles, "/receive_file.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dashboard_Friends, "/fav_people.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dashboard_Blocked, "/block_unblock.htm");

            // The part after '#' picks an anchor within the page.
            _helpTopicHash.Add(HelpTopicsEnum.Notification_SessionExpiration, "/get_started.htm#reauthorize");

            _helpTopicHash.Add(HelpTopicsEnum.Dialog_SetupWizard, "/get_started.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dialog_Reauthentication, "/get_started.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dialog_EditProfile, "/profile.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dialog_ChatClient, "/chat_invite.htm");
            _helpTopicHash.Add(HelpTopicsEnum.Dialog_ChatHost, "/chat.htm");

            _helpTopicHash.Add(HelpTopicsEnum.Default, "/get_started.htm");
        }

        public static void LaunchHelp(HelpTopicsEnum helpTopic)
        {
            // Make sure file exists before trying to open it
            if (helpTopic == HelpTopicsEnum.None)
            {
                return;
            }
            
            // The file is checked on every call, so a file that vanished after caching triggers a
            // new lookup. If the lookup still fails, help quietly does nothing.
            if (String.IsNullOrEmpty(_helpFilename) || !File.Exists(_helpFilename))
            {
				_helpFilename = L10N.FindResourceFileUsingFallback(HELP_FILENAME);
                if (String.IsNullOrEmpty(_helpFilename) || !File.Exists(_helpFilename))
                {
                    return;
                }
            }

            // Create form to make unmanaged app pop up on top of WPF
            if (_fakeForm == null)
            {
                _fakeForm = new Form();
                // Creating the control gives the form a handle, so it can own the help window
                // without being shown.
                _fakeForm.CreateControl();
            }

            // Launch help contents
            Help.ShowHelp(_fakeForm, _helpFilename, HelpNavigator.TableOfContents, null);

            // If help topic was supplied, hop to it.
            Help.ShowHelp(_fakeForm, _helpFilename, HelpNavigator.Topic, _helpTopicHash[helpTopic]);
        }
    }

}
