/*
 * Builds the display rows for one dial-string directory node from a trace record supplied by the
 * native layer. Update picks one of four layouts by the directory type (Azure, database, LDAP or
 * static), or none for any other type. Each row goes into the shared m_Items list through
 * SystemInfoItem.Add as a label, a value and a Normal, Warning or Error state. Enum fields become
 * resource texts, and error fields and counters decide each row's state. The method also stores
 * the last search time in m_LastSearch, raises m_ErrorConditions to 1 when search failures were
 * counted, and always ends by setting m_Modified.
 */
using System;
using System.Linq;

using ralroRel.Properties;


namespace ralroRel
{
    /// <summary>
    /// System information implementation.
    /// </summary>
    internal partial class SystemInfo : ISystemInfo, ISystemConfiguration
    {
        /// <summary>
        /// Configuration information handler.
        /// </summary>
        private partial class Configuration : ISystemInfo
        {
            /// <summary>
            /// Dial string directory root item handler.
            /// </summary>
            private partial class DialStringDirectoryRoot : ISystemInfo
            {
                /// <summary>
                /// Dial string directory item handler.
                /// </summary>
                private partial class DialStringDirectory : ISystemInfo
                {
                    /// <summary>
                    /// Called to update the node state.
                    /// </summary>
                    /// <param name="Data">Node state information.</param>
                    /// <param name="DisplayFromUtc">Offset from UTC time to displayed time.</param>
                    public void Update(NativeCode.Wrapper.TraceDialStringDirectory Data, int DisplayFromUtc)
                    {
                        // Azure directories get the longest layout, in this order: app
                        // registration identity, query and cache settings, extension access modes,
                        // network binding, authentication and filter state, then user counts and
                        // search statistics. Spacer rows separate the groups. Rows are appended in
                        // the order of these Add calls.
                        if (Data.Type == NativeCode.Wrapper.TraceDirectoryType.Azure)
                        {
                            // Every branch opens with the same three rows: type, a spacer and the
                            // directory name. Within this branch the spacer labels are one to four
                            // spaces long, so no two spacers share a label.
                            SystemInfoItem.Add(m_Items, Resources.DialStringDirectoryInfoType, Resources.DialStringDirectoryInfoTypeAzure, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, " ", "", SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.DialStringDirectoryInfoName, Data.Name, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoHostName, Data.HostName, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoResourceUrl, Data.ResourceUrl, SystemInfoItem.ItemState.Normal);
                            // The application name row turns Error only when the OAuth state is
                            // InvalidApplicationName. Any other state leaves it Normal, including
                            // the failure states.
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoApplicationName, Data.ApplicationName, Data.AuthenticationState != NativeCode.Wrapper.TraceOauthState.InvalidApplicationName ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                            // The application and client IDs are shown verbatim and always as
                            // Normal. No authentication state marks them as Error, not even
                            // InvalidClientId.
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoApplicationId, Data.ApplicationId, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoClientId, Data.ClientId, SystemInfoItem.ItemState.Normal);
                            // Only whether a client secret is configured is shown, never its
                            // value. The row is Error when no secret is set or when authentication
                            // reported InvalidClientSecret. For example, a set secret with state
                            // LoginFailed stays Normal.
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoClientSecret, Data.ClientSecretSet ? Resources.AzureAdInfoClientSecretSet : Resources.AzureAdInfoClientSecretNotSet,
                                Data.ClientSecretSet && Data.AuthenticationState != NativeCode.Wrapper.TraceOauthState.InvalidClientSecret ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                            // Unknown and any value not named here both show the unknown text in
                            // Error state. An unlisted version therefore still yields a row,
                            // flagged as Error.
                            switch (Data.Version)
                            {
                                case NativeCode.Wrapper.TraceMsgraphVersion.Unknown:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoMsgraphVersion, Resources.AzureAdInfoMsgraphVersionUnknown, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceMsgraphVersion.Beta:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoMsgraphVersion, Resources.AzureAdInfoMsgraphVersionBeta, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceMsgraphVersion.V_1_0:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoMsgraphVersion, Resources.AzureAdInfoMsgraphVersionV_1_0, SystemInfoItem.ItemState.Normal);
                                    break;

                                default:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoMsgraphVersion, Resources.AzureAdInfoMsgraphVersionUnknown, SystemInfoItem.ItemState.Error);
                                    break;
                            }
                            // Grant type follows the same pattern. The two client-credentials
                            // variants are Normal, while Unknown and any unlisted value show the
                            // unknown text as Error.
                            switch (Data.GrantType)
                            {
                                case NativeCode.Wrapper.TraceOauthGrantType.Unknown:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoGrantType, Resources.AzureAdInfoGrantTypeUnknown, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthGrantType.ClientCredentials:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoGrantType, Resources.AzureAdInfoGrantTypeClientCredentials, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceOauthGrantType.MsgraphClientCredentials:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoGrantType, Resources.AzureAdInfoGrantTypeMsgraphClientCredentials, SystemInfoItem.ItemState.Normal);
                                    break;

