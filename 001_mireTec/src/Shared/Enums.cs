/*
 * Shared enums for how an option takes a value, and for log categories.
 */
namespace mireTec.Shared {
    public enum OptionValueType {
        None,
        Optional,
        Required
    }
    public enum LogCategory {
        Measurement,
        Database
    }
}
