/*
 * Builds the display rows for two kinds of system-information entries: dial-string directories and
 * route supervisors read from native trace records. RouteSupervisorRoot keeps at most one
 * RouteSupervisor per trace identifier. Its Update either passes a record to the existing child or
 * creates a new child and returns it, returning null when no child was created. Each child turns a
 * record into labelled SystemInfoItem rows and gives each row a Normal, Warning or Error state.
 * Items hands out those rows as a fresh list, Modified is a flag that clears when read and is set
 * by every update, and ContainsError scans the rows for error states.
 */
using System.Collections.Generic;
using CustomControls;
using System;

namespace ralroRel
{
    internal partial class SystemInfo : ISystemInfo, ISystemConfiguration
    {
            private partial class Configuration : ISystemInfo
            {
                private partial class DialStringDirectoryRoot : ISystemInfo
                {
                    private partial class DialStringDirectory : ISystemInfo
                    {
                        /// <summary>
                        /// Adds one row that shows when this directory last searched. The time is
                        /// shifted from UTC by DisplayFromUtc seconds and formatted with the
                        /// current culture's short date and short time patterns, joined by a single
                        /// space. A negative DisplayFromUtc moves the shown time earlier.
                        /// </summary>
                        public void SetDisplayFromUtc(int DisplayFromUtc)
                        {
                            // A zero last-search value adds no item, so a directory that has never
                            // searched shows no time row and is not flagged as modified.
                            if (m_LastSearch != 0)
                            {
                                // m_LastSearch holds seconds since the Unix epoch; DisplayFromUtc
                                // is added as a seconds offset so the shown time is shifted from
                                // UTC. Example: m_LastSearch 3600 with DisplayFromUtc 7200 gives
                                // 1970-01-01 03:00 UTC before formatting.
                                var LastSearch = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds((double)m_LastSearch + DisplayFromUtc);
                                // Each call appends a new row; repeated calls add duplicate
                                // last-search rows rather than replacing the earlier one.
                                SystemInfoItem.Add(
                                    m_Items,
                                    ralroRel.Properties.Resources.AzureAdInfoLastSearch,
                                    LastSearch.ToShortDateString() + " " + LastSearch.ToShortTimeString(),
                                    SystemInfoItem.ItemState.Normal);
                                // Marks the entry so the next read of Modified reports a change
                                // once.
                                m_Modified = true;
                            }
                        }

                        /// <summary>
                        /// Identifier comparison is ordinal and case-sensitive through
                        /// string.Equals; m_Identifier must not be null or this throws.
                        /// </summary>
                        public bool Match(string Identifier)
                        {
                            return m_Identifier.Equals(Identifier);
                        }

                        /// <summary>
                        /// Maps the native access-mode value to the localized text shown in a row.
                        /// None, Field and Open each have their own resource string, and each case
                        /// assigns Access once and leaves the switch.
                        /// </summary>
                        private string ConvertAzureExtensionAccessMode(NativeCode.Wrapper.TraceAzureExtAccess Mode)
                        {
                            // An enum value with no matching case yields an empty string rather
                            // than a resource text.
                            string Access = "";
                            switch (Mode)
                            {
                                case NativeCode.Wrapper.TraceAzureExtAccess.None:
                                    {
                                        Access = ralroRel.Properties.Resources.AzureAdInfoAccessModeNone;
                                        break;
                                    }
                                case NativeCode.Wrapper.TraceAzureExtAccess.Field:
                                    {
                                        Access = ralroRel.Properties.Resources.AzureAdInfoAccessModeField;
                                        break;
                                    }
                                case NativeCode.Wrapper.TraceAzureExtAccess.Open:
                                    {
                                        Access = ralroRel.Properties.Resources.AzureAdInfoSipAccessModeOpen;
                                        break;
                                    }
                            }
                            // The text comes from the generated resources, so the same mode can
                            // read differently when the application runs under another UI culture.
                            return Access;
                        }

                        /// <summary>
                        /// Maps the native format value to localized display text. None, Json and
                        /// NameValue each have their own resource string, so the shown label
                        /// follows the current UI culture.
                        /// </summary>
                        private string ConvertLdapExtensionFormat(NativeCode.Wrapper.TraceLdapInfoFmt Fmt)
                        {
                            // An unlisted format value falls through every case and returns an
                            // empty string.
                            string Format = "";
                            switch (Fmt)
                            {
                                case NativeCode.Wrapper.TraceLdapInfoFmt.None:
                                    {
                                        Format = ralroRel.Properties.Resources.LdapExtensionFormatNone;
                                        break;
                                    }
                                case NativeCode.Wrapper.TraceLdapInfoFmt.Json:
                                    {
                                        // Json maps to the resource named
                                        // LdapExtensionFormatNoneJson, and the row shows whatever
                                        // text that resource holds.
                                        Format = ralroRel.Properties.Resources.LdapExtensionFormatNoneJson;
                                        break;
                                    }
                                case NativeCode.Wrapper.TraceLdapInfoFmt.NameValue:
                                    {
                                        Format = ralroRel.Properties.Resources.LdapExtensionFormatNameValue;
                                        break;
                                    }
                            }
                            return Format;
                        }

