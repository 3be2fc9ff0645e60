/*
 * Keeps a time-ordered, filterable collection of call-trace sessions decoded from native
 * TraceSession records, and turns each session into a list view row or a lazily built tree branch.
 * Add either builds a SessionImpl, which walks the packed member records behind the native pointer
 * into Member and SubMember objects, or refreshes an existing session matched by SessionId. Both
 * paths run under a lock on m_SessionList and may record the session in an added or updated list,
 * which NewSessions and UpdatedSessions hand out and reset. Streams that the shared Streams
 * manager cannot resolve yet are retried through UpdateStreamAssignment. Filter setters rebuild
 * m_FilteredSessionList, which Count, Sessions and GetListViewItem read whenever it is not null,
 * and GetListViewItem reuses the row cached on a session until it is reset, the display offset
 * changes or the stream flag changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ralroRel
{
    /// <summary>
    /// Central store for traced calls. m_SessionList doubles as the lock object for Add, the filter
    /// rebuild, the list getters and Clear. The Streams manager given to the constructor is passed
    /// to every SessionImpl, Member and SubMember built here, so all of them resolve stream indexes
    /// against the same stream set.
    /// </summary>
    public class SessionManager
    {
        /// <summary>
        /// Read-only view of one traced call as the UI sees it. The tree callbacks create and
        /// refresh a TreeNode for the call, and the stream properties combine the session's own
        /// signaling stream with the streams of its legs.
        /// </summary>
        public interface ISession
        {
            /// <summary>
            /// In SessionImpl this returns a collapsed node with a single placeholder child, and
            /// the real children are added only when OnExpandTreeItem runs for that node.
            /// </summary>
            TreeNode OnCreateTreeItem();
            /// <summary>
            /// Expected to be called with the node that OnCreateTreeItem returned. The node's
            /// children are built only while the placeholder is still its only child.
            /// </summary>
            void OnExpandTreeItem(TreeNode Node);
            /// <summary>
            /// Refreshes label and icon after new data arrives, and resets an expanded node to its
            /// placeholder so the next expand rebuilds it.
            /// </summary>
            void OnUpdateTreeItem(TreeNode Node);
            /// <summary>
            /// Only the stream-flag overlay of the icon is recomputed here; the base icon is kept.
            /// </summary>
            void OnUpdateTreeItemImage(TreeNode Node);

            /// <summary>
            /// In SessionImpl both times come from the incoming leg, as milliseconds since 1970 the
            /// way FillListViewItem converts them.
            /// </summary>
            ulong StartTime { get; }
            ulong EndTime { get; }
            int ImageIndex { get; }
            string ResultText { get; }
            string IncomingRemoteNumber { get; }
            string IncomingNode { get; }
            string OutgoingNode { get; }
            string OutgoingNodes { get; }

            /// <summary>
            /// Route supervision data is read from the incoming leg only. The other legs return
            /// empty sessions.
            /// </summary>
            ISipSession RecSipRecordingSession { get; }
            ISipSession RouteSupervisionQuery { get; }
            ISipSession RouteSupervisionSession { get; }
            ISipSession SIPMessages { get; }
            /// <summary>
            /// In SessionImpl this merges the incoming and outgoing legs' packets. Parallel legs
            /// are not part of it.
            /// </summary>
            IRtpSession RtpPackets { get; }

            /// <summary>
            /// True when the incoming or the outgoing leg reports RTP packets in any direction.
            /// </summary>
            bool ContainsRtpPackets { get; }

            bool UsesMediaBypass { get; }
            /// <summary>
            /// The session's own signaling stream, or the incoming leg's stream when the session
            /// holds none.
            /// </summary>
            Streams.IStream BaseStream { get; }
            Streams.IStream ProposalStream { get; }

            /// <summary>
            /// One entry per media stream found below the legs' signaling streams. Incoming and
            /// outgoing legs contribute, but parallel legs do not.
            /// </summary>
            List<IMediaStream> MediaStreamIdentifier { get; }
            bool UsesMediaCodec(NativeCode.Wrapper.MediaCodec Codec);
            List<Streams.IStream> TransportStreams { get; }
            List<Streams.IOperationTag> TelephonyOperations { get; }
            List<Streams.IOperationTag> NetworkOperations { get; }
            List<Streams.IOperationTag> MediaOperations { get; }
        }

        /// <summary>
        /// One leg of a session (Member) or one extra signaling sub-stream of a leg (SubMember).
        /// NodeTag stores it so that member and direction nodes in the tree can fetch SIP and RTP
        /// data for just that part.
        /// </summary>
        public interface ISessionMember
        {
            void OnUpdateTreeItemImage(TreeNode Node);

            /// <summary>
            /// The first out value reports the send direction and the second the receive direction.
            /// AddRtpNodes receives them as bTxRtp and bRxRtp in that order.
            /// </summary>
            bool HasRtpPackets(out bool bSend, out bool bReceive);
            /// <summary>
            /// The flags select directions. Only a Member with MemberId 0 fills the result; other
            /// members and every SubMember return an empty session.
            /// </summary>
            ISipSession GetRouteSupervisionQuery(bool bSend, bool bReceive);
            ISipSession GetRouteSupervisionSession(bool bSend, bool bReceive);

            /// <summary>
            /// Each of these getters builds a fresh result per call. The Send and Receive variants
            /// pass a single direction flag, and the plain one passes both.
            /// </summary>
            ISipSession SIPMessages { get; }
            ISipSession SIPSendMessages { get; }
            ISipSession SIPReceiveMessages { get; }

            IRtpSession RtpPackets { get; }
            IRtpSession RtpSendPackets { get; }
            IRtpSession RtpReceivePackets { get; }

            bool ContainsRtpPackets { get; }

            Streams.IStream BaseStream { get; }
            Streams.IStream ProposalStream { get; }
            /// <summary>
            /// True for member id 0. A SubMember reports its parent's value.
            /// </summary>
            bool Incoming { get; }
            string Node { get; }

            List<IMediaStream> MediaStreamIdentifier { get; }
            List<Streams.IStream> TransportStreams { get; }
            ISession Session { get; }
            List<Streams.IOperationTag> TelephonyOperations { get; }
            List<Streams.IOperationTag> NetworkOperations { get; }
            List<Streams.IOperationTag> MediaOperations { get; }
        };

        /// <summary>
        /// One media stream found below a leg's signaling stream. SessionIdentifier is the ID of
        /// the first media stream found in the same lookup, so every entry from one
        /// MediaStreamIdentifier call carries that same value.
        /// </summary>
        public interface IMediaStream
        {
            int SessionIdentifier { get; }
            Streams.IStream Stream { get; }
            bool Incoming { get; }
        }

        /// <summary>
        /// Stored in TreeNode.Tag to say what a tree node stands for: a whole session, one leg, one
        /// send or receive direction of a leg, or a bare stream that matches no session.
        /// </summary>
        public interface INodeTag
        {
            bool IsSession { get; }
            bool IsMember { get; }
            bool IsDirection { get; }
            bool IsStream { get; }

            ISession Session { get; }
            ISessionMember Member { get; }
            Streams.IStream Stream { get; }
            bool SendDirection { get; }
            bool ReceiveDirection { get; }
        }

        /// <summary>
        /// Display data for one address tag: the background color used in the number tooltip, and
        /// the descriptive comment.
        /// </summary>
        public interface ITagDefinition
        {
            Color Color { get; }
            string Comment { get; }
        }

        /// <summary>
        /// One session built from a native TraceSession. m_Incoming is member 0, m_Outgoing member
        /// 1, and m_Parallel holds members 2 and up in record order. The list view row, tree nodes,
        /// icons and result text are all derived from these legs on demand, while the counters and
        /// stream keys are copied from the record.
        /// </summary>
        private class SessionImpl : ISession
        {
            /// <summary>
            /// NewSession.Members points at packed member records. Each Member constructor reports
            /// through its out parameter how many bytes it read, so the pointer can step to the
            /// next record.
            /// </summary>
            public SessionImpl(NativeCode.Wrapper.TraceSession NewSession, Streams StreamManager, List<SessionManager.TagDefinitionSet> TagDefSets)
            {
                IntPtr ptr = NewSession.Members;

                // Distinct routes of all legs in member order. This list is used only to build the
                // route tooltip.
                List<String> routeList = new List<String>();

                // A null cached row makes GetListViewItem build a fresh row on first use.
                CachedListViewItem = null;
                m_SessionId = NewSession.SessionId;
                m_CpuAverage = NewSession.CpuUsageAverage;
                m_CpuPeak = NewSession.CpuUsagePeak;
                m_MemoryAverage = NewSession.MemoryUsageAverage;
                m_MemoryPeak = NewSession.MemoryUsagePeak;
                m_InUseSessions = NewSession.InUseSessions;
                m_ContainsStart = NewSession.ContainsStart;
                m_ReplacesSession = NewSession.ReplacesSession;
                m_ReplacedBySessionId = NewSession.ReplacedBySessionId;
                m_ReplacedFirstSession = NewSession.ReplacedFirstSession;
                m_SigProposalStreamIndex = NewSession.SigProposalStreamIndex;
                m_SigProposalStreamTimestamp = NewSession.SigProposalStreamTimestamp;
                m_SigSessionStreamIndex = NewSession.SigSessionStreamIndex;
                m_SigSessionStreamTimestamp = NewSession.SigSessionStreamTimestamp;
                m_IsSSCA = NewSession.IsSSCA;
                m_IsSSCAIncoming = NewSession.IsSSCAIncoming;

                // The code treats an index of 0 as no stream of that kind. With a session stream
                // index, that stream becomes m_BaseStream and the proposal stream is kept only as
                // m_ProposalStream. Without one, the proposal stream stands in as the base stream,
                // and m_SigSessionStreamAssignedByProposal marks it so that
                // UpdateBaseStreamAssignment may later swap in the real session stream.
                m_SigSessionStreamAssignedByProposal = false;
                if (m_SigSessionStreamIndex != 0)
                {
                    m_BaseStream = StreamManager.GetSigSessionStream(m_SigSessionStreamIndex, m_SigSessionStreamTimestamp);

                    if (m_SigProposalStreamIndex != 0)
                    {
                        if (m_ProposalStream == null)
                        {
                            m_ProposalStream = StreamManager.GetSigSessionStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                        }

                        // Once the session stream index is known, the proposal entry is passed to
                        // RemoveSigProposalStream. Its stream object has already been captured in
                        // m_ProposalStream above.
                        StreamManager.RemoveSigProposalStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                    }
                }
                else
                if (m_SigProposalStreamIndex != 0)
                {
                    // When GetSigSessionStream returns null, both stream fields stay null and the
                    // marker stays false. UpdateStreamAssignment then retries the lookup later.
                    m_BaseStream = StreamManager.GetSigSessionStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                    if (m_BaseStream != null)
                    {
                        m_ProposalStream = m_BaseStream;
                        m_SigSessionStreamAssignedByProposal = true;
                    }
                }

                // Recording mode and counts are only read here. Update does not refresh them, so
                // the row keeps the values from construction.
                m_RecordingMode = NewSession.RecordingMode;
                m_TelRecordings = NewSession.TelRecordings;
                m_FileRecordings = NewSession.FileRecordings;

                // A named set is matched by identifier, and the first match wins. If no loaded set
                // matches, m_TagDefinitionSet stays null and CreateToolTipTelAddressTag ignores
                // all tags. A null or empty identifier selects the built-in default set.
                if (!String.IsNullOrEmpty(NewSession.TagDefinitionSetIdentifier))
                {
                    foreach (SessionManager.TagDefinitionSet DefSet in TagDefSets)
                    {
                        if (DefSet.MatchIdentifier(NewSession.TagDefinitionSetIdentifier))
                        {
                            m_TagDefinitionSet = DefSet;
                            break;
                        }
                    }
                }
                else
                {
                    m_TagDefinitionSet = SessionManager.TagDefinitionSet.DefaultTagDefinitionSet;
                }

                m_ContainsParallelCalls = NewSession.ContainsParallelCalls;

                // Without member records the constructor stops here, leaving m_Incoming,
                // m_Outgoing, m_Parallel and the route tooltip null.
                if (NewSession.MemberCount == 0)
                {
                    return;
                }

                Int32 length;
                // length receives the bytes this record used, and that count depends on the
                // member's sub-stream count.
                m_Incoming = new Member(this, ptr, 0, StreamManager, m_TagDefinitionSet, out length);
                if (NewSession.MemberCount == 1)
                {
                    return;
                }

                // Steps past member 0 and any stream-info entries stored right after it.
                ptr = IntPtr.Add(ptr, length);
                m_Outgoing = new Member(this, ptr, 1, StreamManager, m_TagDefinitionSet, out length);
                // Routes are collected without duplicates in member order. For example, incoming
                // route A, outgoing A and a parallel B give the list [A, B].
                routeList.Add(m_Incoming.Route);
                if (!routeList.Contains(m_Outgoing.Route))
                {
                    routeList.Add(m_Outgoing.Route);
                }

                // Members 2 and up are parallel legs kept in record order. The pointer advances by
                // each member's own length, because the records differ in size.
                if (NewSession.MemberCount > 2)
                {
                    ptr = IntPtr.Add(ptr, length);

                    m_Parallel = new List<Member>();

                    for (UInt32 n = 2; n < NewSession.MemberCount; n++)
                    {
                        var member = new Member(this, ptr, (int)n, StreamManager, m_TagDefinitionSet, out length);
                        m_Parallel.Add(member);
                        if (!routeList.Contains(member.Route))
                        {
                            routeList.Add(member.Route);
                        }
                        ptr = IntPtr.Add(ptr, length);
                    }
                }

                // A tooltip is built only when the legs use more than one distinct route, with one
                // route per line. For example, [A, B] gives "A", a newline and "B". With a single
                // route the field stays null, and the route cell's Tag is null.
                if (routeList.Count > 1)
                {
                    m_RouteToolTipText = "";
                    foreach (String route in routeList)
                    {
                        m_RouteToolTipText += ((m_RouteToolTipText.Length > 0) ? Environment.NewLine : "") + route;
                    }
                }
            }

            /// <summary>
            /// Applies a refreshed native record to this session in place. Counters and replacement
            /// links are overwritten, and the session stream is replaced only when the record has a
            /// nonzero index that differs from the one held. Legs are matched by position, and
            /// positions not held yet get new Member objects.
            /// </summary>
            public void Update(NativeCode.Wrapper.TraceSession Session, Streams StreamManager)
            {
                IntPtr ptr = Session.Members;

                // The old row no longer matches the data, so it is dropped and GetListViewItem
                // rebuilds it.
                CachedListViewItem = null;

                m_CpuAverage = Session.CpuUsageAverage;
                m_CpuPeak = Session.CpuUsagePeak;
                m_MemoryAverage = Session.MemoryUsageAverage;
                m_MemoryPeak = Session.MemoryUsagePeak;
                m_InUseSessions = Session.InUseSessions;
                m_ContainsStart = Session.ContainsStart;
                m_ReplacesSession = Session.ReplacesSession;
                m_ReplacedBySessionId = Session.ReplacedBySessionId;
                m_ReplacedFirstSession = Session.ReplacedFirstSession;
                m_SigProposalStreamIndex = Session.SigProposalStreamIndex;
                // Without a base stream, a nonzero proposal index is passed to
                // RemoveSigProposalStream with the timestamp read at construction, because
                // m_SigProposalStreamTimestamp is not reread here.
                if ((m_BaseStream == null) && (m_SigProposalStreamIndex != 0))
                {
                    StreamManager.RemoveSigProposalStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                }
                // A new session stream index replaces the base stream and clears the proposal
                // marker, so UpdateBaseStreamAssignment treats the result as final. An index of 0
                // keeps the current stream.
                if ((Session.SigSessionStreamIndex != 0) && (m_SigSessionStreamIndex != Session.SigSessionStreamIndex))
                {
                    m_SigSessionStreamIndex = Session.SigSessionStreamIndex;
                    m_SigSessionStreamTimestamp = Session.SigSessionStreamTimestamp;
                    m_BaseStream = StreamManager.GetSigSessionStream(m_SigSessionStreamIndex, m_SigSessionStreamTimestamp);
                    m_SigSessionStreamAssignedByProposal = false;
                }

                // Each member-count check returns before the walk reads a record that the count
                // says is absent.
                if (Session.MemberCount == 0)
                {
                    return;
                }

                Int32 length;
                // Same record walk as the constructor: each Update returns the bytes it read in
                // length, and the pointer advances by that amount.
                m_Incoming.Update(ptr, 0, StreamManager, m_TagDefinitionSet, out length);
                if (Session.MemberCount == 1)
                {
                    return;
                }

                ptr = IntPtr.Add(ptr, length);
                if (m_Outgoing != null)
                {
                    m_Outgoing.Update(ptr, 1, StreamManager, m_TagDefinitionSet, out length);
                }
                else
                {
                    // A session that had a single leg gains an outgoing leg here the first time
                    // the record lists two.
                    m_Outgoing = new Member(this, ptr, 1, StreamManager, m_TagDefinitionSet, out length);
                }
                if (Session.MemberCount == 2)
                {
                    return;
                }

                ptr = IntPtr.Add(ptr, length);

                if (m_Parallel == null)
                {
                    m_Parallel = new List<Member>();
                }

                // Parallel record n goes to m_Parallel[n - 2], and a record beyond the current
                // list becomes a new Member appended at the end. Example: with two parallels held
                // and MemberCount 5, records 2 and 3 update them and record 4 is appended.
                for (UInt32 n = 2; n < Session.MemberCount; n++)
                {
                    if (m_Parallel.Count > (n - 2))
                    {
                        m_Parallel[(int)n - 2].Update(ptr, (int)n, StreamManager, m_TagDefinitionSet, out length);
                    }
                    else
                    {
                        var member = new Member(this, ptr, (int)n, StreamManager, m_TagDefinitionSet, out length);
                        m_Parallel.Add(member);
                    }
                    ptr = IntPtr.Add(ptr, length);
                }
            }

            /// <summary>
            /// Retries unresolved stream lookups in a fixed order: session stream, incoming leg,
            /// outgoing leg, then parallel legs. It returns true at the first part that newly gets
            /// a stream, so the remaining parts wait for a later call. A missing incoming or
            /// outgoing leg ends the search with false.
            /// </summary>
            public Boolean UpdateStreamAssignment(Streams StreamManager)
            {
                if (UpdateBaseStreamAssignment(StreamManager))
                {
                    return true;
                }

                if (m_Incoming == null)
                {
                    return false;
                }

                if (m_Incoming.UpdateStreamAssignment(StreamManager))
                {
                    return true;
                }

                if (m_Outgoing == null)
                {
                    return false;
                }

                if (m_Outgoing.UpdateStreamAssignment(StreamManager))
                {
                    return true;
                }

                if (m_Parallel != null)
                {
                    foreach (Member parallel in m_Parallel)
                    {
                        if (parallel.UpdateStreamAssignment(StreamManager))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Substring search over the local and remote numbers of every leg. For example, "123"
            /// matches "+49301234". Parallel legs are searched only when an outgoing leg exists,
            /// and m_Incoming must be set.
            /// </summary>
            public Boolean ContainsNumber(String Number)
            {
                if (m_Incoming.TelLocalNumber.Contains(Number))
                {
                    return true;
                }

                if (m_Incoming.TelRemoteNumber.Contains(Number))
                {
                    return true;
                }

                if (m_Outgoing != null)
                {
                    if (m_Outgoing.TelLocalNumber.Contains(Number))
                    {
                        return true;
                    }

                    if (m_Outgoing.TelRemoteNumber.Contains(Number))
                    {
                        return true;
                    }

                    if (m_Parallel != null)
                    {
                        foreach (Member parallel in m_Parallel)
                        {
                            if (parallel.TelLocalNumber.Contains(Number))
                            {
                                return true;
                            }

                            if (parallel.TelRemoteNumber.Contains(Number))
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// A session matches when the session stream, any leg stream or any sub-stream has a
            /// flag sharing at least one bit with Flag. This is a bitwise AND, so the result
            /// depends on the bit values of Streams.StreamFlag.
            /// </summary>
            public Boolean HasFlag(Streams.StreamFlag Flag)
            {
                if (m_BaseStream != null)
                {
                    if ((m_BaseStream.Flag & Flag) != 0)
                    {
                        return true;
                    }
                }

                if (m_Incoming.HasFlag(Flag))
                {
                    return true;
                }

                if (m_Outgoing != null)
                {
                    if (m_Outgoing.HasFlag(Flag))
                    {
                        return true;
                    }
                }

                if (m_Parallel != null)
                {
                    foreach (Member parallel in m_Parallel)
                    {
                        if (parallel.HasFlag(Flag))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Fills Item with the row for this session. The order of the SubItems.Add calls
            /// decides which column each value appears in, so changing a column means changing it
            /// here and in the list view together. Times are milliseconds since 1970 shifted by
            /// TimezoneMilliseconds. At the end the row, stream flag and offset are cached for
            /// GetListViewItem.
            /// </summary>
            public void FillListViewItem(ListViewItem Item, Int64 TimezoneMilliseconds)
            {
                UInt64 startTime = m_Incoming.StartTime;
                // The end time is the later of the two legs' end times. For example, incoming 5000
                // and outgoing 7000 give 7000. Without an outgoing leg the incoming end time is
                // used.
                UInt64 endTime = ((m_Outgoing != null) ? ((m_Outgoing.EndTime > m_Incoming.EndTime) ? m_Outgoing.EndTime : m_Incoming.EndTime) : m_Incoming.EndTime);
                UInt32 duration = 0;
                String startTimePresentation = "";
                String inDialogClosedRemoteBy = "";
                String mediaSend;
                String mediaReceive;
                String lossIncoming = "";
                String lossOutgoing = "";
                String modeMediaForwarder;
                String priority = "";
                String resultPresentation = "";
                String stirAttestPresentation = "";
                Streams.StreamFlag flag;
                Image flagImage = null;
                String recordingPresentation = "";
                UInt32 parallelRecords = 0;
                // closeStatus and imageIndex start with the incoming leg's values, and the
                // outgoing leg may replace them below.
                NativeCode.Wrapper.TelCloseStatus closeStatus = m_Incoming.CloseStatus;
                Int32 imageIndex = m_Incoming.ImageIndex;
                Boolean regControl = false;

                // Duration is shown only for sessions with an end time, and it is the longer of
                // the two legs. The offset is added as UInt64, where a negative offset wraps. In
                // the default unchecked context this moves the time back; for example, 10000 with
                // an offset of -3600 yields 6400.
                if (endTime != 0)
                {
                    duration = ((m_Outgoing == null) ? m_Incoming.Duration : ((m_Outgoing.Duration > m_Incoming.Duration) ? m_Outgoing.Duration : m_Incoming.Duration));
                    endTime += (UInt64)TimezoneMilliseconds;
                }

                // The date column uses the start time and falls back to the end time, which
                // already includes the offset. ToShortDateString formats the date with the current
                // culture.
                if (startTime != 0)
                {
                    startTime += (UInt64)TimezoneMilliseconds;
                    DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    d = d.AddMilliseconds(startTime);
                    startTimePresentation = d.ToShortDateString();
                }
                else if (endTime != 0)
                {
                    DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    d = d.AddMilliseconds(endTime);
                    startTimePresentation = d.ToShortDateString();
                }

                // For ended sessions the terminating side is picked in this order: the incoming
                // peer when the incoming leg's TerminateByAnynode is false, then the outgoing peer
                // under the same test, otherwise the TerminatedByAnynode text.
                if (endTime != 0)
                {
                    if (!m_Incoming.TerminateByAnynode)
                    {
                        inDialogClosedRemoteBy = Properties.Resources.TerminatedByIncomingPeer;
                    }
                    else if ((m_Outgoing != null) && !m_Outgoing.TerminateByAnynode)
                    {
                        inDialogClosedRemoteBy = Properties.Resources.TerminatedByOutgoingPeer;
                    }
                    else
                    {
                        inDialogClosedRemoteBy = Properties.Resources.TerminatedByAnynode;
                    }
                }

                // This cell shows the incoming leg's send codec and, only when it differs, its
                // receive codec after MediaSeparator. The outgoing leg fills the second codec
                // column the same way below.
                mediaSend = Member.GetMedia(m_Incoming.MediaSendCodec);
                if (m_Incoming.MediaSendCodec != m_Incoming.MediaReceiveCodec)
                {
                    mediaSend += Properties.Resources.MediaSeparator + Member.GetMedia(m_Incoming.MediaReceiveCodec);
                }

                if (!m_Incoming.IsProxy)
                {
                    resultPresentation = Member.GetResult(m_Incoming.Result) +
                                         Member.GetCloseStatus(closeStatus);
                }
                else
                {
                    resultPresentation = Member.GetResult(m_Incoming.Result) +
                                         Member.GetCloseStatus(closeStatus);
                }

                // The loss text reads "rxLost(rxOccurrences)/txLost(txOccurrences)". For example,
                // 12 received packets lost in 3 occurrences and nothing lost on send give
                // "12(3)/0(0)". The cell stays empty when both occurrence counts are 0, whatever
                // the lost counts say.
                if ((m_Incoming.RtpRxPacketLossOccurrences != 0) || (m_Incoming.RtpTxPacketLossOccurrences != 0))
                {
                    lossIncoming = m_Incoming.RtpRxPacketsLost.ToString() +
                                   "(" +
                                   m_Incoming.RtpRxPacketLossOccurrences.ToString() +
                                   ")" +
                                   "/" +
                                   m_Incoming.RtpTxPacketsLost.ToString() +
                                   "(" +
                                   m_Incoming.RtpTxPacketLossOccurrences.ToString() +
                                   ")";
                }

                if (m_Outgoing != null)
                {
                    mediaReceive = Member.GetMedia(m_Outgoing.MediaSendCodec);
                    if (m_Outgoing.MediaSendCodec != m_Outgoing.MediaReceiveCodec)
                    {
                        mediaReceive += Properties.Resources.MediaSeparator + Member.GetMedia(m_Outgoing.MediaReceiveCodec);
                    }

                    if ((m_Outgoing.RtpRxPacketLossOccurrences != 0) || (m_Outgoing.RtpTxPacketLossOccurrences != 0))
                    {
                        lossOutgoing = m_Outgoing.RtpRxPacketsLost.ToString() +
                                       "(" +
                                       m_Outgoing.RtpRxPacketLossOccurrences.ToString() +
                                       ")" +
                                       "/" +
                                       m_Outgoing.RtpTxPacketsLost.ToString() +
                                       "(" +
                                       m_Outgoing.RtpTxPacketLossOccurrences.ToString() +
                                       ")";
                    }

                    // The row icon switches to the outgoing leg's icon when only the outgoing leg
                    // is secure, or when the outgoing leg is Hanging and the incoming leg is not.
                    if ((!m_Incoming.Secure && m_Outgoing.Secure) ||
                        (m_Outgoing.CloseStatus == NativeCode.Wrapper.TelCloseStatus.Hanging && m_Incoming.CloseStatus != NativeCode.Wrapper.TelCloseStatus.Hanging))
                    {
                        imageIndex = m_Outgoing.ImageIndex;
                    }

                    // The registration column is driven by the outgoing leg alone. Without an
                    // outgoing leg it shows the No text.
                    regControl = m_Outgoing.UsesRegistration;

                    if ((closeStatus == NativeCode.Wrapper.TelCloseStatus.Ok && m_Outgoing.CloseStatus != NativeCode.Wrapper.TelCloseStatus.Ok) ||
                        (closeStatus == NativeCode.Wrapper.TelCloseStatus.Pending && m_Outgoing.CloseStatus == NativeCode.Wrapper.TelCloseStatus.Hanging))
                    {
                        closeStatus = m_Outgoing.CloseStatus;
                    }

                    // The recording icon ranks Failed over FailedIgnored over Ok across both legs.
                    // For example, incoming Ok and outgoing FailedIgnored give the FailedIgnored
                    // image. Any other combination leaves the cell without an image.
                    if ((m_Incoming.RecordingResult == NativeCode.Wrapper.TraceRecResult.Failed) ||
                        (m_Outgoing.RecordingResult == NativeCode.Wrapper.TraceRecResult.Failed))
                    {
                        flagImage = Properties.Resources.RecordingFailed;
                    }
                    else if ((m_Incoming.RecordingResult == NativeCode.Wrapper.TraceRecResult.FailedIgnored) ||
                             (m_Outgoing.RecordingResult == NativeCode.Wrapper.TraceRecResult.FailedIgnored))
                    {
                        flagImage = Properties.Resources.RecordingFailedIgnored;
                    }
                    else if ((m_Incoming.RecordingResult == NativeCode.Wrapper.TraceRecResult.Ok) ||
                             (m_Outgoing.RecordingResult == NativeCode.Wrapper.TraceRecResult.Ok))
                    {
                        flagImage = Properties.Resources.RecordingOk;
                    }

                    // Only the outgoing leg's attestation is shown. Values other than Full,
                    // Partial and Gateway leave the cell empty.
                    if (m_Outgoing.StirAttest == NativeCode.Wrapper.TraceStirAttest.Full)
                    {
                        stirAttestPresentation = Properties.Resources.StirAttestFull;
                    }
                    else if (m_Outgoing.StirAttest == NativeCode.Wrapper.TraceStirAttest.Partial)
                    {
                        stirAttestPresentation = Properties.Resources.StirAttestPartial;
                    }
                    else if (m_Outgoing.StirAttest == NativeCode.Wrapper.TraceStirAttest.Gateway)
                    {
                        stirAttestPresentation = Properties.Resources.StirAttestGateway;
                    }
                }
                else
                {
                    // With a single leg the second codec column is empty, and the recording icon
                    // depends on the incoming leg alone.
                    mediaReceive = "";
                    if (m_Incoming.RecordingResult == NativeCode.Wrapper.TraceRecResult.Failed)
                    {
                        flagImage = Properties.Resources.RecordingFailed;
                    }
                    else if (m_Incoming.RecordingResult == NativeCode.Wrapper.TraceRecResult.FailedIgnored)
                    {
                        flagImage = Properties.Resources.RecordingFailedIgnored;
                    }
                    else if (m_Incoming.RecordingResult == NativeCode.Wrapper.TraceRecResult.Ok)
                    {
                        flagImage = Properties.Resources.RecordingOk;
                    }
                }

                // Only Normal, Urgent and Emergency have texts. Any other priority leaves the cell
                // empty.
                if (m_Incoming.Priority == NativeCode.Wrapper.TracePriority.Normal)
                {
                    priority = Properties.Resources.PriorityNormal;
                }
                else if (m_Incoming.Priority == NativeCode.Wrapper.TracePriority.Urgent)
                {
                    priority = Properties.Resources.PriorityUrgent;
                }
                else if (m_Incoming.Priority == NativeCode.Wrapper.TracePriority.Emergency)
                {
                    priority = Properties.Resources.PriorityEmergency;
                }

                // With at most one recording, the cell describes the recording mode. With several
                // recordings, it only says whether they are all telephony, all file or mixed.
                // Example: TelRecordings 2 and FileRecordings 0 give RecordingTelMultiple, while 1
                // and 1 sum to 2 and give RecordingTelFile. A mode that is not listed leaves the
                // cell empty.
                if (TelRecordings + FileRecordings <= 1)
                {
                    if (RecordingMode == NativeCode.Wrapper.TraceRecMode.FileAll)
                    {
                        recordingPresentation = Properties.Resources.RecordingFileAll;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.FileSend)
                    {
                        recordingPresentation = Properties.Resources.RecordingFileSend;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.FileReceive)
                    {
                        recordingPresentation = Properties.Resources.RecordingFileReceive;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.FileMaster)
                    {
                        recordingPresentation = Properties.Resources.RecordingFileMaster;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.FileSlave)
                    {
                        recordingPresentation = Properties.Resources.RecordingFileSlave;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.FileSessionBoth)
                    {
                        recordingPresentation = Properties.Resources.RecordingFileSessionBoth;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.FileSessionMaster)
                    {
                        recordingPresentation = Properties.Resources.RecordingFileSessionMaster;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.FileSessionSlave)
                    {
                        recordingPresentation = Properties.Resources.RecordingFileSessionSlave;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.TelMixSend)
                    {
                        recordingPresentation = Properties.Resources.RecordingTelMixSend;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.TelMixReceive)
                    {
                        recordingPresentation = Properties.Resources.RecordingTelMixReceive;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.TelMixMaster)
                    {
                        recordingPresentation = Properties.Resources.RecordingTelMixMaster;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.TelMixSlave)
                    {
                        recordingPresentation = Properties.Resources.RecordingTelMixSlave;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.TelSessBoth)
                    {
                        recordingPresentation = Properties.Resources.RecordingTelMixSessBoth;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.TelSessMaster)
                    {
                        recordingPresentation = Properties.Resources.RecordingTelSessMaster;
                    }
                    else if (RecordingMode == NativeCode.Wrapper.TraceRecMode.TelSessSlave)
                    {
                        recordingPresentation = Properties.Resources.RecordingTelSessSlave;
                    }
                }
                else if ((TelRecordings > 0) && (FileRecordings == 0))
                {
                    recordingPresentation = Properties.Resources.RecordingTelMultiple;
                }
                else if ((FileRecordings > 0) && (TelRecordings == 0))
                {
                    recordingPresentation = Properties.Resources.RecordingFileMultiple;
                }
                else
                {
                    recordingPresentation = Properties.Resources.RecordingTelFile;
                }

                // Each forwarder mode maps to one resource text. Unknown and any value not listed
                // map to MediaForwarderModeUnknown.
                switch (m_Incoming.MediaForwarderMode)
                {
                    case NativeCode.Wrapper.MediaForwarder.Unknown:
                        modeMediaForwarder = Properties.Resources.MediaForwarderModeUnknown;
                        break;
                    case NativeCode.Wrapper.MediaForwarder.Media:
                        modeMediaForwarder = Properties.Resources.MediaForwarderModeTranscoding;
                        break;
                    case NativeCode.Wrapper.MediaForwarder.Passthrough:
                        modeMediaForwarder = Properties.Resources.MediaForwarderModeBypass;
                        break;
                    case NativeCode.Wrapper.MediaForwarder.Terminate:
                        modeMediaForwarder = Properties.Resources.MediaForwarderModePassthrough;
                        break;
                    case NativeCode.Wrapper.MediaForwarder.Both:
                        modeMediaForwarder = Properties.Resources.MediaForwarderModePassthroughBypass;
                        break;
                    default:
                        modeMediaForwarder = Properties.Resources.MediaForwarderModeUnknown;
                        break;
                }

                // Counts parallel legs whose RecordingOperationMode is None, which are the legs
                // that ExpandTreeItemParallel shows as call attempts rather than recording legs.
                // The column stays empty when the count is 0.
                if (m_Parallel != null)
                {
                    foreach (Member member in m_Parallel)
                    {
                        if (member.RecordingOperationMode == NativeCode.Wrapper.TraceRecOpMode.None)
                        {
                            ++parallelRecords;
                        }
                    }
                }
                // The flag is read through BaseStream, so it comes from the incoming leg's stream
                // when the session has none of its own. It is cached at the end and compared later
                // by MatchStreamFlag.
                flag = GetStreamFlag(BaseStream);

                // Tag points back at the session. Item.Text is left empty, and every visible value
                // goes into the sub-items that follow.
                Item.Tag = this;
                Item.ImageIndex = imageIndex;
                Item.Text = "";
                // Sub-items that carry an image, tooltip text or tooltip info in their Tag are
                // built as ListViewSubItem objects, while plain text columns are added as strings.
                ListViewItem.ListViewSubItem flagEntry = new ListViewItem.ListViewSubItem();
                flagEntry.Text = "";
                flagEntry.Tag = GetStreamFlagImage(flag);
                Item.SubItems.Add(flagEntry);
                Item.SubItems.Add(startTimePresentation);
                // Time columns show HH:mm:ss.fff of the shifted value, or nothing when the time is
                // 0. For example, 3723456 ms gives 01:02:03.456.
                Item.SubItems.Add((startTime == 0) ? "" : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(startTime).ToString("HH:mm:ss.fff"));
                Item.SubItems.Add((endTime == 0) ? "" : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(endTime).ToString("HH:mm:ss.fff"));
                Item.SubItems.Add(Member.FormatDuration(duration));
                Item.SubItems.Add(resultPresentation);
                ListViewItem.ListViewSubItem leftNodeEntry = new ListViewItem.ListViewSubItem();
                leftNodeEntry.Text = m_Incoming.Node;
                leftNodeEntry.Tag = m_Incoming.NodeImage;
                Item.SubItems.Add(leftNodeEntry);

                // The route cell shows the incoming leg's route, and its Tag carries the
                // multi-route tooltip text, or null when all legs share one route.
                ListViewItem.ListViewSubItem routeEntry = new ListViewItem.ListViewSubItem();
                routeEntry.Text = m_Incoming.Route;
                routeEntry.Tag = m_RouteToolTipText;
                Item.SubItems.Add(routeEntry);

                // The route supervision column uses the UsesResgistrationYes text for a set flag
                // and is empty otherwise.
                Item.SubItems.Add(m_Incoming.UsesRouteSupervision ? Properties.Resources.UsesResgistrationYes : "");

                ListViewItem.ListViewSubItem rightNodeEntry = new ListViewItem.ListViewSubItem();
                rightNodeEntry.Text = (m_Outgoing != null) ? m_Outgoing.Node : "";
                rightNodeEntry.Tag = (m_Outgoing != null) ? m_Outgoing.NodeImage : null;
                Item.SubItems.Add(rightNodeEntry);

                Item.SubItems.Add((m_Outgoing != null) ? m_Outgoing.RegistartionClient : "");
                Item.SubItems.Add((m_Outgoing != null) ? m_Outgoing.TransportIri : "");
                Item.SubItems.Add(stirAttestPresentation);

                // The number columns are, in order: incoming remote, incoming local, outgoing
                // local, outgoing remote. For an SSCA session that is not incoming, the incoming
                // leg's local and remote numbers move into the outgoing pair, the incoming pair
                // stays empty, and no tooltip tags are attached.
                if (!m_IsSSCA || m_IsSSCAIncoming)
                {
                    ListViewItem.ListViewSubItem telRemoteNumberEntry = new ListViewItem.ListViewSubItem();
                    telRemoteNumberEntry.Text = m_Incoming.TelRemoteNumber;
                    telRemoteNumberEntry.Tag = m_Incoming.TelRemoteToolTipTag;
                    Item.SubItems.Add(telRemoteNumberEntry);

                    ListViewItem.ListViewSubItem telLocalNumberEntry = new ListViewItem.ListViewSubItem();
                    telLocalNumberEntry.Text = m_Incoming.TelLocalNumber;
                    telLocalNumberEntry.Tag = m_Incoming.TelLocalToolTipTag;
                    Item.SubItems.Add(telLocalNumberEntry);

                    if (m_Outgoing != null)
                    {
                        telLocalNumberEntry = new ListViewItem.ListViewSubItem();
                        telLocalNumberEntry.Text = m_Outgoing.TelLocalNumber;
                        telLocalNumberEntry.Tag = m_Outgoing.TelLocalToolTipTag;
                        Item.SubItems.Add(telLocalNumberEntry);

                        telRemoteNumberEntry = new ListViewItem.ListViewSubItem();
                        telRemoteNumberEntry.Text = m_Outgoing.TelRemoteNumber;
                        telRemoteNumberEntry.Tag = m_Outgoing.TelRemoteToolTipTag;
                        Item.SubItems.Add(telRemoteNumberEntry);
                    }
                    else
                    {
                        Item.SubItems.Add("");
                        Item.SubItems.Add("");
                    }
                }
                else
                {
                    Item.SubItems.Add("");
                    Item.SubItems.Add("");
                    Item.SubItems.Add(m_Incoming.TelLocalNumber);
                    Item.SubItems.Add(m_Incoming.TelRemoteNumber);
                }

                Item.SubItems.Add(priority);

                ListViewItem.ListViewSubItem recordEntry = new ListViewItem.ListViewSubItem();
                recordEntry.Text = recordingPresentation;
                recordEntry.Tag = flagImage;
                Item.SubItems.Add(recordEntry);

                // The parallel-call count column stays empty when no non-recording parallel legs
                // exist.
                Item.SubItems.Add(parallelRecords > 0 ? parallelRecords.ToString() : "");

                Item.SubItems.Add(regControl ? Properties.Resources.UsesResgistrationYes : Properties.Resources.UsesRegistrationNo);

                Item.SubItems.Add(inDialogClosedRemoteBy);

                Item.SubItems.Add(m_Incoming.SipMovedTemporaryIri);

                Item.SubItems.Add(mediaSend);
                Item.SubItems.Add(mediaReceive);
                Item.SubItems.Add(modeMediaForwarder);
                Item.SubItems.Add(lossIncoming);
                Item.SubItems.Add(lossOutgoing);
                // CPU and memory cells read "average/peak"; for example, 12 and 40 give "12/40".
                // SessionInfoPartial is appended when the record does not contain the session
                // start, and both values at 0 leave the cell empty. The in-use count is shown only
                // when the start is contained.
                Item.SubItems.Add((m_CpuAverage != 0) || (m_CpuPeak != 0) ? m_CpuAverage.ToString() + "/" + m_CpuPeak.ToString() + (!m_ContainsStart ? Properties.Resources.SessionInfoPartial : "") : "");
                Item.SubItems.Add((m_MemoryAverage != 0) || (m_MemoryPeak != 0) ? m_MemoryAverage.ToString() + "/" + m_MemoryPeak.ToString() + (!m_ContainsStart ? Properties.Resources.SessionInfoPartial : "") : "");
                Item.SubItems.Add(m_ContainsStart ? m_InUseSessions.ToString() : Properties.Resources.SessionInfoNotAvailable);

                // These three values are what GetListViewItem checks before reusing the row.
                CachedListViewItem = Item;
                CachedStreamFlag = flag;
                CachedTimezoneMilliSeconds = TimezoneMilliseconds;
            }

            /// <summary>
            /// Returns false once the flag of BaseStream differs from the flag cached with the row,
            /// which makes GetListViewItem rebuild the row. A stream that appears later with flag
            /// None still matches a cached None.
            /// </summary>
            public Boolean MatchStreamFlag()
            {
                return CachedStreamFlag == GetStreamFlag(BaseStream);
            }

            /// <summary>
            /// The node label is "result: incoming remote number". When the session stream has a
            /// flag, CreateImageIndex combines the session icon and the flag icon into one index,
            /// which OnUpdateTreeItemImage later splits again with GetFirstImageIndex. The single
            /// placeholder child tagged m_EmptyTreeViewTag makes the node expandable before its
            /// children exist.
            /// </summary>
            public TreeNode OnCreateTreeItem()
            {
                Int32 imageIndex = ImageIndex;

                if (m_BaseStream != null)
                {
                    if (m_BaseStream.Flag != Streams.StreamFlag.None)
                    {
                        imageIndex = CustomControls.TreeViewMultiSelect.CreateImageIndex(imageIndex, MainForm.GetStreamImageIndex(m_BaseStream.Flag));
                    }
                }

                TreeNode node = new TreeNode(ResultText + ": " + IncomingRemoteNumber, imageIndex, imageIndex);
                node.Tag = new NodeTag(this);
                TreeNode emptyNode = new TreeNode("");
                emptyNode.Tag = m_EmptyTreeViewTag;
                node.Nodes.Add(emptyNode);
                return node;
            }

            /// <summary>
            /// The icon is set here without a flag overlay. An expanded node is collapsed and reset
            /// to the placeholder, so the next expand rebuilds its children from the current leg
            /// data.
            /// </summary>
            public void OnUpdateTreeItem(TreeNode Node)
            {
                Node.Text = ResultText + ": " + IncomingRemoteNumber;
                Node.ImageIndex = ImageIndex;
                Node.SelectedImageIndex = ImageIndex;

                if (Node.IsExpanded)
                {
                    Node.Collapse();
                    Node.Nodes.Clear();
                    TreeNode emptyNode = new TreeNode("");
                    emptyNode.Tag = m_EmptyTreeViewTag;
                    Node.Nodes.Add(emptyNode);
                }
            }

            /// <summary>
            /// Recomputes only the flag overlay. GetFirstImageIndex recovers the base icon from the
            /// combined index, and the current flag is layered on again, or left off when it is
            /// None.
            /// </summary>
            public void OnUpdateTreeItemImage(TreeNode Node)
            {
                Int32 imageIndex = CustomControls.TreeViewMultiSelect.GetFirstImageIndex(Node.ImageIndex);

                if (m_BaseStream != null)
                {
                    if (m_BaseStream.Flag != Streams.StreamFlag.None)
                    {
                        imageIndex = CustomControls.TreeViewMultiSelect.CreateImageIndex(imageIndex, MainForm.GetStreamImageIndex(m_BaseStream.Flag));
                    }
                }

                Node.ImageIndex = Node.SelectedImageIndex = imageIndex;
            }

            /// <summary>
            /// Children are built only while the placeholder is the sole child, so expanding an
            /// already built node does nothing. The placeholder itself becomes the incoming leg's
            /// node, and outgoing and parallel nodes are appended after it.
            /// </summary>
            public void OnExpandTreeItem(TreeNode Node)
            {
                if ((Node.Nodes.Count == 1) && Node.Nodes[0].Tag.Equals(m_EmptyTreeViewTag))
                {
                    // successNested (Success, SuccessTermByAdmin, Active, Cancelled, Redirect)
                    // picks the icons of parallel legs. sessionSuccess (Success, Active,
                    // SuccessTermByAdmin) decides whether send and receive nodes appear even for a
                    // direction without packets.
                    Boolean successNested = (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Success) ||
                                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.SuccessTermByAdmin) ||
                                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Active) ||
                                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Cancelled) ||
                                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Redirect);
                    Boolean sessionSuccess = (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Success) ||
                                             (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Active) ||
                                             (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.SuccessTermByAdmin);

                    // A successful incoming leg gets the master text and any other result the
                    // incoming text. SSCA sessions use NodeSSCAText instead, worded as incoming or
                    // outgoing according to m_IsSSCAIncoming.
                    if (m_IsSSCA == false)
                    {
                        Node.Nodes[0].Text = m_Incoming.Success
                                                ? String.Format(Properties.Resources.TreeViewMasterText, m_Incoming.Node)
                                                : String.Format(Properties.Resources.TreeViewIncomingText, m_Incoming.Node);
                    }
                    else
                    {
                        if (m_IsSSCAIncoming)
                        {
                            Node.Nodes[0].Text = String.Format(Properties.Resources.TreeViewIncomingText, Properties.Resources.NodeSSCAText);
                        }
                        else
                        {
                            Node.Nodes[0].Text = String.Format(Properties.Resources.TreeViewOutgoingText, Properties.Resources.NodeSSCAText);
                        }
                    }
                    // The leg icon gets a flag overlay only when the leg's own stream exists and
                    // its flag is not None.
                    Node.Nodes[0].ImageIndex = Node.Nodes[0].SelectedImageIndex = ((m_Incoming.BaseStream != null) && (m_Incoming.BaseStream.Flag != Streams.StreamFlag.None))
                                                                                ? CustomControls.TreeViewMultiSelect.CreateImageIndex(m_Incoming.ImageIndex, MainForm.GetStreamImageIndex(m_Incoming.BaseStream.Flag))
                                                                                : m_Incoming.ImageIndex;
                    // Replaces the placeholder's tag, so a later expand no longer sees the
                    // placeholder and does not rebuild.
                    Node.Nodes[0].Tag = new NodeTag(this, m_Incoming);

                    // A leg with sub-streams gets one "SIP Session" child per sub-stream, each
                    // with its own send and receive nodes. Otherwise the direction nodes hang
                    // directly under the leg. The packet-loss flag comes from the leg's loss
                    // occurrence counters.
                    if (m_Incoming.HasSubMembers)
                    {
                        AddSipSessionNodes(Node.Nodes[0], m_Incoming, true, sessionSuccess,
                                           (m_Incoming.RtpRxPacketLossOccurrences != 0) || (m_Incoming.RtpTxPacketLossOccurrences != 0));
                    }
                    else
                    {
                        AddRtpNodes(Node.Nodes[0], m_Incoming, true, sessionSuccess,
                                    (m_Incoming.RtpRxPacketLossOccurrences != 0) || (m_Incoming.RtpTxPacketLossOccurrences != 0));
                    }

                    // The order of the children depends on m_ContainsParallelCalls: the outgoing
                    // node comes before the parallel nodes when it is set, and after them
                    // otherwise.
                    if (m_ContainsParallelCalls)
                    {
                        ExpandTreeItemOutgoing(Node, sessionSuccess);
                        ExpandTreeItemParallel(Node, successNested);
                    }
                    else
                    {
                        ExpandTreeItemParallel(Node, successNested);
                        ExpandTreeItemOutgoing(Node, sessionSuccess);
                    }
                }
            }

            /// <summary>
            /// Appends the outgoing leg's node when one exists. With TeamMode None, a successful
            /// leg gets the slave text and an unsuccessful one the outgoing text. Cloud and Sba
            /// each use their own resource text. bShowRtpNodes is passed on as bShowAlways.
            /// </summary>
            private void ExpandTreeItemOutgoing(TreeNode Node, Boolean bShowRtpNodes)
            {
                if (m_Outgoing != null)
                {
                    TreeNode nextNode = new TreeNode();

                    if (m_Outgoing.TeamMode == NativeCode.Wrapper.TraceTeamsMode.None)
                    {
                        nextNode.Text = m_Outgoing.Success
                                            ? String.Format(Properties.Resources.TreeViewSlaveText, m_Outgoing.Node)
                                            : String.Format(Properties.Resources.TreeViewOutgoingText, m_Outgoing.Node);
                    }
                    else if (m_Outgoing.TeamMode == NativeCode.Wrapper.TraceTeamsMode.Cloud)
                    {
                        nextNode.Text = String.Format(Properties.Resources.TreeViewSlaveTeamsCloudText, m_Outgoing.Node);
                    }
                    else if (m_Outgoing.TeamMode == NativeCode.Wrapper.TraceTeamsMode.Sba)
                    {
                        nextNode.Text = String.Format(Properties.Resources.TreeViewSlaveTeamsSbaText, m_Outgoing.Node);
                    }

                    nextNode.ImageIndex = nextNode.SelectedImageIndex = m_Outgoing.ImageIndex;
                    nextNode.ImageIndex = nextNode.SelectedImageIndex = ((m_Outgoing.BaseStream != null) && (m_Outgoing.BaseStream.Flag != Streams.StreamFlag.None))
                                                                        ? CustomControls.TreeViewMultiSelect.CreateImageIndex(m_Outgoing.ImageIndex, MainForm.GetStreamImageIndex(m_Outgoing.BaseStream.Flag))
                                                                        : m_Outgoing.ImageIndex;
                    nextNode.Tag = new NodeTag(this, m_Outgoing);
                    Node.Nodes.Add(nextNode);

                    if (m_Outgoing.HasSubMembers)
                    {
                        AddSipSessionNodes(nextNode, m_Outgoing, false, bShowRtpNodes,
                                           (m_Outgoing.RtpRxPacketLossOccurrences != 0) || (m_Outgoing.RtpTxPacketLossOccurrences != 0));
                    }
                    else
                    {
                        AddRtpNodes(nextNode, m_Outgoing, false, bShowRtpNodes,
                                    (m_Outgoing.RtpRxPacketLossOccurrences != 0) || (m_Outgoing.RtpTxPacketLossOccurrences != 0));
                    }
                }
            }

            /// <summary>
            /// Appends one node per parallel leg, in three kinds: proxy legs with their own icon,
            /// non-recording legs (RecordingOperationMode None) with an icon chosen by bSuccess,
            /// and recording legs labeled master, slave or mixed. Only non-recording legs get send
            /// and receive children, and only for directions that carry packets.
            /// </summary>
            private void ExpandTreeItemParallel(TreeNode Node, Boolean bSuccess)
            {
                if (m_Parallel != null)
                {
                    foreach (Member member in m_Parallel)
                    {
                        if (member.IsProxy)
                        {
                            TreeNode nextNode = new TreeNode();

                            nextNode.Text = member.Success
                                                ? String.Format(Properties.Resources.TreeViewSlaveText, member.Node)
                                                : String.Format(Properties.Resources.TreeViewOutgoingText, member.Node);
                            nextNode.ImageIndex = nextNode.SelectedImageIndex = member.ImageIndex;
                            nextNode.Tag = new NodeTag(this, member);
                            Node.Nodes.Add(nextNode);
                        }
                        else
                            if (member.RecordingOperationMode == NativeCode.Wrapper.TraceRecOpMode.None)
                        {
                            TreeNode nextNode = new TreeNode();
                            Int32 imageIndex;

                            if (member.TeamMode == NativeCode.Wrapper.TraceTeamsMode.None)
                            {
                                // The label of a non-recording leg is its result text with the
                                // close-status suffix, not its node name.
                                nextNode.Text = String.Format(Properties.Resources.TreeViewOutgoingText,
                                                              Member.GetResult(member.Result) +
                                                              Member.GetCloseStatus(member.CloseStatus));
                                // The icon starts as the error icon. When the session succeeded,
                                // NotSelected becomes information and any other result becomes a
                                // warning. Example: in a successful session, a parallel leg that
                                // ended Busy shows the warning icon.
                                imageIndex = member.Secure ? MainForm.SessionImageListErrorSecure
                                                           : MainForm.SessionImageListErrors;

                                if (bSuccess)
                                {
                                    if (member.Result == NativeCode.Wrapper.TelEndStatus.NotSelected)
                                    {
                                        imageIndex = (member.Secure ? MainForm.SessionImageListInformationSecure
                                                                    : MainForm.SessionImageListInformation);
                                    }
                                    else
                                    {
                                        imageIndex = MainForm.SessionImageListWarning;
                                    }
                                }
                            }
                            else
                            {
                                if (member.TeamMode == NativeCode.Wrapper.TraceTeamsMode.Cloud)
                                {
                                    nextNode.Text = String.Format(Properties.Resources.TreeViewSlaveTeamsCloudText, member.Node);
                                }
                                else if (member.TeamMode == NativeCode.Wrapper.TraceTeamsMode.Sba)
                                {
                                    nextNode.Text = String.Format(Properties.Resources.TreeViewSlaveTeamsSbaText, member.Node);
                                }

                                // With TeamMode Cloud or Sba, the leg shows the information icon
                                // when the session succeeded, and its own result icon otherwise.
                                imageIndex = bSuccess ? MainForm.SessionImageListInformation
                                                      : member.ImageIndex;
                            }

                            if ((member.BaseStream != null) && (member.BaseStream.Flag != Streams.StreamFlag.None))
                            {
                                imageIndex = CustomControls.TreeViewMultiSelect.CreateImageIndex(imageIndex, MainForm.GetStreamImageIndex(member.BaseStream.Flag));
                            }
                            nextNode.ImageIndex = nextNode.SelectedImageIndex = imageIndex;
                            nextNode.Tag = new NodeTag(this, member);
                            Node.Nodes.Add(nextNode);
                            // bShowAlways and bPacketLoss are false here, so a direction without
                            // packets gets no node and receive arrows never use the loss image.
                            AddRtpNodes(nextNode, member, false, false, false);
                        }
                        else
                        {
                            TreeNode nextNode = new TreeNode();

                            // Recording legs use the master text for Master, the slave text for
                            // Slave, and the mixed text for any other non-None mode.
                            if (member.RecordingOperationMode == NativeCode.Wrapper.TraceRecOpMode.Master)
                            {
                                nextNode.Text = String.Format(Properties.Resources.TreeViewRecordingMasterText, member.Node);
                            }
                            else if (member.RecordingOperationMode == NativeCode.Wrapper.TraceRecOpMode.Slave)
                            {
                                nextNode.Text = String.Format(Properties.Resources.TreeViewRecordingSlaveText, member.Node);
                            }
                            else
                            {
                                nextNode.Text = String.Format(Properties.Resources.TreeViewRecordingMixedText, member.Node);
                            }
                            nextNode.ImageIndex = nextNode.SelectedImageIndex = member.ImageIndex;
                            nextNode.Tag = new NodeTag(this, member);
                            Node.Nodes.Add(nextNode);
                        }
                    }
                }
            }

            /// <summary>
            /// SubMembers hands back a copy of the list, so the loop runs over a snapshot. Each
            /// sub-stream node uses the parent leg's icon with the sub-stream's own flag overlay,
            /// and a NodeTag naming the sub-member, so selecting it shows only that sub-stream's
            /// data.
            /// </summary>
            private void AddSipSessionNodes(TreeNode MemberNode, Member MemberInstance, Boolean bIncoming, Boolean bShowAlways, Boolean bPacketLoss)
            {
                foreach (ISessionMember session in MemberInstance.SubMembers)
                {
                    var newNode = new TreeNode();
                    newNode.Text = "SIP Session";
                    newNode.ImageIndex = newNode.SelectedImageIndex = ((session.BaseStream != null) && (session.BaseStream.Flag != Streams.StreamFlag.None))
                                                                      ? CustomControls.TreeViewMultiSelect.CreateImageIndex(MemberInstance.ImageIndex, MainForm.GetStreamImageIndex(session.BaseStream.Flag))
                                                                      : MemberInstance.ImageIndex;
                    newNode.Tag = new NodeTag(this, session);
                    MemberNode.Nodes.Add(newNode);

                    AddRtpNodes(newNode, session, bIncoming, bShowAlways, bPacketLoss);
                }
            }

            /// <summary>
            /// Adds send and receive nodes under MemberNode. Nothing is added when HasRtpPackets
            /// returns false, even with bShowAlways. Otherwise a direction appears when it has
            /// packets or bShowAlways is set, and a direction without packets gets the error arrow.
            /// Send arrows point right-to-left on the incoming side and left-to-right elsewhere,
            /// and receive arrows point the opposite way.
            /// </summary>
            private void AddRtpNodes(TreeNode MemberNode, ISessionMember MemberInstance, Boolean bIncoming, Boolean bShowAlways, Boolean bPacketLoss)
            {
                Boolean bRxRtp;
                Boolean bTxRtp;

                if (MemberInstance.HasRtpPackets(out bTxRtp, out bRxRtp))
                {
                    if (bTxRtp || bShowAlways)
                    {
                        var newNode = new TreeNode();
                        newNode.Text = Properties.Resources.TreeViewSendText;
                        if (bTxRtp)
                        {
                            newNode.ImageIndex = newNode.SelectedImageIndex = bIncoming ? MainForm.SessionImageListArrorRightToLeft : MainForm.SessionImageListArrowLeftToRight;
                        }
                        else
                        {
                            newNode.ImageIndex = newNode.SelectedImageIndex = bIncoming ? MainForm.SessionImageListArrowRightToLeftError : MainForm.SessionImageListArrowLeftToRightError;
                        }
                        // The direction flags in the tag let the selection handler ask the member
                        // for one direction only.
                        newNode.Tag = new NodeTag(this, MemberInstance, true, false);
                        MemberNode.Nodes.Add(newNode);
                    }

                    if (bRxRtp || bShowAlways)
                    {
                        var newNode = new TreeNode();
                        newNode.Text = Properties.Resources.TreeViewReceiveText;
                        // Receive also uses the error arrow when bPacketLoss is set. For example,
                        // an incoming leg that received packets but has loss occurrences shows
                        // LeftToRightError.
                        if (bRxRtp && !bPacketLoss)
                        {
                            newNode.ImageIndex = newNode.SelectedImageIndex = bIncoming ? MainForm.SessionImageListArrowLeftToRight : MainForm.SessionImageListArrorRightToLeft;
                        }
                        else
                        {
                            newNode.ImageIndex = newNode.SelectedImageIndex = bIncoming ? MainForm.SessionImageListArrowLeftToRightError : MainForm.SessionImageListArrowRightToLeftError;
                        }
                        newNode.Tag = new NodeTag(this, MemberInstance, false, true);
                        MemberNode.Nodes.Add(newNode);
                    }
                }
            }

            /// <summary>
            /// Returns None for a null stream, so sessions without any stream compare equal to a
            /// cached None.
            /// </summary>
            private Streams.StreamFlag GetStreamFlag(Streams.IStream Stream)
            {
                Streams.StreamFlag Flag = Streams.StreamFlag.None;

                if (Stream != null)
                {
                    Flag = Stream.Flag;
                }

                return Flag;
            }

            /// <summary>
            /// Converts the flag's icon resource into a new bitmap on each call. None and any value
            /// not listed give null, which leaves the flag cell without an image.
            /// </summary>
            private static Image GetStreamFlagImage(Streams.StreamFlag Flag)
            {
                Image FlagImage = null;

                switch (Flag)
                {
                    case Streams.StreamFlag.None: FlagImage = null; break;
                    case Streams.StreamFlag.Green: FlagImage = Properties.Resources.FlagGreen.ToBitmap(); break;
                    case Streams.StreamFlag.Yellow: FlagImage = Properties.Resources.FlagYellow.ToBitmap(); break;
                    case Streams.StreamFlag.Red: FlagImage = Properties.Resources.FlagRed.ToBitmap(); break;
                    case Streams.StreamFlag.Orange: FlagImage = Properties.Resources.FlagOrange.ToBitmap(); break;
                    case Streams.StreamFlag.Pink: FlagImage = Properties.Resources.FlagPink.ToBitmap(); break;
                    case Streams.StreamFlag.Purple: FlagImage = Properties.Resources.FlagPurple.ToBitmap(); break;
                    case Streams.StreamFlag.Blue: FlagImage = Properties.Resources.FlagBlue.ToBitmap(); break;
                    case Streams.StreamFlag.Black: FlagImage = Properties.Resources.FlagBlack.ToBitmap(); break;
                }

                return FlagImage;
            }

            /// <summary>
            /// Written only at the end of FillListViewItem and reset to null by the constructor and
            /// Update. GetListViewItem compares them to decide whether to rebuild the row.
            /// </summary>
            public ListViewItem CachedListViewItem { get; private set; }
            public Int64 CachedTimezoneMilliSeconds { get; private set; }
            public Streams.StreamFlag CachedStreamFlag { get; private set; }

            /// <summary>
            /// Replacement links between sessions: ReplacedBySessionId names the session that
            /// replaced this one, and a replacing session sets ReplacesSession. GetReplacedSession
            /// tells replaced sessions apart with ReplacedFirstSession.
            /// </summary>
            public Boolean ReplacesSession { get { return m_ReplacesSession; } }
            public UInt32 ReplacedBySessionId { get { return m_ReplacedBySessionId; } }
            public Boolean ReplacedFirstSession { get { return m_ReplacedFirstSession; } }

            public UInt32 SessionId { get { return m_SessionId; } }
            /// <summary>
            /// Start and end come from the incoming leg only, unlike the row's end time, which
            /// takes the later of both legs. Add sorts sessions by this StartTime.
            /// </summary>
            public UInt64 StartTime { get { return m_Incoming.StartTime; } }
            public UInt64 EndTime { get { return m_Incoming.EndTime; } }
            public Boolean IsProxy { get { return m_Incoming.IsProxy; } }

            /// <summary>
            /// A session counts as secure when either the incoming or the outgoing leg is secure.
            /// For non-proxy sessions: success-like results give warning when either leg is Hanging
            /// and success otherwise; Connecting, Ringing, NotSelected and DialTermByAdmin give
            /// information; Transferred and Replaced have their own icons; everything else gives
            /// error. Proxy sessions only distinguish success (AuthRequired included) from error.
            /// </summary>
            public Int32 ImageIndex
            {
                get
                {
                    Boolean bSecure = m_Incoming.Secure;
                    Boolean bProxy = m_Incoming.IsProxy;

                    if (!bSecure && (m_Outgoing != null))
                    {
                        if (m_Outgoing.Secure)
                        {
                            bSecure = true;
                        }
                    }

                    if (!bProxy)
                    {
                        if ((m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Success) ||
                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Active) ||
                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.SuccessTermByAdmin) ||
                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Cancelled) ||
                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Redirect))
                        {
                            if ((m_Incoming.CloseStatus == NativeCode.Wrapper.TelCloseStatus.Hanging) ||
                                ((m_Outgoing != null) && (m_Outgoing.CloseStatus == NativeCode.Wrapper.TelCloseStatus.Hanging)))
                            {
                                return MainForm.SessionImageListWarning;
                            }
                            else
                            {
                                if (!bSecure)
                                {
                                    return MainForm.SessionImageListSuccess;
                                }
                                else
                                {
                                    return MainForm.SessionImageListSuccessSecure;
                                }
                            }
                        }
                        else if ((m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Connecting) ||
                                 (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Ringing) ||
                                 (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.NotSelected) ||
                                 (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.DialTermByAdmin))
                        {
                            if (!bSecure)
                            {
                                return MainForm.SessionImageListInformation;
                            }
                            else
                            {
                                return MainForm.SessionImageListInformationSecure;
                            }
                        }
                        else if (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Transferred)
                        {
                            if (!bSecure)
                            {
                                return MainForm.SessionImageListCallTransferred;
                            }
                            else
                            {
                                return MainForm.SessionImageListCallTransferredSecure;
                            }
                        }
                        else if (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Replaced)
                        {
                            if (!bSecure)
                            {
                                return MainForm.SessionImageListCallsReplaced;
                            }
                            else
                            {
                                return MainForm.SessionImageListCallsReplacedSecure;
                            }
                        }
                        else
                        {
                            if (!bSecure)
                            {
                                return MainForm.SessionImageListErrors;
                            }
                            else
                            {
                                return MainForm.SessionImageListErrorSecure;
                            }
                        }
                    }
                    else
                    {
                        if ((m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Success) ||
                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Active) ||
                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.SuccessTermByAdmin) ||
                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Cancelled) ||
                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Redirect) ||
                            (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.AuthRequired))
                        {
                            if (!bSecure)
                            {
                                return MainForm.SessionImageListSuccessProxy;
                            }
                            else
                            {
                                return MainForm.SessionImageListSuccessProxySecure;
                            }
                        }
                        else
                        {
                            if (!bSecure)
                            {
                                return MainForm.SessionImageListErrorsProxy;
                            }
                            else
                            {
                                return MainForm.SessionImageListErrorProxySecure;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Used by the result filter. It counts the in-progress states and Transferred and
            /// Replaced as success, a wider set than the icon logic uses; for example, a Ringing
            /// session passes the Success filter while its icon is the information icon.
            /// </summary>
            public Boolean IsSuccess
            {
                get
                {
                    return (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Success) ||
                           (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Active) ||
                           (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Connecting) ||
                           (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Ringing) ||
                           (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Transferred) ||
                           (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Replaced) ||
                           (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.SuccessTermByAdmin) ||
                           (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Cancelled) ||
                           (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.Redirect);
                }
            }

            /// <summary>
            /// Used with IsProxy by the type filter and by ProxyAuthenticationRequiredTotal.
            /// </summary>
            public Boolean IsAuthenticationRequired
            {
                get
                {
                    return (m_Incoming.Result == NativeCode.Wrapper.TelEndStatus.AuthRequired);
                }
            }

            /// <summary>
            /// The incoming leg's result text with a close-status suffix. The outgoing status is
            /// used instead when the incoming one is Ok and the outgoing is not, or when incoming
            /// Pending meets outgoing Hanging; for example, Pending and Hanging append
            /// CloseStatusAppendHanging.
            /// </summary>
            public String ResultText
            {
                get
                {
                    NativeCode.Wrapper.TelCloseStatus closeStatus = m_Incoming.CloseStatus;

                    if (m_Outgoing != null)
                    {
                        if ((closeStatus == NativeCode.Wrapper.TelCloseStatus.Ok && m_Outgoing.CloseStatus != NativeCode.Wrapper.TelCloseStatus.Ok) ||
                            (closeStatus == NativeCode.Wrapper.TelCloseStatus.Pending && m_Outgoing.CloseStatus == NativeCode.Wrapper.TelCloseStatus.Hanging))
                        {
                            closeStatus = m_Outgoing.CloseStatus;
                        }
                    }

                    if (!m_Incoming.IsProxy)
                    {
                        return Member.GetResult(m_Incoming.Result) +
                               Member.GetCloseStatus(closeStatus);
                    }
                    else
                    {
                        return Member.GetResult(m_Incoming.Result) +
                               Member.GetCloseStatus(closeStatus);
                    }
                }
            }

            public String IncomingRemoteNumber { get { return m_Incoming.TelRemoteNumber; } }
            public String IncomingNode { get { return m_Incoming.Node; } }
            public String OutgoingNode { get { return (m_Outgoing != null) ? m_Outgoing.Node : ""; } }
            /// <summary>
            /// Comma-joined node names of the outgoing and parallel legs. A parallel node is
            /// appended only if a Contains test on the text joined so far does not find it.
            /// </summary>
            public String OutgoingNodes
            {
                get
                {
                    String result = (m_Outgoing != null) ? m_Outgoing.Node : "";
                    if (m_Parallel != null)
                    {
                        foreach (var member in m_Parallel)
                        {
                            if (!result.Contains(member.Node))
                            {
                                result += "," + member.Node;
                            }
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// A fresh SipSession filled from the session stream. It stays empty when the session
            /// holds no stream of its own, with no fallback to the incoming leg's stream.
            /// </summary>
            public ISipSession RecSipRecordingSession
            {
                get
                {
                    SipSession session = new SipSession();
                    if (m_BaseStream != null)
                    {
                        m_BaseStream.GetRecSipRecMessages(session);
                    }
                    return session;
                }
            }

            public ISipSession RouteSupervisionQuery
            {
                get
                {
                    return m_Incoming.GetRouteSupervisionQuery(true, true);
                }
            }

            public ISipSession RouteSupervisionSession
            {
                get
                {
                    return m_Incoming.GetRouteSupervisionSession(true, true);
                }
            }

            /// <summary>
            /// Collects the SIP messages of every leg into one SipSession, in the order incoming,
            /// outgoing, then parallel legs. Each leg contributes only its own time window.
            /// </summary>
            public ISipSession SIPMessages
            {
                get
                {
                    SipSession session = new SipSession();
                    m_Incoming.GetSipMessages(session, true, true);
                    if (m_Outgoing != null)
                    {
                        m_Outgoing.GetSipMessages(session, true, true);
                    }
                    if (m_Parallel != null)
                    {
                        foreach (Member member in m_Parallel)
                        {
                            member.GetSipMessages(session, true, true);
                        }
                    }

                    return session;
                }
            }

            /// <summary>
            /// Merges the incoming and outgoing legs' packets through Union, with false as the
            /// second argument. Parallel legs are not included.
            /// </summary>
            public IRtpSession RtpPackets
            {
                get
                {
                    RtpSession session = new RtpSession();
                    session = (RtpSession)session.Union(m_Incoming.GetRtpPackets(true, true), false);
                    if (m_Outgoing != null)
                    {
                        session = (RtpSession)session.Union(m_Outgoing.GetRtpPackets(true, true), false);
                    }

                    return session;
                }
            }

            public Boolean ContainsRtpPackets
            {
                get
                {
                    Boolean bSend;
                    Boolean bReceive;

                    if (m_Incoming.HasRtpPackets(out bSend, out bReceive))
                    {
                        return true;
                    }
                    if (m_Outgoing != null)
                    {
                        if (m_Outgoing.HasRtpPackets(out bSend, out bReceive))
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }

            /// <summary>
            /// True only when the incoming leg's forwarder mode is Passthrough. The outgoing leg is
            /// not consulted.
            /// </summary>
            public Boolean UsesMediaBypass
            {
                get
                {
                    return (m_Incoming.MediaForwarderMode == NativeCode.Wrapper.MediaForwarder.Passthrough);
                }
            }

            /// <summary>
            /// Falls back to the incoming leg's stream when the session holds none. It returns null
            /// when neither exists or the session has no legs.
            /// </summary>
            public Streams.IStream BaseStream
            {
                get
                {
                    return ((m_BaseStream == null) ? ((m_Incoming != null) ? m_Incoming.BaseStream
                                                                           : null)
                                                   : m_BaseStream);
                }
            }
            public Streams.IStream ProposalStream { get { return m_ProposalStream; } }

            public NativeCode.Wrapper.TraceRecMode RecordingMode { get { return m_RecordingMode; } }
            public Int32 TelRecordings { get { return m_TelRecordings; } }
            public Int32 FileRecordings { get { return m_FileRecordings; } }

            /// <summary>
            /// Finds the leg whose stream is Stream, checking incoming, then outgoing, then
            /// parallel legs, and returns a member NodeTag for it. The search returns null as soon
            /// as there is no outgoing leg. The comparison uses reference equality, because == on
            /// interface types compares references.
            /// </summary>
            public SessionManager.INodeTag GetNode(Streams.IStream Stream)
            {
                if (m_Incoming.BaseStream == Stream)
                {
                    return new SessionManager.NodeTag(this, m_Incoming);
                }

                if (m_Outgoing == null)
                {
                    return null;
                }
                else if (m_Outgoing.BaseStream == Stream)
                {
                    return new SessionManager.NodeTag(this, m_Outgoing);
                }

                if (m_Parallel == null)
                {
                    return null;
                }

                foreach (Member parallel in m_Parallel)
                {
                    if (parallel.BaseStream == Stream)
                    {
                        return new SessionManager.NodeTag(this, parallel);
                    }
                }

                return null;
            }

            /// <summary>
            /// Starts from the incoming leg's list, which Member builds fresh on each call, and
            /// appends the outgoing leg's entries. Parallel legs are not included.
            /// </summary>
            public List<IMediaStream> MediaStreamIdentifier
            {
                get
                {
                    List<IMediaStream> idList = m_Incoming.MediaStreamIdentifier;

                    if (m_Outgoing != null)
                    {
                        idList.AddRange(m_Outgoing.MediaStreamIdentifier);
                    }

                    return idList;
                }
            }
            /// <summary>
            /// True when either direction of the incoming or outgoing leg uses Codec. Parallel legs
            /// are not checked.
            /// </summary>
            public Boolean UsesMediaCodec(NativeCode.Wrapper.MediaCodec Codec)
            {
                if (m_Incoming != null)
                {
                    if ((m_Incoming.MediaReceiveCodec == Codec) ||
                        (m_Incoming.MediaSendCodec == Codec))
                    {
                        return true;
                    }
                }
                if (m_Outgoing != null)
                {
                    if ((m_Outgoing.MediaReceiveCodec == Codec) ||
                        (m_Outgoing.MediaSendCodec == Codec))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// The incoming leg's transport streams plus those of the outgoing and parallel legs
            /// that are not listed yet, tested by List.Contains. With no incoming leg the result is
            /// an empty list.
            /// </summary>
            public List<Streams.IStream> TransportStreams
            {
                get
                {
                    if (m_Incoming != null)
                    {
                        List<Streams.IStream> result = m_Incoming.TransportStreams;

                        if (m_Outgoing != null)
                        {
                            foreach (Streams.IStream stream in m_Outgoing.TransportStreams)
                            {
                                if (!result.Contains(stream))
                                {
                                    result.Add(stream);
                                }
                            }
                        }

                        if (m_Parallel != null)
                        {
                            foreach (Member parallel in m_Parallel)
                            {
                                foreach (Streams.IStream stream in parallel.TransportStreams)
                                {
                                    if (!result.Contains(stream))
                                    {
                                        result.Add(stream);
                                    }
                                }
                            }
                        }

                        return result;
                    }

                    return new List<Streams.IStream>();
                }
            }

            /// <summary>
            /// The session stream's operations come first. Leg operations are added only when
            /// BaseStream is not the incoming leg's stream; when BaseStream fell back to that
            /// stream, it is not listed twice. Parallel legs are not included.
            /// </summary>
            public List<Streams.IOperationTag> TelephonyOperations
            {
                get
                {
                    List<Streams.IOperationTag> list = new List<Streams.IOperationTag>();

                    if (BaseStream != null)
                    {
                        list.AddRange(BaseStream.TelephonyOperations);
                    }
                    if ((m_Incoming != null) && (BaseStream != m_Incoming.BaseStream))
                    {
                        list.AddRange(m_Incoming.TelephonyOperations);

                        if (m_Outgoing != null)
                        {
                            list.AddRange(m_Outgoing.TelephonyOperations);
                        }
                    }

                    return list;
                }
            }

            /// <summary>
            /// Same rule as TelephonyOperations, applied to network operations.
            /// </summary>
            public List<Streams.IOperationTag> NetworkOperations
            {
                get
                {
                    List<Streams.IOperationTag> list = new List<Streams.IOperationTag>();

                    if (BaseStream != null)
                    {
                        list.AddRange(BaseStream.NetworkOperations);
                    }
                    if ((m_Incoming != null) && (BaseStream != m_Incoming.BaseStream))
                    {
                        list.AddRange(m_Incoming.NetworkOperations);

                        if (m_Outgoing != null)
                        {
                            list.AddRange(m_Outgoing.NetworkOperations);
                        }
                    }

                    return list;
                }
            }
            /// <summary>
            /// Same rule as TelephonyOperations, applied to media operations.
            /// </summary>
            public List<Streams.IOperationTag> MediaOperations
            {
                get
                {
                    List<Streams.IOperationTag> list = new List<Streams.IOperationTag>();

                    if (BaseStream != null)
                    {
                        list.AddRange(BaseStream.MediaOperations);
                    }
                    if ((m_Incoming != null) && (BaseStream != m_Incoming.BaseStream))
                    {
                        list.AddRange(m_Incoming.MediaOperations);

                        if (m_Outgoing != null)
                        {
                            list.AddRange(m_Outgoing.MediaOperations);
                        }
                    }

                    return list;
                }
            }

            /// <summary>
            /// Returns false without a lookup when a real session stream is already held. Otherwise
            /// a known session index is looked up, replacing any proposal-based stream, and the
            /// result is whether the lookup found a stream. Without a session index, the proposal
            /// stream is tried while no base stream is held. Example: an index set while its stream
            /// was not loaded leaves m_BaseStream null, and a later call returns true once the
            /// stream exists.
            /// </summary>
            private Boolean UpdateBaseStreamAssignment(Streams StreamManager)
            {
                if ((m_BaseStream != null) && !m_SigSessionStreamAssignedByProposal)
                {
                    return false;
                }

                if (m_SigSessionStreamIndex != 0)
                {
                    m_BaseStream = StreamManager.GetSigSessionStream(m_SigSessionStreamIndex, m_SigSessionStreamTimestamp);

                    if (m_SigProposalStreamIndex != 0)
                    {
                        if (m_ProposalStream == null)
                        {
                            m_ProposalStream = StreamManager.GetSigSessionStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                        }

                        StreamManager.RemoveSigProposalStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                    }

                    m_SigSessionStreamAssignedByProposal = false;
                    return m_BaseStream != null;
                }
                else if (m_SigProposalStreamIndex != 0 && m_BaseStream == null)
                {
                    m_BaseStream = StreamManager.GetSigSessionStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                    if (m_BaseStream != null)
                    {
                        m_ProposalStream = m_BaseStream;
                        m_SigSessionStreamAssignedByProposal = true;
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// One leg decoded from a native TraceSessionMember record, plus the TraceStreamInfo
            /// entries after it when the record lists more than one sub-stream. It resolves its own
            /// signaling stream the same way SessionImpl does and answers SIP and RTP queries for
            /// the window between its start and end stream timestamps.
            /// </summary>
            private class Member : ISessionMember
            {
                public Member(ISession Session, IntPtr DataArray, Int32 MemberId, Streams StreamManager, TagDefinitionSet TagDefs, out Int32 SizeUsed)
                {
                    // PtrToStructure reads the record at DataArray into a managed
                    // TraceSessionMember, and all fields below are taken from that copy.
                    NativeCode.Wrapper.TraceSessionMember Instance = (NativeCode.Wrapper.TraceSessionMember)Marshal.PtrToStructure(DataArray, typeof(NativeCode.Wrapper.TraceSessionMember));

                    m_Session = Session;
                    m_MemberId = MemberId;
                    m_StartTime = Instance.StartTime;
                    m_ConnectTime = Instance.ConnectTime;
                    m_EndTime = Instance.EndTime;
                    m_StartTimezoneSeconds = Instance.StartTimezoneSeconds;
                    m_ConnectTimezoneSeconds = Instance.ConnectTimezoneSeconds;
                    m_EndTimezoneSeconds = Instance.EndTimezoneSeconds;
                    m_Duration = Instance.Duration;
                    // Member 0 gets a window start 10 lower than the mapped start time, and the
                    // other members get the mapped value unchanged. Example: a mapped value of
                    // 5000 gives 4990 for member 0 and 5000 for the others; one below 10 gives 0.
                    m_StartTimeStreamTimestamp = (m_MemberId > 0) ? StreamManager.GetStreamTimeStamp(m_StartTime) : Math.Max(StreamManager.GetStreamTimeStamp(m_StartTime), 10UL) - 10;
                    // The window end is the mapped end time plus 100, or 0 while the leg has no
                    // end time; for example, a mapped 7000 gives 7100.
                    m_EndTimeStreamTimestamp = (UInt64)((m_EndTime != 0) ? StreamManager.GetStreamTimeStamp(m_EndTime) + 100 : 0);
                    m_Result = (NativeCode.Wrapper.TelEndStatus)Instance.Result;
                    m_CloseStatus = (NativeCode.Wrapper.TelCloseStatus)Instance.CloseStatus;

                    // Utf8ToString converts each native text field into a managed string.
                    m_Node = CustomControls.StringHelper.Utf8ToString(Instance.Node);
                    m_RegistartionClient = CustomControls.StringHelper.Utf8ToString(Instance.RegistrationClientName);
                    m_TransportIri = CustomControls.StringHelper.Utf8ToString(Instance.TransportIri);
                    m_Route = CustomControls.StringHelper.Utf8ToString(Instance.Route);
                    m_UsesRouteSupervision = Instance.UsesRouteSupervision;
                    m_TelLocalNumber = CustomControls.StringHelper.Utf8ToString(Instance.TelLocalNumber);
                    m_TelLocalName = CustomControls.StringHelper.Utf8ToString(Instance.TelLocalName);
                    m_TelLocalTagSet = CustomControls.StringHelper.Utf8ToString(Instance.TelLocalTagSet);
                    m_TelRemoteNumber = CustomControls.StringHelper.Utf8ToString(Instance.TelRemoteNumber);
                    m_TelRemoteName = CustomControls.StringHelper.Utf8ToString(Instance.TelRemoteName);
                    m_TelRemoteTagSet = CustomControls.StringHelper.Utf8ToString(Instance.TelRemoteTagSet);
                    m_SipMovedTemporaryIri = CustomControls.StringHelper.Utf8ToString(Instance.SipMovedTempContactIri);
                    m_SipLocalUri = CustomControls.StringHelper.Utf8ToString(Instance.SipLocalUri);
                    m_SipLocalName = CustomControls.StringHelper.Utf8ToString(Instance.SipLocalName);
                    m_SipRemoteUri = CustomControls.StringHelper.Utf8ToString(Instance.SipRemoteUri);
                    m_SipRemoteName = CustomControls.StringHelper.Utf8ToString(Instance.SipRemoteName);
                    m_SipEndReason = Instance.SipEndReason;
                    m_TransportProtocol = Instance.TransportProtocol;
                    m_SignalingProtocol = Instance.SignalingProtocol;
                    m_TerminateByAnynode = Instance.TerminateByAnynode;
                    m_MediaSendCodec = (NativeCode.Wrapper.MediaCodec)Instance.MediaSendCodec;
                    m_MediaReceiveCodec = (NativeCode.Wrapper.MediaCodec)Instance.MediaReceiveCodec;
                    m_UsesRegistration = Instance.UsesRegistration;
                    m_MediaForwarderMode = (NativeCode.Wrapper.MediaForwarder)Instance.MediaForwarderMode;
                    m_RtpRxPacketsLost = Instance.RtpRxPacketsLost;
                    m_RtpRxPacketLossOccurrences = Instance.RtpRxPacketLossOccurrences;
                    m_RtpTxPacketsLost = Instance.RtpTxPacketsLost;
                    m_RtpTxPacketLossOccurrences = Instance.RtpTxPacketLossOccurrences;
                    m_RtpRxJitterAverage = Instance.RtpRxJitterAverage;
                    m_RtpRxJitterPeak = Instance.RtpRxJitterPeak;
                    m_RtpTxJitterAverage = Instance.RtpTxJitterAverage;
                    m_RtpTxJitterPeak = Instance.RtpTxJitterPeak;
                    m_SigProposalStreamIndex = Instance.SigProposalStreamIndex;
                    m_SigProposalStreamTimestamp = Instance.SigProposalStreamTimestamp;
                    m_SigSessionStreamIndex = Instance.SigSessionStreamIndex;
                    m_SigSessionStreamTimestamp = Instance.SigSessionStreamTimestamp;
                    m_SigSessionStreamAssignedByProposal = false;
                    // Same resolution as the session: a session index gives m_SigSessionStream and
                    // keeps the proposal stream separately, and a proposal index alone stands in
                    // as the session stream with the proposal marker set.
                    if (m_SigSessionStreamIndex != 0)
                    {
                        m_SigSessionStream = StreamManager.GetSigSessionStream(m_SigSessionStreamIndex, m_SigSessionStreamTimestamp);

                        if (m_SigProposalStreamIndex != 0)
                        {
                            m_SigProposalStream = StreamManager.GetSigSessionStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                            StreamManager.RemoveSigProposalStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                        }
                    }
                    else
                    if (m_SigProposalStreamIndex != 0)
                    {
                        m_SigSessionStream = StreamManager.GetSigSessionStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                        if (m_SigSessionStream != null)
                        {
                            m_SigProposalStream = m_SigSessionStream;
                            m_SigSessionStreamAssignedByProposal = true;
                        }
                    }

                    // For a transferred leg whose session stream was not found,
                    // GetSigSessionStreamForTransferred is tried with the same index and
                    // timestamp.
                    if (m_Result == NativeCode.Wrapper.TelEndStatus.Transferred)
                    {
                        if ((m_SigSessionStreamIndex != 0) && (m_SigSessionStream == null))
                        {
                            m_SigSessionStream = StreamManager.GetSigSessionStreamForTransferred(m_SigSessionStreamIndex, m_SigSessionStreamTimestamp);
                        }
                    }
                    m_Secure = Instance.Secure;
                    m_RtpSendProfile = Instance.RtpSendProfile;
                    m_RtpReceiveProfile = Instance.RtpReceiveProfile;
                    m_Priority = Instance.Priority;
                    m_RecodingOperationMode = Instance.RecordingOperationMode;
                    m_RecordingResult = Instance.RecordingResult;
                    m_TeamsMode = Instance.TeamsMode;
                    m_StirAttest = Instance.StirAttest;
                    m_IsProxy = Instance.IsProxy;

                    // Bytes used are one TraceSessionMember, plus one TraceStreamInfo per
                    // sub-stream when the count is above 1. Example: a count of 3 adds three info
                    // entries, while a count of 1 adds none and the caller steps straight to the
                    // next member.
                    SizeUsed = Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceSessionMember));
                    if (Instance.SigSubSessionStreamCount > 1)
                    {
                        m_SubMembers = new List<SubMember>();
                        IntPtr subMemberArray = IntPtr.Add(DataArray, Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceSessionMember)));

                        for (Int32 n = 0; n < Instance.SigSubSessionStreamCount; ++n)
                        {
                            var streamInfo = (NativeCode.Wrapper.TraceStreamInfo)Marshal.PtrToStructure(subMemberArray, typeof(NativeCode.Wrapper.TraceStreamInfo));
                            var subMember = new SubMember(streamInfo.StreamIndex, streamInfo.StreamTimestamp, this, m_MemberId, StreamManager);
                            // List.Contains uses IEquatable<SubMember>.Equals, so a sub-stream
                            // that is already listed with the same index and timestamp is skipped.
                            if (!m_SubMembers.Contains(subMember))
                            {
                                m_SubMembers.Add(subMember);
                            }
                            subMemberArray = IntPtr.Add(subMemberArray, Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceStreamInfo)));
                        }
                        SizeUsed += Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceStreamInfo)) * Instance.SigSubSessionStreamCount;
                    }

                    // Tooltip tags are rebuilt from the number, name and space-separated tag list
                    // using the session's tag definitions. They stay null when there is neither a
                    // display name nor a tag.
                    m_TelLocalToolTipTag = CreateToolTipTelAddressTag(m_TelLocalNumber, m_TelLocalName, m_TelLocalTagSet, TagDefs);
                    m_TelRemoteToolTipTag = CreateToolTipTelAddressTag(m_TelRemoteNumber, m_TelRemoteName, m_TelRemoteTagSet, TagDefs);
                }

                /// <summary>
                /// Rereads the record at DataArray into this object, with the same byte count rule
                /// as the constructor. Sub-members are only added, never removed. The session
                /// stream changes only on a new nonzero index, or through the transferred-leg
                /// lookup below.
                /// </summary>
                public void Update(IntPtr DataArray, Int32 MemberId, Streams StreamManager, TagDefinitionSet TagDefs, out Int32 SizeUsed)
                {
                    NativeCode.Wrapper.TraceSessionMember Instance = (NativeCode.Wrapper.TraceSessionMember)Marshal.PtrToStructure(DataArray, typeof(NativeCode.Wrapper.TraceSessionMember));

                    m_MemberId = MemberId;
                    m_StartTime = Instance.StartTime;
                    m_ConnectTime = Instance.ConnectTime;
                    m_EndTime = Instance.EndTime;
                    m_StartTimezoneSeconds = Instance.StartTimezoneSeconds;
                    m_ConnectTimezoneSeconds = Instance.ConnectTimezoneSeconds;
                    m_EndTimezoneSeconds = Instance.EndTimezoneSeconds;
                    m_Duration = Instance.Duration;
                    m_StartTimeStreamTimestamp = (m_MemberId > 0) ? StreamManager.GetStreamTimeStamp(m_StartTime) : Math.Max(StreamManager.GetStreamTimeStamp(m_StartTime), 10UL) - 10;
                    m_EndTimeStreamTimestamp = (UInt64)((m_EndTime != 0) ? StreamManager.GetStreamTimeStamp(m_EndTime) + 100 : 0);
                    m_Result = (NativeCode.Wrapper.TelEndStatus)Instance.Result;
                    m_Node = CustomControls.StringHelper.Utf8ToString(Instance.Node);
                    m_Route = CustomControls.StringHelper.Utf8ToString(Instance.Route);
                    m_UsesRouteSupervision = Instance.UsesRouteSupervision;
                    m_TelLocalNumber = CustomControls.StringHelper.Utf8ToString(Instance.TelLocalNumber);
                    m_TelLocalName = CustomControls.StringHelper.Utf8ToString(Instance.TelLocalName);
                    m_TelLocalTagSet = CustomControls.StringHelper.Utf8ToString(Instance.TelLocalTagSet);
                    m_TelRemoteNumber = CustomControls.StringHelper.Utf8ToString(Instance.TelRemoteNumber);
                    m_TelRemoteName = CustomControls.StringHelper.Utf8ToString(Instance.TelRemoteName);
                    m_TelRemoteTagSet = CustomControls.StringHelper.Utf8ToString(Instance.TelRemoteTagSet);
                    m_SipLocalUri = CustomControls.StringHelper.Utf8ToString(Instance.SipLocalUri);
                    m_SipLocalName = CustomControls.StringHelper.Utf8ToString(Instance.SipLocalName);
                    m_SipRemoteUri = CustomControls.StringHelper.Utf8ToString(Instance.SipRemoteUri);
                    m_SipRemoteName = CustomControls.StringHelper.Utf8ToString(Instance.SipRemoteName);
                    m_SipMovedTemporaryIri = CustomControls.StringHelper.Utf8ToString(Instance.SipMovedTempContactIri);
                    m_SipEndReason = Instance.SipEndReason;
                    m_TransportProtocol = Instance.TransportProtocol;
                    m_SignalingProtocol = Instance.SignalingProtocol;
                    m_TerminateByAnynode = Instance.TerminateByAnynode;
                    m_MediaSendCodec = (NativeCode.Wrapper.MediaCodec)Instance.MediaSendCodec;
                    m_MediaReceiveCodec = (NativeCode.Wrapper.MediaCodec)Instance.MediaReceiveCodec;
                    m_UsesRegistration = Instance.UsesRegistration;
                    m_MediaForwarderMode = (NativeCode.Wrapper.MediaForwarder)Instance.MediaForwarderMode;
                    m_RtpRxPacketsLost = Instance.RtpRxPacketsLost;
                    m_RtpRxPacketLossOccurrences = Instance.RtpRxPacketLossOccurrences;
                    m_RtpTxPacketsLost = Instance.RtpTxPacketsLost;
                    m_RtpTxPacketLossOccurrences = Instance.RtpTxPacketLossOccurrences;
                    m_RtpRxJitterAverage = Instance.RtpRxJitterAverage;
                    m_RtpRxJitterPeak = Instance.RtpRxJitterPeak;
                    m_RtpTxJitterAverage = Instance.RtpTxJitterAverage;
                    m_RtpTxJitterPeak = Instance.RtpTxJitterPeak;
                    m_SigProposalStreamIndex = Instance.SigProposalStreamIndex;
                    // Without a session stream, a nonzero proposal index is passed to
                    // RemoveSigProposalStream with the timestamp read at construction, since that
                    // timestamp is not reread here.
                    if ((m_SigSessionStream == null) && (m_SigProposalStreamIndex != 0))
                    {
                        StreamManager.RemoveSigProposalStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                    }
                    // The stream is looked up again only when a nonzero index differs from the one
                    // already held. An index of 0 in the update keeps the current stream.
                    if ((Instance.SigSessionStreamIndex != 0) && (m_SigSessionStreamIndex != Instance.SigSessionStreamIndex))
                    {
                        m_SigSessionStreamIndex = Instance.SigSessionStreamIndex;
                        m_SigSessionStreamTimestamp = Instance.SigSessionStreamTimestamp;
                        m_SigSessionStream = StreamManager.GetSigSessionStream(m_SigSessionStreamIndex, m_SigSessionStreamTimestamp);
                        m_SigSessionStreamAssignedByProposal = false;
                    }

                    if (m_Result == NativeCode.Wrapper.TelEndStatus.Transferred)
                    {
                        if ((m_SigSessionStreamIndex != 0) && (m_SigSessionStream == null))
                        {
                            m_SigSessionStream = StreamManager.GetSigSessionStreamForTransferred(m_SigSessionStreamIndex, m_SigSessionStreamTimestamp);
                        }
                    }
                    m_Secure = Instance.Secure;
                    m_RtpSendProfile = Instance.RtpSendProfile;
                    m_RtpReceiveProfile = Instance.RtpReceiveProfile;
                    m_Priority = Instance.Priority;
                    m_RecodingOperationMode = Instance.RecordingOperationMode;
                    m_RecordingResult = Instance.RecordingResult;
                    m_TeamsMode = Instance.TeamsMode;
                    m_StirAttest = Instance.StirAttest;

                    SizeUsed = Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceSessionMember));
                    if (Instance.SigSubSessionStreamCount > 1)
                    {
                        // The list is created when a record first lists more than one sub-stream,
                        // so an existing list keeps its entries across updates.
                        if (m_SubMembers == null)
                        {
                            m_SubMembers = new List<SubMember>();
                        }

                        IntPtr subMemberArray = IntPtr.Add(DataArray, Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceSessionMember)));

                        for (Int32 n = 0; n < Instance.SigSubSessionStreamCount; ++n)
                        {
                            var streamInfo = (NativeCode.Wrapper.TraceStreamInfo)Marshal.PtrToStructure(subMemberArray, typeof(NativeCode.Wrapper.TraceStreamInfo));
                            var subMember = new SubMember(streamInfo.StreamIndex, streamInfo.StreamTimestamp, this, m_MemberId, StreamManager);
                            if (!m_SubMembers.Contains(subMember))
                            {
                                m_SubMembers.Add(subMember);
                            }
                            subMemberArray = IntPtr.Add(subMemberArray, Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceStreamInfo)));
                        }
                        SizeUsed += Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceStreamInfo)) * Instance.SigSubSessionStreamCount;
                    }

                    m_TelLocalToolTipTag = CreateToolTipTelAddressTag(m_TelLocalNumber, m_TelLocalName, m_TelLocalTagSet, TagDefs);
                    m_TelRemoteToolTipTag = CreateToolTipTelAddressTag(m_TelRemoteNumber, m_TelRemoteName, m_TelRemoteTagSet, TagDefs);
                }

                /// <summary>
                /// Sub-members are retried first, but their results do not count toward the return
                /// value. The leg's own stream then follows the same decision as
                /// UpdateBaseStreamAssignment, and true means this leg newly got a stream.
                /// </summary>
                public Boolean UpdateStreamAssignment(Streams StreamManager)
                {
                    if (m_SubMembers != null)
                    {
                        foreach (SubMember subMember in m_SubMembers)
                        {
                            subMember.UpdateStreamAssignment(StreamManager);
                        }
                    }

                    if (m_SigSessionStream != null && !m_SigSessionStreamAssignedByProposal)
                    {
                        return false;
                    }

                    if (m_SigSessionStreamIndex != 0)
                    {
                        m_SigSessionStream = StreamManager.GetSigSessionStream(m_SigSessionStreamIndex, m_SigSessionStreamTimestamp);

                        if (m_SigProposalStreamIndex != 0)
                        {
                            if (m_SigProposalStream == null)
                            {
                                m_SigProposalStream = StreamManager.GetSigSessionStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                            }

                            StreamManager.RemoveSigProposalStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                        }

                        m_SigSessionStreamAssignedByProposal = false;
                        return m_SigSessionStream != null;
                    }
                    else
                    if (m_SigProposalStreamIndex != 0 && m_SigSessionStream == null)
                    {
                        m_SigSessionStream = StreamManager.GetSigSessionStream(m_SigProposalStreamIndex, m_SigProposalStreamTimestamp);
                        if (m_SigSessionStream != null)
                        {
                            m_SigProposalStream = m_SigSessionStream;
                            m_SigSessionStreamAssignedByProposal = true;
                            return true;
                        }
                    }

                    return false;
                }

                /// <summary>
                /// Same overlay logic as the session version, driven by this leg's own signaling
                /// stream.
                /// </summary>
                public void OnUpdateTreeItemImage(TreeNode Node)
                {
                    Int32 imageIndex = CustomControls.TreeViewMultiSelect.GetFirstImageIndex(Node.ImageIndex);

                    if (m_SigSessionStream != null)
                    {
                        if (m_SigSessionStream.Flag != Streams.StreamFlag.None)
                        {
                            imageIndex = CustomControls.TreeViewMultiSelect.CreateImageIndex(imageIndex, MainForm.GetStreamImageIndex(m_SigSessionStream.Flag));
                        }
                    }

                    Node.ImageIndex = Node.SelectedImageIndex = imageIndex;
                }

                /// <summary>
                /// True when this leg's stream or any sub-stream shares a flag bit with Flag.
                /// </summary>
                public Boolean HasFlag(Streams.StreamFlag Flag)
                {
                    if (m_SigSessionStream != null)
                    {
                        if ((m_SigSessionStream.Flag & Flag) != 0)
                        {
                            return true;
                        }
                    }

                    if (m_SubMembers != null)
                    {
                        foreach (SubMember subMember in m_SubMembers)
                        {
                            if (subMember.HasFlag(Flag))
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                }

                /// <summary>
                /// Adds this leg's SIP messages to Instance, filtered by the direction flags and
                /// bounded by the leg's start and end stream timestamps. Nothing is added unless
                /// the stream reports IsSigSession. MemberId goes along so the stream can pick this
                /// leg's messages.
                /// </summary>
                public void GetSipMessages(SipSession Instance, Boolean bSend, Boolean bReceive)
                {
                    if (m_SigSessionStream != null)
                    {
                        if (m_SigSessionStream.IsSigSession)
                        {
                            m_SigSessionStream.GetSipMessages(Instance, m_MemberId, bSend, bReceive, m_StartTimeStreamTimestamp, m_EndTimeStreamTimestamp);
                        }
                    }
                }

                /// <summary>
                /// RTP is read only from streams named SIPUA_SESSION, TELSIP_SESSION,
                /// TELUCMA_SESSION, TELWEBRTC_SESSION or the SSCA call stream. For any other
                /// stream, or no stream, the result is null.
                /// </summary>
                public RtpSession GetRtpPackets(Boolean bSend, Boolean bReceive)
                {
                    if (m_SigSessionStream != null)
                    {
                        if ((m_SipUaSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                            (m_TelSipSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                            (m_TelUcmaSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                            (m_TelWebRtcSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                            (m_SscaNativeCallStreamName.Equals(m_SigSessionStream.Name)))
                        {
                            return m_SigSessionStream.GetRtpPackets(m_MemberId, bSend, bReceive, m_StartTimeStreamTimestamp, m_EndTimeStreamTimestamp);
                        }
                    }

                    return null;
                }

                /// <summary>
                /// For streams outside the RTP-capable names both outs are false and the result is
                /// false, which makes AddRtpNodes add no direction nodes.
                /// </summary>
                public Boolean HasRtpPackets(out Boolean bSend, out Boolean bReceive)
                {
                    if (m_SigSessionStream != null)
                    {
                        if ((m_SipUaSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                            (m_TelSipSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                            (m_TelUcmaSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                            (m_TelWebRtcSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                            (m_SscaNativeCallStreamName.Equals(m_SigSessionStream.Name)))
                        {
                            return m_SigSessionStream.HasRtpPackets(out bSend, out bReceive);
                        }
                    }

                    bSend = false;
                    bReceive = false;
                    return false;
                }

                /// <summary>
                /// Only the incoming leg, MemberId 0, queries its stream. Other legs get an empty
                /// session.
                /// </summary>
                public ISipSession GetRouteSupervisionQuery(Boolean bSend, Boolean bReceive)
                {
                    SipSession session = new SipSession();

                    if (Incoming)
                    {
                        if (m_SigSessionStream != null)
                        {
                            m_SigSessionStream.GetRouteSvQueryMessages(session, bSend, bReceive, m_StartTimeStreamTimestamp, m_EndTimeStreamTimestamp);
                        }
                    }

                    return session;
                }

                /// <summary>
                /// Same rule as GetRouteSupervisionQuery: only the incoming leg fills the session.
                /// </summary>
                public ISipSession GetRouteSupervisionSession(Boolean bSend, Boolean bReceive)
                {
                    SipSession session = new SipSession();

                    if (Incoming)
                    {
                        if (Incoming)
                        {
                            if (m_SigSessionStream != null)
                            {
                                m_SigSessionStream.GetRouteSvSessionMessages(session, bSend, bReceive, m_StartTimeStreamTimestamp, m_EndTimeStreamTimestamp);
                            }
                        }
                    }

                    return session;
                }

                public ISipSession SIPMessages
                {
                    get
                    {
                        SipSession session = new SipSession();

                        GetSipMessages(session, true, true);

                        return session;
                    }
                }

                public ISipSession SIPSendMessages
                {
                    get
                    {
                        SipSession session = new SipSession();

                        GetSipMessages(session, true, false);

                        return session;
                    }
                }

                public ISipSession SIPReceiveMessages
                {
                    get
                    {
                        SipSession session = new SipSession();

                        GetSipMessages(session, false, true);

                        return session;
                    }
                }

                public IRtpSession RtpPackets
                {
                    get
                    {
                        return GetRtpPackets(true, true);
                    }
                }

                public IRtpSession RtpSendPackets
                {
                    get
                    {
                        return GetRtpPackets(true, false);
                    }
                }

                public IRtpSession RtpReceivePackets
                {
                    get
                    {
                        return GetRtpPackets(false, true);
                    }
                }

                public Boolean ContainsRtpPackets
                {
                    get
                    {
                        Boolean bSend;
                        Boolean bReceive;

                        return HasRtpPackets(out bSend, out bReceive);
                    }
                }

                public Streams.IStream BaseStream { get { return m_SigSessionStream; } }
                public Streams.IStream ProposalStream { get { return m_SigProposalStream; } }
                /// <summary>
                /// Collects media (MNS_SESSION) streams reachable from the leg's signaling stream,
                /// by a path that depends on the stream's name. id takes the ID of the first media
                /// stream found, and every entry uses it; for example, sinks with IDs 7 and 9 both
                /// get identifier 7. With no signaling stream the list is empty.
                /// </summary>
                public List<IMediaStream> MediaStreamIdentifier
                {
                    get
                    {
                        List<IMediaStream> idList = new List<IMediaStream>();
                        Int32 id = -1;

                        if (m_SigSessionStream != null)
                        {
                            // TELSIP streams reach media through their SIPUA sinks. Only SIPUA
                            // sinks that report RTP packets contribute media streams.
                            if (m_TelSipSessionStreamName.Equals(m_SigSessionStream.Name))
                            {
                                List<Streams.IStream> sipUaStreamList = m_SigSessionStream.GetDirectSinkStreams(m_SipUaSessionStreamName);
                                List<Streams.IStream> sipUaProcessedStreamList = new List<Streams.IStream>();
                                // A SIPUA sink listed twice is handled only once, whether or not
                                // it carried RTP.
                                foreach (Streams.IStream sipUaStream in sipUaStreamList)
                                {
                                    if (!sipUaProcessedStreamList.Contains(sipUaStream))
                                    {
                                        Boolean bTx;
                                        Boolean bRx;
                                        if (sipUaStream.HasRtpPackets(out bTx, out bRx))
                                        {
                                            foreach (Streams.IStream stream in sipUaStream.GetDirectSinkStreams(m_MediaSessionStreamName))
                                            {
                                                if (id < 0)
                                                {
                                                    id = stream.ID;
                                                }

                                                idList.Add(new MediaStream(id, stream, Incoming));
                                            }
                                        }
                                        sipUaProcessedStreamList.Add(sipUaStream);
                                    }
                                }
                            }
                            if (m_SipUaSessionStreamName.Equals(m_SigSessionStream.Name))
                            {
                                foreach (Streams.IStream stream in m_SigSessionStream.GetDirectSinkStreams(m_MediaSessionStreamName))
                                {
                                    if (id < 0)
                                    {
                                        id = stream.ID;
                                    }

                                    idList.Add(new MediaStream(id, stream, Incoming));
                                }
                            }
                            if (m_TelUcmaSessionStreamName.Equals(m_SigSessionStream.Name))
                            {
                                List<Streams.IStream> streamList = m_SigSessionStream.GetDirectSinkStreams(m_MediaSessionStreamName);
                                // When a UCMA stream has no direct media sinks, the media streams
                                // come from the TELBRC___MNS_SESSION helper below its
                                // TELBRC_SESSION sink instead.
                                if (streamList.Count == 0)
                                {
                                    Streams.IStream brcStreamList = m_SigSessionStream.GetDirectSinkStream(m_TelBrcSessionStreamName);
                                    if (brcStreamList != null)
                                    {
                                        Streams.IStream helperStream = brcStreamList.GetDirectSinkStream(m_TelBrcMnsSessionStreamName);
                                        if (helperStream != null)
                                        {
                                            streamList = helperStream.GetDirectSinkStreams(m_MediaSessionStreamName);
                                        }
                                    }
                                }

                                foreach (Streams.IStream stream in streamList)
                                {
                                    if (id < 0)
                                    {
                                        id = stream.ID;
                                    }

                                    idList.Add(new MediaStream(id, stream, Incoming));
                                }
                            }
                            if (m_TelWebRtcSessionStreamName.Equals(m_SigSessionStream.Name))
                            {
                                List<Streams.IStream> streamList = m_SigSessionStream.GetDirectSinkStreams(m_MediaSessionStreamName);
                                // When a WebRTC stream has no direct media sinks, the media
                                // streams come from the WEBRTC___MNS_SESSION helper below its
                                // WEBRTC_SESSION sink instead.
                                if (streamList.Count == 0)
                                {
                                    Streams.IStream webRtcStream = m_SigSessionStream.GetDirectSinkStream(m_WebRtcSessionStreamName);
                                    if (webRtcStream != null)
                                    {
                                        Streams.IStream helperStream = webRtcStream.GetDirectSinkStream(m_WebRtcMnsSessionStreamName);
                                        if (helperStream != null)
                                        {
                                            streamList = helperStream.GetDirectSinkStreams(m_MediaSessionStreamName);
                                        }
                                    }
                                }

                                foreach (Streams.IStream stream in streamList)
                                {
                                    if (id < 0)
                                    {
                                        id = stream.ID;
                                    }

                                    idList.Add(new MediaStream(id, stream, Incoming));
                                }
                            }
                            if (m_SscaNativeCallStreamName.Equals(m_SigSessionStream.Name))
                            {
                                // SSCA calls reach media through a single SIPUA sink. Without that
                                // sink they contribute nothing.
                                Streams.IStream sipUaStreamList = m_SigSessionStream.GetDirectSinkStream(m_SipUaSessionStreamName);
                                if (sipUaStreamList != null)
                                {
                                    foreach (Streams.IStream stream in sipUaStreamList.GetDirectSinkStreams(m_MediaSessionStreamName))
                                    {
                                        if (id < 0)
                                        {
                                            id = stream.ID;
                                        }

                                        idList.Add(new MediaStream(id, stream, Incoming));
                                    }
                                }
                            }
                        }

                        return idList;
                    }
                }

                /// <summary>
                /// Uses the session stream first and the proposal stream as fallback, else returns
                /// an empty list.
                /// </summary>
                public List<Streams.IStream> TransportStreams
                {
                    get
                    {
                        if (BaseStream != null)
                        {
                            return BaseStream.GetTransportStreams();
                        }
                        if (ProposalStream != null)
                        {
                            return ProposalStream.GetTransportStreams();
                        }

                        return new List<Streams.IStream>();
                    }
                }

                /// <summary>
                /// Operations come from the session stream, or from the proposal stream when there
                /// is no session stream. Never from both.
                /// </summary>
                public List<Streams.IOperationTag> TelephonyOperations
                {
                    get
                    {
                        List<Streams.IOperationTag> list = new List<Streams.IOperationTag>();

                        if (BaseStream != null)
                        {
                            list.AddRange(BaseStream.TelephonyOperations);
                        }
                        else if (ProposalStream != null)
                        {
                            list.AddRange(ProposalStream.TelephonyOperations);
                        }

                        return list;
                    }
                }

                public List<Streams.IOperationTag> NetworkOperations
                {
                    get
                    {
                        List<Streams.IOperationTag> list = new List<Streams.IOperationTag>();

                        if (BaseStream != null)
                        {
                            list.AddRange(BaseStream.NetworkOperations);
                        }
                        else if (ProposalStream != null)
                        {
                            list.AddRange(ProposalStream.NetworkOperations);
                        }

                        return list;
                    }
                }
                public List<Streams.IOperationTag> MediaOperations
                {
                    get
                    {
                        List<Streams.IOperationTag> list = new List<Streams.IOperationTag>();

                        if (BaseStream != null)
                        {
                            list.AddRange(BaseStream.MediaOperations);
                        }
                        else if (ProposalStream != null)
                        {
                            list.AddRange(ProposalStream.MediaOperations);
                        }

                        return list;
                    }
                }

                public ISession Session { get { return m_Session; } }
                /// <summary>
                /// Member 0 is the incoming leg. Outgoing and parallel legs report false.
                /// </summary>
                public Boolean Incoming { get { return m_MemberId == 0; } }
                public Int32 MemberId { get { return m_MemberId; } }
                public UInt64 StartTime { get { return m_StartTime; } }
                public UInt64 ConnectTime { get { return m_ConnectTime; } }
                public UInt64 EndTime { get { return m_EndTime; } }
                public UInt32 Duration { get { return m_Duration; } }
                public NativeCode.Wrapper.TelEndStatus Result { get { return m_Result; } }
                public NativeCode.Wrapper.TelCloseStatus CloseStatus { get { return m_CloseStatus; } }
                public String Node { get { return m_Node; } }
                public String RegistartionClient { get { return m_RegistartionClient; } }
                public String TransportIri { get { return m_TransportIri; } }
                public String Route { get { return m_Route; } }
                public Boolean UsesRouteSupervision { get { return m_UsesRouteSupervision; } }
                public String TelLocalNumber { get { return m_TelLocalNumber; } }
                public String TelRemoteNumber { get { return m_TelRemoteNumber; } }
                public UInt32 SipEndReasonCode { get { return m_SipEndReason; } }
                public String SipMovedTemporaryIri { get { return m_SipMovedTemporaryIri; } }
                public Boolean TerminateByAnynode { get { return m_TerminateByAnynode; } }
                public NativeCode.Wrapper.MediaCodec MediaSendCodec { get { return m_MediaSendCodec; } }
                public NativeCode.Wrapper.MediaCodec MediaReceiveCodec { get { return m_MediaReceiveCodec; } }
                public Boolean UsesRegistration { get { return m_UsesRegistration; } }
                public NativeCode.Wrapper.MediaForwarder MediaForwarderMode { get { return m_MediaForwarderMode; } }
                public Int32 RtpRxPacketsLost { get { return m_RtpRxPacketsLost; } }
                public Int32 RtpRxPacketLossOccurrences { get { return m_RtpRxPacketLossOccurrences; } }
                public Int32 RtpTxPacketsLost { get { return m_RtpTxPacketsLost; } }
                public Int32 RtpTxPacketLossOccurrences { get { return m_RtpTxPacketLossOccurrences; } }
                public Int32 RtpRxJitterAverage { get { return m_RtpRxJitterAverage; } }
                public Int32 RtpRxJitterPeak { get { return m_RtpRxJitterPeak; } }
                public Int32 RtpTxJitterAverage { get { return m_RtpTxJitterAverage; } }
                public Int32 RtpTxJitterPeak { get { return m_RtpTxJitterPeak; } }
                /// <summary>
                /// Same icon rules as SessionImpl.ImageIndex, but for this leg alone:
                /// LicensePriority also counts as success, and only this leg's Secure flag and
                /// CloseStatus are read. Example: a non-proxy leg with Success and CloseStatus
                /// Hanging gets the warning icon, and a proxy leg with AuthRequired gets the proxy
                /// success icon.
                /// </summary>
                public Int32 ImageIndex
                {
                    get
                    {
                        if (!IsProxy)
                        {
                            if ((Result == NativeCode.Wrapper.TelEndStatus.Success) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.Active) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.SuccessTermByAdmin) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.Cancelled) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.Redirect) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.LicensePriority))
                            {
                                if (CloseStatus == NativeCode.Wrapper.TelCloseStatus.Hanging)
                                {
                                    return MainForm.SessionImageListWarning;
                                }
                                else
                                {
                                    if (!Secure)
                                    {
                                        return MainForm.SessionImageListSuccess;
                                    }
                                    else
                                    {
                                        return MainForm.SessionImageListSuccessSecure;
                                    }
                                }
                            }
                            else if ((Result == NativeCode.Wrapper.TelEndStatus.Connecting) ||
                                     (Result == NativeCode.Wrapper.TelEndStatus.NotSelected) ||
                                     (Result == NativeCode.Wrapper.TelEndStatus.Ringing) ||
                                     (Result == NativeCode.Wrapper.TelEndStatus.DialTermByAdmin))
                            {
                                if (!Secure)
                                {
                                    return MainForm.SessionImageListInformation;
                                }
                                else
                                {
                                    return MainForm.SessionImageListInformationSecure;
                                }
                            }
                            else if (Result == NativeCode.Wrapper.TelEndStatus.Transferred)
                            {
                                if (!Secure)
                                {
                                    return MainForm.SessionImageListCallTransferred;
                                }
                                else
                                {
                                    return MainForm.SessionImageListCallTransferredSecure;
                                }
                            }
                            else if (Result == NativeCode.Wrapper.TelEndStatus.Replaced)
                            {
                                if (!Secure)
                                {
                                    return MainForm.SessionImageListCallsReplaced;
                                }
                                else
                                {
                                    return MainForm.SessionImageListCallsReplacedSecure;
                                }
                            }
                            else
                            {
                                if (!Secure)
                                {
                                    return MainForm.SessionImageListErrors;
                                }
                                else
                                {
                                    return MainForm.SessionImageListErrorSecure;
                                }
                            }
                        }
                        else
                        {
                            if ((Result == NativeCode.Wrapper.TelEndStatus.Success) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.Active) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.SuccessTermByAdmin) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.Cancelled) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.Redirect) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.LicensePriority) ||
                                (Result == NativeCode.Wrapper.TelEndStatus.AuthRequired))
                            {
                                if (!Secure)
                                {
                                    return MainForm.SessionImageListSuccessProxy;
                                }
                                else
                                {
                                    return MainForm.SessionImageListSuccessProxySecure;
                                }
                            }
                            else
                            {
                                if (!Secure)
                                {
                                    return MainForm.SessionImageListErrorsProxy;
                                }
                                else
                                {
                                    return MainForm.SessionImageListErrorProxySecure;
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Reflects the SRTP profiles: both directions give NodeSecureAny, otherwise the
                /// one secure direction gives its own image, and neither direction gives null,
                /// which leaves the node cell without an image.
                /// </summary>
                public Image NodeImage
                {
                    get
                    {
                        if ((m_RtpReceiveProfile == NativeCode.Wrapper.TraceRtpProfile.SecureRtp) &&
                            (m_RtpSendProfile == NativeCode.Wrapper.TraceRtpProfile.SecureRtp))
                        {
                            return Properties.Resources.NodeSecureAny;
                        }
                        else if (m_RtpReceiveProfile == NativeCode.Wrapper.TraceRtpProfile.SecureRtp)
                        {
                            return Properties.Resources.NodeSecureReceive;
                        }
                        else if (m_RtpSendProfile == NativeCode.Wrapper.TraceRtpProfile.SecureRtp)
                        {
                            return Properties.Resources.NodeSecureSend;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                /// <summary>
                /// Success-like results for labels: Success, Active, SuccessTermByAdmin, Cancelled
                /// and Redirect.
                /// </summary>
                public Boolean Success { get { return (m_Result == NativeCode.Wrapper.TelEndStatus.Success) || (m_Result == NativeCode.Wrapper.TelEndStatus.Active) || (m_Result == NativeCode.Wrapper.TelEndStatus.SuccessTermByAdmin) || (m_Result == NativeCode.Wrapper.TelEndStatus.Cancelled) || (m_Result == NativeCode.Wrapper.TelEndStatus.Redirect); } }
                public Boolean Secure { get { return m_Secure; } }
                public NativeCode.Wrapper.TracePriority Priority { get { return m_Priority; } }
                public NativeCode.Wrapper.TraceRecOpMode RecordingOperationMode { get { return m_RecodingOperationMode; } }
                public NativeCode.Wrapper.TraceRecResult RecordingResult { get { return m_RecordingResult; } }
                public NativeCode.Wrapper.TraceTeamsMode TeamMode { get { return m_TeamsMode; } }
                public NativeCode.Wrapper.TraceStirAttest StirAttest { get { return m_StirAttest; } }
                /// <summary>
                /// False both when the list was never created and when it is empty.
                /// </summary>
                public Boolean HasSubMembers { get { return (m_SubMembers != null) && (m_SubMembers.Count != 0); } }
                /// <summary>
                /// Returns a copy taken while locking the list, so callers can iterate it while
                /// Update appends to the original.
                /// </summary>
                public List<SubMember> SubMembers { get { lock (m_SubMembers) { return m_SubMembers.ToList(); } } }
                public Object TelLocalToolTipTag { get { return m_TelLocalToolTipTag; } }
                public Object TelRemoteToolTipTag { get { return m_TelRemoteToolTipTag; } }
                public Boolean IsProxy { get { return m_IsProxy; } }

                /// <summary>
                /// NotSet gives an empty string, so an unset codec leaves the cell blank. The AAL2
                /// variants of G726 reuse the texts of the plain rates, and Unknown and codecs not
                /// listed give MediaUnknown.
                /// </summary>
                public static String GetMedia(NativeCode.Wrapper.MediaCodec Codec)
                {
                    String Title;

                    switch (Codec)
                    {
                        case NativeCode.Wrapper.MediaCodec.NotSet: Title = ""; break;
                        case NativeCode.Wrapper.MediaCodec.Unknown: Title = Properties.Resources.MediaUnknown; break;
                        case NativeCode.Wrapper.MediaCodec.Pcm: Title = Properties.Resources.MediaPCM; break;
                        case NativeCode.Wrapper.MediaCodec.G711_ALaw: Title = Properties.Resources.MediaALaw; break;
                        case NativeCode.Wrapper.MediaCodec.G711_MULaw: Title = Properties.Resources.MediaULaw; break;
                        case NativeCode.Wrapper.MediaCodec.Linear8: Title = Properties.Resources.MediaLinear8; break;
                        case NativeCode.Wrapper.MediaCodec.Linear16: Title = Properties.Resources.MediaLinear16; break;
                        case NativeCode.Wrapper.MediaCodec.G722: Title = Properties.Resources.MediaG722; break;
                        case NativeCode.Wrapper.MediaCodec.G729: Title = Properties.Resources.MediaG729; break;
                        case NativeCode.Wrapper.MediaCodec.OPUS: Title = Properties.Resources.MediaOPUS; break;
                        case NativeCode.Wrapper.MediaCodec.G726: Title = Properties.Resources.MediaG726; break;
                        case NativeCode.Wrapper.MediaCodec.G726_40: Title = Properties.Resources.MediaG726_40; break;
                        case NativeCode.Wrapper.MediaCodec.G726_32: Title = Properties.Resources.MediaG726_32; break;
                        case NativeCode.Wrapper.MediaCodec.G726_24: Title = Properties.Resources.MediaG726_24; break;
                        case NativeCode.Wrapper.MediaCodec.G726_16: Title = Properties.Resources.MediaG726_16; break;
                        case NativeCode.Wrapper.MediaCodec.AAL2_G726_40: Title = Properties.Resources.MediaG726_40; break;
                        case NativeCode.Wrapper.MediaCodec.AAL2_G726_32: Title = Properties.Resources.MediaG726_32; break;
                        case NativeCode.Wrapper.MediaCodec.AAL2_G726_24: Title = Properties.Resources.MediaG726_24; break;
                        case NativeCode.Wrapper.MediaCodec.AAL2_G726_16: Title = Properties.Resources.MediaG726_16; break;
                        case NativeCode.Wrapper.MediaCodec.Silk: Title = Properties.Resources.MediaSilk; break;
                        case NativeCode.Wrapper.MediaCodec.T38Udptl: Title = Properties.Resources.MediaT38Udptl; break;
                        case NativeCode.Wrapper.MediaCodec.Rfc4040: Title = Properties.Resources.MediaRfc4040; break;
                        default: Title = Properties.Resources.MediaUnknown; break;
                    }

                    return Title;
                }

                /// <summary>
                /// Maps each end status to its resource text. Unknown and any value not listed give
                /// EndReasonUnknown.
                /// </summary>
                public static String GetResult(NativeCode.Wrapper.TelEndStatus Reason)
                {
                    String Title;

                    switch (Reason)
                    {
                        case NativeCode.Wrapper.TelEndStatus.Unknown: Title = Properties.Resources.EndReasonUnknown; break;
                        case NativeCode.Wrapper.TelEndStatus.Success: Title = Properties.Resources.EndReasonSuccess; break;
                        case NativeCode.Wrapper.TelEndStatus.NoRoute: Title = Properties.Resources.EndReasonNoRoute; break;
                        case NativeCode.Wrapper.TelEndStatus.NoLicense: Title = Properties.Resources.EndReasonNoLicense; break;
                        case NativeCode.Wrapper.TelEndStatus.DialString: Title = Properties.Resources.EndReasonDialString; break;
                        case NativeCode.Wrapper.TelEndStatus.NetworkPermission: Title = Properties.Resources.EndReasonPermission; break;
                        case NativeCode.Wrapper.TelEndStatus.NetworkCongestion: Title = Properties.Resources.EndReasonCongestion; break;
                        case NativeCode.Wrapper.TelEndStatus.NetworkEquipment: Title = Properties.Resources.EndReasonEquipment; break;
                        case NativeCode.Wrapper.TelEndStatus.Busy: Title = Properties.Resources.EndReasonBusy; break;
                        case NativeCode.Wrapper.TelEndStatus.NoAnswer: Title = Properties.Resources.EndReasonNoAnswer; break;
                        case NativeCode.Wrapper.TelEndStatus.Rejected: Title = Properties.Resources.EndReasonRejected; break;
                        case NativeCode.Wrapper.TelEndStatus.MediaError: Title = Properties.Resources.EndReasonMediaError; break;
                        case NativeCode.Wrapper.TelEndStatus.Error: Title = Properties.Resources.EndReasonError; break;
                        case NativeCode.Wrapper.TelEndStatus.Cancelled: Title = Properties.Resources.EndReasonCancelled; break;
                        case NativeCode.Wrapper.TelEndStatus.Transferred: Title = Properties.Resources.EndReasonTransferred; break;
                        case NativeCode.Wrapper.TelEndStatus.NotSelected: Title = Properties.Resources.EndReasonNotSelected; break;
                        case NativeCode.Wrapper.TelEndStatus.Active: Title = Properties.Resources.EndReasonActive; break;
                        case NativeCode.Wrapper.TelEndStatus.Ringing: Title = Properties.Resources.EndReasonRinging; break;
                        case NativeCode.Wrapper.TelEndStatus.Connecting: Title = Properties.Resources.EndReasonConnecting; break;
                        case NativeCode.Wrapper.TelEndStatus.Replaced: Title = Properties.Resources.EndReasonReplaced; break;
                        case NativeCode.Wrapper.TelEndStatus.TlsIncompatible: Title = Properties.Resources.EndReasonTlsIncompatible; break;
                        case NativeCode.Wrapper.TelEndStatus.PeerCertInvalid: Title = Properties.Resources.EndReasonPeerCertInvalid; break;
                        case NativeCode.Wrapper.TelEndStatus.SuccessTermByAdmin: Title = Properties.Resources.EndReasonSuccessTermByAdmin; break;
                        case NativeCode.Wrapper.TelEndStatus.DialTermByAdmin: Title = Properties.Resources.EndReasonDialTermByAdmin; break;
                        case NativeCode.Wrapper.TelEndStatus.SessionsExceeded: Title = Properties.Resources.EndReasonSessionsExceeded; break;
                        case NativeCode.Wrapper.TelEndStatus.MaintenanceMode: Title = Properties.Resources.EndReasonMaintenanceMode; break;
                        case NativeCode.Wrapper.TelEndStatus.DnsError: Title = Properties.Resources.EndReasonDnsError; break;
                        case NativeCode.Wrapper.TelEndStatus.InFilterError: Title = Properties.Resources.EndReasonInFilterError; break;
                        case NativeCode.Wrapper.TelEndStatus.Redirect: Title = Properties.Resources.EndReasonRedirect; break;
                        case NativeCode.Wrapper.TelEndStatus.NoConditionMatch: Title = Properties.Resources.EndReasonNoConditionMatch; break;
                        case NativeCode.Wrapper.TelEndStatus.RecordingError: Title = Properties.Resources.EndReasonRecordingError; break;
                        case NativeCode.Wrapper.TelEndStatus.NetworkMediaError: Title = Properties.Resources.EndReasonNetworkMediaError; break;
                        case NativeCode.Wrapper.TelEndStatus.RouteSvNoServer: Title = Properties.Resources.EndReasonRouteSvNoServer; break;
                        case NativeCode.Wrapper.TelEndStatus.RouteSvAbort: Title = Properties.Resources.EndReasonRouteSvAbort; break;
                        case NativeCode.Wrapper.TelEndStatus.RouteSvIgnore: Title = Properties.Resources.EndReasonRouteSvIgnore; break;
                        case NativeCode.Wrapper.TelEndStatus.LicensePriority: Title = Properties.Resources.EndReasonLicencePriority; break;
                        case NativeCode.Wrapper.TelEndStatus.AuthRequired: Title = Properties.Resources.EndReasonAuthRequired; break;
                        case NativeCode.Wrapper.TelEndStatus.RegistrarFailed: Title = Properties.Resources.EndReasonRegistrarFailed; break;
                        case NativeCode.Wrapper.TelEndStatus.RegistrationAbort: Title = Properties.Resources.EndReasonRegistrationAbort; break;
                        case NativeCode.Wrapper.TelEndStatus.AuthRejected: Title = Properties.Resources.EndReasonAuthRejected; break;
                        case NativeCode.Wrapper.TelEndStatus.NoRegistration: Title = Properties.Resources.EndReasonNoRegistration; break;
                        case NativeCode.Wrapper.TelEndStatus.NotificationExpired: Title = Properties.Resources.EndReasonNotificationExpired; break;
                        case NativeCode.Wrapper.TelEndStatus.NotificationFailed: Title = Properties.Resources.EndReasonNotificationFailed; break;
                        case NativeCode.Wrapper.TelEndStatus.RouteIgnore: Title = Properties.Resources.EndReasonRouteIgnore; break;
                        case NativeCode.Wrapper.TelEndStatus.SessionInterval: Title = Properties.Resources.EndReasonSessionInterval; break;
                        default: Title = Properties.Resources.EndReasonUnknown; break;
                    }

                    return Title;
                }

                /// <summary>
                /// Only Pending and Hanging add a suffix. Every other status gives an empty string,
                /// so the result text stands alone.
                /// </summary>
                public static String GetCloseStatus(NativeCode.Wrapper.TelCloseStatus CloseStatus)
                {
                    String CloseStatusPresentation = "";

                    if (CloseStatus == NativeCode.Wrapper.TelCloseStatus.Pending)
                    {
                        CloseStatusPresentation = Properties.Resources.CloseStatusAppendPending;
                    }

                    if (CloseStatus == NativeCode.Wrapper.TelCloseStatus.Hanging)
                    {
                        CloseStatusPresentation = Properties.Resources.CloseStatusAppendHanging;
                    }

                    return CloseStatusPresentation;
                }

                /// <summary>
                /// Formats whole seconds, dropping the milliseconds. Examples: 0 gives an empty
                /// string, 999 gives "00:00:00", 125000 gives "00:02:05", 3725000 gives "01:02:05",
                /// and 90061000 gives "1-01:01:01", a day count followed by hours, minutes and
                /// seconds.
                /// </summary>
                public static String FormatDuration(UInt32 DurationMilliseconds)
                {
                    UInt32 duration;
                    if (DurationMilliseconds == 0)
                    {
                        return "";
                    }

                    duration = DurationMilliseconds / 1000;
                    if (duration < 60)
                    {
                        return String.Format("00:00:{0:D2}", duration);
                    }

                    if (duration < 3600)
                    {
                        return String.Format("00:{0:D2}:{1:D2}", duration / 60, duration % 60);
                    }

                    if (duration < (3600 * 24))
                    {
                        return String.Format("{0:D2}:{1:D2}:{2:D2}", duration / 3600, duration / 60 % 60, duration % 60);
                    }

                    return String.Format("{0}-{1:D2}:{2:D2}:{3:D2}", duration / (3600 * 24), duration / 3600 % 24, duration / 60 % 60, duration % 60);
                }

                /// <summary>
                /// Splits Tags on single spaces and skips the empty pieces that repeated spaces
                /// produce, so "anonymous  userIp" yields two tags. Tags unknown to DefSet are
                /// shown white, and with no DefSet all tags are ignored. The result is null when
                /// there is neither a display name nor a tag, which leaves the number cell without
                /// tooltip data.
                /// </summary>
                public ToolTipTelAddress.ToolTipTelAddressInfo CreateToolTipTelAddressTag(String DialString, String DisplayName, String Tags, SessionManager.TagDefinitionSet DefSet)
                {
                    List<ToolTipTelAddress.ToolTipTagSet> tagList = new List<ToolTipTelAddress.ToolTipTagSet>();
                    ToolTipTelAddress.ToolTipTelAddressInfo TagNode = null;

                    if (!String.IsNullOrEmpty(Tags))
                    {
                        if (DefSet != null)
                        {
                            String[] tags = Tags.Split(new char[] { ' ' });

                            foreach (String tag in tags)
                            {
                                if (!String.IsNullOrEmpty(tag))
                                {
                                    SessionManager.ITagDefinition tagDef = DefSet.GetTagDefinition(tag);
                                    if (tagDef != null)
                                    {
                                        tagList.Add(new ToolTipTelAddress.ToolTipTagSet(tag, tagDef.Color));
                                    }
                                    else
                                    {
                                        tagList.Add(new ToolTipTelAddress.ToolTipTagSet(tag, Color.FromArgb(255, 255, 255)));
                                    }
                                }
                            }
                        }
                    }

                    if (!String.IsNullOrEmpty(DisplayName) || (tagList.Count > 0))
                    {
                        TagNode = new ToolTipTelAddress.ToolTipTelAddressInfo(DialString, DisplayName, tagList);
                    }

                    return TagNode;
                }

                private ISession m_Session;
                /// <summary>
                /// 0 for the incoming leg, 1 for the outgoing leg, and 2 and up for parallel legs.
                /// It also decides how the stream window start is computed.
                /// </summary>
                private Int32 m_MemberId;
                private UInt64 m_StartTime;
                private UInt64 m_ConnectTime;
                private UInt64 m_EndTime;
                private Int32 m_StartTimezoneSeconds;
                private Int32 m_ConnectTimezoneSeconds;
                private Int32 m_EndTimezoneSeconds;
                private UInt32 m_Duration;
                /// <summary>
                /// Stream-time window used to cut this leg's SIP and RTP data out of a shared
                /// signaling stream.
                /// </summary>
                private UInt64 m_StartTimeStreamTimestamp;
                private UInt64 m_EndTimeStreamTimestamp;
                private NativeCode.Wrapper.TelEndStatus m_Result;
                private NativeCode.Wrapper.TelCloseStatus m_CloseStatus;
                private String m_Node;
                private String m_RegistartionClient;
                private String m_TransportIri;
                private String m_Route;
                private Boolean m_UsesRouteSupervision;
                private String m_TelLocalNumber;
                private String m_TelLocalName;
                private String m_TelLocalTagSet;
                private ToolTipTelAddress.ToolTipTelAddressInfo m_TelLocalToolTipTag;
                private String m_TelRemoteNumber;
                private String m_TelRemoteName;
                private String m_TelRemoteTagSet;
                private ToolTipTelAddress.ToolTipTelAddressInfo m_TelRemoteToolTipTag;
                private String m_SipLocalUri;
                private String m_SipLocalName;
                private String m_SipRemoteUri;
                private String m_SipRemoteName;
                private UInt32 m_SipEndReason;
                private String m_SipMovedTemporaryIri;
                private UInt32 m_TransportProtocol;
                private UInt32 m_SignalingProtocol;
                private Boolean m_TerminateByAnynode;
                private NativeCode.Wrapper.MediaCodec m_MediaSendCodec;
                private NativeCode.Wrapper.MediaCodec m_MediaReceiveCodec;
                private Boolean m_UsesRegistration;
                private NativeCode.Wrapper.MediaForwarder m_MediaForwarderMode;
                private Int32 m_SigProposalStreamIndex;
                private UInt64 m_SigProposalStreamTimestamp;
                private Int32 m_SigSessionStreamIndex;
                private UInt64 m_SigSessionStreamTimestamp;
                /// <summary>
                /// True while m_SigSessionStream was taken from the proposal index, which lets
                /// UpdateStreamAssignment replace it with the real session stream later.
                /// </summary>
                private Boolean m_SigSessionStreamAssignedByProposal;
                private Streams.IStream m_SigSessionStream;
                private Streams.IStream m_SigProposalStream;
                private Int32 m_RtpRxPacketsLost;
                private Int32 m_RtpRxPacketLossOccurrences;
                private Int32 m_RtpTxPacketsLost;
                private Int32 m_RtpTxPacketLossOccurrences;
                private Int32 m_RtpRxJitterAverage;
                private Int32 m_RtpRxJitterPeak;
                private Int32 m_RtpTxJitterAverage;
                private Int32 m_RtpTxJitterPeak;
                private Boolean m_Secure;
                private NativeCode.Wrapper.TraceRtpProfile m_RtpSendProfile;
                private NativeCode.Wrapper.TraceRtpProfile m_RtpReceiveProfile;
                private NativeCode.Wrapper.TracePriority m_Priority;
                private NativeCode.Wrapper.TraceRecOpMode m_RecodingOperationMode;
                private NativeCode.Wrapper.TraceRecResult m_RecordingResult;
                private NativeCode.Wrapper.TraceTeamsMode m_TeamsMode;
                private NativeCode.Wrapper.TraceStirAttest m_StirAttest;
                private Boolean m_IsProxy;
                /// <summary>
                /// Null until a record lists more than one sub-stream. After that, entries are only
                /// added.
                /// </summary>
                private List<SubMember> m_SubMembers;
            }

            private UInt32 m_SessionId;
            private UInt32 m_CpuAverage;
            private UInt32 m_CpuPeak;
            private UInt32 m_MemoryAverage;
            private UInt32 m_MemoryPeak;
            private UInt32 m_InUseSessions;
            private Boolean m_ContainsStart;
            /// <summary>
            /// Null when the record has no members. m_Outgoing is null with fewer than two members,
            /// and m_Parallel with fewer than three.
            /// </summary>
            private Member m_Incoming;
            private Member m_Outgoing;
            private List<Member> m_Parallel;
            private Int32 m_SigProposalStreamIndex;
            private UInt64 m_SigProposalStreamTimestamp;
            private Int32 m_SigSessionStreamIndex;
            private UInt64 m_SigSessionStreamTimestamp;
            /// <summary>
            /// Same meaning as in Member: the base stream currently stems from the proposal index
            /// and may still be replaced.
            /// </summary>
            private Boolean m_SigSessionStreamAssignedByProposal;
            private Streams.IStream m_BaseStream;
            private Streams.IStream m_ProposalStream;
            private Boolean m_ReplacesSession;
            private UInt32 m_ReplacedBySessionId;
            private Boolean m_ReplacedFirstSession;
            private Boolean m_IsSSCA;
            private Boolean m_IsSSCAIncoming;
            NativeCode.Wrapper.TraceRecMode m_RecordingMode;
            Int32 m_TelRecordings;
            Int32 m_FileRecordings;
            Boolean m_ContainsParallelCalls;
            TagDefinitionSet m_TagDefinitionSet;
            /// <summary>
            /// Newline-joined distinct routes, set only when the legs use more than one route.
            /// Update does not rebuild it.
            /// </summary>
            String m_RouteToolTipText;
        }

        /// <summary>
        /// An extra signaling sub-stream of a leg, identified by stream index and timestamp. It
        /// takes its direction, node name and session from its parent, and offers no route
        /// supervision, transport streams or operations.
        /// </summary>
        private class SubMember : IEquatable<SubMember>, ISessionMember
        {
            public SubMember(Int32 StreamIndex, UInt64 StreamTimestamp, ISessionMember Parent, Int32 MemberId, Streams StreamManager)
            {
                m_StreamIndex = StreamIndex;
                m_StreamTimeStamp = StreamTimestamp;
                m_Parent = Parent;

                m_MemberId = MemberId;
                m_SigSessionStream = StreamManager.GetSigSessionStream(m_StreamIndex, m_StreamTimeStamp);
            }

            /// <summary>
            /// Two sub-members are equal when index and timestamp match. List.Contains in Member
            /// relies on this, because EqualityComparer&lt;T&gt;.Default uses IEquatable&lt;T&gt;.
            /// </summary>
            public Boolean Equals(SubMember other)
            {
                if (other == null)
                {
                    return false;
                }

                return ((m_StreamIndex == other.m_StreamIndex) && (m_StreamTimeStamp == other.m_StreamTimeStamp));
            }

            /// <summary>
            /// Looks the stream up again only while none is held, and returns true when this call
            /// found it.
            /// </summary>
            public Boolean UpdateStreamAssignment(Streams StreamManager)
            {
                if (m_SigSessionStream != null)
                {
                    return false;
                }

                m_SigSessionStream = StreamManager.GetSigSessionStream(m_StreamIndex, m_StreamTimeStamp);
                return m_SigSessionStream != null;
            }

            public void OnUpdateTreeItemImage(TreeNode Node)
            {
                Int32 imageIndex = CustomControls.TreeViewMultiSelect.GetFirstImageIndex(Node.ImageIndex);

                if (m_SigSessionStream != null)
                {
                    if (m_SigSessionStream.Flag != Streams.StreamFlag.None)
                    {
                        imageIndex = CustomControls.TreeViewMultiSelect.CreateImageIndex(imageIndex, MainForm.GetStreamImageIndex(m_SigSessionStream.Flag));
                    }
                }

                Node.ImageIndex = Node.SelectedImageIndex = imageIndex;
            }

            public Boolean HasFlag(Streams.StreamFlag Flag)
            {
                if (m_SigSessionStream != null)
                {
                    if ((m_SigSessionStream.Flag & Flag) != 0)
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Same name test as Member.HasRtpPackets but without the SSCA call stream, so an SSCA
            /// sub-stream reports no RTP.
            /// </summary>
            public Boolean HasRtpPackets(out Boolean bSend, out Boolean bReceive)
            {
                if (m_SigSessionStream != null)
                {
                    if ((m_SipUaSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                        (m_TelSipSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                        (m_TelUcmaSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                        (m_TelWebRtcSessionStreamName.Equals(m_SigSessionStream.Name)))
                    {
                        return m_SigSessionStream.HasRtpPackets(out bSend, out bReceive);
                    }
                }

                bSend = false;
                bReceive = false;
                return false;
            }

            public ISipSession GetRouteSupervisionQuery(Boolean bSend, Boolean bReceive)
            {
                ISipSession session = new SipSession();
                return session;
            }

            public ISipSession GetRouteSupervisionSession(Boolean bSend, Boolean bReceive)
            {
                ISipSession session = new SipSession();
                return session;
            }

            public ISipSession SIPMessages
            {
                get
                {
                    SipSession session = new SipSession();

                    GetSipMessages(session, true, true);

                    return session;
                }
            }

            public ISipSession SIPSendMessages
            {
                get
                {
                    SipSession session = new SipSession();

                    GetSipMessages(session, true, false);

                    return session;
                }
            }

            public ISipSession SIPReceiveMessages
            {
                get
                {
                    SipSession session = new SipSession();

                    GetSipMessages(session, false, true);

                    return session;
                }
            }

            public IRtpSession RtpPackets
            {
                get
                {
                    return GetRtpPackets(true, true);
                }
            }

            public IRtpSession RtpSendPackets
            {
                get
                {
                    return GetRtpPackets(true, false);
                }
            }

            public IRtpSession RtpReceivePackets
            {
                get
                {
                    return GetRtpPackets(false, true);
                }
            }

            public Boolean ContainsRtpPackets
            {
                get
                {
                    Boolean bSend;
                    Boolean bReceive;

                    return HasRtpPackets(out bSend, out bReceive);
                }
            }

            public Streams.IStream BaseStream { get { return m_SigSessionStream; } }
            /// <summary>
            /// Sub-streams have no proposal stream.
            /// </summary>
            public Streams.IStream ProposalStream { get { return null; } }
            public Boolean Incoming { get { return m_Parent.Incoming; } }
            public String Node { get { return m_Parent.Node; } }
            /// <summary>
            /// Direct MNS_SESSION sinks of the sub-stream, all tagged with the first sink's ID. The
            /// stream must be resolved before this is read.
            /// </summary>
            public List<IMediaStream> MediaStreamIdentifier
            {
                get
                {
                    List<IMediaStream> idList = new List<IMediaStream>();
                    Int32 id = -1;
                    foreach (Streams.IStream stream in m_SigSessionStream.GetDirectSinkStreams(m_MediaSessionStreamName))
                    {
                        if (id < 0)
                            id = stream.ID;

                        idList.Add(new MediaStream(id, stream, Incoming));
                    }

                    return idList;
                }
            }
            public List<Streams.IStream> TransportStreams { get { return new List<Streams.IStream>(); } }

            public List<Streams.IOperationTag> TelephonyOperations { get { return new List<Streams.IOperationTag>(); } }
            public List<Streams.IOperationTag> NetworkOperations { get { return new List<Streams.IOperationTag>(); } }
            public List<Streams.IOperationTag> MediaOperations { get { return new List<Streams.IOperationTag>(); } }

            public ISession Session { get { return m_Parent.Session; } }

            /// <summary>
            /// Passes 0 for both window bounds, unlike Member, which passes the leg's own start and
            /// end stream timestamps.
            /// </summary>
            private void GetSipMessages(SipSession Instance, Boolean bSend, Boolean bReceive)
            {
                if (m_SigSessionStream != null)
                {
                    if (m_SigSessionStream.IsSigSession)
                    {
                        m_SigSessionStream.GetSipMessages(Instance, m_MemberId, bSend, bReceive, 0, 0);
                    }
                }
            }

            private RtpSession GetRtpPackets(Boolean bSend, Boolean bReceive)
            {
                if (m_SigSessionStream != null)
                {
                    if ((m_SipUaSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                        (m_TelSipSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                        (m_TelUcmaSessionStreamName.Equals(m_SigSessionStream.Name)) ||
                        (m_TelWebRtcSessionStreamName.Equals(m_SigSessionStream.Name)))
                    {
                        return m_SigSessionStream.GetRtpPackets(m_MemberId, bSend, bReceive, 0, 0);
                    }
                }

                return null;
            }

            private readonly Int32 m_StreamIndex;
            private readonly UInt64 m_StreamTimeStamp;
            private readonly ISessionMember m_Parent;
            private Streams.IStream m_SigSessionStream;
            private Int32 m_MemberId;
        }

        /// <summary>
        /// Immutable record of one media stream, the shared identifier of its lookup, and the
        /// direction of the leg it came from.
        /// </summary>
        private class MediaStream : IMediaStream
        {
            public MediaStream(Int32 SessionId, Streams.IStream Stream, Boolean Incoming)
            {
                SessionIdentifier = SessionId;
                this.Stream = Stream;
                this.Incoming = Incoming;
            }
            public Int32 SessionIdentifier { get; private set; }
            public Streams.IStream Stream { get; private set; }
            public Boolean Incoming { get; private set; }
        }

        /// <summary>
        /// Tree node tag whose kind follows from the fields the chosen constructor sets. Example:
        /// NodeTag(session, member, true, false) is a send-direction node, so IsDirection is true
        /// and IsMember false.
        /// </summary>
        private class NodeTag : INodeTag
        {
            public NodeTag(ISession Session)
            {
                m_Session = Session;
                m_SessionMember = null;
                m_Stream = null;
                m_bSendDirection = false;
                m_bReceiveDirection = false;
            }

            public NodeTag(ISession Session, ISessionMember Member)
            {
                m_Session = Session;
                m_SessionMember = Member;
                m_Stream = null;
                m_bSendDirection = false;
                m_bReceiveDirection = false;
            }

            public NodeTag(ISession Session, ISessionMember Member, Boolean bSend, Boolean bReceive)
            {
                m_Session = Session;
                m_SessionMember = Member;
                m_Stream = null;
                m_bSendDirection = bSend;
                m_bReceiveDirection = bReceive;
            }

            public NodeTag(Streams.IStream Stream)
            {
                m_Session = null;
                m_SessionMember = null;
                m_Stream = Stream;
                m_bSendDirection = false;
                m_bReceiveDirection = false;
            }

            /// <summary>
            /// IsSession and IsMember are false for direction tags. IsStream holds only for tags
            /// built from a stream alone.
            /// </summary>
            public Boolean IsSession { get { return ((m_Session != null) && (m_SessionMember == null) && (!m_bSendDirection) && (!m_bReceiveDirection)); } }
            public Boolean IsMember { get { return ((m_Session != null) && (m_SessionMember != null) && (!m_bSendDirection) && (!m_bReceiveDirection)); } }
            public Boolean IsDirection { get { return (m_bSendDirection || m_bReceiveDirection); } }
            public Boolean IsStream { get { return ((m_Stream != null) && (m_Session == null) && (m_SessionMember == null) && (!m_bSendDirection) && (!m_bReceiveDirection)); } }

            public ISession Session { get { return m_Session; } }
            public ISessionMember Member { get { return m_SessionMember; } }
            public Streams.IStream Stream { get { return m_Stream; } }
            public Boolean SendDirection { get { return m_bSendDirection; } }
            public Boolean ReceiveDirection { get { return m_bReceiveDirection; } }

            private ISession m_Session;
            private ISessionMember m_SessionMember;
            private Streams.IStream m_Stream;
            private Boolean m_bSendDirection;
            private Boolean m_bReceiveDirection;
        }

        /// <summary>
        /// Stream names are compared to IStream.Name with string.Equals, which is ordinal and
        /// case-sensitive.
        /// </summary>
        private const String m_MediaSessionStreamName = "MNS_SESSION";
        private const String m_SipUaSessionStreamName = "SIPUA_SESSION";
        private const String m_TelSipSessionStreamName = "TELSIP_SESSION";
        private const String m_TelUcmaSessionStreamName = "TELUCMA_SESSION";
        private const String m_TelBrcSessionStreamName = "TELBRC_SESSION";
        private const String m_TelBrcMnsSessionStreamName = "TELBRC___MNS_SESSION";
        private const String m_TelWebRtcSessionStreamName = "TELWEBRTC_SESSION";
        private const String m_WebRtcSessionStreamName = "WEBRTC_SESSION";
        private const String m_WebRtcMnsSessionStreamName = "WEBRTC___MNS_SESSION";
        private const String m_CapicSessionStreamName = "CAPIC_SESSION";
        private const String m_SscaNativeCallStreamName = "sscaNative::sscaNativeCall";

        /// <summary>
        /// The filtered list starts as null, which the counters, Sessions and GetListViewItem read
        /// as no filter active.
        /// </summary>
        public SessionManager(Streams StreamManager)
        {
            m_StreamManager = StreamManager;
            m_SessionList = new List<ISession>();
            m_AddedSessionList = new List<ISession>();
            m_UpdatedSessionList = new List<ISession>();
            m_TagDefinitionSetList = new List<TagDefinitionSet>();
        }

        /// <summary>
        /// Total always counts every session. Count counts the filtered list while a filter is
        /// active.
        /// </summary>
        public Int32 Total { get { return m_SessionList.Count; } }
        public Int32 Count { get { if (m_FilteredSessionList == null) { return m_SessionList.Count; } else { return m_FilteredSessionList.Count; } } }
        /// <summary>
        /// The Total counters read the whole list and the Count counters the filtered one when
        /// present. Sessions and proxy transactions are told apart by IsProxy.
        /// </summary>
        public Int32 SessionTotal { get { return CalculateCount(true, false); } }
        public Int32 SessionCount { get { return CalculateCount(false, false); } }
        public Int32 ProxyTransactionTotal { get { return CalculateCount(true, true); } }
        public Int32 ProxyTransactionCount { get { return CalculateCount(false, true); } }

        /// <summary>
        /// Counts proxy transactions that ended with AuthRequired, over all sessions and ignoring
        /// any filter.
        /// </summary>
        public Int32 ProxyAuthenticationRequiredTotal
        {
            get
            {
                Int32 Count = 0;
                foreach (SessionImpl session in m_SessionList)
                {
                    if (session.IsProxy && session.IsAuthenticationRequired)
                    {
                        Count++;
                    }
                }
                return Count;
            }
        }

        /// <summary>
        /// Counts sessions whose IsProxy equals Proxy, over the whole list when Complete is set or
        /// no filter is active. Example: SessionCount with a filter active counts non-proxy
        /// sessions in the filtered list.
        /// </summary>
        private Int32 CalculateCount(Boolean Complete, Boolean Proxy)
        {
            Int32 Count = 0;
            List<ISession> List;

            if ((m_FilteredSessionList == null) || Complete)
            {
                List = m_SessionList;
            }
            else
            {
                List = m_FilteredSessionList;
            }

            foreach (SessionImpl session in List)
            {
                if (session.IsProxy == Proxy)
                {
                    ++Count;
                }
            }

            return Count;
        }

        /// <summary>
        /// Stored in milliseconds and converted with integer arithmetic: setting 3600 stores
        /// 3600000, and the getter divides back to 3600. Changing it does not rebuild rows
        /// directly; GetListViewItem sees the new offset and rebuilds each row when it is next
        /// requested.
        /// </summary>
        public Int32 TimezoneSeconds { get { return m_UtcFromDisplayMilliSeconds / 1000; } set { m_UtcFromDisplayMilliSeconds = value * 1000; } }

        /// <summary>
        /// Flags: Success keeps only successful sessions and Errors only the others, so both
        /// together match nothing.
        /// </summary>
        [FlagsAttribute]
        public enum ResultFilter
        {
            None = 0,
            Success = 0x0001,
            Errors = 0x0002
        }

        /// <summary>
        /// The filter is rebuilt only when the value actually changes.
        /// </summary>
        public ResultFilter FilterByResult
        {
            get
            {
                return m_FilterByResult;
            }
            set
            {
                if (m_FilterByResult != value)
                {
                    m_FilterByResult = value;
                    ProcessFilter();
                }
            }
        }

        /// <summary>
        /// Null is stored as an empty string, which MatchFilter and ProcessFilter treat as no
        /// number filter. The filter is rebuilt only on a change.
        /// </summary>
        public String FilterByNumber
        {
            get
            {
                return m_FilterByNumber;
            }
            set
            {
                if (value == null)
                {
                    if (!"".Equals(m_FilterByNumber))
                    {
                        m_FilterByNumber = "";
                        ProcessFilter();
                    }
                }
                else
                    if (!value.Equals(m_FilterByNumber))
                {
                    m_FilterByNumber = value;
                    ProcessFilter();
                }
            }
        }

        /// <summary>
        /// Unlike the result and number filters, this setter rebuilds the filter on every
        /// assignment.
        /// </summary>
        public Streams.StreamFlag FilterByFlag
        {
            get
            {
                return m_FilterByStreamFlag;
            }
            set
            {
                m_FilterByStreamFlag = value;
                ProcessFilter();
            }
        }

        /// <summary>
        /// Flags: HideSession hides non-proxy sessions, HideProxyTransaction hides proxy sessions,
        /// and HideProxyAuthenticationRequired hides proxy sessions that ended with AuthRequired.
        /// </summary>
        [FlagsAttribute]
        public enum TypeFilter
        {
            None = 0,
            HideSession = 0x0001,
            HideProxyTransaction = 0x0002,
            HideProxyAuthenticationRequired = 0x0004
        }

        public TypeFilter FilterByType
        {
            get
            {
                return m_FilterByType;
            }
            // Rebuilds the filter on every assignment, even with an unchanged value.
            set
            {
                m_FilterByType = value;
                ProcessFilter();
            }
        }

        private ResultFilter m_FilterByResult;
        private String m_FilterByNumber = "";
        private Streams.StreamFlag m_FilterByStreamFlag;
        private TypeFilter m_FilterByType;

        /// <summary>
        /// With every filter off, the filtered list becomes null and all sessions show. Otherwise
        /// the list is rebuilt from scratch in session order, and pending added and updated notices
        /// are discarded, so the next NewSessions or UpdatedSessions read returns only changes made
        /// after this rebuild.
        /// </summary>
        private void ProcessFilter()
        {
            lock (m_SessionList)
            {
                if ((m_FilterByType == TypeFilter.None) &&
                    (m_FilterByResult == ResultFilter.None) &&
                    "".Equals(m_FilterByNumber) &&
                    (m_FilterByStreamFlag == Streams.StreamFlag.None))
                {
                    m_FilteredSessionList = null;
                    return;
                }

                m_FilteredSessionList = new List<ISession>();
                foreach (var item in m_SessionList)
                {
                    if (MatchFilter(item as SessionImpl))
                    {
                        m_FilteredSessionList.Add(item);
                    }
                }
                m_AddedSessionList.Clear();
                m_UpdatedSessionList.Clear();
            }
        }

        /// <summary>
        /// Every active criterion must pass. Example: with Success and Errors both set, a
        /// successful session fails the Errors test and any other session fails the Success test,
        /// so nothing matches.
        /// </summary>
        private Boolean MatchFilter(SessionImpl Item)
        {
            if ((m_FilterByType & TypeFilter.HideSession) != 0)
            {
                if (!Item.IsProxy)
                {
                    return false;
                }
            }

            if ((m_FilterByType & TypeFilter.HideProxyTransaction) != 0)
            {
                if (Item.IsProxy)
                {
                    return false;
                }
            }

            if ((m_FilterByType & TypeFilter.HideProxyAuthenticationRequired) != 0)
            {
                if (Item.IsProxy)
                {
                    if (Item.IsAuthenticationRequired)
                    {
                        return false;
                    }
                }
            }

            if ((m_FilterByResult & ResultFilter.Success) != 0)
            {
                if (!Item.IsSuccess)
                {
                    return false;
                }
            }

            if ((m_FilterByResult & ResultFilter.Errors) != 0)
            {
                if (Item.IsSuccess)
                {
                    return false;
                }
            }

            if (!"".Equals(m_FilterByNumber))
            {
                if (!Item.ContainsNumber(m_FilterByNumber))
                {
                    return false;
                }
            }

            if (m_FilterByStreamFlag != Streams.StreamFlag.None)
            {
                if (!Item.HasFlag(m_FilterByStreamFlag))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Swaps in a fresh list under the lock and returns the old one, so the caller owns the
        /// result and later adds go to the new list.
        /// </summary>
        public List<ISession> NewSessions
        {
            get
            {
                List<ISession> Result;

                lock (m_SessionList)
                {
                    Result = m_AddedSessionList;
                    m_AddedSessionList = new List<ISession>();
                }

                return Result;
            }
        }

        /// <summary>
        /// Same swap as NewSessions. A session updated twice before this is read appears twice in
        /// the result.
        /// </summary>
        public List<ISession> UpdatedSessions
        {
            get
            {
                List<ISession> Result;

                lock (m_SessionList)
                {
                    Result = m_UpdatedSessionList;
                    m_UpdatedSessionList = new List<ISession>();
                }

                return Result;
            }
        }

        /// <summary>
        /// A snapshot copy of the visible list, taken under the lock, so callers can iterate it
        /// while Add changes the original.
        /// </summary>
        public List<ISession> Sessions
        {
            get
            {
                List<ISession> Result;

                lock (m_SessionList)
                {
                    Result = ((m_FilteredSessionList == null) ? m_SessionList : m_FilteredSessionList).ToList();
                }

                return Result;
            }
        }

        /// <summary>
        /// A record with Update false becomes a new SessionImpl inserted in StartTime order. A
        /// record with Update true refreshes the session with the same SessionId, and an unknown id
        /// is ignored.
        /// </summary>
        public void Add(NativeCode.Wrapper.TraceSession NewSession)
        {
            lock (m_SessionList)
            {
                Int32 i;
                SessionImpl session;

                if (!NewSession.Update)
                {
                    i = 0;
                    session = new SessionImpl(NewSession, m_StreamManager, m_TagDefinitionSetList);
                    // The new session goes before the first entry with a later start, so equal
                    // start times keep arrival order. Example: start times [100, 200, 200, 300]
                    // and a new 200 give insertion at index 3. When nothing is later, i ends equal
                    // to Count and the session is appended.
                    foreach (SessionImpl listEntry in m_SessionList)
                    {
                        if (session.StartTime < listEntry.StartTime)
                        {
                            m_SessionList.Insert(i, session);
                            break;
                        }

                        ++i;
                    }
                    if (i >= m_SessionList.Count)
                    {
                        m_SessionList.Add(session);
                    }

                    // While a filter is active, a matching session is inserted into the filtered
                    // list by the same rule and announced. A non-matching session is stored but
                    // not announced.
                    if (m_FilteredSessionList != null)
                    {
                        if (MatchFilter(session))
                        {
                            i = 0;
                            foreach (SessionImpl listEntry in m_FilteredSessionList)
                            {
                                if (session.StartTime < listEntry.StartTime)
                                {
                                    m_FilteredSessionList.Insert(i, session);
                                    break;
                                }

                                ++i;
                            }
                            if (i >= m_FilteredSessionList.Count)
                            {
                                m_FilteredSessionList.Add(session);
                            }

                            m_AddedSessionList.Add(session);
                        }
                    }
                    else
                    {
                        m_AddedSessionList.Add(session);
                    }
                }
                else
                {
                    // Updated sessions are announced whether or not they pass the active filter.
                    foreach (SessionImpl listEntry in m_SessionList)
                    {
                        if (listEntry.SessionId == NewSession.SessionId)
                        {
                            listEntry.Update(NewSession, m_StreamManager);
                            m_UpdatedSessionList.Add(listEntry);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must run before any session naming this set is added, because a session looks its set up
        /// only once, in its constructor.
        /// </summary>
        public void AddTagDefinitionSet(NativeCode.Wrapper.TraceTagDefinitionSet NewDefinitionSet)
        {
            m_TagDefinitionSetList.Add(new TagDefinitionSet(NewDefinitionSet));
        }

        /// <summary>
        /// Stops after the first session that newly gets a stream, so each call resolves at most
        /// one session's stream or leg stream. Sub-stream lookups inside the visited legs are all
        /// retried, and m_SessionList is not locked here.
        /// </summary>
        public void UpdateStreamAssignment()
        {
            foreach (SessionImpl session in m_SessionList)
            {
                if (session.UpdateStreamAssignment(m_StreamManager))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the cached row unless it is missing, was built with a different display offset,
        /// or the stream flag changed. An index outside the visible list returns an empty item.
        /// </summary>
        public ListViewItem GetListViewItem(Int32 Index)
        {
            ListViewItem Item = null;

            lock (m_SessionList)
            {
                List<ISession> sessionList = (m_FilteredSessionList == null) ? m_SessionList : m_FilteredSessionList;
                if ((Index >= 0) && (Index < sessionList.Count()))
                {
                    if ((((SessionImpl)sessionList[Index]).CachedListViewItem == null) ||
                        (((SessionImpl)sessionList[Index]).CachedTimezoneMilliSeconds != m_UtcFromDisplayMilliSeconds) ||
                        !((SessionImpl)sessionList[Index]).MatchStreamFlag())
                    {
                        Item = new ListViewItem();
                        ((SessionImpl)sessionList[Index]).FillListViewItem(Item, m_UtcFromDisplayMilliSeconds);
                    }
                    else
                    {
                        Item = ((SessionImpl)sessionList[Index]).CachedListViewItem;
                    }
                }
                else
                {
                    Item = new ListViewItem();
                }
            }

            return Item;
        }

        /// <summary>
        /// The filtered list is emptied rather than set to null, so Count and Sessions keep reading
        /// it, and Add keeps inserting into it. With the filters reset, MatchFilter passes every
        /// new session.
        /// </summary>
        public void Clear()
        {
            lock (m_SessionList)
            {
                m_SessionList.Clear();
                if (m_FilteredSessionList != null)
                {
                    m_FilteredSessionList.Clear();
                }
                if (m_AddedSessionList != null)
                {
                    m_AddedSessionList.Clear();
                }
                m_TagDefinitionSetList.Clear();
            }

            m_FilterByType = TypeFilter.None;
            m_FilterByResult = ResultFilter.None;
            m_FilterByNumber = "";
            m_FilterByStreamFlag = Streams.StreamFlag.None;
        }

        /// <summary>
        /// Maps each stream to a tree tag: a session tag when it is a session's base or proposal
        /// stream, a member tag when it is a leg's stream, and a bare stream tag otherwise.
        /// Sessions are searched in list order, and the first match wins.
        /// </summary>
        public List<INodeTag> GetNodes(List<Streams.IStream> Streams)
        {
            List<INodeTag> NodeList = new List<INodeTag>();
            foreach (Streams.IStream stream in Streams)
            {
                Boolean found = false;
                foreach (SessionImpl session in m_SessionList)
                {
                    if (session.BaseStream == stream)
                    {
                        NodeList.Add(new NodeTag(session));
                        found = true;
                        break;
                    }
                    else
                    if (session.ProposalStream == stream)
                    {
                        NodeList.Add(new NodeTag(session));
                        found = true;
                        break;
                    }
                    else
                    {
                        INodeTag Tag = session.GetNode(stream);
                        if (Tag != null)
                        {
                            NodeList.Add(Tag);
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    NodeList.Add(new NodeTag(stream));
                }
            }

            if (NodeList.Count == 0)
            {
                foreach (Streams.IStream stream in Streams)
                {
                    if (stream.IsSigSession)
                    {
                        NodeList.Add(new NodeTag(stream));
                    }
                }
            }

            return NodeList;
        }

        /// <summary>
        /// Follows ReplacedBySessionId to the session with that id that also has ReplacesSession
        /// set. The result is null when none is found, or when Input is not a SessionImpl.
        /// </summary>
        public ISession GetReplacementResult(ISession Input)
        {
            if (Input is SessionImpl)
            {
                SessionImpl session = (Input as SessionImpl);
                if (session.ReplacedBySessionId != 0)
                {
                    lock (m_SessionList)
                    {
                        foreach (SessionImpl entry in m_SessionList)
                        {
                            if (entry.ReplacesSession && (entry.SessionId == session.ReplacedBySessionId))
                            {
                                return entry;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reverse lookup: finds a session whose ReplacedBySessionId is Input's id, and uses bFirst
        /// to choose between the first and a later replaced session.
        /// </summary>
        public ISession GetReplacedSession(ISession Input, Boolean bFirst)
        {
            if (Input is SessionImpl)
            {
                SessionImpl session = (Input as SessionImpl);
                if (session.ReplacesSession)
                {
                    lock (m_SessionList)
                    {
                        foreach (SessionImpl entry in m_SessionList)
                        {
                            if (entry.ReplacedBySessionId == session.SessionId)
                            {
                                if (entry.ReplacedFirstSession == bFirst)
                                {
                                    return entry;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Marker value placed in the placeholder child's Tag. OnExpandTreeItem compares against it
        /// with Equals on the boxed integer.
        /// </summary>
        private const int m_EmptyTreeViewTag = 100;
        private List<ISession> m_SessionList;
        /// <summary>
        /// Null means no filter is active. Otherwise it holds the matching sessions in StartTime
        /// order.
        /// </summary>
        private List<SessionManager.ISession> m_FilteredSessionList;
        private List<ISession> m_AddedSessionList;
        private List<ISession> m_UpdatedSessionList;
        /// <summary>
        /// Display offset in milliseconds added to every shown time and compared against each row's
        /// cached offset.
        /// </summary>
        private Int32 m_UtcFromDisplayMilliSeconds;
        private Streams m_StreamManager;
        private List<TagDefinitionSet> m_TagDefinitionSetList;

        /// <summary>
        /// A named list of tag definitions from the native side, or the built-in default list.
        /// Sessions pick one set at construction, and members use it to color the tags in number
        /// tooltips.
        /// </summary>
        private class TagDefinitionSet
        {
            /// <summary>
            /// Reads DefSet.Count consecutive TraceTagDefinition records starting at
            /// DefSet.Definitions, stepping by the unmanaged record size. A count of 0 yields an
            /// empty list.
            /// </summary>
            public TagDefinitionSet(NativeCode.Wrapper.TraceTagDefinitionSet DefSet)
            {
                Identifier = DefSet.Identifier;
                TagDefinitions = new List<TagDefinition>();
                IntPtr Curr = DefSet.Definitions;
                for (UInt32 i = 0; i < DefSet.Count; ++i)
                {
                    TagDefinitions.Add(new TagDefinition(Curr));
                    Curr += Marshal.SizeOf(typeof(NativeCode.Wrapper.TraceTagDefinition));
                }
            }

            /// <summary>
            /// The built-in set has a null Identifier, so MatchIdentifier never selects it. It is
            /// reached only through DefaultTagDefinitionSet.
            /// </summary>
            public TagDefinitionSet()
            {
                Identifier = null;
                TagDefinitions = new List<TagDefinition>();
                TagDefinitions.Add(new TagDefinition("anonymous", NativeCode.Wrapper.TraceTagColor.Red, "Address presentation is restricted/anonymity is requested."));
                TagDefinitions.Add(new TagDefinition("userIp", NativeCode.Wrapper.TraceTagColor.Yellow, "Address is a user name and SIP signaling includes the 'user=ip' parameter."));
                TagDefinitions.Add(new TagDefinition("userPhone", NativeCode.Wrapper.TraceTagColor.Yellow, "Address is a phone number and SIP signaling includes the 'user=phone' parameter."));
            }

            /// <summary>
            /// False for the default set, and for any identifier that is not exactly equal.
            /// </summary>
            public Boolean MatchIdentifier(String TagDefinitionId)
            {
                return ((Identifier != null) && Identifier.Equals(TagDefinitionId));
            }

            /// <summary>
            /// Returns the first definition whose tag equals Tag exactly, or null, which makes the
            /// tooltip show the tag in white.
            /// </summary>
            public ITagDefinition GetTagDefinition(String Tag)
            {
                foreach (var def in TagDefinitions)
                {
                    if (def.Match(Tag))
                    {
                        return def;
                    }
                }

                return null;
            }

            private String Identifier { get; set; }
            private List<TagDefinition> TagDefinitions { get; set; }

            /// <summary>
            /// A single default set shared by every session that names no tag set.
            /// </summary>
            public static TagDefinitionSet DefaultTagDefinitionSet = new TagDefinitionSet();
        }

        /// <summary>
        /// One tag with its display color and comment, built either from a native record or from
        /// the built-in defaults.
        /// </summary>
        private class TagDefinition : ITagDefinition
        {
            public TagDefinition(IntPtr TagData)
            {
                NativeCode.Wrapper.TraceTagDefinition Definition = (NativeCode.Wrapper.TraceTagDefinition)Marshal.PtrToStructure(TagData, typeof(NativeCode.Wrapper.TraceTagDefinition));
                Tag = CustomControls.StringHelper.Utf8ToString(Definition.Tag);
                Comment = CustomControls.StringHelper.Utf8ToString(Definition.Comment);
                ConvertColor(Definition.Color);
            }

            public TagDefinition(String TagName, NativeCode.Wrapper.TraceTagColor TagColor, String TagComment)
            {
                Tag = TagName;
                Comment = TagComment;
                ConvertColor(TagColor);
            }

            /// <summary>
            /// Ordinal, case-sensitive comparison, so "Anonymous" does not match the built-in
            /// "anonymous".
            /// </summary>
            public Boolean Match(String RefTag)
            {
                return Tag.Equals(RefTag);
            }

            public Color Color { get; private set; }
            public String Tag { get; private set; }
            public String Comment { get; private set; }

            /// <summary>
            /// Maps the native color name to a fixed RGB value. A value not listed leaves Color at
            /// its default, Color.Empty.
            /// </summary>
            private void ConvertColor(NativeCode.Wrapper.TraceTagColor TagColor)
            {
                switch (TagColor)
                {
                    case NativeCode.Wrapper.TraceTagColor.Red: Color = System.Drawing.Color.FromArgb(255, 201, 201); break;
                    case NativeCode.Wrapper.TraceTagColor.Orange: Color = System.Drawing.Color.FromArgb(255, 232, 201); break;
                    case NativeCode.Wrapper.TraceTagColor.Yellow: Color = System.Drawing.Color.FromArgb(255, 255, 201); break;
                    case NativeCode.Wrapper.TraceTagColor.Green: Color = System.Drawing.Color.FromArgb(201, 255, 201); break;
                    case NativeCode.Wrapper.TraceTagColor.Blue: Color = System.Drawing.Color.FromArgb(201, 255, 255); break;
                    case NativeCode.Wrapper.TraceTagColor.Indigo: Color = System.Drawing.Color.FromArgb(201, 232, 255); break;
                    case NativeCode.Wrapper.TraceTagColor.Violet: Color = System.Drawing.Color.FromArgb(232, 201, 255); break;
                    case NativeCode.Wrapper.TraceTagColor.White: Color = System.Drawing.Color.FromArgb(255, 255, 255); break;
                    case NativeCode.Wrapper.TraceTagColor.Grey: Color = System.Drawing.Color.FromArgb(232, 232, 232); break;
                    case NativeCode.Wrapper.TraceTagColor.Black: Color = System.Drawing.Color.FromArgb(180, 180, 180); break;
                    default: break;
                }
            }
        }
    }
}
