using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CustomControls;

namespace ralroRel
{
    /// <summary>
    /// for the tree view of streams hierarchies
    /// </summary>
    public partial class StreamsGraph : Form
    {
        /// <summary>
        /// Indexed by depth; see Add.
        /// </summary>
        private List<TreeNodeVirtual> m_ParentNodes;
        private int m_TotalNodes;
        private int m_RemovedRedundantNodes;
        private int m_ButtonShowHideOffset;
        private int m_LabelOptionsOffset;
        private bool m_OptionsShown;
        /// <summary>
        /// A Forms timer ticks on the UI thread, so OnLoadTimer can change controls directly.
        /// </summary>
        private System.Windows.Forms.Timer m_LoadTimer = new System.Windows.Forms.Timer();
        private Thread m_Thread;
        /// <summary>
        /// Set by the UI thread to stop a load; the worker reads it by ref.
        /// </summary>
        private bool m_ThreadInterrupt;

        private Streams m_StreamManager;
        private Streams.IStream m_HierachyBaseStream;

        /// <summary>
        /// Values are positions in ImageListStreamsState, matching its SetKeyName order 0 to 6;
        /// reordering that list changes which icon each value shows.
        /// </summary>
        private enum ImageIndex
        {
            Empty = 0,
            Source = 1,
            SourceError = 2,
            SourceContainsError = 3,
            Sink = 4,
            SinkError = 5,
            SinkContainsError = 6
        }

        /// <summary>
        /// constructor
        /// </summary>
        public StreamsGraph()
        {
            InitializeComponent();

            // Both offsets are distances from the form's outer right edge. OnResize subtracts them
            // from Size.Width, not ClientSize, to keep the button and label pinned right.
            m_ButtonShowHideOffset = Size.Width - ButtonOptionsShowHide.Location.X;
            m_LabelOptionsOffset = Size.Width - LabelOptionsText.Location.X;
            
            // hides all options to safe space
            SetOptionVisibility(false);

            // list of parent nodes to determine the depth
            m_ParentNodes = new List<TreeNodeVirtual>();
        }

        /// <summary>
        /// load options
        /// </summary>
        /// <param name="Options">settings</param>
        internal void LoadOptions(ralroRel.Properties.Settings Options)
        {
            // Each assignment can raise CheckedChanged or ValueChanged and so reload the
            // hierarchy. NumericUpDown throws when a stored value lies outside its Minimum and
            // Maximum, 100 to 10000000 for results and from 2 for depth.
            CheckBoxSpecialStreamHandling.Checked = Options.GraphSpecialStreamHandling;
            CheckBoxSeparateSessionStack.Checked = Options.GraphSeparateSessionStack;
            CheckBoxNoRedundantStreams.Checked = Options.GraphNoRedundantStreams;
            NumericUpDownMaxStreams.Value = Options.GraphMaxResults;
            NumericUpDownMaxDepth.Value = Options.GraphMaxDepth;
        }

        /// <summary>
        /// save options
        /// </summary>
        /// <param name="Options">settings</param>
        internal void SaveOptions(ralroRel.Properties.Settings Options)
        {
            Options.GraphSpecialStreamHandling = CheckBoxSpecialStreamHandling.Checked;
            Options.GraphSeparateSessionStack = CheckBoxSeparateSessionStack.Checked;
            Options.GraphNoRedundantStreams = CheckBoxNoRedundantStreams.Checked;
            // Casting the decimal to int is exact, since Maximum is 10000000 and Increment is a
            // whole number.
            Options.GraphMaxResults = (int)NumericUpDownMaxStreams.Value;
            Options.GraphMaxDepth = (int)NumericUpDownMaxDepth.Value;
        }

