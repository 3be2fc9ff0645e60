/*
 * Shows the RTP packets of the selected call nodes in a virtual list, with a hex dump of the
 * selected packet below it and buttons that jump between packets with loss, delay, comfort noise,
 * telephone events or the marker bit. SetDataList starts a LoadThread that merges the packets on a
 * worker thread and collects index lists and counters. The thread hands its results to
 * OnLoadFinished, which marshals them to the UI thread with BeginInvoke. OnInvokeActiveMode then
 * stores the session in the list's Tag and switches to Active. Rows and hex lines are built on
 * demand in the RetrieveVirtualItem handlers, and secure packets are decrypted through the native
 * wrapper with key material looked up per stream and time in RtpSecureSetups. Scroll and selection
 * requests that arrive while loading are parked in fields and replayed once the load finishes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text;
using System.ComponentModel;

namespace ralroRel
{
  public partial class RtpDetails : UserControl
  {
    /// <summary>
    /// Guards m_ActiveThread and m_ThreadFinishedArgs, which the load thread's completion callback
    /// touches from the worker thread, and the parked top and selected indices, whose handling
    /// depends on whether a load is running.
    /// </summary>
    private object m_LockObject = new object();

    /// <summary>
    /// Must be set before any row is drawn: the row builder calls GetTime on it unconditionally,
    /// and GetTimeStamp when a resource manager is present.
    /// </summary>
    private Streams m_StreamManager = null;
    /// <summary>
    /// Optional; while it is null the CPU Load column stays blank.
    /// </summary>
    private IResourceManager m_ResourceManager = null;

    /// <summary>
    /// The load in progress, or null when none runs; OnLoadFinished accepts only results whose
    /// sender is this instance, so a replaced or cancelled load is ignored.
    /// </summary>
    private LoadThread m_ActiveThread = null;
    /// <summary>
    /// Numbers each LoadThread's name; it starts at 1 and rises by one with every SetDataList call.
    /// </summary>
    private uint m_ThreadNameIndex = 1;

    /// <summary>
    /// Time column width captured in the constructor, before OnLoad may scale the columns, so
    /// UpdateTimeFormat multiplies it by m_ManualScalingFactor itself.
    /// </summary>
    private int m_TimeColumnDefaultWidth = 0;
    /// <summary>
    /// Width multipliers applied to m_TimeColumnDefaultWidth for the longer time formats; with the
    /// designer width of 90 and no scaling they give 117, 162 and 189 pixels.
    /// </summary>
    private const double m_TimeUsColumnFactor = 1.3;
    private const double m_DateTimeColumnFactor = 1.8;
    private const double m_DateTimeUsColumnFactor = 2.1;

    /// <summary>
    /// Created in OnLoad, so it is null before the control is loaded; SetControlState checks for
    /// that and runs it only in Loading mode.
    /// </summary>
    private System.Windows.Forms.Timer m_LoadTimer = null;
    /// <summary>
    /// Current frame of the loading animation, cycled by OnLoadTimer.
    /// </summary>
    private int m_LoadImageIndex = 0;

    /// <summary>
    /// Minimum width reserved for the vertical scroll bar when the last columns are sized; the
    /// constructor raises the working value to the system width when that is larger.
    /// </summary>
    private const int SCROLLBAR_WIDTH = 18;
    /// <summary>
    /// When false and a selected packet has no buffer, the hex pane shows a message instead of
    /// staying empty.
    /// </summary>
    private bool m_ContainsPayloadData = true;
    /// <summary>
    /// Either 32 or 16, switched from the hex pane's context menu; both the line count and each
    /// line's offset are derived from it.
    /// </summary>
    private int m_HexDataBytesPerLine = 32;
    /// <summary>
    /// Stays 1.0 unless OnLoad finds exactly 120 DPI, when it becomes 1.25.
    /// </summary>
    private double m_ManualScalingFactor = 1.0;

    private int m_ScrollBarWidth = SCROLLBAR_WIDTH;

    /// <summary>
    /// Last state passed to SetControlState; SelectRtpPacket defers its work unless this is Active.
    /// </summary>
    private DisplayMode m_Mode = DisplayMode.Empty;

    /// <summary>
    /// Rebuilt on every right-click; only the latest menu is kept here.
    /// </summary>
    private ContextMenuStrip m_ContextMenu = null;
    /// <summary>
    /// Row indices into the merged session, in ascending order because LoadThread adds them while
    /// walking the packets in order; null until the first load completes.
    /// </summary>
    private List<int> m_PacketLossIndices = null;
    private List<int> m_PacketDelayedIndices = null;
    private List<int> m_PacketComfortNoiseIndices = null;
    private List<int> m_PacketTelephoneEventIndices = null;
    private List<int> m_PacketMarkerIndices = null;
    /// <summary>
    /// Per-stream cache of key material used to decrypt secure packets for the telephone-event
    /// column, the hex pane and saving.
    /// </summary>
    private RtpSecureSetups m_RtpSecureSetups = new RtpSecureSetups();
    /// <summary>
    /// Packet under the cursor when the row context menu opened; cleared after any menu click.
    /// </summary>
    private IRtpPacket m_SelectedPacket = null;

    /// <summary>
    /// Selection request received while not Active; OnInvokeActiveMode replays it, and it takes
    /// precedence over the parked indices below.
    /// </summary>
    private ShowRtpEventArgs m_ShowRtpOnLoadFinished = null;
    /// <summary>
    /// -1 means no scroll position is parked.
    /// </summary>
    private int m_TopItemIndexOnLoadFinished = -1;
    private int m_SelectedItemIndexOnLoadFinished = -1;
    /// <summary>
    /// A finished load result that arrived before the control had a window handle; OnLoad applies
    /// it.
    /// </summary>
    private LoadFinishedEventArgs m_ThreadFinishedArgs = null;

    /// <summary>
    /// Starts with an empty virtual list and records the unscaled time column width before OnLoad
    /// may scale the columns.
    /// </summary>
    public RtpDetails()
    {
      InitializeComponent();

      RtpSessionListView.VirtualListSize = 0;
      m_TimeColumnDefaultWidth = RtpSessionColumnTime.Width;

      if (SystemInformation.VerticalScrollBarWidth > m_ScrollBarWidth)
      {
        m_ScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
      }
    }

    public Streams StreamManager
    {
      get
      {
        return m_StreamManager;
      }
      set
      {
        m_StreamManager = value;
      }
    }

    public IResourceManager ResourceManager
    {
      get
      {
        return m_ResourceManager;
      }
      set
      {
        m_ResourceManager = value;
      }
    }

    public bool ContainsPayloadData
    {
      get
      {
        return m_ContainsPayloadData;
      }
      set
      {
        m_ContainsPayloadData = value;
      }
    }

    /// <summary>
    /// Reads -1 when the list has no top item. A write during a load is parked and applied after
    /// it; otherwise -1 and values past the item count are ignored.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int TopItemIndex
    {
      get
      {
        if (RtpSessionListView.TopItem == null)
        {
          return -1;
        }
        else
        {
          return RtpSessionListView.TopItem.Index;
        }
      }
      set
      {
        lock (m_LockObject)
        {
          // With no load running the list already holds its final rows, so the index can be
          // applied at once.
          if (m_ActiveThread == null)
          {
            if (value != -1 && value < RtpSessionListView.Items.Count)
            {
              RtpSessionListView.TopItem = RtpSessionListView.Items[value];
            }
          }
          else
          {
            m_TopItemIndexOnLoadFinished = value;
          }
        }
      }
    }

    /// <summary>
    /// Same parking rule as TopItemIndex; the getter reports the first selected index, which is the
    /// only one because MultiSelect is off.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int SelectedItemIndex
    {
      get
      {
        if (RtpSessionListView.SelectedIndices == null || RtpSessionListView.SelectedIndices.Count == 0)
        {
          return -1;
        }
        else
        {
          return RtpSessionListView.SelectedIndices[0];
        }
      }
      set
      {
        lock (m_LockObject)
        {
          if (m_ActiveThread == null)
          {
            if (value != -1 && value < RtpSessionListView.Items.Count)
            {
              RtpSessionListView.SelectedIndices.Clear();
              RtpSessionListView.SelectedIndices.Add(value);
            }
          }
          else
          {
            m_SelectedItemIndexOnLoadFinished = value;
          }
        }
      }
    }

    /// <summary>
    /// Unlike SelectedItemIndex, the setter wraps the index in ShowRtpEventArgs and goes through
    /// SelectRtpPacket, so it is deferred while the control is not Active.
    /// </summary>
    public int SelectedPacketIndex
    {
      get
      {
        if (RtpSessionListView.SelectedIndices.Count == 0)
        {
          return -1;
        }
        else
        {
          return RtpSessionListView.SelectedIndices[0];
        }
      }
      set
      {
        SelectRtpPacket(new ShowRtpEventArgs(value));
      }
    }

    /// <summary>
    /// Raised from the row context menu with the clicked packet's stream and stream item; the menu
    /// offers these entries only while a handler is attached.
    /// </summary>
    [Category("Action")]
    [Description("Occurs when the stream for an RTP packet should be shown")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public event ShowStreamEventHandler ContextMenuShowStream = null;

    /// <summary>
    /// Raised with the clicked packet's stream item timestamp; its menu entries also appear only
    /// while a handler is attached.
    /// </summary>
    [Category("Action")]
    [Description("Occurs when the stream for an RTP packet should be shown")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public event ShowSignalingEventHandler ContextMenuShowSignaling = null;

    /// <summary>
    /// Hides the splitter, the message and the loading animation.
    /// </summary>
    public void SetEmpty()
    {
      SetControlState(DisplayMode.Empty);
    }

    /// <summary>
    /// Shows the message across the whole control and hides the splitter.
    /// </summary>
    public void SetNoDataMessage(string Message)
    {
      NoRtpDataLabel.Text = Message;
      SetControlState(DisplayMode.NoData);
    }

    /// <summary>
    /// Empties both lists and the counters and cancels any load. A Loading display switches to
    /// Active so the empty lists show instead of the animation; a NoData message is blanked but the
    /// mode stays NoData.
    /// </summary>
    public void ClearDataList()
    {
      lock (m_LockObject)
      {
        RtpSessionListView.VirtualListSize = 0;
        RtpSessionListView.Invalidate();
        ListViewHexDisplay.VirtualListSize = 0;

        LabelPacketCountIncomingValue.Text = "";
        LabelPacketCountOutgoingValue.Text = "";

        // Cancel only clears the thread's handler and sets its flag; the worker may keep running
        // until it notices the flag.
        if (m_ActiveThread != null)
        {
          m_ActiveThread.Cancel();
          m_ActiveThread = null;
        }

        if (m_Mode == DisplayMode.Loading)
        {
          SetControlState(DisplayMode.Active);
        }
        else if (m_Mode == DisplayMode.NoData)
        {
          NoRtpDataLabel.Text = "";
        }
      }
    }

    /// <summary>
    /// Replaces the shown data: shows the loading animation, empties the lists, cancels a running
    /// load and starts a new LoadThread, whose constructor starts the worker at once. All of this
    /// runs under the lock, so OnLoadFinished can't see a half-replaced m_ActiveThread.
    /// </summary>
    public void SetDataList(List<SessionManager.INodeTag> NodesList, List<ISipMessage> SipMessages)
    {
      lock (m_LockObject)
      {
        SetControlState(DisplayMode.Loading);

        RtpSessionListView.VirtualListSize = 0;
        RtpSessionListView.Invalidate();
        ListViewHexDisplay.VirtualListSize = 0;

        LabelPacketCountIncomingValue.Text = "";
        LabelPacketCountOutgoingValue.Text = "";

        if (m_ActiveThread != null)
        {
          m_ActiveThread.Cancel();
          m_ActiveThread = null;
        }

        // The post-increment gives each thread a distinct name: LoadThread1, LoadThread2 and so
        // on.
        m_ActiveThread = new LoadThread(NodesList, SipMessages, new LoadFinshedEvent(OnLoadFinished), m_ThreadNameIndex++);
      }
    }

    /// <summary>
    /// Rows are rebuilt on demand, so a redraw is enough for the Time column to pick up a changed
    /// time format or reference.
    /// </summary>
    public void InvalidateTime()
    {
      RtpSessionListView.Invalidate();
    }

    /// <summary>
    /// Sets the Time column header and width for the chosen format. The microsecond and date
    /// formats widen the column; the others reset it to the scaled default. Example at 1.25 scaling
    /// with the default width 90: DateTime gives (int)(90 * 1.8 * 1.25) = 202.
    /// </summary>
    public void UpdateTimeFormat(TimeTypeOption Type)
    {
      int oldWidth = RtpSessionColumnTime.Width;

      switch (Type)
      {
        case TimeTypeOption.Time:
          RtpSessionColumnTime.Text = Properties.Resources.ColumnHeaderTime;
          RtpSessionColumnTime.Width = (int)((double)m_TimeColumnDefaultWidth * m_ManualScalingFactor);
          break;
        case TimeTypeOption.DateTime:
          RtpSessionColumnTime.Text = Properties.Resources.ColumnHeaderDateTime;
          RtpSessionColumnTime.Width = (int)((double)m_TimeColumnDefaultWidth * m_DateTimeColumnFactor * m_ManualScalingFactor);
          break;
        case TimeTypeOption.TimeUs:
          RtpSessionColumnTime.Text = Properties.Resources.ColumnHeaderTime;
          RtpSessionColumnTime.Width = (int)((double)m_TimeColumnDefaultWidth * m_TimeUsColumnFactor * m_ManualScalingFactor);
          break;
        case TimeTypeOption.DateTimeUs:
          RtpSessionColumnTime.Text = Properties.Resources.ColumnHeaderDateTime;
          RtpSessionColumnTime.Width = (int)((double)m_TimeColumnDefaultWidth * m_DateTimeUsColumnFactor * m_ManualScalingFactor);
          break;
        case TimeTypeOption.TimeStamp:
          RtpSessionColumnTime.Text = Properties.Resources.ColumnHeaderTimestamp;
          RtpSessionColumnTime.Width = (int)((double)m_TimeColumnDefaultWidth * m_ManualScalingFactor);
          break;
        case TimeTypeOption.DiffBegin:
          RtpSessionColumnTime.Text = Properties.Resources.ColumnHeaderDifferenceStart;
          RtpSessionColumnTime.Width = (int)((double)m_TimeColumnDefaultWidth * m_ManualScalingFactor);
          break;
        case TimeTypeOption.DiffPrevious:
          RtpSessionColumnTime.Text = Properties.Resources.ColumnHeaderDifferencePrevious;
          RtpSessionColumnTime.Width = (int)((double)m_TimeColumnDefaultWidth * m_ManualScalingFactor);
          break;
        case TimeTypeOption.DiffRefPoint:
          RtpSessionColumnTime.Text = Properties.Resources.ColumneHeaderDifferenceRefPoint;
          RtpSessionColumnTime.Width = (int)((double)m_TimeColumnDefaultWidth * m_ManualScalingFactor);
          break;
      }

      // A width change shifts the columns to its right, so OnResize recomputes the fill column;
      // otherwise only the text needs redrawing.
      if (oldWidth != RtpSessionColumnTime.Width)
      {
        OnResize(this, EventArgs.Empty);
      }
      else
      {
        InvalidateTime();
      }
    }

    /// <summary>
    /// While loading, empty or showing a message, the request is parked; only the latest one is
    /// kept, and OnInvokeActiveMode replays it.
    /// </summary>
    public void SelectRtpPacket(ShowRtpEventArgs e)
    {
      if (m_Mode != DisplayMode.Active)
      {
        m_ShowRtpOnLoadFinished = e;
      }
      else
      {
        SelectPacket(e);
      }
    }

    /// <summary>
    /// Runs once the handle exists. It applies manual scaling at 120 DPI, sets up the animation
    /// timer and shows any load result that finished before the handle existed. It also sizes the
    /// splitter so the hex pane gets 120 pixels, or 150 when scaled.
    /// </summary>
    private void OnLoad(object sender, EventArgs e)
    {
      int defaultDetailsHeight = 120;

      // Calculate scaling factor because automatic scaling does not seem to work
      const float defaultScreenResolution = 96.0f;
      float currentFontScreenResolution = 120.0f;

      Graphics gfx = this.CreateGraphics();

      // Scaling is applied only when the DPI is exactly 120; any other value leaves the factor at
      // 1.0. At 120 the factor is 120 / 96 = 1.25.
      if (gfx.DpiX == currentFontScreenResolution)
      {
        m_ManualScalingFactor = (double)gfx.DpiX / defaultScreenResolution;

        SuspendLayout();
        RtpSessionListView.SuspendLayout();

        // ScaleManual recurses, so controls inside the splitter panels and the packet counter
        // group are scaled too.
        foreach (Control ctrl in Controls)
        {
          ScaleManual(ctrl, m_ManualScalingFactor);
        }

        // The row count is saved and restored around the column resize, so the list holds no rows
        // while the widths change.
        int itemCount = RtpSessionListView.VirtualListSize;
        RtpSessionListView.VirtualListSize = 0;

        foreach (ColumnHeader ch in RtpSessionListView.Columns)
        {
          ch.Width = (int)((double)ch.Width * m_ManualScalingFactor);
        }

        RtpSessionListView.VirtualListSize = itemCount;
        RtpSessionListView.ResumeLayout();
        ResumeLayout(false);

        // Example: 120 * 1.25 = 150 pixels reserved for the hex pane below the splitter.
        defaultDetailsHeight = (int)((double)defaultDetailsHeight * m_ManualScalingFactor);
      }

      NoRtpDataLabel.Location = new Point(0, 0);

      LoadingDataPictureBox.Image = Properties.Resources.Loading48x48_1.ToBitmap();

      // Ticks every 400 ms; it starts disabled, and later SetControlState calls that enter Loading
      // enable it.
      m_LoadTimer = new System.Windows.Forms.Timer();
      m_LoadTimer.Interval = 400;
      m_LoadTimer.Tick += new EventHandler(OnLoadTimer);
      m_LoadTimer.Enabled = false;
      m_LoadImageIndex = 0;

      // A load that finished before the handle existed could not use BeginInvoke, so its result
      // was parked in m_ThreadFinishedArgs and is shown here.
      lock (m_LockObject)
      {
        if (m_ThreadFinishedArgs != null)
        {
          OnInvokeActiveMode(m_ThreadFinishedArgs);
          m_ThreadFinishedArgs = null;
        }
      }

      HorizontalSplitter.Size = Size;
      // Example, unscaled: a height of 600 puts the splitter at 480; a height of 100 is not above
      // 120, so the control is split in half at 50.
      HorizontalSplitter.SplitterDistance = (Height > defaultDetailsHeight ? Height - defaultDetailsHeight : Height / 2);

      // OnResize then fits the lists and columns to the new sizes.
      OnResize(sender, e);
    }

    /// <summary>
    /// Scales the position and size of the control, and recursively of every child, by Factor,
    /// truncating to whole pixels. For example, at 1.25 a 32x32 control at (970, 3) moves to (1212,
    /// 3) and becomes 40x40.
    /// </summary>
    private void ScaleManual(Control Ctrl, double Factor)
    {
      Ctrl.Location = new Point((int)((double)Ctrl.Location.X * Factor), (int)((double)Ctrl.Location.Y * Factor));
      Ctrl.Size = new Size((int)((double)Ctrl.Width * Factor), (int)((double)Ctrl.Height * Factor));

      foreach (Control subCtrl in Ctrl.Controls)
      {
        ScaleManual(subCtrl, Factor);
      }
    }

    /// <summary>
    /// Advances the loading animation one frame per tick and wraps the index back to 0 after 9;
    /// indices 0 to 8 select frames 1 to 9.
    /// </summary>
    private void OnLoadTimer(object sender, EventArgs e)
    {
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
    /// Fits the splitter to the control and stretches the packet list down to the bottom of its
    /// panel. It gives the spare width to the fill column, sizes the hex pane and re-centres the
    /// no-data label and the loading animation. UpdateTimeFormat and OnLoad also call it.
    /// </summary>
    private void OnResize(object sender, EventArgs e)
    {
      HorizontalSplitter.Size = Size;
      // The list starts below the button bar at its Location.Y, so its height is the panel's
      // client height minus that offset and the panel margins.
      RtpSessionListView.Size = new Size(HorizontalSplitter.Width, HorizontalSplitter.Panel1.ClientSize.Height - HorizontalSplitter.Panel1.Margin.Vertical - RtpSessionListView.Location.Y);
      GroupUpperSeparatorLine.Size = new Size(HorizontalSplitter.Width, GroupUpperSeparatorLine.Height);

      // To prevent horizontal scrolling, the last column always fills the remaining space
      int columnsWidth = RtpSessionColumnImage.Width + RtpSessionColumnDirection.Width + RtpSessionColumnTime.Width + RtpSessionColumnPacketDiff.Width +
        RtpSessionColumnSourceAddress.Width + RtpSessionColumnDestinationAddress.Width + RtpSessionColumnTransport.Width + RtpSessionColumnSSRC.Width +
        RtpSessionColumnSequence.Width + RtpSessionColumnTimestamp.Width + RtpSessionColumnPayload.Width + RtpSessionColumnLength.Width +
              RtpSessionColumnCpuLoad.Width + RtpSessionColumnMarker.Width + RtpSessionColumnTelephoneEvent.Width + m_ScrollBarWidth;
      // Example: a 1500-pixel list with 1400 pixels of summed columns and scroll bar gives the
      // fill column 100; a narrower list gives it 0.
      RtpSessionColumnFill.Width = (RtpSessionListView.Width > columnsWidth ? RtpSessionListView.Width - columnsWidth : 0);

      GroupTextSeparatorLine.Size = new Size(HorizontalSplitter.Width, GroupTextSeparatorLine.Height);

      int rightColumnSize = ListViewHexDisplayHeaderDataAscii.Width;
      ListViewHexDisplay.Size = new Size(HorizontalSplitter.Width, HorizontalSplitter.Panel2.ClientSize.Height - ListViewHexDisplay.Location.Y);

      // The hex column takes whatever width is left after the offset column, the ASCII column, the
      // margins and the scroll bar, and like the fill column above no less than 0: Mono sizes a
      // column of negative width from its items, which this virtual list can't hand out. The ASCII
      // column keeps its width.
      int hexColumnWidth = ListViewHexDisplay.Width - ListViewHexDisplay.Margin.Horizontal -
        ListViewHexDisplayHeaderOffset.Width - rightColumnSize - m_ScrollBarWidth;
      ListViewHexDisplayHeaderDataHex.Width = (hexColumnWidth > 0 ? hexColumnWidth : 0);
      ListViewHexDisplayHeaderDataAscii.Width = rightColumnSize;

      // Center label and picture box
      NoRtpDataLabel.Size = Size;
      // Example: a 658x243 control puts the 48x48 picture at (305, 97) and the label 5 pixels
      // below it.
      LoadingDataPictureBox.Location = new Point((Width - LoadingDataPictureBox.Width) / 2, (Height - LoadingDataPictureBox.Height) / 2);
      LoadingDataLabel.Location = new Point((Width - LoadingDataLabel.Width) / 2, LoadingDataPictureBox.Location.Y + LoadingDataPictureBox.Height + 5);
    }

    /// <summary>
    /// Only the heights change when the splitter moves; the widths stay as OnResize left them.
    /// </summary>
    private void OnHorizontalSplitterMoved(object sender, SplitterEventArgs e)
    {
      RtpSessionListView.Size = new Size(RtpSessionListView.Width, HorizontalSplitter.Panel1.ClientSize.Height - HorizontalSplitter.Panel1.Margin.Vertical - RtpSessionListView.Location.Y);
      ListViewHexDisplay.Size = new Size(ListViewHexDisplay.Width, HorizontalSplitter.Panel2.ClientSize.Height - ListViewHexDisplay.Location.Y);
    }

    /// <summary>
    /// Builds row e.ItemIndex on demand from the IRtpSession stored in the list's Tag. Sub-items
    /// are added in the designer's column order, so any change to the columns must be made here in
    /// the same order. With no session, or no packet at that index, each column after the first
    /// shows the not-available text.
    /// </summary>
    private void OnRtpSessionRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      ListViewItem item = new ListViewItem();
      IRtpSession session = (IRtpSession)RtpSessionListView.Tag;

      if (session != null)
      {
        IRtpPacket packet = session.GetPacket(e.ItemIndex);
        // The previous packet's timestamp lets GetTime show the difference to the row above; row 0
        // passes 0.
        IRtpPacket previousPacket = (e.ItemIndex != 0 ? session.GetPacket(e.ItemIndex - 1) : null);

        if (packet != null)
        {
          item.Tag = packet;

          if (packet.Secure)
          {
            // Image indices 0 to 3 hold the plain arrows and 4 to 7 their secure variants. Member
            // 0 takes a Left image and other members take a Right one, with the Incoming flag
            // choosing between the two.
            item.ImageIndex = (packet.MemberId == 0 ? (packet.Incoming ? 5 : 4) : (packet.Incoming ? 6 : 7));
          }
          else
          {
            item.ImageIndex = (packet.MemberId == 0 ? (packet.Incoming ? 1 : 0) : (packet.Incoming ? 2 : 3));
          }

          item.Text = "";

          // The CPU load is looked up at the packet's time as converted by the stream manager; -1
          // means there is no resource manager and leaves the column blank.
          int cpuLoad = (m_ResourceManager != null ? m_ResourceManager.GetLoad(m_StreamManager.GetTimeStamp(packet.Timestamp)) : -1);

          item.BackColor = CustomControls.Colors.BackColorRtpStream(packet.MemberId, packet.Incoming);

          // Lost or delayed packets are drawn in bold red; out-of-time packets are drawn in gray
          // unless they are already red.
          if (packet.PacketLoss || packet.Delayed)
          {
            item.ForeColor = Color.Red;
            item.Font = new Font(item.Font, FontStyle.Bold);
          }
          else if (packet.OutOfTime)
          {
            item.ForeColor = Color.Gray;
          }

          item.SubItems.Add(packet.Incoming ? Properties.Resources.RtpDirectionReceive : Properties.Resources.RtpDirectionSend);
          item.SubItems.Add(m_StreamManager.GetTime(packet.Timestamp, (previousPacket != null ? previousPacket.Timestamp : 0)));
          item.SubItems.Add(packet.DiffPrevPacket.ToString());
          item.SubItems.Add(RtpSession.FormatAddress(packet.SourceAddress, packet.SourcePort, Properties.Resources.RtpNotAvailable));
          item.SubItems.Add(RtpSession.FormatAddress(packet.DestinationAddress, packet.DestinationPort, Properties.Resources.RtpNotAvailable));

          switch (packet.Transport)
          {
            case RtpTransport.Udp:
              item.SubItems.Add(Properties.Resources.RtpTransportUdp);
              break;
            case RtpTransport.Tcp:
              item.SubItems.Add(Properties.Resources.RtpTransportTcp);
              break;
            case RtpTransport.TurnUdp:
              item.SubItems.Add(Properties.Resources.RtpTransportTurnUdp);
              break;
            case RtpTransport.TurnTcp:
              item.SubItems.Add(Properties.Resources.RtpTransportTurnTcp);
              break;
          }

          // T.38 UDPTL packets have no SSRC or RTP timestamp, so those cells stay blank; the SSRC
          // is shown as 8 hex digits, for example 0x1A2B3C4D as 1A2B3C4D.
          item.SubItems.Add(!packet.IsT38Udptl ? packet.SSRC.ToString("X8") : "");
          item.SubItems.Add(packet.Sequence.ToString());
          item.SubItems.Add(!packet.IsT38Udptl ? ((uint)packet.PacketTimestamp).ToString() : "");
          item.SubItems.Add(session.FormatPayloadType(packet));
          item.SubItems.Add(packet.Payload.ToString());
          item.SubItems.Add(packet.Length.ToString());
          item.SubItems.Add(cpuLoad >= 0 ? cpuLoad.ToString() : "");
          item.SubItems.Add(packet.Marker > 0 ? "X" : "");

          // Telephone-event details are decoded once and cached on the packet, so decryption runs
          // only while the details are still empty. The 16-byte minimum covers the 12-byte fixed
          // RTP header plus the 4-byte event block.
          if (session.FormatPayloadType(packet).StartsWith("telephone-event") && string.IsNullOrEmpty(packet.TelephoneEventDetails) &&
            packet.StreamItem.Buffer != null && packet.StreamItem.Buffer.Length >= 16)
          {
            byte[] eventData = new byte[4];

            if (packet.Secure)
            {
              string rtpSetup = null;
              string rtpSecSetup = null;
              int rolloverCounter = 0;
              // The output buffer is twice the input length.
              byte[] decryptedData = new byte[packet.StreamItem.Buffer.Length * 2];
              int decryptedLength;

              // Looks up the key material in effect at the packet's time for its stream; that
              // stream's setup lists are loaded and cached on first use.
              m_RtpSecureSetups.Get(packet.Stream, packet.Timestamp, out rtpSetup, out rtpSecSetup, out rolloverCounter);

              // A result of 0 means success; on failure the details stay empty, so the decode is
              // tried again the next time the row is built.
              if (NativeCode.Wrapper.DecryptRtp(packet.Incoming ? 1 : 0, packet.StreamItem.Buffer, packet.StreamItem.Buffer.Length, rolloverCounter,
                rtpSetup, rtpSecSetup, decryptedData, decryptedData.Length, out decryptedLength) == 0)
              {
                // Bytes 12 to 15 follow the fixed RTP header and hold the event block.
                Array.Copy(decryptedData, 12, eventData, 0, 4);
                packet.TelephoneEventDetails = DecodeTelephoneEvent(eventData, session.PayloadFrameRate(packet));
              }
            }
            else
            {
              Array.Copy(packet.StreamItem.Buffer, 12, eventData, 0, 4);
              packet.TelephoneEventDetails = DecodeTelephoneEvent(eventData, session.PayloadFrameRate(packet));
            }
          }

          item.SubItems.Add(packet.TelephoneEventDetails);
          // Empty cell for the fill column.
          item.SubItems.Add("");

          e.Item = item;
          return;
        }
      }

      // Fallback row: each column after the first gets the not-available text.
      for (int i = 1; i < RtpSessionListView.Columns.Count; i++)
      {
        item.SubItems.Add(Properties.Resources.RtpNotAvailable);
      }

      e.Item = item;
    }

    /// <summary>
    /// Refills the hex pane for the single selected packet. The pane's Tag holds either the bytes
    /// to dump or a message string shown as one row, and OnListViewHexDisplayRetrieveVirtualItem
    /// tells them apart by type. The pane is emptied first, so a packet without a buffer leaves it
    /// blank unless the trace carries no payload data.
    /// </summary>
    private void OnRtpSessionListViewSelectedIndexChanged(object sender, EventArgs e)
    {
      ListViewHexDisplay.VirtualListSize = 0;

      if (RtpSessionListView.SelectedIndices.Count == 1)
      {
        IRtpPacket packet = RtpSessionListView.Items[RtpSessionListView.SelectedIndices[0]].Tag as IRtpPacket;

        if (packet != null)
        {
          Streams.IStreamItem streamItem = packet.StreamItem;

          if (streamItem != null && streamItem.IsMessage)
          {
            if (streamItem.Buffer != null)
            {
              byte[] data = null;
              string errorText = null;

              if (!packet.Secure)
              {
                data = streamItem.Buffer;
              }
              else
              {
                string rtpSetup = null;
                string rtpSecSetup = null;
                int rolloverCounter = 0;
                byte[] decryptedData = new byte[streamItem.Buffer.Length * 2];
                int decryptedLength;

                m_RtpSecureSetups.Get(packet.Stream, streamItem.Timestamp, out rtpSetup, out rtpSecSetup, out rolloverCounter);

                if (NativeCode.Wrapper.DecryptRtp(packet.Incoming ? 1 : 0, streamItem.Buffer, streamItem.Buffer.Length, rolloverCounter,
                  rtpSetup, rtpSecSetup, decryptedData, decryptedData.Length, out decryptedLength) != 0)
                {
                  errorText = "Failed to decode payload data";
                }
                else
                {
                  // Only the decrypted length is copied, which drops the unused tail of the
                  // double-size buffer.
                  data = new byte[decryptedLength];
                  Buffer.BlockCopy(decryptedData, 0, data, 0, decryptedLength);
                }
              }

              if (data != null)
              {
                ListViewHexDisplay.Tag = data;

                // Rounds up to whole lines: 172 bytes at 32 per line give 5 full lines plus 12
                // bytes, so 6 lines.
                int lineCount = data.Length / m_HexDataBytesPerLine;
                if (data.Length % m_HexDataBytesPerLine != 0)
                {
                  lineCount++;
                }

                ListViewHexDisplay.VirtualListSize = lineCount;
                ListViewHexDisplay.Invalidate();
              }
              else
              {
                ListViewHexDisplay.Tag = errorText;
                ListViewHexDisplay.VirtualListSize = 1;
              }
            }
            else if (!m_ContainsPayloadData)
            {
              ListViewHexDisplay.Tag = "Trace does not contain payload data";
              ListViewHexDisplay.VirtualListSize = 1;
            }
          }
        }

        // The button states depend on the selected row, so they are refreshed on every single
        // selection.
        UpdateNavigationButtons();
      }
    }

    /// <summary>
    /// Builds the row context menu on a right-click over a packet row. Show-stream and
    /// show-signaling entries appear only while handlers are attached. Previous and next entries
    /// for loss and delay are judged against the selected row if it is visible, otherwise the top
    /// row, and entries with no target get their gray variants.
    /// </summary>
    private void OnMouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        ListViewHitTestInfo hitInfo = RtpSessionListView.HitTest(e.X, e.Y);

        if (hitInfo != null && hitInfo.Item != null && hitInfo.Item.Tag != null && hitInfo.Item.Tag is IRtpPacket)
        {
          CustomControls.ContextMenuItems menuItems = CustomControls.ContextMenuItems.None;

          if (ContextMenuShowStream != null)
          {
            menuItems |= CustomControls.ContextMenuItems.ShowStream | CustomControls.ContextMenuItems.ShowStreamNewTab;
          }

          if (ContextMenuShowSignaling != null)
          {
            menuItems |= CustomControls.ContextMenuItems.ShowSignaling | CustomControls.ContextMenuItems.ShowSignalingNewTab;
          }

          m_SelectedPacket = (IRtpPacket)hitInfo.Item.Tag;

          int referenceIndex = (RtpSessionListView.TopItem != null ? RtpSessionListView.TopItem.Index : -1);

          if (RtpSessionListView.SelectedIndices.Count != 0)
          {
            Rectangle selectedBounds = RtpSessionListView.Items[RtpSessionListView.SelectedIndices[0]].Bounds;

            if (selectedBounds.IntersectsWith(RtpSessionListView.ClientRectangle))
            {
              referenceIndex = RtpSessionListView.SelectedIndices[0];
            }
          }

          // With no top item and no visible selection, referenceIndex stays -1 and no loss or
          // delay entry is enabled.
          if (m_PacketLossIndices != null && m_PacketLossIndices.Count != 0)
          {
            foreach (int index in m_PacketLossIndices)
            {
              if (referenceIndex != -1)
              {
                if (index < referenceIndex)
                {
                  menuItems |= CustomControls.ContextMenuItems.PreviousPacketLoss;
                }

                if (index > referenceIndex)
                {
                  menuItems |= CustomControls.ContextMenuItems.NextPacketLoss;
                }
              }
            }
          }

          if (m_PacketDelayedIndices != null && m_PacketDelayedIndices.Count != 0)
          {
            foreach (int index in m_PacketDelayedIndices)
            {
              if (referenceIndex != -1)
              {
                if (index < referenceIndex)
                {
                  menuItems |= CustomControls.ContextMenuItems.PreviousPacketDelay;
                }

                if (index > referenceIndex)
                {
                  menuItems |= CustomControls.ContextMenuItems.NextPacketDelay;
                }
              }
            }
          }

          // Each of the four jump entries is offered in either its active or its gray form, never
          // both.
          if ((menuItems & CustomControls.ContextMenuItems.PreviousPacketDelay) == 0)
          {
            menuItems |= CustomControls.ContextMenuItems.PreviousPacketDelayGray;
          }

          if ((menuItems & CustomControls.ContextMenuItems.NextPacketDelay) == 0)
          {
            menuItems |= CustomControls.ContextMenuItems.NextPacketDelayGray;
          }

          if ((menuItems & CustomControls.ContextMenuItems.PreviousPacketLoss) == 0)
          {
            menuItems |= CustomControls.ContextMenuItems.PreviousPacketLossGray;
          }

          if ((menuItems & CustomControls.ContextMenuItems.NextPacketLoss) == 0)
          {
            menuItems |= CustomControls.ContextMenuItems.NextPacketLossGray;
          }

          // A new menu is created on every right-click, and its click handler is attached before
          // the menu is shown.
          m_ContextMenu = MainForm.CreateCommonContextMenu(menuItems);
          m_ContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnRtpSessionListViewMenuItemClicked);
          m_ContextMenu.Show(this, e.Location);
        }
      }
    }

    /// <summary>
    /// Dispatches on the item's ContextMenuTags value. The show entries use m_SelectedPacket,
    /// captured at the right-click, and the NewTab variants pass true.
    /// </summary>
    private void OnRtpSessionListViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      if (e.ClickedItem != null && e.ClickedItem.Tag != null && e.ClickedItem.Tag is CustomControls.ContextMenuTags)
      {
        if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowStream) || e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowStreamNewTab))
        {
          if (ContextMenuShowStream != null)
          {
            ContextMenuShowStream(this, new ShowStreamEventArgs(m_SelectedPacket.Stream, m_SelectedPacket.StreamItem,
              e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowStreamNewTab)));
          }
        }
        else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowSignaling) || e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowSignalingNewTab))
        {
          if (ContextMenuShowSignaling != null)
          {
            ContextMenuShowSignaling(this, new ShowSignalingEventArgs(m_SelectedPacket.StreamItem.Timestamp,
              e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowSignalingNewTab)));
          }
        }
        else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.PreviousPacketLoss))
        {
          MoveTo(m_PacketLossIndices, true, false, false);
        }
        else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.NextPacketLoss))
        {
          MoveTo(m_PacketLossIndices, false, false, false);
        }
        else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.PreviousPacketDelay))
        {
          MoveTo(m_PacketDelayedIndices, true, false, false);
        }
        else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.NextPacketDelay))
        {
          MoveTo(m_PacketDelayedIndices, false, false, false);
        }
      }

      // Cleared after every click, including clicks that none of the branches above handle.
      m_SelectedPacket = null;
    }

    /// <summary>
    /// Each navigation button jumps to the nearest matching packet before or after the reference
    /// row, without messages; MoveTo does nothing when there is no such packet.
    /// </summary>
    private void OnButtonPreviousDelayClick(object sender, EventArgs e)
    {
      MoveTo(m_PacketDelayedIndices, true, false, false);
    }

    private void OnButtonNextDelayClick(object sender, EventArgs e)
    {
      MoveTo(m_PacketDelayedIndices, false, false, false);
    }

    private void OnButtonPreviousPacketLossClick(object sender, EventArgs e)
    {
      MoveTo(m_PacketLossIndices, true, false, false);
    }

    private void OnButtonNextPacketLossClick(object sender, EventArgs e)
    {
      MoveTo(m_PacketLossIndices, false, false, false);
    }

    private void OnButtonPreviousComfortNoiseClick(object sender, EventArgs e)
    {
      MoveTo(m_PacketComfortNoiseIndices, true, false, false);
    }

    private void OnButtonNextComfortNoiseClick(object sender, EventArgs e)
    {
      MoveTo(m_PacketComfortNoiseIndices, false, false, false);
    }

    private void OnButtonPreviousTelephoneEventClick(object sender, EventArgs e)
    {
      MoveTo(m_PacketTelephoneEventIndices, true, false, false);
    }

    private void OnButtonNextTelephoneEventClick(object sender, EventArgs e)
    {
      MoveTo(m_PacketTelephoneEventIndices, false, false, false);
    }

    private void OnButtonPreviousMarkerClick(object sender, EventArgs e)
    {
      MoveTo(m_PacketMarkerIndices, true, false, false);
    }

    private void OnButtonNextMarkerClick(object sender, EventArgs e)
    {
      MoveTo(m_PacketMarkerIndices, false, false, false);
    }

    /// <summary>
    /// Writes the payloads of all packets, without their 12-byte fixed RTP header, back to back
    /// into one raw file. Secure packets are decrypted first, and one that fails to decrypt is
    /// skipped. Packets with no buffer, or with no more than 12 bytes, add nothing.
    /// </summary>
    private void OnButtonSaveClick(object sender, EventArgs e)
    {
      SaveFileDialog dialog = new SaveFileDialog();
      int headerLength = 12;

      dialog.Filter = Properties.Resources.FileDescriptionRtpRaw + "|" + Properties.Resources.FileFilterExtensionRtpRaw;
      dialog.Title = Properties.Resources.FileSaveRtpRawTitle;

      // An empty file name is ignored; FileMode.Create overwrites an existing file.
      if (dialog.ShowDialog() == DialogResult.OK && !dialog.FileName.Equals(""))
      {
        IRtpSession session = RtpSessionListView.Tag as IRtpSession;

        if (session != null && session.PacketCount != 0)
        {
          using (BinaryWriter writer = new BinaryWriter(File.Open(dialog.FileName, FileMode.Create)))
          {
            foreach (IRtpPacket packet in session.GetPackets())
            {
              if (packet.StreamItem != null && packet.StreamItem.IsMessage && packet.StreamItem.Buffer != null && packet.StreamItem.Buffer.Length > headerLength)
              {
                if (!packet.Secure)
                {
                  writer.Write(packet.StreamItem.Buffer, headerLength, packet.StreamItem.Buffer.Length - headerLength);
                }
                else
                {
                  string rtpSetup = null;
                  string rtpSecSetup = null;
                  int rolloverCounter = 0;
                  byte[] decryptedData = new byte[packet.StreamItem.Buffer.Length * 2];
                  int decryptedLength;

                  m_RtpSecureSetups.Get(packet.Stream, packet.Timestamp, out rtpSetup, out rtpSecSetup, out rolloverCounter);

                  if (NativeCode.Wrapper.DecryptRtp(packet.Incoming ? 1 : 0, packet.StreamItem.Buffer, packet.StreamItem.Buffer.Length, rolloverCounter,
                    rtpSetup, rtpSecSetup, decryptedData, decryptedData.Length, out decryptedLength) == 0)
                  {
                    // Example: a 172-byte decrypted packet writes bytes 12 to 171, which is 160
                    // bytes.
                    writer.Write(decryptedData, headerLength, decryptedLength - headerLength);
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Builds hex line e.ItemIndex. The first cell is the decimal byte offset. The second holds the
    /// bytes as space-prefixed two-digit hex, with an extra space after every eighth byte. The
    /// third is the ASCII form, with bytes outside 32..127 shown as spaces.
    /// </summary>
    private void OnListViewHexDisplayRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      byte[] data = ListViewHexDisplay.Tag as byte[];

      if (data != null)
      {
        int offset = e.ItemIndex * m_HexDataBytesPerLine;
        int lineLength = (data.Length > offset + m_HexDataBytesPerLine ? m_HexDataBytesPerLine : data.Length - offset);
        StringBuilder hexText = new StringBuilder(lineLength * 4);
        StringBuilder asciiText = new StringBuilder(lineLength * 2);

        for (int i = 0; i < lineLength; i++)
        {
          byte value = data[i + offset];

          hexText.AppendFormat(" {0:X2}", value);
          if (((i + 1) & 7) == 0)
          {
            hexText.Append(" ");
          }

          if (value >= 32 && value <= 127)
          {
            asciiText.Append(Convert.ToChar(value));
          }
          else
          {
            asciiText.Append(" ");
          }
        }

        e.Item = new ListViewItem(offset.ToString());
        e.Item.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);

        ListViewItem.ListViewSubItem hexSubItem = new ListViewItem.ListViewSubItem(e.Item, hexText.ToString());
        hexSubItem.Font = e.Item.Font;
        e.Item.SubItems.Add(hexSubItem);

        ListViewItem.ListViewSubItem asciiSubItem = new ListViewItem.ListViewSubItem(e.Item, asciiText.ToString());
        asciiSubItem.Font = e.Item.Font;
        e.Item.SubItems.Add(asciiSubItem);
        return;
      }

      // A string Tag is a message, shown in the hex column of row 0 only.
      string message = ListViewHexDisplay.Tag as string;

      if (message != null && e.ItemIndex == 0)
      {
        e.Item = new ListViewItem();
        e.Item.SubItems.Add(message);
        e.Item.SubItems.Add("");
        return;
      }

      e.Item = new ListViewItem();
      e.Item.SubItems.Add("");
      e.Item.SubItems.Add("");
    }

    /// <summary>
    /// Shown only while the pane holds bytes, not a message. The menu offers copy plus a switch to
    /// the other line width; for any other width both switches appear.
    /// </summary>
    private void OnListViewHexDisplayMouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right && ListViewHexDisplay.Items.Count != 0 && ListViewHexDisplay.Tag is byte[])
      {
        CustomControls.ContextMenuItems menuItems = CustomControls.ContextMenuItems.Copy;

        if (m_HexDataBytesPerLine == 32)
        {
          menuItems |= CustomControls.ContextMenuItems.Hex16BytesPerLine;
        }
        else if (m_HexDataBytesPerLine == 16)
        {
          menuItems |= CustomControls.ContextMenuItems.Hex32BytesPerLine;
        }
        else
        {
          menuItems |= CustomControls.ContextMenuItems.Hex16BytesPerLine | CustomControls.ContextMenuItems.Hex32BytesPerLine;
        }

        m_ContextMenu = MainForm.CreateCommonContextMenu(menuItems);
        m_ContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnListViewHexDisplayMenuItemClicked);
        // The point is in this control's coordinates while e.Location is in the hex list's, which
        // sits in the lower splitter panel, so SplitterDistance is added to move the point down.
        m_ContextMenu.Show(this, new Point(e.Location.X, e.Location.Y + HorizontalSplitter.SplitterDistance));
      }
    }

    /// <summary>
    /// Copy puts a dump at the current bytes per line on the clipboard. A width switch recomputes
    /// the line count: 172 bytes become 11 lines at 16 per line and 6 lines at 32.
    /// </summary>
    private void OnListViewHexDisplayMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      if (e.ClickedItem != null && e.ClickedItem.Tag != null && e.ClickedItem.Tag is CustomControls.ContextMenuTags)
      {
        byte[] data = ListViewHexDisplay.Tag as byte[];

        if (data != null)
        {
          if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.Copy))
          {
            Clipboard.SetText(CustomControls.StringHelper.GetDumpFromBuffer(data, m_HexDataBytesPerLine));
          }
          else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.Hex16BytesPerLine) || e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.Hex32BytesPerLine))
          {
            m_HexDataBytesPerLine = (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.Hex16BytesPerLine) ? 16 : 32);

            int lineCount = data.Length / m_HexDataBytesPerLine;
            if (data.Length % m_HexDataBytesPerLine != 0)
            {
              lineCount++;
            }

            ListViewHexDisplay.VirtualListSize = lineCount;
            ListViewHexDisplay.Invalidate();
          }
        }
      }
    }

    /// <summary>
    /// F7 jumps to the next packet loss and F8 to the next delayed packet; each shows a message
    /// when no such packet follows. Returns true for these two keys, so the caller can treat them
    /// as handled.
    /// </summary>
    public bool ProcessKey(Keys KeyData)
    {
      if (KeyData == Keys.F7)
      {
        MoveTo(m_PacketLossIndices, false, false, true);
        return true;
      }

      if (KeyData == Keys.F8)
      {
        MoveTo(m_PacketDelayedIndices, false, true, false);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Picks from PacketIndices the largest index below the reference row when bPrevious is set,
    /// otherwise the smallest index above it. The reference is the selected row if it is visible,
    /// else the top row. Example: with indices 3, 40 and 90 and row 40 selected and visible,
    /// previous goes to 3 and next to 90.
    /// </summary>
    private void MoveTo(List<int> PacketIndices, bool bPrevious, bool bMessageNoDelayOnNoMatch, bool bMessageNoLossOnNoMatch)
    {
      int targetIndex = -1;
      // -1 with no top item, so a next search then finds the first index and a previous search
      // finds none.
      int referenceIndex = (RtpSessionListView.TopItem != null ? RtpSessionListView.TopItem.Index : -1);

      if (RtpSessionListView.SelectedIndices.Count != 0)
      {
        if (RtpSessionListView.Items[RtpSessionListView.SelectedIndices[0]].Bounds.IntersectsWith(RtpSessionListView.ClientRectangle))
        {
          referenceIndex = RtpSessionListView.SelectedIndices[0];
        }
      }

      if (PacketIndices != null && PacketIndices.Count != 0)
      {
        foreach (int index in PacketIndices)
        {
          if (bPrevious)
          {
            if (index < referenceIndex && (targetIndex == -1 || index > targetIndex))
            {
              targetIndex = index;
            }
          }
          else if (index > referenceIndex)
          {
            if (targetIndex == -1 || index < targetIndex)
            {
              targetIndex = index;
            }
          }
        }
      }

      if (targetIndex != -1)
      {
        RtpSessionListView.SelectedIndices.Clear();
        RtpSessionListView.SelectedIndices.Add(targetIndex);
        RtpSessionListView.Items[targetIndex].Focused = true;

        if (!RtpSessionListView.Items[targetIndex].Bounds.IntersectsWith(RtpSessionListView.ClientRectangle))
        {
          // An off-screen target is scrolled so that up to four rows sit above it.
          RtpSessionListView.TopItem = (targetIndex > 4 ? RtpSessionListView.Items[targetIndex - 4] : RtpSessionListView.Items[targetIndex]);
        }
      }
      else if (bMessageNoDelayOnNoMatch || bMessageNoLossOnNoMatch)
      {
        // The loss message wins if both flags are set; ProcessKey sets only one of them.
        MessageBox.Show(this, bMessageNoLossOnNoMatch ? Properties.Resources.MessageNoMorePacketLoss : Properties.Resources.MessageNoMoreDelayedPackets);
      }
    }

    /// <summary>
    /// Selects a row either directly by index or by time. By time, it finds the first packet at or
    /// after e.Timestamp, steps back one row, then walks backwards up to 500 timestamp units for a
    /// packet of the requested member (MemberId 0 counts as incoming) and direction. A match may
    /// also have to be comfort noise or a telephone event. If the walk finds no match, the start
    /// row stays selected; if no packet reaches e.Timestamp, nothing is selected.
    /// </summary>
    private void SelectPacket(ShowRtpEventArgs e)
    {
      if (e.SelectByIndex)
      {
        if (e.SelectedPacketIndex >= 0 && e.SelectedPacketIndex < RtpSessionListView.Items.Count)
        {
          RtpSessionListView.SelectedIndices.Clear();
          RtpSessionListView.SelectedIndices.Add(e.SelectedPacketIndex);
          RtpSessionListView.Items[e.SelectedPacketIndex].Focused = true;
          // Scrolls so that up to five rows show above the selection.
          RtpSessionListView.TopItem = RtpSessionListView.Items[e.SelectedPacketIndex > 5 ? e.SelectedPacketIndex - 5 : 0];
          RtpSessionListView.Focus();
        }
        return;
      }

      IRtpSession session = (IRtpSession)RtpSessionListView.Tag;

      if (session != null)
      {
        int packetIndex = -1;

        for (int i = 0; i < session.PacketCount; i++)
        {
          if (session.GetPacket(i).Timestamp >= e.Timestamp)
          {
            packetIndex = (i > 0 ? i - 1 : 0);
            break;
          }
        }

        if (packetIndex != -1)
        {
          // Example: e.Timestamp 10000 gives a floor of 9500. Values up to 500 give 0, because the
          // unsigned subtraction would wrap below 0.
          ulong minimumTimestamp = (e.Timestamp > 500 ? e.Timestamp - 500 : 0);
          int index = packetIndex;
          IRtpPacket packet;

          do
          {
            packet = session.GetPacket(index);
            bool incomingMember = (packet.MemberId == 0);
            bool match;

            if (e.ComfortNoise)
            {
              match = packet.IsComfortNoise && incomingMember == e.Incoming && packet.Incoming == e.Receive;
            }
            else if (e.Dtmf)
            {
              match = session.FormatPayloadType(packet).Contains("telephone-event") && incomingMember == e.Incoming && packet.Incoming == e.Receive;
            }
            else
            {
              match = (incomingMember == e.Incoming && packet.Incoming == e.Receive);
            }

            if (match)
            {
              packetIndex = index;
              break;
            }

            // The walk ends after checking a packet at or below the floor, or when the next index
            // would be 0.
            index--;
          } while (packet.Timestamp > minimumTimestamp && index > 0);

          RtpSessionListView.SelectedIndices.Clear();
          RtpSessionListView.SelectedIndices.Add(packetIndex);
          RtpSessionListView.Items[packetIndex].Focused = true;
          RtpSessionListView.TopItem = RtpSessionListView.Items[packetIndex > 5 ? packetIndex - 5 : 0];
          RtpSessionListView.Focus();
        }
      }
    }

    /// <summary>
    /// Enables each previous/next pair by whether any index lies before or after the reference row,
    /// and shows the size of each list. Here the selected row is the reference even when it is
    /// scrolled out of view; with no selection the top row is used, or 0.
    /// </summary>
    private void UpdateNavigationButtons()
    {
      int referenceIndex = (RtpSessionListView.TopItem != null ? RtpSessionListView.TopItem.Index : 0);

      if (RtpSessionListView.SelectedIndices.Count != 0)
      {
        referenceIndex = RtpSessionListView.SelectedIndices[0];
      }

      SetNavigationButtonState(referenceIndex, m_PacketDelayedIndices, ButtonPreviousDelay, ButtonNextDelay);
      SetNavigationButtonState(referenceIndex, m_PacketLossIndices, ButtonPreviousPacketLoss, ButtonNextPacketLoss);
      SetNavigationButtonState(referenceIndex, m_PacketComfortNoiseIndices, ButtonPreviousComfortNoise, ButtonNextComfortNoise);
      SetNavigationButtonState(referenceIndex, m_PacketTelephoneEventIndices, ButtonPreviousTelephoneEvent, ButtonNextTelephoneEvent);
      SetNavigationButtonState(referenceIndex, m_PacketMarkerIndices, ButtonPreviousMarker, ButtonNextMarker);

      SetPacketCount(LabelCountDelay, m_PacketDelayedIndices.Count);
      SetPacketCount(LabelCountPacketLoss, m_PacketLossIndices.Count);
      SetPacketCount(LabelCountComfortNoise, m_PacketComfortNoiseIndices.Count);
      SetPacketCount(LabelCountTelephoneEvent, m_PacketTelephoneEventIndices.Count);
      SetPacketCount(LabelCountMarker, m_PacketMarkerIndices.Count);
    }

    /// <summary>
    /// Example: indices 5 and 20 with reference 5 enable next only; an index equal to the reference
    /// counts for neither button.
    /// </summary>
    private void SetNavigationButtonState(int ReferenceIndex, List<int> PacketIndices, Control PreviousButton, Control NextButton)
    {
      bool hasPrevious = false;
      bool hasNext = false;

      if (PacketIndices != null && PacketIndices.Count != 0)
      {
        foreach (int index in PacketIndices)
        {
          if (index < ReferenceIndex)
          {
            hasPrevious = true;
          }

          if (index > ReferenceIndex)
          {
            hasNext = true;
          }
        }
      }

      PreviousButton.Enabled = hasPrevious;
      NextButton.Enabled = hasNext;
    }

    /// <summary>
    /// Counts of 0 are gray and others black; a negative value blanks the label.
    /// </summary>
    private void SetPacketCount(Label LabelControl, int Value)
    {
      if (Value >= 0)
      {
        LabelControl.Text = Value.ToString();
        LabelControl.ForeColor = (Value != 0 ? Color.Black : Color.DarkGray);
      }
      else
      {
        LabelControl.Text = "";
      }
    }

    /// <summary>
    /// Runs on the UI thread with a finished load. It installs the session and index lists and
    /// fills the counters. It then restores the parked selection or scroll position, refreshes the
    /// buttons and decides whether saving is offered.
    /// </summary>
    private void OnInvokeActiveMode(LoadFinishedEventArgs e)
    {
      SetControlState(DisplayMode.Active);

      RtpSessionListView.Tag = e.Session;
      RtpSessionListView.VirtualListSize = e.Session.PacketCount;
      RtpSessionListView.Invalidate();

      m_PacketLossIndices = e.PacketLossIndices;
      m_PacketDelayedIndices = e.PacketDelayedIndices;
      m_PacketComfortNoiseIndices = e.PacketComfortNoiseIndices;
      m_PacketTelephoneEventIndices = e.PacketTelephoneEventIndices;
      m_PacketMarkerIndices = e.PacketMarkerIndices;

      // The counters are hidden when LoadThread merged more than one stream node.
      GroupPacketCounter.Visible = !e.CounterMayBeInconsistent;

      // -1 marks a direction that was not part of the selection and is shown as NI; for example, a
      // single incoming receive direction with 120 packets shows "NI / 120".
      LabelPacketCountIncomingValue.Text = (e.CountIncomingSend != -1 ? e.CountIncomingSend.ToString() : "NI");
      LabelPacketCountIncomingValue.Text += " / ";
      LabelPacketCountIncomingValue.Text += (e.CountIncomingReceive != -1 ? e.CountIncomingReceive.ToString() : "NI");

      LabelPacketCountOutgoingValue.Text = (e.CountOutgoingSend != -1 ? e.CountOutgoingSend.ToString() : "NI");
      LabelPacketCountOutgoingValue.Text += " / ";
      LabelPacketCountOutgoingValue.Text += (e.CountOutgoingReceive != -1 ? e.CountOutgoingReceive.ToString() : "NI");

      if (m_ShowRtpOnLoadFinished != null)
      {
        SelectPacket(m_ShowRtpOnLoadFinished);
        m_ShowRtpOnLoadFinished = null;
      }
      else
      {
        // With nothing parked, the list scrolls to the first packet that is not out of time; index
        // 0 needs no scrolling.
        if (m_TopItemIndexOnLoadFinished == -1 && e.FirstPacketInTimeWindow > 0)
        {
          m_TopItemIndexOnLoadFinished = e.FirstPacketInTimeWindow;
        }

        if (m_TopItemIndexOnLoadFinished != -1)
        {
          if (m_TopItemIndexOnLoadFinished < RtpSessionListView.Items.Count)
          {
            RtpSessionListView.TopItem = RtpSessionListView.Items[m_TopItemIndexOnLoadFinished];
          }
          m_TopItemIndexOnLoadFinished = -1;
        }

        if (m_SelectedItemIndexOnLoadFinished != -1)
        {
          if (m_SelectedItemIndexOnLoadFinished < RtpSessionListView.Items.Count)
          {
            RtpSessionListView.SelectedIndices.Clear();
            RtpSessionListView.SelectedIndices.Add(m_SelectedItemIndexOnLoadFinished);
            RtpSessionListView.Items[m_SelectedItemIndexOnLoadFinished].Focused = true;
          }
          m_SelectedItemIndexOnLoadFinished = -1;
        }
      }

      UpdateNavigationButtons();

      // Saving is only possible when the packets belong to a single direction
      bool singleDirection =
        (e.CountIncomingReceive != 0 && e.CountIncomingSend <= 0 && e.CountOutgoingReceive <= 0 && e.CountOutgoingSend <= 0) ||
        (e.CountIncomingSend != 0 && e.CountIncomingReceive <= 0 && e.CountOutgoingReceive <= 0 && e.CountOutgoingSend <= 0) ||
        (e.CountOutgoingReceive != 0 && e.CountIncomingSend <= 0 && e.CountIncomingReceive <= 0 && e.CountOutgoingSend <= 0) ||
        (e.CountOutgoingSend != 0 && e.CountIncomingSend <= 0 && e.CountIncomingReceive <= 0 && e.CountOutgoingReceive <= 0);

      // Example: counts of -1, 120, -1, -1 (incoming receive only) make singleDirection true; a
      // member with both directions, 50, 60, -1, -1, makes it false.
      ButtonSave.Enabled = (singleDirection && e.Session.PacketCount != 0);
    }

    /// <summary>
    /// Empty hides everything; NoData shows only the message; Loading shows the splitter with the
    /// animation over it; Active shows the splitter alone. The animation timer runs only in
    /// Loading, and only once OnLoad has created it.
    /// </summary>
    private void SetControlState(DisplayMode Mode)
    {
      if (Mode == DisplayMode.Empty)
      {
        HorizontalSplitter.Visible = false;
        NoRtpDataLabel.Visible = false;
        LoadingDataLabel.Visible = false;
        LoadingDataPictureBox.Visible = false;
      }
      else if (Mode == DisplayMode.NoData)
      {
        HorizontalSplitter.Visible = false;
        NoRtpDataLabel.Visible = true;
        LoadingDataLabel.Visible = false;
        LoadingDataPictureBox.Visible = false;
      }
      else if (Mode == DisplayMode.Loading)
      {
        HorizontalSplitter.Visible = true;
        NoRtpDataLabel.Visible = false;
        LoadingDataLabel.Visible = true;
        LoadingDataPictureBox.Visible = true;
      }
      else if (Mode == DisplayMode.Active)
      {
        HorizontalSplitter.Visible = true;
        NoRtpDataLabel.Visible = false;
        LoadingDataLabel.Visible = false;
        LoadingDataPictureBox.Visible = false;
      }

      if (m_LoadTimer != null)
      {
        m_LoadTimer.Enabled = (Mode == DisplayMode.Loading);
      }

      Invalidate();
      m_Mode = Mode;
    }

    /// <summary>
    /// Called on the load thread. Results from any thread but the current m_ActiveThread are
    /// dropped. BeginInvoke queues OnInvokeActiveMode on the UI thread; when it throws, the result
    /// is parked for OnLoad instead.
    /// </summary>
    private void OnLoadFinished(object sender, LoadFinishedEventArgs e)
    {
      lock (m_LockObject)
      {
        if (sender == m_ActiveThread)
        {
          // Clearing it marks the load as done, so a later SetDataList or ClearDataList has
          // nothing to cancel.
          m_ActiveThread = null;

          try
          {
            BeginInvoke(new OnInvokeActiveModeHandler(OnInvokeActiveMode), new object[] { e });
          }
          catch (InvalidOperationException)
          {
            // Window handle not yet created, the result is shown on load
            m_ThreadFinishedArgs = e;
          }
        }
      }
    }

    /// <summary>
    /// Formats an RFC 4733 event block. Byte 0 is the event code. In byte 1, bit 0x80 is the end
    /// flag and the low six bits are the volume in -dBm. Bytes 2 and 3 hold the big-endian duration
    /// in timestamp units, divided by FrameRate / 1000 when the rate exceeds 1000. Example: 05 8A
    /// 03 20 at 8000 Hz gives the event name, then ", End, -10 dBm, 100 ms".
    /// </summary>
    private string DecodeTelephoneEvent(byte[] PayloadData, uint FrameRate)
    {
      string details = "";

      if (PayloadData.Length >= 4)
      {
        details += RtpSession.FormatTelephonyEvent(PayloadData[0]);

        if ((PayloadData[1] & 0x80) != 0)
        {
          details += ", End";
        }

        if ((PayloadData[1] & 0x3F) == 0)
        {
          details += ", 0 dBm";
        }
        else
        {
          details += ", -" + (PayloadData[1] & 0x3F).ToString() + " dBm";
        }

        uint duration = ((uint)PayloadData[2] << 8) | PayloadData[3];
        if (FrameRate > 1000)
        {
          duration /= FrameRate / 1000;
        }

        details += ", " + duration.ToString() + " ms";
      }

      return details;
    }

    /// <summary>
    /// Caches, per stream, the timestamped setup items that GetRtpSecureSetup reports, so each
    /// stream is queried once; entries are only ever added.
    /// </summary>
    private class RtpSecureSetups
    {
      /// <summary>
      /// One stream's three lists of setup items, each read as a value that changes over time.
      /// </summary>
      private class RtpSecureSetup
      {
        private List<Streams.IStreamItem> m_RtpSetupList = null;
        private List<Streams.IStreamItem> m_RtpSecSetupList = null;
        private List<Streams.IStreamItem> m_RolloverCounterList = null;
        private Streams.IStream m_Stream;

        public RtpSecureSetup(Streams.IStream Stream, List<Streams.IStreamItem> RtpSetupList, List<Streams.IStreamItem> RtpSecSetupList, List<Streams.IStreamItem> RolloverCounterList)
        {
          m_Stream = Stream;
          m_RtpSetupList = RtpSetupList;
          m_RtpSecSetupList = RtpSecSetupList;
          m_RolloverCounterList = RolloverCounterList;
        }

        /// <summary>
        /// Compares with ==, which for these interface-typed references is reference equality.
        /// </summary>
        public bool Match(Streams.IStream Other)
        {
          return m_Stream == Other;
        }

        /// <summary>
        /// The loops scan from the last entry to the first and stop at the first entry whose
        /// timestamp is not after Timestamp, so the latest setup in effect is kept. A rollover
        /// counter that fails to parse is skipped and the scan goes on to earlier entries, or 0.
        /// Always returns true.
        /// </summary>
        public bool Get(ulong Timestamp, out string RtpSetup, out string RtpSecSetup, out int RolloverCounter)
        {
          RtpSetup = "";
          RtpSecSetup = "";
          RolloverCounter = 0;

          for (int i = m_RtpSetupList.Count - 1; i >= 0; i--)
          {
            if (Timestamp >= m_RtpSetupList[i].Timestamp)
            {
              RtpSetup = m_RtpSetupList[i].PropertyValue;
              break;
            }
          }

          for (int i = m_RtpSecSetupList.Count - 1; i >= 0; i--)
          {
            if (Timestamp >= m_RtpSecSetupList[i].Timestamp)
            {
              RtpSecSetup = m_RtpSecSetupList[i].PropertyValue;
              break;
            }
          }

          for (int i = m_RolloverCounterList.Count - 1; i >= 0; i--)
          {
            if (Timestamp >= m_RolloverCounterList[i].Timestamp)
            {
              try
              {
                RolloverCounter = Convert.ToInt32(m_RolloverCounterList[i].PropertyValue);
                break;
              }
              catch (FormatException)
              {
              }
              catch (OverflowException)
              {
              }
            }
          }

          return true;
        }
      }

      private List<RtpSecureSetup> m_Setups = null;

      public RtpSecureSetups()
      {
        m_Setups = new List<RtpSecureSetup>();
      }

      /// <summary>
      /// Linear search over the cache. On a miss the stream's lists are fetched and cached before
      /// the lookup, so a stream without secure setup items yields empty strings and a counter of
      /// 0.
      /// </summary>
      public bool Get(Streams.IStream Stream, ulong Timestamp, out string RtpSetup, out string RtpSecSetup, out int RolloverCounter)
      {
        foreach (RtpSecureSetup setup in m_Setups)
        {
          if (setup.Match(Stream))
          {
            return setup.Get(Timestamp, out RtpSetup, out RtpSecSetup, out RolloverCounter);
          }
        }

        List<Streams.IStreamItem> rtpSetupList = new List<Streams.IStreamItem>();
        List<Streams.IStreamItem> rtpSecSetupList = new List<Streams.IStreamItem>();
        List<Streams.IStreamItem> rolloverCounterList = new List<Streams.IStreamItem>();

        Stream.GetRtpSecureSetup(rtpSetupList, rtpSecSetupList, rolloverCounterList);

        RtpSecureSetup newEntry = new RtpSecureSetup(Stream, rtpSetupList, rtpSecSetupList, rolloverCounterList);
        m_Setups.Add(newEntry);

        return newEntry.Get(Timestamp, out RtpSetup, out RtpSecSetup, out RolloverCounter);
      }
    }

    /// <summary>
    /// Count properties hold -1 for a direction the selection did not include.
    /// CounterMayBeInconsistent is true when more than one stream node was merged.
    /// FirstPacketInTimeWindow is the first row that is not out of time, or -1.
    /// </summary>
    public class LoadFinishedEventArgs : EventArgs
    {
      public LoadFinishedEventArgs(IRtpSession Session, List<int> PacketLossIndices, List<int> PacketDelayedIndices,
        List<int> PacketComfortNoiseIndices, List<int> PacketTelephoneEventIndices, List<int> PacketMarkerIndices,
        int IncomingSend, int IncomingReceived, int OutgoingSend, int OutgoingReceived, bool CounterMayBeInconsistent,
        int FirstPacketInTime)
      {
        this.Session = Session;
        this.PacketLossIndices = PacketLossIndices;
        this.PacketDelayedIndices = PacketDelayedIndices;
        this.PacketComfortNoiseIndices = PacketComfortNoiseIndices;
        this.PacketTelephoneEventIndices = PacketTelephoneEventIndices;
        this.PacketMarkerIndices = PacketMarkerIndices;
        this.CountIncomingSend = IncomingSend;
        this.CountIncomingReceive = IncomingReceived;
        this.CountOutgoingSend = OutgoingSend;
        this.CountOutgoingReceive = OutgoingReceived;
        this.CounterMayBeInconsistent = CounterMayBeInconsistent;
        this.FirstPacketInTimeWindow = FirstPacketInTime;
      }

      public IRtpSession Session { get; private set; }
      public List<int> PacketLossIndices { get; private set; }
      public List<int> PacketDelayedIndices { get; private set; }
      public List<int> PacketComfortNoiseIndices { get; private set; }
      public List<int> PacketTelephoneEventIndices { get; private set; }
      public List<int> PacketMarkerIndices { get; private set; }
      public int CountIncomingSend { get; private set; }
      public int CountIncomingReceive { get; private set; }
      public int CountOutgoingSend { get; private set; }
      public int CountOutgoingReceive { get; private set; }
      public bool CounterMayBeInconsistent { get; private set; }
      public int FirstPacketInTimeWindow { get; private set; }
    }

    /// <summary>
    /// Merges the selected nodes on a background thread and collects the indices of notable
    /// packets. The handler is called at most once; a call already under way when Cancel runs may
    /// still arrive.
    /// </summary>
    private class LoadThread
    {
      /// <summary>
      /// Starts the worker at once; the caller keeps the instance only to cancel it and to match it
      /// as the sender in the callback.
      /// </summary>
      public LoadThread(List<SessionManager.INodeTag> Nodes, List<ISipMessage> SipMessages, LoadFinshedEvent LoadFinishedHandler, uint NameIndex)
      {
        m_Nodes = Nodes;
        m_SipMessages = SipMessages;
        m_LoadFinishedHandler = LoadFinishedHandler;
        m_Cancelled = false;

        m_Thread = new Thread(new ThreadStart(Run));
        m_Thread.Name = string.Format("LoadThread{0}", NameIndex);
        m_Thread.Start();
      }

      /// <summary>
      /// Sets the flag under the lock that Run also holds while it reads the handler. A handler
      /// already read by Run may still be invoked once. Cancel does not wait for the thread
      /// to end; Run only notices the flag between nodes and before each later phase.
      /// </summary>
      public void Cancel()
      {
        // A second call finds the handler already cleared and returns.
        if (m_LoadFinishedHandler == null)
        {
          return;
        }

        lock (m_LockObject)
        {
          m_Cancelled = true;
          m_LoadFinishedHandler = null;
        }
      }

      /// <summary>
      /// Unions the packets of every node into one session and marks which of the four
      /// member/direction counters the selection covers. It then walks the merged packets once to
      /// record flagged indices, counts and the first in-time row. Cancellation is checked between
      /// nodes and before each later phase.
      /// </summary>
      private void Run()
      {
        IRtpSession results = new RtpSession();

        List<int> PacketLossIndices = new List<int>();
        List<int> PacketDelayedIndices = new List<int>();
        List<int> PacketComfortNoiseIndices = new List<int>();
        List<int> PacketTelephoneEventIndices = new List<int>();
        List<int> PacketMarkerIndices = new List<int>();

        int countIncomingSend = 0;
        int countIncomingReceive = 0;
        int countOutgoingSend = 0;
        int countOutgoingReceive = 0;

        bool bIncomingSend = false;
        bool bIncomingReceive = false;
        bool bOutgoingSend = false;
        bool bOutgoingReceive = false;

        int firstPacketInTimeWindow = -1;

        int indexStream = 0;
        foreach (SessionManager.INodeTag tag in m_Nodes)
        {
          if (m_Cancelled)
            break;

          if (tag.IsSession)
          {
            // A whole session covers all four member/direction counters.
            results = results.Union(tag.Session.RtpPackets, false);
            bIncomingSend = true;
            bIncomingReceive = true;
            bOutgoingSend = true;
            bOutgoingReceive = true;
          }
          else if (tag.IsMember)
          {
            results = results.Union(tag.Member.RtpPackets, false);
            if (tag.Member.Incoming)
            {
              bIncomingSend = true;
              bIncomingReceive = true;
            }
            else
            {
              bOutgoingSend = true;
              bOutgoingReceive = true;
            }
          }
          else if (tag.IsDirection)
          {
            // A single direction sets one flag: the member's Incoming flag picks incoming or
            // outgoing, and SendDirection picks send or receive.
            results = results.Union(tag.SendDirection ? tag.Member.RtpSendPackets : tag.Member.RtpReceivePackets, false);
            if (tag.Member.Incoming)
            {
              if (tag.SendDirection)
              {
                bIncomingSend = true;
              }
              else
              {
                bIncomingReceive = true;
              }
            }
            else
            {
              if (tag.SendDirection)
              {
                bOutgoingSend = true;
              }
              else
              {
                bOutgoingReceive = true;
              }
            }
          }
          else if (tag.IsStream)
          {
            // indexStream counts the stream nodes and is passed to each one; a count above one
            // marks the counters as possibly inconsistent.
            results = results.Union(tag.Stream.GetRtpPackets(indexStream++, true, true, 0, 0), false);
            bIncomingSend = true;
            bIncomingReceive = true;
            bOutgoingSend = true;
            bOutgoingReceive = true;
          }
        }

        if (!m_Cancelled)
        {
          results.SIPMessages = m_SipMessages;
        }

        if (!m_Cancelled)
        {
          int currentIndex = 0;

          foreach (IRtpPacket packet in results.GetPackets())
          {
            if (packet.PacketLoss)
            {
              PacketLossIndices.Add(currentIndex);
            }

            if (packet.Delayed)
            {
              PacketDelayedIndices.Add(currentIndex);
            }

            if (packet.IsComfortNoise)
            {
              PacketComfortNoiseIndices.Add(currentIndex);
            }

            if (results.FormatPayloadType(packet).StartsWith("telephone-event"))
            {
              PacketTelephoneEventIndices.Add(currentIndex);
            }

            if (packet.Marker > 0)
            {
              PacketMarkerIndices.Add(currentIndex);
            }

            // MemberId 0 counts toward the incoming member and any other id toward the outgoing
            // one; the packet's Incoming flag picks receive over send. Example: MemberId 1 with
            // Incoming false adds to countOutgoingSend.
            if (packet.MemberId == 0)
            {
              if (packet.Incoming)
              {
                countIncomingReceive++;
              }
              else
              {
                countIncomingSend++;
              }
            }
            else
            {
              if (packet.Incoming)
              {
                countOutgoingReceive++;
              }
              else
              {
                countOutgoingSend++;
              }
            }

            // Records only the first packet that is not out of time.
            if (firstPacketInTimeWindow == -1 && !packet.OutOfTime)
            {
              firstPacketInTimeWindow = currentIndex;
            }

            currentIndex++;
          }
        }

        // The handler is read under the lock, so this cannot race with Cancel clearing it. It is
        // called outside the lock.
        LoadFinshedEvent handler = null;
        lock (m_LockObject)
        {
          if (!m_Cancelled)
          {
            handler = m_LoadFinishedHandler;
          }
        }

        if (handler != null)
        {
          // Counters for directions outside the selection are replaced by -1, which the UI shows
          // as NI.
          handler(this, new LoadFinishedEventArgs(results, PacketLossIndices, PacketDelayedIndices, PacketComfortNoiseIndices, PacketTelephoneEventIndices, PacketMarkerIndices,
            (bIncomingSend ? countIncomingSend : -1), (bIncomingReceive ? countIncomingReceive : -1), (bOutgoingSend ? countOutgoingSend : -1), (bOutgoingReceive ? countOutgoingReceive : -1),
            (indexStream > 1), firstPacketInTimeWindow));
        }
      }

      /// <summary>
      /// Declared as a private event but used as a single delegate field that Cancel sets to null.
      /// </summary>
      private event LoadFinshedEvent m_LoadFinishedHandler = null;

      private Thread m_Thread = null;
      /// <summary>
      /// Read by Run between nodes without the lock, and under the lock just before the handler is
      /// fetched; that last read decides whether the handler runs.
      /// </summary>
      private bool m_Cancelled = false;
      private List<ISipMessage> m_SipMessages = null;
      private List<SessionManager.INodeTag> m_Nodes = null;
      /// <summary>
      /// Separate from the control's own lock; it only orders Cancel against Run's final handler
      /// read.
      /// </summary>
      private object m_LockObject = new object();
    }

    /// <summary>
    /// Signature of the completion callback; the sender is the LoadThread instance.
    /// </summary>
    public delegate void LoadFinshedEvent(object sender, LoadFinishedEventArgs e);

    /// <summary>
    /// Used to BeginInvoke OnInvokeActiveMode on the UI thread.
    /// </summary>
    private delegate void OnInvokeActiveModeHandler(LoadFinishedEventArgs e);

    /// <summary>
    /// Changed only through SetControlState, which maps each value to the set of visible controls.
    /// </summary>
    private enum DisplayMode
    {
      Empty,
      NoData,
      Loading,
      Active
    }
  }
}
