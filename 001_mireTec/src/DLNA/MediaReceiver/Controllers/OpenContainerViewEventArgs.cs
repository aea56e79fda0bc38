/*
 * Event data for opening a container view, holding a name, an untyped parent, a first item and
 * caller state, all set once in the constructor and read-only afterwards.
 */
using System;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    public class OpenContainerViewEventArgs : EventArgs
    {
        public OpenContainerViewEventArgs(string name, object parent, AVItemBase firstItem, object userState)
        {
            Name = name;
            Parent = parent;
            FirstItem = firstItem;
            UserState = userState;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Unlike OpenAVItemViewEventArgs.Parent, this property cannot be reassigned after
        /// construction.
        /// </summary>
        public object Parent { get; private set; }

        public AVItemBase FirstItem { get; private set; }

        public object UserState { get; private set; }
    }
}
