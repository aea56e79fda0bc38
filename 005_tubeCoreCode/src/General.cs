/*
 * Declares gallery item size levels and combinable font style flags that are exposed to markup.
 */
using System;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter.Media;
using Microsoft.Win32;

namespace tubeCore.Code
{
    public enum GalleryItemSize
    {
        Tiny = 0,
        Small = 1,
        Medium = 2,
        Large = 3
    }

    /// <summary>
    /// Bold | Italic yields 3; None means neither.
    /// </summary>
    [Flags]
    [MarkupVisible]
    public enum FontStyles
    {
        None = 0,
        Bold = 1,
        Italic = 2
    }
}
