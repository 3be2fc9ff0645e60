/*
 * Turns one native trace snapshot of a node into labelled display rows on the node's item
 * collection, each with a Normal, Warning or Error state computed from the snapshot's values.
 * Update first writes the name and session-limit rows that every node type gets, then branches on
 * the node type so that telephony, CAPIC, UCMA and WebRTC nodes each get their own labels in a
 * fixed order. The whole fill runs under a lock on m_Items. A few snapshot counters, plus flags
 * recording whether registrations or a registrar were ever seen, are kept in fields across calls,
 * and the node is marked modified at the end.
 */
using System;

namespace ralroRel
{
    internal partial class SystemInfo : ISystemInfo, ISystemConfiguration
    {
        private partial class Configuration : ISystemInfo
        {

            private partial class NodeRoot : ISystemInfo
            {
                private partial class Node : ISystemInfo
                {
                    /// <summary>
                    /// Called with a fresh snapshot each time. DisplayFromUtc is a number of
                    /// seconds added to the epoch-second timestamps in the UCMA branch before they
                    /// are formatted, so an offset of 3600 shows times one hour ahead of UTC. Each
                    /// row is handed to SystemInfoItem.Add as label, value and state, and the order
                    /// of calls below is the order the rows are handed over. A node whose type
                    /// matches none of the four branches gets only the name and session-limit rows.
                    /// </summary>
                    public void Update(NativeCode.Wrapper.TraceNode Data, int DisplayFromUtc)
                    {
                        // Holding the collection's lock for the whole fill means any other code
                        // that locks m_Items sees either none or all of this snapshot's rows,
                        // never old and new values mixed within one update.
                        lock (m_Items)
                        {
                            // The first row is written for every node type and takes its value
                            // from TelNodeName, not NodeName. NodeName appears only in the
                            // telephony instance row that follows.
                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoName, Data.TelNodeName, SystemInfoItem.ItemState.Normal);
                            // Telephony is tested here and again further down so that the instance
                            // row sits directly after the name row and before the session-limit
                            // rows that all types share.
                            if (Data.Type == NativeCode.Wrapper.TraceNodeType.Telephony)
                            {
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoNameTelephonyInstance, Data.NodeName, SystemInfoItem.ItemState.Normal);
                            }
                            // A limit of exactly -1 is shown as the unlimited text instead of a
                            // number; any other value, including 0 or another negative, is printed
                            // as it is. For example MaximumSessions 30 shows "30" and -1 shows the
                            // unlimited resource text. All three limits use Normal state whatever
                            // their value.
                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoMaximumSessions, Data.MaximumSessions != -1 ? Data.MaximumSessions.ToString() : Properties.Resources.NodeInfoSessionUnlimited, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoMaximumIncomingSessions, Data.MaximumIncomingSessions != -1 ? Data.MaximumIncomingSessions.ToString() : Properties.Resources.NodeInfoSessionUnlimited, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoMaximumOutgoingSessions, Data.MaximumOutgoingSessions != -1 ? Data.MaximumOutgoingSessions.ToString() : Properties.Resources.NodeInfoSessionUnlimited, SystemInfoItem.ItemState.Normal);

