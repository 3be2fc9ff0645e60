/*
 * Turns records from the native trace wrapper into labelled rows, each a name, a text value and a
 * state, for nested info nodes: a Node's UCMA endpoints and network adapter, routing domains with
 * their routes, and proxies. Each update looks up an existing child by exact, case-sensitive
 * identifier equality and creates one when nothing matches. Routes are always appended, even when
 * their identifier repeats. Proxies are rebuilt in place. Modified is a read-once flag that the
 * getter clears. Items getters hand out a fresh list, so callers can enumerate while updates keep
 * running, and several Node and Proxy paths lock m_Items while they read or write it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Drawing.Imaging;
using CustomControls;

using ralroRel.Properties;

namespace ralroRel
{
#region System info impl
    internal partial class SystemInfo : ISystemInfo, ISystemConfiguration
    {
        #region System info - Configuration
        private partial class Configuration : ISystemInfo
        {
            #region System info - Configuration - NodeRoot
            private partial class NodeRoot : ISystemInfo
            {
                #region System info - Configuration - Node
                private partial class Node : ISystemInfo
                {
                    #region UCMA endpoints
                    /// <summary>
                    /// Ties a native endpoint identifier to the row label it was given when first
                    /// seen, so later updates for the same endpoint rewrite the same row instead of
                    /// adding a new numbered one.
                    /// </summary>
                    private class UcmaEndpoint
                    {
                        /// <summary>
                        /// The label is fixed at construction and never changes, so an endpoint
                        /// keeps its number for the life of the Node.
                        /// </summary>
                        public UcmaEndpoint(string Identifier, string PropertyName)
                        {
                            this.Identifier = Identifier;
                            this.PropertyName = PropertyName;
                        }

                        /// <summary>
                        /// Uses ordinal, case-sensitive string equality. A null Identifier yields
                        /// false, but a null stored identifier would throw here.
                        /// </summary>
                        public bool Match(string Identifier)
                        {
                            return this.Identifier.Equals(Identifier);
                        }

                        public string PropertyName
                        {
                            get; private set;
                        }

                        private string Identifier
                        {
                            get; set;
                        }
                    }

                    /// <summary>
                    /// Builds a one-line description of one UCMA endpoint's identity and
                    /// registration state and stores it under that endpoint's numbered label. First
                    /// seen endpoints get the next number. For example, with two endpoints already
                    /// known, a new identifier is formatted with 3.
                    /// </summary>
                    public void UpdateUcmaEndpoint(NativeCode.Wrapper.TraceUcmaRegisteredEndpoint Endpoint)
                    {
                        UcmaEndpoint TraceUcmaEndpoint = null;

                        // Linear search that stops at the first match. Identifiers are unique in
                        // m_UcmaEndpoints because a new entry is only added when no match was
                        // found.
                        foreach (UcmaEndpoint Ep in m_UcmaEndpoints)
                        {
                            if (Ep.Match(Endpoint.Identifier))
                            {
                                TraceUcmaEndpoint = Ep;
                                break;
                            }
                        }
                        if (TraceUcmaEndpoint == null)
                        {
                            // Numbering uses the count before adding, so labels run 1, 2, 3 in
                            // order of first appearance. Endpoints are never removed from this
                            // list in the code here, so numbers are not reused.
                            TraceUcmaEndpoint = new UcmaEndpoint(Endpoint.Identifier, string.Format(Resources.NodeInfoUcmaEndpointPropertyName, m_UcmaEndpoints.Count + 1));
                            m_UcmaEndpoints.Add(TraceUcmaEndpoint);
                        }

                        // The description is assembled in this order: addresses, then a state
                        // phrase, then the was-terminated and removed notes. Each empty part is
                        // skipped, so there can be leading or doubled spaces.
                        string Description = "";

                        // Ordinary user endpoint. With LineUri L, SipUri S and UserName U, the
                        // text so far is "L S (U) ". UserName is only shown when a SipUri is
                        // present.
                        if (!Endpoint.IsCommonAreaPhone)
                        {
                            if (!string.IsNullOrEmpty(Endpoint.LineUri))
                            {
                                Description += Endpoint.LineUri + " ";
                            }
                            if (!string.IsNullOrEmpty(Endpoint.SipUri))
                            {
                                Description += Endpoint.SipUri;
                                if (!string.IsNullOrEmpty(Endpoint.UserName))
                                {
                                    Description += " (" + Endpoint.UserName + ")";
                                }
                                Description += " ";
                            }
                        }
                        else
                        {
                            // A common area phone shows its organizational unit through a format
                            // string in place of a user name. With LineUri L, unit O and SipUri S,
                            // the text is "L " + formatted O + " S".
                            if (!string.IsNullOrEmpty(Endpoint.LineUri))
                            {
                                Description += Endpoint.LineUri + " ";
                            }
                            if (!string.IsNullOrEmpty(Endpoint.OrganizationalUnit))
                            {
                                Description += string.Format(Resources.NodeInfoUcmaEndpointCommonAreaPhone, Endpoint.OrganizationalUnit);
                                Description += " ";
                            }
                            if (!string.IsNullOrEmpty(Endpoint.SipUri))
                            {
                                Description += Endpoint.SipUri;
                            }
                        }
                        // No status flag set at all means registration is still pending. Otherwise
                        // error wins over terminated. If an endpoint is only registered or only
                        // removed, this block adds no phrase.
                        if (!Endpoint.IsRegistered && !Endpoint.IsError && !Endpoint.IsRemoved && !Endpoint.IsTerminated)
                        {
                            Description += " " + Resources.NodeInfoUcmaEndpointWaitRegister;
                        }
                        else
                        {
                            if (Endpoint.IsError)
                            {
                                Description += " ";
                                // Only these reasons have text. Any other Reason leaves just the
                                // trailing space added above.
                                switch (Endpoint.Reason)
                                {
                                    case NativeCode.Wrapper.TraceUcmaUserError.Authentication: Description += Resources.NodeInfoUcmaEndpointFailedAuthentication; break;
                                    case NativeCode.Wrapper.TraceUcmaUserError.Invalidstate: Description += Resources.NodeInfoUcmaEndpointFailedInvalidState; break;
                                    case NativeCode.Wrapper.TraceUcmaUserError.Protocol: Description += Resources.NodeInfoUcmaEndpointFailedProtocol; break;
                                    case NativeCode.Wrapper.TraceUcmaUserError.RegFailed: Description += Resources.NodeInfoUcmaEndpointFailedRegError; break;
                                    case NativeCode.Wrapper.TraceUcmaUserError.Timeout: Description += Resources.NodeInfoUcmaEndpointFailedTimeout; break;
                                    case NativeCode.Wrapper.TraceUcmaUserError.Unspecified: Description += Resources.NodeInfoUcmaEndpointFailedUnspecified; break;
                                    case NativeCode.Wrapper.TraceUcmaUserError.UriUnknown: Description += Resources.NodeInfoUcmaEndpointFailedUnknown; break;
                                }
                            }
                            else if (Endpoint.IsTerminated)
                            {
                                Description += " ";
                                switch (Endpoint.Reason)
                                {
                                    case NativeCode.Wrapper.TraceUcmaUserError.TooManyEndpoints: Description += Resources.NodeInfoUcmaEndpointTerminatedTooManyEndpoints; break;
                                    case NativeCode.Wrapper.TraceUcmaUserError.EndpointRemoved: Description += Resources.NodeInfoUcmaEndpointTerminatedEndpointRemoved; break;
                                    case NativeCode.Wrapper.TraceUcmaUserError.RefreshFailed: Description += Resources.NodeInfoUcmaEndpointTerminatedRefreshFailed; break;
                                }
                            }
                        }
                        // The earlier-termination note is shown only when the endpoint has
                        // recovered, that is, it is neither terminated nor in error now.
                        if (Endpoint.WasTerminated && !Endpoint.IsTerminated && !Endpoint.IsError)
                        {
                            Description += " " + Resources.NodeInfoUcmaEndpointWasTerminated;
                        }
                        // The removed note is appended independently of the branches above, so it
                        // can follow a wait, error or terminated phrase.
                        if (Endpoint.IsRemoved)
                        {
                            Description += " " + Resources.NodeInfoUcmaEndpointRemoved;
                        }

                        // Writes under the same lock that the Items getter and SetDisplayFromUtc
                        // use. Error and terminated endpoints are marked Error, and every other
                        // combination, including removed or pending, is Normal.
                        lock (m_Items)
                        {
                            SystemInfoItem.Add(m_Items, TraceUcmaEndpoint.PropertyName, Description, Endpoint.IsError || Endpoint.IsTerminated ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal);
                        }
                    }

                    /// <summary>
                    /// Renders the two stored UCMA timestamps, kept as seconds since the Unix
                    /// epoch, with DisplayFromUtc seconds added as a display offset. A value of 0
                    /// means the timestamp was never set, and its row is skipped.
                    /// </summary>
                    public void SetDisplayFromUtc(int DisplayFromUtc)
                    {
                        lock (m_Items)
                        {
                            if (m_UcmaLastUserChangeNotify != 0)
                            {
                                // Worked example: a stored 86400 with DisplayFromUtc 3600 gives
                                // 1970-01-02 01:00. The result keeps DateTimeKind.Utc even though
                                // the offset has already shifted it, and it is formatted with the
                                // current culture's short date and time patterns.
                                DateTime TimeChangeNotify = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_UcmaLastUserChangeNotify + DisplayFromUtc);
                                SystemInfoItem.Add(m_Items, Resources.NodeInfoUcmaLastUserChangeNotify, TimeChangeNotify.ToShortDateString() + " " + TimeChangeNotify.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                                // Only this method raises m_Modified among the Node updates in
                                // this file, so a display refresh is noticed by whoever polls
                                // Modified.
                                m_Modified = true;
                            }
                            if (m_UcmaLastUserRefresh != 0)
                            {
                                DateTime TimeRefresh = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_UcmaLastUserRefresh + DisplayFromUtc);
                                SystemInfoItem.Add(m_Items, Resources.NodeInfoUcmaLastUserRefresh, TimeRefresh.ToShortDateString() + " " + TimeRefresh.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                                m_Modified = true;
                            }
                        }
                    }

                    #endregion

                    #region Update info

                    /// <summary>
                    /// Copies one network snapshot into rows, one row per adapter field. No lock on
                    /// m_Items is taken here, unlike the UCMA methods.
                    /// </summary>
                    public void UpdateNetwork(NativeCode.Wrapper.TraceNode Data)
                    {
                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkController, Data.NetworkController, SystemInfoItem.ItemState.Normal);
                        // An empty interface name is flagged as Error. String.Equals is called on
                        // the value itself, so it must not be null.
                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkInterface, Data.NetworkInterface, Data.NetworkInterface.Equals("") ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkDescription, Data.NetworkDescription, SystemInfoItem.ItemState.Normal);
                        // Both link speeds go through SystemInfo.FormatNetworkSpeed to produce
                        // their text.
                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkTxSpeed, SystemInfo.FormatNetworkSpeed(Data.NetworkTxLinkSpeed), SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkRxSpeed, SystemInfo.FormatNetworkSpeed(Data.NetworkRxLinkSpeed), SystemInfoItem.ItemState.Normal);

                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkStatus, Data.NetworkUp ? Resources.NetworkStatusUp : Resources.NetworkStatusDown, Data.NetworkUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                        // The error counter is flagged only when it is nonzero and the link is
                        // down. For example, 5 errors with the link up stays Normal, but 5 errors
                        // with the link down shows Error.
                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkErrors, Data.NetworkErrors.ToString(), Data.NetworkErrors == 0 || Data.NetworkUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);

                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkLayer2Addresses, Data.NetworkLayer2Addresses, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkLayer3Networks, Data.NetworkLayer3Networks, SystemInfoItem.ItemState.Normal);
                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkUnicastAddresses, Data.NetworkUnicastAddresses, SystemInfoItem.ItemState.Normal);

                        // IP address types outside the three listed add no type row at all.
                        switch (Data.NetworkCfgIpAddressType)
                        {
                            case NativeCode.Wrapper.TraceIpAddrType.Any: SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkCfgIpAddressType, Resources.NodeInfoIpAddressTypeAny, SystemInfoItem.ItemState.Normal); break;
                            case NativeCode.Wrapper.TraceIpAddrType.V4: SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkCfgIpAddressType, Resources.NodeInfoIpAddressTypeV4, SystemInfoItem.ItemState.Normal); break;
                            case NativeCode.Wrapper.TraceIpAddrType.V6: SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkCfgIpAddressType, Resources.NodeInfoIpAddressTypeV6, SystemInfoItem.ItemState.Normal); break;
                        }
                        SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkCfgIpAddress, Data.NetworkCfgIpAddress, SystemInfoItem.ItemState.Normal);
                        // An empty active address means no configured address matched, and the row
                        // then shows the no-match text as an Error in place of the address.
                        if (!String.IsNullOrEmpty(Data.NetworkActiveIpAddress))
                        {
                            SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkActiveIpAddress, Data.NetworkActiveIpAddress, SystemInfoItem.ItemState.Normal);
                        }
                        else
                        {
                            SystemInfoItem.Add(m_Items, Resources.NodeInfoNetworkActiveIpAddress, Resources.NodeInfoNetworkNoMatch, SystemInfoItem.ItemState.Error);
                        }
                    }
                    #endregion

                    #region Methods
                    #region Match Id
                    /// <summary>
                    /// Nodes are matched either by their telephony identifier or by their node
                    /// identifier, using exact, case-sensitive string comparison.
                    /// </summary>
                    public bool MatchTelNode(string Identifier)
                    {
                        return m_TelNodeIdentifier.Equals(Identifier);
                    }
                    public bool MatchNode(string Identifier)
                    {
                        return m_NodeIdentifier.Equals(Identifier);
                    }
                    #endregion

                    #endregion

                    #region Fields
                    /// <summary>
                    /// These read-only accessors expose counters and link state that are kept in
                    /// fields outside the methods shown here.
                    /// </summary>
                    public uint RegistrationErrors
                    {
                        get { return m_RegistrationErrors; }
                    }
                    public uint NetworkErrors
                    {
                        get { return m_NetworkErrors; }
                    }
                    public bool NetworkUp
                    {
                        get { return m_NetworkUp; }
                    }
                    #endregion

                    #region ISystemInfo Members
                    /// <summary>
                    /// Returns a snapshot copy taken under the lock, so callers can enumerate it
                    /// while updates continue. Changes to the returned list do not affect the node.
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
                        get { return SystemInfoType.Node; }
                    }

                    public string Name
                    {
                        get { return m_Name; }
                    }

                    /// <summary>
                    /// Read-and-clear: the first read after a change returns true, and later reads
                    /// return false until the next change. Two pollers would therefore see the flag
                    /// only once between them.
                    /// </summary>
                    public bool Modified
                    {
                        get
                        {
                            bool Result = m_Modified;
                            m_Modified = false;
                            return Result;
                        }
                    }

                    /// <summary>
                    /// Both checks build a fresh Items snapshot, taking the lock once per call.
                    /// </summary>
                    public bool ContainsError
                    {
                        get { return IsErrorInList(Items); }
                    }

                    /// <summary>
                    /// An error suppresses the warning, so error and warning are never both true at
                    /// one moment. Otherwise a warning row or any nonzero network, transport,
                    /// out-of-service or not-all-routes-up counter counts as a warning.
                    /// </summary>
                    public bool ContainsWarning
                    {
                        get { return !IsErrorInList(Items) && (IsWarningInList(Items) || m_NetworkErrors != 0 || m_TransportErrors != 0 || m_OutOfServiceConditions != 0 || m_TransportNotAllRoutesUpConditions != 0); }
                    }

                    public string BaseStreamName
                    {
                        get { return m_BaseStreamName; }
                    }

                    public int BaseStreamIndex
                    {
                        get { return m_BaseStreamIndex; }
                    }

                    public long BaseStreamTimestamp
                    {
                        get { return m_BaseStreamTimestamp; }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region System info - Configuration - RoutingDomainRoot
            /// <summary>
            /// Groups routes by their routing domain. It keeps no rows of its own, and it reports
            /// no modification, error or warning.
            /// </summary>
            private class RoutingDomainRoot : ISystemInfo
            {
                #region System info - Configuration - RoutingDomain
                /// <summary>
                /// One routing domain, keyed by DomainIdentifier and holding the routes added to it
                /// in arrival order. Its own flags are fixed to false, and route state is only
                /// reported on each Route.
                /// </summary>
                private class RoutingDomain : ISystemInfo
                {
                    #region System info - Configuration - RoutingDomain - Route
                    /// <summary>
                    /// One route. Its rows are filled once in the constructor, and there is no
                    /// shown path that refreshes an existing Route.
                    /// </summary>
                    private class Route : ISystemInfo
                    {
                        private string m_Name;

                        private string m_Identifier;

                        private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();

                        private bool m_Modified = false;

                        /// <summary>
                        /// The display name is decoded with StringHelper.Utf8ToString, while the
                        /// name row below shows Data.Name as given.
                        /// </summary>
                        public Route(NativeCode.Wrapper.TraceRoute Data, bool IdentifierUsed)
                        {
                            m_Identifier = Data.Identifier;
                            m_Name = StringHelper.Utf8ToString(Data.Name);

                            Add(Data, IdentifierUsed);

                            // Add sets m_Modified, and it is cleared here so that a brand-new
                            // route does not also report itself as modified.
                            m_Modified = false;
                        }

                        /// <summary>
                        /// Fills the route rows: name, identifier, enabled, type and accept node.
                        /// IdentifierUsed tells whether an earlier route in the same domain already
                        /// had this identifier.
                        /// </summary>
                        public void Add(NativeCode.Wrapper.TraceRoute Data, bool IdentifierUsed)
                        {
                            SystemInfoItem.Add(m_Items, Resources.RouteInfoName, Data.Name, SystemInfoItem.ItemState.Normal);
                            if (!IdentifierUsed)
                            {
                                SystemInfoItem.Add(m_Items, Resources.RouteInfoIdentifier, Data.Identifier, SystemInfoItem.ItemState.Normal);
                            }
                            else
                            {
                                // A repeated identifier gets a suffix and a Warning state, which
                                // is what makes ContainsWarning true for this route.
                                SystemInfoItem.Add(m_Items, Resources.RouteInfoIdentifier, Data.Identifier + Resources.RouteInfoIdentifierUsed, SystemInfoItem.ItemState.Warning);
                            }
                            SystemInfoItem.Add(m_Items, Resources.RouteInfoEnabled, Data.Enabled ? Resources.SystemInfoEnabledTrue : Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                            // Every known type except Unknown is Normal. Unknown and any value not
                            // listed both show the unknown text as Error.
                            switch (Data.RouteType)
                            {
                                case NativeCode.Wrapper.TraceRouteType.Accept: SystemInfoItem.Add(m_Items, Resources.RouteInfoType, Resources.RouteAcceptTypeAccept, SystemInfoItem.ItemState.Normal); break;
                                case NativeCode.Wrapper.TraceRouteType.Fork: SystemInfoItem.Add(m_Items, Resources.RouteInfoType, Resources.RouteAcceptTypeFork, SystemInfoItem.ItemState.Normal); break;
                                case NativeCode.Wrapper.TraceRouteType.Ignore: SystemInfoItem.Add(m_Items, Resources.RouteInfoType, Resources.RouteAcceptTypeIgnore, SystemInfoItem.ItemState.Normal); break;
                                case NativeCode.Wrapper.TraceRouteType.Invalid: SystemInfoItem.Add(m_Items, Resources.RouteInfoType, Resources.RouteAcceptTypeInvalid, SystemInfoItem.ItemState.Normal); break;
                                case NativeCode.Wrapper.TraceRouteType.Redirect: SystemInfoItem.Add(m_Items, Resources.RouteInfoType, Resources.RouteAcceptTypeRedirect, SystemInfoItem.ItemState.Normal); break;
                                case NativeCode.Wrapper.TraceRouteType.Reject: SystemInfoItem.Add(m_Items, Resources.RouteInfoType, Resources.RouteAcceptTypeReject, SystemInfoItem.ItemState.Normal); break;
                                case NativeCode.Wrapper.TraceRouteType.ReplaceAccept: SystemInfoItem.Add(m_Items, Resources.RouteInfoType, Resources.RouteReplaceTypeAccept, SystemInfoItem.ItemState.Normal); break;
                                case NativeCode.Wrapper.TraceRouteType.ReplaceReject: SystemInfoItem.Add(m_Items, Resources.RouteInfoType, Resources.RouteReplaceTypeReject, SystemInfoItem.ItemState.Normal); break;
                                case NativeCode.Wrapper.TraceRouteType.Unknown: SystemInfoItem.Add(m_Items, Resources.RouteInfoType, Resources.RouteAcceptTypeUnknown, SystemInfoItem.ItemState.Error); break;
                                default: SystemInfoItem.Add(m_Items, Resources.RouteInfoType, Resources.RouteAcceptTypeUnknown, SystemInfoItem.ItemState.Error); break;
                            }
                            // The accept node row shows Data.AcceptStack.
                            SystemInfoItem.Add(m_Items, Resources.RouteInfoAcceptNode, Data.AcceptStack, SystemInfoItem.ItemState.Normal);


                            m_Modified = true;
                        }

                        /// <summary>
                        /// Exact, case-sensitive identifier comparison, used by RoutingDomain to
                        /// detect duplicate identifiers.
                        /// </summary>
                        public bool Match(string Identifier)
                        {
                            return m_Identifier.Equals(Identifier);
                        }

                        #region ISystemInfo Members

                        /// <summary>
                        /// Returns a copy of the rows. No lock is taken here.
                        /// </summary>
                        public List<ISystemInfoItem> Items
                        {
                            get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                        }

                        public SystemInfoType Type
                        {
                            get { return SystemInfoType.Route; }
                        }

                        public string Name
                        {
                            get { return m_Name; }
                        }

                        /// <summary>
                        /// Read-and-clear flag. Because the constructor cleared it and no later
                        /// update path exists here, it stays false after construction.
                        /// </summary>
                        public bool Modified
                        {
                            get
                            {
                                bool Result = m_Modified;
                                m_Modified = false;
                                return Result;
                            }
                        }

                        public bool ContainsError
                        {
                            get { return IsErrorInList(Items); }
                        }

                        /// <summary>
                        /// Reports only Warning rows. In practice that means the
                        /// duplicate-identifier row added by Add.
                        /// </summary>
                        public bool ContainsWarning
                        {
                            get { return IsWarningInList(Items); }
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
                    #endregion

                    #region Fields
                    private string m_Name;

                    private string m_Identifier;

                    private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();
                    /// <summary>
                    /// Routes in arrival order. Duplicate identifiers are allowed here and are only
                    /// flagged on the row.
                    /// </summary>
                    private List<Route> m_Routes = new List<Route>();
                    #endregion

                    /// <summary>
                    /// Takes only the domain identifier and name from the first route seen for the
                    /// domain. The route itself is added by the caller through Add.
                    /// </summary>
                    public RoutingDomain(NativeCode.Wrapper.TraceRoute Data)
                    {
                        m_Identifier = Data.DomainIdentifier;
                        m_Name = StringHelper.Utf8ToString(Data.DomainName);
                    }

                    /// <summary>
                    /// Always creates and returns a new Route, even when the identifier repeats.
                    /// The loop only decides whether the new one is flagged. For example, adding
                    /// identifiers A, B, A gives three routes, and the third carries the warning.
                    /// </summary>
                    public ISystemInfo Add(NativeCode.Wrapper.TraceRoute Data)
                    {
                        bool IdentifierUsed = false;
                        // The loop has no break, but a single match is enough to set the flag.
                        foreach (Route Route in m_Routes)
                        {
                            if (Route.Match(Data.Identifier))
                            {
                                IdentifierUsed = true;
                            }
                        }
                        Route SystemRoute = new Route(Data, IdentifierUsed);
                        m_Routes.Add(SystemRoute);

                        return SystemRoute;
                    }

                    public bool Match(string Identifier)
                    {
                        return m_Identifier.Equals(Identifier);
                    }

                    /// <summary>
                    /// Number of routes in this domain, duplicates included.
                    /// </summary>
                    public uint Count
                    {
                        get { return (uint)m_Routes.Count; }
                    }

                    #region ISystemInfo Members

                    public List<ISystemInfoItem> Items
                    {
                        get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                    }

                    public SystemInfoType Type
                    {
                        get { return SystemInfoType.RouteDomain; }
                    }

                    public string Name
                    {
                        get { return m_Name; }
                    }

                    /// <summary>
                    /// Fixed to false, so changes are only reported by the individual Route
                    /// objects.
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
                    #endregion
                }
                #endregion

                #region Fields
                private List<SystemInfoItem> m_Items;

                /// <summary>
                /// Domains in order of first appearance, each unique by DomainIdentifier.
                /// </summary>
                private List<RoutingDomain> m_RoutingDomains;
                #endregion

                public RoutingDomainRoot()
                {
                    m_Items = new List<SystemInfoItem>();
                    m_RoutingDomains = new List<RoutingDomain>();
                }

                #region Update info
                /// <summary>
                /// Routes a route record to the domain whose identifier matches, creating the
                /// domain on first sight. Returns the new Route, and reports the domain through
                /// OwningDomain on both paths so the caller can attach the route under it.
                /// </summary>
                public ISystemInfo Update(NativeCode.Wrapper.TraceRoute Data, out ISystemInfo OwningDomain)
                {
                    foreach (RoutingDomain RouteDomain in m_RoutingDomains)
                    {
                        if (RouteDomain.Match(Data.DomainIdentifier))
                        {
                            OwningDomain = RouteDomain;
                            return RouteDomain.Add(Data);
                        }
                    }
                    // No domain matched, so this record's domain fields become a new domain, which
                    // then receives the route.
                    RoutingDomain Domain = new RoutingDomain(Data);
                    m_RoutingDomains.Add(Domain);
                    OwningDomain = Domain;
                    return Domain.Add(Data);
                }
                #endregion

                #region Methods
                /// <summary>
                /// Drops all domains and their routes, so the next Update starts numbering and
                /// duplicate detection afresh. m_Items is not touched.
                /// </summary>
                public void Reset()
                {
                    m_RoutingDomains.Clear();
                }
                #endregion

                #region Fields
                /// <summary>
                /// Total routes across all domains. For example, domains with 3 and 4 routes give
                /// 7. The sum is recomputed on each read.
                /// </summary>
                public uint Count
                {
                    get {
                        uint Result = 0;

                        foreach (RoutingDomain id in m_RoutingDomains)
                        {
                            Result += id.Count;
                        }
                        return Result;
                    }
                }
                #endregion

                #region ISystemInfo Members

                /// <summary>
                /// Returns a copy of m_Items. The constructor leaves this list empty, and no shown
                /// method fills it.
                /// </summary>
                public List<ISystemInfoItem> Items
                {
                    get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                }

                public SystemInfoType Type
                {
                    get { return SystemInfoType.RouteDomainRoot; }
                }

                public string Name
                {
                    get { return Resources.SystemRouteDomainsRoot; }
                }

                /// <summary>
                /// The root itself never reports changes, errors or warnings.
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
                #endregion
            }
            #endregion

            #region System info - Configuration - ProxiesRoot
            private partial class ProxiesRoot : ISystemInfo
            {
                #region System info - Configuration - ProxiesRoot - Proxy
                private partial class Proxy : ISystemInfo
                {
                    private string m_Name;
                    /// <summary>
                    /// Key used by ProxiesRoot to find this proxy again on later updates.
                    /// </summary>
                    private string m_Identifier;

                    /// <summary>
                    /// Rebuilt in full on every Update under a lock on this list.
                    /// </summary>
                    private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();

                    /// <summary>
                    /// Read-once change flag that Update raises and the constructor clears.
                    /// </summary>
                    private bool m_Modified = false;

                    /// <summary>
                    /// Fills the rows through Update, then clears the flag so that creation alone
                    /// does not count as a modification.
                    /// </summary>
                    public Proxy(NativeCode.Wrapper.TraceProxy Data)
                    {
                        m_Identifier = Data.Identifier;
                        m_Name = StringHelper.Utf8ToString(Data.Name);

                        Update(Data);

                        m_Modified = false;
                    }

                    public bool Match(string Identifier)
                    {
                        return m_Identifier.Equals(Identifier);
                    }

                    /// <summary>
                    /// Replaces every row, in this order: the name, a blank separator, the primary
                    /// header with the primary site rows, another blank separator, and the
                    /// secondary header with the secondary site rows.
                    /// </summary>
                    public void Update(NativeCode.Wrapper.TraceProxy Data)
                    {
                        lock (m_Items)
                        {
                            // Clearing first means rows from an earlier snapshot never linger.
                            // Readers that take the same lock see either the old rows or the new
                            // ones, never a mix.
                            m_Items.Clear();
                            m_Items.Add(new SystemInfoItem(Resources.NodeInfoName, Data.Name, SystemInfoItem.ItemState.Normal));
                            // Rows with empty name and value act as visual spacers between groups.
                            m_Items.Add(new SystemInfoItem("", "", SystemInfoItem.ItemState.Normal));
                            // The header row has an empty value. UpdateSite then adds the rows for
                            // that site right after it, which is why the order of calls here
                            // matters.
                            m_Items.Add(new SystemInfoItem(Resources.ProxyInfoPrimaty, "", SystemInfoItem.ItemState.Normal));
                            UpdateSite(Data.Primary);
                            m_Items.Add(new SystemInfoItem("", "", SystemInfoItem.ItemState.Normal));
                            m_Items.Add(new SystemInfoItem(Resources.ProxyInfoSecondary, "", SystemInfoItem.ItemState.Normal));
                            UpdateSite(Data.Secondary);
                        }
                        m_Modified = true;
                    }
                }
                #endregion

                private List<SystemInfoItem> m_Items;

                /// <summary>
                /// Proxies in order of first appearance, each unique by identifier.
                /// </summary>
                private List<Proxy> m_Proxies;

                public ProxiesRoot()
                {
                    m_Items = new List<SystemInfoItem>();
                    m_Proxies = new List<Proxy>();
                }

                /// <summary>
                /// Updates a known proxy in place, or creates and stores a new one. The return
                /// value tells the caller which case happened.
                /// </summary>
                public ISystemInfo Update(NativeCode.Wrapper.TraceProxy Data)
                {
                    foreach (Proxy P in m_Proxies)
                    {
                        if (P.Match(Data.Identifier))
                        {
                            P.Update(Data);
                            // Null signals that the proxy already existed and was refreshed, so
                            // there is no new node for the caller to insert.
                            return null;
                        }
                    }
                    // Only a proxy that was never seen before is returned, for the caller to
                    // attach as a new child.
                    Proxy proxy = new Proxy(Data);
                    m_Proxies.Add(proxy);

                    return proxy;
                }

                #region ISystemInfo Members

                /// <summary>
                /// Returns a copy of m_Items, which the constructor leaves empty and no shown
                /// method fills.
                /// </summary>
                public List<ISystemInfoItem> Items
                {
                    get { return new List<ISystemInfoItem>(m_Items.Cast<ISystemInfoItem>()); }
                }

                public SystemInfoType Type
                {
                    get { return SystemInfoType.ProxyRoot; }
                }

                public string Name
                {
                    get { return Resources.SystemProxiesRoot; }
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
            #endregion
        }
        #endregion
    }
#endregion
}
