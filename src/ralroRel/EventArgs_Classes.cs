using System;

namespace ralroRel
{
    #region StreamListChangedEventArgs  ///////////////////////////////////////////

    // Event that is thrown when the streams are changed (added, selected, bookmarked ...)
    // Note: This event is also thrown when the selection changes!
    // Note: The Stream object could be null, so always check!
    public class StreamListChangedEventArgs : System.EventArgs
    {
        private enum ListChangedAction { FlagSet, FlagCleared, FlagChanged, SelectionChanged }

        private ListChangedAction m_Action;
        private Streams.StreamFlag m_OldFlag;
        private Streams.StreamFlag m_NewFlag;
        private Streams.IStream m_Stream;

        // Creator ///////////////

        public StreamListChangedEventArgs(Streams.StreamFlag OldFlag, Streams.StreamFlag NewFlag, Streams.IStream Stream)
        {
            m_OldFlag = OldFlag;
            m_NewFlag = NewFlag;
            m_Stream = Stream;

            // Both flags non-None means one flag replaced another, so FlagChanged makes both
            // IsFlagSet and IsFlagCleared true. Both None falls through to SelectionChanged, so
            // passing None twice reports a selection change, not a flag change.
            if (m_OldFlag != Streams.StreamFlag.None && m_NewFlag != Streams.StreamFlag.None)
                m_Action = ListChangedAction.FlagChanged;
            else if (m_OldFlag != Streams.StreamFlag.None && m_NewFlag == Streams.StreamFlag.None)
                m_Action = ListChangedAction.FlagCleared;
            else if (m_OldFlag == Streams.StreamFlag.None && m_NewFlag != Streams.StreamFlag.None)
                m_Action = ListChangedAction.FlagSet;
            else
                m_Action = ListChangedAction.SelectionChanged;
        }

        /// <summary>
        /// Pure selection change with no stream; Stream stays null here, so handlers must check it
        /// before use.
        /// </summary>
        public StreamListChangedEventArgs()
        {
            m_Action = ListChangedAction.SelectionChanged;
            m_OldFlag = Streams.StreamFlag.None;
            m_NewFlag = Streams.StreamFlag.None;
        }


        // Public methods and properties ///////////////

        public bool IsSelectionChanged { get { return m_Action == ListChangedAction.SelectionChanged; } }
        /// <summary>
        /// FlagChanged counts as a set, so handlers reading SetFlag see the new flag even when an
        /// old one was replaced.
        /// </summary>
        public bool IsFlagSet { get { return m_Action == ListChangedAction.FlagSet || m_Action == ListChangedAction.FlagChanged; } }
        /// <summary>
        /// FlagChanged also counts as a clear; ClearedFlag then holds the replaced flag.
        /// </summary>
        public bool IsFlagCleared { get { return m_Action == ListChangedAction.FlagCleared || m_Action == ListChangedAction.FlagChanged; } }

        /// <summary>
        /// Only meaningful when IsFlagCleared; otherwise this is StreamFlag.None.
        /// </summary>
        public Streams.StreamFlag ClearedFlag { get { return m_OldFlag; } }
        /// <summary>
        /// Only meaningful when IsFlagSet; otherwise this is StreamFlag.None.
        /// </summary>
        public Streams.StreamFlag SetFlag { get { return m_NewFlag; } }
        public Streams.IStream Stream { get { return m_Stream; } }
    }

    #endregion



    #region ShowStreamEventArgs  ///////////

    // Event to be thrown to jump to a selected item for remote control

    public class ShowStreamEventArgs : System.EventArgs
    {
        public ShowStreamEventArgs(Streams.IStream Stream, Streams.IStreamItem Item, bool bNewTab)
        {
            this.Stream = Stream;
            this.StreamItem = Item;
            this.NewTab = bNewTab;
        }

        public Streams.IStream Stream { get; private set; }
        public Streams.IStreamItem StreamItem { get; private set; }
        public bool NewTab { get; private set; }
    }

    public class ShowRtpEventArgs : System.EventArgs
    {
        /// <summary>
        /// Locates the packet by timestamp and direction/type flags rather than by position.
        /// </summary>
        public ShowRtpEventArgs(ulong Timestamp, bool bIncoming, bool bReceive, bool bCN, bool bDTMF, bool bNewTab)
        {
            this.Timestamp = Timestamp;

            this.Incoming = bIncoming;
            this.Receive = bReceive;
            this.ComfortNoise = bCN;
            this.Dtmf = bDTMF;
            this.NewTab = bNewTab;

            SelectByIndex = false;
        }

        /// <summary>
        /// Index-based selection; the timestamp, direction, type and NewTab properties keep their
        /// defaults (0 and false), so handlers must test SelectByIndex first.
        /// </summary>
        public ShowRtpEventArgs(int Index)
        {
            SelectByIndex = true;
            SelectedPacketIndex = Index;
        }

