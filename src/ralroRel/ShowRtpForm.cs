using System;

using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// Delegate declaration to accomodate a show RTP call from the message flow
    /// tab control. The client must create a function to catch the desired event.
    /// </summary>
    public delegate void ShowRtpEventHandler(object sender, ShowRtpEventArgs e);
}
