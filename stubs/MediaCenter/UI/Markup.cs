// Stand-in of the Windows Media Center host for running tubeCore here: the markup helpers the
// add-in declares (there is no markup engine here, so nothing reads them).
using System;

namespace Microsoft.MediaCenter.UI
{
    public interface ITransformer
    {
        object Transform(object value);
    }

    [AttributeUsage(AttributeTargets.All)]
    public class MarkupVisibleAttribute : Attribute
    {
    }
}
