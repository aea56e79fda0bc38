/*
 * Holds an identifier, an untyped item and caller state as freely settable properties, and formats
 * all three into one readable string.
 */
using System.Globalization;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    public class ViewItem
    {
        public ViewItem(string id, object item, object userState)
        {
            Id = id;
            Item = item;
            UserState = userState;
        }

        public string Id { get; set; }

        public object Item { get; set; }

        public object UserState { get; set; }

        public override string ToString()
        {
            // Uses the current culture, prints Item and UserState through their own ToString, and
            // shows nulls as empty text, so Id "a" with both others null gives "Id:a, Item:,
            // UserState:".
            return string.Format(CultureInfo.CurrentCulture, "Id:{0}, Item:{1}, UserState:{2}", Id, Item, UserState);
        }
    }
}
