using System;

using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// Delegate declaration to accomodate a print request.
    /// The client must create a function to catch the desired event.
    /// </summary>
    public delegate void PrintRequestEventHandler(object sender, PrintRequestEventArgs e);
}
