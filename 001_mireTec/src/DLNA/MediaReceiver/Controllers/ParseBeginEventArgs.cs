/*
 * Event data raised when parsing starts, carrying the item as an untyped object plus caller state,
 * both fixed at construction.
 */
using System;
using System.CodeDom.Compiler;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    public class ParseBeginEventArgs: EventArgs
    {
        public ParseBeginEventArgs(object item, object userState) {
            Item = item;
            UserState = userState;
        }

        public object Item { get; private set; }
        public object UserState { get; private set; }
    }
}
