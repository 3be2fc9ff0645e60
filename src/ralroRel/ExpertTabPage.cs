/*
 * Hosts five result views for one selection of streams in a single tab page and shows only the one
 * chosen by ActiveResultViewMode: a SIP call-flow diagram, SIP message details, RTP packets, audio
 * and a stream list. The page keeps two linked selections, the stream list and the session-manager
 * node list derived from it. The Streams and Nodes setters, Navigate and the stream control's
 * list-changed event each clear the SIP and RTP views and retitle the tab. Except in Navigate,
 * unless the stream list is the active view, they also rebuild the merged SIP message flow, which
 * is otherwise built lazily when a non-stream view is shown. Scroll and selection positions are
 * saved per node set before a change and restored when a matching set comes back, and
 * child-control events are re-raised through this page's own events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// All five child views cover the same area of the page, so visibility, not layout, decides
    /// which one the user sees.
    /// </summary>
    internal class ExpertTabPage : TabPage
    {
        /// <summary>
        /// Creates the five child views, wires their events to this page's forwarders and adds them
        /// all to Controls; only one of them is visible at a time.
        /// </summary>
        public ExpertTabPage()
            : base()
        {
            m_SipCallFlow = new SipCallFlow();
            m_SipMessageDetails = new SipMessageDetails();
            m_RtpDetails = new RtpDetails();
            m_AudioControl = new AudioControl();
            m_StreamControl = new ExpertStreamControl();

            // Double-clicks in the call flow are handled by this page, which syncs the details
            // view, rather than simply forwarded.
            m_SipCallFlow.SipMessageDoubleClick += OnSipCallFlowMessageDoubleClick;

            m_SipCallFlow.ContextMenuShowStream += OnContextMenuShowStream;
            m_SipCallFlow.DifferenceViewerAction += OnDifferenceViewerAction;
            m_SipCallFlow.PrintRequestHandler += OnPrintRequest;

            // Localized labels the details view uses when it describes message direction,
            // transport and unknown endpoints.
            m_SipMessageDetails.DirectionReceiveText = Properties.Resources.ContextMenuSipReceivedFrom;
            m_SipMessageDetails.DirectionSendText = Properties.Resources.ContextMenuSipSendingTo;
            m_SipMessageDetails.UsingTransportText = Properties.Resources.ContextMenuSipUsingTransport;
            m_SipMessageDetails.EndpointUnknownText = Properties.Resources.ContextMenuSipEndpointUnknown;

            m_SipMessageDetails.ContextMenuShowStream += OnContextMenuShowStream;
            m_SipMessageDetails.PrintRequestHandler += OnPrintRequest;

            m_RtpDetails.ContextMenuShowStream += OnContextMenuShowStream;
            m_RtpDetails.ContextMenuShowSignaling += OnContextMenuShowSignaling;
            
            // The stream control here works on a single stream selection; its list-changed event
            // drives OnStreamChanged, which re-derives m_Nodes and refreshes the SIP views.
            m_StreamControl.MultiStream = false;
            m_StreamControl.ListChangedHandler += OnStreamChanged;
            m_StreamControl.DifferenceViewerAction+=OnDifferenceViewerAction;
            m_StreamControl.PcapConverterResultHandler += OnPcapConverterResult;
            m_StreamControl.ControlTerminateHandler += OnControlTerminate;

            Controls.Add(m_SipCallFlow);
            Controls.Add(m_SipMessageDetails);
            Controls.Add(m_RtpDetails);
            Controls.Add(m_AudioControl);
            Controls.Add(m_StreamControl);

            // Goes through the setter, which changes visibility only if the field does not already
            // hold StreamDetails; no SIP flow is built because the stream list does not need one.
            ActiveResultViewMode = ResultViewMode.StreamDetails;

            // Children are placed and sized in OnResize rather than by docking.
            Resize += OnResize;   
        }

        /// <summary>
        /// Switching mode hides all five children and then shows the one that matches; assigning
        /// the mode that is already active does nothing at all.
        /// </summary>
        public ResultViewMode ActiveResultViewMode
        {
            get { return m_ActiveResultViewMode; }
            set
            {
                if (m_ActiveResultViewMode != value)
                {
                    m_ActiveResultViewMode = value;
                    m_SipCallFlow.Visible = false;
                    m_SipMessageDetails.Visible = false;
                    m_RtpDetails.Visible = false;
                    m_AudioControl.Visible = false;
                    m_StreamControl.Visible = false;
                    switch (m_ActiveResultViewMode)
                    {
                        case ResultViewMode.SIPMessageFlow:
                            m_SipCallFlow.Visible = true;
                            break;
                        case ResultViewMode.SIPMessageDetails:
                            m_SipMessageDetails.Visible = true;
                            break;
                        case ResultViewMode.RTPPackets:
                            m_RtpDetails.Visible = true;
                            break;
                        case ResultViewMode.Audio:
                            m_AudioControl.Visible = true;
                            break;
                        case ResultViewMode.StreamDetails:
                            m_StreamControl.Visible = true;
                            break;
                    }

                    // A null m_ActiveSipMessageFlow means the data was cleared and must be
                    // rebuilt. For example, switching from StreamDetails to RTPPackets after a new
                    // selection runs CreateSipMessageFlow once; switching on to Audio afterwards
                    // skips it.
                    if (m_ActiveResultViewMode != ResultViewMode.StreamDetails &&
                        m_ActiveSipMessageFlow == null)
                    {
                        CreateSipMessageFlow();
                    }

                    // The audio view is activated every time it becomes visible, not only the
                    // first time.
                    if (m_ActiveResultViewMode == ResultViewMode.Audio)
                    {
                        m_AudioControl.SetActive();
                    }
                }
            }
        }

        /// <summary>
        /// These selection properties pass straight through to the owning child view, whether or
        /// not that view is the visible one.
        /// </summary>
        public int SipMessageFlowSelectedIndex
        {
            get { return m_SipCallFlow.SelectedMessageIndex; }
            set { m_SipCallFlow.SelectedMessageIndex = value; }
        }

        public int MediaSelectedIndex
        {
            get { return m_RtpDetails.SelectedPacketIndex; }
            set { m_RtpDetails.SelectedPacketIndex = value; }
        }

        public int StreamsSelectedIndex
        {
            get { return m_StreamControl.SelectedStreamIndex; }
            set{ m_StreamControl.SelectedStreamIndex = value; }
        }

        public int StreamsSelectedDetailsTabIndex
        {
            get { return m_StreamControl.SelectedDetailsTabIndex; }
            set { m_StreamControl.SelectedDetailsTabIndex = value; }
        }

        public string[] SearchFilterHistory
        {
            get { return m_StreamControl.SearchFilterHistory; }
            set { m_StreamControl.SearchFilterHistory = value; }
        }

        public string SearchFilterText
        {
            get { return m_StreamControl.SearchFilterText; }
            set { m_StreamControl.SearchFilterText = value; }
        }

        /// <summary>
        /// Routes the key only to the visible view. In SIP call-flow or RTP mode that view's result
        /// is returned; in stream-list mode the &amp;&amp; calls the stream control; in SIP details
        /// or audio mode false is returned without calling any child.
        /// </summary>
        public bool ProcessKey(Keys KeyData)
        {
            if (m_ActiveResultViewMode == ResultViewMode.SIPMessageFlow)
            {
                return m_SipCallFlow.ProcessKey(KeyData);
            }
            else if (m_ActiveResultViewMode == ResultViewMode.RTPPackets)
            {
                return m_RtpDetails.ProcessKey(KeyData);
            }
            return (m_ActiveResultViewMode == ResultViewMode.StreamDetails && m_StreamControl.ProcessKey(KeyData));
        }

        /// <summary>
        /// Filter search works only while the stream list is visible; in any other mode false is
        /// returned without searching.
        /// </summary>
        public bool ProcessNextFilterMatch(string FilterText, Streams.FilterMode Mode, bool bForward)
        {
            return (m_ActiveResultViewMode == ResultViewMode.StreamDetails && m_StreamControl.ProcessNextFilterMatch(FilterText, Mode, bForward, false));
        }

        public ImageList StreamImageList
        {
            get
            {
                return m_StreamControl.StreamImageList;
            }
            set
            {
                m_StreamControl.StreamImageList = value;
            }
        }

        /// <summary>
        /// The same Streams instance is handed to all five child views so they resolve stream data
        /// against one manager.
        /// </summary>
        public Streams StreamManager
        {
            get { return m_StreamManager; }
            set
            {
                m_StreamManager = value;
                m_StreamControl.StreamManager = value;
                m_RtpDetails.StreamManager = value;
                m_SipCallFlow.StreamManager = value;
                m_SipMessageDetails.StreamManager = value;
                m_AudioControl.StreamManager = value;
            }
        }

        /// <summary>
        /// Only the RTP view receives the resource manager.
        /// </summary>
        public IResourceManager ResourceManager
        {
            get { return m_ResourceManager; }
            set { m_ResourceManager = value; m_RtpDetails.ResourceManager = m_ResourceManager; }
        }

        /// <summary>
        /// Only the audio view receives the trace handle; it is IntPtr.Zero until set.
        /// </summary>
        public IntPtr TraceHandle
        {
            get { return m_TraceHandle; }
            set { m_TraceHandle = value; m_AudioControl.TraceHandle = value; }
        }

        /// <summary>
        /// Needed to map streams to nodes; while it is null, each stream change leaves m_Nodes
        /// null, and CreateSipMessageFlow then only sets the RTP view empty.
        /// </summary>
        public SessionManager SessionManager
        {
            get { return m_SessionManager; }
            set { m_SessionManager = value; }
        }

        public string ProductEndpointName
        {
            get
            {
                return m_SipCallFlow.ProductEndpointName;
            }
            set
            {
                m_SipCallFlow.ProductEndpointName = value;
            }
        }
        /// <summary>
        /// Replacing the stream list first saves the current view positions under the old nodes,
        /// then derives the new nodes through the session manager, clears and refills every child
        /// view, and finally restores any positions saved for the new node set.
        /// </summary>
        public List<Streams.IStream> Streams
        {
            get { return m_Streams; }
            set
            {
                // Must run before m_Nodes is replaced, because the snapshot is keyed by the node
                // set the current positions belong to.
                StoreSelectedControls(m_Nodes);

                m_Streams = value;
                if (m_SessionManager != null)
                {
                    m_Nodes = m_SessionManager.GetNodes(m_Streams);
                }
                else
                {
                    m_Nodes = null;
                }
                m_StreamControl.Streams = m_Streams;
                m_SipCallFlow.Clear();
                m_SipMessageDetails.Clear();
                m_RtpDetails.ClearDataList();
                m_AudioControl.Clear();
                m_AudioControl.Nodes = m_Nodes;
                // Dropping the old flow makes CreateSipMessageFlow, here or later from the
                // view-mode setter, rebuild it from the new nodes.
                m_ActiveSipMessageFlow = null;
                

                // SetPageText reads m_Streams.Count, so m_Streams must be non-null at this point.
                SetPageText();

                // With the stream list visible the SIP flow stays unbuilt until another view is
                // selected.
                if (m_ActiveResultViewMode != ResultViewMode.StreamDetails)
                {
                    CreateSipMessageFlow();
                }

                if (m_ActiveResultViewMode == ResultViewMode.Audio)
                {
                    m_AudioControl.SetActive();
                }
                // Runs after the views are refilled so the restored indexes refer to the new
                // content.
                RestoreSelectedControls(m_Nodes);

             }
        }

        /// <summary>
        /// The reverse of the Streams setter: here the stream list is derived from the nodes.
        /// Session nodes add their session's base stream, member and direction nodes add their
        /// member's base stream; other node kinds, and null base streams, add nothing.
        /// </summary>
        public List<SessionManager.INodeTag> Nodes
        {
            get { return m_Nodes; }
            set
            {
                StoreSelectedControls(m_Nodes);

                m_Nodes = value;
                // The existing list object is emptied and refilled in place; a new list is
                // allocated only when none exists yet.
                if (m_Streams != null)
                {
                    m_Streams.Clear();
                }
                else
                {
                    m_Streams = new List<Streams.IStream>();
                }
                foreach (SessionManager.INodeTag Node in m_Nodes)
                {
                    if (Node.IsSession)
                    {
                        if (Node.Session.BaseStream != null)
                        {
                            m_Streams.Add(Node.Session.BaseStream);
                        }
                    }
                    else if (Node.IsMember || Node.IsDirection)
                    {
                        if (Node.Member.BaseStream != null)
                        {
                            m_Streams.Add(Node.Member.BaseStream);
                        }
                    }
                }
                m_SipCallFlow.Clear();
                m_SipMessageDetails.Clear();
                m_RtpDetails.ClearDataList();
                m_AudioControl.Clear();
                // The stream control is cleared with bReset false before it receives the rebuilt
                // list.
                m_StreamControl.Clear(bReset : false);
                m_StreamControl.Streams = m_Streams;
                m_AudioControl.Nodes= m_Nodes;
                m_ActiveSipMessageFlow = null;
                

                SetPageText();

                if (m_ActiveResultViewMode != ResultViewMode.StreamDetails)
                {
                    CreateSipMessageFlow();
                }

                if (m_ActiveResultViewMode == ResultViewMode.Audio)
                {
                    m_AudioControl.SetActive();
                }
                RestoreSelectedControls(m_Nodes);
            }
        }

        /// <summary>
        /// Write-only pass-through to the stream control.
        /// </summary>
        public Streams.IStreamItem StreamItem
        {
            set
            {
                m_StreamControl.StreamItem = value;
            }
        }

        /// <summary>
        /// Most of these event wrappers store handlers in private events that the On... forwarders
        /// raise; ShowRtpHandler and NewTabHandler instead subscribe straight to the child
        /// control's event, so their handlers get whatever sender that child passes.
        /// </summary>
        public event StreamListChangedEventHandler ListChangedHandler
        {
            add { m_ListChangedHandler += value; }
            remove { m_ListChangedHandler -= value; }
        }

        public event ShowStreamEventHandler ShowStreamHandler
        {
            add { m_ShowStreamHandler += value; }
            remove { m_ShowStreamHandler -= value; }
        }

        public event ShowSignalingEventHandler ShowSignalingHandler
        {
            add { m_ShowSignalingHandler += value; }
            remove { m_ShowSignalingHandler -= value; }
        }

        public event ShowRtpEventHandler ShowRtpHandler
        {
            add { m_AudioControl.ShowRtpHandler += value; }
            remove { m_AudioControl.ShowRtpHandler -= value; }
        }
        
        public event EventHandler SelectSipDetailsViewHandler
        {
            add { m_SelectSipDetailsViewHandler += value; }
            remove { m_SelectSipDetailsViewHandler -= value; }
        }

        public event DifferenceViewerEventHandler DifferenceViewerActionHandler
        {
            add
            {
                m_DifferenceViewerActionHandler += value;
            }
            remove
            {
                m_DifferenceViewerActionHandler -= value;
            }
        }

        public event PcapConverterEventHandler PcapConverterResultHandler
        {
            add
            {
                m_PcapConverterResultHandler += value;
            }
            remove
            {
                m_PcapConverterResultHandler -= value;
            }
        }

        public event PrintRequestEventHandler PrintRequestHandler
        {
            add
            {
                m_PrintRequestHandler += value;
            }
            remove
            {
                m_PrintRequestHandler -= value;
            }
        }

        public event ControlTerminateEventHandler ControlTerminateHandler
        {
            add
            {
                m_ControlTerminateHandler += value;
            }
            remove
            {
                m_ControlTerminateHandler -= value;
            }
        }

        public event ExpertStreamControl.NewTabEvent NewTabHandler
        {
            add { m_StreamControl.NewTabHandler += value; }
            remove { m_StreamControl.NewTabHandler -= value; }
        }

        /// <summary>
        /// Both are false unless the stream list view is active, in which case they return the
        /// stream control's own value.
        /// </summary>
        public bool PreviousStream
        {
            get
            {
                return (m_ActiveResultViewMode == ResultViewMode.StreamDetails && m_StreamControl.PreviousStream);
            }
        }

        public bool NextStream
        {
            get
            {
                return (m_ActiveResultViewMode == ResultViewMode.StreamDetails && m_StreamControl.NextStream);
            }
        }

        /// <summary>
        /// Stores the chosen format and pushes it to the call flow, RTP view and stream control;
        /// the details view only refreshes its time zone and the audio view is not called.
        /// </summary>
        public void UpdateTimeFormat(TimeTypeOption Type)
        {
            m_ActiveTimeType = Type;
            m_SipCallFlow.UpdateTimeFormat(Type);
            m_SipMessageDetails.UpdateTimezone();
            m_RtpDetails.UpdateTimeFormat(Type);
            m_StreamControl.UpdateTimeFormat(Type);
        }

        /// <summary>
        /// Calls the time-invalidating method of the call flow, RTP view and stream control; the
        /// details and audio views are not included.
        /// </summary>
        public void InvalidateTimeFormat()
        {
            m_SipCallFlow.InvalidateTime();
            m_RtpDetails.InvalidateTime();
            m_StreamControl.InvalidateTimeFormat();
        }

        public int SipShowDelay
        {
            get
            {
                return m_SipCallFlow.ShowDelay;
            }

            set
            {
                m_SipCallFlow.ShowDelay = value;
            }
        }

        public bool SipShowDelayInSecondsOnly
        {
            get
            {
                return m_SipCallFlow.ShowDelayInSecondsOnly;
            }

            set
            {
                m_SipCallFlow.ShowDelayInSecondsOnly = value;
            }
        }

        public bool ExtendedStreamDisplayName
        {
            get
            {
                return m_StreamControl.ExtendedStreamDisplayName;
            }

            set
            {
                m_StreamControl.ExtendedStreamDisplayName = value;
            }
        }

        public int RtpDelayThreshold
        {
            get
            {
                return m_AudioControl.RtpDelayThreshold;
            }

            set
            {
                m_AudioControl.RtpDelayThreshold = value;
            }
        }

        /// <summary>
        /// Difference-viewer state goes to the call flow and the stream control only.
        /// </summary>
        public void SetDifferenceViewer(bool Supported, bool Selected)
        {
            m_SipCallFlow.SetDifferenceViewer(Supported, Selected);
            m_StreamControl.SetDifferenceViewer(Supported, Selected);
        }


        /// <summary>
        /// Read by CreateSipMessageFlow: when RTP exists but this is false, the audio view shows a
        /// no-payload message.
        /// </summary>
        public bool ContainsPayloadData
        {
            get
            {
                return m_ContainsPayloadData;
            }

            set
            {
                m_ContainsPayloadData = value;
                m_RtpDetails.ContainsPayloadData = value;
            }
        }

        /// <summary>
        /// Read by CreateSipMessageFlow only when no RTP was found; false selects the
        /// no-high-volume message ahead of the bypass and generic ones.
        /// </summary>
        public bool ContainsHighVolumeData
        {
            get
            {
                return m_ContainsHighVolumeData;
            }

            set
            {
                m_ContainsHighVolumeData = value;
            }
        }

        /// <summary>
        /// Saves current positions under m_Nodes, removes the tab image and title, clears every
        /// child and empties m_Streams in place; m_Nodes and m_ActiveSipMessageFlow keep their
        /// values, and bReset is only passed on to the stream control.
        /// </summary>
        public void Clear(bool bReset)
        {
            StoreSelectedControls(m_Nodes);
            ImageIndex = -1;
            this.Text = "";
            m_SipCallFlow.Clear();
            m_SipMessageDetails.Clear();
            m_RtpDetails.ClearDataList();
            m_AudioControl.Clear();
            m_StreamControl.Clear(bReset);
            if (m_Streams != null)
            {
                m_Streams.Clear();
            }
        }

        /// <summary>
        /// Selects the call-flow message matching the timestamp, whichever view is visible.
        /// </summary>
        public void SelectSignalingMessage(ulong Timestamp)
        {
            m_SipCallFlow.SelectMessage(Timestamp);
        }

        public void SelectRtpPacket(ShowRtpEventArgs e)
        {
            m_RtpDetails.SelectRtpPacket(e);
        }

        /// <summary>
        /// Acts only while the stream list is visible. After the stream control moves, the page
        /// re-reads its list, re-derives the nodes, clears the SIP and RTP views and raises
        /// ListChangedHandler with empty arguments; the SIP flow is not rebuilt here but is rebuilt
        /// when another view is selected, since m_ActiveSipMessageFlow is now null.
        /// </summary>
        public void Navigate(bool bForward)
        {
            if (m_ActiveResultViewMode == ResultViewMode.StreamDetails)
            {
                m_StreamControl.Navigate(bForward);

                m_Streams  = m_StreamControl.Streams;
                if (m_SessionManager != null)
                {
                    m_Nodes = m_SessionManager.GetNodes(m_Streams);
                }
                else
                {
                    m_Nodes = null;
                }
                m_SipCallFlow.Clear();
                m_SipMessageDetails.Clear();
                m_RtpDetails.ClearDataList();
                m_ActiveSipMessageFlow = null;

                // Signal tab change
                SetPageText();

                if (m_ListChangedHandler != null)
                {
                    m_ListChangedHandler.Invoke(this, new StreamListChangedEventArgs());
                }
            }
        }

        /// <summary>
        /// Picks the tab icon from the stream flags: none for no streams, the flag's image for one
        /// stream, and for several the first stream's image only if every stream has the same flag,
        /// otherwise -1. An image index of 0 is also turned into -1. Example: flags X, X, X give
        /// GetStreamImageIndex(X); flags X, Y give -1. A null list leaves both the image and the
        /// stream control untouched.
        /// </summary>
        public void UpdateTabImage()
        {
            if (m_Streams == null)
            {
                return;
            }

            if (m_Streams.Count == 0)
            {
                ImageIndex = -1;
            }
            else if (m_Streams.Count == 1)
            {
                int Index = MainForm.GetStreamImageIndex(m_Streams[0].Flag);
                ImageIndex = (Index == 0) ? -1 : Index;
            }
            else
            {
                Streams.StreamFlag Flag = m_Streams[0].Flag;
                int Index = MainForm.GetStreamImageIndex(Flag);
                for (int i = 1; i < Streams.Count; ++i)
                {
                    if (Flag != m_Streams[i].Flag)
                    {
                        Index = -1;
                        break;
                    }
                }
                ImageIndex = (Index == 0) ? -1 : Index;
            }
            m_StreamControl.InvalidateStreamFlags();
        }

        /// <summary>
        /// Gives the stream's flag only when exactly one stream is selected; a null, empty or
        /// multi-stream selection gives None.
        /// </summary>
        public Streams.StreamFlag Flag
        {
            get
            {
                return (m_Streams == null || Streams.Count == 0 || m_Streams.Count > 1) ? ralroRel.Streams.StreamFlag.None : m_Streams[0].Flag;
            }
        }

        /// <summary>
        /// Forwards the changed stream IDs to the stream control only; the SIP views are not
        /// rebuilt here.
        /// </summary>
        public void StreamContentChanged(List<UInt32> IDs)
        {
            m_StreamControl.StreamContentChanged(IDs);
        }

        public bool LiveTrace
        { 
            get
            {
                return m_StreamControl.LiveTrace;
            }

            set
            {
                m_StreamControl.LiveTrace = value;
            }
        }

        /// <summary>
        /// Called once per printed page and works in two phases: while signaling is requested and
        /// not done, the page goes to the call flow; after that, while message details are
        /// requested and not done, to the details view. When neither is pending both flags are set
        /// true, so both phases read as finished.
        /// </summary>
        public void PrintPage(PrintPageArgs Args)
        {
            if (Args.SignalingRequested && !Args.SignalingDone)
            {
                m_SipCallFlow.PrintPage(Args);
            }
            else if (Args.MessageDetailsRequested && !Args.MessageDetailsDone)
            {
                m_SipMessageDetails.PrintPage(Args);
            }
            else
            {
                Args.SignalingDone = true;
                Args.MessageDetailsDone = true;
            }
        }

        /// <summary>
        /// Titles the tab with the stream's name for a single stream or with a count such as "3
        /// Streams" for several, each followed by three spaces, and then refreshes the tab image.
        /// m_Streams must not be null here.
        /// </summary>
        void SetPageText()
        {
            if (m_Streams.Count == 0)
            {
                this.Text = "";
            }
            else if (m_Streams.Count == 1)
            {
                this.Text = String.Concat(m_Streams[0].Name, "   ");
            }
            else
            {
                this.Text =  String.Concat(m_Streams.Count, " Streams   ");
            }
            UpdateTabImage();
        }

        /// <summary>
        /// Merges the SIP messages of every node into m_ActiveSipMessageFlow for the call-flow and
        /// details views, and into a second set, RtpSipMessages, for the RTP view. It also notes
        /// whether the nodes cover the receiving side, the sending side or both, which sets the
        /// call-flow column layout, and whether any RTP exists, which picks between RTP data and a
        /// no-media message. With no nodes only the RTP view is set empty and the flow stays null,
        /// so the build is tried again on the next view switch.
        /// </summary>
        void CreateSipMessageFlow()
        {
            if (m_Nodes == null || m_Nodes.Count == 0)
            {
                m_RtpDetails.SetEmpty();
                return;
            }

            bool bReceived = false;
            bool bSent = false;
            bool bContainsRtp = false;
            bool bBypass = false;
            string LeftNode = "";
            string RightNode = "";

            // A wait cursor is shown while the merge runs, and the saved cursor is put back at the
            // end.
            Cursor SaveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            m_ActiveSipMessageFlow = new SipSession();
            ISipSession RtpSipMessages = new SipSession();
            ISipSession RouteSvQueryMessages = null;
            ISipSession RouteSvStatusMessages = null;
            ISipSession RecSipRecordingMessages = null;

            // LeftNode, RightNode, the route-supervision and recording lists and bBypass are
            // overwritten by each node that sets them, so with several nodes the last such node
            // wins.
            foreach (SessionManager.INodeTag Node in m_Nodes)
            {
                if (Node.IsSession)
                {
                    // A whole session covers both sides, so it always leads to the three-column
                    // layout; its full message set goes into both merged sets.
                    bReceived = true;
                    bSent = true;
                    m_ActiveSipMessageFlow = m_ActiveSipMessageFlow.Union(Node.Session.SIPMessages);
                    RtpSipMessages = RtpSipMessages.Union(m_ActiveSipMessageFlow);

                    // Bypass is only read for a session without RTP packets.
                    if (Node.Session.ContainsRtpPackets)
                    {
                        bContainsRtp = true;
                    }
                    else
                    {
                        bBypass = Node.Session.UsesMediaBypass;
                    }
                    LeftNode = Node.Session.IncomingNode;
                    RightNode = Node.Session.OutgoingNodes;

                    RouteSvQueryMessages = Node.Session.RouteSupervisionQuery;
                    RouteSvStatusMessages = Node.Session.RouteSupervisionSession;
                    RecSipRecordingMessages = Node.Session.RecSipRecordingSession;
                }
                else if (Node.IsMember || Node.IsDirection)
                {
                    // An incoming member supplies the left node and the route-supervision lists,
                    // filtered by the node's direction flags (a member node passes true for both);
                    // an outgoing member only supplies the right node.
                    if (Node.Member.Incoming)
                    {
                        bReceived = true;
                        LeftNode = Node.Member.Node;
                        RouteSvQueryMessages = Node.Member.GetRouteSupervisionQuery(Node.IsMember || Node.SendDirection, Node.IsMember || Node.ReceiveDirection);
                        RouteSvStatusMessages = Node.Member.GetRouteSupervisionSession(Node.IsMember || Node.SendDirection, Node.IsMember || Node.ReceiveDirection);
                    }
                    else
                    {
                        bSent = true;
                        RightNode = Node.Member.Node;
                    }
                    // A direction node adds one direction to the flow but the opposite one to the
                    // RTP set: a send-direction node adds SIPSendMessages to the flow and
                    // SIPReceiveMessages to RtpSipMessages. A member node adds all its messages to
                    // both.
                    m_ActiveSipMessageFlow = m_ActiveSipMessageFlow.Union(Node.IsMember ? Node.Member.SIPMessages : (Node.SendDirection ? Node.Member.SIPSendMessages : Node.Member.SIPReceiveMessages));
                    RtpSipMessages = RtpSipMessages.Union(Node.IsMember ? Node.Member.SIPMessages : (Node.SendDirection ? Node.Member.SIPReceiveMessages : Node.Member.SIPSendMessages));

                    if (Node.Member.ContainsRtpPackets)
                    {
                        bContainsRtp = true;
                    }
                    else if (Node.Member.Session != null)
                    {
                        bBypass = Node.Member.Session.UsesMediaBypass;
                    }
                }
                else if(Node.IsStream)
                {
                    // A plain stream node counts as the receiving side only when it actually
                    // yields SIP messages; its RTP is checked separately, so a stream can supply
                    // RTP without supplying SIP.
                    SipSession SipMessages = new SipSession();
                    Node.Stream.GetSipMessages(SipMessages, 0 /* Hardcoded to first connection */, true, true, 0UL, 0UL);

                    if (SipMessages.GetMessages() != null && SipMessages.GetMessages().Count != 0)
                    {
                        bReceived = true;
                        m_ActiveSipMessageFlow = m_ActiveSipMessageFlow.Union(SipMessages);
                        RtpSipMessages = RtpSipMessages.Union(m_ActiveSipMessageFlow);
                        LeftNode = SipMessages.NodeName;
                    }

                    bool RtpAvailable, RtpConfirmed;
                    if (Node.Stream.HasRtpPackets(out RtpAvailable, out RtpConfirmed))
                    {
                        bContainsRtp = true;
                    }
                }
            }

            // Receive only puts the node on the left and the middle text on the right; send only
            // puts the middle text on the left and the node on the right; both give three columns.
            // The details view is in single-call mode for the one-sided cases. If neither side was
            // found, the call flow and details view keep their cleared state.
            if (bReceived || bSent)
            {
                if (bReceived && !bSent)
                {
                    m_SipCallFlow.LeftNode = LeftNode;
                    m_SipCallFlow.RightNode = Properties.Resources.SipCallFlowMiddleNode;
                    m_SipMessageDetails.SingleCallMode = true;
                }
                else if (!bReceived && bSent)
                {
                    m_SipCallFlow.LeftNode = Properties.Resources.SipCallFlowMiddleNode;
                    m_SipCallFlow.RightNode = RightNode;
                    m_SipMessageDetails.SingleCallMode = true;
                }
                else
                {
                    m_SipCallFlow.LeftNode = LeftNode;
                    m_SipCallFlow.MiddleNode = Properties.Resources.SipCallFlowMiddleNode;
                    m_SipCallFlow.RightNode = RightNode;
                    m_SipMessageDetails.SingleCallMode = false;
                }

                m_SipCallFlow.SipMessages = m_ActiveSipMessageFlow;
                m_SipCallFlow.RouteSvQueryMessages = RouteSvQueryMessages;
                m_SipCallFlow.RouteSvStatusMessages = RouteSvStatusMessages;
                m_SipCallFlow.RecSipRecordingMessages = RecSipRecordingMessages;
                m_SipCallFlow.ProcessMessageLists();

                m_SipMessageDetails.MessageList = m_ActiveSipMessageFlow.GetMessages();
            }

            // With RTP, the RTP view gets the nodes and the RTP message set; without it, the
            // reason shown is chosen in this order: missing high-volume data, then media bypass,
            // then a plain absence of media packets.
            if (bContainsRtp)
            {
                m_RtpDetails.SetDataList(Nodes, RtpSipMessages.GetMessages());
                if (!m_ContainsPayloadData)
                {
                    m_AudioControl.SetNoDataMessage(Properties.Resources.SessionDetailsNoPayloadNoAudioData);
                }
            }
            else
            {
                if (!m_ContainsHighVolumeData)
                {
                    m_RtpDetails.SetNoDataMessage(Properties.Resources.SessionDetailsNoHighVolumeNoMedia);
                    m_AudioControl.SetNoDataMessage(Properties.Resources.SessionDetailsNoHighVolumeNoAudioData);
                }
                else if (bBypass)
                {
                    m_RtpDetails.SetNoDataMessage(Properties.Resources.SessionDetailsBypassNoMedia);
                    m_AudioControl.SetNoDataMessage(Properties.Resources.SessionDetailsBypassNoAudioData);
                }
                else
                {
                    m_RtpDetails.SetNoDataMessage(Properties.Resources.SessionDetailsNoMediaPackets);
                    m_AudioControl.SetNoDataMessage(Properties.Resources.SessionDetailsNoAudioData);
                }
            }

            Cursor.Current = SaveCursor;
        }

        /// <summary>
        /// Saves the call-flow, details and RTP positions as a ControlSelections snapshot keyed by
        /// the given nodes and appends it to m_ControlSelections. Nothing is stored for a null node
        /// list, or when the call-flow top item is -1, the details top item is 0 or below, and no
        /// RTP row is selected.
        /// </summary>
        void StoreSelectedControls(List<SessionManager.INodeTag> Nodes)
        {
            if (Nodes != null)
            {
                if (m_SipCallFlow.TopItemIndex != -1 ||
                    m_SipCallFlow.TopItemIndex > 0 ||
                    m_SipMessageDetails.TopItemIndex > 0 ||
                    m_SipMessageDetails.TopItemIndex > 0 ||
                    m_RtpDetails.SelectedItemIndex != -1)
                {
                    ControlSelections Selections = new ControlSelections(Nodes);
                    if (Selections != null)
                    {
                        Selections.SipCallFlowSelectedItemIndex = m_SipCallFlow.SelectedItemIndex;
                        Selections.SipCallFlowTopItemIndex = m_SipCallFlow.TopItemIndex;
                        Selections.SipDetailsSelectedItemIndex = m_SipMessageDetails.SelectedItemIndex;
                        Selections.SipDetailsTopItemIndex = m_SipMessageDetails.TopItemIndex;
                        Selections.RtpDetailsSelectedItemIndex = m_RtpDetails.SelectedItemIndex;
                        Selections.RtpDetailsTopItemIndex = m_RtpDetails.TopItemIndex;

                        m_ControlSelections.Add(Selections);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the first stored snapshot whose streams cover the given nodes; if none matches,
        /// the call flow falls back to its default top item. A null node list does nothing.
        /// </summary>
        void RestoreSelectedControls(List<SessionManager.INodeTag> Nodes)
        {
            if (Nodes != null )
            {
                bool bDone = false;
                foreach (ControlSelections Selection in m_ControlSelections)
                {
                    if (Selection.Match(Nodes))
                    {
                        // The matched snapshot is removed so it is restored at most once; the
                        // break right after keeps the foreach from advancing over the changed
                        // list.
                        m_ControlSelections.Remove(Selection);

                        m_SipCallFlow.SelectedItemIndex = Selection.SipCallFlowSelectedItemIndex;
                        m_SipCallFlow.TopItemIndex = Selection.SipCallFlowTopItemIndex;
                        m_SipMessageDetails.SelectedItemIndex = Selection.SipDetailsSelectedItemIndex;
                        m_SipMessageDetails.TopItemIndex = Selection.SipDetailsTopItemIndex;
                        m_RtpDetails.SelectedItemIndex = Selection.RtpDetailsSelectedItemIndex;
                        m_RtpDetails.TopItemIndex = Selection.RtpDetailsTopItemIndex;
                        bDone = true;
                        break;
                    }
                }
                if (!bDone)
                {
                    m_SipCallFlow.SetDefaultTopItem();
                }
            }
        }

        /// <summary>
        /// Runs when the stream control changes its own list: the page adopts that list, re-derives
        /// the nodes, clears the SIP and RTP views, retitles the tab, rebuilds the SIP flow if a
        /// non-stream view is visible, and passes the same event args on with this page as sender.
        /// </summary>
        void OnStreamChanged(object sender, StreamListChangedEventArgs e)
        {
            m_Streams = m_StreamControl.Streams;
            if (m_SessionManager != null)
            {
                m_Nodes = m_SessionManager.GetNodes(m_Streams);
            }
            else
            {
                m_Nodes = null;
            }
            m_SipCallFlow.Clear();
            m_SipMessageDetails.Clear();
            m_RtpDetails.ClearDataList();
            m_ActiveSipMessageFlow = null;

            SetPageText();

            if (m_ActiveResultViewMode != ResultViewMode.StreamDetails)
            {
                CreateSipMessageFlow();
            }

            if (m_ListChangedHandler != null)
            {
                m_ListChangedHandler.Invoke(this, e);
            }
        }

        /// <summary>
        /// Selects the same message ID in the details view and raises SelectSipDetailsViewHandler
        /// so the owner can switch to that view; the view mode itself is not changed here.
        /// </summary>
        void OnSipCallFlowMessageDoubleClick(object sender, SelectedMessageEventArgs e)
        {
            m_SipMessageDetails.SelectMessage(e.Id);
            if (m_SelectSipDetailsViewHandler != null)
            {
                m_SelectSipDetailsViewHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This and the forwarders below re-raise child events with the child's sender and args
        /// unchanged; with no subscribers they do nothing.
        /// </summary>
        void OnContextMenuShowStream(object sender, ShowStreamEventArgs e)
        {
            if (m_ShowStreamHandler != null)
            {
                m_ShowStreamHandler(sender, e);
            }           
        }

        void OnContextMenuShowSignaling(object sender, ShowSignalingEventArgs e)
        {
            if (m_ShowSignalingHandler != null)
            {
                m_ShowSignalingHandler(sender, e);
            }
        }

        void OnDifferenceViewerAction(object sender, DifferenceViewerEventArgs e)
        {
            if (m_DifferenceViewerActionHandler != null)
            {
                m_DifferenceViewerActionHandler.Invoke(sender, e);
            }
        }

        void OnPcapConverterResult(object sender, PcapConverterEventArgs e)
        {
            if(m_PcapConverterResultHandler != null)
            {
                m_PcapConverterResultHandler.Invoke(sender, e);
            }
        }

        void OnPrintRequest(object sender, PrintRequestEventArgs e)
        {
            if (m_PrintRequestHandler != null)
            {
                m_PrintRequestHandler.Invoke(sender, e);
            }
        }

        void OnControlTerminate(object sender, ControlTerminateEventArgs e)
        {
            if (m_ControlTerminateHandler != null)
            {
                m_ControlTerminateHandler.Invoke(sender, e);
            }
        }

        /// <summary>
        /// SuspendLayout and ResumeLayout wrap the changes so the children are laid out once. The
        /// first call places each child at the top-left margin and copies the page's font and back
        /// colour; later calls only resize.
        /// </summary>
        void OnResize(object sender, EventArgs e)
        {
            SuspendLayout();

            if (!m_Loaded)
            {
                m_SipCallFlow.Location = new System.Drawing.Point(Margin.Left, Margin.Top);
                m_SipCallFlow.Font = Font;
                m_SipCallFlow.BackColor = BackColor;

                m_SipMessageDetails.Location = new System.Drawing.Point(Margin.Left, Margin.Top);
                m_SipMessageDetails.Font = Font;
                m_SipMessageDetails.BackColor = BackColor;

                m_RtpDetails.Location = new System.Drawing.Point(Margin.Left, Margin.Top);
                m_RtpDetails.Font = Font;
                m_RtpDetails.BackColor = BackColor;

                m_AudioControl.Location = new System.Drawing.Point(Margin.Left, Margin.Top);
                m_AudioControl.Font = Font;
                m_AudioControl.BackColor = BackColor;

                m_StreamControl.Location = new System.Drawing.Point(Margin.Left, Margin.Top);
                m_StreamControl.Font = Font;
                m_StreamControl.BackColor = BackColor;

                m_Loaded = true;
            }
            
            // Each child gets the page size minus the margins: an 800 by 600 page with 3-pixel
            // margins on every side gives 794 by 594.
            m_SipCallFlow.Size = new System.Drawing.Size(Size.Width-Margin.Horizontal, Size.Height - Margin.Vertical);
            m_SipMessageDetails.Size = new System.Drawing.Size(Size.Width - Margin.Horizontal, Size.Height - Margin.Vertical);
            m_RtpDetails.Size = new System.Drawing.Size(Size.Width - Margin.Horizontal, Size.Height - Margin.Vertical);
            m_AudioControl.Size = new System.Drawing.Size(Size.Width - Margin.Horizontal, Size.Height - Margin.Vertical);
            m_StreamControl.Size = new System.Drawing.Size(Size.Width - Margin.Horizontal, Size.Height - Margin.Vertical);

            ResumeLayout();
        }

        /// <summary>
        /// The five child views; only the one for m_ActiveResultViewMode is visible.
        /// </summary>
        private SipCallFlow m_SipCallFlow;
        private SipMessageDetails m_SipMessageDetails;
        private RtpDetails m_RtpDetails;
        private AudioControl m_AudioControl;
        private ExpertStreamControl m_StreamControl;
        IntPtr m_TraceHandle = IntPtr.Zero;
        /// <summary>
        /// Set by the first OnResize so positions, font and colours are copied once.
        /// </summary>
        bool m_Loaded;
        ResultViewMode m_ActiveResultViewMode;
        Streams m_StreamManager;
        SessionManager m_SessionManager;
        IResourceManager m_ResourceManager;
        TimeTypeOption m_ActiveTimeType;
        /// <summary>
        /// Changed together by the Streams and Nodes setters, Navigate and OnStreamChanged; Clear
        /// empties only m_Streams.
        /// </summary>
        List<Streams.IStream> m_Streams;
        List<SessionManager.INodeTag> m_Nodes;

        /// <summary>
        /// Merged SIP messages for the current nodes; null means not built yet, which triggers
        /// CreateSipMessageFlow when a non-stream view is shown.
        /// </summary>
        ISipSession m_ActiveSipMessageFlow;

        /// <summary>
        /// Backing events for the public wrappers above, raised from the On... forwarders and from
        /// Navigate.
        /// </summary>
        private event StreamListChangedEventHandler m_ListChangedHandler;
        private event ShowStreamEventHandler m_ShowStreamHandler;
        private event ShowSignalingEventHandler m_ShowSignalingHandler;
        private event EventHandler m_SelectSipDetailsViewHandler;
        private event DifferenceViewerEventHandler m_DifferenceViewerActionHandler;
        private event PcapConverterEventHandler m_PcapConverterResultHandler;
        private event PrintRequestEventHandler m_PrintRequestHandler;
        private event ControlTerminateEventHandler m_ControlTerminateHandler;

        bool m_ContainsPayloadData;

        bool m_ContainsHighVolumeData;

        /// <summary>
        /// A saved set of view positions tagged with the streams of the nodes it was saved for,
        /// plus a direction for direction nodes; every index starts at -1.
        /// </summary>
        private class ControlSelections
        {
            public enum StreamDirection
            {
                None,
                In,
                Out
            }
            private class Item
            {
                public Item(Streams.IStream Stream, StreamDirection Direction)
                {
                    this.Stream = Stream;
                    this.Direction = Direction;
                }
                public Streams.IStream Stream { get; private set; }
                public StreamDirection Direction { get; private set; }
            }

            /// <summary>
            /// One entry per node that resolved to a stream; nodes without a stream are left out.
            /// </summary>
            List<Item> m_Items = new List<Item>();

            public ControlSelections(List<SessionManager.INodeTag> Nodes)
            {
                SipCallFlowSelectedItemIndex = -1;
                SipCallFlowTopItemIndex = -1;
                SipDetailsSelectedItemIndex = -1;
                SipDetailsTopItemIndex = -1;
                RtpDetailsSelectedItemIndex = -1;
                RtpDetailsTopItemIndex = -1;

                // Session and member nodes record their base stream with no direction; direction
                // nodes record In for the receive direction and Out otherwise; stream nodes record
                // the stream itself.
                foreach (SessionManager.INodeTag Node in Nodes)
                {
                    Streams.IStream Stream = null;
                    StreamDirection Direction = StreamDirection.None;
                    if (Node.IsSession)
                    {
                        Stream = Node.Session.BaseStream;
                    }
                    else if (Node.IsMember)
                    {
                        Stream = Node.Member.BaseStream;
                    }
                    else if (Node.IsDirection)
                    {
                        Stream = Node.Member.BaseStream;
                        Direction = Node.ReceiveDirection ? StreamDirection.In : StreamDirection.Out;
                    }
                    else if(Node.IsStream)
                    {
                        Stream = Node.Stream;
                    }

                    if (Stream != null)
                    {
                        m_Items.Add(new Item(Stream, Direction));
                    }
                }
            }

            /// <summary>
            /// True when every node in the new list resolves to a stream and direction pair already
            /// stored, comparing streams by reference. The check is one-way: an empty list, or one
            /// whose nodes all lack a stream, matches any snapshot, and extra stored items do not
            /// matter. Example: with (A, In) and (B, None) stored, A's receive-direction node
            /// matches, but A as a member node gives (A, None) and does not.
            /// </summary>
            public bool Match(List<SessionManager.INodeTag> Nodes)
            {
                foreach (SessionManager.INodeTag Node in Nodes)
                {
                    Streams.IStream Stream = null;
                    StreamDirection Direction = StreamDirection.None;
                    if (Node.IsSession)
                    {
                        Stream = Node.Session.BaseStream;
                    }
                    else if (Node.IsMember)
                    {
                        Stream = Node.Member.BaseStream;
                    }
                    else if (Node.IsDirection)
                    {
                        Stream = Node.Member.BaseStream;
                        Direction = Node.ReceiveDirection ? StreamDirection.In : StreamDirection.Out;
                    }
                    else if (Node.IsStream)
                    {
                        Stream = Node.Stream;
                    }

                    if (Stream != null && !m_Items.Any(x => x.Stream == Stream && x.Direction == Direction))
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Positions copied from and back to the child views; -1 when not set.
            /// </summary>
            public int SipCallFlowSelectedItemIndex { get; set; }
            public int SipCallFlowTopItemIndex { get; set; }

            public int SipDetailsSelectedItemIndex { get; set; }
            public int SipDetailsTopItemIndex { get; set; }

            public int RtpDetailsSelectedItemIndex { get; set; }
            public int RtpDetailsTopItemIndex { get; set; }
        }

        /// <summary>
        /// Snapshots saved by StoreSelectedControls; each stays here until a matching
        /// RestoreSelectedControls call removes it.
        /// </summary>
        private System.Collections.Generic.List<ControlSelections> m_ControlSelections = new List<ControlSelections>();
    }
}
