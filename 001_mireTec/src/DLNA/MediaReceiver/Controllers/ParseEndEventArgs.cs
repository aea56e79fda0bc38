/*
 * Event data raised when parsing finishes, carrying the parsed item, caller state and a flag
 * saying whether the result is a container.
 */
using System;
using System.CodeDom.Compiler;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    public class ParseEndEventArgs: EventArgs
    {
        public ParseEndEventArgs(bool isContainer, object item, object userState) {
            IsContainer = isContainer;
            Item = item;
            UserState = userState;
        }

        /// <summary>
        /// Taken as given from the constructor argument; nothing here inspects Item to work it out.
        /// </summary>
        public bool IsContainer { get; private set; }
        public object Item { get; private set; }
        public object UserState { get; private set; }
    }
}
