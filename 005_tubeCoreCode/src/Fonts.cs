/*
 * Provides lazily loaded Segoe Media Center font families from three TrueType files in the ehome
 * folder, all held in one shared PrivateFontCollection. Any getter whose field is still null runs
 * Initialize, which loads all three files and sets all three fields, so the first access pays the
 * load cost for all of them. Default caches the regular family.
 */
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using mireTec.Shared;

namespace tubeCore.Code
{
    internal static class Fonts
    {
        /// <summary>
        /// Caches SegoeMediaCenter on first read, so it triggers Initialize if nothing else has.
        /// </summary>
        public static FontFamily Default
        {
            get
            {
                if (_default == null)
                {
                    _default = SegoeMediaCenter;
                }
                return _default;
            }
        }
        static FontFamily _default;
        static PrivateFontCollection _fontCollection;

        static FontFamily _segoeMediaCenter;
        static FontFamily _segoeMediaCenterSemiBold;
        static FontFamily _segoeMediaCenterLight;

        /// <summary>
        /// Families are read by index after each add, 0 then 1 then 2, so the files must be added
        /// in this order. A missing file makes AddFontFile throw and leaves the later fields null.
        /// </summary>
        public static void Initialize()
        {
            Logger.TraceInfo("Initializing fonts.");

            // create a private font collection and then build up the FontFamily objects
            _fontCollection = new PrivateFontCollection();

            // Load normal
            var path = Path.Combine(Utility.ehomeFolder.FullName, "segmcr.ttf");
            _fontCollection.AddFontFile(path);
            _segoeMediaCenter = _fontCollection.Families[0];

            // semi-bold
            path = Path.Combine(Utility.ehomeFolder.FullName, "segmcsb.ttf");
            _fontCollection.AddFontFile(path);
            _segoeMediaCenterSemiBold = _fontCollection.Families[1];

            // light
            path = Path.Combine(Utility.ehomeFolder.FullName, "segoemcl.ttf");
            _fontCollection.AddFontFile(path);
            _segoeMediaCenterLight = _fontCollection.Families[2];
        }

        public static FontFamily SegoeMediaCenter
        {
            get
            {
                if (_segoeMediaCenter == null)
                {
                    Initialize();
                }
                return _segoeMediaCenter;
            }
        }

        public static FontFamily SegoeMediaCenterSemiBold
        {
            get
            {
                if (_segoeMediaCenterSemiBold == null)
                {
                    Initialize();
                }
                return _segoeMediaCenterSemiBold;
            }
        }

        public static FontFamily SegoeMediaCenterLight
        {
            get
            {
                if (_segoeMediaCenterLight == null)
                {
                    Initialize();
                }
                return _segoeMediaCenterLight;
            }
        }
    }
}
