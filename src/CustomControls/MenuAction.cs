namespace CustomControls
{
    using System.Windows.Forms;

    /// <summary>
    /// Specifies identifiers used to indicate the element within the ListView that is indicated
    /// in the event.
    /// </summary>
    public enum MenuAction : uint
    {
        /// <summary>
        /// Action applies to the select menu element
        /// </summary>
        Select = 0,

        /// <summary>
        /// Action applies to the edit menu element
        /// </summary>
        Edit = 1,

        /// <summary>
        /// Action applies to the delete menu element
        /// </summary>
        Delete = 2,
    }
}
