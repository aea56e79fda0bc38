/*
 * Holds the PageSession given at construction; the setter allows replacing it later.
 */
using Microsoft.MediaCenter.Hosting;

namespace tubeCore.Code
{
    class PageController
    {
        public PageController(PageSession session)
        {
            Session = session;
        }

        public PageSession Session { get; set; }
    }
}
