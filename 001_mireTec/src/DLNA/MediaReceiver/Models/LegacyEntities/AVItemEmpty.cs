namespace mireTec.DLNA.MediaReceiver.Models.LegacyEntities
{
    /// <summary>
    /// An entry with nothing in it, neither item nor collection, such as the first entry of an
    /// empty listing.
    /// </summary>
    public class AVItemEmpty : AVItemBase
    {
        public override bool IsCollection
        {
            get { return false; }
        }

        public override bool IsDevice
        {
            get { return false; }
        }
    }
}
