/*
 * Converts one TLS channel stream into pcap records that look like TCP traffic. The TLS stream
 * holds no addresses of its own, so they are read from the address properties of its direct TCP
 * sink stream. The payload comes from the TLS stream's own receive and send messages. Each buffer
 * is chunked and turned into TCP segments as in the TCP converter, with separate per-direction
 * sequence counters starting at 1. The records carry protocol 6, so a reader sees TCP segments
 * whose payload is the bytes logged by the TLS channel.
 */
using System;
using static ralroRel.Streams;

namespace ralroRel
{
    public partial class PcapConverter
    {
        class PcapConverterTls : PcapConverter
        {
            /// <summary>
            /// Sequence number for the next local-to-remote segment; it advances by each chunk
            /// length.
            /// </summary>
            private uint m_LocalSequenceNumber;
            /// <summary>
            /// Sequence number for the next remote-to-local segment.
            /// </summary>
            private uint m_RemoteSequenceNumber;


            public PcapConverterTls(IStream Stream)
                : base(Stream, 6) //TCP
            {
                m_LocalSequenceNumber = 1;
                m_RemoteSequenceNumber = 1;
            }

            /// <summary>
            /// Returns true when the linked TCP stream has both address properties and the first
            /// TLS data message in item order carries a buffer. Without a linked TCP stream the
            /// address flags stay false, so the result is false.
            /// </summary>
            public bool ContainsPayload()
            {
                bool LocalAddressFound = false;
                bool RemoteAddressFound = false;
                bool BytesAvailable = false;

                // The addresses are held on the underlying TCP stream, not on this one.
                IStream TcpStream = m_Stream.GetDirectSinkStream("IN_TCP_CHANNEL");

                if (TcpStream != null)
                {
                    // This scan does not stop early: a local and a remote address item anywhere in
                    // the TCP stream both count.
                    foreach (IStreamItem SingleItem in TcpStream.Items)
                    {
                        if (SingleItem.IsPropertySet)
                        {
                            if (SingleItem.PropertyName.Equals("inLocalTcpAddress"))
                            {
                                LocalAddressFound = true;
                            }
                            else if (SingleItem.PropertyName.Equals("inRemoteTcpAddress"))
                            {
                                RemoteAddressFound = true;
                            }
                        }
                    }
                }

                // Only the first matching data message decides BytesAvailable, because the loop
                // breaks there.
                foreach (IStreamItem SingleItem in m_Stream.Items)
                {
                    if (SingleItem.IsMessage)
                    {
                        if (SingleItem.Message.StartsWith("[ins___TlsChannelImpReceive()] bytesReceived:")
                            || SingleItem.Message.StartsWith("[ins___TlsChannelImpSend()] byteCount:"))
                        {

                            BytesAvailable = (SingleItem.Buffer != null);
                            break;
                        }
                    }
                }

                return (LocalAddressFound && RemoteAddressFound && BytesAvailable);

            }


