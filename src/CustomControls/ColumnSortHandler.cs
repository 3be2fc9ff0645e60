using System;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Delegate declaration to accommodate events from a column heading, e.g. mouse hover.
    /// </summary>
    /// <param name="sender">sender of the event.</param>
    /// <param name="e">event args for the colum heading event.</param>
    public delegate void ListViewColumnHeaderEventHandler(Object sender, ListViewColumnHeaderEventArgs e);
}
