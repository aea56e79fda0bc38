namespace mireTec.Shared.Csv {
    /// <summary>
    /// Specifies how to handle parse errors during reading or writing
    /// </summary>
    public enum ParseErrorAction {
        /// <summary>
        /// Notify by raising the ParseError event
        /// </summary>
        RaiseEvent,

        /// <summary>
        /// Move to the start of next record
        /// </summary>
        AdvanceToNextLine,

        /// <summary>
        /// Throw an exception when an error occurs
        /// </summary>
        ThrowException
    }
}
