namespace ralroRel
{
    /// <summary>
    /// State shown by a view button of the start ribbon: the plain image, or the warning or error
    /// image when the view holds a warning or an error. Error outranks Warning.
    /// </summary>
    public enum ButtonViewState
    {
        /// <summary>
        /// Normal is 0, so a button state that was never set reads as Normal.
        /// </summary>
        Normal = 0,
        Warning,
        Error
    }
}
