/*
 * Shows recorded call audio as waveforms and lets the user select, zoom, scroll, play and save
 * them. The caller sets Nodes and TraceHandle, and optionally RtpDelayThreshold, then calls
 * SetActive. SetActive builds WaveAudioControls for the chosen sessions and directions, then
 * either loads audio files that are already known or asks NativeCode.Wrapper.StartMedia to produce
 * them. The native callbacks arrive on other threads and are passed through BeginInvoke to
 * OnAddAudioFiles and OnLoadFinished. SetActive does nothing unless the mode is Empty, so Clear
 * must run before a rebuild. The nested Player plays one wave and reports progress and completion
 * from its own thread, and every zoom and position command goes to all waves so they stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Media;
using System.Threading;
using CustomControls;

using NativeCode;
using static ralroRel.SessionManager;

namespace ralroRel
{
    public class AudioControl : UserControl
    {
        /// <summary>
        /// Signature used to post native file-info results back to the UI thread through
        /// BeginInvoke in OnMediaFileInfo.
        /// </summary>
        private delegate void OnAddAudioFilesHandler(Int32 MediaSessionId, String SendFilename, String ReceiveFilename);

        /// <summary>
        /// Signature used by OnMediaFinished to run OnLoadFinished on the UI thread.
        /// </summary>
        private delegate void OnLoadFinishedHandler();

        /// <summary>
        /// Signature used to marshal Player callbacks to the UI thread; OnPlayerProgress reuses it
        /// for OnPlayProgress because both methods share the EventHandler shape.
        /// </summary>
        private delegate void OnPlayDoneHandler(Object sender, EventArgs e);

        private delegate void OnPlayProgressHandler(Object sender, EventArgs e);

        /// <summary>
        /// Plays one wave through SoundPlayer and runs a timing thread that estimates playback
        /// length from the sample count and rate. It raises progress roughly every 100 ms and
        /// raises done only when the time runs out rather than when Stop is called. Both handlers
        /// are invoked on the timing thread, not the UI thread.
        /// </summary>
        private class Player
        {
            /// <summary>
            /// Non-null from Start until Stop or the end of Run; IsPlaying is derived from it, and
            /// m_SyncObject guards it because both the UI thread and the timing thread set it.
            /// </summary>
            private SoundPlayer m_Player;
            /// <summary>
            /// Set for the duration of Stop so Run leaves its loop early and skips the done
            /// notification.
            /// </summary>
            private Boolean m_Stopping;
            /// <summary>
            /// The timing thread running Run; Stop joins it so at most one runs at a time.
            /// </summary>
            private Thread m_Thread;
            private Object m_SyncObject;
            /// <summary>
            /// Expected playback length computed in the private Start; Run's loop ends once its
            /// elapsed count reaches this.
            /// </summary>
            private Int32 m_PlayMilliseconds;
            private event EventHandler m_PlayDoneHandler;
            private event EventHandler m_PlayProgressHandler;

            /// <summary>
            /// Both handlers are stored as given; either may be null, and Run checks for null
            /// before each call.
            /// </summary>
            public Player(EventHandler PlayDoneHandler, EventHandler PlayProgressHandler)
            {
                m_PlayDoneHandler = PlayDoneHandler;
                m_PlayProgressHandler = PlayProgressHandler;
                m_SyncObject = new Object();
            }

            /// <summary>
            /// Stops any current playback and timing thread first, so starting again while playing
            /// restarts cleanly instead of running two threads.
            /// </summary>
            public Boolean Start(String AudioFilename, Int32 Samples, Int32 SamplesPerSecond)
            {
                // Stop any existing thread
                Stop();
                return Start(new SoundPlayer(AudioFilename), Samples, SamplesPerSecond);
            }

            /// <summary>
            /// Same as the file overload but plays from a stream; the caller keeps ownership of the
            /// stream.
            /// </summary>
            public Boolean Start(Stream AudioStream, Int32 Samples, Int32 SamplesPerSecond)
            {
                // Stop any existing thread
                Stop();
                return Start(new SoundPlayer(AudioStream), Samples, SamplesPerSecond);
            }

            /// <summary>
            /// Order matters: the flag is raised first so Run skips the done callback, the player
            /// is stopped under the lock, and only then is the thread joined. The join cannot block
            /// on the UI thread because Run only posts work via BeginInvoke. Returns true in every
            /// case.
            /// </summary>
            public Boolean Stop()
            {
                m_Stopping = true;

                // Stop playing audio
                lock (m_SyncObject)
                {
                    if (m_Player != null)
                    {
                        m_Player.Stop();
                        m_Player = null;
                    }
                }

                // And wait for thread to complete
                if (m_Thread != null)
                {
                    m_Thread.Join();
                    m_Thread = null;
                }
                // Cleared after the join so a later Start begins with a fresh loop.
                m_Stopping = false;
                return true;
            }

            /// <summary>
            /// True from Start until either Stop or Run's end clears m_Player.
            /// </summary>
            public Boolean IsPlaying
            {
                get { return (m_Player != null); }
            }

            /// <summary>
            /// SamplesPerSecond must be non-zero. The multiply is done in Int64 so long recordings
            /// do not overflow, for example 3,000,000 samples times 1000 exceeds Int32. Example:
            /// 16000 samples at 8000 per second gives 2000 ms. SoundPlayer.Play returns without
            /// waiting for the sound, so the thread started afterwards tracks the time.
            /// </summary>
            private Boolean Start(SoundPlayer Player, Int32 Samples, Int32 SamplesPerSecond)
            {
                // Calculate run time in milliseconds
                m_PlayMilliseconds = (Int32)(((Int64)Samples * (Int64)1000) / (Int64)SamplesPerSecond);

                // Start playing audio
                lock (m_SyncObject)
                {
                    m_Player = Player;
                    m_Player.Play();
                }

                // Create and start thread
                m_Thread = new Thread(Run);
                m_Thread.Name = String.Format("WavePlayerThread");
                m_Thread.Start();
                return true;
            }

            /// <summary>
            /// Counts time in 100 ms sleeps rather than reading the player's position, so progress
            /// is an estimate. With UpdateTime equal to SleepMilliseconds, progress fires on every
            /// pass. For 2000 ms that is 20 passes and 20 progress calls; for 250 ms the loop runs
            /// three times and ends at 300 ms.
            /// </summary>
            private void Run()
            {
                Int32 TimeElapsed = 0;
                Int32 SleepMilliseconds = 100;
                Int32 UpdateElapsedTime = 0;
                Int32 UpdateTime = 100;

                // We need to wait until we force an update, and also when finished
                try
                {
                    // Ends either when Stop raises m_Stopping or when the elapsed count reaches
                    // the computed length; the flag is only checked between 100 ms sleeps, so Stop
                    // may wait up to one sleep in Join.
                    while ((m_Stopping == false) && (TimeElapsed < m_PlayMilliseconds))
                    {
                        Thread.Sleep(SleepMilliseconds);
                        TimeElapsed += SleepMilliseconds;
                        UpdateElapsedTime += SleepMilliseconds;
                        if (UpdateElapsedTime >= UpdateTime)
                        {
                            if (m_PlayProgressHandler != null)
                            {
                                m_PlayProgressHandler(this, EventArgs.Empty);
                            }
                            UpdateElapsedTime = 0;
                        }
                    }
                }
                catch
                {
                }

                // Tell whoever we are finished (if we are not being stopped from the outside!)
                if (m_Stopping == false)
                {
                    if (m_PlayDoneHandler != null)
                    {
                        m_PlayDoneHandler(this, EventArgs.Empty);
                    }
                }

                // Release stuff
                lock (m_SyncObject)
                {
                    // Clearing under the lock is what makes IsPlaying false after a natural end.
                    m_Player = null;
                }
            }
        }

        /// <summary>
        /// Drives SetControlState: Empty hides everything, NoData shows only the message label,
        /// Loading shows the panel and spinner, and Active shows the toolbar and waves.
        /// </summary>
        private enum DisplayMode
        {
            Empty,
            NoData,
            Loading,
            Active
        }

        private System.Windows.Forms.Panel AudioPanel;
        private System.Windows.Forms.Label NoAudioLabel;
        private Label LoadingDataLabel;
        private PictureBox LoadingDataPictureBox;
        /// <summary>
        /// Created in OnLoad, so it is still null when the constructor calls SetControlState; that
        /// method checks for null before enabling it.
        /// </summary>
        private System.Windows.Forms.Timer m_LoadTimer;
        /// <summary>
        /// Current frame of the loading animation, advanced by OnLoadTimer.
        /// </summary>
        private Int32 m_LoadImageIndex;
        /// <summary>
        /// Every wave created by SetActive, in creation order; only waves whose LoadAudio succeeded
        /// are also added to AudioPanel. UpdatePositionZoomButtonState reads element 0 as the
        /// representative wave.
        /// </summary>
        private List<WaveAudioControl> m_WaveList;
        private FlatButton ButtonPlay;
        private FlatButton ButtonStop;
        private FlatButton ButtonPositionLeft;
        private FlatButton ButtonPositionRight;
        private FlatButton ButtonZoomIn;
        private FlatButton ButtonZoomOut;
        private FlatButton ButtonSave;
        private GroupBox GroupBoxVerticalLine;
        private Label LabelPlayPosition;
        private Label LabelXPosition;
        private Label LabelPlayPositionValue;
        private Label LabelXPositionValue;
        private Label LabelTotalLength;
        private Label LabelSelection;
        private Label LabelTotalLengthValue;
        private Label LabelSelectionValue;
        private FlatButton ButtonZoomFull;

        /// <summary>
        /// Height of every wave control when it is placed in OnLoadFinished.
        /// </summary>
        private Int32 m_WaveControlHeight = 120;
        /// <summary>
        /// Horizontal is 35 and Vertical is 20, so waves are 35 pixels narrower than the panel and
        /// stacked 140 pixels apart with their 120 pixel height.
        /// </summary>
        private Padding m_WaveControlMargin = new Padding(10, 10, 25, 10);
        /// <summary>
        /// Last mode passed to SetControlState; SetActive only builds while it is Empty.
        /// </summary>
        private DisplayMode m_Mode;
        /// <summary>
        /// Carries the two native callbacks into StartMedia by reference; keeping it in a field
        /// keeps the delegates it holds reachable for the control's lifetime.
        /// </summary>
        private NativeCode.Wrapper.MediaCallbacks m_Callbacks;
        /// <summary>
        /// Supplied by the owner through TraceHandle and passed to StartMedia and CancelMedia.
        /// </summary>
        private IntPtr m_TraceHandle = IntPtr.Zero;
        /// <summary>
        /// Non-zero while a native media load started by SetActive may still be running; Clear and
        /// Dispose cancel it and reset it to zero.
        /// </summary>
        private IntPtr m_MediaTraceHandle = IntPtr.Zero;
        /// <summary>
        /// Sample index where the last left click landed, used as the fixed end of a drag
        /// selection; -1 means there is no anchor.
        /// </summary>
        private Int32 m_IndexOnMouseDown = -1;
        private List<INodeTag> m_Nodes;
        private Streams m_StreamManager;
        private Player m_SoundPlayer;
        /// <summary>
        /// Passed to StartMedia; changing it through the property reloads active data.
        /// </summary>
        private Int32 m_RtpDelayThreshold = 100;
        /// <summary>
        /// The two key flags are kept by ProcessKeyPreview and read by the mouse handlers to pick
        /// zoom, scroll or multi-select behaviour.
        /// </summary>
        private Boolean m_ShiftKeyDown = false;
        private Boolean m_ControlKeyDown = false;
        
        /// <summary>
        /// Standard Windows message codes for key down and key up, checked in ProcessKeyPreview.
        /// </summary>
        private const Int32 WM_KEYDOWN = 0x0100;
        private const Int32 WM_KEYUP = 0x0101;

        /// <summary>
        /// Attached to each wave as it is placed in OnLoadFinished, so handlers added later only
        /// reach waves placed after that.
        /// </summary>
        private event ShowRtpEventHandler m_ShowRtpHandler;

        public AudioControl()
        {
            // The list is there before InitializeComponent: Mono resizes the control in it, and
            // OnResize reads the list.
            m_WaveList = new List<WaveAudioControl>();
            InitializeComponent();

            // The native callbacks fire on other threads; both handlers only post work back to
            // this control.
            m_Callbacks = new NativeCode.Wrapper.MediaCallbacks();
            m_Callbacks.fnMediaFileInfo = OnMediaFileInfo;
            m_Callbacks.fnMediaFinished = OnMediaFinished;
            m_SoundPlayer = new Player(OnPlayerStopped, OnPlayerProgress);

            // Starts hidden; nothing shows until SetActive or SetNoDataMessage changes the mode.
            SetControlState(DisplayMode.Empty);
        }

        public IntPtr TraceHandle
        {
            get { return m_TraceHandle; }
            set { m_TraceHandle = value; }
        }

        public event ShowRtpEventHandler ShowRtpHandler
        {
            add { m_ShowRtpHandler += value; }
            remove { m_ShowRtpHandler -= value; }
        }

        /// <summary>
        /// Selects what SetActive will analyse. Lists with fewer than two items, or whose first
        /// item is a stream, are stored as given. Otherwise a new list is built with incoming nodes
        /// first and outgoing nodes second. For each side a member node wins; failing that, the
        /// first send direction and the first receive direction are taken. Nodes that are neither
        /// members nor directions are dropped.
        /// </summary>
        public List<INodeTag> Nodes
        {
            get { return m_Nodes; }
            set 
            {
                // Only allow at most 2 items to be set
                if ((value.Count < 2) || ((value.Count != 0) && (value[0].IsStream == true)))
                {
                    // All this should have been checked outside, no point in the user control checking each time
                    m_Nodes = value;
                }
                else
                {
                    // value itself is left untouched; only the chosen nodes are copied into the
                    // new list.
                    m_Nodes = new List<INodeTag>();
                    INodeTag Item;

                    Item = GetMemberFromList(value, true);
                    if (Item != null)
                    {
                        m_Nodes.Add(Item);
                    }
                    else
                    {
                        // Reached only when no incoming member exists, so a member and its own
                        // directions are never both kept.
                        Item = GetDirectionFromList(value, true, true);
                        if (Item != null)
                        {
                            m_Nodes.Add(Item);
                        }

                        Item = GetDirectionFromList(value, true, false);
                        if (Item != null)
                        {
                            m_Nodes.Add(Item);
                        }
                    }
                    
                    Item = GetMemberFromList(value, false);
                    if (Item != null)
                    {
                        m_Nodes.Add(Item);
                    }
                    else
                    {
                        Item = GetDirectionFromList(value, false, true);
                        if (Item != null)
                        {
                            m_Nodes.Add(Item);
                        }

                        Item = GetDirectionFromList(value, false, false);
                        if (Item != null)
                        {
                            m_Nodes.Add(Item);
                        }
                    }
                }
            }
        }

        public Streams StreamManager
        {
            get { return m_StreamManager; }
            set { m_StreamManager = value; }
        }

        /// <summary>
        /// A change while Active tears everything down and rebuilds, because the threshold is only
        /// read when StartMedia is called. Setting the same value does nothing.
        /// </summary>
        public Int32 RtpDelayThreshold
        {
            get { return m_RtpDelayThreshold; }
            set 
            {
                if (m_RtpDelayThreshold != value)
                {
                    m_RtpDelayThreshold = value;
                    if (m_Mode == DisplayMode.Active)
                    {
                        // Clear returns the mode to Empty, which SetActive requires before it will
                        // build.
                        Clear();
                        SetActive();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the waves for m_Nodes and starts loading; it does nothing unless the mode is
        /// Empty. Session and member nodes get a send and a receive wave per session, and direction
        /// nodes get one wave. Streams whose session lacks audio files are gathered for one
        /// StartMedia call. Otherwise the known files are loaded at once through OnLoadFinished.
        /// </summary>
        public void SetActive()
        {
            // Stop any playback when we are told to change stream, node, loading etc
            m_SoundPlayer.Stop();
            if (m_Mode == DisplayMode.Empty)
            {
                if (m_Nodes != null)
                {
                    // Format all member or direction selections
                    List<NativeCode.Wrapper.MediaSessionIdentifier> Streams = new List<NativeCode.Wrapper.MediaSessionIdentifier>();
                    foreach (INodeTag Node in m_Nodes)
                    {
                        // A session node uses all of its streams; a member node creates waves for
                        // its own streams but checks files across its whole session.
                        if ((Node.IsSession == true) || (Node.IsMember == true))
                        {
                            List<IMediaStream> MediaStreamIdentifierTotal;
                            List<IMediaStream> MediaStreamIdentifier;
                            if (Node.IsSession == true)
                            {
                                MediaStreamIdentifierTotal = Node.Session.MediaStreamIdentifier;
                                MediaStreamIdentifier = Node.Session.MediaStreamIdentifier;
                            }
                            else
                            {
                                MediaStreamIdentifierTotal = Node.Member.Session.MediaStreamIdentifier;
                                MediaStreamIdentifier = Node.Member.MediaStreamIdentifier;
                            }

                            // For all our streams create a wave analysis for send and receive
                            Int32 SessionId = -1;
                            // Only consecutive streams sharing a SessionIdentifier are grouped.
                            // Example: session ids 5, 5, 7 give waves for 5 and for 7, four
                            // controls in all.
                            foreach (IMediaStream Stream in MediaStreamIdentifier)
                            {
                                if (SessionId != Stream.SessionIdentifier)
                                {
                                    WaveAudioControl Send = new WaveAudioControl(Stream.SessionIdentifier, Stream.Incoming, true);
                                    WaveAudioControl Receive = new WaveAudioControl(Stream.SessionIdentifier, Stream.Incoming, false);
                                    m_WaveList.Add(Send);
                                    m_WaveList.Add(Receive);

                                    // This is an easy save if we already have the information
                                    if ((Stream.Stream.ReceiveAudioFile != null) && (Stream.Stream.SendAudioFile != null))
                                    {
                                        Send.Filename = Stream.Stream.SendAudioFile;
                                        Receive.Filename = Stream.Stream.ReceiveAudioFile;
                                    }
                                }
                                SessionId = Stream.SessionIdentifier;
                            }

                            // Need to check if any of the streams have missing details, if that is the case we have to redo the whole thing
                            SessionId = -1;
                            Boolean MissingFiles = false;
                            // MissingFiles is decided by the first stream of each consecutive
                            // session run and then applies to every stream in that run, so the
                            // whole session is queued for analysis together.
                            foreach (IMediaStream Stream in MediaStreamIdentifierTotal)
                            {
                                if (SessionId != Stream.SessionIdentifier)
                                {
                                    MissingFiles = ((Stream.Stream.ReceiveAudioFile == null) || (Stream.Stream.SendAudioFile == null));
                                }
                                SessionId = Stream.SessionIdentifier;

                                if (MissingFiles == true)
                                {
                                    Boolean Found = false;
                                    foreach (NativeCode.Wrapper.MediaSessionIdentifier Identifier in Streams) 
                                    {
                                        // Another node may already have queued the same stream;
                                        // the ID plus create time match skips it.
                                        if ((Identifier.StreamIdentifier == Stream.Stream.ID) && (Identifier.Timestamp == Stream.Stream.CreateTime))
                                        {
                                            Found = true;
                                            break;
                                        }
                                    }
                                    if (Found == false)
                                    {
                                        NativeCode.Wrapper.MediaSessionIdentifier Identifier = new NativeCode.Wrapper.MediaSessionIdentifier();
                                        Identifier.SessionIdentifier = Stream.SessionIdentifier;
                                        Identifier.StreamIdentifier = Stream.Stream.ID;
                                        Identifier.Timestamp = Stream.Stream.CreateTime;
                                        Streams.Add(Identifier);
                                    }
                                }
                            }
                        }
                        else if (Node.IsDirection == true)
                        {
                            // Direction nodes are read through their member, so each one is
                            // expected to have a Member.
                            List<IMediaStream> MediaStreamIdentifierTotal = Node.Member.Session.MediaStreamIdentifier;
                            List<IMediaStream> MediaStreamIdentifier = Node.Member.MediaStreamIdentifier;

                            // For all our streams create a wave analysis for send or receive, depending on our type 
                            Int32 SessionId = -1;
                            foreach (IMediaStream Stream in MediaStreamIdentifier)
                            {
                                if (SessionId != Stream.SessionIdentifier)
                                {
                                    // Keyed by the stream ID rather than the session identifier,
                                    // and Node.SendDirection decides the send flag passed to the
                                    // wave.
                                    WaveAudioControl Analse = new WaveAudioControl(Stream.Stream.ID, Node.Member.Incoming, Node.SendDirection);
                                    m_WaveList.Add(Analse);

                                    // This is an easy save if we already have the information
                                    if ((Stream.Stream.ReceiveAudioFile != null) && (Stream.Stream.SendAudioFile != null))
                                    {
                                        // When both direction flags are set, the send file is
                                        // assigned last and wins.
                                        if (Node.ReceiveDirection)
                                        {
                                            Analse.Filename = Stream.Stream.ReceiveAudioFile;
                                        }
                                        if (Node.SendDirection)
                                        {
                                            Analse.Filename = Stream.Stream.SendAudioFile;
                                        }
                                    }
                                }
                                SessionId = Stream.SessionIdentifier;
                            }

                            // Need to check if any of the streams have missing details, if that is the case we have to redo the whole thing
                            SessionId = -1;
                            Boolean MissingFiles = false;
                            // Same queuing as for sessions: every stream of a session run missing
                            // files is added once.
                            foreach (IMediaStream Stream in MediaStreamIdentifierTotal)
                            {
                                if (SessionId != Stream.SessionIdentifier)
                                {
                                    MissingFiles = ((Stream.Stream.ReceiveAudioFile == null) || (Stream.Stream.SendAudioFile == null));
                                }
                                SessionId = Stream.SessionIdentifier;

                                if (MissingFiles == true)
                                {
                                    Boolean Found = false;
                                    foreach (NativeCode.Wrapper.MediaSessionIdentifier Identifier in Streams)
                                    {
                                        if ((Identifier.StreamIdentifier == Stream.Stream.ID) && (Identifier.Timestamp == Stream.Stream.CreateTime))
                                        {
                                            Found = true;
                                            break;
                                        }
                                    }
                                    if (Found == false)
                                    {
                                        NativeCode.Wrapper.MediaSessionIdentifier Identifier = new NativeCode.Wrapper.MediaSessionIdentifier();
                                        Identifier.SessionIdentifier = Stream.SessionIdentifier;
                                        Identifier.StreamIdentifier = Stream.Stream.ID;
                                        Identifier.Timestamp = Stream.Stream.CreateTime;
                                        Streams.Add(Identifier);
                                    }
                                }
                            }
                        }
                    }

                    // If we have any Streams that are not fully analysed we need to do some more of the trace
                    if (Streams.Count != 0)
                    {
                        // Set stuff to on here to get player started
                        SetControlState(DisplayMode.Loading);
                        m_MediaTraceHandle = NativeCode.Wrapper.StartMedia(m_TraceHandle, Streams.Count, Streams.ToArray(), m_RtpDelayThreshold, ref m_Callbacks);
                        if (m_MediaTraceHandle == IntPtr.Zero)
                        {
                            SetControlState(DisplayMode.NoData);							
                        }
                    }
                    else if (m_WaveList.Count != 0)
                    {
                        // Otherwise we are good to go, though we may or may not already have data in there
                        OnLoadFinished();
                    }
                    else
                    {
                        SetControlState(DisplayMode.NoData);
                    }
                }
            }
        }

		/// <summary>
		/// Member Selected is closed created or we changed node/stream 
		/// </summary>
        public void Clear()
        {
            // Remove existing wave buttons in preparation for another
            foreach (WaveAudioControl Control in m_WaveList)
            {
                // Only the panel's child collection is changed here; the wave controls are not
                // disposed.
                AudioPanel.Controls.Remove(Control);
            }
            m_WaveList.Clear();

            // If we have an active trace running we need to shut down
            if (m_MediaTraceHandle != IntPtr.Zero)
            {
                NativeCode.Wrapper.CancelMedia(m_TraceHandle, m_MediaTraceHandle);
                m_MediaTraceHandle = IntPtr.Zero;
            }

            // Stop any playback, if analysing we can switch nodes while playing!
            m_SoundPlayer.Stop();

            // Do this AFTER cancelled loading the streams
            SetControlState(DisplayMode.Empty);
        }

        /// <summary>
        /// A null or empty message keeps the label's previous text but still switches to NoData.
        /// </summary>
        public void SetNoDataMessage(String Message)
        {
            if (String.IsNullOrEmpty(Message) == false)
            {
                NoAudioLabel.Text = Message;
            }
            SetControlState(DisplayMode.NoData);
        }

        /// <summary>
        /// Runs on the UI thread for each successful native file report. A wave takes the send
        /// filename when it matches the ID as send and the receive filename when it matches as
        /// receive. The same names are also stored on the matching streams of every node, so a
        /// later SetActive takes the already-known path.
        /// </summary>
        private void OnAddAudioFiles(Int32 MediaSessionId, String SendFilename, String ReceiveFilename)
        {
            // Update our audio file lists
            if (m_WaveList != null)
            {
                foreach (WaveAudioControl Control in m_WaveList)
                {
                    if (Control.Match(MediaSessionId, true))
                    {
                        Control.Filename = SendFilename;
                    }
                    if (Control.Match(MediaSessionId, false))
                    {
                        Control.Filename = ReceiveFilename;
                    }

                    // Also update stream information that we have used
                    foreach (INodeTag Node in m_Nodes)
                    {
                        // Session nodes read their own streams; member and direction nodes read
                        // their member's session, the same scope SetActive used when queuing them.
                        foreach (IMediaStream ic in Node.IsSession ? Node.Session.MediaStreamIdentifier : Node.Member.Session.MediaStreamIdentifier)
                        {
                            if (ic.Stream.ID == MediaSessionId)
                            {
                                ic.Stream.ReceiveAudioFile = ReceiveFilename;
                                ic.Stream.SendAudioFile = SendFilename;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when all files are known or native loading finishes. Each wave loads its audio,
        /// and only those that succeed are shown. New waves are stacked at y = 10, 150, 290 for a
        /// 120 high wave with 10 pixel margins, and 35 pixels narrower than the panel. The total
        /// length label shows the longest wave. If no wave loads, NoData is shown.
        /// </summary>
        private void OnLoadFinished()
        {
            if ((m_WaveList != null) && (m_WaveList.Count > 0))
            {
                // Create and place all wave forms
                Int32 WaveY = 0;
                Int32 WaveCount = 0;
                Decimal MaxTotalLength = 0;
                foreach (WaveAudioControl Control in m_WaveList)
                {
                    // Ignore any empty waves
                    if (Control.LoadAudio() == true)
                    {
                        // A wave already in the panel keeps its position and handlers, so events
                        // are not attached twice when this runs again.
                        if (AudioPanel.Controls.Contains(Control) == false)
                        {
                            Control.Location = new Point(m_WaveControlMargin.Left, WaveY + m_WaveControlMargin.Top);
                            Control.Size = new Size(AudioPanel.Width - m_WaveControlMargin.Horizontal, m_WaveControlHeight);
                            WaveY += (m_WaveControlHeight + m_WaveControlMargin.Vertical);
                            Control.ChildMouseEvent += OnChildMouseEvent;
                            if (m_ShowRtpHandler != null)
                            {
                                Control.ShowRtpHandler += m_ShowRtpHandler;
                            }
                            AudioPanel.Controls.Add(Control);
                        }
                        if (Control.AudioLength > MaxTotalLength)
                        {
                            MaxTotalLength = Control.AudioLength;
                        }
                        WaveCount++;
                    }
                }
                                
                // See if we actually got any waves at the end of it all
                if (WaveCount != 0)
                {
                    // Play, stop and save depend on the selection, which is empty at this point,
                    // so all three start disabled.
                    SetControlState(DisplayMode.Active);
                    UpdatePlayStopSaveButtonState();
                    
                    // Reinitialise...
                    ButtonPositionLeft.Enabled = false;
                    ButtonPositionRight.Enabled = false;
                    ButtonZoomIn.Enabled = true;
                    ButtonZoomOut.Enabled = false;
                    
                    LabelPlayPositionValue.Text = "";
                    LabelXPositionValue.Text = "";
                    // Formatted with two decimals in the current culture, for example 12.5 shows
                    // as 12.50.
                    LabelTotalLengthValue.Text = MaxTotalLength.ToString("n2");
                    LabelSelectionValue.Text = "";
                }
                else
                {
                    // Otherwise we have nothing to show for it, while this should not happen when we have logged audio we aren't showing it
                    SetControlState(DisplayMode.NoData);
                }
            }
            else
            {
                // Otherwise we have nothing to show for it
                SetControlState(DisplayMode.NoData);
            }
        }

		/// <summary>
		/// Callback when we finished the audio player (well it stopped)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void OnPlayDone(Object sender, EventArgs e)
        {
            // Make sure we have unselect the play position when we are done
            foreach (Control ItemControl in AudioPanel.Controls)
            {
                if ((ItemControl is WaveAudioControl) && ((ItemControl as WaveAudioControl).Selected == true))
                {
                    (ItemControl as WaveAudioControl).PlayPosition = -1;
                    LabelPlayPositionValue.Text = "";
                }                
            }
            UpdatePlayStopSaveButtonState();
        }
 
        /// <summary>
        /// Runs on the UI thread for each Player progress tick. Every selected wave's cursor moves
        /// forward by 800, with the autoscroll check made before the move. When the last selected
        /// wave reports that it needs to scroll, all waves shift exactly as the left position
        /// button does.
        /// </summary>
        private void OnPlayProgress(Object sender, EventArgs e)
        {
            Boolean AutoScroll = false;

            // Update the moving bar that shows the play position
            foreach (Control ItemControl in AudioPanel.Controls)
            {
                if ((ItemControl is WaveAudioControl) && ((ItemControl as WaveAudioControl).Selected == true))
                {
                    AutoScroll = (ItemControl as WaveAudioControl).PlayAutoScrollRequired(800);
                    (ItemControl as WaveAudioControl).IncrementPlayPosition(800);
                    LabelPlayPositionValue.Text = (ItemControl as WaveAudioControl).AudioPlayPosition.ToString("n2");
                }
            }

            // Perform autoscroll as required
            if (AutoScroll == true)
            {
                OnButtonPositionLeft(ButtonPositionLeft, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Builds the loading animation here rather than in the constructor, and leaves the timer
        /// off; SetControlState switches it on only in Loading mode.
        /// </summary>
        private void OnLoad(Object sender, EventArgs e)
        {
            // Show text message at (0,0)
            NoAudioLabel.Location = new Point(0, 0);

            // Create loading images and timer, then disables it allowing control to work out what to do after this
            LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_1.ToBitmap();
            m_LoadTimer = new System.Windows.Forms.Timer();
            // With ten index steps at 400 ms each, the animation repeats every four seconds.
            m_LoadTimer.Interval = 400;
            m_LoadTimer.Tick += OnLoadTimer;
            m_LoadTimer.Enabled = false;
            m_LoadImageIndex = 0;
        }

        /// <summary>
        /// Advances the animation index, wrapping from 9 back to 0; cases 0 to 8 each pick one
        /// resource frame.
        /// </summary>
        private void OnLoadTimer(Object sender, EventArgs e)
        {
            // Just update the icon used for loading whilst we have the timer active
            m_LoadImageIndex++;
            if (m_LoadImageIndex > 9)
            {
                m_LoadImageIndex = 0;
            }

            switch (m_LoadImageIndex)
            {
                case 0:
                    LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_1.ToBitmap();
                    break;
                case 1:
                    LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_2.ToBitmap();
                    break;
                case 2:
                    LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_3.ToBitmap();
                    break;
                case 3:
                    LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_4.ToBitmap();
                    break;
                case 4:
                    LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_5.ToBitmap();
                    break;
                case 5:
                    LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_6.ToBitmap();
                    break;
                case 6:
                    LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_7.ToBitmap();
                    break;
                case 7:
                    LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_8.ToBitmap();
                    break;
                case 8:
                    LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_9.ToBitmap();
                    break;
            }
        }

        /// <summary>
        /// Fits the panel below its designer top of 50 pixels and centres the loading image and
        /// label. Example: in an 826 by 217 control a 48 pixel image sits at x = 389 and y = 84.
        /// Waves only change width, to the panel width minus 35; their heights and positions stay.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            this.SuspendLayout();

            AudioPanel.Size = new Size(this.Width, this.Height - AudioPanel.Location.Y);
            NoAudioLabel.Size = this.Size;
            LoadingDataPictureBox.Location = new Point((this.Width - LoadingDataPictureBox.Width) / 2, (this.Height - LoadingDataPictureBox.Height) / 2);
            LoadingDataLabel.Location = new Point((this.Width - LoadingDataLabel.Width) / 2, LoadingDataPictureBox.Location.Y + LoadingDataPictureBox.Height + 5);
            
            // Notify all our wave forms that the panel has change size and set new position accordingly
            foreach (Control ChildControl in AudioPanel.Controls)
            {
                if (ChildControl is WaveAudioControl)
                {
                    ChildControl.Size = new Size(AudioPanel.Width - m_WaveControlMargin.Horizontal, ChildControl.Height);
                }
            }
            this.ResumeLayout();

            // Update buttons
            UpdatePositionZoomButtonState();
        }

        /// <summary>
        /// Acts only when the pointer is inside the control. With Ctrl held the wheel zooms every
        /// wave, and with Shift held it moves every wave; otherwise it does nothing. Example: one
        /// 120 notch with three scroll lines gives Delta 3, so Ctrl zooms in. A Delta of zero or
        /// below takes the zoom-out or Position(false) branch.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if ((e.Location.X >= 0) && (e.Location.X < this.Width) && (e.Location.Y >= 0) && (e.Location.Y < this.Height))
            {
                Int32 Delta = e.Delta * SystemInformation.MouseWheelScrollLines / 120;

                if (m_ControlKeyDown == true)
                {
                    if (Delta > 0)
                    {
                        foreach (Control ChildControl in AudioPanel.Controls)
                        {
                            if (ChildControl is WaveAudioControl)
                            {
                                (ChildControl as WaveAudioControl).ZoomIn();
                            }
                        }
                    }
                    else
                    {
                        foreach (Control ChildControl in AudioPanel.Controls)
                        {
                            if (ChildControl is WaveAudioControl)
                            {
                                (ChildControl as WaveAudioControl).ZoomOut();
                            }
                        }
                    }
                    UpdatePositionZoomButtonState();
                }
                else if (m_ShiftKeyDown == true)
                {
                    if (Delta > 0)
                    {
                        foreach (Control ChildControl in AudioPanel.Controls)
                        {
                            if (ChildControl is WaveAudioControl)
                            {
                                (ChildControl as WaveAudioControl).Position(true);
                            }
                        }
                    }
                    else
                    {
                        foreach (Control ChildControl in AudioPanel.Controls)
                        {
                            if (ChildControl is WaveAudioControl)
                            {
                                (ChildControl as WaveAudioControl).Position(false);
                            }
                        }
                    }
                    UpdatePositionZoomButtonState();
                }
            }
        }

        /// <summary>
        /// Tracks Ctrl and Shift for the mouse handlers. 0x11 and 0x10 are the Windows virtual-key
        /// codes for Control and Shift. Each key down sets at most one flag and clears the other,
        /// so pressing Shift while Ctrl is held leaves only Shift true; any key up clears both.
        /// </summary>
        protected override Boolean ProcessKeyPreview(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN)
            {
                m_ControlKeyDown = ((Int32)m.WParam == 0x11);
                m_ShiftKeyDown = ((Int32)m.WParam == 0x10);
            }
            else if (m.Msg == WM_KEYUP)
            {
                m_ControlKeyDown = false;
                m_ShiftKeyDown = false;
            }

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Handles clicks, double clicks, drags, moves and leaves from any wave. A single click
        /// selects and sets the play cursor, but only when not playing; Ctrl+click toggles
        /// selection so several waves can be selected. A double click selects exclusively and
        /// starts playback. A drag from the clicked anchor marks a range. Moves and leaves with no
        /// button update the cursor label.
        /// </summary>
        private void OnChildMouseEvent(Object sender, ChildMouseEventArgs e)
        {
            if (e.Child is WaveAudioControl)
            {
                // On left click/double click/move while playing
                if ((e.Button == MouseButtons.Left) && (e.IsClick == true))
                {
                    // If playing we want to stop on left single click, Do not select or move play 
                    if (m_SoundPlayer.IsPlaying == false)
                    {
                        // Ctrl+click toggles this wave's selection; other waves keep their
                        // selection but lose their play cursor, so at most one cursor is shown.
                        if (m_ControlKeyDown == true)
                        {
                            (e.Child as WaveAudioControl).Selected = !(e.Child as WaveAudioControl).Selected;

                            // Remove play cursor from any wave that is not selected, allows only 1 play cursor
                            if ((e.Child as WaveAudioControl).Selected == false)
                            {
                                (e.Child as WaveAudioControl).PlayPosition = -1;
                                LabelPlayPositionValue.Text = "";
                                LabelSelectionValue.Text = "";
                            }
                            else
                            {
                                foreach (Control ChildControl in AudioPanel.Controls)
                                {
                                    if (ChildControl is WaveAudioControl)
                                    {
                                        if (ChildControl != (e.Child as WaveAudioControl))
                                        {
                                            (ChildControl as WaveAudioControl).PlayPosition = -1;
                                        }
                                        else
                                        {
                                            (ChildControl as WaveAudioControl).PlayPosition = e.SelectedSampleIndex;
                                            // The click position becomes the anchor for a
                                            // following drag selection.
                                            m_IndexOnMouseDown = e.SelectedSampleIndex;
                                        }
                                    }
                                }
                                LabelPlayPositionValue.Text = (e.Child as WaveAudioControl).AudioPlayPosition.ToString("n2");
                                LabelSelectionValue.Text = "";
                            }
                        }
                        else
                        {
                            // A plain click leaves exactly this wave selected with its cursor at
                            // the click.
                            UnselectAllExcept(e.Child as WaveAudioControl);
                            (e.Child as WaveAudioControl).Selected = true;
                            (e.Child as WaveAudioControl).PlayPosition = e.SelectedSampleIndex;
                            m_IndexOnMouseDown = e.SelectedSampleIndex;
                            LabelPlayPositionValue.Text = (e.Child as WaveAudioControl).AudioPlayPosition.ToString("n2");
                            LabelSelectionValue.Text = "";
                        }
                        UpdatePlayStopSaveButtonState();
                    }
                }
                else if ((e.Button == MouseButtons.Left) && (e.IsDoubleClick == true))
                {
                    // Stopping first prevents a done notification from the old playback from
                    // reaching the new one.
                    if (m_SoundPlayer.IsPlaying == true)
                    {
                        m_SoundPlayer.Stop();
                    }

                    UnselectAllExcept(e.Child as WaveAudioControl);
                    (e.Child as WaveAudioControl).Selected = true;
                    (e.Child as WaveAudioControl).PlayPosition = e.SelectedSampleIndex;

                    Int32 SampleCount;
                    Int32 SamplesPerSecond;
                    // The stream comes from the wave and is handed straight to the Player, which
                    // plays it asynchronously.
                    Stream AudioStream = (e.Child as WaveAudioControl).GetWave(out SampleCount, out SamplesPerSecond);
                    m_SoundPlayer.Start(AudioStream, SampleCount, SamplesPerSecond);
                    UpdatePlayStopSaveButtonState();
                    LabelPlayPositionValue.Text = (e.Child as WaveAudioControl).AudioPlayPosition.ToString("n2");
                    LabelSelectionValue.Text = "";                    
                }
                else if ((e.Button == MouseButtons.Left) && (e.IsMove == true) && (m_SoundPlayer.IsPlaying == false) && (m_IndexOnMouseDown != -1) && (m_IndexOnMouseDown != e.SelectedSampleIndex))
                {
                    // Otherwise we have a selection that we remember
                    Decimal StartPosition;
                    Decimal EndPosition;
                    if (e.SelectedSampleIndex > m_IndexOnMouseDown)
                    {
                        (e.Child as WaveAudioControl).SetSelection(m_IndexOnMouseDown, e.SelectedSampleIndex);
                        StartPosition = (e.Child as WaveAudioControl).SampleIndexToPosition(m_IndexOnMouseDown);
                        EndPosition = (e.Child as WaveAudioControl).SampleIndexToPosition(e.SelectedSampleIndex);
                    }
                    else
                    {
                        (e.Child as WaveAudioControl).SetSelection(e.SelectedSampleIndex, m_IndexOnMouseDown);
                        StartPosition = (e.Child as WaveAudioControl).SampleIndexToPosition(e.SelectedSampleIndex);
                        EndPosition = (e.Child as WaveAudioControl).SampleIndexToPosition(m_IndexOnMouseDown);
                    }
                    LabelSelectionValue.Text = (EndPosition - StartPosition).ToString("n2");
                    LabelPlayPositionValue.Text = (e.Child as WaveAudioControl).AudioPlayPosition.ToString("n2");
                    LabelXPositionValue.Text = (e.Child as WaveAudioControl).SampleIndexToPosition(e.SelectedSampleIndex).ToString("n2");

                }
                else if (e.Button == MouseButtons.None)
                {
                    if (e.IsMove == true)
                    {
                        // No button actions, just movement or leave
                        LabelXPositionValue.Text = (e.Child as WaveAudioControl).SampleIndexToPosition(e.SelectedSampleIndex).ToString("n2");
                    }
                    else if (e.IsLeave == true)
                    {
                        LabelXPositionValue.Text = "";
                    }
                }
            }
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Asks each wave to repaint so drawn content follows the new scroll offset.
        /// </summary>
        private void OnPanelScroll(object sender, ScrollEventArgs e)
        {
            // Force a redraw of our good self
            foreach (Control ChildControl in AudioPanel.Controls)
            {
                ChildControl.Invalidate();
            }
        }

        /// <summary>
        /// Plays the first selected wave in panel order. With multiple selections only that one
        /// plays, although UpdatePlayStopSaveButtonState only enables Play for exactly one
        /// selection.
        /// </summary>
        private void OnButtonPlayClick(object sender, EventArgs e)
        {
            if ((m_Mode == DisplayMode.Active) && (m_WaveList.Count != 0))
            {
                foreach (Control ItemControl in AudioPanel.Controls)
                {
                    if ((ItemControl is WaveAudioControl) && ((ItemControl as WaveAudioControl).Selected == true))
                    {
                        Int32 SampleCount;
                        Int32 SamplesPerSecond;
                        Stream AudioStream = (ItemControl as WaveAudioControl).GetWave(out SampleCount, out SamplesPerSecond);
                        m_SoundPlayer.Start(AudioStream, SampleCount, SamplesPerSecond);
                        break;
                    }
                }
                UpdatePlayStopSaveButtonState();
            }
        }

        /// <summary>
        /// Stop skips the done callback, so the button state is refreshed here instead of in
        /// OnPlayDone.
        /// </summary>
        private void OnButtonStopClick(object sender, EventArgs e)
        {
            m_SoundPlayer.Stop();
            UpdatePlayStopSaveButtonState();
        }

        /// <summary>
        /// Saves the first selected wave in one of up to three forms. Filter one is always offered.
        /// The second is added only when not playing, and the third only when not playing and a
        /// selection is active. FilterIndex is 1-based and picks the GetWave flags: (false, false),
        /// (true, false) or (false, true). An empty file name writes nothing.
        /// </summary>
        private void OnButtonSave(Object sender, EventArgs e)
        {
            // Open select file dialog
            SaveFileDialog SaveDialog = new SaveFileDialog();

            // Just find the first (and hopefully only) wave and store its filename
            WaveAudioControl WaveControl = null;
            foreach (Control ChildControl in AudioPanel.Controls)
            {
                if ((ChildControl is WaveAudioControl) && ((ChildControl as WaveAudioControl).Selected == true))
                {
                    WaveControl = (ChildControl as WaveAudioControl);
                    break;
                }
            }

            if (WaveControl != null)
            {
                SaveDialog.Filter = Properties.Resources.FileDescriptionWave + "|" + Properties.Resources.FileFilterExtensionWave;

                // We can only make selections if not playing
                if (m_SoundPlayer.IsPlaying == false)
                {
                    // Always do entire audio wihtout any offsets, entire audio with offsets, allow selection only in non playing mode
                    SaveDialog.Filter += "|" + Properties.Resources.FileDescriptionWaveOffset + "|" + Properties.Resources.FileFilterExtensionWave;
                    if (WaveControl.SelectionActive == true)
                    {
                        SaveDialog.Filter += "|" + Properties.Resources.FileDescriptionWaveSelected + "|" + Properties.Resources.FileFilterExtensionWave;
                    }
                }
                SaveDialog.Title = Properties.Resources.FileSaveWaveTitle;
                if ((SaveDialog.ShowDialog() == DialogResult.OK) && (SaveDialog.FileName.Equals("") == false))
                {
                    Stream SaveStream;
                    if (SaveDialog.FilterIndex == 1)
                    {
                        SaveStream = WaveControl.GetWave(false, false);
                    }
                    else if (SaveDialog.FilterIndex == 2)
                    {
                        SaveStream = WaveControl.GetWave(true, false);
                    }
                    else if (SaveDialog.FilterIndex == 3)
                    {
                        SaveStream = WaveControl.GetWave(false, true);
                    }
                    else
                    {
                        // Defensive exit for an index outside the offered choices; nothing is
                        // written.
                        return;
                    }
                    // File.Create overwrites an existing file of that name.
                    using (FileStream WaveFile = File.Create(SaveDialog.FileName))
                    {
                        SaveStream.CopyTo(WaveFile);
                    }
                }
            }
        }

        /// <summary>
        /// If a selected wave has an active range, every wave zooms to that same sample range so
        /// they stay aligned, and the drag anchor is dropped. Otherwise every wave zooms in one
        /// step.
        /// </summary>
        private void OnButtonZoomIn(object sender, EventArgs e)
        {
            Int32 SelectedStart = -1;
            Int32 SelectedEnd = -1;
            foreach (Control ItemControl in AudioPanel.Controls)
            {
                if ((ItemControl is WaveAudioControl) && ((ItemControl as WaveAudioControl).Selected == true) && ((ItemControl as WaveAudioControl).SelectionActive == true))
                {
                    SelectedStart = (ItemControl as WaveAudioControl).SelectionStart;
                    SelectedEnd = (ItemControl as WaveAudioControl).SelectionEnd;
                    break;
                }
            }
            if ((SelectedStart != -1) && (SelectedEnd != -1))
            {
                // Have to forget the remembered start point when we zoom after making a selection
                m_IndexOnMouseDown = -1;
                LabelSelectionValue.Text = "";

                foreach (Control ItemControl in AudioPanel.Controls)
                {
                    if (ItemControl is WaveAudioControl)
                    {
                        (ItemControl as WaveAudioControl).ZoomSelection(SelectedStart, SelectedEnd);
                    }
                }
            }
            else
            {
                foreach (Control ItemControl in AudioPanel.Controls)
                {
                    if (ItemControl is WaveAudioControl)
                    {
                        (ItemControl as WaveAudioControl).ZoomIn();
                    }
                }
            }
            UpdatePositionZoomButtonState();
        }

        /// <summary>
        /// Zoom out, zoom full and the two position buttons apply the same step to every wave, then
        /// read the first wave to decide which buttons stay enabled.
        /// </summary>
        private void OnButtonZoomOut(object sender, EventArgs e)
        {
            foreach (Control ItemControl in AudioPanel.Controls)
            {
                if (ItemControl is WaveAudioControl)
                {
                    (ItemControl as WaveAudioControl).ZoomOut();
                }
            }
            UpdatePositionZoomButtonState();
        }

        private void OnButtonZoomFull(object sender, EventArgs e)
        {
            foreach (Control ItemControl in AudioPanel.Controls)
            {
                if (ItemControl is WaveAudioControl)
                {
                    (ItemControl as WaveAudioControl).ZoomFull();
                }
            }
            UpdatePositionZoomButtonState();
        }

        private void OnButtonPositionLeft(object sender, EventArgs e)
        {
            foreach (Control ItemControl in AudioPanel.Controls)
            {
                if (ItemControl is WaveAudioControl)
                {
                    (ItemControl as WaveAudioControl).Position(true);
                }
            }
            UpdatePositionZoomButtonState();
        }

        private void OnButtonPositionRight(object sender, EventArgs e)
        {
            foreach (Control ItemControl in AudioPanel.Controls)
            {
                if (ItemControl is WaveAudioControl)
                {
                    (ItemControl as WaveAudioControl).Position(false);
                }
            }
			UpdatePositionZoomButtonState();
        }

		/// <summary>
		/// Applies one fixed visibility set per mode. Empty hides everything, NoData shows only the
		/// message, Loading shows the panel, image and label, and Active shows the toolbar, labels
		/// and panel. The mode is recorded last, after the timer has been set to run only while
		/// Loading.
		/// </summary>
		private void SetControlState(DisplayMode Mode)
        {
            if (Mode == DisplayMode.Empty)
            {
                ButtonPlay.Visible = false;
                ButtonStop.Visible = false;
                ButtonSave.Visible = false;
                ButtonPositionLeft.Visible = false;
                ButtonPositionRight.Visible = false;
                ButtonZoomIn.Visible = false;
                ButtonZoomOut.Visible = false;
                ButtonZoomFull.Visible = false;
                GroupBoxVerticalLine.Visible = false;
                LabelPlayPosition.Visible = false;
                LabelPlayPositionValue.Visible = false;
                LabelXPosition.Visible = false;
                LabelXPositionValue.Visible = false;
                LabelTotalLength.Visible = false;
                LabelTotalLengthValue.Visible = false;
                LabelSelection.Visible = false;
                LabelSelectionValue.Visible = false;
                AudioPanel.Visible = false;
                NoAudioLabel.Visible = false;
                LoadingDataLabel.Visible = false;
                LoadingDataPictureBox.Visible = false;
            }
            else if (Mode == DisplayMode.NoData)
            {
                ButtonPlay.Visible = false;
                ButtonStop.Visible = false;
                ButtonSave.Visible = false;
                ButtonPositionLeft.Visible = false;
                ButtonPositionRight.Visible = false;
                ButtonZoomIn.Visible = false;
                ButtonZoomOut.Visible = false;
                ButtonZoomFull.Visible = false;
                GroupBoxVerticalLine.Visible = false;
                LabelPlayPosition.Visible = false;
                LabelPlayPositionValue.Visible = false;
                LabelXPosition.Visible = false;
                LabelXPositionValue.Visible = false;
                LabelTotalLength.Visible = false;
                LabelTotalLengthValue.Visible = false;
                LabelSelection.Visible = false;
                LabelSelectionValue.Visible = false;
                AudioPanel.Visible = false;
                NoAudioLabel.Visible = true;
                LoadingDataLabel.Visible = false;
                LoadingDataPictureBox.Visible = false;
            }
            else if (Mode == DisplayMode.Loading)
            {
                ButtonPlay.Visible = false;
                ButtonStop.Visible = false;
                ButtonSave.Visible = false;
                ButtonPositionLeft.Visible = false;
                ButtonPositionRight.Visible = false;
                ButtonZoomIn.Visible = false;
                ButtonZoomOut.Visible = false;
                ButtonZoomFull.Visible = false;
                GroupBoxVerticalLine.Visible = false;
                LabelPlayPosition.Visible = false;
                LabelPlayPositionValue.Visible = false;
                LabelXPosition.Visible = false;
                LabelXPositionValue.Visible = false;
                LabelTotalLength.Visible = false;
                LabelTotalLengthValue.Visible = false;
                LabelSelection.Visible = false;
                LabelSelectionValue.Visible = false;
                AudioPanel.Visible = true;
                NoAudioLabel.Visible = false;
                LoadingDataLabel.Visible = true;
                LoadingDataPictureBox.Visible = true;
            }
            else if (Mode == DisplayMode.Active)
            {
                ButtonPlay.Visible = true;
                ButtonStop.Visible = true;
                ButtonSave.Visible = true;
                ButtonPositionLeft.Visible = true;
                ButtonPositionRight.Visible = true;
                ButtonZoomIn.Visible = true;
                ButtonZoomOut.Visible = true;
                ButtonZoomFull.Visible = true;
                GroupBoxVerticalLine.Visible = true;
                LabelPlayPosition.Visible = true;
                LabelPlayPositionValue.Visible = true;
                LabelXPosition.Visible = true;
                LabelXPositionValue.Visible = true;
                LabelTotalLength.Visible = true;
                LabelTotalLengthValue.Visible = true;
                LabelSelection.Visible = true;
                LabelSelectionValue.Visible = true;
                AudioPanel.Visible = true;
                NoAudioLabel.Visible = false;
                LoadingDataLabel.Visible = false;
                LoadingDataPictureBox.Visible = false;
            }

            // Important timer only on when loading
            if (m_LoadTimer != null)
            {
                // The timer is null before OnLoad, so a Loading state reached earlier does not
                // animate until the next mode change.
                m_LoadTimer.Enabled = (Mode == DisplayMode.Loading);
            }
            this.Invalidate();
            m_Mode = Mode;
        }

        /// <summary>
        /// Clears selection and play cursor on every wave in the panel.
        /// </summary>
        private void UnselectAll()
        {
            foreach (Control ChildControl in AudioPanel.Controls)
            {
                if (ChildControl is WaveAudioControl)
                {
                    (ChildControl as WaveAudioControl).PlayPosition = -1;
                    (ChildControl as WaveAudioControl).Selected = false;
                }
            }
        }

        /// <summary>
        /// Gives the kept wave sole selection: every other wave is unselected and loses its cursor,
        /// while the kept wave itself is left unchanged.
        /// </summary>
        private void UnselectAllExcept(WaveAudioControl Keep)
        {
            foreach (Control ChildControl in AudioPanel.Controls)
            {
                if ((ChildControl is WaveAudioControl) && (ChildControl != Keep))
                {
                    (ChildControl as WaveAudioControl).PlayPosition = -1;
                    (ChildControl as WaveAudioControl).Selected = false;
                }
            }
        }

        /// <summary>
        /// Counts only waves placed in the panel, not every entry in m_WaveList.
        /// </summary>
        private Int32 NumSelected()
        {
            Int32 Count = 0;
            foreach (Control ChildControl in AudioPanel.Controls)
            {
                if ((ChildControl is WaveAudioControl) && ((ChildControl as WaveAudioControl).Selected == true))
                {
                    Count++;
                }
            }
            return Count;
        }

        /// <summary>
        /// All waves are zoomed and moved together, so the first wave in m_WaveList stands for all
        /// of them. Zoom full is enabled exactly when zoom out is, meaning the view is zoomed in.
        /// With no waves every button is disabled.
        /// </summary>
        private void UpdatePositionZoomButtonState()
        {
			if (m_WaveList.Count != 0)
			{
				ButtonPositionLeft.Enabled = m_WaveList[0].CanPositionLeft;
				ButtonPositionRight.Enabled = m_WaveList[0].CanPositionRight;
				ButtonZoomIn.Enabled = m_WaveList[0].CanZoomIn;
				ButtonZoomOut.Enabled = m_WaveList[0].CanZoomOut;
				ButtonZoomFull.Enabled = m_WaveList[0].CanZoomOut;
			}
			else
			{
				ButtonPositionLeft.Enabled = false;
				ButtonPositionRight.Enabled = false;
				ButtonZoomIn.Enabled = false;
				ButtonZoomOut.Enabled = false;
				ButtonZoomFull.Enabled = false;
			}
        }

        /// <summary>
        /// Save needs exactly one selected wave. Play needs exactly one selected wave and no
        /// playback. Stop needs playback and at least one selected wave. Example: two selected
        /// waves while playing give Save off, Play off and Stop on; with none selected all three
        /// are off.
        /// </summary>
        private void UpdatePlayStopSaveButtonState()
        {
            // Check how many we have selected (do NOT use OR logic, will not work, use if if if)
            if (NumSelected() != 0)
            {
                // Save button only enabled with a single selection
                if (NumSelected() == 1)
                {
                    ButtonSave.Enabled = true;
                }
                else
                {
                    ButtonSave.Enabled = false;
                }

                if ((m_SoundPlayer.IsPlaying == false) && (NumSelected() == 1))
                {
                    ButtonPlay.Enabled = true;
                }
                else
                {
                    ButtonPlay.Enabled = false;
                }

                if (m_SoundPlayer.IsPlaying == true)
                {
                    ButtonStop.Enabled = true;
                }
                else
                {
                    ButtonStop.Enabled = false;
                }
            }
            else
            {
                ButtonSave.Enabled = false;
                ButtonPlay.Enabled = false;
                ButtonStop.Enabled = false;
            }
        }

        /// <summary>
        /// Called on a native thread. Only successful reports are forwarded, and failed ones are
        /// dropped. BeginInvoke needs this control's handle to exist.
        /// </summary>
        private void OnMediaFileInfo(ref NativeCode.Wrapper.TraceMediaFileInfo FileInfo)
        {
            if (FileInfo.Success == true)
            {
                // Callback is on a different thread than what is expected
                this.BeginInvoke(new OnAddAudioFilesHandler(OnAddAudioFiles), new Object[] { FileInfo.MediaSessionId, FileInfo.SendFileName, FileInfo.ReceiveFileName });
            }
        }
        
        /// <summary>
        /// Called on a native thread once loading is complete; OnLoadFinished then loads whatever
        /// filenames the waves received.
        /// </summary>
        private void OnMediaFinished()
        {
            // Callback is on a different thread than what is expected, notification that no more audio available
            this.BeginInvoke(new OnLoadFinishedHandler(OnLoadFinished));
        }
        
        private void OnPlayerStopped(Object sender, EventArgs e)
        {
            // Callback is on a different thread than what is expected, notification that playback is done
            this.BeginInvoke(new OnPlayDoneHandler(OnPlayDone), new Object[] { sender, e });
        }

        private void OnPlayerProgress(Object sender, EventArgs e)
        {
            // Callback is on a different thread than what is expected, notification that update the play cursor
            this.BeginInvoke(new OnPlayDoneHandler(OnPlayProgress), new Object[] { sender, e });
        }
        
        /// <summary>
        /// Returns the first member node on the requested incoming or outgoing side, or null.
        /// </summary>
        private INodeTag GetMemberFromList(List<INodeTag> Nodes, Boolean bIncoming)
        {
            foreach (INodeTag Node in Nodes)
            {
                if ((Node.IsMember == true) && (Node.Member.Incoming == bIncoming))
                {
                    return Node;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first direction node on the requested side that has the requested flag, or
        /// null. A node with both flags can be returned for both requests.
        /// </summary>
        private INodeTag GetDirectionFromList(List<INodeTag> Nodes, Boolean bIncoming, Boolean bSend)
        {
            foreach (INodeTag Node in Nodes)
            {
                if ((Node.IsDirection == true) && (Node.Member.Incoming == bIncoming))
                {
                    if ((Node.SendDirection == true) && (bSend == true))
                    {
                        return Node;
                    }
                    if ((Node.ReceiveDirection == true) && (bSend == false))
                    {
                        return Node;
                    }
                }
            }
            return null;
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Playback and native loading must end before the handle goes, as both post work
                // to this control from other threads.
                m_SoundPlayer.Stop();
                if (m_MediaTraceHandle != IntPtr.Zero)
                {
                    NativeCode.Wrapper.CancelMedia(m_TraceHandle, m_MediaTraceHandle);
                    m_MediaTraceHandle = IntPtr.Zero;
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the toolbar, labels, loading indicator and scrolling wave panel,
        /// and wires their handlers. The panel starts at y = 50 under the toolbar, and OnResize
        /// later stretches it to fill the rest of the control.
        /// </summary>
        private void InitializeComponent()
        {
            AudioPanel = new System.Windows.Forms.Panel();
            NoAudioLabel = new System.Windows.Forms.Label();
            LoadingDataLabel = new System.Windows.Forms.Label();
            LoadingDataPictureBox = new System.Windows.Forms.PictureBox();
            ButtonPlay = new FlatButton();
            ButtonStop = new FlatButton();
            ButtonPositionLeft = new FlatButton();
            ButtonPositionRight = new FlatButton();
            ButtonZoomIn = new FlatButton();
            ButtonZoomOut = new FlatButton();
            ButtonSave = new FlatButton();
            GroupBoxVerticalLine = new System.Windows.Forms.GroupBox();
            LabelPlayPosition = new System.Windows.Forms.Label();
            LabelXPosition = new System.Windows.Forms.Label();
            LabelPlayPositionValue = new System.Windows.Forms.Label();
            LabelXPositionValue = new System.Windows.Forms.Label();
            LabelTotalLength = new System.Windows.Forms.Label();
            LabelSelection = new System.Windows.Forms.Label();
            LabelTotalLengthValue = new System.Windows.Forms.Label();
            LabelSelectionValue = new System.Windows.Forms.Label();
            ButtonZoomFull = new FlatButton();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingDataPictureBox)).BeginInit();
            this.SuspendLayout();

            AudioPanel.AutoScroll = true;
            AudioPanel.BackColor = System.Drawing.SystemColors.Window;
            AudioPanel.Location = new System.Drawing.Point(0, 50);
            AudioPanel.Name = "AudioPanel";
            AudioPanel.Size = new System.Drawing.Size(311, 133);
            AudioPanel.TabIndex = 0;
            AudioPanel.MouseDown += OnMouseDown;
            AudioPanel.Scroll += OnPanelScroll;

            NoAudioLabel.Location = new System.Drawing.Point(324, 146);
            NoAudioLabel.Name = "NoAudioLabel";
            NoAudioLabel.Size = new System.Drawing.Size(162, 55);
            NoAudioLabel.TabIndex = 3;
            NoAudioLabel.Text = "No audio data available";
            NoAudioLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            LoadingDataLabel.AutoSize = true;
            LoadingDataLabel.BackColor = System.Drawing.Color.Transparent;
            LoadingDataLabel.Location = new System.Drawing.Point(339, 133);
            LoadingDataLabel.Name = "LoadingDataLabel";
            LoadingDataLabel.Size = new System.Drawing.Size(145, 13);
            LoadingDataLabel.TabIndex = 4;
            LoadingDataLabel.Text = "Loading data please wait...";

            LoadingDataPictureBox.BackColor = System.Drawing.Color.Transparent;
            LoadingDataPictureBox.Location = new System.Drawing.Point(366, 62);
            LoadingDataPictureBox.Name = "LoadingDataPictureBox";
            LoadingDataPictureBox.Size = new System.Drawing.Size(48, 48);
            LoadingDataPictureBox.TabIndex = 5;
            LoadingDataPictureBox.TabStop = false;

            ButtonPlay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ButtonPlay.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            ButtonPlay.FlatAppearance.BorderSize = 0;
            ButtonPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            ButtonPlay.Image = Properties.Resources.AudioPlay;
            ButtonPlay.Location = new System.Drawing.Point(8, 5);
            ButtonPlay.Name = "ButtonPlay";
            ButtonPlay.Size = new System.Drawing.Size(32, 32);
            ButtonPlay.TabIndex = 6;
            ButtonPlay.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            ButtonPlay.UseVisualStyleBackColor = true;
            ButtonPlay.Click += OnButtonPlayClick;

            ButtonStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ButtonStop.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            ButtonStop.FlatAppearance.BorderSize = 0;
            ButtonStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            ButtonStop.Image = Properties.Resources.AudioStop;
            ButtonStop.Location = new System.Drawing.Point(48, 5);
            ButtonStop.Name = "ButtonStop";
            ButtonStop.Size = new System.Drawing.Size(31, 32);
            ButtonStop.TabIndex = 7;
            ButtonStop.UseVisualStyleBackColor = true;
            ButtonStop.Click += OnButtonStopClick;

            ButtonPositionLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ButtonPositionLeft.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            ButtonPositionLeft.FlatAppearance.BorderSize = 0;
            ButtonPositionLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            ButtonPositionLeft.Image = Properties.Resources.AudioPositionLeft;
            ButtonPositionLeft.Location = new System.Drawing.Point(188, 5);
            ButtonPositionLeft.Name = "ButtonPositionLeft";
            ButtonPositionLeft.Size = new System.Drawing.Size(32, 32);
            ButtonPositionLeft.TabIndex = 8;
            ButtonPositionLeft.UseVisualStyleBackColor = true;
            ButtonPositionLeft.Click += OnButtonPositionLeft;

            ButtonPositionRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ButtonPositionRight.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            ButtonPositionRight.FlatAppearance.BorderSize = 0;
            ButtonPositionRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            ButtonPositionRight.Image = Properties.Resources.AudioPositionRight;
            ButtonPositionRight.Location = new System.Drawing.Point(228, 5);
            ButtonPositionRight.Name = "ButtonPositionRight";
            ButtonPositionRight.Size = new System.Drawing.Size(32, 32);
            ButtonPositionRight.TabIndex = 9;
            ButtonPositionRight.UseVisualStyleBackColor = true;
            ButtonPositionRight.Click += OnButtonPositionRight;

            ButtonZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ButtonZoomIn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            ButtonZoomIn.FlatAppearance.BorderSize = 0;
            ButtonZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            ButtonZoomIn.Image = Properties.Resources.ZoomIn;
            ButtonZoomIn.Location = new System.Drawing.Point(298, 5);
            ButtonZoomIn.Name = "ButtonZoomIn";
            ButtonZoomIn.Size = new System.Drawing.Size(32, 32);
            ButtonZoomIn.TabIndex = 10;
            ButtonZoomIn.UseVisualStyleBackColor = true;
            ButtonZoomIn.Click += OnButtonZoomIn;

            ButtonZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ButtonZoomOut.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            ButtonZoomOut.FlatAppearance.BorderSize = 0;
            ButtonZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            ButtonZoomOut.Image = Properties.Resources.ZoomOut;
            ButtonZoomOut.Location = new System.Drawing.Point(338, 5);
            ButtonZoomOut.Name = "ButtonZoomOut";
            ButtonZoomOut.Size = new System.Drawing.Size(32, 32);
            ButtonZoomOut.TabIndex = 11;
            ButtonZoomOut.UseVisualStyleBackColor = true;
            ButtonZoomOut.Click += OnButtonZoomOut;

            ButtonSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ButtonSave.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            ButtonSave.FlatAppearance.BorderSize = 0;
            ButtonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            ButtonSave.Image = Properties.Resources.SaveFile;
            ButtonSave.Location = new System.Drawing.Point(118, 5);
            ButtonSave.Name = "ButtonSave";
            ButtonSave.Size = new System.Drawing.Size(32, 32);
            ButtonSave.TabIndex = 12;
            ButtonSave.UseVisualStyleBackColor = true;
            ButtonSave.Click += OnButtonSave;

            GroupBoxVerticalLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            GroupBoxVerticalLine.Location = new System.Drawing.Point(424, -2);
            GroupBoxVerticalLine.Name = "GroupBoxVerticalLine";
            GroupBoxVerticalLine.Size = new System.Drawing.Size(2, 48);
            GroupBoxVerticalLine.TabIndex = 13;
            GroupBoxVerticalLine.TabStop = false;

            LabelPlayPosition.AutoSize = true;
            LabelPlayPosition.Location = new System.Drawing.Point(430, 7);
            LabelPlayPosition.Name = "LabelPlayPosition";
            LabelPlayPosition.Size = new System.Drawing.Size(75, 13);
            LabelPlayPosition.TabIndex = 14;
            LabelPlayPosition.Text = "Play Position:";

            LabelXPosition.AutoSize = true;
            LabelXPosition.Location = new System.Drawing.Point(430, 26);
            LabelXPosition.Name = "LabelXPosition";
            LabelXPosition.Size = new System.Drawing.Size(89, 13);
            LabelXPosition.TabIndex = 15;
            LabelXPosition.Text = "Cursor Position:";

            LabelPlayPositionValue.AutoSize = true;
            LabelPlayPositionValue.Location = new System.Drawing.Point(530, 7);
            LabelPlayPositionValue.Name = "LabelPlayPositionValue";
            LabelPlayPositionValue.Size = new System.Drawing.Size(65, 13);
            LabelPlayPositionValue.TabIndex = 16;

  			LabelXPositionValue.AutoSize = true;
            LabelXPositionValue.Location = new System.Drawing.Point(530, 26);
            LabelXPositionValue.Name = "LabelXPositionValue";
            LabelXPositionValue.Size = new System.Drawing.Size(65, 13);
            LabelXPositionValue.TabIndex = 17;

			LabelTotalLength.AutoSize = true;
            LabelTotalLength.Location = new System.Drawing.Point(597, 7);
            LabelTotalLength.Name = "LabelTotalLength";
            LabelTotalLength.Size = new System.Drawing.Size(74, 13);
            LabelTotalLength.TabIndex = 18;
            LabelTotalLength.Text = "Total Length:";

            LabelSelection.AutoSize = true;
            LabelSelection.Location = new System.Drawing.Point(597, 26);
            LabelSelection.Name = "LabelSelection";
            LabelSelection.Size = new System.Drawing.Size(57, 13);
            LabelSelection.TabIndex = 19;
            LabelSelection.Text = "Selection:";

			LabelTotalLengthValue.AutoSize = true;
            LabelTotalLengthValue.Location = new System.Drawing.Point(682, 7);
            LabelTotalLengthValue.Name = "LabelTotalLengthValue";
            LabelTotalLengthValue.Size = new System.Drawing.Size(65, 13);
            LabelTotalLengthValue.TabIndex = 20;

            LabelSelectionValue.AutoSize = true;
            LabelSelectionValue.Location = new System.Drawing.Point(682, 26);
            LabelSelectionValue.Name = "LabelSelectionValue";
            LabelSelectionValue.Size = new System.Drawing.Size(65, 13);
            LabelSelectionValue.TabIndex = 21;

            ButtonZoomFull.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ButtonZoomFull.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            ButtonZoomFull.FlatAppearance.BorderSize = 0;
            ButtonZoomFull.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            ButtonZoomFull.Image = Properties.Resources.ZoomFull;
            ButtonZoomFull.Location = new System.Drawing.Point(378, 5);
            ButtonZoomFull.Name = "ButtonZoomFull";
            ButtonZoomFull.Size = new System.Drawing.Size(32, 32);
            ButtonZoomFull.TabIndex = 22;
            ButtonZoomFull.UseVisualStyleBackColor = true;
            ButtonZoomFull.Click += OnButtonZoomFull;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(ButtonZoomFull);
            this.Controls.Add(LabelSelectionValue);
            this.Controls.Add(LabelTotalLengthValue);
            this.Controls.Add(LabelSelection);
            this.Controls.Add(LabelTotalLength);
            this.Controls.Add(LabelXPositionValue);
            this.Controls.Add(LabelPlayPositionValue);
            this.Controls.Add(LabelXPosition);
            this.Controls.Add(LabelPlayPosition);
            this.Controls.Add(GroupBoxVerticalLine);
            this.Controls.Add(ButtonSave);
            this.Controls.Add(ButtonZoomOut);
            this.Controls.Add(ButtonZoomIn);
            this.Controls.Add(ButtonPositionRight);
            this.Controls.Add(ButtonPositionLeft);
            this.Controls.Add(ButtonStop);
            this.Controls.Add(ButtonPlay);
            this.Controls.Add(LoadingDataPictureBox);
            this.Controls.Add(LoadingDataLabel);
            this.Controls.Add(NoAudioLabel);
            this.Controls.Add(AudioPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "AudioControl";
            this.Size = new System.Drawing.Size(826, 217);
            this.Load += OnLoad;
            this.MouseDown += OnMouseDown;
            this.Resize += OnResize;
            ((System.ComponentModel.ISupportInitialize)(this.LoadingDataPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