                        /// <summary>
                        /// A new list is built on every read, so each call costs a full pass over
                        /// the rows, and ContainsError pays that cost too because it reads Items.
                        /// </summary>
                        public List<ISystemInfoItem> Items
                        {
                            // Returns a copy so callers can enumerate while Update keeps appending
                            // to m_Items.
                            get { return new List<ISystemInfoItem>(m_Items); }
                        }

                        /// <summary>
                        /// A constant that is the same for every directory entry and never depends
                        /// on any trace data.
                        /// </summary>
                        public SystemInfoType Type
                        {
                            get { return SystemInfoType.DialStringDirectory; }
                        }

                        /// <summary>
                        /// Returns the stored name with no conversion or lookup.
                        /// </summary>
                        public string Name
                        {
                            get { return m_Name; }
                        }

                        /// <summary>
                        /// Becomes true when SetDisplayFromUtc adds a time row, and stays true
                        /// until the next read.
                        /// </summary>
                        public bool Modified
                        {
                            get
                            {
                                // Reading Modified clears the flag, so only the first reader after
                                // a change sees true; two readers polling the same entry will race
                                // for it.
                                bool Modified = m_Modified;
                                // The value is copied before the reset so the caller gets the
                                // state from before clearing; if these two steps were swapped,
                                // every read would return false.
                                m_Modified = false;
                                return Modified;
                            }
                        }

                        /// <summary>
                        /// Passes a fresh copy of the rows to IsErrorInList on every call, so the
                        /// cost grows with the number of rows the entry has collected.
                        /// </summary>
                        public bool ContainsError
                        {
                            // Error is reported if any listed item carries an error state or the
                            // entry-level error flag is set.
                            get { return IsErrorInList(Items) || m_ErrorState; }
                        }

                        /// <summary>
                        /// Example: m_ErrorState false with m_ErrorConditions 3 reports a warning,
                        /// m_ErrorState true with the same count reports none, and a count of 0
                        /// never reports one.
                        /// </summary>
                        public bool ContainsWarning
                        {
                            // A warning is only reported when there is no error state, so an error
                            // always takes precedence over a warning.
                            get { return !m_ErrorState && m_ErrorConditions != 0; }
                        }

                        /// <summary>
                        /// The base-stream properties return the stored name, index and timestamp
                        /// unchanged; nothing in these getters converts or checks them.
                        /// </summary>
                        public string BaseStreamName
                        {
                            get { return m_BaseStreamName; }
                        }

                        public int BaseStreamIndex
                        {
                            get { return m_BaseStreamIndex; }
                        }

                        /// <summary>
                        /// The timestamp is returned as a raw long, and this getter makes no date
                        /// conversion.
                        /// </summary>
                        public long BaseStreamTimestamp
                        {
                            get { return m_BaseStreamTimestamp; }
                        }
                    }
                }
                /// <summary>
                /// Top-level node that groups all route supervisors; it owns the list of children
                /// and reports no state of its own.
                /// </summary>
                private class RouteSupervisorRoot : ISystemInfo
                {
                    /// <summary>
                    /// Nothing in this class adds to this list after the constructor, so the root's
                    /// Items always comes back empty.
                    /// </summary>
                    private List<SystemInfoItem> m_Items;
                    /// <summary>
                    /// Holds the children in insertion order; Update appends and nothing here
                    /// removes, so the list only grows for the life of the root.
                    /// </summary>
                    private List<RouteSupervisor> m_RouteSupervisors;

                    /// <summary>
                    /// Both lists start empty, so Count is 0 and Update finds no match until the
                    /// first record arrives.
                    /// </summary>
                    public RouteSupervisorRoot()
                    {
                        m_Items = new List<SystemInfoItem>();
                        m_RouteSupervisors = new List<RouteSupervisor>();
                    }

