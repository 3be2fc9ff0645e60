using System;
using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// Delegate declaration to accommodate an event from the SearchForm.
    /// </summary>
    public delegate void SearchFilterEventHandler(object sender, SearchFilterEventArgs e);
}
