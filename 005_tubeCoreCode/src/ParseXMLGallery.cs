/*
 * Returns only the date part of a DateTime rebuilt from a fixed binary value.
 */
using System;
using Microsoft.MediaCenter.UI;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace tubeCore.Code
{
    public class ParseXMLGallery
    {
        public static DateTime Get()
        {
            return DateTime.FromBinary(-8589044952316689042L).Date;
        }
    }
}
