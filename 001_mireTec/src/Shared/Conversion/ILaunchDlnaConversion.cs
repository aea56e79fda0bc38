/*
 * Defines the contract that a playback launcher meets: start and stop a conversion for an AVItem
 * with a caller-supplied state object. It reports back through settable delegate properties rather
 * than events, so each handler slot holds whichever single delegate was last assigned.
 */
namespace mireTec.Shared.Conversion
{
    using System;
    using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

    public interface ILaunchDlnaConversion
    {
        string Name { get; set; }
        string ErrorMessage { get; set; }

        EventHandler<LaunchDlnaStopConversionEventArgs> OnConversionStopped { get; set; }
        EventHandler<SystemUpdateProgressEventArgs> OnUpdateConversionProgress { get; set; }
        EventHandler<SystemMessageBoxEventArgs> OnMessageBox { get; set; }
        EventHandler<SystemGetDataEventArgs> OnDataAvailable { get; set; }

        bool StartConversion(AVItem avItem, object state);
        bool StopConversion(bool success, object state);

        void Cleanup();

        TimeSpan PlaybackPosition { get; set; }
        Guid FileIdentifier { get; set; }

        bool IsConversionActive { get; }
        object State { get; }
        AVItem Item { get; set; }
    }
}
