namespace mireTec.Shared
{
    using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

    /// <summary>
    /// What the utility data knows of a media item.
    /// </summary>
    public static class AVItemBaseExtensions
    {
        /// <summary>
        /// The kind of an item as the utility data stores it: a device, a collection or an item.
        /// </summary>
        public static UtilityDataModel.ItemType ItemType(this AVItemBase item)
        {
            if (item.IsDevice)
                return UtilityDataModel.ItemType.Device;
            return item.IsCollection ? UtilityDataModel.ItemType.Collection : UtilityDataModel.ItemType.Item;
        }
    }
}