            /// <summary>
            /// Returns TLS data messages as TCP segments in item order, within the inclusive
            /// timestamp range where 0 means no bound. The list is empty when the TCP sink stream
            /// is missing, when either address is absent, or when the addresses differ in IP
            /// family.
            /// </summary>
            public PcapPacketList GetData(IStreamItem SelectedItem, ulong StartTimestamp, ulong EndTimestamp, Streams StreamManager)
            {
                PcapPacketList PacketList = new PcapPacketList();
                PcapPacket Packet;
                PcapIpAddress LocalAddress = null;
                PcapIpAddress RemoteAddress = null;


                IStream TcpStream = m_Stream.GetDirectSinkStream("IN_TCP_CHANNEL");

                if (TcpStream != null)
                {
                    // The loop stops once both addresses are set, so address properties after that
                    // point are ignored.
                    foreach (IStreamItem SingleItem in TcpStream.Items)
                    {
                        if (SingleItem.IsPropertySet)
                        {
                            if (SingleItem.PropertyName.Equals("inLocalTcpAddress"))
                            {
                                LocalAddress = new PcapIpAddress(SingleItem.PropertyValue);
                                if (RemoteAddress != null)
                                {
                                    break;
                                }
                            }
                            else if (SingleItem.PropertyName.Equals("inRemoteTcpAddress"))
                            {
                                RemoteAddress = new PcapIpAddress(SingleItem.PropertyValue);
                                if (LocalAddress != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                if ((LocalAddress != null) && (RemoteAddress != null) && (((LocalAddress.IsV6) && (RemoteAddress.IsV6)) || ((!LocalAddress.IsV6) && (!RemoteAddress.IsV6))))
                {
                    foreach (IStreamItem SingleItem in m_Stream.Items)
                    {
                        if (SingleItem.IsMessage)
                        {
                            if ((StartTimestamp == 0) || (SingleItem.Timestamp >= StartTimestamp))
                            {
                                if ((EndTimestamp == 0) || (SingleItem.Timestamp <= EndTimestamp))
                                {
                                    if (SingleItem.Message.StartsWith("[ins___TlsChannelImpReceive()] bytesReceived:")
                                        || SingleItem.Message.StartsWith("[ins___TlsChannelImpSend()] byteCount:"))
                                    {

                                        if (SingleItem.Buffer != null)
                                        {
                                            int BytesWritten = 0;
                                            // Payload cap per segment that keeps the IP packet at
                                            // or below 65535 bytes: 65495 for IPv4 and 65475 for
                                            // IPv6.
                                            int MaxMTUSize = LocalAddress.IsV6 ? (65535 - 40 - 20) : (65535 - 20 - 20);
                                            // Only the receive form counts as incoming; the
                                            // byteCount send form is treated as local-to-remote.
                                            bool RemoteReceive = SingleItem.Message.StartsWith("[ins___TlsChannelImpReceive()] bytesReceived:");

                                            // Example: a 70000-byte IPv4 buffer becomes two
                                            // segments of 65495 and 4505 bytes.
                                            while (BytesWritten < SingleItem.Buffer.Length)
                                            {
                                                int RemainingLength = SingleItem.Buffer.Length - BytesWritten;
                                                int CurrentLength = RemainingLength <= MaxMTUSize ? RemainingLength : MaxMTUSize;
                                                byte[] Chunk = new byte[CurrentLength];
                                                Array.Copy(SingleItem.Buffer, BytesWritten, Chunk, 0, CurrentLength);

                                                if (RemoteReceive)
                                                {
                                                    // Incoming data: the source is the remote address
                                                    // and port.
                                                    byte[] TcpHeader = CreateTcpPacketHeader(RemoteAddress.Port, LocalAddress.Port, m_RemoteSequenceNumber);
                                                    Packet = CreatePacket(RemoteAddress, LocalAddress, TcpHeader, Chunk, StreamManager.GetTimeStamp(SingleItem.Timestamp), SingleItem.OrderId, (SingleItem == SelectedItem));
                                                    PacketList.Add(Packet);
                                                    m_RemoteSequenceNumber += (uint)CurrentLength;
                                                }
                                                else
                                                {
                                                    byte[] TcpHeader = CreateTcpPacketHeader(LocalAddress.Port, RemoteAddress.Port, m_LocalSequenceNumber);
                                                    Packet = CreatePacket(LocalAddress, RemoteAddress, TcpHeader, Chunk, StreamManager.GetTimeStamp(SingleItem.Timestamp), SingleItem.OrderId, (SingleItem == SelectedItem));
                                                    PacketList.Add(Packet);
                                                    // Moves the local counter to the byte just after
                                                    // this chunk, so consecutive send chunks follow on
                                                    // from each other.
                                                    m_LocalSequenceNumber += (uint)CurrentLength;
                                                }
                                                BytesWritten += CurrentLength;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return PacketList;
            }
        }
    }
}
