/*
 * Reports media download and playback events as activity strings through the inherited
 * SendActivity. Each method cleans the item path, formats one activity line and returns
 * SendActivity's result. Any exception raised while the line is built, such as from a null item or
 * path, is logged and returned as false.
 */
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;
namespace mireTec.Services.Cloud
{
    // ReSharper disable once InconsistentNaming
    internal class MediaActivities : ActivitiesBase, IMediaActivities
    {
        public bool DownloadStarted(Download download)
        {
            try
            {
                
                // Semicolons in the path become underscores so they cannot start a new field, and
                // apostrophes become backticks; for example C:\a;b's.mp4 is sent as C:\a_b`s.mp4.
                var data = string.Format("Activity=DownloadStarted;Path={0};", download.Path.Replace(';','_').Replace('\'','`'));
                return this.SendActivity(data);

            }
            catch (System.Exception ex)
            {

                Logger.TraceErr(ex);
                return false;
            }
        }

        public bool DownloadStopped(Download download)
        {

                try
                {

                    // Uses the same path cleaning and format as DownloadStarted, with only the
                    // activity name changed.
                    string data = string.Format("Activity=DownloadStopped;Path={0};", download.Path.Replace(';', '_').Replace('\'', '`'));
                    return this.SendActivity(data);

                }
                catch (System.Exception ex)
                {

                    Logger.TraceErr(ex);
                    return false;
                }

        }

        public bool PlaybackStarted(AVItem item)
        {


            try
            {

                // There is no trailing semicolon after Position; SendActivity appends one before
                // it adds the external IP field.
                var data = string.Format("Activity=PlaybackStarted;Path={0};Position={1}", item.Path.Replace(';', '_').Replace('\'', '`'), item.PlaybackStartPosition());
                return this.SendActivity(data);

            }
            catch (System.Exception ex)
            {

                Logger.TraceErr(ex);
                return false;
            }


        }

        public bool PlaybackStopped(AVItem item)
        {

            try
            {

                // PlaybackStartPosition is the item's resume point, which the playback monitor has
                // moved to where playback stopped, so this reports the stop position.
                var data = string.Format("Activity=PlaybackStopped;Path={0};Position={1}", item.Path.Replace(';', '_').Replace('\'', '`'), item.PlaybackStartPosition());
                return this.SendActivity(data);

            }
            catch (System.Exception ex)
            {

                Logger.TraceErr(ex);
                return false;
            }



        }
    }
}
