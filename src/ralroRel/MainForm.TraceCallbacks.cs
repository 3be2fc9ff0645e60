/*
 * Receives the trace callbacks raised through Wrapper and feeds their data into the stream,
 * session, system and analysis managers and the form's UI. Text arrives as a native pointer plus
 * byte size and is copied with Marshal.Copy, then decoded as UTF-8 before use. UI changes are
 * queued with BeginInvoke to run on the form's thread. Other data is published through change
 * flags such as m_StreamsCountChanged and m_SystemViewUpdateRequired, or through lists and sets
 * updated under lock. OnTraceHeaderInfo sets the reference time that later stream timestamps are
 * converted with. OnTraceStarted and OnTraceEnded queue OnProcessingStarted and OnProcessingEnded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using NativeCode;
using CustomControls;

namespace ralroRel
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// Runs on the UI thread, queued by OnTraceStarted. It changes the UI only once the remote
    /// state has reached Connected. For the two websocket open types it returns before enabling the
    /// Reconnect button, so that button stays disabled.
    /// </summary>
    private void OnProcessingStarted()
    {
      if (m_ConnectZalvevanState == RemoteState.Connected)
      {
        StatusBarStateText.Text = Properties.Resources.StatusConnected;
        ExpertResultTab.LiveTrace = true;
        // Saving during a live trace is enabled only when the LiveTraceWriteTempFile setting is
        // on.
        SaveFileButton.Enabled = Properties.Settings.Default.LiveTraceWriteTempFile;
        if (m_OpenTypeOnLoad == OpenType.WebsocketRequest || m_OpenTypeOnLoad == OpenType.WebsocketRequestSecure) return;
        ReconnectButton.Enabled = true;
      }
    }

    /// <summary>
    /// UI-thread completion handler queued by OnTraceEnded. It updates the status bar separately
    /// for a file load, a conversion and a remote connection. It then runs analysis on streams that
    /// never ended and finally resets the progress bar.
    /// </summary>
    private void OnProcessingEnded(Wrapper.TraceResult Result, UInt32 ErrorCode, string ErrorText)
    {
      if (m_LoadingFile)
      {
        // Cleared first, so a later end event is not handled as a file load again.
        m_LoadingFile = false;
        if (Result == Wrapper.TraceResult.Success)
        {
          StatusBarStateText.Text = Properties.Resources.StatusReady;
          // The XML comes from OnTraceUserSettings, or from the local copy that OnStreamBegin may
          // have put in its place.
          RestoreUserTabsFromXml(m_UserSettingsXmlFormat);
        }
        else if (Result == Wrapper.TraceResult.IllegalFormat)
        {
          StatusBarStateText.ForeColor = Color.Red;
          StatusBarStateText.Text = Properties.Resources.StatusInvalidFormat;
          MessageBox.Show(Properties.Resources.ErrorInvalidData, Properties.Resources.MessageCaption);
        }
        else
        {
          StatusBarStateText.ForeColor = Color.Red;
          StatusBarStateText.Text = Properties.Resources.StatusError;
        }
      }

      if (m_ConvertingFile)
      {
        StatusBarStateText.Text = Properties.Resources.StatusReady;
        m_ConvertingFile = false;
      }

      // The trace ended after the connection was made. The text is ConnectFailed only when Result
      // says so and Disconnected otherwise.
      if (m_ConnectZalvevanState == RemoteState.Connected || m_ConnectZalvevanState == RemoteState.Disconnecting)
      {
        StatusBarStateText.Text = Result == Wrapper.TraceResult.ConnectFailed ? Properties.Resources.StatusConnectFailed : Properties.Resources.StatusDisconnected;

        // A nonzero code is appended to the status text, so code 5 gives "<status> (5)".
        if (ErrorCode > 0)
        {
          StatusBarStateText.Text += " (" + ErrorCode + ")";
        }

        // Only an end that arrives while still Connected is shown in red. Disconnecting keeps the
        // current colour.
        if (m_ConnectZalvevanState == RemoteState.Connected)
        {
          StatusBarStateText.ForeColor = Color.Red;
        }

        // Set to an empty string when there is no text, so a tooltip left from an earlier run does
        // not stay visible.
        StatusBarStateText.ToolTipText = !string.IsNullOrEmpty(ErrorText) ? ErrorText : "";
        // Resetting to Idle lets the Connect button start a new connection, because its image and
        // text are restored below.
        m_ConnectZalvevanState = RemoteState.Idle;
        ExpertResultTab.LiveTrace = false;
        ConnectButton.Image = Properties.Resources.Connect;
        ConnectButton.Text = Properties.Resources.RemoteConnect;
        SaveFileButton.Enabled = Properties.Settings.Default.LiveTraceWriteTempFile;
        ReconnectButton.Enabled = false;
      }
      else if (m_ConnectZalvevanState == RemoteState.Connecting)
      {
        StatusBarStateText.Text = Properties.Resources.StatusConnectFailed;

        if (ErrorCode > 0)
        {
          StatusBarStateText.Text += " (" + ErrorCode + ")";
        }

        StatusBarStateText.ToolTipText = !string.IsNullOrEmpty(ErrorText) ? ErrorText : "";
        StatusBarStateText.ForeColor = Color.Red;
        m_ConnectZalvevanState = RemoteState.Idle;
        ConnectButton.Image = Properties.Resources.Connect;
        ConnectButton.Text = Properties.Resources.RemoteConnect;
      }

      // Streams still open at the end are analyzed here, since OnStreamEnd never ran for them. Any
      // non-null message is added, and each one enables the analyze ribbon button.
      var notableDone = m_Streams.GetStreamsNotableNotEnded();
      foreach (var s in notableDone)
      {
        var message = m_AnalyzeMgr.ProcessStream(s, m_SessionMgr, true);

        if (message != null)
        {
          TraceAnalyzeControl.Add(message);
          StartTabRibbon.SetItemEnableState(m_StartTabRibbonAnalyzeButton, true);
        }
      }

      // Registration streams use the same path, but pass false as the last argument to
      // ProcessStream.
      var registrationDone = m_Streams.GetRegistrationStreamsNotEnded();
      foreach (var s in registrationDone)
      {
        var message = m_AnalyzeMgr.ProcessStream(s, m_SessionMgr, false);

        if (message != null)
        {
          TraceAnalyzeControl.Add(message);
          StartTabRibbon.SetItemEnableState(m_StartTabRibbonAnalyzeButton, true);
        }
      }

      // Hidden and reset to 0, so the next load starts from an empty bar.
      StatusBarProgress.Visible = false;
      StatusBarProgress.Value = 0;
    }

    private void OnProgressUpdate(int PercentageCompleted)
    {
      // Clamped because assigning a value outside Minimum..Maximum to a progress bar throws. With
      // a 0..100 range, 150 becomes 100 and -5 becomes 0.
      if (PercentageCompleted < StatusBarProgress.Minimum) PercentageCompleted = StatusBarProgress.Minimum;
      if (PercentageCompleted > StatusBarProgress.Maximum) PercentageCompleted = StatusBarProgress.Maximum;
      StatusBarProgress.Value = PercentageCompleted;
    }

    private void OnTraceStarted()
    {
      // The state is promoted here on the calling thread before OnProcessingStarted is queued, so
      // that handler finds Connected.
      if (m_ConnectZalvevanState == RemoteState.Connecting)
      {
        m_ConnectZalvevanState = RemoteState.Connected;
      }

      BeginInvoke(new OnProcessingStartedHander(OnProcessingStarted));
    }

    /// <summary>
    /// Caches the trace's identity, product data and flags, and passes time and system data to the
    /// managers. Major 3, minor 1, release 7 and variant "x" give "3.1.7 (x)". The variant part is
    /// added only when it is not empty.
    /// </summary>
    private void OnTraceHeaderInfo(ref Wrapper.TraceHeaderData HeaderData)
    {
      m_TraceFileIdentifier = HeaderData.TraceFileIdentifier;
      m_ProductName = HeaderData.ProductName;
      m_TraceSupportsUserSettings = HeaderData.SupportsUserSettings;
      m_ProductVersion = "" + HeaderData.VersionMajor + "." + HeaderData.VersionMinor + "." + HeaderData.Release;
      if (!string.Empty.Equals(HeaderData.Variant))
      {
        m_ProductVersion += " (" + HeaderData.Variant + ")";
      }
      m_ProductVersionMajor = HeaderData.VersionMajor;
      m_ProductVersionMinor = HeaderData.VersionMinor;
      m_ProductVersionRelease = HeaderData.Release;

      m_UsedOperatingSystem = HeaderData.OperatingSystem;
      // For Windows, the name becomes the OperatingSystemInfo text before the first '('. "Name 10
      // (build)" gives "Name 10 " with its trailing space. If there is no '(' or it is the first
      // character, the whole info text is kept.
      if (m_UsedOperatingSystem.Equals("Windows"))
      {
        int osVersionEnd = HeaderData.OperatingSystemInfo.IndexOf('(');
        m_UsedOperatingSystem = (osVersionEnd > 0) ? HeaderData.OperatingSystemInfo.Substring(0, osVersionEnd) : HeaderData.OperatingSystemInfo;
      }

      // Sets the anchor for turning raw ticks into dates for all later stream events.
      // OnTraceTimeSync can reset it during the trace.
      m_Streams.SetReferenceTime(HeaderData.ReferenceTicks, HeaderData.TicksPerDay, HeaderData.ReferenceYear, HeaderData.ReferenceMonth, HeaderData.ReferenceDay,
        HeaderData.ReferenceHour, HeaderData.ReferenceMinute, HeaderData.ReferenceSecond, HeaderData.UtcDiffMilliseconds);
      // Marking is on only when the header flag is Included.
      m_Streams.Marked = HeaderData.MarkedFlag == Wrapper.TraceFlags.Included;
      m_Streams.MarkedCreateTraceInfoHeader(HeaderData);

      // Application details are turned on only when the header has a friendly name. The view
      // selection change is queued to the UI thread.
      if (HeaderData.ApplicationFriendlyName.Length > 0)
      {
        m_SystemMgr.EnableApplicationInformation();
        BeginInvoke(new UpdateSystemViewSelectionHandler(UpdateSystemViewSelection));
      }

      m_SystemMgr.ProductName = m_ProductName;
      m_SystemMgr.ProductVersion = m_ProductVersion;
      m_SystemMgr.Hardware = HeaderData.Hardware;
      m_SystemMgr.CpuInfo = HeaderData.CpuInfo;
      m_SystemMgr.OperatingSystem = HeaderData.OperatingSystem;
      m_SystemMgr.OperatingSystemInfo = HeaderData.OperatingSystemInfo;
      m_SystemMgr.ComputerName = HeaderData.ComputerName;
      m_SystemMgr.ApplicationName = HeaderData.ApplicationFriendlyName;
      m_SystemMgr.ApplicationId = HeaderData.ApplicationIdentifier;
      m_SystemMgr.ApplicationVersion = HeaderData.ApplicationVersionString;
      m_SystemMgr.Marked = HeaderData.MarkedFlag;
      m_SystemMgr.Payload = HeaderData.PayloadFlag;
      m_SystemMgr.HighVolume = HeaderData.HighVolumeFlag;
      m_SystemMgr.ConfigData = HeaderData.ConfigFlag;
      m_SystemMgr.ConfigDefaultData = HeaderData.ConfigDefaultsFlag;
      m_SystemMgr.ConfigPrivateData = HeaderData.ConfigPrivateFlag;
      m_SystemMgr.StartTimeProduct = HeaderData.StartTimeService;
      m_SystemMgr.StartTimeTrace = HeaderData.StartTimeTrace;

      // Any flag value other than Excluded counts as data being present.
      ExpertResultTab.ContainsPayloadData = (HeaderData.PayloadFlag != Wrapper.TraceFlags.Excluded);
      ExpertResultTab.ContainsHighVolumeData = (HeaderData.HighVolumeFlag != Wrapper.TraceFlags.Excluded);

      try
      {
        // A user-chosen offset in seconds gets 3600 more when the local machine's time zone is in
        // daylight saving time at the trace start. For example, 3600 becomes 7200. The same value
        // goes to streams, sessions and the system manager.
        if (m_TimezoneSelected == TimezoneOption.UserSpecified)
        {
          m_Streams.DisplayFromUtc = m_TimezoneOffset;
          if (TimeZoneInfo.Local.IsDaylightSavingTime(m_Streams.StartTime))
          {
            m_Streams.DisplayFromUtc += 60 * 60;
          }

          m_SessionMgr.TimezoneSeconds = m_TimezoneOffset;
          if (TimeZoneInfo.Local.IsDaylightSavingTime(m_Streams.StartTime))
          {
            m_SessionMgr.TimezoneSeconds += 60 * 60;
          }

          m_SystemMgr.DisplayFromUtc = m_TimezoneOffset;
          if (TimeZoneInfo.Local.IsDaylightSavingTime(m_Streams.StartTime))
          {
            m_SystemMgr.DisplayFromUtc += 60 * 60;
          }
        }
        else if (m_TimezoneSelected == TimezoneOption.Local)
        {
          // Local mode uses the stream's LocalFromUtc. The stream display uses 0 when that value
          // is -1, while the session and system managers receive the value unchanged.
          m_Streams.DisplayFromUtc = (m_Streams.LocalFromUtc != -1) ? m_Streams.LocalFromUtc : 0;
          m_SessionMgr.TimezoneSeconds = m_Streams.LocalFromUtc;
          m_SystemMgr.DisplayFromUtc = m_Streams.LocalFromUtc;
        }
        else
        {
          // Any other option shows times as UTC.
          m_Streams.DisplayFromUtc = 0;
          m_SessionMgr.TimezoneSeconds = 0;
          m_SystemMgr.DisplayFromUtc = 0;
        }
      }
      catch
      {
      }

      // Flags read elsewhere to refresh product information, check the version and redraw the
      // system view.
      m_ProductInformationChanged = true;
      m_CheckVersionWarning = true;
      m_SystemViewUpdateRequired = true;
    }

    private void OnTraceTimeSync(ref Wrapper.TraceTimeData TimeData)
    {
      // Moves the stream manager's time anchor so that later timestamps are converted against the
      // new reference.
      m_Streams.SetReferenceTime(TimeData.ReferenceTicks, TimeData.TicksPerDay, TimeData.ReferenceYear, TimeData.ReferenceMonth, TimeData.ReferenceDay,
        TimeData.ReferenceHour, TimeData.ReferenceMinute, TimeData.ReferenceSecond, TimeData.UtcDiffMilliseconds);
    }

    private void OnTraceHeaderFlag(UInt32 ID, IntPtr StreamName, UInt32 StreamNameSize, string Flag)
    {
      // The stream name is copied out of the native buffer before use, and the flag is restored
      // for that ID and name.
      var raw = new byte[StreamNameSize];
      Marshal.Copy(StreamName, raw, 0, (int)StreamNameSize);
      var name = StringHelper.Utf8ToString(raw);

      m_Streams.RestoreStreamFlag(ID, name, Flag);
    }

    private void OnTraceEnded(Wrapper.TraceResult Result, UInt32 ErrorCode, IntPtr OptionalErrorText, UInt32 OptionalErrorTextSize)
    {
      // While a reconnect is being prepared, the end event is ignored entirely, so no completion
      // handler runs and no UI changes.
      if (m_ConnectZalvevanState != RemoteState.PrepareReconnect)
      {
        string errorText = null;
        // A size of 0 leaves the text null, and OnProcessingEnded turns that into an empty
        // tooltip.
        if (OptionalErrorTextSize > 0)
        {
          // Copied into managed memory here, so the queued handler receives a string rather than
          // the pointer.
          var raw = new byte[OptionalErrorTextSize];
          Marshal.Copy(OptionalErrorText, raw, 0, (int)OptionalErrorTextSize);
          errorText = StringHelper.Utf8ToString(raw);
        }

        // Locked because the failure list is also added to from OnStreamEnd.
        lock (m_TransactionFailureList)
        {
          m_TransactionFailureList.AddRange(m_Streams.GetFinalTransactionFailures());
        }

        if (m_LoadingFile || m_ConnectZalvevanState != RemoteState.PrepareReconnect)
        {
          m_LiveTraceMemoryManagementActive = false;
          m_SessionCountChanged = true;
          // The end time is scaled down by 1000, the same scaling used for the start times in
          // OnStreamBegin.
          m_SystemMgr.EndTimeTrace = m_Streams.GetUtcTimeStamp(m_Streams.EndTimestamp) / 1000;
          m_SystemMgr.UpdateEnded(IsProductZalvevan());
          m_SystemViewUpdateRequired = true;
        }

        // Queued last, so the manager updates above are already done when the UI handler runs.
        BeginInvoke(new OnProcessingEndedHander(OnProcessingEnded), Result, ErrorCode, errorText);        
      }
    }

    private void OnTraceProgress(int PercentageCompleted)
    {
      // Progress only reaches the bar through the UI thread, where OnProgressUpdate clamps it.
      BeginInvoke(new OnProgressUpdateHander(OnProgressUpdate), PercentageCompleted);
    }

    private void OnTraceUserSettings(IntPtr Data, UInt32 DataSize)
    {
      var raw = new byte[DataSize];
      Marshal.Copy(Data, raw, 0, (int)DataSize);
      // Stored for OnStreamBegin to apply to stream flags and for OnProcessingEnded to restore
      // user tabs.
      m_UserSettingsXmlFormat = StringHelper.Utf8ToString(raw);
    }

    private void OnStreamBegin(UInt64 Timestamp, uint ID, IntPtr Name, UInt32 NameSize, IntPtr UniqueIdentifier, UInt32 UniqueIdentifierSize)
    {
      var raw = new byte[NameSize];
      Marshal.Copy(Name, raw, 0, (int)NameSize);
      var name = StringHelper.Utf8ToString(raw);

      // special treatment for user settings in first stream
      if (!m_UserSettingsProcessed)
      {
        // The local settings file is read when the trace carried no settings or the local copy is
        // preferred. It needs a trace file identifier, and it replaces the trace's settings only
        // when it is not empty.
        if ((string.IsNullOrEmpty(m_UserSettingsXmlFormat) || Properties.Settings.Default.LoadOptionPreferLocal) && !string.IsNullOrEmpty(m_TraceFileIdentifier))
        {
          m_UserSettingsLocalXmlFormat = ReadUserSettingsFromLocalFile();
          if (!string.IsNullOrEmpty(m_UserSettingsLocalXmlFormat))
          {
            m_UserSettingsXmlFormat = m_UserSettingsLocalXmlFormat;
          }
        }

        RestoreUserStreamFlagsFromXml(m_UserSettingsXmlFormat);
        m_UserSettingsProcessed = true;
      }

      string uniqueId = "";
      // The unique identifier is optional, and a null pointer or zero size leaves it as an empty
      // string.
      if (UniqueIdentifier != IntPtr.Zero && UniqueIdentifierSize > 0)
      {
        var uniqueIdRaw = new byte[UniqueIdentifierSize];
        Marshal.Copy(UniqueIdentifier, uniqueIdRaw, 0, (int)UniqueIdentifierSize);
        uniqueId = StringHelper.Utf8ToString(uniqueIdRaw);
      }

      var stream = m_Streams.StreamBegin(Timestamp, ID, name, uniqueId);
      // A sig-session stream changes which streams belong to which session, so the session manager
      // recomputes the assignment.
      if (stream.IsSigSession)
      {
        m_SessionMgr.UpdateStreamAssignment();
      }

      m_StreamsCountChanged = true;

      // When the header gave no product start time, the first stream's timestamp is used instead.
      if (m_Streams.Count == 1 && m_SystemMgr.StartTimeProduct == 0)
      {
        m_SystemMgr.StartTimeProduct = m_Streams.GetUtcTimeStamp(Timestamp) / 1000;
        m_SystemViewUpdateRequired = true;
      }

      // The trace start time comes from the first stream with one of two names. "TRIO_FILE" counts
      // only while a file is loading.
      if (m_SystemMgr.StartTimeTrace == 0)
      {
        if ((name.Equals("TRIO_FILE") && m_LoadingFile) || name.Equals("trio___IpcServerRead()"))
        {
          m_SystemMgr.StartTimeTrace = m_Streams.GetUtcTimeStamp(Timestamp) / 1000;
          m_SystemViewUpdateRequired = true;
        }
      }
    }

    private void OnStreamEnd(UInt64 Timestamp, uint ID)
    {
      // When StreamEnd returns null, only the live change tracking below runs.
      var stream = m_Streams.StreamEnd(Timestamp, ID);
      if (stream != null)
      {
        // A failure is added under lock because OnTraceEnded adds to the same list.
        var transactionFailure = m_Streams.GetOptionsTransactionFailure(stream);
        if (transactionFailure != null)
        {
          lock (m_TransactionFailureList)
          {
            m_TransactionFailureList.Add(transactionFailure);
          }
        }

        // Analysis runs as each stream closes. Its message is queued to the UI thread for
        // insertion.
        var message = m_AnalyzeMgr.ProcessStream(stream, m_SessionMgr, true);
        if (message != null)
        {
          BeginInvoke(new InsertAnalyzeMessageHandler(InsertAnalyzeMessage), message);
        }
      }

      // Changed stream IDs are collected only during a live connection. The set is locked because
      // code outside these callbacks also uses it.
      if (m_ConnectZalvevanState == RemoteState.Connected)
      {
        lock (m_StreamsContentChanged)
        {
          m_StreamsContentChanged.Add(ID);
        }
      }
    }

    private void OnStreamLink(UInt64 Timestamp, uint SourceID, uint DestinationID, IntPtr SourceAnnotation, UInt32 SourceAnnotationSize, IntPtr DestinationAnnotation, UInt32 DestinationAnnotationSize, Wrapper.TraceLinkType Type)
    {
      // Both annotations are copied before decoding. A link type that is not Use, Manage or Wrap
      // stays Unknown.
      var rawSrcAnnotation = new byte[SourceAnnotationSize];
      var rawDstAnnotation = new byte[DestinationAnnotationSize];
      Marshal.Copy(SourceAnnotation, rawSrcAnnotation, 0, (int)SourceAnnotationSize);
      Marshal.Copy(DestinationAnnotation, rawDstAnnotation, 0, (int)DestinationAnnotationSize);

      var linkType = Streams.StreamLinkType.Unknown;
      switch (Type)
      {
        case Wrapper.TraceLinkType.Use: linkType = Streams.StreamLinkType.Use;
          break;
        case Wrapper.TraceLinkType.Manage: linkType = Streams.StreamLinkType.Manage;
          break;
        case Wrapper.TraceLinkType.Wrap: linkType = Streams.StreamLinkType.Wrap;
          break;
      }

      m_Streams.OnStreamLink(Timestamp, SourceID, DestinationID, StringHelper.Utf8ToString(rawSrcAnnotation), StringHelper.Utf8ToString(rawDstAnnotation), linkType);

      // A link changes both ends, so both IDs are recorded as changed.
      if (m_ConnectZalvevanState == RemoteState.Connected)
      {
        lock (m_StreamsContentChanged)
        {
          m_StreamsContentChanged.Add(SourceID);
          m_StreamsContentChanged.Add(DestinationID);
        }
      }
    }

    private void OnStreamLinkDelete(UInt64 Timestamp, uint ID, IntPtr Annotation, UInt32 AnnotationSize)
    {
      // The annotation identifies which link of the stream is being removed.
      var rawAnnotation = new byte[AnnotationSize];
      Marshal.Copy(Annotation, rawAnnotation, 0, (int)AnnotationSize);

      m_Streams.OnStreamLinkDelete(Timestamp, ID, StringHelper.Utf8ToString(rawAnnotation));
    }

    private void OnStreamMessage(UInt64 Timestamp, uint ID, IntPtr Message, UInt32 MessageSize, IntPtr Data, UInt32 DataSize)
    {
      var rawMessage = new byte[MessageSize];
      Marshal.Copy(Message, rawMessage, 0, (int)MessageSize);

      // The data buffer is copied only when its size is nonzero, and otherwise null is passed.
      if (DataSize > 0)
      {
        var rawData = new byte[DataSize];
        Marshal.Copy(Data, rawData, 0, (int)DataSize);
        m_Streams.OnStreamMessage(Timestamp, ID, StringHelper.Utf8ToString(rawMessage), rawData);
      }
      else
      {
        m_Streams.OnStreamMessage(Timestamp, ID, StringHelper.Utf8ToString(rawMessage), null);
      }

      // Same live change tracking as in OnStreamEnd.
      if (m_ConnectZalvevanState == RemoteState.Connected)
      {
        lock (m_StreamsContentChanged)
        {
          m_StreamsContentChanged.Add(ID);
        }
      }
    }

    private void OnStreamProperty(UInt64 Timestamp, UInt32 ID, IntPtr PropertyName, UInt32 PropertyNameSize, IntPtr Value, UInt32 ValueSize, Wrapper.TracePropertyType Type)
    {
      var rawPName = new byte[PropertyNameSize];
      var rawPValue = new byte[ValueSize];
      Marshal.Copy(PropertyName, rawPName, 0, (int)PropertyNameSize);
      Marshal.Copy(Value, rawPValue, 0, (int)ValueSize);

      // Buffer properties keep their raw bytes. Every other type is decoded as UTF-8 text, with a
      // flag that is true only for Store.
      if (Type != Wrapper.TracePropertyType.Buffer)
      {
        // A true return marks the stream count as changed, so views recount.
        if (m_Streams.OnStreamSetProperty(Timestamp, ID, StringHelper.Utf8ToString(rawPName), StringHelper.Utf8ToString(rawPValue), Type == Wrapper.TracePropertyType.Store))
        {
          m_StreamsCountChanged = true;
        }
      }
      else
      {
        if (m_Streams.OnStreamSetProperty(Timestamp, ID, StringHelper.Utf8ToString(rawPName), rawPValue))
        {
          m_StreamsCountChanged = true;
        }
      }

      if (m_ConnectZalvevanState == RemoteState.Connected)
      {
        lock (m_StreamsContentChanged)
        {
          m_StreamsContentChanged.Add(ID);
        }
      }
    }

    private void OnStreamClearProperty(UInt64 Timestamp, UInt32 ID, IntPtr PropertyName, UInt32 PropertyNameSize)
    {
      var rawPName = new byte[PropertyNameSize];
      Marshal.Copy(PropertyName, rawPName, 0, (int)PropertyNameSize);

      // A true return marks the stream count as changed, as when a property is set.
      if (m_Streams.OnStreamClearProperty(Timestamp, ID, StringHelper.Utf8ToString(rawPName)))
      {
        m_StreamsCountChanged = true;
      }

      if (m_ConnectZalvevanState == RemoteState.Connected)
      {
        lock (m_StreamsContentChanged)
        {
          m_StreamsContentChanged.Add(ID);
        }
      }
    }

    private void OnSessionInfo(ref Wrapper.TraceSession Session)
    {
      // Every session is passed to the manager. Update says whether it is a change to a known
      // session or a new one, which decides which flag is raised.
      m_SessionMgr.Add(Session);

      if (Session.IsSSCA)
      {
        // An SSCA session changes the endpoint label used by the expert result tab.
        ExpertResultTab.ProductEndpointName = Properties.Resources.NodeSSCAText;
      }

      if (Session.Update)
      {
        m_SessionUpdateRequired = true;
      }
      else
      {
        m_SessionCountChanged = true;
      }
    }

    private void OnTagDefinitionSetInfo(ref Wrapper.TraceTagDefinitionSet DefinitionSet)
    {
      m_SessionMgr.AddTagDefinitionSet(DefinitionSet);
    }

    private void OnSystemInfo(ref Wrapper.TraceSystemInfo Info)
    {
      // Sets the marked system identifier for the stream manager, then stores the system info in
      // the system manager.
      m_Streams.MarkedSystemIdentifier = Info.SystemIdentifier;
      m_SystemMgr.SetSystemInfo(Info);
      m_SystemViewUpdateRequired = true;

      // A virtualization type outside these three cases leaves the previous text in place.
      switch (Info.VirtualizationType)
      {
        case Wrapper.TraceVmType.Unknown:
          m_UsedVirtualization = Properties.Resources.SystemOverviewVmModeUnknown;
          break;
        case Wrapper.TraceVmType.None:
          m_UsedVirtualization = Properties.Resources.SystemOverviewVmModeNone;
          break;
        case Wrapper.TraceVmType.Active:
          m_UsedVirtualization = StringHelper.Utf8ToString(Info.VirtualizationName);
          break;
      }

      m_ProductInformationChanged = true;
    }

    private void OnSystemFirewallInfo(ref Wrapper.TraceFirewallInfo Info)
    {
      // The manager returns a node only when the tree needs a new entry, and that entry is queued
      // under its root on the UI thread. The refresh flag is set in every case, and the same
      // pattern follows in the handlers below.
      var node = m_SystemMgr.UpdateSystemFirewall(Info);
      if (node != null)
      {
        BeginInvoke(new InsertInSystemTreeHandler(InsertInSystemTree), m_SystemMgr.ActiveConfiguration, SystemInfoType.SystemFirewallRoot, node);
      }
      m_SystemViewUpdateRequired = true;
    }

    private void OnLicenseInfo(ref Wrapper.TraceLicense License)
    {
      var node = m_SystemMgr.UpdateLicense(License);
      if (node != null)
      {
        BeginInvoke(new InsertInSystemTreeHandler(InsertInSystemTree), m_SystemMgr.ActiveConfiguration, SystemInfoType.LicenseRoot, node);
      }
      m_SystemViewUpdateRequired = true;
    }

    private void OnCertificateInfo(ref Wrapper.TraceCertificate Certificate)
    {
      var node = m_SystemMgr.UpdateCertificate(Certificate);
      if (node != null)
      {
        BeginInvoke(new InsertInSystemTreeHandler(InsertInSystemTree), m_SystemMgr.ActiveConfiguration, SystemInfoType.CertificateRoot, node);
      }
      m_SystemViewUpdateRequired = true;
    }

    private void OnRouteInfo(ref Wrapper.TraceRoute Route, bool ResetDomains)
    {
      // A reset clears the stored routes and queues removal of the tree's route children. Queued
      // calls run in posting order, so the removal runs before the inserts below.
      if (ResetDomains)
      {
        m_SystemMgr.ResetRoutes();
        BeginInvoke(new RemoveChildsFromSystemTreeHandler(RemoveChildsFromSystemTree), SystemInfoType.RouteDomainRoot);
      }

      ISystemInfo details;
      var node = m_SystemMgr.UpdateRoute(Route, out details);
      // Here the tree update and the refresh flag depend on details, while node is only attached
      // under details by tag when it is present.
      if (details != null)
      {
        BeginInvoke(new InsertInSystemTreeHandler(InsertInSystemTree), m_SystemMgr.ActiveConfiguration, SystemInfoType.RouteDomainRoot, details);

        if (node != null)
        {
          BeginInvoke(new InsertInSystemTreeByTagHandler(InsertInSystemTreeByTag), details, node);
        }
        
        m_SystemViewUpdateRequired = true;
      }
    }

    private void OnNodeInfo(ref Wrapper.TraceNode Node)
    {
      var node = m_SystemMgr.UpdateNode(Node);
      if (node != null)
      {
        BeginInvoke(new InsertInSystemTreeHandler(InsertInSystemTree), m_SystemMgr.ActiveConfiguration, SystemInfoType.NodeRoot, node);
      }
      m_SystemViewUpdateRequired = true;
    }

    private void OnProxyInfo(ref Wrapper.TraceProxy Proxy)
    {
      var node = m_SystemMgr.UpdateProxies(Proxy);
      if (node != null)
      {
        BeginInvoke(new InsertInSystemTreeHandler(InsertInSystemTree), m_SystemMgr.ActiveConfiguration, SystemInfoType.ProxyRoot, node);
      }
      m_SystemViewUpdateRequired = true;
    }

    private void OnRegistrationInfo(ref Wrapper.TraceRegistration Registration)
    {
      // The public registrar address is shown, with a fall back to the plain registrar address
      // when it is empty. The not-registered state is passed as the negated IsRegistered.
      var registrarPublicAddress = StringHelper.Utf8ToString(Registration.RegistrarPublicAddress);
      var registrarAddr = StringHelper.Utf8ToString(Registration.RegistrarAddress);

      var regInfo = new RegistrationInfo(Registration.NodeIdentifier, StringHelper.Utf8ToString(Registration.NodeName),
        Registration.Identifier, string.IsNullOrEmpty(registrarPublicAddress) ? registrarAddr : registrarPublicAddress, 
        Registration.SipUaRegistrationStreamIndex, (int)Registration.RegistrationErrors, !Registration.IsRegistered, false);

      // Queued under lock for code outside these callbacks to consume.
      lock (m_NewRegistrationList)
      {
        m_NewRegistrationList.Add(regInfo);
      }
    }

    private void OnRegisteredClientInfo(ref Wrapper.TraceRegisteredClient Client)
    {
      var dialstring = StringHelper.Utf8ToString(Client.RegisteredDialString);
      // Clients without a dial string are skipped. With a display name, "100" and "Desk" give "100
      // (Desk)".
      if (!string.IsNullOrEmpty(dialstring))
      {
        var displayName = StringHelper.Utf8ToString(Client.RegisteredDisplayName);
        if (!string.IsNullOrEmpty(displayName))
        {
          dialstring += " (" + displayName + ")";
        }

        // An ended client is passed as a count of 1 in the errors position, and a running one as
        // 0.
        var regInfo = new RegistrationInfo(Client.RegistrarIdentifier, StringHelper.Utf8ToString(Client.RegistrarName),
          Client.Identifier, dialstring,
          Client.RegistrarRegistrationStreamIndex, Client.IsEnded ? 1 : 0, false, Client.IsWebRtcClient);

        lock (m_NewRegistrarList)
        {
          m_NewRegistrarList.Add(regInfo);
        }
      }
    }

    private void OnRegisteredUcmaEndpointInfo(ref Wrapper.TraceUcmaRegisteredEndpoint Endpoint)
    {
      // Updates the node's endpoint data only. There is no tree insert and no refresh flag.
      m_SystemMgr.UpdateNodeUcmaEndpoint(Endpoint);
    }

    private void OnLdapConnectionInfo(ref Wrapper.TraceLdapConnection Connection)
    {
      // Same insert pattern as the other system handlers, placed under the LDAP connection root.
      var node = m_SystemMgr.UpdateLdapConnection(Connection);
      if (node != null)
      {
        BeginInvoke(new InsertInSystemTreeHandler(InsertInSystemTree), m_SystemMgr.ActiveConfiguration, SystemInfoType.LdapConnectionRoot, node);
      }
      m_SystemViewUpdateRequired = true;
    }

    private void OnDialStringDirectoryInfo(ref Wrapper.TraceDialStringDirectory Directory)
    {
      // Same pattern, placed under the dial string directory root.
      var node = m_SystemMgr.UpdateDialStringDirectory(Directory);
      if (node != null)
      {
        BeginInvoke(new InsertInSystemTreeHandler(InsertInSystemTree), m_SystemMgr.ActiveConfiguration, SystemInfoType.DialStringDirectoryRoot, node);
      }
      m_SystemViewUpdateRequired = true;
    }

    private void OnRouteSupervisionInfo(ref Wrapper.TraceRouteSupervision Supervision)
    {
      // Same pattern, placed under the route supervisor root.
      var node = m_SystemMgr.UpdateRouteSupervisor(Supervision);
      if (node != null)
      {
        BeginInvoke(new InsertInSystemTreeHandler(InsertInSystemTree), m_SystemMgr.ActiveConfiguration, SystemInfoType.RouteSupervisorRoot, node);
      }
      m_SystemViewUpdateRequired = true;
    }

    private void OnNetworkInterfaceInfo(ref Wrapper.TraceNetworkInterface NwInterface)
    {
      // Same pattern, placed under the system network interface root.
      var node = m_SystemMgr.UpdateSystemNetworkInterface(NwInterface);
      if (node != null)
      {
        BeginInvoke(new InsertInSystemTreeHandler(InsertInSystemTree), m_SystemMgr.ActiveConfiguration, SystemInfoType.SystemNetworkInterfaceRoot, node);
      }
      m_SystemViewUpdateRequired = true;
    }
  }
}