                    /// <summary>
                    /// Returns the new supervisor only when the identifier was not seen before, so
                    /// the caller can insert it once; a known identifier is updated in place and
                    /// null is returned.
                    /// </summary>
                    public ISystemInfo Update(NativeCode.Wrapper.TraceRouteSupervision Data)
                    {
                        RouteSupervisor Result;

                        // Linear search by identifier; the list keeps at most one supervisor per
                        // identifier because new ones are only added when no match exists.
                        foreach (RouteSupervisor Element in m_RouteSupervisors)
                        {
                            // Match is an exact, case-sensitive comparison with the identifier the
                            // child kept from its first record, so identifiers that differ only in
                            // case create separate children.
                            if (Element.Match(Data.Identifier))
                            {
                                // The matching child takes the new record and appends its rows,
                                // and the return on the next line ends the search at the first
                                // match.
                                Element.Update(Data);
                                // Null tells the caller that no node was created, because the
                                // existing child already shows the new data.
                                return null;
                            }
                        }

                        // No child matched, so a new one is built here. Its constructor already
                        // fills the rows from this record and marks it as modified.
                        Result = new RouteSupervisor(Data);
                        // Adding the child before returning lets a later record with the same
                        // identifier find it and update it in place.
                        m_RouteSupervisors.Add(Result);
                        // The caller receives the new child itself, typed as ISystemInfo.
                        return Result;
                    }

                    /// <summary>
                    /// The number of distinct identifiers seen so far. Example: records with
                    /// identifiers A, B and then A again give a Count of 2, because the second A
                    /// updates the first child.
                    /// </summary>
                    public uint Count
                    {
                        // The list count is never negative, so the cast to uint cannot wrap.
                        get { return (uint)m_RouteSupervisors.Count; }
                    }

                    /// <summary>
                    /// Builds a new list typed as the interface on every read. Since the root holds
                    /// no rows, the list is empty.
                    /// </summary>
                    public List<ISystemInfoItem> Items
                    {
                        get{ return new List<ISystemInfoItem>(m_Items); }
                    }
                    /// <summary>
                    /// A constant type tag for the grouping node, independent of how many children
                    /// it holds.
                    /// </summary>
                    public SystemInfoType Type
                    {
                        get { return SystemInfoType.RouteSupervisorRoot; }
                    }
                    /// <summary>
                    /// The label comes from the resources and follows the current UI culture; it
                    /// never comes from trace data.
                    /// </summary>
                    public string Name
                    {
                        get { return ralroRel.Properties.Resources.SystemRouteSupervisorRoot; }
                    }
                    /// <summary>
                    /// Always false, so the root never reports a change, even when Update adds or
                    /// updates a child.
                    /// </summary>
                    public bool Modified
                    {
                        get { return false; }
                    }
                    /// <summary>
                    /// Errors in children are not carried up to this value; each child reports its
                    /// own ContainsError.
                    /// </summary>
                    public bool ContainsError
                    {
                        // Root entry does not contain Error, intentionally
                        get { return false; }
                    }
                    public bool ContainsWarning
                    {
                        // Root entry does not contain Warning, intentionally
                        get { return false; }
                    }
                    public string BaseStreamName
                    {
                        // Root entry not available
                        get { return ""; }
                    }

                    public int BaseStreamIndex
                    {
                        // Root entry not available
                        get { return 0; }
                    }

                    public long BaseStreamTimestamp
                    {
                        // Root entry not available
                        get { return 0L; }
                    }

                    /// <summary>
                    /// One route supervisor taken from the trace; its item rows are built from the
                    /// trace data each time Update runs.
                    /// </summary>
                    private class RouteSupervisor : ISystemInfo
                    {
                        /// <summary>
                        /// The tree label, decoded from UTF-8 once in the constructor and returned
                        /// by Name.
                        /// </summary>
                        private string m_Name;
                        /// <summary>
                        /// The raw identifier from the first record. Match compares against it, and
                        /// the root uses Match to route later records to this child.
                        /// </summary>
                        private string m_Identifier;
                        /// <summary>
                        /// Set at the end of every Update and cleared when Modified is read.
                        /// </summary>
                        private bool m_Modified;
                        /// <summary>
                        /// The entry-level error flag, which ContainsError combines with the scan
                        /// of the rows.
                        /// </summary>
                        private bool m_ErrorState;
                        /// <summary>
                        /// The count read by ContainsWarning; a nonzero value is a warning only
                        /// while m_ErrorState is false.
                        /// </summary>
                        private int m_ErrorConditions;
                        /// <summary>
                        /// The base-stream name, index and timestamp are copied from the first
                        /// record and returned unchanged by their properties.
                        /// </summary>
                        private string m_BaseStreamName;
                        private int m_BaseStreamIndex;
                        private long m_BaseStreamTimestamp;
                        /// <summary>
                        /// Created by the field initializer, which runs before the constructor
                        /// body, so the list exists when the constructor calls Update; without it,
                        /// the first Add would receive a null list.
                        /// </summary>
                        private List<SystemInfoItem> m_Items = new List<SystemInfoItem>();