        public ulong Timestamp { get; private set; }
        public bool Incoming { get; private set; }
        public bool Receive { get; private set; }
        public bool ComfortNoise { get; private set; }
        public bool Dtmf { get; private set; }
        public bool NewTab { get; private set; }

        /// <summary>
        /// Tells handlers which constructor was used and therefore which properties carry data.
        /// </summary>
        public bool SelectByIndex { get; private set; }
        public int SelectedPacketIndex { get; private set; }
    }

    #endregion



    #region ShowSignalingEventArgs  ///////////

    // Event to be thrown to jump to a selected item in the signaling dialog, for message correlation
    // In other cases see above

    public class ShowSignalingEventArgs : System.EventArgs
    {
        public ShowSignalingEventArgs(ulong Timestamp, bool bNewTab)
        {
            this.Timestamp = Timestamp;
            this.NewTab = bNewTab;
        }

        public ulong Timestamp { get; private set; }
        public bool NewTab { get; private set; }
    }

    #endregion

    /// <summary>
    ///  an event sent from the DifferenceViewer to request selection of a second stream item
    /// </summary>
    public class DifferenceViewerEventArgs : System.EventArgs
    {
        public DifferenceViewerEventArgs(bool FirstSelection, string Caption, string Data, Object Tag)
        {
            this.FirstSelection = FirstSelection;
            this.Caption = Caption;
            this.Data = Data;
            this.Tag = Tag;
        }

        public bool FirstSelection { get; private set; }
        public string Caption { get; private set; }
        public string Data { get; private set; }
        /// <summary>
        /// Handlers compare this against their own base stream to ignore messages from other
        /// sources.
        /// </summary>
        public Object Tag { get; private set; }    // reference to the Base stream, to ignore messages from other sources
    }

    #region PcapConverterEventArgs  ///////////

    // Event to be thrown by the control to send it's contents to the converter dialog

    public class PcapConverterEventArgs : EventArgs
    {
        public PcapConverterEventArgs(byte[] Data, int Index, bool LaunchViewer)
        {
            this.Data = Data;
            SelectPacketIndex = Index;
            this.LaunchViewer = LaunchViewer;
            // The two modes are exclusive: exactly one of LaunchViewer and SaveToFile is always
            // true.
            SaveToFile = !LaunchViewer;
        }

        public bool LaunchViewer { get; private set; }
        public bool SaveToFile { get; private set; }

        public byte[] Data { get; private set; }
        public int SelectPacketIndex { get; private set; }
    }

    #endregion


    #region PrintRequestEventArgs ///////////////////////////////////////////

    /// <summary>
    /// Defines which sub reports are requested / have to be printed
    /// </summary>

    public class PrintRequestEventArgs : System.EventArgs
    {

        #region Creator ///////////////

        public PrintRequestEventArgs(bool Sig, bool Msg)
        {
            this.Signaling = Sig;
            this.MessageDetails = Msg;
        }

        #endregion

        #region Public methods and properties ///////////////

        public bool Signaling { get; private set; }
        public bool MessageDetails { get; private set; }

        #endregion
    }

    #endregion // EventArgs Classes

    #region PrintPageArgs ///////////////////////////////////////////

    /// <summary>
    /// Arguments for requests to a page subcomponent to print it's current page
    /// </summary>


    public class PrintPageArgs
    {

        /// <summary>
        /// One instance is reused across pages: the index and done fields carry progress from one
        /// page to the next.
        /// </summary>
        public PrintPageArgs(bool Sig, bool Details, bool IncludeTimeColumn) 
        {
            this.SignalingRequested = Sig;
            this.MessageDetailsRequested = Details;
            this.IncludeTimeColumn = IncludeTimeColumn;

            // Both parts start at their first entry and not done; the page subcomponent advances
            // these as it prints.
            SignalingIndex = 0;
            SignalingDone = false;

            MessageDetailsIndex = 0;
            MessageDetailsDone = false;
        }

        /// <summary>
        /// Set by the caller for each page before the subcomponent draws; they are not set by the
        /// constructor.
        /// </summary>
        public System.Drawing.Graphics Graphics { get; set; }
        public System.Drawing.Rectangle MarginBounds { get; set; }
        public System.Drawing.Rectangle PageBounds { get; set; }
        public bool IncludeTimeColumn { get; }

        // INPUT variables
        public bool SignalingRequested { get; }
        public bool MessageDetailsRequested { get; }

        // OUTPUT variables
        public int SignalingIndex { get; set; }
        /// <summary>
        /// Printing of this part is finished when this becomes true; more pages are needed while a
        /// requested part is not done.
        /// </summary>
        public bool SignalingDone { get; set; }

        /// <summary>
        /// Position to resume the message details on the next page.
        /// </summary>
        public int MessageDetailsIndex { get; set; }
        public bool MessageDetailsDone { get; set; }
    }
    #endregion
}
