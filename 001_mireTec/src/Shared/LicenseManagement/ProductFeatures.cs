namespace mireTec.Shared.LicenseManagement
{
    using System;

    /// <summary>
    /// The features a product licence unlocks. Which features a key names is written in the key
    /// format, which goes with the hidden key lists; none is known here.
    /// </summary>
    [Flags]
    [Serializable]
    public enum ProductFeatures
    {
        None = 0
    }
}