        /// <summary>
        /// loads the hierarchy description
        /// </summary>
        /// <param name="StreamsManager">streams manager</param>
        /// <param name="BaseStream">starting point in the hierarchy graph</param>
        public void LoadHierarchy(Streams StreamsManager, Streams.IStream BaseStream)
        {
            // With a null manager or base stream nothing happens and the current tree stays.
            // Option handlers fire before any load with both fields null, so they do nothing then.
            if ((StreamsManager != null) && (BaseStream != null))
            {
                // interrupt running thread
                if ((m_Thread != null) && (m_Thread.IsAlive))
                {
                    // interrupt
                    m_ThreadInterrupt = true;
                    // Waits at most 10 seconds; if the thread is still alive then, loading goes on
                    // regardless.
                    m_Thread.Join(10000);
                }

                // clear old entries
                ClearControls();

                // load "no data" timer: 1s
                m_LoadTimer.Tick += new EventHandler(OnLoadTimer);
                // A load lasting over one second shows the waiting note through OnLoadTimer.
                // OnLoadFinished disables the timer, so fast loads never show it.
                m_LoadTimer.Interval = 1000;
                m_LoadTimer.Enabled = true;

                // save data
                m_ThreadInterrupt = false;
                m_StreamManager = StreamsManager;
                m_HierachyBaseStream = BaseStream;

                // thread parameter
                ThreadParameter Parameter = new ThreadParameter(StreamsManager,
                                                                BaseStream, 
                                                                CheckBoxSpecialStreamHandling.Checked,
                                                                CheckBoxSeparateSessionStack.Checked,
                                                                CheckBoxNoRedundantStreams.Checked,
                                                                (int)NumericUpDownMaxStreams.Value,
                                                                (int)NumericUpDownMaxDepth.Value);

                // start thread
                m_Thread = new Thread(new ParameterizedThreadStart(GetHierarchyThread));
                m_Thread.Name = "GetHierarchyThread";
                m_Thread.IsBackground = true;
                m_Thread.Start(Parameter);
            }
        }

        /// <summary>
        /// clears the view
        /// </summary>
        public void Clear()
        {
            // interrupt running thread
            if ((m_Thread != null) && (m_Thread.IsAlive))
            {
                // interrupt
                m_ThreadInterrupt = true;
                m_Thread.Join(10000);
            }

            // clear view data
            ClearControls();
        }

        /// <summary>
        /// starts adding streams to the hierarchy tree
        /// </summary>
        public void AddStart()
        {
            // Must be paired with the EndUpdate in AddFinished; repainting stays suspended until
            // then.
            TreeViewStreamsGraph.BeginUpdate();
        }

        /// <summary>
        /// add
        /// </summary>
        /// <param name="Name">stream name</param>
        /// <param name="Indent">ident or depth in the graph</param>
        /// <param name="IsSink">is this stream a hierarchy sink</param>
        /// <param name="Error">any errors on this stream</param>
        /// <param name="ContainsError">any errors in child streams</param>
        /// <param name="Tag">additional object</param>
        /// <param name="RemovedRedundant">number of removed redundant streams</param>
        /// <param name="LoopToName">name of stream we loop to</param>
        public void Add(string Name, int Indent, bool IsSink, bool Error, bool ContainsError, object Tag, int RemovedRedundant, string LoopToName)
        {
            // new node
            TreeNodeVirtual NewNode = new TreeNodeVirtual((LoopToName == null) ? Name : Name + " (Loop to " + LoopToName + ")");
            if (IsSink)
            {
                // sink stream
                if (Error)
                {
                    NewNode.ImageIndex = NewNode.SelectedImageIndex = (int)ImageIndex.SinkError;
                }
                else if (ContainsError)
                {
                    NewNode.ImageIndex = NewNode.SelectedImageIndex = (int)ImageIndex.SinkContainsError;
                }
                else
                {
                    NewNode.ImageIndex = NewNode.SelectedImageIndex = (int)ImageIndex.Sink;
                }
            }
            else
            {
                // source stream
                if (Error)
                {
                    NewNode.ImageIndex = NewNode.SelectedImageIndex = (int)ImageIndex.SourceError;
                }
                else if (ContainsError)
                {
                    NewNode.ImageIndex = NewNode.SelectedImageIndex = (int)ImageIndex.SourceContainsError;
                }
                else
                {
                    NewNode.ImageIndex = NewNode.SelectedImageIndex = (int)ImageIndex.Source;
                }
            }
            NewNode.Tag = Tag;

            // add to parent
            if (Indent != 0)
            {
                // add to parent node
                TreeNodeVirtual Parent = m_ParentNodes[Indent - 1];
                if (Parent != null)
                {
                    // add to parent and save node
                    Parent.Nodes.Add(NewNode);
                    // Drops entries deeper than Indent so the new node becomes the last one at its
                    // depth; afterwards the list holds Indent + 1 entries.
                    if (m_ParentNodes.Count > Indent)
                    {
                        m_ParentNodes.RemoveRange(Indent, m_ParentNodes.Count - Indent);
                    }
                    m_ParentNodes.Add(NewNode);
                }
            }
            else
            {
                // root node
                TreeViewStreamsGraph.Nodes.Add(NewNode);
                // A new root trims the list down to itself, which also discards entries left over
                // from an earlier load.
                if (m_ParentNodes.Count > Indent)
                {
                    m_ParentNodes.RemoveRange(Indent, m_ParentNodes.Count - Indent);
                }
                m_ParentNodes.Add(NewNode);
            }

            // values
            m_TotalNodes++;
            // Summed over all items since the last ClearControls.
            m_RemovedRedundantNodes += RemovedRedundant;
        }

