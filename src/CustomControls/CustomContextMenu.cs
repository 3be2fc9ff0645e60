using System;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Specifies identifiers that are used to represent context menu items.
    /// </summary>
    [Flags]
    public enum ContextMenuItems : ulong
    {
        /// <summary>
        /// No menu item.
        /// </summary>
        None = 0,

        /// <summary>
        /// A 'new tab' or 'new window' menu item.
        /// </summary>
        NewTab,

        /// <summary>
        /// A 'close tab/window' menu item.
        /// </summary>
        CloseTab = 2,

        /// <summary>
        /// A 'close all other tabs/windows' menu item.
        /// </summary>
        CloseAllOtherTabs = 4,
        
        /// <summary>
        /// A 'close all tabs/windows' menu item.
        /// </summary>
        CloseAllTabs = 8,

        /// <summary>
        /// A 'merge stream' window menu item.
        /// </summary>
        MergeStream = 16,

        /// <summary>
        /// A 'merge all streams' window menu item.
        /// </summary>
        MergeAllStreams = 32,

        /// <summary>
        /// A 'copy' menu item.
        /// </summary>
        Copy = 64,

        /// <summary>
        /// A 'copy hierarchical' menu item.
        /// </summary>
        CopyHierarchical = 128,

        /// <summary>
        /// A 'copy message flow' menu item.
        /// </summary>
        CopyMessageFlow = 256,

        /// <summary>
        /// A 'copy message' menu item.
        /// </summary>
        CopyMessage = 512,

        /// <summary>
        /// A 'copy line' menu item.
        /// </summary>
        CopyLine = 1024,

        /// <summary>
        /// A 'copy word' menu item.
        /// </summary>
        CopyWord = 2048,

        /// <summary>
        /// A 'copy number' menu item.
        /// </summary>
        CopyNumber = 4096,

        /// <summary>
        /// A 'copy selection' menu item.
        /// </summary>
        CopySelection = 8192,

        /// <summary>
        /// A 'copy all' menu item.
        /// </summary>
        CopyAll = 16384,

        /// <summary>
        /// A 'set flags' menu item.
        /// </summary>
        Flags = 32768,

        /// <summary>
        /// A 'set reference point' menu item.
        /// </summary>
        SetRefPoint = 65536,

        /// <summary>
        /// A 'show stream' window menu item.
        /// </summary>
        ShowStream = 131072,

        /// <summary>
        /// A 'show stream in new tab/window' window menu item.
        /// </summary>
        ShowStreamNewTab = 262144,

        /// <summary>
        /// A 'find previous packet loss' menu item.
        /// </summary>
        PreviousPacketLoss = 524288,

        /// <summary>
        /// A 'find next packet loss' menu item.
        /// </summary>
        NextPacketLoss = 1048576,

        /// <summary>
        /// A 'find previous delayed packet' menu item.
        /// </summary>
        PreviousPacketDelay = 2097152,

        /// <summary>
        /// A 'find next delayed packet' menu item.
        /// </summary>
        NextPacketDelay = 4194304,

        /// <summary>
        /// A 'find previous gray packet loss' menu item.
        /// </summary>
        PreviousPacketLossGray = 8388608,

        /// <summary>
        /// A 'find next gray packet loss' menu item.
        /// </summary>
        NextPacketLossGray = 16777216,

        /// <summary>
        /// A 'find previous gray delayed packet' menu item.
        /// </summary>
        PreviousPacketDelayGray = 33554432,

        /// <summary>
        /// A 'find next gray delayed packet' menu item.
        /// </summary>
        NextPacketDelayGray = 67108864,

        /// <summary>
        /// A 'terminate session' menu item.
        /// </summary>
        TerminateSession = 134217728,

        /// <summary>
        /// A 'terminate node instance' menu item.
        /// </summary>
        TerminateInstance = 268435456,

        /// <summary>
        /// A 'show RTP' menu item.
        /// </summary>
        ShowRtp = 536870912,

        /// <summary>
        /// A 'restart registration' menu item.
        /// </summary>
        RestartRegistration = 1073741824,

        /// <summary>
        /// A 'auto scroll' menu item.
        /// </summary>
        AutoScroll = 2147483648,

        /// <summary>
        /// A 'show stream hierarchy' menu item.
        /// </summary>
        ShowStreamHierarchy = 4294967296,

        /// <summary>
        /// A 'show 16 bytes per line' menu item.
        /// </summary>
        Hex16BytesPerLine = 8589934592,

        /// <summary>
        /// A 'show 32 bytes per line' menu item.
        /// </summary>
        Hex32BytesPerLine = 17179869184,

        /// <summary>
        /// A 'show signaling' menu item.
        /// </summary>
        ShowSignaling = 34359738368,

        /// <summary>
        /// A 'show signaling in new tab' menu item.
        /// </summary>
        ShowSignalingNewTab = 68719476736,

        /// <summary>
        /// A 'expand all nodes' menu item.
        /// </summary>
        ExpandAllNodes = 137438953472,

        /// <summary>
        /// A 'primary for replaced packets' menu item.
        /// </summary>
        PrimaryReplaced = 274877906944,

        /// <summary>
        /// A 'secondary for replaced packets' menu item.
        /// </summary>
        SecondaryReplaced = 549755813888,

        /// <summary>
        /// A 'replacement result for replaced packets' menu item.
        /// </summary>
        ReplacementResult = 1099511627776,

        /// <summary>
        /// A 'save binary data' menu item.
        /// </summary>
        SaveBinaryData = 2199023255552,

        /// <summary>
        /// A 'find' menu item.
        /// </summary>
        Find = 4398046511104,

        /// <summary>
        /// A 'find previous' menu item.
        /// </summary>
        FindPrevious = 8796093022208,

        /// <summary>
        /// A 'find next' menu item.
        /// </summary>
        FindNext = 17592186044416,

        /// <summary>
        /// A 'ASCII store char' menu item.
        /// </summary>
        AsciiTryStore = 35184372088832,

        /// <summary>
        /// A 'ASCII escaped text' menu item.
        /// </summary>
        AsciiEscapedText = 70368744177664,

        /// <summary>
        /// A 'select left SIP message' menu item.
        /// </summary>
        DiffViewerSelectLeft = 140737488355328,

        /// <summary>
        /// A 'compare selected SIP message' menu item.
        /// </summary>
        DiffViewerCompare = 281474976710656,

        /// <summary>
        /// A 'Create PCAP-File' menu item.
        /// </summary>
        PcapCreateFile = 562949953421312,

        /// <summary>
        /// A 'Launch PCAP-Viewer' menu item.
        /// </summary>
        PcapLaunchViewer = 1125899906842624,

        /// <summary>
        /// A 'Print' menu item.
        /// </summary>
        Print = 2251799813685248,

        /// <summary>
        /// A 'Show Certificate' menu item.
        /// </summary>
        ShowCertificate = 4503599627370496,
    }

    /// <summary>
    /// Specifies identifiers that are used to tag a context menu item.
    /// </summary>
    public enum ContextMenuTags
    {
        /// <summary>
        /// Values here run 0, 1, 2 and so on, and they are not flags. They do not match
        /// ContextMenuItems: NewTab is 0 here but 1 there, and CloseTab is 1 here but 2 there.
        /// Converting between the two enums must go by name, never by casting the number.
        /// </summary>
        NewTab,
        CloseTab,
        CloseAllOtherTabs,
        CloseAllTabs,
        MergeStream,
        MergeAllStreams,
        Copy,
        CopyHierarchical,
        CopyMessageFlow,
        CopyMessage,
        CopyLine,
        CopyWord,
        CopyNumber,
        CopySelection,
        CopyAll,
        /// <summary>
        /// The eight colour tags take the values 15 to 22. They have no counterpart in
        /// ContextMenuItems, where a single Flags bit (32768) stands for the whole 'set flags'
        /// menu. They are named like StreamImageIndex.FlagGreen to FlagBlack, which are 6 to 13, so
        /// a colour tag cannot be cast to an image index.
        /// </summary>
        Green,
        Yellow,
        Red,
        Orange,
        Pink,
        Purple,
        Blue,
        Black,
        /// <summary>
        /// Because the colour tags sit in front of it, SetRefPoint is 23. Every tag from here on is
        /// offset from its position among the ContextMenuItems bits.
        /// </summary>
        SetRefPoint,
        ShowStream,
        ShowStreamNewTab,
        PreviousPacketLoss,
        NextPacketLoss,
        PreviousPacketDelay,
        NextPacketDelay,
        TerminateSession,
        TerminateInstance,
        ShowRtp,
        /// <summary>
        /// ShowRtpNewTab has no ContextMenuItems bit, so there is nothing to map it to in a menu
        /// mask.
        /// </summary>
        ShowRtpNewTab,
        /// <summary>
        /// StatusBarReconnect appears only as a tag. Inserting or removing any member shifts the
        /// number of every member that follows it.
        /// </summary>
        StatusBarReconnect,
        RestartRegistration,
        AutoScroll,
        ShowStreamHierarchy,
        Hex16BytesPerLine,
        Hex32BytesPerLine,
        ShowSignaling,
        ShowSignalingNewTab,
        /// <summary>
        /// These grouping tags and the route and recording message tags exist only here. From this
        /// point on, ContextMenuItems bits again line up by name with ExpandAllNodes and the
        /// members after it.
        /// </summary>
        GroupUngroupAnynode,
        GroupUngroupEndpoint,
        ShowRouteSvQueryMessages,
        ShowRouteSvStatusMessages,
        ShowRecSipRecordingMessages,
        ExpandAllNodes,
        PrimaryReplaced,
        SecondaryReplaced,
        ReplacementResult,
        SaveBinaryData,
        Find,
        FindPrevious,
        FindNext,
        AsciiTryStore,
        AsciiEscapedText,
        DiffViewerSelectLeft,
        DiffViewerCompare,
        PcapCreateFile,
        PcapLaunchViewer,
        Print,
        /// <summary>
        /// New tags go at the end, so the members above keep their values.
        /// </summary>
        ShowCertifcate,
    }
}
