/*
 * Turns captured channel streams into one in-memory pcap file. The static methods pick out TCP,
 * TLS and UDP channel streams by name and hand each one to a nested converter that is built for
 * that one call. Each converter returns a PcapPacketList of records that wrap logged payload bytes
 * in generated IP and TCP or UDP headers. GetData merges those lists by OrderId, writes the
 * 24-byte file header followed by every record, and reports which record came from the selected
 * item. The subclasses reach m_Stream and m_Protocol through the base constructor and build their
 * headers with the big-endian store helpers.
 */
using System;
using System.Collections.Generic;
using static ralroRel.Streams;

namespace ralroRel
{
    public partial class PcapConverter
    {
        /// <summary>
        /// The stream whose items a subclass reads; the constructor sets it once.
        /// </summary>
        private IStream m_Stream;
        /// <summary>
        /// IP protocol number that CreateV4Header writes into every IPv4 header; the subclasses
        /// pass 6 for TCP and TLS and 17 for UDP.
        /// </summary>
        private byte m_Protocol;

        /// <summary>
        /// Returns true when the list holds at least one TCP, TLS or UDP channel stream. It returns
        /// false at once when a TCP stream and its linked TLS stream are both in the list. Other
        /// names are ignored, and an empty list gives false.
        /// </summary>
        public static bool SupportsStream(List<IStream> Streams)
        {
            bool SupportedStreams = false;

            foreach (IStream Stream in Streams)
            {
                // A TCP stream counts only if its direct TLS source stream is not also in the
                // list; otherwise the whole check fails immediately.
                if ("IN_TCP_CHANNEL".Equals(Stream.Name))
                {
                    IStream TlsStream = Stream.GetDirectSourceStream("INS_TLS_CHANNEL");
                    if ((TlsStream != null) && (Streams.Contains(TlsStream)))
                    {
                        return false;
                    }
                    SupportedStreams = true;
                }

                // The mirror case: a TLS stream whose direct TCP sink stream is also in the list
                // fails the whole check.
                if ("INS_TLS_CHANNEL".Equals(Stream.Name))
                {
                    IStream TcpStream = Stream.GetDirectSinkStream("IN_TCP_CHANNEL");
                    if ((TcpStream != null) && (Streams.Contains(TcpStream)))
                    {
                        return false;
                    }
                    SupportedStreams = true;
                }

                if ("IN_UDP_CHANNEL".Equals(Stream.Name))
                {
                    SupportedStreams = true;
                }
            }
            return SupportedStreams;
        }


