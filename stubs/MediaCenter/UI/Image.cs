// Stand-in of the Windows Media Center host for running tubeCore here: images named by URI (no
// renderer: nothing is loaded or drawn).
namespace Microsoft.MediaCenter.UI
{
    public class Image
    {
        private readonly string _uri;
        private readonly ImageRequirements _requirements;

        public Image(string uri)
        {
            _uri = uri;
        }

        public Image(string uri, ImageRequirements requirements)
        {
            _uri = uri;
            _requirements = requirements;
        }

        public override string ToString()
        {
            return _uri;
        }
    }

    public class ImageRequirements
    {
        private readonly Size _size;

        public ImageRequirements(Size size)
        {
            _size = size;
        }
    }

    public struct Size
    {
        private readonly int _width;
        private readonly int _height;

        public Size(int width, int height)
        {
            _width = width;
            _height = height;
        }
    }
}
