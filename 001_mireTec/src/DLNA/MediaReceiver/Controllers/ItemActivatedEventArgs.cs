/*
 * Event data that hands an activated AVItem and an optional caller-supplied state object to
 * handlers; both are fixed by a constructor and read-only afterwards.
 */
using System;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    public class ItemActivatedEventArgs : EventArgs
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null UserState.
        /// </summary>
        public ItemActivatedEventArgs(AVItem item)
            : this(item, null)
        {
        }

        public ItemActivatedEventArgs(AVItem item, object userState)
        {
            Item = item;
            UserState = userState;
        }

        public AVItem Item { get; private set; }

        public object UserState { get; private set; }
    }
}
