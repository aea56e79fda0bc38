/*
 * Kinds of notification, from tips and warnings to progress and verbose.
 */
namespace mireTec.Shared.Interfaces {
    public enum NotificationLevel {
        Tip,
        Information,
        Warning,
        Error,
        Normal,
        Progress,
        Verbose
    }
}
