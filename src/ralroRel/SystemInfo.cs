/*
 * Collects the summary rows shown for a loaded trace, each a name, a text value and a Normal,
 * Warning or Error state, and passes per-section updates on to a list of Configuration objects, of
 * which every shown member addresses the last one. Setters and Update methods turn raw trace
 * values (epoch seconds, byte counts, flags, and counters read back from the active Configuration)
 * into display text and a state, then hand them to Add. Add replaces the row with the same name or
 * appends a new one, under a lock on m_Items. Items gives callers a copy of that list. Clear
 * returns the object to a single empty Configuration and rebuilds the starting rows, and
 * DisplayFromUtc re-runs the three time setters so their rows pick up a new offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralroRel.Properties;
using CustomControls;

namespace ralroRel
{
  partial class SystemInfo : ISystemInfo, ISystemConfiguration
  {
    /// <summary>
    /// Raw Unix epoch seconds as received from the trace; the display offset is added only when a
    /// row is formatted, never stored here.
    /// </summary>
    private ulong m_ServiceStart = 0;
    private ulong m_TraceStart = 0;
    private ulong m_TraceEnd = 0;
    /// <summary>
    /// Set only by ConfigData when it receives Included and reset only by Clear, so a later
    /// Excluded assignment changes the row text but leaves this true; read through HasConfigData.
    /// </summary>
    private bool m_ConfigIncluded = false;
    /// <summary>
    /// Offset in seconds added to each epoch time before it is formatted; it is an int added to a
    /// double, so a negative offset moves the shown time back.
    /// </summary>
    private int m_DisplayFromUtc = 0;
    /// <summary>
    /// These four back setters that write a row only when the value changes, so assigning the
    /// initial 0 adds no row.
    /// </summary>
    private uint m_PeakCpuLoad = 0;
    private uint m_PeakMemoryLoad = 0;
    private ulong m_TotalMemory = 0;
    private ulong m_MinimumMemory = 0;
    /// <summary>
    /// True only after Marked was set to Included; while true, UpdateEnded skips its zero-count
    /// errors.
    /// </summary>
    private bool m_Marked = false;

    /// <summary>
    /// Rows in first-insertion order; Add never appends a second row under a name it already finds,
    /// so updating a value keeps the row's position.
    /// </summary>
    private List<SystemInfoItem>      m_Items = new List<SystemInfoItem>();
    /// <summary>
    /// Every forwarding member uses the last entry. The constructor and Clear each start this list
    /// with one new Configuration, so the index Count - 1 is valid after either.
    /// </summary>
    private List<Configuration>  m_Configurations = new List<Configuration>();

    /// <summary>
    /// Creates the single starting Configuration, then calls FillItemList(false); Clear repeats the
    /// same pair of steps.
    /// </summary>
    public SystemInfo() {
      m_Configurations.Add(new Configuration());
      FillItemList(false);
    }

    /// <summary>
    /// Builds a new list while holding the lock, so a caller can enumerate it while another thread
    /// keeps adding rows. The SystemInfoItem objects are shared with m_Items, not copied, so later
    /// value changes still show through.
    /// </summary>
    public List<ISystemInfoItem> Items {
      get {
        lock (m_Items)
          return new List<ISystemInfoItem>(from o in m_Items select (o as ISystemInfoItem));
      }
    }

    public SystemInfoType Type {
      get {
        return SystemInfoType.SystemInformation;
      }
    }

    public string Name {
      get {
        return ralroRel.Properties.Resources.SystemRoot;
      }
    }

    public bool Modified {
      get {
        return true;
      }
    }

    /// <summary>
    /// Each call takes a fresh Items snapshot, so the answer reflects the rows present at that
    /// moment.
    /// </summary>
    public bool ContainsError {
      get {
        return IsErrorInList(Items);
      }
    }

    public bool ContainsWarning {
      get {
        return IsWarningInList(Items);
      }
    }

    public string BaseStreamName {
      get {
        return "";
      }
    }

    public int BaseStreamIndex {
      get {
        return 0;
      }
    }

    public long BaseStreamTimestamp {
      get {
        return 0;
      }
    }

    public int DisplayFromUtc {
      get {
        return m_DisplayFromUtc;
      }
      // Stores the offset, pushes it into every Configuration, then re-renders the three time
      // rows.
      set {
        m_DisplayFromUtc = value;

        foreach (Configuration c in m_Configurations) {
          c.DisplayFromUtc = value;
        }

        // Assigning each time property to itself re-runs its setter, which formats the stored
        // seconds again with the new offset. For example, trace start 86400 with offset 3600 is
        // redrawn as 1970-01-02 01:00:00. Without these lines the rows would keep the old text
        // until the next time value arrived.
        StartTimeProduct = StartTimeProduct;
        StartTimeTrace   = StartTimeTrace;
        EndTimeTrace     = EndTimeTrace;
      }
    }

    /// <summary>
    /// The newest Configuration; every forwarding member below reads or writes only this one.
    /// </summary>
    public ISystemInfo ActiveConfiguration {
      get {
        return m_Configurations [m_Configurations.Count - 1];
      }
    }

    /// <summary>
    /// The section properties and Update methods that follow forward to the active Configuration.
    /// Those that also write a summary row read its refreshed counters after the forward, so the
    /// forward has to come first.
    /// </summary>
    public ISystemInfo SystemFirewalls {
      get {
        return m_Configurations [m_Configurations.Count - 1].SystemFirewalls;
      }
    }

    public ISystemInfo SystemDisks {
      get {
        return m_Configurations [m_Configurations.Count - 1].SystemDisks;
      }
    }

    public ISystemInfo SystemNetworkInterfaces {
      get {
        return m_Configurations [m_Configurations.Count - 1].SystemNetworkInterfaces;
      }
    }

    public ISystemInfo SystemAdditionalInfo {
      get {
        return m_Configurations [m_Configurations.Count - 1].SystemAdditionalInfo;
      }
    }

    public ISystemInfo Nodes {
      get {
        return m_Configurations [m_Configurations.Count - 1].Nodes;
      }
    }

    public ISystemInfo RoutingDomains {
      get {
        return m_Configurations [m_Configurations.Count - 1].RoutingDomains;
      }
    }

    public ISystemInfo Proxies {
      get {
        return m_Configurations [m_Configurations.Count - 1].Proxies;
      }
    }

    public ISystemInfo Licenses {
      get {
        return m_Configurations [m_Configurations.Count - 1].Licenses;
      }
    }

    public ISystemInfo Certificates {
      get {
        return m_Configurations [m_Configurations.Count - 1].Certificates;
      }
    }

    public ISystemInfo LdapConnections {
      get {
        return m_Configurations [m_Configurations.Count - 1].LdapConnections;
      }
    }

    public ISystemInfo DialStringDirectories {
      get {
        return m_Configurations [m_Configurations.Count - 1].DialStringDirectories;
      }
    }

    public ISystemInfo RouteSupervisors {
      get {
        return m_Configurations [m_Configurations.Count - 1].RouteSupervisors;
      }
    }


    public ISystemInfo UpdateSystemFirewall(NativeCode.Wrapper.TraceFirewallInfo Data) {
      return m_Configurations [m_Configurations.Count - 1].UpdateSystemFirewall(Data);
    }

    public ISystemInfo UpdateSystemDisk(NativeCode.Wrapper.TraceDiskInfo Data) {
      return m_Configurations [m_Configurations.Count - 1].UpdateSystemDisk(Data);
    }

    public ISystemInfo UpdateSystemNetworkInterface(NativeCode.Wrapper.TraceNetworkInterface Data) {
      return m_Configurations [m_Configurations.Count - 1].UpdateSystemNetworkInterface(Data);
    }

    public ISystemInfo UpdateSystemAdditionalInfo(List<ISystemAdditionalInfo> Items) {
      return m_Configurations [m_Configurations.Count - 1].UpdateSystemAdditionalInfo(Items);
    }

    /// <summary>
    /// Forwards the node, then rebuilds three overview rows from the counters the active
    /// Configuration now holds.
    /// </summary>
    public ISystemInfo UpdateNode(NativeCode.Wrapper.TraceNode Data) {
      ISystemInfo Ret = m_Configurations [m_Configurations.Count - 1].UpdateNode(Data);

      UInt32 Errors = m_Configurations [m_Configurations.Count - 1].NodeNetworkErrors;
      bool AllUp = m_Configurations [m_Configurations.Count - 1].NodeNetworkAllUp;
      // Zero network errors gives Normal. Errors while every node network is up gives Warning, and
      // errors otherwise give Error; so 2 errors with AllUp true shows Warning, and 2 errors with
      // AllUp false shows Error.
      Add(ralroRel.Properties.Resources.SystemOverviewNetworkError, Errors.ToString(), (SystemInfoItem.ItemState)((Errors == 0) ? SystemInfoItem.ItemState.Normal : ((Errors != 0) && AllUp) ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Error));

      Errors = m_Configurations [m_Configurations.Count - 1].NodeRegistrationErrors;
      // Any registration error counts as Error, with no warning level; the node count row is
      // always Normal here, and UpdateEnded may later turn a zero count into Error.
      Add(ralroRel.Properties.Resources.SystemOverviewRegistrationError, Errors.ToString(), (SystemInfoItem.ItemState)((Errors == 0) ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error));
      Add(ralroRel.Properties.Resources.SystemOverviewNodeCount, m_Configurations [m_Configurations.Count - 1].NodeCount.ToString(), SystemInfoItem.ItemState.Normal);

      return Ret;
    }

    public void UpdateNodeUcmaEndpoint(NativeCode.Wrapper.TraceUcmaRegisteredEndpoint Endpoint) {
      m_Configurations [m_Configurations.Count - 1].UpdateNodeUcmaEndpoint(Endpoint);
    }

    /// <summary>
    /// OwningDomain is whatever the active Configuration reports for the route; this method only
    /// passes it through and refreshes the route count row.
    /// </summary>
    public ISystemInfo UpdateRoute(NativeCode.Wrapper.TraceRoute Data, out ISystemInfo OwningDomain) {
      ISystemInfo Ret = m_Configurations [m_Configurations.Count - 1].UpdateRoute(Data, out OwningDomain);
      Add(ralroRel.Properties.Resources.SystemOverviewRouteCount, m_Configurations [m_Configurations.Count - 1].RouteCount.ToString(), SystemInfoItem.ItemState.Normal);

      return Ret;
    }

    /// <summary>
    /// The count row is rewritten after the reset so it does not keep showing the count from
    /// before.
    /// </summary>
    public void ResetRoutes() {
      m_Configurations [m_Configurations.Count - 1].ResetRoutes();
      Add(ralroRel.Properties.Resources.SystemOverviewRouteCount, m_Configurations [m_Configurations.Count - 1].RouteCount.ToString(), SystemInfoItem.ItemState.Normal);
    }

    public ISystemInfo UpdateProxies(NativeCode.Wrapper.TraceProxy Data) {
      return m_Configurations [m_Configurations.Count - 1].UpdateProxy(Data);
    }

    public ISystemInfo UpdateLicense(NativeCode.Wrapper.TraceLicense Data) {
      ISystemInfo Ret = m_Configurations [m_Configurations.Count - 1].UpdateLicense(Data);

      // No installed licenses makes that row Error, and any invalid license makes the second row
      // Error; for example, 3 installed and 1 invalid shows Normal and Error.
      uint AvailableLicenses = m_Configurations [m_Configurations.Count - 1].InstalledLicenses;
      uint ErrorLicenses = m_Configurations [m_Configurations.Count - 1].InvalidLicenses;
      Add(ralroRel.Properties.Resources.SystemOverviewInstalledLicenses, AvailableLicenses.ToString(), (SystemInfoItem.ItemState)((AvailableLicenses != 0) ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error));
      Add(ralroRel.Properties.Resources.SystemOverviewErrorLicenses, ErrorLicenses.ToString(), (SystemInfoItem.ItemState)((ErrorLicenses == 0) ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error));

      return Ret;
    }

    public ISystemInfo UpdateCertificate(NativeCode.Wrapper.TraceCertificate Data) {
      ISystemInfo Ret = m_Configurations [m_Configurations.Count - 1].UpdateCertificate(Data);

      uint AvailableCertificate = m_Configurations [m_Configurations.Count - 1].InstalledCertificates;
      uint ErrorCertificates = m_Configurations [m_Configurations.Count - 1].InvalidCertificates;
      // Unlike licenses, zero installed certificates stays Normal; only invalid certificates raise
      // Error.
      Add(ralroRel.Properties.Resources.SystemOverviewInstalledCertificates, AvailableCertificate.ToString(), SystemInfoItem.ItemState.Normal);
      Add(ralroRel.Properties.Resources.SystemOverviewErrorCertificates, ErrorCertificates.ToString(), (SystemInfoItem.ItemState)((ErrorCertificates == 0) ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error));

      return Ret;
    }

    public ISystemInfo UpdateLdapConnection(NativeCode.Wrapper.TraceLdapConnection Data) {
      ISystemInfo Ret = m_Configurations [m_Configurations.Count - 1].UpdateLdapConnection(Data);
      Add(ralroRel.Properties.Resources.SystemOverviewLdapConnectionCount, m_Configurations [m_Configurations.Count - 1].LdapConnectionCount.ToString(), SystemInfoItem.ItemState.Normal);

      return Ret;
    }

    public ISystemInfo UpdateDialStringDirectory(NativeCode.Wrapper.TraceDialStringDirectory Data) {
      ISystemInfo Ret = m_Configurations [m_Configurations.Count - 1].UpdateDialStringDirectory(Data);
      Add(ralroRel.Properties.Resources.SystemOverviewDialStringDirectoryCount, m_Configurations [m_Configurations.Count - 1].DialStringDirectoryCount.ToString(), SystemInfoItem.ItemState.Normal);

      return Ret;
    }

    public ISystemInfo UpdateRouteSupervisor(NativeCode.Wrapper.TraceRouteSupervision Data) {
      ISystemInfo Ret = m_Configurations [m_Configurations.Count - 1].UpdateRouteSupervisor(Data);
      Add(ralroRel.Properties.Resources.SystemOverviewRouteSupervisorCount, m_Configurations [m_Configurations.Count - 1].RouteSupervisorsCount.ToString(), SystemInfoItem.ItemState.Normal);

      return Ret;
    }

    /// <summary>
    /// Runs once the updates are done. It flags a zero count of licenses, nodes or routes as Error,
    /// but only when ProductIsAnynode is true and the trace is not marked. Because Add replaces
    /// rows by name, this covers the case where no record of that kind ever arrived, and it
    /// overrides the Normal state UpdateNode gave a zero node count.
    /// </summary>
    public void UpdateEnded(bool ProductIsAnynode) {
      if ((m_Configurations [m_Configurations.Count - 1].InstalledLicenses == 0) && ProductIsAnynode && !m_Marked) {
        Add(ralroRel.Properties.Resources.SystemOverviewInstalledLicenses, "0", SystemInfoItem.ItemState.Error);
      }

      if ((m_Configurations [m_Configurations.Count - 1].NodeCount == 0) && ProductIsAnynode && !m_Marked) {
        Add(ralroRel.Properties.Resources.SystemOverviewNodeCount, "0", SystemInfoItem.ItemState.Error);
      }

      if ((m_Configurations [m_Configurations.Count - 1].RouteCount == 0) && ProductIsAnynode && !m_Marked) {
        Add(ralroRel.Properties.Resources.SystemOverviewRouteCount, "0", SystemInfoItem.ItemState.Error);
      }
    }

    public void EnableApplicationInformation() {
      FillItemList(true);
    }

    /// <summary>
    /// The time setters run before m_Items.Clear, so the empty rows they write are discarded with
    /// the rest. StartTimeTrace = 0 also reaches the old active Configuration before the list is
    /// replaced.
    /// </summary>
    public void Clear() {
      StartTimeProduct = 0;
      StartTimeTrace = 0;
      EndTimeTrace = 0;
      m_Items.Clear();
      // These fields are reset directly rather than through their setters, so no rows are written
      // and the next non-zero value passes the change check.
      m_PeakCpuLoad = 0;
      m_PeakMemoryLoad = 0;
      m_TotalMemory = 0;
      m_MinimumMemory = 0;
      m_Marked = false;
      // The new Configuration receives the current offset by hand, because m_DisplayFromUtc is
      // kept across Clear while the old Configurations are dropped.
      m_Configurations.Clear();
      m_Configurations.Add(new Configuration());
      m_Configurations [0].DisplayFromUtc = m_DisplayFromUtc;
      FillItemList(false);
      m_ConfigIncluded = false;
    }

    /// <summary>
    /// Besides the product row, this refreshes the row showing how many Configurations are held at
    /// the moment the name is set.
    /// </summary>
    public string ProductName {
      set {
        Add (ralroRel.Properties.Resources.SystemOverviewProduct, value, SystemInfoItem.ItemState.Normal);
        Add (ralroRel.Properties.Resources.SystemOverviewConfigCount, m_Configurations.Count.ToString(), SystemInfoItem.ItemState.Normal);
      }
    }

    public string ProductVersion {
      set {
        Add (ralroRel.Properties.Resources.SystemOverviewProductVersion, value, SystemInfoItem.ItemState.Normal);
      }
    }

    public string Hardware {
      set {
        Add (ralroRel.Properties.Resources.SystemOverviewHardware, value, SystemInfoItem.ItemState.Normal);
      }
    }

    public string CpuInfo {
      set {
        Add (ralroRel.Properties.Resources.SystemOverviewCpuInfo, value, SystemInfoItem.ItemState.Normal);
      }
    }

    public string OperatingSystem {
      set {
        Add (ralroRel.Properties.Resources.SystemOverviewOperatingSystem, value, SystemInfoItem.ItemState.Normal);
      }
    }

    public string OperatingSystemInfo {
      set {
        Add (ralroRel.Properties.Resources.SystemOverviewOperatingSystemInfo, value, SystemInfoItem.ItemState.Normal);
      }
    }

    public string ComputerName {
      set {
        Add (ralroRel.Properties.Resources.SystemOverviewComputerName, value, SystemInfoItem.ItemState.Normal);
      }
    }

    public string ApplicationName {
      set {
        Add (ralroRel.Properties.Resources.SystemOverviewApplicationName, value, SystemInfoItem.ItemState.Normal);
      }
    }

    public string ApplicationId {
      set {
        Add (ralroRel.Properties.Resources.SystemOverviewApplicationId, value, SystemInfoItem.ItemState.Normal);
      }
    }

    public string ApplicationVersion {
      set {
        Add (ralroRel.Properties.Resources.SystemOverviewApplicationVersion, value, SystemInfoItem.ItemState.Normal);
      }
    }

    public uint PeakCpuLoad {
      get {
        return m_PeakCpuLoad;
      }
      set {
        // The row is written only on a change. The value is shown with the percent text appended,
        // so 85 becomes "85" plus SystemInfoPercent.
        if (m_PeakCpuLoad != value) {
          m_PeakCpuLoad = value;
          Add(ralroRel.Properties.Resources.SystemOverviewPeakCpuLoad, m_PeakCpuLoad.ToString() + ralroRel.Properties.Resources.SystemInfoPercent, SystemInfoItem.ItemState.Normal);
        }
      }
    }

    public uint PeakMemoryLoad {
      get {
        return m_PeakMemoryLoad;
      }
      set {
        if (m_PeakMemoryLoad != value) {
          m_PeakMemoryLoad = value;
          Add(ralroRel.Properties.Resources.SystemOverviewPeakMemoryLoad, m_PeakMemoryLoad.ToString() + ralroRel.Properties.Resources.SystemInfoPercent, SystemInfoItem.ItemState.Normal);
        }
      }
    }

    public ulong TotalMemory {
      get {
        return m_TotalMemory;
      }
      // Values above 1 GiB (1073741824) are shown in whole GiB, and smaller ones in whole MiB,
      // using truncating integer division. So 3221225472 shows 3, 1610612736 (1.5 GiB) shows 1,
      // and exactly 1073741824 is not above the limit and shows 1024 in the MiB unit.
      set {
        if (m_TotalMemory != value) {
          m_TotalMemory = value;
          if (m_TotalMemory > 1024*1024*1024) {
            Add(ralroRel.Properties.Resources.SystemOverviewTotalMemory, (m_TotalMemory / (1024*1024*1024)).ToString() + ralroRel.Properties.Resources.SystemInfoGigaByte, SystemInfoItem.ItemState.Normal);
          } else {
            Add(ralroRel.Properties.Resources.SystemOverviewTotalMemory, (m_TotalMemory / (1024*1024)).ToString() + ralroRel.Properties.Resources.SystemInfoMegaByte, SystemInfoItem.ItemState.Normal);
          }
        }
      }
    }

    public ulong MinimumMemory {
      get {
        return m_MinimumMemory;
      }
      set {
        if (m_MinimumMemory != value) {
          m_MinimumMemory = value;
          // Same scaling as TotalMemory: whole GiB above 1073741824, whole MiB otherwise, written
          // only on change.
          if (m_MinimumMemory > 1024*1024*1024) {
            Add(ralroRel.Properties.Resources.SystemOverviewMinimumMemory, (m_MinimumMemory / (1024*1024*1024)).ToString() + ralroRel.Properties.Resources.SystemInfoGigaByte, SystemInfoItem.ItemState.Normal);
          } else {
            Add(ralroRel.Properties.Resources.SystemOverviewMinimumMemory, (m_MinimumMemory / (1024*1024)).ToString() + ralroRel.Properties.Resources.SystemInfoMegaByte, SystemInfoItem.ItemState.Normal);
          }
        }
      }
    }

    public ulong StartTimeProduct {
      get {
        return m_ServiceStart;
      }
      // Always writes the row, with no change check, which is what the self-assignment in
      // DisplayFromUtc relies on. Zero means no time and gives an empty value.
      set {
        m_ServiceStart = value;
        if (m_ServiceStart != 0) {
          // Epoch seconds plus the offset give the shown time: culture-dependent short date plus
          // 24-hour HH:mm:ss. For example, 0 seconds would be 1970-01-01 00:00:00, but zero is
          // handled by the empty branch.
          DateTime startMark = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_ServiceStart + m_DisplayFromUtc);
          Add(ralroRel.Properties.Resources.SystemOverviewServiceStart, startMark.ToShortDateString() + " " + startMark.ToString("HH:mm:ss"), SystemInfoItem.ItemState.Normal);
        } else {
          Add(ralroRel.Properties.Resources.SystemOverviewServiceStart, "", SystemInfoItem.ItemState.Normal);
        }
      }
    }

    public ulong StartTimeTrace {
      get {
        return m_TraceStart;
      }
      set {
        m_TraceStart = value;
        // The active Configuration receives the raw seconds without the display offset.
        m_Configurations [m_Configurations.Count - 1].StartTime = value;
        if (m_TraceStart != 0) {
          DateTime startMark = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_TraceStart + m_DisplayFromUtc);
          Add(ralroRel.Properties.Resources.SystemOverviewTraceStart, startMark.ToShortDateString() + " " + startMark.ToString("HH:mm:ss"), SystemInfoItem.ItemState.Normal);
        } else {
          Add(ralroRel.Properties.Resources.SystemOverviewTraceStart, "", SystemInfoItem.ItemState.Normal);
        }
      }
    }

    public ulong EndTimeTrace {
      get {
        return m_TraceEnd;
      }
      // Same conversion as StartTimeTrace, but nothing is passed to the Configuration.
      set {
        m_TraceEnd = value;
        if (m_TraceEnd != 0) {
          DateTime startMark = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_TraceEnd + m_DisplayFromUtc);
          Add(ralroRel.Properties.Resources.SystemOverviewTraceEnd, startMark.ToShortDateString() + " " + startMark.ToString("HH:mm:ss"), SystemInfoItem.ItemState.Normal);
        } else {
          Add(ralroRel.Properties.Resources.SystemOverviewTraceEnd, "", SystemInfoItem.ItemState.Normal);
        }
      }
    }

    public NativeCode.Wrapper.TraceFlags Marked {
      // Only Included reads back as Included; Excluded and any other value both read back as
      // Excluded.
      get {
        if (m_Marked) {
          return NativeCode.Wrapper.TraceFlags.Included;
        } else {
          return NativeCode.Wrapper.TraceFlags.Excluded;
        }
      }
      set {
        m_Marked = value == NativeCode.Wrapper.TraceFlags.Included;
        // The row separates three cases: Excluded shows No, Included shows Yes, and any other flag
        // value shows Unknown, although m_Marked is false for both non-Included cases.
        Add(ralroRel.Properties.Resources.SystemOverviewTraceMarked, ((value == NativeCode.Wrapper.TraceFlags.Excluded) ? ralroRel.Properties.Resources.TraceOptionNo : ((value == NativeCode.Wrapper.TraceFlags.Included) ? ralroRel.Properties.Resources.TraceOptionYes : ralroRel.Properties.Resources.TraceOptionUnknown)), SystemInfoItem.ItemState.Normal);
      }
    }

    public NativeCode.Wrapper.TraceFlags Payload {
      set {
        // Payload and HighVolume map Excluded, Included and any other value to three different
        // texts.
        Add(ralroRel.Properties.Resources.SystemOverviewTracePayload, ((value == NativeCode.Wrapper.TraceFlags.Excluded) ? ralroRel.Properties.Resources.TraceOptionExcluded : ((value == NativeCode.Wrapper.TraceFlags.Included) ? ralroRel.Properties.Resources.TraceOptionIncluded : ralroRel.Properties.Resources.TraceOptionUnknown)), SystemInfoItem.ItemState.Normal);
      }
    }

    public NativeCode.Wrapper.TraceFlags HighVolume {
      set {
        Add(ralroRel.Properties.Resources.SystemOverviewTraceHighVolume, ((value == NativeCode.Wrapper.TraceFlags.Excluded) ? ralroRel.Properties.Resources.TraceOptionExcluded : ((value == NativeCode.Wrapper.TraceFlags.Included) ? ralroRel.Properties.Resources.TraceOptionIncluded : ralroRel.Properties.Resources.TraceOptionUnknown)), SystemInfoItem.ItemState.Normal);
      }
    }

    public NativeCode.Wrapper.TraceFlags ConfigData {
      set {
        // Only Included sets m_ConfigIncluded; an unknown flag is shown as Excluded here.
        if (value == NativeCode.Wrapper.TraceFlags.Included) {
          m_ConfigIncluded = true;
          Add(ralroRel.Properties.Resources.SystemOverviewTraceConfigData, ralroRel.Properties.Resources.TraceOptionIncluded, SystemInfoItem.ItemState.Normal);
        } else {
          Add(ralroRel.Properties.Resources.SystemOverviewTraceConfigData, ralroRel.Properties.Resources.TraceOptionExcluded, SystemInfoItem.ItemState.Normal);
        }
      }
    }

    public bool HasConfigData {
      get {
        return m_ConfigIncluded;
      }
    }

    public NativeCode.Wrapper.TraceFlags ConfigDefaultData {
      set {
        // Two-way mapping: anything other than Included, including an unknown flag, is shown as
        // Excluded.
        Add(ralroRel.Properties.Resources.SystemOverviewTraceConfigDefaults, ((value == NativeCode.Wrapper.TraceFlags.Included) ? ralroRel.Properties.Resources.TraceOptionIncluded : ralroRel.Properties.Resources.TraceOptionExcluded), SystemInfoItem.ItemState.Normal);
      }
    }

    public NativeCode.Wrapper.TraceFlags ConfigPrivateData {
      set {
        Add(ralroRel.Properties.Resources.SystemOverviewTraceConfigPrivate, ((value == NativeCode.Wrapper.TraceFlags.Included) ? ralroRel.Properties.Resources.TraceOptionIncluded : ralroRel.Properties.Resources.TraceOptionExcluded), SystemInfoItem.ItemState.Normal);
      }
    }

    public string FilterResult {
      set {
        // An empty string means no filter and shows the not-active text; any other value is shown
        // as given.
        Add(ralroRel.Properties.Resources.SystemOverviewLoadFilterResult, ((value.Equals("")) ? ralroRel.Properties.Resources.SystemOverviewLoadFilterNotActive : value), SystemInfoItem.ItemState.Normal);
      }
    }

    public string FilterNumber {
      set {
        Add(ralroRel.Properties.Resources.SystemOverviewLoadFilterNumber, ((value.Equals("")) ? ralroRel.Properties.Resources.SystemOverviewLoadFilterNotActive : value), SystemInfoItem.ItemState.Normal);
      }
    }

    public string FilterDate {
      set {
        Add(ralroRel.Properties.Resources.SystemOverviewLoadFilterDate, ((value.Equals("")) ? ralroRel.Properties.Resources.SystemOverviewLoadFilterNotActive : value), SystemInfoItem.ItemState.Normal);
      }
    }

    public bool FilterPayload {
      set {
        // The bool filters only switch between the active and not-active texts.
        Add(ralroRel.Properties.Resources.SystemOverviewLoadFilterPayload, value ? ralroRel.Properties.Resources.SystemOverviewLoadFilterActive : ralroRel.Properties.Resources.SystemOverviewLoadFilterNotActive, SystemInfoItem.ItemState.Normal);
      }
    }

    public bool FilterRTP {
      set {
        Add(ralroRel.Properties.Resources.SystemOverviewLoadFilterRTP, value ? ralroRel.Properties.Resources.SystemOverviewLoadFilterActive : ralroRel.Properties.Resources.SystemOverviewLoadFilterNotActive, SystemInfoItem.ItemState.Normal);
      }
    }

    public uint GetUdpPort(string Node, ulong Timestamp) {
      return 0;
    }

    public uint GetTcpPort(string Node, ulong Timestamp) {
      return 0;
    }

    public uint GetTlsPort(string Node, ulong Timestamp) {
      return 0;
    }

    /// <summary>
    /// Writes the system-level rows from one TraceSystemInfo record and passes the firewall
    /// availability flag on to the active Configuration.
    /// </summary>
    public void SetSystemInfo(NativeCode.Wrapper.TraceSystemInfo Info) {
      // A null identifier or name is written as an empty value, so the row still exists.
      Add(ralroRel.Properties.Resources.SystemOverviewSystemIdentifier, (Info.SystemIdentifier != null) ? Info.SystemIdentifier : "", SystemInfoItem.ItemState.Normal);
      Add(ralroRel.Properties.Resources.SystemOverviewSystemName, (Info.SystemName != null) ? Info.SystemName : "", SystemInfoItem.ItemState.Normal);
      // Active maintenance mode wins over a past one: active gives Error, active earlier only
      // gives Warning, and neither gives Normal.
      if (Info.MaintenanceModeActive) {
        Add(ralroRel.Properties.Resources.SystemOverviewMaintenanceMode, ralroRel.Properties.Resources.MaintenanceModeActive, SystemInfoItem.ItemState.Error);
      } else if (Info.MaintenanceModeWasActive) {
        Add(ralroRel.Properties.Resources.SystemOverviewMaintenanceMode, ralroRel.Properties.Resources.MaintenanceModeWasActive, SystemInfoItem.ItemState.Warning);
      } else {
        Add(ralroRel.Properties.Resources.SystemOverviewMaintenanceMode, ralroRel.Properties.Resources.MaintenanceModeOff, SystemInfoItem.ItemState.Normal);
      }
      // A QoS value not covered by these cases writes nothing, so any earlier QoS row keeps its
      // text.
      switch (Info.InQosState) {
      case NativeCode.Wrapper.TraceQosState.Unknown:
        Add(ralroRel.Properties.Resources.SystemOverviewQosState, ralroRel.Properties.Resources.SystemOverviewQosUnknown, SystemInfoItem.ItemState.Normal);
        break;
      case NativeCode.Wrapper.TraceQosState.NotAvailable:
        Add(ralroRel.Properties.Resources.SystemOverviewQosState, ralroRel.Properties.Resources.SystemOverviewQosNotAvailable, SystemInfoItem.ItemState.Normal);
        break;
      case NativeCode.Wrapper.TraceQosState.Available:
        Add(ralroRel.Properties.Resources.SystemOverviewQosState, ralroRel.Properties.Resources.SystemOverviewQosAvailable, SystemInfoItem.ItemState.Normal);
        break;
      }
      switch (Info.VirtualizationType) {
      case NativeCode.Wrapper.TraceVmType.Unknown:
        Add(ralroRel.Properties.Resources.SystemOverviewVmMode, ralroRel.Properties.Resources.SystemOverviewVmModeUnknown, SystemInfoItem.ItemState.Normal);
        break;
      case NativeCode.Wrapper.TraceVmType.None:
        Add(ralroRel.Properties.Resources.SystemOverviewVmMode, ralroRel.Properties.Resources.SystemOverviewVmModeNone, SystemInfoItem.ItemState.Normal);
        break;
      case NativeCode.Wrapper.TraceVmType.Active:
        // For an active VM the row shows the virtualization name converted by
        // StringHelper.Utf8ToString; an unlisted VM type, like QoS, leaves the row as it was.
        Add(ralroRel.Properties.Resources.SystemOverviewVmMode, StringHelper.Utf8ToString(Info.VirtualizationName), SystemInfoItem.ItemState.Normal);
        break;
      }
      // TotalTapiLinesLicensed fills the first placeholder of TapiUserLicenseInfo and
      // TotalTapiLinesUsed the second. The row is Error only when used exceeds licensed, so 10
      // licensed with 12 used is Error, and 10 with 10 is Normal.
      Add(ralroRel.Properties.Resources.SystemOverviewTapiLicensesExceeded, string.Format(ralroRel.Properties.Resources.TapiUserLicenseInfo, Info.TotalTapiLinesLicensed, Info.TotalTapiLinesUsed), Info.TotalTapiLinesUsed > Info.TotalTapiLinesLicensed ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal);

      m_Configurations [m_Configurations.Count - 1].SetFirewallInfoAvailable(Info.FirewallInfoAvailable);
    }

    /// <summary>
    /// Central write path for every row: it updates the first row whose IsName matches, or appends
    /// a new row at the end.
    /// </summary>
    private void Add(string Name, string Value, SystemInfoItem.ItemState State) {
      // The trace's thread and the form's both write rows, as the node rows do under this lock.
      lock (m_Items) {
        // Linear scan over the rows; the early return after the first match means a name is
        // appended only when no existing row claims it.
        foreach(SystemInfoItem o in m_Items) {
          if (o.IsName(Name)) {
            o.Value = Value;
            o.State = State;
            return;
          }
        }
        m_Items.Add(new SystemInfoItem(Name, Value, State));
      }
    }
  }
}
