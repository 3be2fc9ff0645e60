using System;

using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// Delegate declaration to accomodate a merge stream call from the merge form
    /// an the merge / protocol tab. The client must create a function to catch the desired event.
    /// </summary>
    public delegate void ShowStreamEventHandler(object sender, ShowStreamEventArgs e);
}
