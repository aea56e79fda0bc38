using System;

namespace mireTec.Shared
{
    /// <summary>
    ///     Defines System Update Progress Event Data Arguments
    ///     Allows a progress message and value to be displayed via events
    /// </summary>
    public class SystemUpdateProgressEventArgs : EventArgs
    {
        public SystemUpdateProgressEventArgs(string message, float progress, bool visible)
        {
            Message = message;
            Progress = progress;
            Visible = visible;
            MessageOnly = false;
        }

        /// <summary>
        /// Message-only form: Progress and Visible keep their defaults of 0 and false, so handlers
        /// should test MessageOnly before using them.
        /// </summary>
        public SystemUpdateProgressEventArgs(string message)
        {
            Message = message;
            MessageOnly = true;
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
        ///     Progress bar visibility
        /// </summary>
        public bool Visible
        {
            get;
            private set;
        }

        /// <summary>
        ///     Progress bar value
        /// </summary>
        public float Progress
        {
            get;
            private set;
        }

        public bool MessageOnly { get; private set; }

        /// <summary>
        /// The only public setter, so an object can be attached after construction.
        /// </summary>
        public object Data
        {
            get;
            set;
        }
    }
}
