/*
 * Builds the fixed list of labelled overview rows, offers static helpers that scan item lists for
 * error or warning states and turn a bit rate into text, and defines the item type plus the
 * Configuration tree. Configuration owns one root object per category (firewalls, disks, network
 * interfaces, nodes, routes, licenses and more), all created empty in its constructor. Trace
 * records from the native wrapper reach the matching root through an Update method; for firewalls
 * and disks, a record with an unseen key creates and returns a new child, and a record with a
 * known key refreshes that child and returns null. The DisplayFromUtc and StartTime setters pass
 * their values on to the roots that take them. Each Items getter hands out a new list that holds
 * the same item objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralroRel
{
    internal partial class SystemInfo : ISystemInfo, ISystemConfiguration
    {
        /// <summary>
        /// Rebuilds the overview rows from scratch with each value empty and each state Normal, and
        /// the order of the Add calls sets the display order. When IncludeApplicationInfo is true,
        /// three application rows go in after the system name, so every row after that group sits
        /// three places further down than when the flag is false.
        /// </summary>
        private void FillItemList(bool IncludeApplicationInfo)
        {
            // Clearing first lets this method run again without leaving duplicate rows behind.
            m_Items.Clear();
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewProduct, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewProductVersion, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewHardware, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewCpuInfo, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewOperatingSystem, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewOperatingSystemInfo, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewComputerName, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewServiceStart, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewSystemIdentifier, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewSystemName, "", SystemInfoItem.ItemState.Normal));

            // Only this group depends on the flag; every other row is always added.
            if(IncludeApplicationInfo)
            {
                m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewApplicationName, "", SystemInfoItem.ItemState.Normal));
                m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewApplicationId, "", SystemInfoItem.ItemState.Normal));
                m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewApplicationVersion, "", SystemInfoItem.ItemState.Normal));
            }

            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewMaintenanceMode, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewQosState, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewVmMode, "", SystemInfoItem.ItemState.Normal));
            // A row with an empty name and an empty value splits the list into groups; the same
            // kind of row appears again further down.
            m_Items.Add(new SystemInfoItem("", "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewPeakCpuLoad, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewTotalMemory, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewMinimumMemory, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewPeakMemoryLoad, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem("", "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewTraceStart, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewTraceEnd, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewTraceMarked, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewTracePayload, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewTraceHighVolume, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewTraceConfigData, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewTraceConfigDefaults, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewTraceConfigPrivate, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewLoadFilterResult, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewLoadFilterNumber, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewLoadFilterDate, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewLoadFilterPayload, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewLoadFilterRTP, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem("", "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewConfigCount, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewNodeCount, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewRegistrationError, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewNetworkError, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewRouteCount, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewInstalledLicenses, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewErrorLicenses, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewInstalledCertificates, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewErrorCertificates, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewLdapConnectionCount, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewDialStringDirectoryCount, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewRouteSupervisorCount, "", SystemInfoItem.ItemState.Normal));
            m_Items.Add(new SystemInfoItem(Properties.Resources.SystemOverviewTapiLicensesExceeded, "", SystemInfoItem.ItemState.Normal));
        }

        /// <summary>
        /// Returns true at the first item whose IsError is set and false for an empty list. A null
        /// list throws NullReferenceException when the foreach starts.
        /// </summary>
        public static bool IsErrorInList(List<ISystemInfoItem> Items)
        {
            foreach(ISystemInfoItem Item in Items)
            {
                if(Item.IsError)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Warning and Error are separate states, so a list whose only flagged item is an Error
        /// still returns false here.
        /// </summary>
        public static bool IsWarningInList(List<ISystemInfoItem> Items)
        {
            foreach (ISystemInfoItem Item in Items)
            {
                if (Item.IsWarning)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks the largest decimal unit (powers of 1000, not 1024) and divides with integer
        /// truncation: 2,500,000,000 gives "2 Gbit/s" and 1,500,000 gives "1 Mbit/s". The Kbit test
        /// is strictly greater than 1000, so exactly 1000 gives "1000 Bit/s" and 1001 gives "1
        /// Kbit/s".
        /// </summary>
        public static string FormatNetworkSpeed(ulong Speed)
        {
            if(Speed >= 1000000000ul)
            {
                return (Speed / 1000000000ul).ToString() + " Gbit/s";
            }
            else if(Speed >= 1000000ul)
            {
                return (Speed / 1000000ul).ToString() + " Mbit/s";
            }
            else if (Speed > 1000ul)
            {
                return (Speed / 1000ul).ToString() + " Kbit/s";
            }

            return Speed.ToString() + " Bit/s";
        }

        /// <summary>
        /// One name, value and state row. The name is fixed once the item is built, while Value and
        /// State have setters so the static Add helpers can update an existing row in place.
        /// </summary>
        private class SystemInfoItem : ISystemInfoItem
        {
            /// <summary>
            /// Normal is 0, so a default ItemState is Normal.
            /// </summary>
            public enum ItemState
            {
                Normal = 0,
                Warning = 1,
                Error = 2
            }

            private string m_Name;
            private string m_Value;
            private ItemState m_State;

            public SystemInfoItem(string Name, string Value, ItemState State)
            {
                m_Name = Name;
                m_Value = Value;
                m_State = State;
            }

            /// <summary>
            /// Same as the string constructor, except the value arrives as UTF-8 bytes and
            /// StringHelper decodes it before storing.
            /// </summary>
            public SystemInfoItem(string Name, byte[] Value, ItemState State)
            {
                m_Name = Name;
                m_Value = CustomControls.StringHelper.Utf8ToString(Value);
                m_State = State;
            }

            /// <summary>
            /// Adds or updates by name: the first item whose name matches gets the new value and
            /// state and keeps its place in the list, and if none matches a new item is appended.
            /// Calling it twice with the same name, such as "State" with "on" and then "off",
            /// leaves one row reading "off". Because of this, the firewall Update below can run
            /// repeatedly without the list growing.
            /// </summary>
            public static void Add(List<SystemInfoItem> Items, string Name, string Value, ItemState State)
            {
                foreach(SystemInfoItem Item in Items)
                {
                    if(Item.IsName(Name))
                    {
                        Item.Value = Value;
                        Item.State = State;
                        return;
                    }
                }

                Items.Add(new SystemInfoItem(Name, Value, State));
            }

            /// <summary>
            /// Decodes the UTF-8 bytes once before the search, then follows the same add-or-update
            /// rule as the string overload.
            /// </summary>
            public static void Add(List<SystemInfoItem> Items, string Name, byte[] Utf8Value, ItemState State)
            {
                string Value = CustomControls.StringHelper.Utf8ToString(Utf8Value);

                foreach (SystemInfoItem Item in Items)
                {
                    if (Item.IsName(Name))
                    {
                        Item.Value = Value;
                        Item.State = State;
                        return;
                    }
                }

                Items.Add(new SystemInfoItem(Name, Value, State));
            }

            /// <summary>
            /// An item with a null name never matches, even when the argument is null. Otherwise
            /// string.Equals compares ordinally and case-sensitively. Items with empty names all
            /// match "", so Add with an empty name would update only the first such row.
            /// </summary>
            public bool IsName(string Name)
            {
                if (m_Name == null)
                {
                    return false;
                }

                return (m_Name.Equals(Name));
            }

            public string Name
            {
                get { return m_Name; }
            }

            public string Value
            {
                get { return m_Value; }
                set { m_Value = value; }
            }

            public ItemState State
            {
                get { return m_State; }
                set { m_State = value; }
            }

            /// <summary>
            /// Derived from State on each read, so setting State also changes IsWarning and
            /// IsError.
            /// </summary>
            public bool IsWarning
            {
                get { return m_State == ItemState.Warning; }
            }

            public bool IsError
            {
                get { return m_State == ItemState.Error; }
            }
        }

        private partial class Configuration : ISystemInfo
        {
            /// <summary>
            /// Item rows for the configuration node itself, which Items hands out as a copy.
            /// </summary>
            private List<SystemInfoItem> m_Items;
            /// <summary>
            /// Each root field below holds one category of configuration children and is created
            /// once in the constructor.
            /// </summary>
            private SystemFirewallRoot m_SystemFirewalls;
            private SystemDiskRoot m_SystemDisks;
            private SystemNetworkInterfaceRoot m_SystemNetworkInterfaces;
            private SystemAdditionalInfoRoot m_SystemAdditionalInfo;
            private NodeRoot m_Nodes;
            private RoutingDomainRoot m_RouteDomains;
            private ProxiesRoot m_Proxies;
            private LicenseRoot m_Licenses;
            private CertificateRoot m_Certificates;
            private LdapConnectionRoot m_LdapConnections;
            private DialStringDirectoryRoot m_DialStringDirectories;
            private RouteSupervisorRoot m_RouteSupervisors;
            /// <summary>
            /// Stored here and also given to the node, license, certificate and dial string
            /// directory roots, through the setter and on each of their Update calls.
            /// </summary>
            private int m_DisplayFromUtc;


            /// <summary>
            /// Creating every root up front means the Update methods and getters never meet a null
            /// root. DisplayFromUtc starts at 0 and goes in through the field, so the setter's
            /// forwarding does not run here.
            /// </summary>
            public Configuration()
            {
                m_Items = new List<SystemInfoItem>();
                m_SystemFirewalls = new SystemFirewallRoot();
                m_SystemDisks = new SystemDiskRoot();
                m_SystemNetworkInterfaces = new SystemNetworkInterfaceRoot();
                m_SystemAdditionalInfo = new SystemAdditionalInfoRoot();
                m_Nodes = new NodeRoot();
                m_RouteDomains = new RoutingDomainRoot();
                m_Proxies = new ProxiesRoot();
                m_Licenses = new LicenseRoot();
                m_Certificates = new CertificateRoot();
                m_LdapConnections = new LdapConnectionRoot();
                m_DialStringDirectories = new DialStringDirectoryRoot();
                m_RouteSupervisors = new RouteSupervisorRoot();
                m_DisplayFromUtc = 0;
            }

            /// <summary>
            /// The setter pushes the new value into the four roots that take it, reaching entries
            /// that already exist. The Update methods for those roots pass the current field, so
            /// entries created later get the same value. The other roots never receive it.
            /// </summary>
            public int DisplayFromUtc
            {
                get { return m_DisplayFromUtc; }
                set 
                {
                    m_DisplayFromUtc = value;
                    m_Nodes.SetDisplayFromUtc(value);
                    m_Licenses.SetDisplayFromUtc(value);
                    m_Certificates.SetDisplayFromUtc(value);
                    m_DialStringDirectories.SetDisplayFromUtc(value);
                }
            }

            /// <summary>
            /// Passed straight to the firewall root, which adds a placeholder row that depends on
            /// the flag and on whether any firewall is known.
            /// </summary>
            public void SetFirewallInfoAvailable(bool bAvailable)
            {
                m_SystemFirewalls.InfoAvailable(bAvailable);
            }

            /// <summary>
            /// As the firewall root shows, this returns the new firewall the first time an
            /// identifier arrives and null when an existing one is refreshed, so a caller can tell
            /// whether a new child appeared.
            /// </summary>
            public ISystemInfo UpdateSystemFirewall(NativeCode.Wrapper.TraceFirewallInfo Data)
            {
                return m_SystemFirewalls.Update(Data);
            }

            /// <summary>
            /// Disks follow the same rule, keyed by path: a new disk object on first sight, null on
            /// a refresh.
            /// </summary>
            public ISystemInfo UpdateSystemDisk(NativeCode.Wrapper.TraceDiskInfo Data)
            {
                return m_SystemDisks.Update(Data);
            }

            public ISystemInfo UpdateSystemNetworkInterface(NativeCode.Wrapper.TraceNetworkInterface Data)
            {
                return m_SystemNetworkInterfaces.Update(Data);
            }

            public ISystemInfo UpdateSystemAdditionalInfo(List<ISystemAdditionalInfo> Items)
            {
                return m_SystemAdditionalInfo.Update(Items);
            }

            /// <summary>
            /// The current DisplayFromUtc goes along with each node record.
            /// </summary>
            public ISystemInfo UpdateNode(NativeCode.Wrapper.TraceNode Data)
            {
                return m_Nodes.Update(Data, m_DisplayFromUtc);
            }

            public void UpdateNodeUcmaEndpoint(NativeCode.Wrapper.TraceUcmaRegisteredEndpoint Endpoint)
            {
                m_Nodes.UpdateNodeUcmaEndpoint(Endpoint);
            }

            /// <summary>
            /// The route domain root returns the route result and also sets OwningDomain through
            /// the out parameter.
            /// </summary>
            public ISystemInfo UpdateRoute(NativeCode.Wrapper.TraceRoute Data, out ISystemInfo OwningDomain)
            {
                return m_RouteDomains.Update(Data, out OwningDomain);
            }

            /// <summary>
            /// Only the route domain root is reset; the other categories keep their entries.
            /// </summary>
            public void ResetRoutes()
            {
                m_RouteDomains.Reset();
            }

            public ISystemInfo UpdateProxy(NativeCode.Wrapper.TraceProxy Data)
            {
                return m_Proxies.Update(Data);
            }

            public ISystemInfo UpdateLicense(NativeCode.Wrapper.TraceLicense Data)
            {
                // Like nodes, licenses and certificates get the current DisplayFromUtc with every
                // record.
                return m_Licenses.Update(Data, m_DisplayFromUtc);
            }

            public ISystemInfo UpdateCertificate(NativeCode.Wrapper.TraceCertificate Data)
            {
                return m_Certificates.Update(Data, m_DisplayFromUtc);
            }

            public ISystemInfo UpdateLdapConnection(NativeCode.Wrapper.TraceLdapConnection Data)
            {
                return m_LdapConnections.Update(Data);
            }

            public ISystemInfo UpdateDialStringDirectory(NativeCode.Wrapper.TraceDialStringDirectory Data)
            {
                return m_DialStringDirectories.Update(Data, m_DisplayFromUtc);
            }

            public ISystemInfo UpdateRouteSupervisor(NativeCode.Wrapper.TraceRouteSupervision Data)
            {
                return m_RouteSupervisors.Update(Data);
            }

            /// <summary>
            /// Write-only property that forwards the value to the certificate and license roots
            /// only. Configuration keeps no copy, so there is nothing to read back.
            /// </summary>
            public ulong StartTime
            {
                set
                {
                    m_Certificates.StartTime = value;
                    m_Licenses.StartTime = value;
                }
            }


            /// <summary>
            /// The root getters hand out the same objects the Update methods change, typed as
            /// ISystemInfo.
            /// </summary>
            public ISystemInfo SystemFirewalls
            {
                get { return m_SystemFirewalls; }
            }

            public ISystemInfo SystemDisks
            {
                get { return m_SystemDisks; }
            }

            public ISystemInfo SystemNetworkInterfaces
            {
                get { return m_SystemNetworkInterfaces; }
            }

            public ISystemInfo SystemAdditionalInfo
            {
                get { return m_SystemAdditionalInfo; }
            }

            public ISystemInfo Nodes
            {
                get { return m_Nodes; }
            }

            public ISystemInfo RoutingDomains
            {
                get { return m_RouteDomains; }
            }

            public ISystemInfo Proxies
            {
                get { return m_Proxies; }
            }

            public ISystemInfo Licenses
            {
                get { return m_Licenses; }
            }

            public ISystemInfo Certificates
            {
                get { return m_Certificates; }
            }

            public ISystemInfo LdapConnections
            {
                get { return m_LdapConnections; }
            }

            public ISystemInfo DialStringDirectories
            {
                get { return m_DialStringDirectories; }
            }

            public ISystemInfo RouteSupervisors
            {
                get { return m_RouteSupervisors; }
            }

            /// <summary>
            /// Each read builds a new list, so adding to or removing from the result does not
            /// change m_Items, but the items inside are the same objects.
            /// </summary>
            public List<ISystemInfoItem> Items
            {
                get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
            }

            public SystemInfoType Type
            {
                get { return SystemInfoType.Configuration; }
            }

            public string Name
            {
                get { return Properties.Resources.SystemConfiguration; }
            }

            /// <summary>
            /// The configuration node reports fixed values: never modified, no error or warning, an
            /// empty base stream name and zero base stream index and timestamp.
            /// </summary>
            public bool Modified
            {
                get { return false; }
            }

            public bool ContainsError
            {
                get { return false; }
            }

            public bool ContainsWarning
            {
                get { return false; }
            }

            public string BaseStreamName
            {
                get { return ""; }
            }

            public int BaseStreamIndex
            {
                get { return 0; }
            }

            public long BaseStreamTimestamp
            {
                get { return 0; }
            }

            /// <summary>
            /// Counts and status flags are read from the matching root on each access and are not
            /// cached here.
            /// </summary>
            public uint NodeCount
            {
                get { return m_Nodes.Count; }
            }

            public uint NodeNetworkErrors
            {
                get { return m_Nodes.NetworkErrors; }
            }

            public bool NodeNetworkAllUp
            {
                get { return m_Nodes.NetworkAllUp; }
            }

            public uint NodeRegistrationErrors
            {
                get { return m_Nodes.RegistrationErrors; }
            }

            public uint RouteCount
            {
                get { return m_RouteDomains.Count; }
            }

            public uint InstalledLicenses
            {
                get { return m_Licenses.Count; }
            }

            public uint InvalidLicenses
            {
                get { return m_Licenses.Invalid; }
            }

            public uint InstalledCertificates
            {
                get { return m_Certificates.Count; }
            }

            public uint InvalidCertificates
            {
                get { return m_Certificates.Invalid; }
            }

            public uint LdapConnectionCount
            {
                get { return m_LdapConnections.Count; }
            }

            public uint DialStringDirectoryCount
            {
                get { return m_DialStringDirectories.Count; }
            }

            public uint RouteSupervisorsCount
            {
                get { return m_RouteSupervisors.Count; }
            }


            private class SystemFirewallRoot : ISystemInfo
            {
                /// <summary>
                /// Holds only the placeholder rows from InfoAvailable; every Update call clears it.
                /// </summary>
                private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();
                private List<SystemFirewall> m_Firewalls = new List<SystemFirewall>();

                /// <summary>
                /// If bAvailable is false, a "no firewall info" row is added. If it is true and no
                /// firewall is known, a "no firewalls" row is added. If it is true and firewalls
                /// exist, nothing is added. List.Add is used here, not the name-matching helper, so
                /// each call adds one more row until the next Update clears them.
                /// </summary>
                public void InfoAvailable(bool bAvailable)
                {
                    if (!bAvailable)
                    {
                        m_Items.Add(new SystemInfoItem("", Properties.Resources.SystemInfoNoFirewallInfo, SystemInfoItem.ItemState.Normal));
                    }
                    else if (m_Firewalls.Count == 0)
                    {
                        m_Items.Add(new SystemInfoItem("", Properties.Resources.SystemInfoNoFirewalls, SystemInfoItem.ItemState.Normal));
                    }
                }

                /// <summary>
                /// Clearing first means any firewall record removes the placeholder message. Then a
                /// linear search by identifier decides between refreshing an existing firewall and
                /// creating a new one.
                /// </summary>
                public ISystemInfo Update(NativeCode.Wrapper.TraceFirewallInfo Data)
                {
                    m_Items.Clear();

                    foreach (SystemFirewall Firewall in m_Firewalls)
                    {
                        if (Firewall.Match(Data.Identifier))
                        {
                            Firewall.Update(Data);
                            // Null tells the caller that no new child was created.
                            return null;
                        }
                    }

                    // Appended at the end, so firewalls keep the order in which their identifiers
                    // first arrived.
                    SystemFirewall NewFirewall = new SystemFirewall(Data);
                    m_Firewalls.Add(NewFirewall);

                    return NewFirewall;
                }

                public List<ISystemInfoItem> Items
                {
                    get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                }

                public SystemInfoType Type
                {
                    get { return SystemInfoType.SystemFirewallRoot; }
                }

                public string Name
                {
                    get { return Properties.Resources.SystemFirewallRoot; }
                }

                public bool Modified
                {
                    get { return false; }
                }

                public bool ContainsError
                {
                    get { return false; }
                }

                public bool ContainsWarning
                {
                    get { return false; }
                }

                public string BaseStreamName
                {
                    get { return ""; }
                }

                public int BaseStreamIndex
                {
                    get { return 0; }
                }

                public long BaseStreamTimestamp
                {
                    get { return 0; }
                }


                private class SystemFirewall : ISystemInfo
                {
                    /// <summary>
                    /// The decoded name doubles as the node's display Name and as the value of its
                    /// name row.
                    /// </summary>
                    private string m_Name;
                    private string m_Identifier;
                    private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();

                    /// <summary>
                    /// The constructor sets everything through Update, so building the object and
                    /// refreshing it fill the rows the same way.
                    /// </summary>
                    public SystemFirewall(NativeCode.Wrapper.TraceFirewallInfo Data)
                    {
                        Update(Data);
                    }

                    /// <summary>
                    /// Name and identifier are overwritten on every call, and the name and state
                    /// rows are updated in place through the name-matching helper. The
                    /// previous-state row is written only on a change of state. Once written, it
                    /// stays with its last text when a later record shows no change, because
                    /// nothing here removes rows.
                    /// </summary>
                    public void Update(NativeCode.Wrapper.TraceFirewallInfo Data)
                    {
                        m_Name = CustomControls.StringHelper.Utf8ToString(Data.Name);
                        m_Identifier = Data.Identifier;

                        SystemInfoItem.Add(m_Items, Properties.Resources.SystemFirewallInfoName, m_Name, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.SystemFirewallInfoState, Data.Enabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);

                        // Enabled with WasDisabled writes "was disabled", and not Enabled with
                        // WasEnabled writes "was enabled". With Enabled true and WasDisabled
                        // false, neither branch runs.
                        if (Data.Enabled && Data.WasDisabled)
                        {
                            SystemInfoItem.Add(m_Items, Properties.Resources.SystemFirewallInfoPreviousState, Properties.Resources.SystemFirewallInfoWasDisabled, SystemInfoItem.ItemState.Normal);
                        }
                        else if (!Data.Enabled && Data.WasEnabled)
                        {
                            SystemInfoItem.Add(m_Items, Properties.Resources.SystemFirewallInfoPreviousState, Properties.Resources.SystemFirewallInfoWasEnabled, SystemInfoItem.ItemState.Normal);
                        }
                    }

                    /// <summary>
                    /// Ordinal, case-sensitive comparison against the identifier from the latest
                    /// record; the root uses it to find the firewall for an incoming record.
                    /// </summary>
                    public bool Match(string Identifier)
                    {
                        return (m_Identifier.Equals(Identifier));
                    }

                    public List<ISystemInfoItem> Items
                    {
                        get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                    }

                    public SystemInfoType Type
                    {
                        get { return SystemInfoType.SystemFirewall; }
                    }

                    public string Name
                    {
                        get { return m_Name; }
                    }

                    public bool Modified
                    {
                        get { return false; }
                    }

                    public bool ContainsError
                    {
                        get { return false; }
                    }

                    public bool ContainsWarning
                    {
                        get { return false; }
                    }

                    public string BaseStreamName
                    {
                        get { return ""; }
                    }

                    public int BaseStreamIndex
                    {
                        get { return 0; }
                    }

                    public long BaseStreamTimestamp
                    {
                        get { return 0; }
                    }
                }
            }

            private partial class SystemDiskRoot : ISystemInfo
            {
                /// <summary>
                /// Cleared at the start of every disk Update, like the firewall root's placeholder
                /// rows.
                /// </summary>
                private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();
                private List<SystemDisk> m_Disks = new List<SystemDisk>();

                /// <summary>
                /// Disks are matched by path. A known path refreshes that disk and returns null. A
                /// new path creates a disk named by its 1-based position, so the third distinct
                /// path gets the name "3".
                /// </summary>
                public ISystemInfo Update(NativeCode.Wrapper.TraceDiskInfo Data)
                {
                    m_Items.Clear();

                    foreach (SystemDisk Disk in m_Disks)
                    {
                        if (Disk.Match(Data.Path))
                        {
                            Disk.Update(Data);
                            return null;
                        }
                    }

                    SystemDisk NewDisk = new SystemDisk(Data, m_Disks.Count + 1);
                    m_Disks.Add(NewDisk);

                    return NewDisk;
                }

                public List<ISystemInfoItem> Items
                {
                    get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                }

                public SystemInfoType Type
                {
                    get { return SystemInfoType.SystemDiskRoot; }
                }

                public string Name
                {
                    get { return Properties.Resources.SystemDiskRoot; }
                }

                public bool Modified
                {
                    get { return false; }
                }

                public bool ContainsError
                {
                    get { return false; }
                }

                public bool ContainsWarning
                {
                    get { return false; }
                }

                public string BaseStreamName
                {
                    get { return ""; }
                }

                public int BaseStreamIndex
                {
                    get { return 0; }
                }

                public long BaseStreamTimestamp
                {
                    get { return 0; }
                }

                private partial class SystemDisk : ISystemInfo
                {
                    /// <summary>
                    /// The display name is the index number as text, not the path; the path is kept
                    /// apart for matching and for its own row.
                    /// </summary>
                    private string m_Name;
                    private string m_Path;
                    /// <summary>
                    /// The peak load, total size and minimum available values start at zero before
                    /// the first Update call.
                    /// </summary>
                    private uint m_PeakLoad;
                    private ulong m_Total;
                    private ulong m_MinAvailable;
                    private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();

                    /// <summary>
                    /// Index comes from the root as the current disk count plus one, and the
                    /// constructor turns it into the name.
                    /// </summary>
                    public SystemDisk(NativeCode.Wrapper.TraceDiskInfo Data, int Index)
                    {
                        m_Name = Index.ToString();
                        m_Path = Data.Path;
                        m_PeakLoad = 0;
                        m_MinAvailable = 0;
                        m_Total = 0;

                        // The path row goes in before Update runs, and the name-matching helper
                        // keeps existing rows in place, so the path stays the first row of every
                        // disk.
                        SystemInfoItem.Add(m_Items, Properties.Resources.SystemDiskInfoPath, m_Path, SystemInfoItem.ItemState.Normal);

                        Update(Data);
                    }
                }
            }
        }
    }
}
