using System;

using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// Delegate declaration to accomodate the notification of the difference viewer
    /// ENDED and CANCELLED events.
    /// The client must create a function to catch the desired event.
    /// </summary>
    public delegate void DifferenceViewerEventHandler(object sender, DifferenceViewerEventArgs e);

    /// <summary>
    /// Delegate declaration to accomodate the execution of the PCAP cmd decompression.
    /// The client must create a function to catch the desired event.
    /// </summary>
    public delegate void PcapConverterEventHandler(object sender, PcapConverterEventArgs e);
}
