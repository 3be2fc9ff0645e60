/*
 * Converts one UDP channel stream into pcap records. The local address comes from a single
 * property item. The remote address is parsed from each data message, so one stream can hold
 * datagrams to and from several peers. Each qualifying message becomes exactly one UDP datagram,
 * whose direction depends on whether it is a receive or a send message. There is no chunking and
 * no per-instance state beyond the stream and the protocol.
 */
using System;
using static ralroRel.Streams;

namespace ralroRel
{
    public partial class PcapConverter
    {
        class PcapConverterUdp : PcapConverter
        {
            /// <summary>
            /// Protocol 17 goes into each IPv4 header; UDP keeps no sequence state.
            /// </summary>
            public PcapConverterUdp(IStream Stream)
                : base(Stream, 17) //UDP
            {

            }

            /// <summary>
            /// Returns true when the stream has a local address property and the first data message
            /// in item order has a buffer; the loop stops at that message. Remote addresses are not
            /// checked here, because GetData parses them per message.
            /// </summary>
            public bool ContainsPayload()
            {
                bool LocalAddressFound = false;
                bool BytesAvailable = false;

                foreach (IStreamItem SingleItem in m_Stream.Items)
                {
                    if (SingleItem.IsPropertySet)
                    {
                        if (SingleItem.PropertyName.Equals("inLocalUdpAddress"))
                        {
                            LocalAddressFound = true;
                        }
                    }
                    else if (SingleItem.IsMessage)
                    {
                        if (SingleItem.Message.StartsWith("[inUdpChannelReceive()] bytesReceived:")
                            || SingleItem.Message.StartsWith("[inUdpChannelSendBytes()] bytesSent:"))
                        {

                            BytesAvailable = (SingleItem.Buffer != null);
                            break;
                        }
                    }

                }

                return (LocalAddressFound && BytesAvailable);

            }

            public PcapPacketList GetData(IStreamItem SelectedItem, ulong StartTimestamp, ulong EndTimestamp, Streams StreamManager)
            {
                PcapPacketList PacketList = new PcapPacketList();
                PcapPacket Packet;
                PcapIpAddress LocalAddress = null;
                PcapIpAddress RemoteAddress = null;

                // Takes the first local address property and stops; any later one is ignored.
                foreach (IStreamItem SingleItem in m_Stream.Items)
                {
                    if (SingleItem.IsPropertySet)
                    {
                        if (SingleItem.PropertyName.Equals("inLocalUdpAddress"))
                        {
                            LocalAddress = new PcapIpAddress(SingleItem.PropertyValue);
                            break;
                        }
                    }
                }

                if (LocalAddress != null)
                {
                    foreach (IStreamItem SingleItem in m_Stream.Items)
                    {
                        if (SingleItem.IsMessage)
                        {
                            if ((StartTimestamp == 0) || (SingleItem.Timestamp >= StartTimestamp))
                            {
                                if ((EndTimestamp == 0) || (SingleItem.Timestamp <= EndTimestamp))
                                {
                                    if (SingleItem.Message.StartsWith("[inUdpChannelReceive()] bytesReceived:")
                                        || SingleItem.Message.StartsWith("[inUdpChannelSendBytes()] bytesSent:"))
                                    {

                                        // Cleared for each item so that a message without a
                                        // parsable peer cannot reuse the previous one.
                                        RemoteAddress = null;

                                        // The peer text follows the remoteAddress: marker. Only
                                        // the first space-delimited token after it is kept, so
                                        // trailing words in the message are dropped.
                                        int RemoteIndex = SingleItem.Message.IndexOf("remoteAddress:");
                                        if (RemoteIndex > 0)
                                        {
                                            string RemoteString = SingleItem.Message.Substring(RemoteIndex + "remoteAddress:".Length).Trim();
                                            RemoteIndex = RemoteString.IndexOf(" ");
                                            if (RemoteIndex > 0)
                                            {
                                                // cut off trailing data
                                                RemoteString = RemoteString.Substring(0, RemoteIndex);
                                            }
                                            RemoteAddress = new PcapIpAddress(RemoteString);
                                        }

                                        // A message is skipped when it has no buffer, when its
                                        // remote text did not parse to an address, or when the two
                                        // addresses differ in IP family.
                                        if ((SingleItem.Buffer != null) && (RemoteAddress != null) && (RemoteAddress.AddressBytes != null) && (((LocalAddress.IsV6) && (RemoteAddress.IsV6)) || ((!LocalAddress.IsV6) && (!RemoteAddress.IsV6))))
                                        {
                                            int MaxMTUSize = LocalAddress.IsV6 ? (65535 - 40 - 20) : (65535 - 20 - 20);
                                            bool RemoteReceive = SingleItem.Message.StartsWith("[inUdpChannelReceive()] bytesReceived:");

                                            // Caps the value for the UDP length field at 65495
                                            // bytes for IPv4 or 65475 for IPv6; for example, a
                                            // 100-byte buffer gives a length field of 108.
                                            int CurrentLength = SingleItem.Buffer.Length <= MaxMTUSize ? SingleItem.Buffer.Length : MaxMTUSize;

                                            if (RemoteReceive)
                                            {
                                                // Incoming datagram: the remote address and port are
                                                // the source and the local ones the destination.
                                                byte[] UdpHeader = CreateUdpPacketHeader(RemoteAddress.Port, LocalAddress.Port, (uint)(CurrentLength + 8));
                                                Packet = CreatePacket(RemoteAddress, LocalAddress, UdpHeader, SingleItem.Buffer, StreamManager.GetTimeStamp(SingleItem.Timestamp), SingleItem.OrderId, (SingleItem == SelectedItem));
                                                PacketList.Add(Packet);
                                            }
                                            else
                                            {
                                                byte[] UdpHeader = CreateUdpPacketHeader(LocalAddress.Port, RemoteAddress.Port, (uint)(CurrentLength + 8));
                                                Packet = CreatePacket(LocalAddress, RemoteAddress, UdpHeader, SingleItem.Buffer, StreamManager.GetTimeStamp(SingleItem.Timestamp), SingleItem.OrderId, (SingleItem == SelectedItem));
                                                PacketList.Add(Packet);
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
