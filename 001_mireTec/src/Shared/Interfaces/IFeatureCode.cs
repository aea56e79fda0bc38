/*
 * Exposes a one-character feature code and an integer index for it.
 */
namespace mireTec.Shared.Interfaces {
    public interface IFeatureCode {
        char FeatureCode { get; }
        int FeatureCodeIndex { get; }
    }
}
