using System;

using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// Delegate declaration to accomodate a show signaling call on an RTP stream.
    /// The client must create a function to catch the desired event.
    /// </summary>
    public delegate void ShowSignalingEventHandler(object sender, ShowSignalingEventArgs e);

    /// <summary>
    /// Delegate declaration to accomodate a double click on a SIP message.
    /// The client must create a function to catch the desired event.
    /// </summary>
    public delegate void SipMessageDoubleClickEvent(object sender, SelectedMessageEventArgs e);
}
