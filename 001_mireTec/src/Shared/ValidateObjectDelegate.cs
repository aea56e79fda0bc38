/*
 * Validates a whole object and returns the result as a string.
 */
namespace mireTec.Shared {
    public delegate string ValidateObjectDelegate();
}