        /// <summary>
        /// Returns true as soon as one TCP, UDP or TLS stream passes its own converter's
        /// ContainsPayload check; other stream names are skipped.
        /// </summary>
        public static bool ContainsPayload(List<IStream> Streams)
        {

            foreach (IStream Stream in Streams)
            {
                if ("IN_TCP_CHANNEL".Equals(Stream.Name))
                {
                    PcapConverterTcp PcapTcpConverter = new PcapConverterTcp(Stream);

                    if (PcapTcpConverter.ContainsPayload())
                    {
                        return true;
                    }

                }
                else if("IN_UDP_CHANNEL".Equals(Stream.Name))
                {
                    PcapConverterUdp PcapUdpConverter = new PcapConverterUdp(Stream);
                    if (PcapUdpConverter.ContainsPayload())
                    {
                        return true;
                    }
                }
                else if ("INS_TLS_CHANNEL".Equals(Stream.Name))
                {
                    PcapConverterTls PcapTlsConverter = new PcapConverterTls(Stream);
                    if (PcapTlsConverter.ContainsPayload())
                    {
                        return true;
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// Builds the whole pcap file for the given streams. Each supported stream yields a packet
        /// list filtered to the timestamp range, where 0 on either end leaves that side open. The
        /// lists are merged in OrderId order, and the result is the file header followed by all
        /// packet bytes. Returns null when no packet was produced, with SelectedIndex 0. Otherwise
        /// SelectedIndex is the 1-based position of the first packet from SelectedItem, or 0 if no
        /// packet came from it.
        /// </summary>
        public static byte[] GetData(List<IStream> Streams, IStreamItem SelectedItem, ulong StartTimestamp, ulong EndTimeStamp, Streams StreamManager, out int SelectedIndex)
        {

            PcapPacketList CompletePacketList = new PcapPacketList();
            PcapPacketList PacketList;
            int OverallBytes = 0;
            byte[] data;
            byte[] Buffer = null;

            SelectedIndex = 0;

            foreach (IStream Stream in Streams)
            {
                // Reset on each pass so that an unrecognised stream name adds nothing.
                PacketList = null;
                if ("IN_TCP_CHANNEL".Equals(Stream.Name))
                {
                    // A fresh converter is created on every call, so TCP sequence numbers restart
                    // at 1 on every export.
                    PcapConverterTcp PcapTcpConverter = new PcapConverterTcp(Stream);
                    PacketList = PcapTcpConverter.GetData(SelectedItem, StartTimestamp, EndTimeStamp, StreamManager);
                }
                else if ("INS_TLS_CHANNEL".Equals(Stream.Name))
                {
                    PcapConverterTls PcapTlsConverter = new PcapConverterTls(Stream);
                    PacketList = PcapTlsConverter.GetData(SelectedItem, StartTimestamp, EndTimeStamp, StreamManager);
                }
                else if ("IN_UDP_CHANNEL".Equals(Stream.Name))
                {
                    PcapConverterUdp PcapUdpConverter = new PcapConverterUdp(Stream);
                    PacketList = PcapUdpConverter.GetData(SelectedItem, StartTimestamp, EndTimeStamp, StreamManager);
                }

                if (PacketList != null)
                {
                    CompletePacketList = CompletePacketList.Union(PacketList);
                    // OverallBytes is the sum of all list sizes and sets the size of the output
                    // buffer below.
                    OverallBytes += PacketList.TotalBytes;
                }
            }

            // An empty result yields null rather than a file that holds only the header.
            if (CompletePacketList.TotalBytes != 0)
            {
                data = CreatePcapHeader();
                // Example: two records of 76 and 140 bytes give a buffer of 24 + 216 = 240 bytes.
                Buffer = new byte[data.Length + OverallBytes];

                Array.Copy(data, 0, Buffer, 0, data.Length);
                CompletePacketList.CopyBytes(Buffer, data.Length);

                SelectedIndex = CompletePacketList.SelectedIndex;
            }

            return Buffer;
        }

        /// <summary>
        /// Only the subclasses call this; Protocol is kept for the IPv4 header.
        /// </summary>
        public PcapConverter(IStream Stream, byte Protocol)
        {
            m_Stream = Stream;
            m_Protocol = Protocol;
        }

        /// <summary>
        /// Writes the 24-byte pcap global header, all big-endian through StoreUInt32: the magic
        /// number, version 2.4, zero time-zone and accuracy fields, a 65535-byte snapshot length
        /// and the link type.
        /// </summary>
        private static byte[] CreatePcapHeader()
        {
            byte[] Buffer = new byte[24];

            StoreUInt32(Buffer, 0, 0xa1b2c3d4);
            StoreUInt32(Buffer, 4, 0x00020004);

            StoreUInt32(Buffer, 8, 0x00000000); // GMT to local correction 
            StoreUInt32(Buffer, 12, 0x00000000); // accuracy of timestamp 

            StoreUInt32(Buffer, 16, 0x0000FFFF); // max length of captured packets 
            StoreUInt32(Buffer, 20, 101); // data link type

            return Buffer;
        }

        /// <summary>
        /// Wraps one payload as a complete pcap record. The IP version of SourceAddress picks the
        /// header builder, so callers must pass two addresses of the same family, as the subclasses
        /// check before calling. The record bytes are the header, then ProtocolHeader, then Data.
        /// </summary>
        private PcapPacket CreatePacket(PcapIpAddress SourceAddress, PcapIpAddress DestAddress, byte[] ProtocolHeader, byte[] Data, ulong Timestamp, uint OrderId, bool Selected)
        {
            byte[] Header;

            if (SourceAddress.IsV6)
            {
                Header = CreateV6Header(SourceAddress, DestAddress, Timestamp, ProtocolHeader.Length, Data.Length);
            }
            else
            {
                Header = CreateV4Header(SourceAddress, DestAddress, Timestamp, ProtocolHeader.Length, Data.Length);
            }

            return new PcapPacket(Header, ProtocolHeader, Data, OrderId, Selected);
        }

        /// <summary>
        /// Returns 36 bytes: a 16-byte pcap record header (seconds, microseconds, captured length,
        /// original length) followed directly by a 20-byte IPv4 header, with no link-layer header
        /// between them. Length is the IP packet size and is used for both record lengths and for
        /// the IP total length. For example, a 20-byte TCP header and 100 payload bytes give 140.
        /// </summary>
        private byte[] CreateV4Header(PcapIpAddress SourceAddress, PcapIpAddress DestAddress, ulong Timestamp, int HeaderLength, int DataLength)
        {
            byte[] v4Header = new byte[14 + 20 + 2];
            int Length = HeaderLength + DataLength + 20;
            // Timestamp is split as milliseconds: 1234567 becomes 1234 seconds and 567000
            // microseconds.
            StoreUInt32(v4Header, 0, (uint)(Timestamp / 1000));
            StoreUInt32(v4Header, 4, (uint)((Timestamp % 1000)*1000));
            StoreUInt32(v4Header, 8, (uint)(Length));
            StoreUInt32(v4Header, 12, (uint)(Length));

            // Version 4 with a five-word (20-byte) header. The identification, fragment and
            // checksum fields stay zero, and the TTL is 255.
            StoreByte(v4Header, 16, 0x45);
            StoreByte(v4Header, 17, 0x00);
            StoreUInt16(v4Header, 18, (uint)(Length));
            StoreUInt16(v4Header, 20, 0x0000);
            StoreUInt16(v4Header, 22, 0x0000);
            StoreByte(v4Header, 24, 0xff);
            StoreByte(v4Header, 25, m_Protocol);
            StoreUInt16(v4Header, 26, 0x0000);
            // The addresses land at IP header offsets 12 and 16, which are record offsets 28 and
            // 32.
            StoreByteArray(v4Header, 28, SourceAddress.AddressBytes);
            StoreByteArray(v4Header, 32, DestAddress.AddressBytes);

            return v4Header;
        }

        private byte[] CreateV6Header(PcapIpAddress SourceAddress, PcapIpAddress DestAddress, ulong Timestamp, int HeaderLength, int DataLength)
        {

            byte[] v6Header = new byte[14 + 40 + 2];

            return v6Header;
        }

        /// <summary>
        /// The only per-packet values are the ports and SequenceNumber. The callers advance
        /// SequenceNumber by each payload length so that consecutive segments follow on from each
        /// other; all other fields are fixed.
        /// </summary>
        private byte[] CreateTcpPacketHeader(uint SourcePort, uint DestPort, uint SequenceNumber)
        {
            byte[] TcpHeader = new byte[20];

            // source port
            StoreUInt16(TcpHeader, 0, SourcePort);
            // dest port
            StoreUInt16(TcpHeader, 2, DestPort);
            // sequence number
            StoreUInt32(TcpHeader, 4, SequenceNumber);
            // ack number
            StoreUInt32(TcpHeader, 8, 0);

            // data offset
            StoreByte(TcpHeader, 12, 0x50);
            StoreByte(TcpHeader, 13, 0x00); // not acked, no flags set

            // window size
            StoreUInt16(TcpHeader, 14, 0xFFFF);
            // checksum
            StoreUInt16(TcpHeader, 16, 0x0000);
            // no urgent pointer
            StoreUInt16(TcpHeader, 18, 0x0000);

            return TcpHeader;
        }

        /// <summary>
        /// PacketLength is the UDP length field, which counts the 8 header bytes plus the payload;
        /// the callers pass the payload length + 8.
        /// </summary>
        private byte[] CreateUdpPacketHeader(uint SourcePort, uint DestPort, uint PacketLength)
        {
            byte[] UdpHeader = new byte[8];

            // source port
            StoreUInt16(UdpHeader, 0, SourcePort);
            // dest port
            StoreUInt16(UdpHeader, 2, DestPort);
            // packet length
            StoreUInt16(UdpHeader, 4, PacketLength);
            // no checksum
            StoreUInt16(UdpHeader, 6, 0);

            return UdpHeader;
        }

        /// <summary>
        /// Writes Data big-endian, most significant byte first: 0x00020004 becomes 00 02 00 04. If
        /// the four bytes would run past the end of the buffer, nothing is written and no error is
        /// raised.
        /// </summary>
        private static void StoreUInt32(byte[] Buffer, int Offset, uint Data)
        {
            if (Buffer.Length >= Offset + 4)
            {
                Buffer[Offset] = (byte)((Data >> 24) & 0xFF);
                Buffer[Offset + 1] = (byte)((Data >> 16) & 0xFF);
                Buffer[Offset + 2] = (byte)((Data >> 8) & 0xFF);
                Buffer[Offset + 3] = (byte)((Data >> 0) & 0xFF);
            }
        }

        /// <summary>
        /// Writes the low 16 bits big-endian and drops the rest, so 0x12345 is stored as 23 45. The
        /// write is skipped silently when it would be out of range.
        /// </summary>
        private static void StoreUInt16(byte[] Buffer, int Offset, uint Data)
        {
            if (Buffer.Length >= Offset + 2)
            {
                Buffer[Offset] = (byte)((Data >> 8) & 0xFF);
                Buffer[Offset + 1] = (byte)((Data >> 0) & 0xFF);
            }
        }

        /// <summary>
        /// Stores one byte with a bounds check and skips the write silently past the end.
        /// </summary>
        private static void StoreByte(byte[] Buffer, int Offset, byte Data)
        {
            if (Buffer.Length >= Offset + 1)
            {
                Buffer[Offset] = Data;
            }
        }

        /// <summary>
        /// Copies all of Data or nothing: an array that is too long is skipped entirely rather than
        /// cut.
        /// </summary>
        private static void StoreByteArray(byte[] Buffer, int Offset, byte[] Data)
        {
            if (Buffer.Length >= Offset + Data.Length)
            {
                Array.Copy(Data, 0, Buffer, Offset, Data.Length);
            }
        }
    }
}
