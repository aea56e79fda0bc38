using System;

namespace mireTec.Shared
{
    /// <summary>
    ///     Defines Dynamic Message Box Event Data Arguments
    ///     Allows timeout modal and modeless message to be displayed via events
    /// </summary>
    public class SystemMessageBoxEventArgs : EventArgs
    {
        /// <summary>
        /// All four values are fixed here; the setters are private, so one handler cannot change
        /// what later handlers see.
        /// </summary>
        public SystemMessageBoxEventArgs(string message, string title, int timeout, bool modal)
        {
            Message = message;
            Title = title;
            // Stored as given with no unit or range check; zero or negative values reach handlers
            // unchanged.
            Timeout = timeout;
            Modal = modal;
        }

        /// <summary>
        ///     Message to display
        /// </summary>
        public string Message
        {
            get;
            private set;
        }

        /// <summary>
        ///     Message title
        /// </summary>
        public string Title
        {
            get;
            private set;
        }

        /// <summary>
        ///     Message will close automatically after elapsed
        /// </summary>
        public int Timeout
        {
            get;
            private set;
        }

        /// <summary>
        ///     Message modal flag
        /// </summary>
        public bool Modal
        {
            get;
            private set;
        }
    }
}
