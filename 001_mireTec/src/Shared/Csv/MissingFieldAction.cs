namespace mireTec.Shared.Csv
{
    ///<summary>
    /// Specifies what CsvReader should do when one or more columns are missing from the
    /// input data.
    ///</summary>
    public enum MissingFieldAction
    {
        /// <summary>
        /// Throws a MissingFieldCsvException
        /// </summary>
        ParseError,

        /// <summary>
        /// Puts empty string in the corresponding field
        /// </summary>
        ReplaceByEmpty,

        /// <summary>
        /// Turns empty columns into null references
        /// </summary>
        ReplaceByNull
    }
}
