/*
 * Converts a string coming from UI markup into the GalleryItemSize enum member with that name. Any
 * non-string value throws ArgumentException, and a name that is not a member throws from
 * Enum.Parse.
 */
using System;
using Microsoft.MediaCenter.UI;

namespace tubeCore.Code
{
    public class GalleryItemSizeTransformer : ITransformer
    {
        public object Transform(object value)
        {
            if (value.GetType() != typeof(String))
            {
                throw new ArgumentException("value must be a string");
            }

            return Enum.Parse(typeof(GalleryItemSize), value.ToString());
        }
    }
}
