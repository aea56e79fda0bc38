/*
 * Units a time value can be rounded to, from second up to day.
 */
namespace mireTec.Shared.Extensions {
    public enum RoundTo {
        Second,
        Minute,
        Hour,
        Day
    };
}
