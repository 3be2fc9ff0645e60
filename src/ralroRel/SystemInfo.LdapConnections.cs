/*
 * Keeps a status tree of LDAP connections and dial string directories that is built from native
 * trace records. Each root node looks up a child by identifier. A matching child is updated in
 * place and the root's Update returns null; otherwise a new child is built, stored and returned so
 * the caller can attach it. LDAP child nodes turn each record into labelled display items through
 * SystemInfoItem.Add, and they track an error state, an error condition count and a modified flag
 * that is cleared when read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralroRel
{
    #region internal class SystemInfo

    internal partial class SystemInfo : ISystemInfo, ISystemConfiguration
    {
        #region private class Configuration : ISystemInfo

        private partial class Configuration : ISystemInfo
        {
            #region private class LdapConnectionRoot : ISystemInfo

            /// <summary>
            /// Groups every traced LDAP connection under one node, with one child per distinct
            /// identifier. Nothing in this class fills m_Items, so the root shows no items of its
            /// own, and it reports no errors, warnings or modification.
            /// </summary>
            private class LdapConnectionRoot : ISystemInfo
            {
                public LdapConnectionRoot()
                {
                    m_Items = new List<SystemInfoItem>();
                    m_LdapConnections = new List<LdapConnection>();
                }

                /// <summary>
                /// Scans the children in list order and updates the first one whose identifier
                /// matches. A null result means the record went to an existing node; a non-null
                /// result is a node that was just created. For example, records with identifiers A,
                /// B, A give results new, new, null, and Count ends at 2.
                /// </summary>
                public ISystemInfo Update(NativeCode.Wrapper.TraceLdapConnection Data)
                {
                    // The search is linear, so each record costs one Match call per known
                    // connection until a hit is found.
                    foreach (LdapConnection LdapConnection in m_LdapConnections)
                    {
                        if (LdapConnection.Match(Data.Identifier))
                        {
                            LdapConnection.Update(Data);

                            return null;
                        }
                    }
                    // The constructor already applies this record through Update, so the new node
                    // is fully populated before it is returned.
                    LdapConnection NewLdapConnection = new LdapConnection(Data);

                    m_LdapConnections.Add(NewLdapConnection);

                    return NewLdapConnection;
                }

                /// <summary>
                /// Counts the child connections, not display items; the cast is safe for any list
                /// size an int can hold.
                /// </summary>
                public uint Count { get { return (uint)m_LdapConnections.Count; } }

                public List<ISystemInfoItem> Items
                {
                    get
                    {
                        // Builds a fresh list for each call, so a caller that adds or removes
                        // entries does not change the stored items. List covariance lets the
                        // SystemInfoItem list feed the ISystemInfoItem constructor.
                        return new List<ISystemInfoItem>(m_Items);
                    }
                }
                public SystemInfoType Type { get { return SystemInfoType.LdapConnectionRoot; } }
                public string Name { get { return Properties.Resources.SystemLdapConnectionsRoot; } }
                public bool Modified { get { return false; } }
                public bool ContainsError { get { return false; } }
                public bool ContainsWarning { get { return false; } }
                public string BaseStreamName { get { return ""; } }
                public int BaseStreamIndex { get { return 0; } }
                public long BaseStreamTimestamp { get { return 0; } }
                private List<SystemInfoItem> m_Items;
                private List<LdapConnection> m_LdapConnections;

                /// <summary>
                /// Holds the display state of one LDAP connection, which is keyed by its identifier
                /// and refreshed by every later record that carries that identifier.
                /// </summary>
                private class LdapConnection : ISystemInfo
                {
                    /// <summary>
                    /// The name and the base stream fields are taken only here and are never
                    /// changed by later updates, so the first record for an identifier fixes them.
                    /// </summary>
                    public LdapConnection(NativeCode.Wrapper.TraceLdapConnection Data)
                    {
                        m_Identifier = Data.Identifier;
                        m_Name = CustomControls.StringHelper.Utf8ToString(Data.Name);
                        m_Modified = false;
                        m_ErrorState = false;
                        m_ErrorConditions = 0;
                        m_BaseStreamName = CustomControls.StringHelper.Utf8ToString(Data.BaseStreamName);
                        m_BaseStreamIndex = Data.BaseStreamIndex;
                        m_BaseStreamTimestamp = Data.BaseStreamTimestamp;
                        // The error fields are set before this call because Update reads
                        // m_ErrorState and m_ErrorConditions while it builds the error conditions
                        // item.
                        Update(Data);
                    }

                    /// <summary>
                    /// Passes one labelled value per field to SystemInfoItem.Add, in a fixed order.
                    /// The resulting state of m_Items across repeated calls depends on how Add
                    /// treats a label it already holds.
                    /// </summary>
                    public void Update(NativeCode.Wrapper.TraceLdapConnection Data)
                    {
                        // Stored before the state switch, because the error conditions item
                        // further down reads this field rather than the record.
                        m_ErrorConditions = Data.ErrorConditions;

                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoName, Data.Name, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoHostName, Data.HostAddress, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoHostPort, Data.HostPort.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoUserAddress, Data.UserAddress, SystemInfoItem.ItemState.Normal);
                        // An encryption type outside these three cases adds no encryption item at
                        // all.
                        switch (Data.EncryptionType)
                        {
                            case NativeCode.Wrapper.TraceLdapEncryption.None:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoEncryption, Properties.Resources.LdapInfoEncryptionNone, SystemInfoItem.ItemState.Normal);
                                break;
                            case NativeCode.Wrapper.TraceLdapEncryption.SSL:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoEncryption, Properties.Resources.LdapInfoEncryptionSSL, SystemInfoItem.ItemState.Normal);
                                break;
                            case NativeCode.Wrapper.TraceLdapEncryption.StartTLS:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoEncryption, Properties.Resources.LdapInfoEncryptionStartTLS, SystemInfoItem.ItemState.Normal);
                                break;
                        }
                        // The record gives seconds since the Unix epoch in UTC, and only the date
                        // part is shown. For example, 86400 becomes 2 January 1970 in the current
                        // culture's short date format. Zero means "not set" and yields an empty
                        // value. A count that pushes the date past the range of DateTime makes
                        // AddSeconds throw, and the catch then leaves out the item.
                        if (Data.EstablishTime != 0)
                        {
                            try
                            {
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoEstablishTime, new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Data.EstablishTime).ToShortDateString(), SystemInfoItem.ItemState.Normal);
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                            }
                        }
                        else
                        {
                            SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoEstablishTime, "", SystemInfoItem.ItemState.Normal);
                        }
                        // Uses the same conversion as the establish time: epoch seconds, date
                        // only, empty text for zero, and no item when the value is out of range.
                        if (Data.LastSearchTime != 0)
                        {
                            try
                            {
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoLastSearchTime, new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Data.LastSearchTime).ToShortDateString(), SystemInfoItem.ItemState.Normal);
                            }
                            catch (ArgumentOutOfRangeException)
                            {
                            }
                        }
                        else
                        {
                            SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoLastSearchTime, "", SystemInfoItem.ItemState.Normal);
                        }
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoCachedItems, Data.CachedItems.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoSearchCount, Data.SearchCount.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoMaxCacheDuration, Data.MaxCacheDuration.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoMaxReconnectInterval, Data.MaxReconnectInterval.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoPageSize, Data.PageSize.ToString(), SystemInfoItem.ItemState.Normal);
                        // An empty result text adds no result item, so a blank row is never shown.
                        if (Data.ResultText.Length != 0)
                        {
                            SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoResult, Data.ResultText, SystemInfoItem.ItemState.Normal);
                        }
                        // The state decides m_ErrorState. Idle, connecting and connected clear it,
                        // and the four error states set it and mark their item as Error. Any other
                        // value adds no state item and keeps the error state from the previous
                        // record.
                        switch (Data.State)
                        {
                            case NativeCode.Wrapper.TraceLdapState.Idle:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoState, Properties.Resources.LdapInfoStateIdle, SystemInfoItem.ItemState.Normal);
                                m_ErrorState = false;
                                break;
                            case NativeCode.Wrapper.TraceLdapState.Connecting:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoState, Properties.Resources.LdapInfoStateConnecting, SystemInfoItem.ItemState.Normal);
                                m_ErrorState = false;
                                break;
                            case NativeCode.Wrapper.TraceLdapState.Connected:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoState, Properties.Resources.LdapInfoStateConnected, SystemInfoItem.ItemState.Normal);
                                m_ErrorState = false;
                                break;
                            case NativeCode.Wrapper.TraceLdapState.Error:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoState, Properties.Resources.LdapInfoStateError, SystemInfoItem.ItemState.Error);
                                m_ErrorState = true;
                                break;
                            case NativeCode.Wrapper.TraceLdapState.AuthenticationError:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoState, Properties.Resources.LdapInfoStateAuthenticationError, SystemInfoItem.ItemState.Error);
                                m_ErrorState = true;
                                break;
                            case NativeCode.Wrapper.TraceLdapState.ServerError:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoState, Properties.Resources.LdapInfoStateServerError, SystemInfoItem.ItemState.Error);
                                m_ErrorState = true;
                                break;
                            case NativeCode.Wrapper.TraceLdapState.ConfigurationError:
                                SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoState, Properties.Resources.LdapInfoStateConfigurationError, SystemInfoItem.ItemState.Error);
                                m_ErrorState = true;
                                break;
                        }
                        // The count is flagged as Error only when it is nonzero and the state is
                        // an error state. For example, 3 conditions while Connected show as
                        // Normal, but 3 conditions with ServerError show as Error.
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoErrorConditions, m_ErrorConditions.ToString(), m_ErrorConditions > 0 && m_ErrorState ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal);
                        // Fills the shared occurrences format with the number of events and the
                        // threshold in milliseconds that counts as an event.
                        string Text = String.Format(Properties.Resources.LdapInfoOccurrencesFormat, Data.DelayWarningOccurences, Data.WarningDelayMilliseconds);
                        // Any nonzero occurrence count marks the item as Warning. The same rule
                        // holds for each of the four counters below.
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoExecutionDelayWarningOccurences, Text, Data.DelayWarningOccurences > 0 ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                        Text = String.Format(Properties.Resources.LdapInfoOccurrencesFormat, Data.DelayCriticalOccurences, Data.CriticalDelayMilliseconds);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoExecutionDelayCriticalOccurences, Text, Data.DelayCriticalOccurences > 0 ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                        Text = String.Format(Properties.Resources.LdapInfoOccurrencesFormat, Data.ExecutionWarningOccurences, Data.WarningExecutionMilliseconds);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoExecutionTimeWarningOccurences, Text, Data.ExecutionWarningOccurences > 0 ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                        Text = String.Format(Properties.Resources.LdapInfoOccurrencesFormat, Data.ExecutionCriticalOccurences, Data.CriticalExecutionMilliseconds);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoExecutionTimeCriticalOccurences, Text, Data.ExecutionCriticalOccurences > 0 ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                        // The peak values are shown as plain numbers with no state check.
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoExecutionDelayPeak, Data.DelayPeakMilliseconds.ToString(), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Properties.Resources.LdapInfoExecutionTimePeak, Data.ExecutionPeakMilliseconds.ToString(), SystemInfoItem.ItemState.Normal);

                        // Every call, including the first from the constructor, sets the flag, so
                        // the first read of Modified after an update returns true.
                        m_Modified = true;
                    }

                    public bool Match(string Identifier)
                    {
                        // String.Equals compares ordinally and case-sensitively, so identifiers
                        // that differ only in case are treated as separate connections.
                        return m_Identifier.Equals(Identifier);
                    }

                    public List<ISystemInfoItem> Items
                    {
                        get
                        {
                            return new List<ISystemInfoItem>(m_Items);
                        }
                    }
                    public SystemInfoType Type { get { return SystemInfoType.LdapConnection; } }
                    public string Name { get { return m_Name; } }
                    /// <summary>
                    /// Reading this property also resets it. Two reads with no update in between
                    /// return true and then false, so only one consumer can see each change.
                    /// </summary>
                    public bool Modified { get { bool Result = m_Modified; m_Modified = false; return Result; } }
                    /// <summary>
                    /// True when any current item reports an error or when the last known state was
                    /// an error state. Items is copied on each call, so this check allocates a new
                    /// list.
                    /// </summary>
                    public bool ContainsError { get { return IsErrorInList(Items) || m_ErrorState; } }
                    /// <summary>
                    /// The warning is suppressed while the node is in an error state. For example,
                    /// 2 conditions while Connected give a warning, but 2 conditions with
                    /// AuthenticationError give an error and no warning.
                    /// </summary>
                    public bool ContainsWarning { get { return !m_ErrorState && m_ErrorConditions != 0; } }
                    public string BaseStreamName { get { return m_BaseStreamName; } }
                    public int BaseStreamIndex { get { return m_BaseStreamIndex; } }
                    public long BaseStreamTimestamp { get { return m_BaseStreamTimestamp; } }
                    private string m_Name;
                    private string m_Identifier;
                    private bool m_Modified;
                    private bool m_ErrorState;
                    private int m_ErrorConditions;
                    private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();
                    private string m_BaseStreamName;
                    private int m_BaseStreamIndex;
                    private long m_BaseStreamTimestamp;
                }
            }
            #endregion

            #region private class DialStringDirectoryRoot : ISystemInfo

            private partial class DialStringDirectoryRoot : ISystemInfo
            {
                public DialStringDirectoryRoot()
                {
                    m_Items = new List<SystemInfoItem>();
                    m_DialStringDirectories = new List<DialStringDirectory>();
                }

                /// <summary>
                /// Works like the LDAP root's lookup by identifier: a match is updated and null
                /// comes back, while an unknown identifier creates, stores and returns a new node.
                /// The UTC display offset is passed on in both cases.
                /// </summary>
                public ISystemInfo Update(NativeCode.Wrapper.TraceDialStringDirectory Data, int DisplayFromUtc)
                {
                    foreach (DialStringDirectory DialStringDirectory in m_DialStringDirectories)
                    {
                        if (DialStringDirectory.Match(Data.Identifier))
                        {
                            DialStringDirectory.Update(Data, DisplayFromUtc);

                            return null;
                        }
                    }
                    // The constructor runs Update with the same offset, so the new node starts
                    // with the offset the caller gave.
                    DialStringDirectory NewDialStringDirectory = new DialStringDirectory(Data, DisplayFromUtc);

                    m_DialStringDirectories.Add(NewDialStringDirectory);

                    return NewDialStringDirectory;
                }

                /// <summary>
                /// Pushes a new display offset to every directory node now held. Nodes created
                /// later take the offset given to Update instead.
                /// </summary>
                public void SetDisplayFromUtc(int Offset)
                {
                    foreach (DialStringDirectory DialStringDirectory in m_DialStringDirectories)
                    {
                        DialStringDirectory.SetDisplayFromUtc(Offset);
                    }
                }

                /// <summary>
                /// Counts the child directories, not display items.
                /// </summary>
                public uint Count { get { return (uint)m_DialStringDirectories.Count; } }

                public List<ISystemInfoItem> Items
                {
                    get
                    {
                        // Returns a copy, so callers cannot change the stored item list.
                        return new List<ISystemInfoItem>(m_Items);
                    }
                }
                public SystemInfoType Type { get { return SystemInfoType.DialStringDirectoryRoot; } }
                public string Name { get { return Properties.Resources.SystemDialStringDirectoryRoot; } }
                public bool Modified { get { return false; } }
                public bool ContainsError { get { return false; } }
                public bool ContainsWarning { get { return false; } }
                public string BaseStreamName { get { return ""; } }
                public int BaseStreamIndex { get { return 0; } }
                public long BaseStreamTimestamp { get { return 0; } }
                private List<SystemInfoItem> m_Items;
                private List<DialStringDirectory> m_DialStringDirectories;
                private partial class DialStringDirectory : ISystemInfo
                {
                    /// <summary>
                    /// As with LDAP connections, the name and base stream fields are fixed by the
                    /// first record for an identifier. The error fields are reset before Update
                    /// runs.
                    /// </summary>
                    public DialStringDirectory(NativeCode.Wrapper.TraceDialStringDirectory Data, int DisplayFromUtc)
                    {
                        m_Identifier = Data.Identifier;
                        m_Name = CustomControls.StringHelper.Utf8ToString(Data.Name);
                        m_Modified = false;
                        m_ErrorState = false;
                        m_ErrorConditions = 0;
                        m_BaseStreamName = CustomControls.StringHelper.Utf8ToString(Data.BaseStreamName);
                        m_BaseStreamIndex = Data.BaseStreamIndex;
                        m_BaseStreamTimestamp = Data.BaseStreamTimestamp;
                        Update(Data, DisplayFromUtc);
                    }

                    private string m_Name;
                    private string m_Identifier;
                    private bool m_Modified;
                    private bool m_ErrorState;
                    private int m_ErrorConditions;
                    private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();
                    private ulong m_LastSearch;
                    private string m_BaseStreamName;
                    private int m_BaseStreamIndex;
                    private long m_BaseStreamTimestamp;
                }
            }
            #endregion
        }
        #endregion
    }
    #endregion
}
