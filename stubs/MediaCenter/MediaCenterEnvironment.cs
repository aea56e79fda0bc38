// Stand-in of the Windows Media Center host for running tubeCore here: the environment an add-in
// sees: capabilities, user info, dialogs answered through the host program, and media playback.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.Media;

namespace Microsoft.MediaCenter
{
    public enum DialogButtons
    {
        Ok,
        Yes,
        No
    }

    public enum DialogResult
    {
        None,
        Ok,
        Yes,
        No,
        Timeout
    }

    public delegate void DialogClosedCallback(DialogResult result);

    public class UserInfo
    {
        /// <summary>
        /// The appSetting PostalCode of the host program, empty when not set.
        /// </summary>
        public string PostalCode
        {
            get { return ConfigurationManager.AppSettings["PostalCode"] ?? string.Empty; }
        }
    }

    public class MediaCenterEnvironment
    {
        private readonly List<OpenDialog> _dialogs = new List<OpenDialog>();

        internal MediaCenterEnvironment()
        {
            Capabilities = new Dictionary<string, object> { { "Console", true }, { "Video", true } };
            UserInfo = new UserInfo();
            MediaExperience = new MediaExperience();
            Played = new List<PlayedMedia>();
        }

        public IDictionary<string, object> Capabilities { get; private set; }

        public UserInfo UserInfo { get; private set; }

        public MediaExperience MediaExperience { get; private set; }

        /// <summary>
        /// Host side: every PlayMedia call, in order.
        /// </summary>
        internal List<PlayedMedia> Played { get; private set; }

        internal bool HasOpenDialog
        {
            get
            {
                lock (_dialogs)
                {
                    return _dialogs.Count > 0;
                }
            }
        }

        /// <summary>
        /// Shows the dialog through the host program. A modal dialog returns the button the user
        /// answered with, or Timeout after timeout seconds (0 or less: no timeout); a modeless one
        /// returns None at once. The callback gets the result when the dialog closes.
        /// </summary>
        public DialogResult Dialog(string text, string caption, IEnumerable buttonCodes, int timeout, bool isModal, string imagePath, DialogClosedCallback callback)
        {
            var dialog = new OpenDialog { Buttons = buttonCodes.Cast<object>().Select(b => b.ToString()).ToList() };
            lock (_dialogs)
            {
                _dialogs.Add(dialog);
            }

            AddInHost.Tell(string.Format("dialog \"{0}\": {1}  [{2}]  (answer: dialog <button>)", caption, text, string.Join(", ", dialog.Buttons)));

            if (isModal)
            {
                return WaitForAnswer(dialog, timeout, callback);
            }

            ThreadPool.QueueUserWorkItem(state => WaitForAnswer(dialog, timeout, callback));
            return DialogResult.None;
        }

        /// <summary>
        /// Plays the media at once (addToQueue false) and records it; there is no renderer, so the
        /// transport only counts the time, up to the media's length.
        /// </summary>
        public bool PlayMedia(MediaType mediaType, string media, bool addToQueue)
        {
            lock (Played)
            {
                Played.Add(new PlayedMedia(mediaType, media, addToQueue));
            }

            AddInHost.Tell(string.Format("{0} {1}: {2}", addToQueue ? "queued" : "playing", mediaType, media));
            if (!addToQueue)
            {
                MediaExperience.Transport.Start(media);
            }

            return true;
        }

        /// <summary>
        /// Host side: answers the oldest open dialog with the button named (or numbered from 1).
        /// </summary>
        internal bool AnswerDialog(string button)
        {
            OpenDialog dialog;
            lock (_dialogs)
            {
                dialog = _dialogs.FirstOrDefault();
            }

            if (dialog == null)
            {
                return false;
            }

            int number;
            var name = int.TryParse(button, out number) && number >= 1 && number <= dialog.Buttons.Count
                           ? dialog.Buttons[number - 1]
                           : dialog.Buttons.FirstOrDefault(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
            if (name == null)
            {
                return false;
            }

            DialogResult result;
            dialog.Result = Enum.TryParse(name, out result) ? result : DialogResult.None;
            // Closed at once, so the next command does not find it still open.
            lock (_dialogs)
            {
                _dialogs.Remove(dialog);
            }

            dialog.Answered.Set();
            return true;
        }

        private DialogResult WaitForAnswer(OpenDialog dialog, int timeout, DialogClosedCallback callback)
        {
            var answered = dialog.Answered.WaitOne(timeout <= 0 || timeout > int.MaxValue / 1000 ? Timeout.Infinite : timeout * 1000);
            lock (_dialogs)
            {
                _dialogs.Remove(dialog);
            }

            var result = answered ? dialog.Result : DialogResult.Timeout;
            if (!answered)
            {
                AddInHost.Tell("dialog timed out");
            }

            if (callback != null)
            {
                callback(result);
            }

            return result;
        }

        private class OpenDialog
        {
            public List<string> Buttons;
            public DialogResult Result;
            public readonly ManualResetEvent Answered = new ManualResetEvent(false);
        }
    }
}
