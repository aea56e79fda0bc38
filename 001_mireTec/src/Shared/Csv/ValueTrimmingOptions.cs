namespace mireTec.Shared.Csv {
    using System;

    /// <summary>
    /// Options for trimming spaces from column values when reading. Must be combined with
    /// TrimWhiteSpace option.
    /// </summary>
    [Flags]
    public enum ValueTrimmingOptions {
        None = 0,
        UnquotedOnly = 1,
        QuotedOnly = 2,
        /// <summary>
        /// All is UnquotedOnly | QuotedOnly, that is 1 | 2 = 3.
        /// </summary>
        All = 3
    }
}
