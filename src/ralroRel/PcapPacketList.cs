/*
 * Collects pcap records in order and keeps their combined byte count, so the caller can size one
 * output buffer and then copy every record into it. Lists from several streams are combined by an
 * OrderId merge, and the list reports the position of the selected packet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralroRel
{
    public partial class PcapConverter
    {
        class PcapPacketList
        {
            List<PcapPacket> m_PacketList;

            public PcapPacketList()
            {
                m_PacketList = new List<PcapPacket>();
                TotalBytes = 0;
            }

            public void Add(PcapPacket Packet)
            {
                m_PacketList.Add(Packet);
                // TotalBytes is updated on every Add and is never reduced.
                TotalBytes += Packet.Data.Length;
            }

            /// <summary>
            /// Merges two lists by OrderId, ascending when both inputs already are, and puts the
            /// packet from this list first on equal ids. When either side is empty, the other list
            /// itself is returned rather than a copy, so later Adds to the result also change that
            /// input.
            /// </summary>
            public PcapPacketList Union(PcapPacketList Other)
            {
                PcapPacketList UnionPacketList = new PcapPacketList();

                if (m_PacketList.Count == 0)
                {
                    UnionPacketList = Other;
                }
                else if (Other.m_PacketList.Count == 0)
                {
                    UnionPacketList = this;
                    
                }
                else
                {
                    int ThisIndex = 0;
                    int OtherIndex = 0;


                    while ((ThisIndex < m_PacketList.Count) && (OtherIndex < Other.m_PacketList.Count))
                    {
                        // Takes from Other only when its packet has a strictly smaller OrderId.
                        if (m_PacketList[ThisIndex].IsEarlier(Other.m_PacketList[OtherIndex]))
                        {
                            UnionPacketList.Add(Other.m_PacketList[OtherIndex]);
                            OtherIndex++;
                        }
                        else
                        {
                            UnionPacketList.Add(m_PacketList[ThisIndex]);
                            ThisIndex++;
                        }
                    }

                    // Appends whatever remains of the list that is not yet used up.
                    while(ThisIndex < m_PacketList.Count)
                    {
                        UnionPacketList.Add(m_PacketList[ThisIndex]);
                        ThisIndex++;
                    }

                    while(OtherIndex < Other.m_PacketList.Count)
                    {
                        UnionPacketList.Add(Other.m_PacketList[OtherIndex]);
                        OtherIndex++;
                    }
                }

                return UnionPacketList;
            }

            /// <summary>
            /// Writes all records back to back starting at Offset; Destination must have room for
            /// TotalBytes bytes from there.
            /// </summary>
            public void CopyBytes(byte[] Destination, int Offset)
            {
                foreach (PcapPacket Packet in m_PacketList)
                {
                    Array.Copy(Packet.Data, 0, Destination, Offset, Packet.Data.Length);
                    Offset += Packet.Data.Length;
                }
            }

            /// <summary>
            /// Position of the first Selected packet counted from 1, or 0 when no packet is
            /// selected.
            /// </summary>
            public int SelectedIndex
            {
                get
                {
                    int SelectIndex = 0;

                    for (int i = 0; i < m_PacketList.Count; i++)
                    {
                        if (m_PacketList[i].Selected)
                        {
                            SelectIndex = i + 1; // Wireshark counts packets from 1, not from 0
                            break;
                        }
                    }

                    return SelectIndex;
                }
            }

            public int TotalBytes { get; private set; }
        }
    }
}
