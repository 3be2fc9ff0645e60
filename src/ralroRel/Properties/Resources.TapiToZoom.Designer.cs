namespace ralroRel.Properties {
    internal partial class Resources {
        
        internal static string TapiUserLicenseInfo {
            get {
                return ResourceManager.GetString("TapiUserLicenseInfo", resourceCulture);
            }
        }
        
        internal static string TeamsRouteStateDisabled {
            get {
                return ResourceManager.GetString("TeamsRouteStateDisabled", resourceCulture);
            }
        }
        
        internal static string TeamsRouteStateDown {
            get {
                return ResourceManager.GetString("TeamsRouteStateDown", resourceCulture);
            }
        }
        
        internal static string TeamsRouteStateUp {
            get {
                return ResourceManager.GetString("TeamsRouteStateUp", resourceCulture);
            }
        }
        
        internal static string TerminatedByAnynode {
            get {
                return ResourceManager.GetString("TerminatedByAnynode", resourceCulture);
            }
        }
        
        internal static string TerminatedByIncomingPeer {
            get {
                return ResourceManager.GetString("TerminatedByIncomingPeer", resourceCulture);
            }
        }
        
        internal static string TerminatedByOutgoingPeer {
            get {
                return ResourceManager.GetString("TerminatedByOutgoingPeer", resourceCulture);
            }
        }
        
        internal static string TerminatedByUnknown {
            get {
                return ResourceManager.GetString("TerminatedByUnknown", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap TimeFormat {
            get {
                object obj = ResourceManager.GetObject("TimeFormat", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TimeFormatMenuFormat1 {
            get {
                return ResourceManager.GetString("TimeFormatMenuFormat1", resourceCulture);
            }
        }
        
        internal static string TimeFormatMenuFormat2 {
            get {
                return ResourceManager.GetString("TimeFormatMenuFormat2", resourceCulture);
            }
        }
        
        internal static string TimeFormatMenuFormat3 {
            get {
                return ResourceManager.GetString("TimeFormatMenuFormat3", resourceCulture);
            }
        }
        
        internal static string TimeFormatMenuFormat4 {
            get {
                return ResourceManager.GetString("TimeFormatMenuFormat4", resourceCulture);
            }
        }
        
        internal static string TimeFormatMenuFormat5 {
            get {
                return ResourceManager.GetString("TimeFormatMenuFormat5", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap TimeType {
            get {
                object obj = ResourceManager.GetObject("TimeType", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TimeTypeMenuDateTime {
            get {
                return ResourceManager.GetString("TimeTypeMenuDateTime", resourceCulture);
            }
        }
        
        internal static string TimeTypeMenuDateTimeUs {
            get {
                return ResourceManager.GetString("TimeTypeMenuDateTimeUs", resourceCulture);
            }
        }
        
        internal static string TimeTypeMenuDiffBegin {
            get {
                return ResourceManager.GetString("TimeTypeMenuDiffBegin", resourceCulture);
            }
        }
        
        internal static string TimeTypeMenuDiffPrevMessage {
            get {
                return ResourceManager.GetString("TimeTypeMenuDiffPrevMessage", resourceCulture);
            }
        }
        
        internal static string TimeTypeMenuDiffRefPoint {
            get {
                return ResourceManager.GetString("TimeTypeMenuDiffRefPoint", resourceCulture);
            }
        }
        
        internal static string TimeTypeMenuTime {
            get {
                return ResourceManager.GetString("TimeTypeMenuTime", resourceCulture);
            }
        }
        
        internal static string TimeTypeMenuTimestamp {
            get {
                return ResourceManager.GetString("TimeTypeMenuTimestamp", resourceCulture);
            }
        }
        
        internal static string TimeTypeMenuTimeUs {
            get {
                return ResourceManager.GetString("TimeTypeMenuTimeUs", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Timezone {
            get {
                object obj = ResourceManager.GetObject("Timezone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TimeZoneMenuSelectTimezone {
            get {
                return ResourceManager.GetString("TimeZoneMenuSelectTimezone", resourceCulture);
            }
        }
        
        internal static string TimeZoneMenuSystemTime {
            get {
                return ResourceManager.GetString("TimeZoneMenuSystemTime", resourceCulture);
            }
        }
        
        internal static string TimeZoneMenuUTC {
            get {
                return ResourceManager.GetString("TimeZoneMenuUTC", resourceCulture);
            }
        }
        
        internal static string TitleFileProductSeparator {
            get {
                return ResourceManager.GetString("TitleFileProductSeparator", resourceCulture);
            }
        }
        
        internal static string TitleMultiSourceMarker {
            get {
                return ResourceManager.GetString("TitleMultiSourceMarker", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon TraceFile {
            get {
                object obj = ResourceManager.GetObject("TraceFile", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TraceMarked {
            get {
                object obj = ResourceManager.GetObject("TraceMarked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TraceOptionExcluded {
            get {
                return ResourceManager.GetString("TraceOptionExcluded", resourceCulture);
            }
        }
        
        internal static string TraceOptionIncluded {
            get {
                return ResourceManager.GetString("TraceOptionIncluded", resourceCulture);
            }
        }
        
        internal static string TraceOptionNo {
            get {
                return ResourceManager.GetString("TraceOptionNo", resourceCulture);
            }
        }
        
        internal static string TraceOptionUnknown {
            get {
                return ResourceManager.GetString("TraceOptionUnknown", resourceCulture);
            }
        }
        
        internal static string TraceOptionYes {
            get {
                return ResourceManager.GetString("TraceOptionYes", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap TreeCollapsed {
            get {
                object obj = ResourceManager.GetObject("TreeCollapsed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap TreeExpanded {
            get {
                object obj = ResourceManager.GetObject("TreeExpanded", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TreeViewIncomingText {
            get {
                return ResourceManager.GetString("TreeViewIncomingText", resourceCulture);
            }
        }
        
        internal static string TreeViewMasterText {
            get {
                return ResourceManager.GetString("TreeViewMasterText", resourceCulture);
            }
        }
        
        internal static string TreeViewOutgoingText {
            get {
                return ResourceManager.GetString("TreeViewOutgoingText", resourceCulture);
            }
        }
        
        internal static string TreeViewReceiveText {
            get {
                return ResourceManager.GetString("TreeViewReceiveText", resourceCulture);
            }
        }
        
        internal static string TreeViewRecordingMasterText {
            get {
                return ResourceManager.GetString("TreeViewRecordingMasterText", resourceCulture);
            }
        }
        
        internal static string TreeViewRecordingMixedText {
            get {
                return ResourceManager.GetString("TreeViewRecordingMixedText", resourceCulture);
            }
        }
        
        internal static string TreeViewRecordingSlaveText {
            get {
                return ResourceManager.GetString("TreeViewRecordingSlaveText", resourceCulture);
            }
        }
        
        internal static string TreeViewSendText {
            get {
                return ResourceManager.GetString("TreeViewSendText", resourceCulture);
            }
        }
        
        internal static string TreeViewSlaveTeamsCloudText {
            get {
                return ResourceManager.GetString("TreeViewSlaveTeamsCloudText", resourceCulture);
            }
        }
        
        internal static string TreeViewSlaveTeamsSbaText {
            get {
                return ResourceManager.GetString("TreeViewSlaveTeamsSbaText", resourceCulture);
            }
        }
        
        internal static string TreeViewSlaveText {
            get {
                return ResourceManager.GetString("TreeViewSlaveText", resourceCulture);
            }
        }
        
        internal static string UcmaTransferDirectionAnynode {
            get {
                return ResourceManager.GetString("UcmaTransferDirectionAnynode", resourceCulture);
            }
        }
        
        internal static string UcmaTransferDirectionSfb {
            get {
                return ResourceManager.GetString("UcmaTransferDirectionSfb", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap UnGroupSmall {
            get {
                object obj = ResourceManager.GetObject("UnGroupSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string UsesRegistrationNo {
            get {
                return ResourceManager.GetString("UsesRegistrationNo", resourceCulture);
            }
        }
        
        internal static string UsesResgistrationYes {
            get {
                return ResourceManager.GetString("UsesResgistrationYes", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ViewAudio {
            get {
                object obj = ResourceManager.GetObject("ViewAudio", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ViewDetailsSIPCallFlow {
            get {
                return ResourceManager.GetString("ViewDetailsSIPCallFlow", resourceCulture);
            }
        }
        
        internal static string ViewDetailsSIPMessages {
            get {
                return ResourceManager.GetString("ViewDetailsSIPMessages", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ViewFailures {
            get {
                object obj = ResourceManager.GetObject("ViewFailures", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ViewKeepSelection {
            get {
                return ResourceManager.GetString("ViewKeepSelection", resourceCulture);
            }
        }
        
        internal static string ViewModeAnalyzeInformation {
            get {
                return ResourceManager.GetString("ViewModeAnalyzeInformation", resourceCulture);
            }
        }
        
        internal static string ViewModeDetails {
            get {
                return ResourceManager.GetString("ViewModeDetails", resourceCulture);
            }
        }
        
        internal static string ViewModeInFilterFailures {
            get {
                return ResourceManager.GetString("ViewModeInFilterFailures", resourceCulture);
            }
        }
        
        internal static string ViewModeKeep {
            get {
                return ResourceManager.GetString("ViewModeKeep", resourceCulture);
            }
        }
        
        internal static string ViewModeMessageWaiting {
            get {
                return ResourceManager.GetString("ViewModeMessageWaiting", resourceCulture);
            }
        }
        
        internal static string ViewModeRegistrarInformation {
            get {
                return ResourceManager.GetString("ViewModeRegistrarInformation", resourceCulture);
            }
        }
        
        internal static string ViewModeRegistration {
            get {
                return ResourceManager.GetString("ViewModeRegistration", resourceCulture);
            }
        }
        
        internal static string ViewModeRegistrationInformation {
            get {
                return ResourceManager.GetString("ViewModeRegistrationInformation", resourceCulture);
            }
        }
        
        internal static string ViewModeSession {
            get {
                return ResourceManager.GetString("ViewModeSession", resourceCulture);
            }
        }
        
        internal static string ViewModeSessionDetails {
            get {
                return ResourceManager.GetString("ViewModeSessionDetails", resourceCulture);
            }
        }
        
        internal static string ViewModeSessionInformation {
            get {
                return ResourceManager.GetString("ViewModeSessionInformation", resourceCulture);
            }
        }
        
        internal static string ViewModeStreams {
            get {
                return ResourceManager.GetString("ViewModeStreams", resourceCulture);
            }
        }
        
        internal static string ViewModeSystem {
            get {
                return ResourceManager.GetString("ViewModeSystem", resourceCulture);
            }
        }
        
        internal static string ViewModeSystemInformation {
            get {
                return ResourceManager.GetString("ViewModeSystemInformation", resourceCulture);
            }
        }
        
        internal static string ViewModeTransactionFailures {
            get {
                return ResourceManager.GetString("ViewModeTransactionFailures", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ViewMWI {
            get {
                object obj = ResourceManager.GetObject("ViewMWI", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewObjects {
            get {
                object obj = ResourceManager.GetObject("ViewObjects", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewRegistrations {
            get {
                object obj = ResourceManager.GetObject("ViewRegistrations", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewRegistrationsError {
            get {
                object obj = ResourceManager.GetObject("ViewRegistrationsError", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewRegistrationsWarning {
            get {
                object obj = ResourceManager.GetObject("ViewRegistrationsWarning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewResults {
            get {
                object obj = ResourceManager.GetObject("ViewResults", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewRTP {
            get {
                object obj = ResourceManager.GetObject("ViewRTP", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ViewSessionList {
            get {
                return ResourceManager.GetString("ViewSessionList", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ViewSessions {
            get {
                object obj = ResourceManager.GetObject("ViewSessions", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewSessionStreams {
            get {
                object obj = ResourceManager.GetObject("ViewSessionStreams", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewSIPFLow {
            get {
                object obj = ResourceManager.GetObject("ViewSIPFLow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewSIPMessages {
            get {
                object obj = ResourceManager.GetObject("ViewSIPMessages", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewSipTransactions {
            get {
                object obj = ResourceManager.GetObject("ViewSipTransactions", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewStreamDetails {
            get {
                object obj = ResourceManager.GetObject("ViewStreamDetails", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ViewStreamListStreamResult {
            get {
                return ResourceManager.GetString("ViewStreamListStreamResult", resourceCulture);
            }
        }
        
        internal static string ViewStreamListStreamResultFlags {
            get {
                return ResourceManager.GetString("ViewStreamListStreamResultFlags", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ViewStreams {
            get {
                object obj = ResourceManager.GetObject("ViewStreams", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewSystem {
            get {
                object obj = ResourceManager.GetObject("ViewSystem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewSystemError {
            get {
                object obj = ResourceManager.GetObject("ViewSystemError", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewSystemWarning {
            get {
                object obj = ResourceManager.GetObject("ViewSystemWarning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string WarningAppNotDefaultForAll {
            get {
                return ResourceManager.GetString("WarningAppNotDefaultForAll", resourceCulture);
            }
        }
        
        internal static string WarningAppNotDefaultForRemote {
            get {
                return ResourceManager.GetString("WarningAppNotDefaultForRemote", resourceCulture);
            }
        }
        
        internal static string WarningAppNotDefaultForTrace {
            get {
                return ResourceManager.GetString("WarningAppNotDefaultForTrace", resourceCulture);
            }
        }
        
        internal static string WarningMessageTraceStopped {
            get {
                return ResourceManager.GetString("WarningMessageTraceStopped", resourceCulture);
            }
        }
        
        internal static string XmlAttributeFlagColor {
            get {
                return ResourceManager.GetString("XmlAttributeFlagColor", resourceCulture);
            }
        }
        
        internal static string XmlAttributeMediaSelectedIndex {
            get {
                return ResourceManager.GetString("XmlAttributeMediaSelectedIndex", resourceCulture);
            }
        }
        
        internal static string XmlAttributeResultViewMode {
            get {
                return ResourceManager.GetString("XmlAttributeResultViewMode", resourceCulture);
            }
        }
        
        internal static string XmlAttributeSipMessageFlowSelectedIndex {
            get {
                return ResourceManager.GetString("XmlAttributeSipMessageFlowSelectedIndex", resourceCulture);
            }
        }
        
        internal static string XmlAttributeStreamCreateTimestamp {
            get {
                return ResourceManager.GetString("XmlAttributeStreamCreateTimestamp", resourceCulture);
            }
        }
        
        internal static string XmlAttributeStreamIdentifier {
            get {
                return ResourceManager.GetString("XmlAttributeStreamIdentifier", resourceCulture);
            }
        }
        
        internal static string XmlAttributeStreamIndex {
            get {
                return ResourceManager.GetString("XmlAttributeStreamIndex", resourceCulture);
            }
        }
        
        internal static string XmlAttributeStreamName {
            get {
                return ResourceManager.GetString("XmlAttributeStreamName", resourceCulture);
            }
        }
        
        internal static string XmlAttributeStreamsDetailsTabIndex {
            get {
                return ResourceManager.GetString("XmlAttributeStreamsDetailsTabIndex", resourceCulture);
            }
        }
        
        internal static string XmlAttributeStreamsSelectedIndex {
            get {
                return ResourceManager.GetString("XmlAttributeStreamsSelectedIndex", resourceCulture);
            }
        }
        
        internal static string XmlAttributeTabActive {
            get {
                return ResourceManager.GetString("XmlAttributeTabActive", resourceCulture);
            }
        }
        
        internal static string XmlAttributeViewMode {
            get {
                return ResourceManager.GetString("XmlAttributeViewMode", resourceCulture);
            }
        }
        
        internal static string XmlFileExtension {
            get {
                return ResourceManager.GetString("XmlFileExtension", resourceCulture);
            }
        }
        
        internal static string XmlNodeFlag {
            get {
                return ResourceManager.GetString("XmlNodeFlag", resourceCulture);
            }
        }
        
        internal static string XmlNodeFlags {
            get {
                return ResourceManager.GetString("XmlNodeFlags", resourceCulture);
            }
        }
        
        internal static string XmlNodeStream {
            get {
                return ResourceManager.GetString("XmlNodeStream", resourceCulture);
            }
        }
        
        internal static string XmlNodeStreams {
            get {
                return ResourceManager.GetString("XmlNodeStreams", resourceCulture);
            }
        }
        
        internal static string XmlNodeTab {
            get {
                return ResourceManager.GetString("XmlNodeTab", resourceCulture);
            }
        }
        
        internal static string XmlNodeTabs {
            get {
                return ResourceManager.GetString("XmlNodeTabs", resourceCulture);
            }
        }
        
        internal static string XmlNodeUserSettings {
            get {
                return ResourceManager.GetString("XmlNodeUserSettings", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ZoomFull {
            get {
                object obj = ResourceManager.GetObject("ZoomFull", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ZoomIn {
            get {
                object obj = ResourceManager.GetObject("ZoomIn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ZoomOut {
            get {
                object obj = ResourceManager.GetObject("ZoomOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
