/*
 * Parses address text of the form [IPv6]:port, IPv4:port or a bare address into raw address bytes,
 * a port and an IP-family flag for the packet builders. Text that IPAddress.Parse rejects with a
 * FormatException leaves AddressBytes null, Port 0 and IsV6 false.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace ralroRel
{
    public partial class PcapConverter
    {
        class PcapIpAddress
        {
            public PcapIpAddress(string Source)
            {
                IPAddress IpAddress;
                string IpString = null;
                string Port = null;
                Source = Source.Trim();

                // ipv6 
                if (Source.StartsWith("["))
                {
                    int Index = Source.IndexOf(']');
                    if (Index > 0)
                    {
                        // For [::1]:443 the address is ::1 and the port text is 443; Index + 2
                        // skips both the bracket and the colon.
                        IpString = Source.Substring(1, Index - 1);
                        if (Source.Length > Index + 1)
                        {
                            Port = Source.Substring(Index + 2);
                        }
                    }
                }
                // ipv4
                else if (Source.IndexOf(".") > 0)
                {
                    // An IPv4 form without a colon gets no address at all, so AddressBytes stays
                    // null.
                    int Index = Source.IndexOf(":");
                    if (Index > 0)
                    {
                        IpString = Source.Substring(0, Index);
                        Port = Source.Substring(Index + 1);
                    }
                }
                // or any other ip address
                else
                {
                    // Anything else, such as an unbracketed IPv6 address, is parsed whole and
                    // keeps port 0.
                    IpString = Source;
                }

                try
                {
                    if (IpString != null)
                    {
                        IpAddress = IPAddress.Parse(IpString);

                        AddressBytes = IpAddress.GetAddressBytes();
                        IsV6 = (IpAddress.AddressFamily == AddressFamily.InterNetworkV6);
                    }
                    // Reached only if address parsing did not throw, so a bad address also leaves
                    // the port at 0.
                    if (Port != null)
                    {
                        this.Port = Convert.ToUInt32(Port);
                    }
                }
                catch (ArgumentNullException)
                {
                }
                catch(FormatException)
                {
                }

            }

            public byte[] AddressBytes { get; private set; }
            public uint Port { get; private set; }
            public bool IsV6 { get; private set; }
        }
    }
}
