/*
 * Keeps part of a system configuration tree in nested ISystemInfo classes: a disk entry, a root of
 * network interfaces, a root of additional name/value groups and a root of nodes with summed
 * health counters. Trace records from NativeCode.Wrapper arrive through Update methods. The
 * interface and node roots search their children for a matching identifier and either update that
 * child and return null, or create, store and return a new child. Each class holds its own m_Items
 * list of rows, and its Items getter hands out a copy of that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace ralroRel
{
    internal partial class SystemInfo : ISystemInfo, ISystemConfiguration
    {
        private partial class Configuration : ISystemInfo
        {
            private partial class SystemDiskRoot : ISystemInfo
            {
                private partial class SystemDisk : ISystemInfo
                {
                    /// <summary>
                    /// Each of the three values is compared with the stored copy, and only a
                    /// changed value is stored and passed to SystemInfoItem.Add with m_Items. A
                    /// record that repeats the last values makes no Add call at all.
                    /// </summary>
                    public void Update(NativeCode.Wrapper.TraceDiskInfo Data)
                    {
                        if (m_PeakLoad != Data.PeakLoad)
                        {
                            m_PeakLoad = Data.PeakLoad;
                            // Peak load is shown as the raw number followed by the percent
                            // resource string, with no scaling or rounding.
                            SystemInfoItem.Add(m_Items, Properties.Resources.SystemDiskInfoPeakLoad, m_PeakLoad.ToString() + Properties.Resources.SystemInfoPercent, SystemInfoItem.ItemState.Normal);
                        }
                        if (m_Total != Data.Total)
                        {
                            m_Total = Data.Total;
                            // Total is a byte count rendered by GetBytesString in whole gigabytes
                            // or megabytes.
                            SystemInfoItem.Add(m_Items, Properties.Resources.SystemDiskInfoTotal, GetBytesString(m_Total), SystemInfoItem.ItemState.Normal);
                        }
                        if (m_MinAvailable != Data.MinumumAvailable)
                        {
                            m_MinAvailable = Data.MinumumAvailable;
                            SystemInfoItem.Add(m_Items, Properties.Resources.SystemDiskInfoMinimumAvailable, GetBytesString(m_MinAvailable), SystemInfoItem.ItemState.Normal);
                        }
                    }

                    /// <summary>
                    /// The comparison is string.Equals, which is ordinal and case-sensitive, so two
                    /// paths that differ only in letter case do not match.
                    /// </summary>
                    public bool Match(string Path)
                    {
                        return m_Path.Equals(Path);
                    }

                    #region ISystemInfo Members

                    /// <summary>
                    /// A new list is built on every read. Callers can reorder or clear it without
                    /// touching m_Items, but they share the same item objects.
                    /// </summary>
                    public List<ISystemInfoItem> Items
                    {
                        get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                    }

                    public SystemInfoType Type
                    {
                        get { return SystemInfoType.SystemDisk; }
                    }

                    public string Name
                    {
                        get { return m_Name; }
                    }

                    /// <summary>
                    /// Modified, ContainsError and ContainsWarning are fixed at false for a disk,
                    /// whatever values it holds.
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

                    /// <summary>
                    /// A disk reports no base stream: the name is empty and the index and timestamp
                    /// are zero.
                    /// </summary>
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

                    #endregion

                    /// <summary>
                    /// Integer division truncates toward zero. 1024^3 = 1073741824 is the switch
                    /// point, so 3758096384 bytes (3.5 GiB) gives "3" plus the gigabyte suffix, and
                    /// 524288000 bytes gives "500" plus the megabyte suffix. Anything below 1048576
                    /// bytes shows as "0" megabytes.
                    /// </summary>
                    private string GetBytesString(UInt64 Value)
                    {
                        string text;
                        if (Value >= 1024UL * 1024UL * 1024UL)
                            text = (Value / (1024UL * 1024UL * 1024UL)).ToString() + Properties.Resources.SystemInfoGigaByte;
                        else
                            text = (Value / (1024UL * 1024UL)).ToString() + Properties.Resources.SystemInfoMegaByte;
                        return text;
                    }
                }
            }

            /// <summary>
            /// Root entry for network interfaces, holding one child per distinct interface
            /// identifier.
            /// </summary>
            private class SystemNetworkInterfaceRoot : ISystemInfo
            {
                /// <summary>
                /// The root's own row list is only ever cleared in this class, so its Items is
                /// always an empty list.
                /// </summary>
                private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();
                /// <summary>
                /// Children kept in creation order; each identifier occurs once because Update adds
                /// a child only when no existing one matches.
                /// </summary>
                private List<SystemNetworkInterface> m_NetworkInterfaces = new List<SystemNetworkInterface>();

                /// <summary>
                /// Linear search by Data.Identifier. On a match the existing child absorbs the
                /// record and null is returned, meaning no new entry was made. Otherwise a new
                /// child is built, stored and returned so the caller can place it.
                /// </summary>
                public ISystemInfo Update(NativeCode.Wrapper.TraceNetworkInterface Data)
                {
                    m_Items.Clear();

                    foreach (SystemNetworkInterface networkInterface in m_NetworkInterfaces)
                    {
                        if (networkInterface.Match(Data.Identifier))
                        {
                            networkInterface.Update(Data);
                            // The search stops at the first match, so later children are never
                            // compared for that record.
                            return null;
                        }
                    }

                    // The constructor already runs Update, so the returned child carries its rows
                    // from the start.
                    SystemNetworkInterface item = new SystemNetworkInterface(Data);
                    m_NetworkInterfaces.Add(item);

                    return item;
                }

                #region ISystemInfo Members

                public List<ISystemInfoItem> Items
                {
                    get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                }

                public SystemInfoType Type
                {
                    get { return SystemInfoType.SystemNetworkInterfaceRoot; }
                }

                public string Name
                {
                    get { return Properties.Resources.SystemNetworkInterfaceRoot; }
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

                #endregion

                /// <summary>
                /// One network interface. Its name and identifier are fixed at construction, and
                /// its rows are refreshed by every Update.
                /// </summary>
                private class SystemNetworkInterface : ISystemInfo
                {
                    private string m_Name = null;
                    private string m_Identifier;
                    private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();

                    /// <summary>
                    /// The display name falls back in order: network description if non-empty, else
                    /// system identifier if non-empty, else the literal "Unknown". Both are
                    /// converted with Utf8ToString.
                    /// </summary>
                    public SystemNetworkInterface(NativeCode.Wrapper.TraceNetworkInterface Data)
                    {
                        if (Data.NetworkDescription != null && Data.NetworkDescription.Length > 0)
                            m_Name = CustomControls.StringHelper.Utf8ToString(Data.NetworkDescription);
                        else if (Data.SystemIdentifier != null && Data.SystemIdentifier.Length > 0)
                            m_Name = CustomControls.StringHelper.Utf8ToString(Data.SystemIdentifier);
                        else
                            m_Name = "Unknown";

                        // Match compares against this value, not against the display name.
                        m_Identifier = Data.Identifier;

                        // Running Update here means the constructor and later refreshes fill the
                        // rows through the same code.
                        Update(Data);
                    }

                    public bool Match(string Identifier)
                    {
                        return m_Identifier.Equals(Identifier);
                    }

                    /// <summary>
                    /// Passes ten label/value rows to SystemInfoItem.Add on every call,
                    /// unconditionally, unlike the disk Update. States are chosen per row: an empty
                    /// system identifier marks Error, a down link marks Error, and a non-zero
                    /// down-condition count marks Warning. All other rows are Normal.
                    /// </summary>
                    public void Update(NativeCode.Wrapper.TraceNetworkInterface Data)
                    {
                        SystemInfoItem.Add(m_Items, Properties.Resources.InfoNetworkInterface, Data.SystemIdentifier, (Data.SystemIdentifier.Equals("") ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal));
                        SystemInfoItem.Add(m_Items, Properties.Resources.InfoNetworkDescription, Data.NetworkDescription, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.InfoNetworkLayer2Addresses, Data.NetworkLayer2Addresses, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.InfoNetworkLayer3Networks, Data.NetworkLayer3Networks, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.InfoNetworkUnicastAddresses, Data.NetworkUnicastAddresses, SystemInfoItem.ItemState.Normal);
                        // A zero link speed is shown as an empty value and not passed to
                        // FormatNetworkSpeed; the same rule applies to Tx speed and to MTU below.
                        SystemInfoItem.Add(m_Items, Properties.Resources.InfoNetworkRxSpeed, Data.NetworkRxLinkSpeed != 0 ? FormatNetworkSpeed(Data.NetworkRxLinkSpeed) : "", SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.InfoNetworkTxSpeed, Data.NetworkTxLinkSpeed != 0 ? FormatNetworkSpeed(Data.NetworkTxLinkSpeed) : "", SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.InfoNetworkMtu, Data.Mtu != 0 ? Data.Mtu.ToString() : "", SystemInfoItem.ItemState.Normal);
                        // The value is one of two status resource strings chosen by NetworkUp,
                        // with Error state when the link is down.
                        SystemInfoItem.Add(m_Items, Properties.Resources.InfoNetworkStatus, Data.NetworkUp ? Properties.Resources.NetworkStatusUp : Properties.Resources.NetworkStatusDown, (Data.NetworkUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error));
                        // The count is shown as-is. For example, 0 gives "0" with Normal state,
                        // and 2 gives "2" with Warning state.
                        SystemInfoItem.Add(m_Items, Properties.Resources.InfoNetworkErrors, Data.NetworkDownConditions.ToString(), (Data.NetworkDownConditions == 0 ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Warning));
                    }

                    #region ISystemInfo Members

                    public List<ISystemInfoItem> Items
                    {
                        get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                    }

                    public SystemInfoType Type
                    {
                        get { return SystemInfoType.SystemNetworkInterface; }
                    }

                    public string Name
                    {
                        get { return m_Name; }
                    }

                    public bool Modified
                    {
                        get { return false; }
                    }

                    /// <summary>
                    /// These flags stay false here; the Error and Warning states set in Update live
                    /// only on the individual rows.
                    /// </summary>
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

                    #endregion
                }
            }

            /// <summary>
            /// Root entry that flattens groups of additional information into a single list of
            /// rows.
            /// </summary>
            private class SystemAdditionalInfoRoot : ISystemInfo
            {
                private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();

                /// <summary>
                /// The rows are rebuilt from scratch on each call. Each group contributes a header
                /// row, its name with an empty value, followed by one row per name/value item. For
                /// groups A (two items) and B (one item) the result is A, a1, a2, blank, B, b1, six
                /// rows in all. An empty list leaves no rows.
                /// </summary>
                public ISystemInfo Update(List<ISystemAdditionalInfo> Items)
                {
                    m_Items.Clear();

                    for (int i = 0; i < Items.Count; i++)
                    {
                        if (i != 0)
                        {
                            // A blank row goes before every group except the first, so groups are
                            // separated visually without a leading or trailing blank.
                            m_Items.Add(new SystemInfoItem("", "", SystemInfoItem.ItemState.Normal));
                        }

                        m_Items.Add(new SystemInfoItem(Items[i].Name, "", SystemInfoItem.ItemState.Normal));

                        foreach (ISystemAdditionalInfoItem item in Items[i].Items)
                        {
                            m_Items.Add(new SystemInfoItem(item.Name, item.Value, SystemInfoItem.ItemState.Normal));
                        }
                    }

                    // Always returns itself, unlike the other roots, which return null when an
                    // existing entry absorbed the data.
                    return this;
                }

                #region ISystemInfo Members

                public List<ISystemInfoItem> Items
                {
                    get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                }

                public SystemInfoType Type
                {
                    get { return SystemInfoType.SystemAdditionalInfo; }
                }

                public string Name
                {
                    get { return Properties.Resources.SystemAdditionalInfo; }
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

                #endregion
            }

            private partial class NodeRoot : ISystemInfo
            {
                /// <summary>
                /// Like the interface root, this row list is never filled here, so the root's Items
                /// is empty.
                /// </summary>
                private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();
                /// <summary>
                /// Node children, matched on the telephony node identifier when trace records
                /// arrive.
                /// </summary>
                private List<Node> m_Nodes = new List<Node>();

                /// <summary>
                /// Same find-or-create pattern as the interface root, but keyed by
                /// TelNodeIdentifier. The display offset is passed into both the update path and
                /// the new node.
                /// </summary>
                public ISystemInfo Update(NativeCode.Wrapper.TraceNode Data, int DisplayFromUtc)
                {
                    foreach (Node item in m_Nodes)
                    {
                        if (item.MatchTelNode(Data.TelNodeIdentifier))
                        {
                            item.Update(Data, DisplayFromUtc);
                            return null;
                        }
                    }

                    Node node = new Node(Data, DisplayFromUtc);
                    m_Nodes.Add(node);

                    return node;
                }

                /// <summary>
                /// Endpoints are matched on NodeIdentifier, not TelNodeIdentifier. The loop does
                /// not stop at a match, so every node with that identifier receives the endpoint.
                /// An endpoint matching no node is dropped.
                /// </summary>
                public void UpdateNodeUcmaEndpoint(NativeCode.Wrapper.TraceUcmaRegisteredEndpoint Endpoint)
                {
                    foreach (Node node in m_Nodes)
                    {
                        if (node.MatchNode(Endpoint.NodeIdentifier))
                            node.UpdateUcmaEndpoint(Endpoint);
                    }
                }

                /// <summary>
                /// Pushes the new offset to every existing node; nodes created later get their
                /// offset through Update's DisplayFromUtc argument.
                /// </summary>
                public void SetDisplayFromUtc(int Offset)
                {
                    foreach (Node node in m_Nodes)
                    {
                        node.SetDisplayFromUtc(Offset);
                    }
                }

                public UInt32 Count
                {
                    get { return (uint)m_Nodes.Count; }
                }

                /// <summary>
                /// Sum of every node's network error counter; zero when there are no nodes.
                /// </summary>
                public UInt32 NetworkErrors
                {
                    get
                    {
                        UInt32 networkErrors = 0;

                        foreach (Node item in m_Nodes)
                        {
                            networkErrors += item.NetworkErrors;
                        }

                        return networkErrors;
                    }
                }

                /// <summary>
                /// Counts nodes whose network is up and compares with the total. Three nodes with
                /// two up gives false. With no nodes, 0 equals 0 and the result is true.
                /// </summary>
                public bool NetworkAllUp
                {
                    get
                    {
                        UInt32 numberOfUpNodes = 0;

                        foreach (Node item in m_Nodes)
                        {
                            if (item.NetworkUp)
                                numberOfUpNodes++;
                        }

                        return (numberOfUpNodes == m_Nodes.Count);
                    }
                }

                /// <summary>
                /// Sum of every node's registration error counter, built the same way as
                /// NetworkErrors.
                /// </summary>
                public UInt32 RegistrationErrors
                {
                    get
                    {
                        UInt32 registrationErrors = 0;

                        foreach (Node item in m_Nodes)
                        {
                            registrationErrors += item.RegistrationErrors;
                        }

                        return registrationErrors;
                    }
                }

                #region ISystemInfo Members

                public List<ISystemInfoItem> Items
                {
                    get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                }

                public SystemInfoType Type
                {
                    get { return SystemInfoType.NodeRoot; }
                }

                public string Name
                {
                    get { return Properties.Resources.SystemNodeRoot; }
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

                #endregion

                private partial class Node : ISystemInfo
                {
                    /// <summary>
                    /// Display name, taken from the record's TelNodeName.
                    /// </summary>
                    private string m_Name = null;
                    /// <summary>
                    /// Second name, taken from the record's NodeName.
                    /// </summary>
                    private string m_NameTelephonyInstance;
                    /// <summary>
                    /// Identifier stored from TelNodeIdentifier, the key NodeRoot.Update searches
                    /// on.
                    /// </summary>
                    private string m_TelNodeIdentifier;
                    /// <summary>
                    /// Identifier stored from NodeIdentifier, the key used for UCMA endpoint
                    /// records.
                    /// </summary>
                    private string m_NodeIdentifier;
                    /// <summary>
                    /// The counters and flags from here on start at zero or false in the
                    /// constructor before the first Update.
                    /// </summary>
                    private UInt32 m_NetworkErrors;
                    private bool m_NetworkUp;
                    private UInt32 m_RegistrationErrors;
                    private bool m_WasRegistrar;
                    private bool m_WasRegistration;
                    private UInt32 m_TransportErrors;
                    private UInt32 m_OutOfServiceConditions;
                    private UInt32 m_TransportNotAllRoutesUpConditions;
                    private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();
                    /// <summary>
                    /// Forced to false at the end of construction, after the first Update has run.
                    /// </summary>
                    private bool m_Modified;
                    /// <summary>
                    /// The base stream fields are set once, from the record that created the node.
                    /// </summary>
                    private string m_BaseStreamName;
                    private int m_BaseStreamIndex;
                    private Int64 m_BaseStreamTimestamp;
                    /// <summary>
                    /// Endpoints attached through UpdateUcmaEndpoint.
                    /// </summary>
                    private List<UcmaEndpoint> m_UcmaEndpoints = new List<UcmaEndpoint>();
                    private UInt64 m_UcmaLastUserChangeNotify;
                    private UInt64 m_UcmaLastUserRefresh;

                    /// <summary>
                    /// The constructor stores identifiers and converted names, zeroes every counter
                    /// and flag, and then runs Update with the same record and offset. After that
                    /// it clears m_Modified and records the base stream details. Update therefore
                    /// runs before the base stream fields are assigned.
                    /// </summary>
                    public Node(NativeCode.Wrapper.TraceNode Data, int DisplayFromUtc)
                    {
                        m_TelNodeIdentifier = Data.TelNodeIdentifier;
                        m_NodeIdentifier = Data.NodeIdentifier;

                        m_Name = CustomControls.StringHelper.Utf8ToString(Data.TelNodeName);
                        m_NameTelephonyInstance = CustomControls.StringHelper.Utf8ToString(Data.NodeName);

                        m_NetworkErrors = 0;
                        m_NetworkUp = false;

                        m_RegistrationErrors = 0;
                        m_WasRegistrar = false;
                        m_WasRegistration = false;
                        m_OutOfServiceConditions = 0;

                        m_TransportErrors = 0;
                        m_TransportNotAllRoutesUpConditions = 0;

                        Update(Data, DisplayFromUtc);
                        // Clearing this after Update means a newly created node never reports
                        // itself as modified, whatever the first Update set.
                        m_Modified = false;
                        // The base stream name, index and timestamp come from the creating record
                        // only; later updates reach the node through Update, which does not appear
                        // to touch these fields here.
                        m_BaseStreamName = CustomControls.StringHelper.Utf8ToString(Data.BaseStreamName);
                        m_BaseStreamIndex = Data.BaseStreamIndex;
                        m_BaseStreamTimestamp = Data.BaseStreamTimestamp;
                    }
                }
            }
        }
    }
}