                                default:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoGrantType, Resources.AzureAdInfoGrantTypeUnknown, SystemInfoItem.ItemState.Error);
                                    break;
                            }
                            // Flags render as the shared enabled true/false texts, and numbers go
                            // through ToString. All of these rows are Normal whatever their value.
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthAutoRefresh, Data.OauthAutoRefresh ? Resources.SystemInfoEnabledTrue : Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoPageSize, Data.PageSize.ToString(), SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoMaxEnumEntries, Data.MaxEnumEntries.ToString(), SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoCacheGroups, Data.CacheGroups ? Resources.SystemInfoEnabledTrue : Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoCacheLicenses, Data.CacheLicenses ? Resources.SystemInfoEnabledTrue : Resources.SystemInfoEnabledFalse, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoCacheDurationUsers, Data.CacheDurationUsers.ToString(), SystemInfoItem.ItemState.Normal);
                            // An empty filter string is shown as the "none" resource text rather
                            // than as a blank value.
                            if (Data.Filter.Length != 0)
                                SystemInfoItem.Add(m_Items, Resources.AzureAdInfoFilter, Data.Filter, SystemInfoItem.ItemState.Normal);
                            else
                                SystemInfoItem.Add(m_Items, Resources.AzureAdInfoFilter, Resources.AzureAdInfoFilterNone, SystemInfoItem.ItemState.Normal);
                            // This switch has no default. A diagnostic mode other than None,
                            // Active or All adds no row at all, so the number of rows in the Azure
                            // layout can vary.
                            switch (Data.DiagnosticMode)
                            {
                                case NativeCode.Wrapper.TraceAzureDiagMode.None:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoDiagnosticType, Resources.AzureAdInfoDiagnosticTypeNone, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceAzureDiagMode.Active:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoDiagnosticType, Resources.AzureAdInfoDiagnosticTypeActive, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceAzureDiagMode.All:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoDiagnosticType, Resources.AzureAdInfoDiagnosticTypeAll, SystemInfoItem.ItemState.Normal);
                                    break;
                            }
                            // The three extension access modes share
                            // ConvertAzureExtensionAccessMode to turn each mode into display text.
                            // These rows are always Normal.
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoProvisioningAccessMode, ConvertAzureExtensionAccessMode(Data.ProvisioningAccessMode), SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSipAuthAccessMode, ConvertAzureExtensionAccessMode(Data.SipAuthAccessMode), SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSipRegAccessMode, ConvertAzureExtensionAccessMode(Data.SipRegAccessMode), SystemInfoItem.ItemState.Normal);
                            // The second spacer opens the network binding group.
                            SystemInfoItem.Add(m_Items, "  ", "", SystemInfoItem.ItemState.Normal);
                            // The controller row and the interface row both take their state from
                            // NetworkInterface. An empty interface string marks both as Error.
                            SystemInfoItem.Add(m_Items, Resources.InfoNetworkController, Data.NetworkController,
                                !Data.NetworkInterface.Equals("") ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                            SystemInfoItem.Add(m_Items, Resources.InfoNetworkInterface, Data.NetworkInterface, !Data.NetworkInterface.Equals("") ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                            // Description, layer-2 addresses, layer-3 networks and unicast
                            // addresses are passed through as received and are always Normal.
                            SystemInfoItem.Add(m_Items, Resources.InfoNetworkDescription, Data.NetworkDescription, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.InfoNetworkLayer2Addresses, Data.NetworkLayer2Addresses, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.InfoNetworkLayer3Networks, Data.NetworkLayer3Networks, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.InfoNetworkUnicastAddresses, Data.NetworkUnicastAddresses, SystemInfoItem.ItemState.Normal);
                            // This switch shows the configured address family (Any, V4 or V6).
                            // Like the diagnostic mode switch it has no default, so any other
                            // value adds no row.
                            switch (Data.NetworkCfgIpAddressType)
                            {
                                case NativeCode.Wrapper.TraceIpAddrType.Any:
                                    SystemInfoItem.Add(m_Items, Resources.InfoNetworkCfgIpAddressType, Resources.AzureAdInfoIpAddressTypeAny, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceIpAddrType.V4:
                                    SystemInfoItem.Add(m_Items, Resources.InfoNetworkCfgIpAddressType, Resources.AzureAdInfoIpAddressTypeV4, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceIpAddrType.V6:
                                    SystemInfoItem.Add(m_Items, Resources.InfoNetworkCfgIpAddressType, Resources.AzureAdInfoIpAddressTypeV6, SystemInfoItem.ItemState.Normal);
                                    break;
                            }
                            SystemInfoItem.Add(m_Items, Resources.InfoNetworkCfgIpAddress, Data.NetworkCfgIpAddress, SystemInfoItem.ItemState.Normal);
                            // A null or empty active address is shown with the no-match text in
                            // Error state instead of a blank value.
                            if (!string.IsNullOrEmpty(Data.NetworkActiveIpAddress))
                                SystemInfoItem.Add(m_Items, Resources.InfoNetworkActiveIpAddress, Data.NetworkActiveIpAddress, SystemInfoItem.ItemState.Normal);
                            else
                                SystemInfoItem.Add(m_Items, Resources.InfoNetworkActiveIpAddress, Resources.InfoNetworkNoMatch, SystemInfoItem.ItemState.Error);
                            // A down network is an Error, while a nonzero error count is only a
                            // Warning. For example, NetworkErrors = 2 on an up network gives
                            // Up/Normal and 2/Warning.
                            SystemInfoItem.Add(m_Items, Resources.InfoNetworkStatus, Data.NetworkUp ? Resources.NetworkStatusUp : Resources.NetworkStatusDown, Data.NetworkUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                            SystemInfoItem.Add(m_Items, Resources.InfoNetworkErrors, Data.NetworkErrors.ToString(), Data.NetworkErrors == 0 ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Warning);
                            // The third spacer opens the authentication, filter and search group.
                            SystemInfoItem.Add(m_Items, "   ", "", SystemInfoItem.ItemState.Normal);

                            // Null and Authenticated are the only Normal OAuth states, and every
                            // other listed state is an Error. An unlisted value adds no row.
                            switch (Data.AuthenticationState)
                            {
                                case NativeCode.Wrapper.TraceOauthState.Null:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateNull, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.Authenticated:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateAuthorized, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.DnsFailed:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateDnsFailed, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.TcpChannelFailed:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateTcpChannelFailed, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.TlsChannelFailed:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateTlsChannelFailed, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.HttpFailed:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateHttpFailed, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.InvalidApplicationName:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateInvalidAppName, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.InvalidClientId:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateInvalidClientId, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.InvalidClientSecret:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateInvalidClientSecret, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.LoginFailed:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateLoginFailed, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.ApplicationDisabled:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateApplicationDisabled, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.ClientSecretExpired:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateClientSecretExpired, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.UserPasswordExpired:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateUserPasswordExpired, SystemInfoItem.ItemState.Error);
                                    break;

                                case NativeCode.Wrapper.TraceOauthState.MultiFactorRequired:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthState, Resources.AzureAdInfoOauthStateMultiFactorRequired, SystemInfoItem.ItemState.Error);
                                    break;
                            }
                            // The OAuth error description is shown for every state except
                            // Authenticated, including Null. When authenticated, the row is still
                            // added but with an empty value, so this row is always present.
                            if (Data.AuthenticationState != NativeCode.Wrapper.TraceOauthState.Authenticated)
                                SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthErrorDescription, Data.OauthErrorDescription, SystemInfoItem.ItemState.Normal);
                            else
                                SystemInfoItem.Add(m_Items, Resources.AzureAdInfoOauthErrorDescription, "", SystemInfoItem.ItemState.Normal);
                            // Only the Error filter state is flagged. None and Active are Normal,
                            // and an unlisted value adds no row.
                            switch (Data.FilterState)
                            {
                                case NativeCode.Wrapper.TraceFilterState.None:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoFilterState, Resources.AzureAdInfoFilterStateNone, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceFilterState.Active:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoFilterState, Resources.AzureAdInfoFilterStateActive, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceFilterState.Error:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoFilterState, Resources.AzureAdInfoFilterStateError, SystemInfoItem.ItemState.Error);
                                    break;
                            }
                            // The filter error description is filled only when the filter state is
                            // Error and error text is present. In that case FilterErrorText is
                            // converted with Utf8ToString and formatted together with
                            // FilterErrorPosition. Every other case adds an empty Normal row, so
                            // this row is always present.
                            if (Data.FilterState == NativeCode.Wrapper.TraceFilterState.Error && Data.FilterErrorText.Length != 0)
                                SystemInfoItem.Add(m_Items, Resources.AzureAdInfoFilterErrorDescription, String.Format(Resources.AzureAdInfoFilterErrorFormatText, CustomControls.StringHelper.Utf8ToString(Data.FilterErrorText), Data.FilterErrorPosition), SystemInfoItem.ItemState.Normal);
                            else
                                SystemInfoItem.Add(m_Items, Resources.AzureAdInfoFilterErrorDescription, "", SystemInfoItem.ItemState.Normal);
                            // The fourth spacer opens the user counts and search statistics group.
                            SystemInfoItem.Add(m_Items, "    ", "", SystemInfoItem.ItemState.Normal);
                            // Each of the three user counts uses a negative value to mean "not
                            // available". For example, -1 shows InfoNotAvailable, while 0 shows
                            // "0".
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoTotalUsers, Data.TotalUserCount >= 0 ? Data.TotalUserCount.ToString() : Resources.InfoNotAvailable, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoDirectoryUsers, Data.DirectoryUserCount >= 0 ? Data.DirectoryUserCount.ToString() : Resources.InfoNotAvailable, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoDirectoryUsersWithNumber, Data.DirectoryUserWithPhoneNumberCount >= 0 ? Data.DirectoryUserWithPhoneNumberCount.ToString() : Resources.InfoNotAvailable, SystemInfoItem.ItemState.Normal);
                            // SearchCount is shown as it is. A nonzero SearchErrors turns its own
                            // row Warning, and the same count also sets m_ErrorConditions at the
                            // end of this branch.
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchCount, Data.SearchCount.ToString(), SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchErrors, Data.SearchErrors.ToString(), Data.SearchErrors == 0 ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Warning);
                            // UserSearchError controls two things: this Yes/No row, which is Error
                            // on Yes, and whether the detailed search error below is decoded or
                            // left empty.
                            SystemInfoItem.Add(m_Items, Resources.AzureAdInfoUserSearchFailed, Data.UserSearchError ? Resources.InfoYes : Resources.InfoNo, Data.UserSearchError ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal);
                            if (Data.UserSearchError)
                            {
                                // With UserSearchError set, None gives an empty Normal row. The
                                // DNS, TCP, TLS, HTTP, tenant and privilege failures map to their
                                // texts as Error. Unspecified formats SearchErrorCode and
                                // SearchErrorMessage through Utf8ToString. An unlisted value adds
                                // no row.
                                switch (Data.SearchError)
                                {
                                    case NativeCode.Wrapper.TraceSearchError.None:
                                        SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchError, "", SystemInfoItem.ItemState.Normal);
                                        break;

                                    case NativeCode.Wrapper.TraceSearchError.DnsFailed:
                                        SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchError, Resources.AzureAdInfoSearchErrorDnsFailed, SystemInfoItem.ItemState.Error);
                                        break;

                                    case NativeCode.Wrapper.TraceSearchError.TcpFailed:
                                        SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchError, Resources.AzureAdInfoSearchErrorTcpFailed, SystemInfoItem.ItemState.Error);
                                        break;

                                    case NativeCode.Wrapper.TraceSearchError.TlsFailed:
                                        SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchError, Resources.AzureAdInfoSearchErrorTlsFailed, SystemInfoItem.ItemState.Error);
                                        break;

                                    case NativeCode.Wrapper.TraceSearchError.HttpFailed:
                                        SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchError, Resources.AzureAdInfoSearchErrorHttpFailed, SystemInfoItem.ItemState.Error);
                                        break;

                                    case NativeCode.Wrapper.TraceSearchError.TenantId:
                                        SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchError, Resources.AzureAdInfoSearchErrorTenantId, SystemInfoItem.ItemState.Error);
                                        break;

                                    case NativeCode.Wrapper.TraceSearchError.Privileges:
                                        SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchError, Resources.AzureAdInfoSearchErrorPrivileges, SystemInfoItem.ItemState.Error);
                                        break;

                                    case NativeCode.Wrapper.TraceSearchError.Unspecified:
                                        SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchError, String.Format(Resources.AzureAdInfoSearchErrorUnspecified, CustomControls.StringHelper.Utf8ToString(Data.SearchErrorCode), CustomControls.StringHelper.Utf8ToString(Data.SearchErrorMessage)), SystemInfoItem.ItemState.Error);
                                        break;
                                }
                            }
                            else
                                SystemInfoItem.Add(m_Items, Resources.AzureAdInfoSearchError, "", SystemInfoItem.ItemState.Normal);
                            // The raw last-search value is kept in m_LastSearch before it is
                            // formatted. A value of zero is treated as "no search recorded" and
                            // shows a single space.
                            m_LastSearch = Data.LastSearch;
                            if (Data.LastSearch != 0)
                            {
                                // LastSearch is counted in seconds from the Unix epoch in UTC, and
                                // DisplayFromUtc is added as further seconds. For example,
                                // LastSearch = 1000 and DisplayFromUtc = 3600 give 4600 seconds,
                                // which is 1970-01-01 01:16:40. No other time-zone conversion
                                // happens, so the shift comes only from DisplayFromUtc.
                                DateTime Displayed = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)m_LastSearch + DisplayFromUtc);
                                // The value is printed as the short date followed by the short
                                // time, both in the current culture's format.
                                SystemInfoItem.Add(m_Items, Resources.AzureAdInfoLastSearch, Displayed.ToShortDateString() + " " + Displayed.ToShortTimeString(), SystemInfoItem.ItemState.Normal);
                            }
                            else
                                SystemInfoItem.Add(m_Items, Resources.AzureAdInfoLastSearch, " ", SystemInfoItem.ItemState.Normal);
                            // Expired and Offline cache states are Warnings, not Errors. Unknown
                            // and Empty are Normal, and an unlisted value adds no row.
                            switch (Data.CacheState)
                            {
                                case NativeCode.Wrapper.TraceCacheState.Unknown:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoUserCacheState, Resources.AzureAdInfoUserCacheStateUnknown, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceCacheState.Empty:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoUserCacheState, Resources.AzureAdInfoUserCacheStateEmpty, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceCacheState.Active:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoUserCacheState, Resources.AzureAdInfoUserCacheStateActive, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceCacheState.Expired:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoUserCacheState, Resources.AzureAdInfoUserCacheStateExpired, SystemInfoItem.ItemState.Warning);
                                    break;

                                case NativeCode.Wrapper.TraceCacheState.Offline:
                                    SystemInfoItem.Add(m_Items, Resources.AzureAdInfoUserCacheState, Resources.AzureAdInfoUserCacheStateOffline, SystemInfoItem.ItemState.Warning);
                                    break;
                            }
                            // This method only ever raises m_ErrorConditions to 1 and never clears
                            // it. A zero error count leaves whatever value it already held.
                            if (Data.SearchErrors != 0)
                                m_ErrorConditions = 1;
                        }
                        else if (Data.Type == NativeCode.Wrapper.TraceDirectoryType.Database)
                        {
                            // Database directories show the engine, the connection target, whether
                            // credentials are present, and then a connection state pair.
                            SystemInfoItem.Add(m_Items, Resources.DialStringDirectoryInfoType, Resources.DialStringDirectoryInfoTypeDatabase, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, " ", "", SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.DialStringDirectoryInfoName, Data.Name, SystemInfoItem.ItemState.Normal);
                            // SQLite, MS SQL, Maria and PostgreSQL map to their resource texts.
                            // There is no default, so any other engine value adds no row.
                            switch (Data.DatabaseType)
                            {
                                case NativeCode.Wrapper.TraceDatabaseType.Sqlite:
                                    SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryType, Resources.DatabaseDirectoryTypeSqlite, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceDatabaseType.MsSql:
                                    SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryType, Resources.DatabaseDirectoryTypeMssql, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceDatabaseType.MariaSql:
                                    SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryType, Resources.DatabaseDirectoryTypeMariasql, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceDatabaseType.PostgreSql:
                                    SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryType, Resources.DatabaseDirectoryTypePostgresql, SystemInfoItem.ItemState.Normal);
                                    break;
                            }
                            // Database name, location, server and user name are shown as received,
                            // and none of them affects any row state.
                            SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryDatabaseName, Data.DatabaseName, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryLocation, Data.DatabaseLocation, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryServer, Data.DatabaseHostName, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryUsername, Data.DatabaseUserName, SystemInfoItem.ItemState.Normal);
                            // Only whether a password is set is shown, never its value.
                            SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryPassword, Data.DatabaseHasPassword ? Resources.DatabaseDirectoryPasswordSet : Resources.DatabaseDirectoryPasswordNone, SystemInfoItem.ItemState.Normal);
                            // The three conditions cover every combination of DatabaseOpen and
                            // DatabaseError, so exactly one state row and one error-text row are
                            // always added. Neither flag set shows "connecting". Open wins over
                            // Error, so a record with both flags set shows Connected with an empty
                            // error text.
                            if (!Data.DatabaseOpen && !Data.DatabaseError)
                            {
                                SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryState, Resources.DatabaseDirectoryStateConnecting, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryStateErrorText, "", SystemInfoItem.ItemState.Normal);
                            }
                            else if (Data.DatabaseOpen)
                            {
                                SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryState, Resources.DatabaseDirectoryStateConnected, SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryStateErrorText, "", SystemInfoItem.ItemState.Normal);
                            }
                            else if (Data.DatabaseError)
                            {
                                // Only when the error flag is set and the database is not open is
                                // the state shown as Error, together with DatabaseLastErrorText.
                                // The error-text row itself stays Normal.
                                SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryState, Resources.DatabaseDirectoryStateError, SystemInfoItem.ItemState.Error);
                                SystemInfoItem.Add(m_Items, Resources.DatabaseDirectoryStateErrorText, Data.DatabaseLastErrorText, SystemInfoItem.ItemState.Normal);
                            }
                        }
                        else if (Data.Type == NativeCode.Wrapper.TraceDirectoryType.Ldap)
                        {
                            // LDAP directories list the query settings, then the SIP registration
                            // and provisioning attribute mappings, then the connection and search
                            // statistics. Spacers of one to four spaces separate the groups.
                            SystemInfoItem.Add(m_Items, Resources.DialStringDirectoryInfoType, Resources.DialStringDirectoryInfoTypeLdap, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, " ", "", SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.DialStringDirectoryInfoName, Data.Name, SystemInfoItem.ItemState.Normal);
                            // Search scope is Base, OneLevel or SubTree. There is no default, so
                            // any other value adds no row.
                            switch (Data.LdapSeachScope)
                            {
                                case NativeCode.Wrapper.TraceLdapScope.Base:
                                    SystemInfoItem.Add(m_Items, Resources.LdapSearchScope, Resources.LdapSearchScopeBase, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceLdapScope.OneLevel:
                                    SystemInfoItem.Add(m_Items, Resources.LdapSearchScope, Resources.LdapSearchScopeOneLevel, SystemInfoItem.ItemState.Normal);
                                    break;

                                case NativeCode.Wrapper.TraceLdapScope.SubTree:
                                    SystemInfoItem.Add(m_Items, Resources.LdapSearchScope, Resources.LdapSearchScopeSubTree, SystemInfoItem.ItemState.Normal);
                                    break;
                            }
                            // The base entry, attribute names, placeholders and filters are shown
                            // verbatim as Normal rows.
                            SystemInfoItem.Add(m_Items, Resources.LdapBaseEntryName, Data.LdapBase, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapDialStringAttrName, Data.LdapDialStringAttrName, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapDialStringPlaceholder, Data.LdapDialStringPlaceholder, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapDialStringFilter, Data.LdapDialStringFilter, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapDisplayNameAttrName, Data.LdapDisplayNameAttrName, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapSipAuthUserPlaceholder, Data.LdapSipAuthUserPlaceholder, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapSipAuthUserFilter, Data.LdapSipAuthUserFilter, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapUsernameAttrName, Data.LdapUsernameAttrName, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapPasswordAttrName, Data.LdapPasswordAttrName, SystemInfoItem.ItemState.Normal);
                            // The two rewrite flags render as Yes/No and are always Normal.
                            SystemInfoItem.Add(m_Items, Resources.LdapRewriteQueryAddress, Data.LdapRewriteQueryAddress ? Resources.InfoYes : Resources.InfoNo, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapRewriteResultAddress, Data.LdapRewriteResultAddress ? Resources.InfoYes : Resources.InfoNo, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, "  ", "", SystemInfoItem.ItemState.Normal);
                            // The SIP registration format and the provisioning format both go
                            // through ConvertLdapExtensionFormat to become display text.
                            SystemInfoItem.Add(m_Items, Resources.LdapSipRegistrationInfoFormat, ConvertLdapExtensionFormat(Data.LdapSipRegistrationInfoFormat), SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapSipRegistrationAttrName, Data.LdapSipRegistrationAttrName, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, "   ", "", SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapProvisioningInfoFormat, ConvertLdapExtensionFormat(Data.LdapProvisioningInfoFormat), SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapProvisioningAttrName, Data.LdapProvisioningAttrName, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapProvisioningPlaceholder, Data.LdapProvisioningPlaceholder, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapProvisioningFilter, Data.LdapProvisioningFilter, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, "    ", "", SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.LdapConnectionName, Data.LdapConnectionName, SystemInfoItem.ItemState.Normal);
                            // A down LDAP connection is shown as No in Error state.
                            SystemInfoItem.Add(m_Items, Resources.LdapConnectionUp, Data.LdapConnectionUp ? Resources.InfoYes : Resources.InfoNo, Data.LdapConnectionUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                            SystemInfoItem.Add(m_Items, Resources.LdapSearchSuccessCount, Data.LdapSearchSuccessCount.ToString(), SystemInfoItem.ItemState.Normal);
                            // The failed-search count has three state levels. Zero is Normal. A
                            // nonzero count is Error when the most recent search failed and
                            // Warning otherwise. For example, 3 failures with LdapLastSearchFailed
                            // false gives Warning, and the same count with it true gives Error.
                            SystemInfoItem.Add(m_Items, Resources.LdapSearchFailedCount, Data.LdapSearchFailedCount.ToString(),
                                Data.LdapSearchFailedCount == 0 ? SystemInfoItem.ItemState.Normal : (Data.LdapLastSearchFailed ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Warning));
                            SystemInfoItem.Add(m_Items, Resources.LdapLastSearchFailed, Data.LdapLastSearchFailed ? Resources.InfoYes : Resources.InfoNo, Data.LdapLastSearchFailed ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal);
                            // As in the Azure branch, any failed LDAP search sets
                            // m_ErrorConditions to 1, even when the latest search succeeded.
                            if (Data.LdapSearchFailedCount != 0)
                                m_ErrorConditions = 1;
                        }
                        else if (Data.Type == NativeCode.Wrapper.TraceDirectoryType.Static)
                        {
                            // Static directories get only the common type, spacer and name rows.
                            SystemInfoItem.Add(m_Items, Resources.DialStringDirectoryInfoType, Resources.DialStringDirectoryInfoTypeStatic, SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, " ", "", SystemInfoItem.ItemState.Normal);
                            SystemInfoItem.Add(m_Items, Resources.DialStringDirectoryInfoName, Data.Name, SystemInfoItem.ItemState.Normal);
                        }
                        // m_Modified is set on every call, including when Data.Type matches none
                        // of the four branches and no rows were added.
                        m_Modified = true;
                    }
                }
            }
        }
    }
}
