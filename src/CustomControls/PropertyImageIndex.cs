namespace CustomControls
{
    using System.Windows.Forms;

    /// <summary>
    /// Specifies identifiers that indicate type and state of an image displayed.
    /// </summary>
    public enum PropertyImageIndex
    {
        /// <summary>
        /// Image to indicate emtpy space
        /// </summary>
        Empty,

        /// <summary>
        /// Image indicating a collapsed object
        /// </summary>
        Collapsed,

        /// <summary>
        /// Images indicating an expanded object
        /// </summary>
        Expanded,
    }
}
