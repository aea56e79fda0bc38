/*
 * Minimal shared shape of a browsable entry, whether item, collection or device node; IsLegacy
 * tells callers which item model stands behind it.
 */
using OpenSource.UPnP;
using System;
using System.Drawing;
using mireTec.DLNA.MediaReceiver.Models.Entities;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models
{
    public interface IAVItemBase
    {
        DateTime Date { get; }
        String Description { get; }
        UPnPDevice Device { get; }
        Boolean HasPath { get; }
        Bitmap Icon { get; }
        Uri IconUri { get; }
        String Id { get; }
        Boolean IsLegacy { get; }
        /// <summary>
        /// Parent returns this same base type, so a chain of parents can be walked without knowing
        /// each node's concrete model.
        /// </summary>
        IAVItemBase Parent { get; }
        String ParentId { get; }
        String Path { get; }
        String Title { get; }
        Boolean IsCollection { get; }
        Boolean IsDevice { get; }
    }
}
