/*
 * Adds ShowPage, which forwards a page source and property dictionary to LoadPage, passing null as
 * the middle argument.
 */
using System.Collections.Generic;
using Microsoft.MediaCenter.Hosting;

namespace tubeCore.Code
{
    public class FlexiblePageSession : HistoryOrientedPageSession
    {
        public void ShowPage(string source, IDictionary<string, object> properties)
        {
            this.LoadPage(source, null, properties);
        }
    } 

}
