/*
 * Builds the three kinds of IAVItem on request: a collection, a plain item or an empty item. Each
 * call returns a new instance made with no arguments.
 */
using mireTec.DLNA.MediaReceiver.Models.Interfaces;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;


namespace mireTec.DLNA.MediaReceiver.Models
{
	internal class DlnaItemFactory : IDlnaItemFactory
	{

		#region IDlnaItemFactory Members

		public IAVItem CreateCollection()
		{
			return (new AVItemCollection());
		}

		public IAVItem CreateItem()
		{
			return (new AVItem());
		}

		public IAVItem CreateEmptyItem()
		{
			return (new AVItemEmpty());
		}

		#endregion

	}
}
