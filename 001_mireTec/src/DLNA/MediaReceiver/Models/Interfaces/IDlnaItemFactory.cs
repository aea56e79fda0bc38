using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    /// <summary>
    /// Factory for creation of MediaReceiver.Model.Item
    /// </summary>
    public interface IDlnaItemFactory
    {
        /// <summary>
        /// Creates a new MediaReceiver.Model.Item as collection
        /// </summary>
        IAVItem CreateCollection();
        /// <summary>
        /// Creates a new MediaReceiver.Model.Item as item
        /// </summary>
        IAVItem CreateItem();
        /// <summary>
        /// Creates a new empty MediaReceiver.Model.Item. This can be setup as an item or a collection later on.
        /// </summary>
        IAVItem CreateEmptyItem();
    }
}
