using System;

using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// Delegate declaration to accomodate mouse events of a child control.
    /// The client must create a function to catch the desired event.
    /// </summary>
    public delegate void ChildMouseEventHandler(object sender, ChildMouseEventArgs e);

    /// <summary>
    /// Delegate declaration to accomodate create/terminate control event. The 
    /// client must create a function to catch the desired event.
    /// </summary>
    public delegate void ControlTerminateEventHandler(object sender, ControlTerminateEventArgs e);
}
