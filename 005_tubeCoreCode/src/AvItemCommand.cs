using Microsoft.MediaCenter.UI;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace tubeCore.Code
{
    /// <summary>
    /// A button of the details page that acts on one AV item; Description is its text.
    /// </summary>
    public class AvItemCommand : Command
    {
        public AvItemCommand(IModelItemOwner owner, string description, AVItem item) : base(owner, description, null)
        {
            Item = item;
        }

        public AVItem Item { get; private set; }
    }
}