                            // The branches below are exclusive: the first one whose type matches
                            // Data.Type runs and the others are skipped.
                            if (Data.Type == NativeCode.Wrapper.TraceNodeType.Telephony)
                            {
                                // One type row covers both SIP variants; the Teams-stack flag
                                // picks the Teams cloud/SBA text over the plain SIP text.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoType, Data.TelTeamsStackUsed ? Properties.Resources.NodeTypeSIPTeamsCloudSba : Properties.Resources.NodeTypeSIP, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUserAgentName, Data.UserAgentName, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportName, Data.SipTransportName, SystemInfoItem.ItemState.Normal);

                                // Network rows come from UpdateNetwork and are placed after the
                                // transport name and before the port counters. The same call
                                // appears in the UCMA and WebRTC branches but not in the CAPIC
                                // branch.
                                UpdateNetwork(Data);

                                // A negative UDP port count is shown as the unlimited text. The
                                // warning range is 1 to 99 ports: 50 gives Warning, 100 gives
                                // Normal, and 0 shows "0" with Normal state because the lower
                                // bound is exclusive.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoNetworkUdpPortMaxCount, Data.UdpPortCount >= 0 ? Data.UdpPortCount.ToString() : Properties.Resources.NodeInfoNetworkPortCountUnlimited, (Data.UdpPortCount > 0 && Data.UdpPortCount < 100) ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                                // The peak row turns Error only when a real limit exists and was
                                // exceeded: count 100 with peak 120 is Error, count 100 with peak
                                // 100 is Normal, and a negative count, shown as unlimited, never
                                // flags the peak however high it is.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoNetworkUdpPortPeakAttached, Data.UdpPortMaxInUse.ToString(), (Data.UdpPortCount >= 0 && Data.UdpPortMaxInUse > Data.UdpPortCount) ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal);
                                // TCP counters follow the same rules as UDP: a negative count is
                                // unlimited, 1 to 99 warns, and the peak is an Error only when it
                                // is above a non-negative limit.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoNetworkTcpPortMaxCount, Data.TcpPortCount >= 0 ? Data.TcpPortCount.ToString() : Properties.Resources.NodeInfoNetworkPortCountUnlimited, (Data.TcpPortCount > 0 && Data.TcpPortCount < 100) ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoNetworkTcpPortPeakAttached, Data.TcpPortMaxInUse.ToString(), (Data.TcpPortCount >= 0 && Data.TcpPortMaxInUse > Data.TcpPortCount) ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal);
                                // The five protocol and NAT switches map each boolean to the
                                // shared enabled or disabled text and are never flagged, whatever
                                // their value.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipUdpEnabled, Data.SipUdpEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTcpEnabled, Data.SipTcpEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTlsEnabled, Data.SipTlsEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipSrvEnabled, Data.SipSrvEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoNATEnabled, Data.NatTraversalEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                // Listening ports are printed as plain numbers, with no unlimited
                                // text and no range check.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipUdpPort, Data.SipUdpPort.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTcpPort, Data.SipTcpPort.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTlsPort, Data.SipTlsPort.ToString(), SystemInfoItem.ItemState.Normal);
                                // Only the five listed transport states add a status row; any
                                // other value leaves this label out of this update. Full Down is
                                // Error, a single failed UDP or TCP side shows the same Down text
                                // but only as Warning, and DownCondition stays Normal.
                                switch (Data.SipTransportState)
                                {
                                    case NativeCode.Wrapper.TraceSipTranspState.Up:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportStatus, Properties.Resources.SipTransportStatusUp, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceSipTranspState.Down:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportStatus, Properties.Resources.SipTransportStatusDown, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceSipTranspState.DownCondition:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportStatus, Properties.Resources.SipTransportStatusDownCondition, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceSipTranspState.UdpDown:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportStatus, Properties.Resources.SipTransportStatusDown, SystemInfoItem.ItemState.Warning);
                                        break;
                                    case NativeCode.Wrapper.TraceSipTranspState.TcpDown:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportStatus, Properties.Resources.SipTransportStatusDown, SystemInfoItem.ItemState.Warning);
                                        break;
                                }
                                // The raw transport error total is shown here and is also stored
                                // in m_TransportErrors at the end of this branch.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportErrors, Data.SipTransportErrors.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportConnectionsConfigured, Data.SipTransportConnectionsConfigured.ToString(), SystemInfoItem.ItemState.Normal);
                                // Connections that are not all up only warn while the node itself
                                // is Up. A count of 2 with node state Up gives Warning; the same 2
                                // with node state Down gives Normal.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportConnectionsNotAllUp, Data.SipTransportConnectionsNotAllUp.ToString(), ((Data.SipTransportConnectionsNotAllUp > 0) && (Data.SipNodeState == NativeCode.Wrapper.TraceSipNodeState.Up)) ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportConnectionsMaxUp, Data.SipTransportConnectionsMaxUp.ToString(), SystemInfoItem.ItemState.Normal);
                                // Warns when every configured connection was down at the same
                                // peak: 3 configured with max down 3 warns, 3 with 2 does not.
                                // Requiring configured > 0 keeps a node with no connections, where
                                // both values are 0, from warning.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportConnectionsMaxDown, Data.SipTransportConnectionsMaxDown.ToString(), ((Data.SipTransportConnectionsConfigured > 0) && (Data.SipTransportConnectionsMaxDown == Data.SipTransportConnectionsConfigured)) ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipTransportConnectionsMaxDownCondition, Data.SipTransportConnectionsMaxDownCondition.ToString(), SystemInfoItem.ItemState.Normal);
                                // The four OPTIONS success and failure counters are informational
                                // and never change the row state.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipReceivedOptionsSuccess, Data.SipReceivedOptionsSuccess.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipReceivedOptionsFailed, Data.SipReceivedOptionsFailed.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipSendOptionsSuccess, Data.SipSendOptionsSuccess.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipSendOptionsFailed, Data.SipSendOptionsFailed.ToString(), SystemInfoItem.ItemState.Normal);
                                // Cloud and SBA route rows exist only for nodes on the Teams
                                // stack; for other telephony nodes these four labels are not
                                // written at all in this call.
                                if (Data.TelTeamsStackUsed)
                                {
                                    // Route states outside Disabled, Up and Down add no row, and
                                    // all three listed states stay Normal, including Down.
                                    switch (Data.TelTeamsStackCloudRouteState)
                                    {
                                        case NativeCode.Wrapper.TraceRouteState.Disabled:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoTeamsCloudRouteState, Properties.Resources.TeamsRouteStateDisabled, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceRouteState.Up:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoTeamsCloudRouteState, Properties.Resources.TeamsRouteStateUp, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceRouteState.Down:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoTeamsCloudRouteState, Properties.Resources.TeamsRouteStateDown, SystemInfoItem.ItemState.Normal);
                                            break;
                                    }
                                    // The down-condition counter is written right after its state
                                    // row, whether or not a state row was matched above.
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoTeamsCloudRouteDownConditions, Data.TelTeamsStackCloudRouteDownConditions.ToString(), SystemInfoItem.ItemState.Normal);
                                    // SBA route handling mirrors the cloud route: the same three
                                    // states, the same Normal state for each, and no row for an
                                    // unlisted value.
                                    switch (Data.TelTeamsStackSbaRouteState)
                                    {
                                        case NativeCode.Wrapper.TraceRouteState.Disabled:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoTeamsSbaRouteState, Properties.Resources.TeamsRouteStateDisabled, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceRouteState.Up:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoTeamsSbaRouteState, Properties.Resources.TeamsRouteStateUp, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceRouteState.Down:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoTeamsSbaRouteState, Properties.Resources.TeamsRouteStateDown, SystemInfoItem.ItemState.Normal);
                                            break;
                                    }
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoTeamsSbaRouteDownConditions, Data.TelTeamsStackSbaRouteDownConditions.ToString(), SystemInfoItem.ItemState.Normal);
                                }
                                // Only Down is flagged, as Error; NotSet, Up and DownCondition are
                                // Normal, and a value outside the four cases adds no node-state
                                // row.
                                switch (Data.SipNodeState)
                                {
                                    case NativeCode.Wrapper.TraceSipNodeState.NotSet:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipNodeState, Properties.Resources.NodeInfoSipNodeStateNotSet, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceSipNodeState.Up:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipNodeState, Properties.Resources.NodeInfoSipNodeStateInService, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceSipNodeState.Down:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipNodeState, Properties.Resources.NodeInfoSipNodeStateOutOfService, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceSipNodeState.DownCondition:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipNodeState, Properties.Resources.NodeInfoSipNodeStateOutOfCondition, SystemInfoItem.ItemState.Normal);
                                        break;
                                }
                                // Down conditions only warn while the node reports Up, the same
                                // rule as the not-all-up counter. For example 4 conditions with
                                // state Up is Warning, and 4 with state Down is Normal.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoSipOutOfServiceConditions, Data.SipNodeDownConditions.ToString(), ((Data.SipNodeDownConditions > 0) && (Data.SipNodeState == NativeCode.Wrapper.TraceSipNodeState.Up)) ? SystemInfoItem.ItemState.Warning : SystemInfoItem.ItemState.Normal);
                                // The registration row appears only once a positive count is seen.
                                // m_WasRegistration records that, and nothing in this method
                                // clears it, so once set it stays set for later calls.
                                if (Data.Registrations > 0)
                                {
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoRegistrationCount, Data.Registrations.ToString(), SystemInfoItem.ItemState.Normal);
                                    m_WasRegistration = true;
                                }
                                else if (m_WasRegistration)
                                {
                                    // With zero registrations after earlier ones, the row is
                                    // written with the removed text rather than left out. A count
                                    // of 5 followed by 0 shows the removed marker, while a node
                                    // that never had registrations gets no registration row at
                                    // all.
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoRegistrationCount, Properties.Resources.SystemInfoRemoved, SystemInfoItem.ItemState.Normal);
                                }
                                // Either attachment flag is enough for the node to be shown as a
                                // registrar.
                                if (Data.IsRegistrarStackAttached || Data.IsRegistrarAttached)
                                {
                                    m_WasRegistrar = true;
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoIsRegistrar, Properties.Resources.SystemInfoEnabledTrue, SystemInfoItem.ItemState.Normal);
                                    // The registrar name is Error when only the stack is attached:
                                    // IsRegistrarStackAttached true with IsRegistrarAttached false
                                    // flags it, while IsRegistrarAttached true is Normal whatever
                                    // the stack flag says.
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoRegistrarName, Data.RegistrarName, Data.IsRegistrarAttached ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoRegisteredClientCount, Data.RegisteredClients.ToString(), SystemInfoItem.ItemState.Normal);
                                }
                                else if (m_WasRegistrar)
                                {
                                    // Once a registrar was seen and is now gone, the registrar row
                                    // shows the removed text and the name is blanked, yet the
                                    // client count is still taken from the snapshot.
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoIsRegistrar, Properties.Resources.SystemInfoRemoved, SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoRegistrarName, "", SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoRegisteredClientCount, Data.RegisteredClients.ToString(), SystemInfoItem.ItemState.Normal);
                                }

                                // These fields keep the latest counters after the lock is
                                // released. Only this telephony branch assigns them, so for CAPIC,
                                // UCMA or WebRTC nodes they keep whatever values they already
                                // held.
                                m_NetworkErrors = Data.NetworkErrors;
                                m_NetworkUp = Data.NetworkUp;
                                m_TransportErrors = Data.SipTransportErrors;
                                m_OutOfServiceConditions = Data.SipNodeDownConditions;
                                m_TransportNotAllRoutesUpConditions = Data.SipTransportConnectionsNotAllUp;
                            }
                            else if (Data.Type == NativeCode.Wrapper.TraceNodeType.CAPIC)
                            {
                                // CAPIC nodes get no network rows and no state flags; every row in
                                // this branch is Normal.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoType, Properties.Resources.NodeTypeCAPIC, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoCapiManufacturer, Data.CapiManufacturer, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoCapiDevice, Data.CapiDevice, SystemInfoItem.ItemState.Normal);
                                // The controller is numeric and converted with ToString; the
                                // manufacturer and device values are passed on as they are.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoCapiController, Data.CapiController.ToString(), SystemInfoItem.ItemState.Normal);
                                // Only Q931, H323 and SIP map to a protocol text; any other
                                // protocol value adds no protocol row in this update.
                                if (Data.CapiProtocol == NativeCode.Wrapper.TraceCapiProtocol.Q931)
                                {
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoCapiProtocol, Properties.Resources.CapiProtocolQ931, SystemInfoItem.ItemState.Normal);
                                }
                                else if (Data.CapiProtocol == NativeCode.Wrapper.TraceCapiProtocol.H323)
                                {
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoCapiProtocol, Properties.Resources.CapiProtocolH323, SystemInfoItem.ItemState.Normal);
                                }
                                else if (Data.CapiProtocol == NativeCode.Wrapper.TraceCapiProtocol.SIP)
                                {
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoCapiProtocol, Properties.Resources.CapiProtocolSIP, SystemInfoItem.ItemState.Normal);
                                }
                            }
                            else if (Data.Type == NativeCode.Wrapper.TraceNodeType.UCMA)
                            {
                                // UCMA rows follow the network rows in a fixed sequence: the IPC
                                // link to the service, versions and identity, user manager
                                // settings, application state, user and endpoint counts, and
                                // finally the two timestamps.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoType, Properties.Resources.NodeTypeUCMA, SystemInfoItem.ItemState.Normal);

                                UpdateNetwork(Data);

                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaIpcIpAddress, Data.UcmaIpcIpAddress, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaIpcPort, Data.UcmaIpcPort.ToString(), SystemInfoItem.ItemState.Normal);
                                // An unlisted transport value adds no transport row; the three
                                // listed values are all Normal.
                                switch (Data.UcmaIpcTransport)
                                {
                                    case NativeCode.Wrapper.TraceIpcTransport.Unknown:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaIpcTransport, Properties.Resources.NodeInfoUcmaIpcTransportUnknown, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceIpcTransport.TCP:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaIpcTransport, Properties.Resources.NodeInfoUcmaIpcTransportTCP, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceIpcTransport.TLS:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaIpcTransport, Properties.Resources.NodeInfoUcmaIpcTransportTLS, SystemInfoItem.ItemState.Normal);
                                        break;
                                }
                                // A disconnected link is the only IPC condition flagged, as Error;
                                // the attempt counter beside it is never flagged however high it
                                // gets.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaIpcConnected, Data.UcmaIpcConnected ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, Data.UcmaIpcConnected ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaIpcConnectAttempts, Data.UcmaIpcConnectAttempts.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaServiceVersion, Data.UcmaServiceVersion, SystemInfoItem.ItemState.Normal);
                                // A platform version of 0 or below is shown as the unknown text;
                                // only a positive number is printed.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaPlatformVersion, Data.UcmaPlatformVersion > 0 ? Data.UcmaPlatformVersion.ToString() : Properties.Resources.NodeInfoUcmaPlatformVersionUnknown, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaSfbRuntimeCersion, Data.UcmaSfbCoreRuntimeVersion, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationId, Data.UcmaApplicationId, SystemInfoItem.ItemState.Normal);
                                // Only the three listed modes produce a mode row; the next block
                                // depends on whether the mode is AzureCache.
                                switch (Data.UcmaUserManagerMode)
                                {
                                    case NativeCode.Wrapper.TraceUcmaUserMode.LdapCache:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerMode, Properties.Resources.NodeInfoUcmaUserManagerModeLdapCache, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaUserMode.LdapRequest:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerMode, Properties.Resources.NodeInfoUcmaUserManagerModeLdapRequest, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaUserMode.AzureCache:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerMode, Properties.Resources.NodeInfoUcmaUserManagerModeAzureCache, SystemInfoItem.ItemState.Normal);
                                        break;
                                }
                                // Tenant and client rows carry data only in AzureCache mode. The
                                // other modes write the same four labels with empty values and
                                // Normal state.
                                if (Data.UcmaUserManagerMode == NativeCode.Wrapper.TraceUcmaUserMode.AzureCache)
                                {
                                    // Each Azure field is Error when its first element is zero,
                                    // taken here as unset, or when the manager state names that
                                    // specific field as invalid. InvalidTenantName therefore flags
                                    // only this row and leaves the directory, application and
                                    // secret rows Normal if they are filled.
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaAzureApplicationName, Data.UcmaAzureTenantName, (Data.UcmaAzureTenantName[0] != 0 && Data.UcmaUserManagerState != NativeCode.Wrapper.TraceUcmaMgrState.InvalidTenantName) ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaAzureDirectoryId, Data.UcmaAzureTenantId, (Data.UcmaAzureTenantId[0] != 0 && Data.UcmaUserManagerState != NativeCode.Wrapper.TraceUcmaMgrState.InvalidTenantId) ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaAzureApplicationId, Data.UcmaAzureClientId, (Data.UcmaAzureClientId[0] != 0 && Data.UcmaUserManagerState != NativeCode.Wrapper.TraceUcmaMgrState.InvalidClientId) ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                                    // The secret is shown only as a set or not-set text, never by
                                    // its value. It is Error when not set or when the manager
                                    // state is InvalidClientSecret.
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaAzurePassword, Data.UcmaAzureClientSecretSet ? Properties.Resources.NodeInfoUcmaAzurePasswordSet : Properties.Resources.NodeInfoUcmaAzurePasswordNotSet, (Data.UcmaAzureClientSecretSet && Data.UcmaUserManagerState != NativeCode.Wrapper.TraceUcmaMgrState.InvalidClientSecret) ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                                }
                                else
                                {
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaAzureApplicationName, "", SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaAzureDirectoryId, "", SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaAzureApplicationId, "", SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaAzurePassword, "", SystemInfoItem.ItemState.Normal);
                                }
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaPhoneAttributeNames, Data.UcmaPhoneAttributeNames, SystemInfoItem.ItemState.Normal);
                                // This row's value comes from UcmaDisableNumberMatchByExtension;
                                // true shows the enabled text.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaMatchEntireDialString, Data.UcmaDisableNumberMatchByExtension ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaDiscardUnknownDestination, Data.UcmaDiscardUnknownDestination ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaAutoAttendantNumber, Data.UcmaAutoAttendantNumber, SystemInfoItem.ItemState.Normal);

                                switch (Data.UcmaTransferDirection)
                                {
                                    case NativeCode.Wrapper.TraceTransferTo.Ucma:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaDefaultTransferDirection, Properties.Resources.UcmaTransferDirectionSfb, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceTransferTo.Anynode:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaDefaultTransferDirection, Properties.Resources.UcmaTransferDirectionAnynode, SystemInfoItem.ItemState.Normal);
                                        break;
                                }
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaTransferSfbAttributeName, Data.UcmaTransferToUcmaRerouteAttributeName, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaTransferAnynodeAttributeName, Data.UcmaTransferToAnynodeRerouteAttributeName, SystemInfoItem.ItemState.Normal);

                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaRegUserStatusOnline, Data.UcmaRegisteredUserStatusOnline ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaVoicemailDial, Data.UcmaVoicemailDial ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                // The next two rows invert their flags: a true suppress or disable
                                // flag shows the disabled text, since the labels describe the
                                // feature being on. UcmaVoicemailSuppressNotification true
                                // therefore shows disabled, and false shows enabled.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaVoicemailNotifyEmail, Data.UcmaVoicemailSuppressNotification ? Properties.Resources.SystemInfoEnabledFalse : Properties.Resources.SystemInfoEnabledTrue, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaConvertSourceDialString, Data.UcmaDisableCallingNumberConversion ? Properties.Resources.SystemInfoEnabledFalse : Properties.Resources.SystemInfoEnabledTrue, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaMwiEnable, Data.UcmaMwiEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaMwiOnlyIfPhoneNumber, Data.UcmaMwiFilterByAttributeNames ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaMwiMatchLdapSearch, Data.UcmaMwiCustomLdapFilter, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaMwiNotifyAttributeNames, Data.UcmaMwiNotifyAttributeNames, SystemInfoItem.ItemState.Normal);
                                // The refresh interval is printed as its raw number, with no unit
                                // conversion.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaActiveDirectoryRefreshInterval, Data.UcmaActiveDirectoryRefreshInterval.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaTapiEnabled, Data.UcmaTapiEnabled ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                                // NotSet and Ok are Normal; every other listed state is Error, and
                                // a value outside the list adds no state row.
                                switch (Data.UcmaUserManagerState)
                                {
                                    case NativeCode.Wrapper.TraceUcmaMgrState.NotSet:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateNotSet, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.Ok:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateOK, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.LdapFailed:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateLdapFailed, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.ConnectFailed:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateConnectFailed, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.SocketConnectFailed:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateSocketError, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.ServerConnectFailed:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateServerError, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.HttpRequestFailed:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateHttpError, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.InvalidTenantName:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateApplicationName, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.InvalidTenantId:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateDirectoryId, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.InvalidClientId:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateApplicationId, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.InvalidClientSecret:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStatePassword, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.Login:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateLogin, SystemInfoItem.ItemState.Error);
                                        break;
                                    case NativeCode.Wrapper.TraceUcmaMgrState.UsersFailed:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUserManagerState, Properties.Resources.NodeInfoUcmaUserManagerStateRequestUsers, SystemInfoItem.ItemState.Error);
                                        break;
                                }
                                // Not started is the only application condition flagged in this
                                // row, as Error.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationStarted, Data.UcmaApplicationStarted ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, Data.UcmaApplicationStarted ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationDisplayName, Data.UcmaApplicationDisplayName, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationSipUri, Data.UcmaApplicationSipUri, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationPhoneNumber, Data.UcmaApplicationPhoneNumber, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationProxyHost, Data.UcmaApplicationProxyHost, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationProxyPort, Data.UcmaApplicationProxyPort.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationLocalHostName, Data.UcmaApplicationLocalHostName, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationListeningPort, Data.UcmaApplicationListeningPort.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationLocalAddresses, Data.UcmaApplicationLocalAddresses, SystemInfoItem.ItemState.Normal);
                                // Failure details are written only when the application has not
                                // started and the reason is something other than Intern. A started
                                // application, or one stopped with the Intern reason, gets the two
                                // failure labels with empty values instead.
                                if (Data.UcmaApplicationStarted == false && Data.UcmaApplicationFailureReason != NativeCode.Wrapper.TraceUcmaFailure.Intern)
                                {
                                    // Reason rows are Normal; the Error is carried by the
                                    // not-started row above. An unlisted reason adds no reason
                                    // row, though the failure text row below is still written.
                                    switch (Data.UcmaApplicationFailureReason)
                                    {
                                        case NativeCode.Wrapper.TraceUcmaFailure.ApplicationNotFound:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureReason, Properties.Resources.NodeInfoUcmaErrorApplicationNotFound, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceUcmaFailure.InvalidConfiguration:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureReason, Properties.Resources.NodeInfoUcmaErrorInvalidConfiguration, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceUcmaFailure.AccessConfiguration:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureReason, Properties.Resources.NodeInfoUcmaErrorAccessConfiguration, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceUcmaFailure.CertificateInvalid:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureReason, Properties.Resources.NodeInfoUcmaErrorCertificateInvalid, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceUcmaFailure.EndpointListen:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureReason, Properties.Resources.NodeInfoUcmaErrorEndpointListen, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceUcmaFailure.InvalidState:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureReason, Properties.Resources.NodeInfoUcmaErrorInvalidState, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceUcmaFailure.NoProvisioning:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureReason, Properties.Resources.NodeInfoUcmaErrorNoProvisioning, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceUcmaFailure.Register:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureReason, Properties.Resources.NodeInfoUcmaErrorRegister, SystemInfoItem.ItemState.Normal);
                                            break;
                                        case NativeCode.Wrapper.TraceUcmaFailure.Other:
                                            SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureReason, Properties.Resources.NodeInfoUcmaErrorOther, SystemInfoItem.ItemState.Normal);
                                            break;
                                    }
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureText, Data.UcmaApplicationFailureText, SystemInfoItem.ItemState.Normal);
                                }
                                else
                                {
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureReason, "", SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaApplicationFailureText, "", SystemInfoItem.ItemState.Normal);
                                }
                                // Any nonzero count of too-many-endpoints conditions is a Warning;
                                // only 0 is Normal.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaTooManyEndpoints, Data.UcmaApplicationTooManyEndpointsConditions.ToString(), Data.UcmaApplicationTooManyEndpointsConditions == 0 ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Warning);
                                // The license, user and endpoint counters from here on are
                                // informational and always Normal.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaTapiLicensesUsed, Data.UcmaTapiUserLicensesInUse.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUsersWithRtc, Data.UcmaUsersWithRtcAccount.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUsersWithRtcPhone, Data.UcmaUsersWithRtcAccountPhone.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUsersNoRtc, Data.UcmaUsersNoRtcAccount.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUsersMwi, Data.UcmaUsersMessageWaiting.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaUsersMwiRegistered, Data.UcmaUsersMessageWaitingRegistered.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaContactCommonAreaPhones, Data.UcmaContactCommonAreaPhones.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaConfiguredEndpoints, Data.UcmaEndpointsConfigured.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaActiveEndpoint, Data.UcmaEndpointsActive.ToString(), SystemInfoItem.ItemState.Normal);
                                // Both timestamps are stored in fields before formatting. A value
                                // of 0 means none and yields an empty row instead of a date.
                                m_UcmaLastUserChangeNotify = Data.UcmaUsersLastChangeNotify;
                                m_UcmaLastUserRefresh = Data.UcmaUsersLastRefresh;
                                if (m_UcmaLastUserChangeNotify != 0)
                                {
                                    // The value is seconds since 1970-01-01 UTC, shifted by
                                    // DisplayFromUtc seconds. For example 86400 with an offset of
                                    // 3600 gives 1970-01-02 01:00. The result keeps
                                    // DateTimeKind.Utc even though the offset was added, and the
                                    // short date and short time patterns follow the current
                                    // culture, so seconds are not shown.
                                    DateTime ChangeNotify = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unchecked((double)m_UcmaLastUserChangeNotify) + DisplayFromUtc);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaLastUserChangeNotify, ChangeNotify.ToShortDateString() + " " + ChangeNotify.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                                }
                                else
                                {
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaLastUserChangeNotify, "", SystemInfoItem.ItemState.Normal);
                                }
                                if (m_UcmaLastUserRefresh != 0)
                                {
                                    // Same conversion as the change-notify time: epoch seconds
                                    // plus the display offset, then short date and short time
                                    // joined by a space.
                                    DateTime UserRefresh = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unchecked((double)m_UcmaLastUserRefresh) + DisplayFromUtc);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaLastUserRefresh, UserRefresh.ToShortDateString() + " " + UserRefresh.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                                }
                                else
                                {
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaLastUserRefresh, "", SystemInfoItem.ItemState.Normal);
                                }
                                // The refresh duration is printed as its raw number, with no unit
                                // conversion.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoUcmaLastUserRefreshDuration, Data.UcmaUsersLastRefreshDuration.ToString(), SystemInfoItem.ItemState.Normal);
                                // The UCMA block ends with a row whose label and value are both
                                // empty; no other branch adds such a row.
                                SystemInfoItem.Add(m_Items, "", "", SystemInfoItem.ItemState.Normal);
                            }
                            else if (Data.Type == NativeCode.Wrapper.TraceNodeType.WEBRTC)
                            {
                                // WebRTC nodes get their type row and network rows first, then
                                // assignment, directory, transport and authentication rows.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoType, Properties.Resources.NodeTypeWEBRTC, SystemInfoItem.ItemState.Normal);

                                UpdateNetwork(Data);

                                // Number, NumberValidate and Username produce a mode row; any
                                // other value adds none, though the directory check below still
                                // compares against Number.
                                switch (Data.WebRtcAssignMode)
                                {
                                    case NativeCode.Wrapper.TraceWebRtcAssign.Number:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcAssignMode, Properties.Resources.NodeInfoWebRtcAssignModeNumber, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceWebRtcAssign.NumberValidate:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcAssignMode, Properties.Resources.NodeInfoWebRtcAssignModeNumberValidate, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceWebRtcAssign.Username:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcAssignMode, Properties.Resources.NodeInfoWebRtcAssignModeUserName, SystemInfoItem.ItemState.Normal);
                                        break;
                                }
                                // A user directory counts as present when its first element is
                                // non-zero. With one, its name is shown and its up row is Error
                                // when down. Without one, the missing-directory text is Error for
                                // every assignment mode except Number, which gets an empty Normal
                                // name row.
                                if (Data.WebRtcUserDirectory[0] != 0)
                                {
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcDirectoryName, Data.WebRtcUserDirectory, SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcDirectoryUp, Data.WebRtcUserDirectoryUp ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, Data.WebRtcUserDirectoryUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                                }
                                else
                                {
                                    if (Data.WebRtcAssignMode != NativeCode.Wrapper.TraceWebRtcAssign.Number)
                                    {
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcDirectoryName, Properties.Resources.NodeInfoWebRtcMissingUserDirectory, SystemInfoItem.ItemState.Error);
                                    }
                                    else
                                    {
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcDirectoryName, "", SystemInfoItem.ItemState.Normal);
                                    }
                                    // The directory up row is blanked whenever no directory is
                                    // named, regardless of mode.
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcDirectoryUp, "", SystemInfoItem.ItemState.Normal);
                                }
                                // The login timeout is printed as a plain number of seconds.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcClientLoginTimeout, Data.WebRtcClientLoginTimeoutSeconds.ToString(), SystemInfoItem.ItemState.Normal);
                                // Only WebSocket and HttpLongPoll produce a transport row; other
                                // values add none.
                                switch (Data.WebRtcTransportType)
                                {
                                    case NativeCode.Wrapper.TraceWebRtcTrsp.WebSocket:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcTransportType, Properties.Resources.NodeInfoWebRtcTransportTypeWebSocket, SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceWebRtcTrsp.HttpLongPoll:
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcTransportType, Properties.Resources.NodeInfoWebRtcTransportTypeHttpLongPoll, SystemInfoItem.ItemState.Normal);
                                        break;
                                }
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcListenPrefix, Data.WebRtcListenPrefix, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcQuerySessionName, Data.WebRtcQuerySessionName, SystemInfoItem.ItemState.Normal);
                                // Listen ports are printed as plain numbers without range checks.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcTcpListenPort, Data.WebRtcTcpListenPort.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcTlsListenPort, Data.WebRtcTlsListenPort.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcTlsListenPort, Data.WebRtcTlsListenPort.ToString(), SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcAuthenticationRealm, Data.WebRtcAuthenticationRealm, SystemInfoItem.ItemState.Normal);
                                // The authentication directory follows the user directory pattern:
                                // a named one is shown with an up row, while a missing name is
                                // Error only if basic or digest authentication is enabled; with
                                // both off it is an empty Normal row.
                                if (Data.WebRtcUserAuthenticationDirectoryName[0] != 0)
                                {
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcAuthenticationDirectory, Data.WebRtcUserAuthenticationDirectoryName, SystemInfoItem.ItemState.Normal);
                                    // The up row here is driven by WebRtcUserDirectoryUp, the same
                                    // flag used for the user directory row above.
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcAuthenticationDirectoryUp, Data.WebRtcUserDirectoryUp ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, Data.WebRtcUserDirectoryUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                                }
                                else
                                {
                                    if (Data.WebRtcEnableBasicAuthentication || Data.WebRtcEnableDigestAuthentication)
                                    {
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcAuthenticationDirectory, Properties.Resources.NodeInfoWebRtcMissingAuthenticationDirectory, SystemInfoItem.ItemState.Error);
                                    }
                                    else
                                    {
                                        SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcAuthenticationDirectory, "", SystemInfoItem.ItemState.Normal);
                                    }
                                    SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcAuthenticationDirectoryUp, "", SystemInfoItem.ItemState.Normal);
                                }
                                // The authentication and digest algorithm switches are shown as
                                // yes or no and are never flagged.
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcEnableBasicAuthentication, Data.WebRtcEnableBasicAuthentication ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcEnableDigestAuthentication, Data.WebRtcEnableDigestAuthentication ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcEnableDigestAlgorithmSHA512, Data.WebRtcEnableDigestAlgorithmSHA512 ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcEnableDigestAlgorithmSHA256, Data.WebRtcEnableDigestAlgorithmSHA256 ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Properties.Resources.NodeInfoWebRtcEnableDigestAlgorithmMD5, Data.WebRtcEnableDigestAlgorithmMD5 ? Properties.Resources.InfoYes : Properties.Resources.InfoNo, SystemInfoItem.ItemState.Normal);
                            }
                        }
                        // Set after the lock is released and on every call, whichever branch ran
                        // and even when only the general rows were written.
                        m_Modified = true;
                    }
                }
            }
        }
    }
}
