namespace ralroRel
{
    using System;

    using System.Windows.Forms;

    /// <summary>
    /// Delegate declaration to accomodate the StreamFilterForm VISIBILITY notification.
    /// The client must create a function to catch the desired event.
    /// </summary>
    public delegate void StreamFilterEventHandler(object sender, StreamFilterEventArgs e);

    /// <summary>
    /// Delegate declaration to accomodate the notification of a changed stream list.
    /// The client must create a function to catch the desired event.
    /// </summary>
    public delegate void StreamListChangedEventHandler(object sender, StreamListChangedEventArgs e);
}
