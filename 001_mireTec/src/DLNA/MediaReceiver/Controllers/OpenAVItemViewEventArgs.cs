/*
 * Event data for opening an item view: a name, a parent, a first item and caller state, all
 * supplied together through the single constructor.
 */
using System;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    public class OpenAVItemViewEventArgs : EventArgs
    {
        public string Name { get; private set; }

        /// <summary>
        /// Parent alone has a public setter, so a handler can replace it after the event data is
        /// built; the other three properties stay as constructed.
        /// </summary>
        public object Parent { get; set; }

        public AVItemBase FirstItem { get; private set; }

        public object UserState { get; private set; }

        public OpenAVItemViewEventArgs(string name, object parent, AVItemBase firstItem, object userState)
        {
            Name = name;
            Parent = parent;
            FirstItem = firstItem;
            UserState = userState;
        }
    }
}
