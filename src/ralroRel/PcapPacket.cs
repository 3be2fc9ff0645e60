/*
 * Holds one finished pcap record as a single byte array, together with the OrderId used to merge
 * packet lists and a flag that marks packets from the selected item.
 */
using System;

namespace ralroRel
{
    public partial class PcapConverter
    {
        class PcapPacket
        {
            public PcapPacket(byte[] Packet, uint OrderId, bool Selected)
            {
                this.Selected = Selected;
                this.OrderId = OrderId;
                Data = Packet;
                
            }

            /// <summary>
            /// Concatenates the record and IP header, the TCP or UDP header and the payload into
            /// Data.
            /// </summary>
            public PcapPacket(byte[] Header, byte[] ProtocolHeader, byte[] Payload, uint OrderId, bool Selected)
            {
                this.Selected = Selected;
                this.OrderId = OrderId;
                Data = new byte[Header.Length + ProtocolHeader.Length + Payload.Length];
                Array.Copy(Header, 0, Data, 0, Header.Length); 
                Array.Copy(ProtocolHeader, 0, Data, Header.Length, ProtocolHeader.Length); 
                Array.Copy(Payload, 0, Data, Header.Length + ProtocolHeader.Length, Payload.Length);
            }
            /// <summary>
            /// Returns true when the given packet's OrderId is smaller than this one's, meaning the
            /// argument comes first; equal ids give false.
            /// </summary>
            public bool IsEarlier(PcapPacket Packet)
            {
                return (Packet.OrderId < OrderId);
            }
            

            public uint OrderId { get; private set; }
            public byte[] Data { get; private set; }

            public bool Selected { get; private set; }

        }
    }
}