        /// <summary>
        /// add finished
        /// </summary>
        public void AddFinished(bool SpecialStreamHandlingActive)
        {
            // expand all streams by default
            if (TreeViewStreamsGraph.Nodes.Count > 0)
            {
                // Selecting the first root gives SelectedTag a value right after loading.
                TreeViewStreamsGraph.ExpandAll();
                TreeViewStreamsGraph.SelectedNode = TreeViewStreamsGraph.Nodes[0];
            }

            // finish
            TreeViewStreamsGraph.EndUpdate();
            // The load timer may have hidden the tree while loading took long.
            TreeViewStreamsGraph.Visible = true;

            // show number of streams
            LabelStreamsCountValue.Text = m_TotalNodes.ToString();
            if (SpecialStreamHandlingActive)
            {
                LabelStreamsCountValue.Text += " " + Properties.Resources.MessageSpecialStreamHandlingActive;
            }
        }

        /// <summary>
        /// selected tag
        /// </summary>
        public object SelectedTag
        {
            get
            {
                // return selected tag
                if (TreeViewStreamsGraph.SelectedNode != null)
                {
                    // After a load this is the Streams.IStream passed as Tag in
                    // GetHierarchyThread.
                    return TreeViewStreamsGraph.SelectedNode.Tag;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// window closed event
        /// </summary>
        public event EventHandler ClosedHandler;

        /// <summary>
        /// selected item has changed
        /// </summary>
        public event EventHandler SelectionChangedHandler;

        /// <summary>
        /// selected item has changed
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event arguments</param>
        private void AfterSelect(object sender, TreeViewVirtualEventArgs e)
        {
            // informaion about the node has changed
            if ((e.Action == TreeViewAction.ByKeyboard) ||
                (e.Action == TreeViewAction.ByMouse))
            {
                // notify user
                if (SelectionChangedHandler != null)
                {
                    SelectionChangedHandler(TreeViewStreamsGraph, EventArgs.Empty);
                }
            }
        }
        
        /// <summary>
        /// callback for accelerator keys
        /// </summary>
        /// <param name="Msg">message that was send</param>
        /// <param name="KeyData">accelerator key</param>
        protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
        {
            // check if accelerator key was pressed
            switch (KeyData)
            {
                // Escape closes the window with DialogResult.Cancel and is not passed on.
                case Keys.Escape: DialogResult = DialogResult.Cancel; Close(); return true; // close window
            }

            // process
            return base.ProcessCmdKey(ref Msg, KeyData);
        }

        /// <summary>
        /// on resize event
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            // change size
            TreeViewStreamsGraph.Size = new Size(ClientSize.Width, ClientSize.Height - TreeViewStreamsGraph.Location.Y);
            // Mono scales the form inside InitializeComponent, before the constructor measures the
            // offsets: until then the button and label keep their place.
            if (m_ButtonShowHideOffset != 0)
            {
                ButtonOptionsShowHide.Location = new Point(Size.Width - m_ButtonShowHideOffset, ButtonOptionsShowHide.Location.Y);
                LabelOptionsText.Location = new Point(Size.Width - m_LabelOptionsOffset, LabelOptionsText.Location.Y);
            }
            // Centers the waiting note: with ClientSize 616x527 and a 200x19 label it sits at
            // (208, 254).
            LabelLoadingData.Location = new Point((this.ClientSize.Width - LabelLoadingData.Width) / 2, (this.ClientSize.Height - LabelLoadingData.Height) / 2);
        }

        /// <summary>
        /// on closed event
        /// </summary>
        private void OnClosed(object sender, FormClosedEventArgs e)
        {
            // stop running load thread
            if ((m_Thread != null) && (m_Thread.IsAlive))
            {
                m_ThreadInterrupt = true;
                m_Thread.Join(10000);
            }

            // notify user
            if (ClosedHandler != null)
            {
                ClosedHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// show hide options button event
        /// </summary>
        private void OnButtonShowHideClicked(object sender, EventArgs e)
        {
            // toggle
            m_OptionsShown = !m_OptionsShown;

            // image
            ButtonOptionsShowHide.Image = (m_OptionsShown) ? ralroRel.Properties.Resources.OptionsHide : ralroRel.Properties.Resources.OptionsShow;

            // change size
            TreeViewStreamsGraph.Location = new Point(TreeViewStreamsGraph.Location.X, m_OptionsShown ? (NumericUpDownMaxStreams.Location.Y + NumericUpDownMaxStreams.Size.Height + 5) : CheckBoxSpecialStreamHandling.Location.Y - 5);
            TreeViewStreamsGraph.Size = new Size(ClientSize.Width, ClientSize.Height - TreeViewStreamsGraph.Location.Y);

            // change visibility
            SetOptionVisibility(m_OptionsShown);
        }

        /// <summary>
        /// [Show hierarchy for call control streams optimized] changed
        /// </summary>
        private void OnCheckBoxSpecialStreamHandling(object sender, EventArgs e)
        {
            // Every option change reloads the whole hierarchy from the stored base stream.
            LoadHierarchy(m_StreamManager, m_HierachyBaseStream);
        }

        /// <summary>
        /// [Separate call control streams from common streams] changed
        /// </summary>
        private void OnCheckBoxSeparateSessionStack(object sender, EventArgs e)
        {
            LoadHierarchy(m_StreamManager, m_HierachyBaseStream);
        }

        /// <summary>
        /// [Show streams that occur multiple times only at the first occurance] changed
        /// </summary>
        private void OnCheckBoxNoRedundantStreams(object sender, EventArgs e)
        {
            LoadHierarchy(m_StreamManager, m_HierachyBaseStream);
        }

        /// <summary>
        /// maximum number of results changes
        /// </summary>
        private void OnNumeriUpDownMaxSessionChanged(object sender, EventArgs e)
        {
            LoadHierarchy(m_StreamManager, m_HierachyBaseStream);
        }

        /// <summary>
        /// maximum hierarchy depth has changed
        /// </summary>
        private void OnNumericUpDownMaxDepthChanged(object sender, EventArgs e)
        {
            LoadHierarchy(m_StreamManager, m_HierachyBaseStream);
        }

        /// <summary>
        /// load timer
        /// </summary>
        private void OnLoadTimer(object sender, EventArgs e)
        {
            // hide treeview
            TreeViewStreamsGraph.Visible = false;
            LabelLoadingData.Visible = true;
            // One-shot: the timer stops after its first tick.
            m_LoadTimer.Enabled = false;
        }

        /// <summary>
        /// on data load finished
        /// </summary>
        /// <param name="Streams">list of streams</param>
        /// <param name="SpecialStreamHandling">true when special stream handling is active</param>
        void OnLoadFinished(List<Streams.IStreamHierarchyItem> Streams, bool SpecialStreamHandling)
        {
            // hierarchy load finished
            TreeViewStreamsGraph.Visible = true;
            LabelLoadingData.Visible = false;
            m_LoadTimer.Enabled = false;

            // start add
            AddStart();

            // for all sessions
            if (Streams != null)
            {
                // add
                foreach (var Item in Streams)
                {
                    // Notable marks the node itself as erroneous, WasNotable marks errors
                    // among its children; the stream object becomes the node's Tag.
                    Add(Item.Stream.Name,
                        Item.Indent,
                        Item.Sink,
                        Item.Stream.Notable,
                        Item.Stream.WasNotable,
                        Item.Stream,
                        Item.RemovedRedundant,
                        (Item.LoopTo != null) ? Item.LoopTo.Name : null);
                }
            }

            // add streams
            AddFinished(SpecialStreamHandling);
        }

        /// <summary>
        /// sets the option visibilities
        /// </summary>
        /// <param name="bVisible">visibility of the options</param>
        private void SetOptionVisibility(bool bVisible)
        {
            CheckBoxSpecialStreamHandling.Visible = bVisible;
            CheckBoxSeparateSessionStack.Visible = bVisible;
            CheckBoxNoRedundantStreams.Visible = bVisible;
            LabelMaximumStreams.Visible = bVisible;
            NumericUpDownMaxStreams.Visible = bVisible;
            LabelMaximumDepth.Visible = bVisible;
            NumericUpDownMaxDepth.Visible = bVisible;
        }

        /// <summary>
        /// clears the view
        /// </summary>
        private void ClearControls()
        {
            // m_ParentNodes is not cleared here; the next root added trims it.
            TreeViewStreamsGraph.Nodes.Clear();
            LabelStreamsCountValue.Text = "";
            m_TotalNodes = 0;
            m_RemovedRedundantNodes = 0;
        }

        /// <summary>
        /// get hierarchy thread
        /// </summary>
        /// <param name="Params">thread parameter of type ThreadParameter</param>
        private void GetHierarchyThread(Object Params)
        {
            // parse
            var Parameter = Params as ThreadParameter;
            // Anything other than a ThreadParameter ends the thread without loading.
            if (Parameter != null)
            {
                // get hierarchy
                bool SpecialStreamHandling = Parameter.SpecialStreamHandling;
                // SpecialStreamHandling comes back through ref and is what gets reported, not the
                // checkbox state. The interrupt flag is passed by ref so a stop request set on the
                // UI thread reaches the running search.
                var Streams = Parameter.StreamsManager.GetStreamHierarchy(Parameter.BaseStream, 
                                                                          ref SpecialStreamHandling,
                                                                          Parameter.SeparateSessionStack, 
                                                                          Parameter.StreamsOnlyOnce, 
                                                                          Parameter.MaxResults,
                                                                          Parameter.MaxDepth,
                                                                          ref m_ThreadInterrupt);
                
                // update
                if (!m_ThreadInterrupt)
                {
                    // load finished; nodes are added on the UI thread
                    BeginInvoke(new OnLoadFinishedHandler(OnLoadFinished), new object[] { Streams, SpecialStreamHandling });
                }
            }
        }

        /// <summary>
        /// Immutable snapshot of the inputs for one worker run.
        /// </summary>
        private class ThreadParameter
        {
            public ThreadParameter(Streams StreamsManager, Streams.IStream BaseStream, bool SpecialStreamHandling, bool SeparateSessionStack, bool StreamsOnlyOnce, int MaxResults, int MaxDepth)
            {
                this.StreamsManager = StreamsManager;
                this.BaseStream = BaseStream;
                this.SpecialStreamHandling = SpecialStreamHandling;
                this.SeparateSessionStack = SeparateSessionStack;
                this.StreamsOnlyOnce = StreamsOnlyOnce;
                this.MaxResults = MaxResults;
                this.MaxDepth = MaxDepth;
            }
            public Streams StreamsManager { get; private set; }
            public Streams.IStream BaseStream { get; private set; }
            public bool SpecialStreamHandling { get; private set; }
            public bool SeparateSessionStack { get;  private set; }
            public bool StreamsOnlyOnce { get; private set; }
            public int MaxResults { get; private set; }
            public int MaxDepth { get; private set; }
        }
        /// <summary>
        /// Typed delegate used to pass the results and the final handling flag through BeginInvoke.
        /// </summary>
        delegate void OnLoadFinishedHandler(List<Streams.IStreamHierarchyItem> Streams, bool SpecialStreamHandling);
    }
}
