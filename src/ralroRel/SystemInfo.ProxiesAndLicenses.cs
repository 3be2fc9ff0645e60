/*
 * Builds the status rows shown for one proxy's SIP transport, and keeps the set of license nodes
 * under a license root. For a proxy, UpdateSite turns one TraceProxySide snapshot into a fixed run
 * of label, value and state rows. Each row is tagged Normal, Warning or Error by simple rules on
 * its values. Items, ContainsError and ContainsWarning read those rows back through a copy taken
 * under a lock. For licenses, LicenseRoot.Update sends each TraceLicense record to the License
 * whose identifier pair matches, or creates a new License and returns it so the caller can tell a
 * new node from an updated one.
 */
using static NativeCode.Wrapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace ralroRel
{
    partial class SystemInfo : ISystemInfo, ISystemConfiguration
    {
        private partial class Configuration : ISystemInfo
        {
            private partial class ProxiesRoot : ISystemInfo
            {
                private partial class Proxy : ISystemInfo
                {
                    /// <summary>
                    /// Appends one row per field of Data to m_Items in a fixed order. It only adds
                    /// rows and never removes any, so what repeated calls leave in the list depends
                    /// on what happens to m_Items between them.
                    /// </summary>
                    private void UpdateSite(TraceProxySide Data)
                    {
                        // Every label below gets this four-space prefix, which sets these rows
                        // apart from rows whose labels lack it.
                        string Indent = new string(' ', 4);

                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportName,
                                                       Data.Name,
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkController,
                                                       Data.NetworkController,
                                                       SystemInfoItem.ItemState.Normal));
                        // An empty interface name is flagged as Error, and any other name is
                        // Normal.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkInterface,
                                                       Data.NetworkInterface,
                                                       Data.NetworkInterface.Equals(String.Empty) ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkDescription,
                                                       Data.NetworkDescription,
                                                       SystemInfoItem.ItemState.Normal));
                        // Both link speeds pass through FormatNetworkSpeed instead of being shown
                        // as raw numbers.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkTxSpeed,
                                                       FormatNetworkSpeed(Data.NetworkTxLinkSpeed),
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkRxSpeed,
                                                       FormatNetworkSpeed(Data.NetworkRxLinkSpeed),
                                                       SystemInfoItem.ItemState.Normal));
                        // The text and the state follow the same flag: up gives the up text with
                        // Normal, and down gives the down text with Error.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkStatus,
                                                       Data.NetworkUp ? Properties.Resources.NetworkStatusUp : Properties.Resources.NetworkStatusDown,
                                                       Data.NetworkUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error));
                        // Errors are flagged only while the network is down. For example, 3 errors
                        // with NetworkUp true is Normal, 3 errors with NetworkUp false is Error,
                        // and 0 errors is always Normal.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkErrors,
                                                       Data.NetworkErrors.ToString(),
                                                       Data.NetworkErrors == 0 || Data.NetworkUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkLayer2Addresses,
                                                       Data.NetworkLayer2Addresses,
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkLayer3Networks,
                                                       Data.NetworkLayer3Networks,
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkUnicastAddresses,
                                                       Data.NetworkUnicastAddresses,
                                                       SystemInfoItem.ItemState.Normal));
                        // Only Any, V4 and V6 produce an address-type row. Any other value adds
                        // nothing here, so the row list is one row shorter.
                        switch (Data.NetworkCfgIpAddressType)
                        {
                            case TraceIpAddrType.Any:
                                m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkCfgIpAddressType,
                                                               Properties.Resources.NodeInfoIpAddressTypeAny,
                                                               SystemInfoItem.ItemState.Normal));
                                break;

                            case TraceIpAddrType.V4:
                                m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkCfgIpAddressType,
                                                               Properties.Resources.NodeInfoIpAddressTypeV4,
                                                               SystemInfoItem.ItemState.Normal));
                                break;

                            case TraceIpAddrType.V6:
                                m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkCfgIpAddressType,
                                                               Properties.Resources.NodeInfoIpAddressTypeV6,
                                                               SystemInfoItem.ItemState.Normal));
                                break;
                        }
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkCfgIpAddress,
                                                       Data.NetworkCfgIpAddress,
                                                       SystemInfoItem.ItemState.Normal));
                        // A null or empty active address is shown as the no-match text and flagged
                        // Error.
                        if (!String.IsNullOrEmpty(Data.NetworkActiveIpAddress))
                        {
                            m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkActiveIpAddress,
                                                           Data.NetworkActiveIpAddress,
                                                           SystemInfoItem.ItemState.Normal));
                        } else
                        {
                            m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkActiveIpAddress,
                                                   Properties.Resources.NodeInfoNetworkNoMatch,
                                                   SystemInfoItem.ItemState.Error));
                        }
                        // A negative count is shown as the unlimited text. Warning covers only 1
                        // through 99: 50 warns, while 0, 150 and -1 are Normal.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkUdpPortMaxCount,
                                                       Data.UdpPortCount >= 0 ? Data.UdpPortCount.ToString() : Properties.Resources.NodeInfoNetworkPortCountUnlimited,
                                                       Data.UdpPortCount > 0 && Data.UdpPortCount < 100 ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal));
                        // The peak is flagged only against a real limit. A count of 50 with a peak
                        // of 60 is Error, while a negative, unlimited count never flags the peak.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkUdpPortPeakAttached,
                                                       Data.UdpPortMaxInUse.ToString(),
                                                       Data.UdpPortCount >= 0 && Data.UdpPortMaxInUse > Data.UdpPortCount ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal));
                        // The TCP count and its peak below follow the same rules as the UDP pair
                        // above.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkTcpPortMaxCount,
                                                       Data.TcpPortCount >= 0 ? Data.TcpPortCount.ToString() : Properties.Resources.NodeInfoNetworkPortCountUnlimited,
                                                       Data.TcpPortCount > 0 && Data.TcpPortCount < 100 ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNetworkTcpPortPeakAttached,
                                                       Data.TcpPortMaxInUse.ToString(),
                                                       Data.TcpPortCount >= 0 && Data.TcpPortMaxInUse > Data.TcpPortCount ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal));
                        // The five enabled flags are each shown as the true or false text and are
                        // always Normal.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipUdpEnabled,
                                                       Data.SipUdpEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse,
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTcpEnabled,
                                                       Data.SipTcpEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse,
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTlsEnabled,
                                                       Data.SipTlsEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse,
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipSrvEnabled,
                                                       Data.SipSrvEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse,
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoNATEnabled,
                                                       Data.NatTraversalEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse,
                                                       SystemInfoItem.ItemState.Normal));
                        // Port numbers are shown as plain numbers, with no state check.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipUdpPort,
                                                       Data.SipUdpPort.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTcpPort,
                                                       Data.SipTcpPort.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTlsPort,
                                                       Data.SipTlsPort.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                        // Up is Normal, Down is Error and DownCondition is Normal. UdpDown and
                        // TcpDown reuse the general down text but only warn. Any other state adds
                        // no status row.
                        switch (Data.SipTransportState)
                        {
                            case TraceSipTranspState.Up:
                                m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportStatus,
                                                               Properties.Resources.SipTransportStatusUp,
                                                               SystemInfoItem.ItemState.Normal));
                                break;

                            case TraceSipTranspState.Down:
                                m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportStatus,
                                                               Properties.Resources.SipTransportStatusDown,
                                                               SystemInfoItem.ItemState.Error));
                                break;

                            case TraceSipTranspState.DownCondition:
                                m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportStatus,
                                                               Properties.Resources.SipTransportStatusDownCondition,
                                                               SystemInfoItem.ItemState.Normal));
                                break;

                            case TraceSipTranspState.UdpDown:
                                m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportStatus,
                                                               Properties.Resources.SipTransportStatusDown,
                                                               SystemInfoItem.ItemState.Warning));
                                break;

                            case TraceSipTranspState.TcpDown:
                                m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportStatus,
                                                               Properties.Resources.SipTransportStatusDown,
                                                               SystemInfoItem.ItemState.Warning));
                                break;
                        }
                        // The error count is always Normal, whatever its value.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportErrors,
                                                       Data.SipTransportErrors.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportConnectionsConfigured,
                                                       Data.SipTransportConnectionsConfigured.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                        // Any nonzero count of connections that are not all up is a Warning.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportConnectionsNotAllUp,
                                                       Data.SipTransportConnectionsNotAllUp.ToString(),
                                                       Data.SipTransportConnectionsNotAllUp != 0 ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportConnectionsMaxUp,
                                                       Data.SipTransportConnectionsMaxUp.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                        // Warns when the peak down count equals the number configured. With 4
                        // configured, a max down of 4 warns and a max down of 3 does not. With 0
                        // configured it never warns, even though 0 equals 0.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportConnectionsMaxDown,
                                                       Data.SipTransportConnectionsMaxDown.ToString(),
                                                       Data.SipTransportConnectionsConfigured > 0 && Data.SipTransportConnectionsMaxDown == Data.SipTransportConnectionsConfigured ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipTransportConnectionsMaxDownCondition,
                                                       Data.SipTransportConnectionsMaxDownCondition.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                        // The four OPTIONS counters that follow are shown without any state check.
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipReceivedOptionsSuccess,
                                                       Data.SipReceivedOptionsSuccess.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipReceivedOptionsFailed,
                                                       Data.SipReceivedOptionsFailed.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipSendOptionsSuccess,
                                                       Data.SipSendOptionsSuccess.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                        m_Items.Add(new SystemInfoItem(Indent + Properties.Resources.NodeInfoSipSendOptionsFailed,
                                                       Data.SipSendOptionsFailed.ToString(),
                                                       SystemInfoItem.ItemState.Normal));
                    }

                    /// <summary>
                    /// Takes a new list from m_Items while holding its lock, so callers can
                    /// enumerate the result without the lock and without seeing later additions.
                    /// </summary>
                    public List<ISystemInfoItem> Items
                    {
                        get
                        {
                            lock (m_Items)
                            {
                                return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>());
                            }
                        }
                    }

                    public SystemInfoType Type
                    {
                        get { return SystemInfoType.Proxy; }
                    }

                    public string Name
                    {
                        get { return m_Name; }
                    }

                    /// <summary>
                    /// Reads and clears the flag: the current value is returned and the flag is
                    /// reset to false. Two reads in a row give at most true then false, so
                    /// whichever caller reads it first consumes the change.
                    /// </summary>
                    public bool Modified
                    {
                        get
                        {
                            bool Modified = m_Modified;
                            m_Modified = false;
                            return Modified;
                        }
                    }

                    /// <summary>
                    /// Reports an error if any row in a fresh copy of Items is flagged Error.
                    /// </summary>
                    public bool ContainsError
                    {
                        get { return SystemInfo.IsErrorInList(this.Items); }
                    }

                    /// <summary>
                    /// A warning is reported only when there is no error, so a node never reports
                    /// both. Each read builds two separate copies of Items.
                    /// </summary>
                    public bool ContainsWarning
                    {
                        get { return !SystemInfo.IsErrorInList(this.Items) && SystemInfo.IsWarningInList(this.Items); }
                    }

                    /// <summary>
                    /// The three base-stream properties return fixed values: null, 0 and 0.
                    /// </summary>
                    public string BaseStreamName
                    {
                        get { return null; }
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
            private partial class LicenseRoot : ISystemInfo
            {
                /// <summary>
                /// m_Licenses keeps child licenses in order of first arrival. m_StartTime is only
                /// ever written in the code here.
                /// </summary>
                private List<SystemInfoItem> m_Items = null;
                private List<License> m_Licenses = null;
                private ulong m_StartTime = 0;

                /// <summary>
                /// Starts with empty row and license lists, so Count and Invalid are 0 and
                /// ContainsError is true until the first Update.
                /// </summary>
                public LicenseRoot()
                {
                    m_Items = new List<SystemInfoItem>();
                    m_Licenses = new List<License>();
                }

                /// <summary>
                /// Scans the licenses in order, and the first one whose Match accepts the record's
                /// Identifier and SequenceIdentifier is updated in place. The method then returns
                /// null. If none matches, a new License is built from the record, appended and
                /// returned. A non-null result therefore always means a node was just added.
                /// </summary>
                public ISystemInfo Update(TraceLicense Data, int DisplayFromUtc)
                {
                    foreach (License License in m_Licenses)
                    {
                        if (License.Match(Data.Identifier, Data.SequenceIdentifier))
                        {
                            License.Update(Data, DisplayFromUtc);
                            return null;
                        }
                    }

                    License NewLicense = new License(Data, DisplayFromUtc);
                    m_Licenses.Add(NewLicense);
                    return NewLicense;
                }

                /// <summary>
                /// Passes the offset to every existing license. Licenses created later get their
                /// offset through the DisplayFromUtc argument of Update instead.
                /// </summary>
                public void SetDisplayFromUtc(int Offset)
                {
                    foreach (License License in m_Licenses)
                    {
                        License.SetDisplayFromUtc(Offset);
                    }
                }

                /// <summary>
                /// The list count is never negative, so the cast to uint keeps its value.
                /// </summary>
                public uint Count
                {
                    get { return (uint)m_Licenses.Count; }
                }

                /// <summary>
                /// Recounts on every read the licenses whose Invalid is true. The result is 0 when
                /// there are no licenses.
                /// </summary>
                public uint Invalid
                {
                    get
                    {
                        uint Count = 0;

                        foreach (License License in m_Licenses)
                        {
                            if (License.Invalid)
                            {
                                Count++;
                            }
                        }

                        return Count;
                    }
                }

                /// <summary>
                /// The setter only stores the value, and nothing here reads it back.
                /// </summary>
                public ulong StartTime
                {
                    set { m_StartTime = value; }
                }

                private partial class License : ISystemInfo
                {
                    /// <summary>
                    /// Rows for this one license, separate from the root's own m_Items.
                    /// </summary>
                    private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();

                    /// <summary>
                    /// Copies the identifying fields from the record, sets m_Invalid to false and
                    /// fills the rest through Update, using the same path that later records take.
                    /// </summary>
                    public License(TraceLicense Data, int DisplayFromUtc)
		            {
                        m_Identifier = Data.Identifier;
                        m_SequenceIdentifier = Data.SequenceIdentifier;
                        m_UtcSequenceTime = Data.UTCSequenceTime;
                        m_Invalid = false;
                        // The record's Comment is converted from UTF-8 by StringHelper and becomes
                        // m_Name.
                        m_Name = StringHelper.Utf8ToString(Data.Comment);
 
                        Update(Data, DisplayFromUtc);

                        // Clears the flag after Update, so a newly created license does not report
                        // itself as modified, whatever Update set.
                        m_Modified = false;
		            }

                    /// <summary>
                    /// Field initializers run before the constructor body, so placing these fields
                    /// after the constructor changes nothing, and the constructor's assignments
                    /// win.
                    /// </summary>
                    private string m_Name = null;
                    private string m_Identifier = null;
                    private string m_SequenceIdentifier = null;
                    private bool m_Invalid = false;
                    private bool m_Modified = false;

                    /// <summary>
                    /// Times are kept as unsigned 64-bit values. m_UtcSequenceTime is set from the
                    /// record in the constructor, and the others start at 0.
                    /// </summary>
                    private ulong m_UtcValidFrom = 0;
                    private ulong m_UtcValidUntil = 0;
                    private ulong m_UtcSusValidUntil = 0;
                    private ulong m_UtcSequenceTime = 0;
                }

                /// <summary>
                /// Returns a new list built from the root's own rows. Unlike Proxy.Items, it takes
                /// no lock.
                /// </summary>
                public List<ISystemInfoItem> Items
                {
                    get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                }

                public SystemInfoType Type
                {
                    get { return SystemInfoType.LicenseRoot; }
                }

                public string Name
                {
                    get { return Properties.Resources.SystemLicenseRoot; }
                }

                /// <summary>
                /// Always false, so the root never reports a change through this flag.
                /// </summary>
                public bool Modified
                {
                    get { return false; }
                }

                /// <summary>
                /// An empty root is an error and one or more licenses is not, regardless of how
                /// many are Invalid. ContainsWarning below is always false.
                /// </summary>
                public bool ContainsError
                {
                    get { return m_Licenses.Count == 0; }
                }

                public bool ContainsWarning
                {
                    get { return false; }
                }

                /// <summary>
                /// Fixed base-stream values: an empty name and zeros.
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
            }
        }
    }
}