                        /// <summary>
                        /// Identity and base-stream fields are captured once here; later updates
                        /// with the same identifier do not change them.
                        /// </summary>
                        public RouteSupervisor(NativeCode.Wrapper.TraceRouteSupervision Data)
                        {
                            // Copied without a check, so a null identifier here would make every
                            // later Match call throw.
                            m_Identifier = Data.Identifier;
                            // Name is decoded from UTF-8 for the tree label, while the item rows
                            // added in Update use Data.Name as received.
                            m_Name = StringHelper.Utf8ToString(Data.Name);
                            // The three state fields are set to the same values they would have by
                            // default, so their starting state is plain to see.
                            m_Modified = false;
                            m_ErrorState = false;
                            m_ErrorConditions = 0;
                            // The base-stream name is decoded from UTF-8 in the same way as the
                            // label.
                            m_BaseStreamName = StringHelper.Utf8ToString(Data.BaseStreamName);
                            // The index and timestamp are stored exactly as given, with no range
                            // checks.
                            m_BaseStreamIndex = Data.BaseStreamIndex;
                            m_BaseStreamTimestamp = Data.BaseStreamTimestamp;
                            // Update must run last so the item list is filled after all fields are
                            // set; it also sets m_Modified, so a new supervisor starts out as
                            // modified.
                            Update(Data);
                        }

