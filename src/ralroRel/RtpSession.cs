/*
 * Keeps one RTP session's packets in order of their order id, flags packet loss and late arrival,
 * and turns payload type and telephony event numbers into display text. AddPacket places each
 * packet by order id, measures its Timestamp gap to the packet before it, and marks it delayed
 * against a static threshold that every session shares. Union merges two sessions by the same
 * ordering into a new one. SIP messages given to SIPMessages supply a=rtpmap mappings, and
 * FormatPayloadType and PayloadFrameRate check these before falling back to the static RFC 3551
 * table.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using static ralroRel.Streams;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

#endregion


namespace ralroRel
{
    /// <summary>
    /// The packet and payload lists belong to each instance, but the delay threshold is static and
    /// shared by every session.
    /// </summary>
    public class RtpSession : IRtpSession
    {
        #region Constants

        /// <summary>
        /// Packets carry this value as their Payload to mark T.38 UDPTL. IsT38Udptl tests for it,
        /// appended T.38 packets are never marked delayed, and FormatPayloadType names them before
        /// any lookup.
        /// </summary>
        public const int PayloadT38Udptl = 65535; //a value that doesn't exist in RFC 3551

        #endregion


        #region Fields

        /// <summary>
        /// Largest gap between consecutive packet Timestamps that is not flagged, in Timestamp's
        /// units. It is static, so a change applies to every session's later AddPacket and Union
        /// calls and leaves flags already set as they are.
        /// </summary>
        private static int m_PacketDelayThreshold = 100;

        /// <summary>
        /// Kept ascending by order id, with equal ids in arrival order. It is also the lock object
        /// for AddPacket, GetPacket and GetPackets.
        /// </summary>
        private List<RtpPacket> m_PacketList = new List<RtpPacket>();
        /// <summary>
        /// Mappings parsed from a=rtpmap headers, in the order they were first seen.
        /// </summary>
        private List<RtpPayload> m_PayloadList = new List<RtpPayload>();
        /// <summary>
        /// Set once any added packet reports loss; nothing in the class clears it.
        /// </summary>
        private bool m_ContainsPacketLoss = false;
        private bool m_ContainsDelayed = false;
        /// <summary>
        /// Set when SIPMessages receives a non-empty list. After that, unknown payload numbers show
        /// as "Unknown(96)" instead of "96".
        /// </summary>
        private bool m_bSdpProcessed;

        // Payload Type: an index < 34 indicates a standard payload (RFC 3551)
        private enum StandardPayload
        {
            PCMU = 0,
            GSM = 3,
            G723 = 4,
            DVI4_8000 = 5,
            DVI4_16000 = 6,
            LPC = 7,
            PCMA = 8,
            G722 = 9,
            L16 = 10,
            L16x = 11,
            QCELP = 12,
            /// <summary>
            /// IsComfortNoise compares Payload with this value. A comfort-noise predecessor keeps
            /// the next packet from being marked delayed.
            /// </summary>
            CN = 13,
            MPA = 14,
            G728 = 15,
            DVI4_11025 = 16,
            DVI4_22050 = 17,
            G729 = 18,
            CelB = 25,
            JPEG = 26,
            nv = 28,
            H261 = 31,
            MPV = 32,
            MP2T = 33,
            H263 = 34
        }

        // Telephony Event (RFC 4733)
        private enum TelephonyEventGroup
        {
            /// <summary>
            /// Start offsets of the RFC 4733 event groups. FormatTelephonyEvent subtracts them to
            /// index each group's table.
            /// </summary>
            DtmpStart = 0,
            DataFaxStart = 32,
            E182LineStart = 64,
            CountrySpecificStart = 96,
            TrunkStart = 128,
            TrunkEnd = 173
        }

        #endregion


        #region Construction

        /// <summary>
        /// Starts with no packets, no payload mappings and SDP not yet processed.
        /// </summary>
        public RtpSession()
        {
        }

        #endregion


        #region Static Properties

        public static int PacketDelayThreshold
        {
            get { return m_PacketDelayThreshold; }
            set { m_PacketDelayThreshold = value; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Keeps the list sorted by OrderId. A packet whose id is not below the last one's is
        /// appended; any other packet goes in front of the first packet with a higher id, so equal
        /// ids stay in arrival order. PacketLoss only raises the session flag and does not affect
        /// placement.
        /// </summary>
        public void AddPacket(uint OrderId, int MemberId, bool bReceive, string SourceAddress, int SourcePort,
            string DestinationAddress, int DestinationPort, RtpTransport Transport, ulong Timestamp, uint SSRC,
            int Sequence, int PacketTimestamp, int Payload, int PacketLength, int Version, int Padding, int CRCCount,
            int Extension, int Marker, bool PacketLoss, bool Secure, IStream Stream, IStreamItem StreamItem, bool OutOfTime)
        {
            RtpPacket NewPacket = new RtpPacket(OrderId, MemberId, bReceive, SourceAddress, SourcePort, DestinationAddress,
                DestinationPort, Transport, Timestamp, SSRC, Sequence, PacketTimestamp, Payload, PacketLength, Version,
                Padding, CRCCount, Extension, Marker, PacketLoss, Secure, Stream, StreamItem, OutOfTime);
            int i = 0;

            // The list and the flags are changed under this lock. GetPacket and GetPackets take the
            // same lock. PacketCount does not.
            lock (m_PacketList)
            {
                if (PacketLoss)
                {
                    m_ContainsPacketLoss = true;
                }

                // The first packet has no predecessor, so its DiffPrevPacket stays 0 and it is
                // never marked delayed.
                if (m_PacketList.Count == 0)
                {
                    m_PacketList.Add(NewPacket);
                    return;
                }

                // IsEarlier(OrderId) is true when OrderId is below the last packet's id, so this
                // branch takes ids equal to or above it.
                if (!m_PacketList[m_PacketList.Count - 1].IsEarlier(OrderId))
                {
                    // The ulong difference is cast to int. Example with threshold 100: a previous
                    // Timestamp of 1000 and a new one of 1150 give 150, so the packet is marked
                    // delayed unless the previous packet is comfort noise, the new one has its
                    // marker bit set, or it is T.38.
                    NewPacket.DiffPrevPacket = (int)(NewPacket.Timestamp - m_PacketList[m_PacketList.Count - 1].Timestamp);
                    if (NewPacket.DiffPrevPacket > m_PacketDelayThreshold &&
                        !m_PacketList[m_PacketList.Count - 1].IsComfortNoise && NewPacket.Marker == 0 &&
                        !NewPacket.IsT38Udptl)
                    {
                        NewPacket.Delayed = true;
                        m_ContainsDelayed = true;
                    }

                    m_PacketList.Add(NewPacket);
                    return;
                }

                // Reached only for an id below the last packet's. i counts positions so that
                // Insert gets the index of the first packet with a higher id.
                foreach (RtpPacket ListItem in m_PacketList)
                {
                    if (ListItem.IsEarlier(OrderId))
                    {
                        // Here the gap is taken from the packet at i, the one the new packet is
                        // placed in front of, while the comfort-noise test looks at the list's
                        // last packet. This branch has no T.38 test.
                        NewPacket.DiffPrevPacket = (int)(NewPacket.Timestamp - m_PacketList[i].Timestamp);
                        if (NewPacket.DiffPrevPacket > m_PacketDelayThreshold &&
                            !m_PacketList[m_PacketList.Count - 1].IsComfortNoise && NewPacket.Marker == 0)
                        {
                            NewPacket.Delayed = true;
                            m_ContainsDelayed = true;
                        }

                        m_PacketList.Insert(i, NewPacket);
                        return;
                    }

                    ++i;
                }

                NewPacket.DiffPrevPacket = (int)(NewPacket.Timestamp - m_PacketList[m_PacketList.Count - 1].Timestamp);
                m_PacketList.Add(NewPacket);
            }
        }

        /// <summary>
        /// Builds a new list under the lock, so callers can walk it while packets are being added.
        /// The packet objects in it are the same ones the session holds.
        /// </summary>
        public List<IRtpPacket> GetPackets()
        {
            lock (m_PacketList)
            {
                return new List<IRtpPacket>(m_PacketList.Cast<IRtpPacket>());
            }
        }

        /// <summary>
        /// An index at or past Count gives null rather than an exception.
        /// </summary>
        public IRtpPacket GetPacket(int ListIndex)
        {
            lock (m_PacketList)
            {
                return m_PacketList.Count > ListIndex ? m_PacketList[ListIndex] : null;
            }
        }

        public int PacketCount
        {
            get { return m_PacketList.Count; }
        }

        public bool ContainsPacketLoss
        {
            get { return m_ContainsPacketLoss; }
        }

        public bool ContainsDelayedPackets
        {
            get { return m_ContainsDelayed; }
        }

        /// <summary>
        /// Builds a new session from this one and Add, merging packets by order id. When either
        /// side is empty, the result takes the other side's list object itself, so later changes to
        /// that list show in both sessions. Add's list is read through a cast, so Add must be an
        /// RtpSession. Only packets and the two flags carry over: the result has no payload
        /// mappings and m_bSdpProcessed is false. No lock is taken.
        /// </summary>
        public IRtpSession Union(IRtpSession Add, bool bSameStream)
        {
            RtpSession Added = new RtpSession();

            if (m_PacketList.Count == 0)
            {
                if (Add != null)
                {
                    Added.m_ContainsPacketLoss = Add.ContainsPacketLoss;
                    Added.m_ContainsDelayed = Add.ContainsDelayedPackets;
                    Added.m_PacketList = ((RtpSession)Add).m_PacketList;
                }
            }
            else if (Add == null || Add.GetPackets().Count == 0)
            {
                Added.m_ContainsPacketLoss = m_ContainsPacketLoss;
                Added.m_ContainsDelayed = m_ContainsDelayed;
                Added.m_PacketList = m_PacketList;
            }
            else
            {
                int i = 0;
                int j = 0;

                while (i < m_PacketList.Count && j < ((RtpSession)Add).m_PacketList.Count)
                {
                    // This is true when Add's packet has the lower id, so that packet goes first;
                    // on equal ids this session's packet goes first. Packets taken in this loop
                    // keep their DiffPrevPacket and Delayed values.
                    if (m_PacketList[i].IsEarlier(((RtpSession)Add).m_PacketList[j]))
                    {
                        Added.m_PacketList.Add(((RtpSession)Add).m_PacketList[j]);
                        ++j;
                    }
                    else
                    {
                        Added.m_PacketList.Add(m_PacketList[i]);
                        ++i;
                    }
                }

                // After the loop at most one side has packets left. With bSameStream, only the
                // first leftover packet is measured again against the last merged one, using
                // AddPacket's delay rule. It writes into the shared packet object, so the source
                // session sees the change too.
                if (bSameStream && i < m_PacketList.Count)
                {
                    m_PacketList[i].DiffPrevPacket = (int)(m_PacketList[i].Timestamp -
                        Added.m_PacketList[Added.m_PacketList.Count - 1].Timestamp);

                    if (m_PacketList[i].DiffPrevPacket > m_PacketDelayThreshold &&
                        !Added.m_PacketList[Added.m_PacketList.Count - 1].IsComfortNoise
                        && m_PacketList[i].Marker == 0)
                    {
                        m_PacketList[i].Delayed = true;
                        // This sets the flag on this session, not on the result; the check further
                        // down carries it into the result.
                        m_ContainsDelayed = true;
                    }
                }

                while (i < m_PacketList.Count)
                {
                    Added.m_PacketList.Add(m_PacketList[i]);
                    ++i;
                }

                if (bSameStream && j < ((RtpSession)Add).m_PacketList.Count)
                {
                    ((RtpSession)Add).m_PacketList[j].DiffPrevPacket = (int)(((RtpSession)Add).m_PacketList[j].Timestamp -
                        Added.m_PacketList[Added.m_PacketList.Count - 1].Timestamp);
                    if (((RtpSession)Add).m_PacketList[j].DiffPrevPacket > m_PacketDelayThreshold &&
                        !Added.m_PacketList[Added.m_PacketList.Count - 1].IsComfortNoise &&
                        ((RtpSession)Add).m_PacketList[j].Marker == 0)
                    {
                        ((RtpSession)Add).m_PacketList[j].Delayed = true;
                        // Sets this session's flag even though the packet belongs to Add; the
                        // later check then carries it into the result.
                        m_ContainsDelayed = true;
                    }
                }

                while (j < ((RtpSession)Add).m_PacketList.Count)
                {
                    Added.m_PacketList.Add(((RtpSession)Add).m_PacketList[j]);
                    ++j;
                }

                // The result reports loss or delay when either input does.
                if (m_ContainsPacketLoss || Add.ContainsPacketLoss)
                {
                    Added.m_ContainsPacketLoss = true;
                }

                if (m_ContainsDelayed || Add.ContainsDelayedPackets)
                {
                    Added.m_ContainsDelayed = true;
                }
            }

            return Added;
        }

        /// <summary>
        /// There is only a setter. Each assignment adds to the mappings already held, and a null
        /// list throws at Count.
        /// </summary>
        public List<ISipMessage> SIPMessages
        {
            set
            {
                if (value.Count > 0)
                {
                    m_bSdpProcessed = true;
                }

                foreach (ISipMessage Msg in value)
                {
                    foreach (string Hdr in Msg.Headers)
                    {
                        // Example: "a=rtpmap:96 opus/48000/2" has its first space at index 11, so
                        // the payload number is the text from index 9 up to 11, "96", and the name
                        // is "opus/48000/2". A header with no number before the space is skipped,
                        // and a number that fails to parse is dropped by the empty catch.
                        if (Hdr.StartsWith("a=rtpmap:"))
                        {
                            try
                            {
                                int Space = Hdr.IndexOf(" ");
                                if ((Space != -1) && (Space > "a=rtpmap:".Length))
                                {
                                    uint Pay = Convert.ToUInt32(Hdr.Substring("a=rtpmap:".Length,
                                        Space - "a=rtpmap:".Length));
                                    string Name = Hdr.Substring(Space + 1);
                                    // The stored direction is the opposite of the message's, and
                                    // Match compares it with the packet's Incoming. So an rtpmap
                                    // in an outgoing message applies to incoming packets, and the
                                    // reverse.
                                    RtpPayload PayLoad = new RtpPayload(Pay, Name, Msg.Timestamp,
                                        Msg.MemberId, !Msg.Incoming);

                                    // Contains uses RtpPayload.Equals, which ignores the name. A
                                    // second mapping with the same payload, time, member and
                                    // direction is not added, and the first name stays.
                                    if (!m_PayloadList.Contains(PayLoad))
                                    {
                                        m_PayloadList.Add(PayLoad);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolution order: the T.38 marker first, then the first matching SDP mapping, then the
        /// static table.
        /// </summary>
        public string FormatPayloadType(IRtpPacket Packet)
        {
            if (Packet.IsT38Udptl)
            {
                return "T.38 UDPTL";
            }

            foreach (RtpPayload Pay in m_PayloadList)
            {
                // Mappings are checked in insertion order and the first match wins; a mapping
                // added later for the same number, member and direction is not preferred.
                if (Pay.Match((uint)Packet.Payload, Packet.Timestamp, Packet.MemberId, Packet.Incoming))
                {
                    // Any name starting with "opus", in any letter case, is shortened to "Opus".
                    // Other names keep their rate suffix, for example "PCMU/8000".
                    if (Pay.DisplayName.IndexOf("opus", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return "Opus";
                    }
                    else
                    {
                        return Pay.DisplayName;
                    }
                }
            }

            return FormatStandardPayloadType(Packet.Payload, m_bSdpProcessed);
        }

        /// <summary>
        /// Uses the same first-match rule as FormatPayloadType. Without a match, including T.38
        /// packets and static payloads with no rtpmap, the rate is 8000.
        /// </summary>
        public uint PayloadFrameRate(IRtpPacket Packet)
        {
            foreach (RtpPayload Pay in m_PayloadList)
            {
                if (Pay.Match((uint)Packet.Payload, Packet.Timestamp, Packet.MemberId, Packet.Incoming))
                {
                    return Pay.FrameRate;
                }
            }

            return 8000;
        }

        #endregion


        #region Static Constants

        /// <summary>
        /// Indexed by payload number, 0 to 34. An empty entry means the number has no name here and
        /// goes to the fallback in FormatStandardPayloadType.
        /// </summary>
        static private string[] PayloadTable = new string[]
        {
            "PCMU", "", "", "GSM", "G723", "DVI4", "DVI4", "LPC", "PCMA", "G722", "L16", "L16", 
            "QCELP", "CN", "MPA", "G728", "DVI4", "DVI4", "G729", "", "", "", "", "", "", 
            "CelB", "JPEG", "", "nv", "", "", "H261", "MPV", "MP2T", "H263"
        };

        // taken from RFC 4733
        static private string[] DtmfEventTable = new string[]
        {
            "Digit '0'", "Digit '1'", "Digit '2'", "Digit '3'", "Digit '4'", 
            "Digit '5'", "Digit '6'", "Digit '7'", "Digit '8'", "Digit '9'", 
            "Digit '*'", "Digit '#'", "Digit 'A'", "Digit 'B'", "Digit 'C'", 
            "Digit 'D'", "Flash"
        };

        /// <summary>
        /// Covers events 32 to 49.
        /// </summary>
        static private string[] DataFaxEventTable = new string[]
        {
            "Answer tone (ANS)", "/ANS", "ANSam", "/ANSam", "Calling tone (CNG)", 
            "V.21 channel 1, '0' bit", "V.21 channel 1, '1' bit", 
            "V.21 channel 2, '0' bit", "V.21 channel 2, '1' bit", 
            "CRdi", "CRdr", "CRe", "ESi", "ESr", "MRdi", "MRdr", "MRe", "CT"
        };

        /// <summary>
        /// Covers events 64 to 89.
        /// </summary>
        static private string[] E182LineEventTable = new string[]
        {
            "Off Hook", "On Hook", "Dial tone", "PABX internal dial tone", 
            "Special dial tone", "Second dial tone", "Ringing tone", "Special ringing tone", 
            "Busy tone", "Congestion tone", "Special information tone", "Comfort tone", 
            "Hold tone", "Record tone", "Caller waiting tone", "Call waiting tone", 
            "Pay tone", "Positive indication tone", "Negative indication tone", "Warning tone", 
            "Intrusion tone", "Calling card service tone", "Payphone recognition tone", 
            "CPE alerting signal(CAS)", "Off-hook warning tone", "Ring"
        };

        /// <summary>
        /// Covers events 96 to 112.
        /// </summary>
        static private string[] CountrySpecificEventTable = new string[]
        {
            "Acceptance tone", "Confirmation tone", "Dial tone, recall", "End of three party service tone", 
            "Facilities tone", "Line lockout tone", "Number unobtainable tone", "Offering tone", 
            "Permanent signal tone", "Preemption tone", "Queue tone", "Refusal tone", "Route tone", 
            "Valid tone", "Waiting tone", "Warning tone (end of period)", "Warning Tone (PIP tone)"
        };

        #endregion


        #region Nested Classes

        /// <summary>
        /// Holds one packet's header fields and capture details. After construction only
        /// DiffPrevPacket, Delayed and TelephoneEventDetails can change, set by the session's
        /// ordering code or from outside.
        /// </summary>
        private class RtpPacket : IRtpPacket
        {
            #region Fields

            /// <summary>
            /// Ordering key compared by both IsEarlier overloads; no property exposes it.
            /// </summary>
            uint m_OrderId;

            #endregion


            #region Construction

            public RtpPacket(uint ParamOrderId, int ParamMemberId, bool ParamReceive, string ParamSourceAddress, int ParamSourcePort,
                string ParamDestinationAddress, int ParamDestinationPort, RtpTransport ParamTransport, ulong ParamTimestamp, uint ParamSSRC,
                int ParamSequence, int ParamPacketTimestamp, int ParamPayload, int ParamPacketLength, int ParamVersion, int ParamPadding, int ParamCRCCount,
                int ParamExtension, int ParamMarker, bool ParamPacketLoss, bool ParamSecure, IStream ParamStream, IStreamItem ParamStreamItem, bool OutOfTimeWindow)
            {
                m_OrderId = ParamOrderId;
                MemberId = ParamMemberId;
                Incoming = ParamReceive;
                // Outgoing is always the inverse of Incoming.
                Outgoing = !ParamReceive;
                Timestamp = ParamTimestamp;
                DiffPrevPacket = 0;
                SourceAddress = ParamSourceAddress;
                SourcePort = ParamSourcePort;
                DestinationAddress = ParamDestinationAddress;
                DestinationPort = ParamDestinationPort;
                Transport = ParamTransport;
                SSRC = ParamSSRC;
                Sequence = ParamSequence;
                PacketTimestamp = ParamPacketTimestamp;
                Payload = ParamPayload;
                Length = ParamPacketLength;
                Version = ParamVersion;
                Padding = ParamPadding;
                CRCCount = ParamCRCCount;
                Extension = ParamExtension;
                Marker = ParamMarker;
                PacketLoss = ParamPacketLoss;
                Delayed = false;
                Secure = ParamSecure;
                Stream = ParamStream;
                StreamItem = ParamStreamItem;
                CpuLoad = 0;
                OutOfTime = OutOfTimeWindow;
                TelephoneEventDetails = "";
            }

            #endregion


            #region Methods

            /// <summary>
            /// True when the argument's order id is lower than this packet's, meaning the argument
            /// belongs before this packet. Equal ids give false.
            /// </summary>
            public bool IsEarlier(uint Order)
            {
                return Order < m_OrderId;
            }

            public bool IsEarlier(RtpPacket Packet)
            {
                return Packet.m_OrderId < m_OrderId;
            }

            #endregion


            #region Properties

            public bool Incoming { get; private set; }
            public bool Outgoing { get; private set; }
            public ulong Timestamp { get; private set; }
            public int DiffPrevPacket { get; set; }
            public int MemberId { get; private set; }
            public string SourceAddress { get; private set; }
            public int SourcePort { get; private set; }
            public string DestinationAddress { get; private set; }
            public int DestinationPort { get; private set; }
            public RtpTransport Transport { get; private set; }
            public uint SSRC { get; private set; }
            public int Sequence { get; private set; }
            public int PacketTimestamp { get; private set; }
            public int Payload { get; private set; }
            public bool IsT38Udptl { get { return Payload == PayloadT38Udptl; } }
            public int Length { get; private set; }
            public int Version { get; private set; }
            public int Padding { get; private set; }
            public int CRCCount { get; private set; }
            public int Extension { get; private set; }
            public int Marker { get; private set; }
            public uint CpuLoad { get; private set; }
            public IStream Stream { get; private set; }
            public IStreamItem StreamItem { get; private set; }
            public bool PacketLoss { get; private set; }
            public bool Delayed { get; set; }
            public bool IsComfortNoise { get { return Payload == (int)StandardPayload.CN; } }
            public bool Secure { get; private set; }
            public bool OutOfTime { get; private set; }
            public string TelephoneEventDetails { get; set; }

            #endregion
        }

        /// <summary>
        /// One rtpmap entry. It applies to packets with its payload number, member and direction
        /// whose Timestamp is at or after the SIP message's.
        /// </summary>
        private class RtpPayload : IEquatable<RtpPayload>
        {
            #region Fields

            private uint m_Payload;
            private uint m_FrameRate;
            private string m_DisplayName;
            private ulong m_Timestamp;
            private int m_MemberId;
            private bool m_bIncoming;

            #endregion


            #region Construction

            public RtpPayload(uint Payload, string DisplayName, ulong Timestamp, int MemberId, bool bIncoming)
            {
                m_Payload = Payload;
                m_DisplayName = DisplayName;
                m_Timestamp = Timestamp;
                m_MemberId = MemberId;
                m_bIncoming = bIncoming;
                m_FrameRate = 8000;

                // The frame rate is the number after the first '/', up to any second '/'.
                // "PCMU/8000" gives 8000 and "opus/48000/2" gives 48000. A name without a slash
                // keeps 8000.
                try
                {
                    int Slash = DisplayName.IndexOf('/');
                    // A slash at index 0 keeps 8000. A rate that fails to parse also keeps 8000,
                    // because the exception is swallowed before m_FrameRate is assigned.
                    if (Slash > 0)
                    {
                        int End = DisplayName.IndexOf('/', Slash + 1);
                        m_FrameRate = Convert.ToUInt32(End > Slash ?
                            DisplayName.Substring(Slash + 1, End - Slash - 1) : DisplayName.Substring(Slash + 1));
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Compares every field except the name and the frame rate. List.Contains in the
            /// SIPMessages setter relies on this.
            /// </summary>
            public bool Equals(RtpPayload Other)
            {
                if (m_Payload == Other.m_Payload && m_Timestamp == Other.m_Timestamp &&
                    m_MemberId == Other.m_MemberId && m_bIncoming == Other.m_bIncoming)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Unlike Equals, the timestamp test is "at or after", so one mapping covers every
            /// later packet.
            /// </summary>
            public bool Match(uint Payload, ulong Timestamp, int MemberId, bool Incoming)
            {
                if (Payload == m_Payload && Timestamp >= m_Timestamp &&
                    MemberId == m_MemberId && Incoming == m_bIncoming)
                {
                    return true;
                }

                return false;
            }

            public uint FrameRate
            {
                get { return m_FrameRate; }
            }

            public string DisplayName
            {
                get { return m_DisplayName; }
            }

            #endregion
        }

        #endregion


        #region Static Methods

        /// <summary>
        /// Address "a" with port 5004 gives "a:5004". A null or empty address with port 5004 gives
        /// "5004". With port 0 as well, Default is returned.
        /// </summary>
        public static string FormatAddress(string Address, int Port, string Default)
        {
            if (Address != null && !Address.Equals(""))
            {
                if (Port != 0)
                {
                    return Address + ":" + Port.ToString();
                }

                return Address;
            }

            if (Port != 0)
            {
                return Port.ToString();
            }

            return Default;
        }

        /// <summary>
        /// Example: 0 gives "PCMU". 96, or an empty entry such as 1, gives "96" before any SDP is
        /// processed and "Unknown(96)" after.
        /// </summary>
        public static string FormatStandardPayloadType(int Payload, bool bSdpProcessed)
        {
            if (Payload < PayloadTable.Length && !PayloadTable[Payload].Equals(""))
            {
                return PayloadTable[Payload];
            }

            if (!bSdpProcessed)
            {
                return Payload.ToString();
            }
            else
            {
                return "Unknown(" + Payload.ToString() + ")";
            }
        }

        // according to RFC 3551 
        public static bool IsDynamicPayload(uint Payload)
        {
            // Inclusive range, 96 to 127.
            if (Payload >= 96 && Payload <= 127)
            {
                return true;
            }

            return false;
        }

        // Telephony Event (RFC 4733)
        public static string FormatTelephonyEvent(int Event) 
        {
            // Each group starts at its TelephonyEventGroup offset, and the index into the group's
            // table is the event minus that offset. For example, event 65 is
            // E182LineEventTable[1], "On Hook". Numbers in the gaps between a table's end and the
            // next group fall through to "Unknown Event".
            if (Event >= 0 && Event < DtmfEventTable.Length)
            {
                return DtmfEventTable[Event];
            }

            if (Event >= 32 && Event < (int)TelephonyEventGroup.DataFaxStart + DataFaxEventTable.Length)
            {
                return DataFaxEventTable[Event - (int)TelephonyEventGroup.DataFaxStart];
            }

            if (Event >= 64 && Event < (int)TelephonyEventGroup.E182LineStart + E182LineEventTable.Length)
            {
                return E182LineEventTable[Event - (int)TelephonyEventGroup.E182LineStart];
            }

            if (Event >= 96 && Event < (int)TelephonyEventGroup.CountrySpecificStart + CountrySpecificEventTable.Length)
            {
                return CountrySpecificEventTable[Event - (int)TelephonyEventGroup.CountrySpecificStart];
            }

            // The trunk group has no table, so events 128 to 172 are named by number; for example,
            // 150 gives "Trunk Event 150". The bounds here are literals rather than TrunkStart and
            // TrunkEnd.
            if (Event >=128 && Event < 173)
            {
                return "Trunk Event " + Event.ToString();
            }

            return "Unknown Event " + Event.ToString();
        }

        #endregion
    }
}
