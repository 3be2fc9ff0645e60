/*
 * Declares read-only views of a single RTP packet and of a session that holds such packets, plus
 * the transport kinds a packet can report. A session hands out its packets as a list or by index,
 * reports its count, and combines with another session through Union.
 */
using System;
using System.Collections.Generic;


using NPP = System.Math;

namespace ralroRel
{
    //
    //  The interface
    //
    /// <summary>
    /// Declarations of the public interface.
    /// </summary>
    public enum RtpTransport
    {
        /// <summary>
        /// The values are explicit, so the numbers stay fixed even if members are reordered.
        /// </summary>
        Udp = 0,
        Tcp = 1,
        TurnUdp = 2,
        TurnTcp = 3
    }

    public interface IRtpPacket
    {
        bool Incoming { get; }
        bool Outgoing { get; }
        ulong Timestamp { get; }
        int DiffPrevPacket { get; }
        int MemberId { get; }
        string SourceAddress { get; }
        int SourcePort { get; }
        string DestinationAddress { get; }
        int DestinationPort { get; }
        RtpTransport Transport { get; }
        uint SSRC { get; }
        int Sequence { get; }
        int PacketTimestamp { get; }
        int Payload { get; }
        bool IsT38Udptl { get; }
        int Length { get; }
        int Version { get; }
        int Padding { get; }
        int CRCCount { get; }
        int Extension { get; }
        int Marker { get; }
        uint CpuLoad { get; }

        Streams.IStream Stream { get; }
        Streams.IStreamItem StreamItem { get; }

        bool PacketLoss { get; }
        bool Delayed { get; }
        bool IsComfortNoise { get; }
        bool Secure { get; }
        bool OutOfTime { get; }

        /// <summary>
        /// This is the only settable member of IRtpPacket; every other member is get-only.
        /// </summary>
        string TelephoneEventDetails { get; set; }
    }

    public interface IRtpSession
    {
        List<IRtpPacket> GetPackets();
        IRtpPacket GetPacket(int ListIndex);
        int PacketCount { get; }
        bool ContainsPacketLoss { get; }
        bool ContainsDelayedPackets { get; }
        IRtpSession Union(IRtpSession Add, bool bSameStream);
        /// <summary>
        /// This is write-only, so callers can hand the session its SIP messages but cannot read
        /// them back through this interface.
        /// </summary>
        List<ISipMessage> SIPMessages { set; }
        string FormatPayloadType(IRtpPacket Packet); 
        uint PayloadFrameRate(IRtpPacket Packet);
    }
}