                        /// <summary>
                        /// Appends rows for the current trace data without clearing m_Items, so
                        /// each update for the same identifier adds another full set of rows below
                        /// the earlier ones.
                        /// </summary>
                        public void Update(NativeCode.Wrapper.TraceRouteSupervision Data)
                        {
                            // Rest and Numval share the HTTP client and network rows added after
                            // their type-specific rows; Usr gets only its own rows, and any other
                            // type adds nothing but still sets m_Modified.
                            if (Data.Type == NativeCode.Wrapper.TraceRouteSvType.Rest || Data.Type == NativeCode.Wrapper.TraceRouteSvType.Numval)
                            {
                                // Inside the shared branch, Rest gets its own header and HTTP
                                // settings rows, and the else part handles Numval. Both then
                                // continue into the HTTP client and network rows below.
                                if (Data.Type == NativeCode.Wrapper.TraceRouteSvType.Rest)
                                {
                                    // The type row comes first, so every supervisor's list opens
                                    // with its kind.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoType,
                                        Properties.Resources.RouteSvInfoTypeRest,
                                        SystemInfoItem.ItemState.Normal);
                                    // The label strings of one, two and three spaces act as blank
                                    // separator rows; their lengths differ, possibly so each
                                    // separator has a distinct label.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        " ",
                                        "",
                                        SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoName,
                                        Data.Name,
                                        SystemInfoItem.ItemState.Normal);
                                    // The base URI, username and interval are shown exactly as the
                                    // record holds them.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoBaseUri,
                                        Data.BaseUri,
                                        SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoUsername,
                                        Data.Username,
                                        SystemInfoItem.ItemState.Normal);
                                    // Only whether a password exists is shown, as yes or no. The
                                    // rows never include the password text itself.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoHasPassword,
                                        Data.HasPassword ? Properties.Resources.InfoYes : Properties.Resources.InfoNo,
                                        SystemInfoItem.ItemState.Normal);
                                    // The interval is formatted with ToString in the current
                                    // culture. The row sets no unit of its own.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoValidationInterval,
                                        Data.ValidationInterval.ToString(),
                                        SystemInfoItem.ItemState.Normal);
                                    // Exactly one routing-type row is added for Rest, because the
                                    // default case catches every value that the three named cases
                                    // miss.
                                    switch (Data.RoutingType)
                                    {
                                        case NativeCode.Wrapper.TraceRoutingType.RequestRoute:
                                            {
                                                SystemInfoItem.Add(
                                                    m_Items,
                                                    Properties.Resources.RouteSvInfoRoutingType,
                                                    Properties.Resources.RouteSvInfoRoutingTypeRequestRoute,
                                                    SystemInfoItem.ItemState.Normal);
                                                break;
                                            }
                                        case NativeCode.Wrapper.TraceRoutingType.NotifyAccept:
                                            {
                                                SystemInfoItem.Add(
                                                    m_Items,
                                                    Properties.Resources.RouteSvInfoRoutingType,
                                                    Properties.Resources.RouteSvInfoRoutingTypeNotifyAccept,
                                                    SystemInfoItem.ItemState.Normal);
                                                break;
                                            }
                                        case NativeCode.Wrapper.TraceRoutingType.NotifyIgnore:
                                            {
                                                SystemInfoItem.Add(
                                                    m_Items,
                                                    Properties.Resources.RouteSvInfoRoutingType,
                                                    Properties.Resources.RouteSvInfoRoutingTypeNotifyIgnore,
                                                    SystemInfoItem.ItemState.Normal);
                                                break;
                                            }
                                        // A routing type outside the known three is shown as
                                        // unknown and marked as an error.
                                        default:
                                            {
                                                SystemInfoItem.Add(
                                                m_Items,
                                                Properties.Resources.RouteSvInfoRoutingType,
                                                Properties.Resources.RouteSvInfoRoutingTypeUnknown,
                                                SystemInfoItem.ItemState.Error);
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    // Numval follows the same opening pattern as Rest: a type row,
                                    // a one-space separator, then the name.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoType,
                                        Properties.Resources.RouteSvInfoTypeNumval,
                                        SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(
                                        m_Items,
                                        " ",
                                        "",
                                        SystemInfoItem.ItemState.Normal);
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoName,
                                        Data.Name,
                                        SystemInfoItem.ItemState.Normal);
                                    // A profile value outside the listed cases adds no profile row
                                    // at all, unlike the routing type which adds an error row.
                                    switch (Data.Profile)
                                    {
                                        // Each known profile maps to its own resource text, and
                                        // every profile row is in the normal state.
                                        case NativeCode.Wrapper.TraceNvRvProfile.NumVerify:
                                            {
                                                SystemInfoItem.Add(
                                                    m_Items,
                                                    Properties.Resources.RouteSvInfoProfile,
                                                    Properties.Resources.RouteSvInfoProfileNumVerify,
                                                    SystemInfoItem.ItemState.Normal);
                                                break;
                                            }
                                        case NativeCode.Wrapper.TraceNvRvProfile.RpvTurbo:
                                            {
                                                SystemInfoItem.Add(
                                                    m_Items,
                                                    Properties.Resources.RouteSvInfoProfile,
                                                    Properties.Resources.RouteSvInfoProfileRpvTurbo,
                                                    SystemInfoItem.ItemState.Normal);
                                                break;
                                            }
                                        case NativeCode.Wrapper.TraceNvRvProfile.RpvScrub:
                                            {
                                                SystemInfoItem.Add(
                                                    m_Items,
                                                    Properties.Resources.RouteSvInfoProfile,
                                                    Properties.Resources.RouteSvInfoProfileRpvScrub,
                                                    SystemInfoItem.ItemState.Normal);
                                                break;
                                            }
                                        case NativeCode.Wrapper.TraceNvRvProfile.RpvPremium:
                                            {
                                                SystemInfoItem.Add(
                                                    m_Items,
                                                    Properties.Resources.RouteSvInfoProfile,
                                                    Properties.Resources.RouteSvInfoProfileRpvPremium,
                                                    SystemInfoItem.ItemState.Normal);
                                                break;
                                            }
                                        case NativeCode.Wrapper.TraceNvRvProfile.RpvActive:
                                            {
                                                SystemInfoItem.Add(
                                                    m_Items,
                                                    Properties.Resources.RouteSvInfoProfile,
                                                    Properties.Resources.RouteSvInfoProfileRpvActive,
                                                    SystemInfoItem.ItemState.Normal);
                                                break;
                                            }
                                        case NativeCode.Wrapper.TraceNvRvProfile.RpvDncLookup:
                                            {
                                                SystemInfoItem.Add(
                                                    m_Items,
                                                    Properties.Resources.RouteSvInfoProfile,
                                                    Properties.Resources.RouteSvInfoProfileRpvDncLookup,
                                                    SystemInfoItem.ItemState.Normal);
                                                break;
                                            }
                                        case NativeCode.Wrapper.TraceNvRvProfile.RpvDncPlus:
                                            {
                                                SystemInfoItem.Add(
                                                    m_Items,
                                                    Properties.Resources.RouteSvInfoProfile,
                                                    Properties.Resources.RouteSvInfoProfileRpvDncPlus,
                                                    SystemInfoItem.ItemState.Normal);
                                                break;
                                            }
                                    }

                                    // For Numval the base URI is shown under the request URI
                                    // label.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoNumvalRequestUri,
                                        Data.BaseUri,
                                        SystemInfoItem.ItemState.Normal);

