/*
 * Converts one TCP channel stream into pcap records. The connection's local and remote addresses
 * come from property items. The payload comes from log messages in four known send and receive
 * forms, each carrying a byte buffer. Each buffer is split into chunks that fit in an IP packet,
 * and every chunk becomes a TCP segment whose direction follows the message type. Two sequence
 * counters, one per direction, live in the instance and advance by each chunk's length, which
 * keeps the numbering continuous across all items in one GetData call.
 */
using System;
using static ralroRel.Streams;

namespace ralroRel
{
    public partial class PcapConverter
    {
        class PcapConverterTcp : PcapConverter
        {
            /// <summary>
            /// Next sequence number for data sent from the local end. It starts at 1, grows by each
            /// local chunk length, and wraps as a uint.
            /// </summary>
            private uint m_LocalSequenceNumber;
            /// <summary>
            /// The same counter for data received from the remote end.
            /// </summary>
            private uint m_RemoteSequenceNumber;


            public PcapConverterTcp(IStream Stream)
                : base(Stream, 6) //TCP
            {
                m_LocalSequenceNumber = 1;
                m_RemoteSequenceNumber = 1;
            }

            /// <summary>
            /// Returns true when both address properties are present and the first data message in
            /// item order has a buffer. The loop stops at that first data message, so address
            /// properties logged after it are not seen. A later message with a buffer also cannot
            /// change a false result caused by a first message without one.
            /// </summary>
            public bool ContainsPayload()
            {
                bool LocalAddressFound = false;
                bool RemoteAddressFound = false;
                bool BytesAvailable = false;

                foreach (IStreamItem SingleItem in m_Stream.Items)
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
                    else if (SingleItem.IsMessage)
                    {
                        if (SingleItem.Message.StartsWith("[in___TcpChannelDoReceive()] bytesReceived:")
                            || SingleItem.Message.StartsWith("[inTcpChannelReceiveBytes()] bytesReceived:")
                            || SingleItem.Message.StartsWith("[in___TcpChannelDoSend()] bytesSent:")
                            || SingleItem.Message.StartsWith("[inTcpChannelSendBytes()] bytesSent:"))
                        {

                            BytesAvailable = (SingleItem.Buffer != null);
                            break;
                        }
                    }

                }

                return (LocalAddressFound && RemoteAddressFound && BytesAvailable);

            }

            /// <summary>
            /// Returns the stream's data messages as TCP packets in item order, limited to items
            /// whose Timestamp lies inside the inclusive range; a bound of 0 leaves that side open.
            /// The list is empty when either address is missing or the two addresses belong to
            /// different IP families.
            /// </summary>
            public PcapPacketList GetData(IStreamItem SelectedItem, ulong StartTimestamp, ulong EndTimestamp, Streams StreamManager)
            {
                PcapPacketList PacketList = new PcapPacketList();
                PcapPacket Packet;
                PcapIpAddress LocalAddress = null;
                PcapIpAddress RemoteAddress = null;

                // First pass: only address properties matter here. The loop stops once both are
                // set, so any later address property is ignored.
                foreach (IStreamItem SingleItem in m_Stream.Items)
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

                if ((LocalAddress != null) && (RemoteAddress != null) && (((LocalAddress.IsV6) && (RemoteAddress.IsV6)) || ((!LocalAddress.IsV6) && (!RemoteAddress.IsV6))))
                {
                    foreach (IStreamItem SingleItem in m_Stream.Items)
                    {
                        if (SingleItem.IsMessage)
                        {
                            // The filter uses the raw item timestamp; the value converted by
                            // StreamManager.GetTimeStamp goes only into the record header.
                            if ((StartTimestamp == 0) || (SingleItem.Timestamp >= StartTimestamp))
                            {
                                if ((EndTimestamp == 0) || (SingleItem.Timestamp <= EndTimestamp))
                                {
                                    if (SingleItem.Message.StartsWith("[in___TcpChannelDoReceive()] bytesReceived:")
                                        || SingleItem.Message.StartsWith("[inTcpChannelReceiveBytes()] bytesReceived:")
                                        || SingleItem.Message.StartsWith("[in___TcpChannelDoSend()] bytesSent:")
                                        || SingleItem.Message.StartsWith("[inTcpChannelSendBytes()] bytesSent:"))
                                    {

                                        if (SingleItem.Buffer != null)
                                        {
                                            int BytesWritten = 0;
                                            // Largest payload per segment that keeps payload plus
                                            // TCP header plus IP header within 65535 bytes: 65495
                                            // for IPv4 and 65475 for IPv6.
                                            int MaxMTUSize = LocalAddress.IsV6 ? (65535 - 40 - 20) : (65535 - 20 - 20);
                                            // Receive messages carry data flowing from remote to
                                            // local; the two send forms carry data the other way.
                                            bool RemoteReceive =
                                                SingleItem.Message.StartsWith("[in___TcpChannelDoReceive()] bytesReceived:")
                                                || SingleItem.Message.StartsWith("[inTcpChannelReceiveBytes()] bytesReceived:");

                                            // Example for IPv4: a 150000-byte buffer gives chunks
                                            // of 65495, 65495 and 19010 bytes, and the sequence
                                            // number for that direction grows by 150000 in total.
                                            // An empty buffer gives no packet.
                                            while (BytesWritten < SingleItem.Buffer.Length)
                                            {
                                                // Each packet holds the next CurrentLength bytes of the
                                                // buffer, and CurrentLength is added to the sequence number.
                                                int RemainingLength = SingleItem.Buffer.Length - BytesWritten;
                                                int CurrentLength = RemainingLength <= MaxMTUSize ? RemainingLength : MaxMTUSize;
                                                byte[] Chunk = new byte[CurrentLength];
                                                Array.Copy(SingleItem.Buffer, BytesWritten, Chunk, 0, CurrentLength);

                                                if (RemoteReceive)
                                                {
                                                    // Remote-to-local segment: ports and addresses are
                                                    // swapped relative to the send branch. Every chunk
                                                    // of the selected item is marked Selected.
                                                    byte[] TcpHeader = CreateTcpPacketHeader(RemoteAddress.Port, LocalAddress.Port, m_RemoteSequenceNumber);
                                                    Packet = CreatePacket(RemoteAddress, LocalAddress, TcpHeader, Chunk, StreamManager.GetTimeStamp(SingleItem.Timestamp),SingleItem.OrderId, (SingleItem == SelectedItem));
                                                    PacketList.Add(Packet);
                                                    // The counter advances after use, so the next
                                                    // segment in this direction starts where this one
                                                    // ended.
                                                    m_RemoteSequenceNumber += (uint)CurrentLength;
                                                }
                                                else
                                                {
                                                    byte[] TcpHeader = CreateTcpPacketHeader(LocalAddress.Port, RemoteAddress.Port, m_LocalSequenceNumber);
                                                    Packet = CreatePacket(LocalAddress, RemoteAddress, TcpHeader, Chunk, StreamManager.GetTimeStamp(SingleItem.Timestamp), SingleItem.OrderId, (SingleItem == SelectedItem));
                                                    PacketList.Add(Packet);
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
