/*
 * Event an implementer raises to report system update progress.
 */
namespace mireTec.Shared.Interfaces {
    using System;

    public interface ISystemUpdateProgress {
        event EventHandler<SystemUpdateProgressEventArgs> SystemUpdateProgress;
    }
}
