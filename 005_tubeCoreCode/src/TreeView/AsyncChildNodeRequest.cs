/*
 * Declares a delegate type that takes an integer tree level and returns nothing.
 */
using Microsoft.MediaCenter.UI;

namespace tubeCore.Code.TreeView
{
    internal delegate void AsyncChildNodeRequest(int level);
}