                                    // The access-token and dial-string placeholders are shown as
                                    // received; no substitution or masking happens here.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoAccessTokenPlaceholder,
                                        Data.AccessTokenPlaceholder,
                                        SystemInfoItem.ItemState.Normal);

                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoDialStringPlaceholder,
                                        Data.DialStringPlaceholder,
                                        SystemInfoItem.ItemState.Normal);

                                    // The filter flags use the enabled and disabled texts instead
                                    // of yes and no, unlike the password and HTTP client rows.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoFilterLineType,
                                        Data.FilterLineType ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse,
                                        SystemInfoItem.ItemState.Normal);

                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoFilterCarrier,
                                        Data.FilterCarrier ? Properties.Resources.SystemInfoEnabledTrue : Properties.Resources.SystemInfoEnabledFalse,
                                        SystemInfoItem.ItemState.Normal);

                                    // For Numval the validation interval is the last row of the
                                    // type block, while Rest shows it before the routing type.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.RouteSvInfoValidationInterval,
                                        Data.ValidationInterval.ToString(),
                                        SystemInfoItem.ItemState.Normal);

                                }
                                // A two-space separator between the type-specific block and the
                                // shared HTTP client rows.
                                SystemInfoItem.Add(
                                    m_Items,
                                    "  ",
                                    "",
                                    SystemInfoItem.ItemState.Normal);
                                // Whether the HTTP client is up is shown as yes or no and never
                                // marks an error, even when it is down; only the in-state row
                                // below can add an HTTP error.
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.RouteSvInfoHttpClientUp,
                                    Data.HttpClientUp ? Properties.Resources.InfoYes : Properties.Resources.InfoNo,
                                    SystemInfoItem.ItemState.Normal);

                                // An HTTP state not listed here adds no row; only the null and
                                // connected states count as normal, and every failure state is
                                // marked as an error.
                                switch (Data.HttpClientInState)
                                {
                                    case NativeCode.Wrapper.TraceHttpInState.Null:
                                        {
                                            SystemInfoItem.Add(
                                                m_Items,
                                                Properties.Resources.InfoHttpClientInState,
                                                Properties.Resources.InfoHttpClientInStateNull,
                                                SystemInfoItem.ItemState.Normal);
                                            break;
                                        }
                                    case NativeCode.Wrapper.TraceHttpInState.Connected:
                                        {
                                            SystemInfoItem.Add(
                                                m_Items,
                                                Properties.Resources.InfoHttpClientInState,
                                                Properties.Resources.InfoHttpClientInStateConnected,
                                                SystemInfoItem.ItemState.Normal);
                                            break;
                                        }
                                    // The DNS, TCP, TLS and generic failure states each add an
                                    // error row, and any one of them makes ContainsError true.
                                    case NativeCode.Wrapper.TraceHttpInState.DnsFailed:
                                        {
                                            SystemInfoItem.Add(
                                                m_Items,
                                                Properties.Resources.InfoHttpClientInState,
                                                Properties.Resources.InfoHttpClientInStateDnsFailed,
                                                SystemInfoItem.ItemState.Error);
                                            break;
                                        }
                                    case NativeCode.Wrapper.TraceHttpInState.TcpChannelFailed:
                                        {
                                            SystemInfoItem.Add(
                                                m_Items,
                                                Properties.Resources.InfoHttpClientInState,
                                                Properties.Resources.InfoHttpClientInStateTCPFailed,
                                                SystemInfoItem.ItemState.Error);
                                            break;
                                        }
                                    case NativeCode.Wrapper.TraceHttpInState.TlsChannelFailed:
                                        {
                                            SystemInfoItem.Add(
                                                m_Items,
                                                Properties.Resources.InfoHttpClientInState,
                                                Properties.Resources.InfoHttpClientInStateTLSFailed,
                                                SystemInfoItem.ItemState.Error);
                                            break;
                                        }
                                    case NativeCode.Wrapper.TraceHttpInState.Failed:
                                        {
                                            SystemInfoItem.Add(
                                                m_Items,
                                                Properties.Resources.InfoHttpClientInState,
                                                Properties.Resources.InfoHttpClientInStateFailed,
                                                SystemInfoItem.ItemState.Error);
                                            break;
                                        }
                                }

                                // The last query response code is shown as a plain number and
                                // never affects the error state.
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.RouteSvInfoLastResponseCode,
                                    Data.LastQueryResponseCode.ToString(),
                                    SystemInfoItem.ItemState.Normal);


                                // A three-space separator before the network section.
                                SystemInfoItem.Add(
                                    m_Items,
                                    "   ",
                                    "",
                                    SystemInfoItem.ItemState.Normal);
                                // The controller row is marked as an error based on the interface
                                // name, not the controller name, so both rows turn red together
                                // when no interface is bound. Data.NetworkInterface must not be
                                // null or Equals throws.
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.InfoNetworkController,
                                    Data.NetworkController,
                                    Data.NetworkInterface.Equals("") ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.InfoNetworkInterface,
                                    Data.NetworkInterface,
                                    Data.NetworkInterface.Equals("") ? SystemInfoItem.ItemState.Error : SystemInfoItem.ItemState.Normal);
                                // The description, layer 2 addresses, layer 3 networks and unicast
                                // addresses are shown as received and never affect the state.
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.InfoNetworkDescription,
                                    Data.NetworkDescription,
                                    SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.InfoNetworkLayer2Addresses,
                                    Data.NetworkLayer2Addresses,
                                    SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.InfoNetworkLayer3Networks,
                                    Data.NetworkLayer3Networks,
                                    SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.InfoNetworkUnicastAddresses,
                                    Data.NetworkUnicastAddresses,
                                    SystemInfoItem.ItemState.Normal);
                                // An address type outside Any, V4 and V6 adds no row.
                                switch(Data.NetworkCfgIpAddressType)
                                {
                                    // Each known address type maps to a resource text in the
                                    // normal state, and only one of these rows is added per
                                    // update.
                                    case NativeCode.Wrapper.TraceIpAddrType.Any:
                                        SystemInfoItem.Add(
                                            m_Items,
                                            Properties.Resources.InfoNetworkCfgIpAddressType,
                                            Properties.Resources.AzureAdInfoIpAddressTypeAny,
                                            SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceIpAddrType.V4:
                                        SystemInfoItem.Add(
                                            m_Items,
                                            Properties.Resources.InfoNetworkCfgIpAddressType,
                                            Properties.Resources.AzureAdInfoIpAddressTypeV4,
                                            SystemInfoItem.ItemState.Normal);
                                        break;
                                    case NativeCode.Wrapper.TraceIpAddrType.V6:
                                        SystemInfoItem.Add(
                                            m_Items,
                                            Properties.Resources.InfoNetworkCfgIpAddressType,
                                            Properties.Resources.AzureAdInfoIpAddressTypeV6,
                                            SystemInfoItem.ItemState.Normal);
                                        break;
                                }
                                // The configured address is shown as given, even when it is empty.
                                // A missing match becomes an error only on the active-address row
                                // below.
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.InfoNetworkCfgIpAddress,
                                    Data.NetworkCfgIpAddress,
                                    SystemInfoItem.ItemState.Normal);
                                // A null or empty active address is shown as no match and marked
                                // as an error, meaning no local address fits the configured one.
                                if(!string.IsNullOrEmpty(Data.NetworkActiveIpAddress))
                                {
                                    // A non-empty active address is shown as is, in the normal
                                    // state.
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.InfoNetworkActiveIpAddress,
                                        Data.NetworkActiveIpAddress,
                                        SystemInfoItem.ItemState.Normal);
                                }
                                else
                                {
                                    SystemInfoItem.Add(
                                        m_Items,
                                        Properties.Resources.InfoNetworkActiveIpAddress,
                                        Properties.Resources.InfoNetworkNoMatch,
                                        SystemInfoItem.ItemState.Error);
                                }
                                // A network that is down is marked as an error on this row.
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.InfoNetworkStatus,
                                    Data.NetworkUp ? Properties.Resources.NetworkStatusUp : Properties.Resources.NetworkStatusDown,
                                    Data.NetworkUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                                // Any nonzero error count is only a warning; it does not make the
                                // entry contain an error.
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.InfoNetworkErrors,
                                    Data.NetworkErrors.ToString(),
                                    Data.NetworkErrors == 0 ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Warning);
                            }
                            else if (Data.Type == NativeCode.Wrapper.TraceRouteSvType.Usr)
                            {
                                // Usr rows have no HTTP client or network section. After the
                                // header they show the name, the routing type and the user
                                // directory.
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.RouteSvInfoType,
                                    Properties.Resources.RouteSvInfoTypeUsr,
                                    SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(
                                    m_Items,
                                    " ",
                                    "",
                                    SystemInfoItem.ItemState.Normal);
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.RouteSvInfoName,
                                    Data.Name,
                                    SystemInfoItem.ItemState.Normal);
                                // Uses the same routing-type mapping as Rest, including the error
                                // row for values outside the three known ones.
                                switch (Data.RoutingType)
                                {
                                    case NativeCode.Wrapper.TraceRoutingType.RequestRoute:
                                        {
                                            SystemInfoItem.Add(
                                                m_Items,
                                                Properties.Resources.RouteSvInfoRoutingType,
                                                Properties.Resources.RouteSvInfoRoutingTypeRequestRoute,
                                                SystemInfoItem.ItemState.Normal);
                                            break;
                                        }
                                    case NativeCode.Wrapper.TraceRoutingType.NotifyAccept:
                                        {
                                            SystemInfoItem.Add(
                                                m_Items,
                                                Properties.Resources.RouteSvInfoRoutingType,
                                                Properties.Resources.RouteSvInfoRoutingTypeNotifyAccept,
                                                SystemInfoItem.ItemState.Normal);
                                            break;
                                        }
                                    case NativeCode.Wrapper.TraceRoutingType.NotifyIgnore:
                                        {
                                            SystemInfoItem.Add(
                                                m_Items,
                                                Properties.Resources.RouteSvInfoRoutingType,
                                                Properties.Resources.RouteSvInfoRoutingTypeNotifyIgnore,
                                                SystemInfoItem.ItemState.Normal);
                                            break;
                                        }
                                    default:
                                        {
                                            SystemInfoItem.Add(
                                            m_Items,
                                            Properties.Resources.RouteSvInfoRoutingType,
                                            Properties.Resources.RouteSvInfoRoutingTypeUnknown,
                                            SystemInfoItem.ItemState.Error);
                                            break;
                                        }
                                }
                                // The directory name is shown as received, even when it is empty;
                                // only the up state in the next row can raise an error.
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.RouteSvInfoUsrDirectory,
                                    Data.UsrDirectoryName,
                                    SystemInfoItem.ItemState.Normal);
                                // A user directory that is not up is marked as an error on the
                                // same row that shows its state.
                                SystemInfoItem.Add(
                                    m_Items,
                                    Properties.Resources.RouteSvInfoUsrDirectoryUp,
                                    Data.UsrDirectoryUp ? Properties.Resources.InfoYes : Properties.Resources.InfoNo,
                                    Data.UsrDirectoryUp ? SystemInfoItem.ItemState.Normal : SystemInfoItem.ItemState.Error);
                            }
                            // Set for every type, including ones that added no rows, so the entry
                            // is reported as changed after any update.
                            m_Modified = true;
                        }

                        /// <summary>
                        /// Case-sensitive ordinal string comparison. A null argument returns false,
                        /// while a null stored identifier would throw, since m_Identifier is the
                        /// receiver.
                        /// </summary>
                        public bool Match(string Identifier)
                        {
                            return m_Identifier.Equals(Identifier);
                        }

                        /// <summary>
                        /// The new list holds the same rows in the same order, typed as the
                        /// interface.
                        /// </summary>
                        public List<ISystemInfoItem> Items
                        {
                            // Returns a copy so the caller's list is not altered by later updates.
                            get { return new List<ISystemInfoItem>(m_Items); }
                        }

                        /// <summary>
                        /// A constant type tag, the same for every supervisor entry whatever its
                        /// Rest, Numval or Usr type.
                        /// </summary>
                        public SystemInfoType Type
                        {
                            get { return SystemInfoType.RouteSupervisor; }
                        }

                        /// <summary>
                        /// Returns the label decoded in the constructor; later records with other
                        /// names do not change it.
                        /// </summary>
                        public string Name
                        {
                            get { return m_Name; }
                        }

                        public bool Modified
                        {
                            // Example: right after construction the first read returns true and
                            // the second returns false; another Update makes the next read true
                            // again.
                            get
                            {
                                // Reading this flag clears it, so the change is reported exactly
                                // once per update.
                                bool Modified = m_Modified;
                                m_Modified = false;
                                return Modified;
                            }
                        }

                        /// <summary>
                        /// IsErrorInList receives the copy built by Items, not m_Items itself.
                        /// </summary>
                        public bool ContainsError
                        {
                            // The item list is scanned on every call, and it grows with each
                            // update, so any earlier error row keeps the entry in error even after
                            // later data is normal.
                            get {return IsErrorInList(Items) || m_ErrorState; }
                        }

                        public bool ContainsWarning
                        {
                            // m_ErrorConditions and m_ErrorState are only set in the constructor
                            // here, so as shown this is always false.
                            get { return !m_ErrorState && m_ErrorConditions != 0; }
                        }

                        /// <summary>
                        /// The base-stream getters return the values held by the first record for
                        /// this identifier.
                        /// </summary>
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
                    }
                }
        }
    }
}
