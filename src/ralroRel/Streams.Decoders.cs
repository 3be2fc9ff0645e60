/*
 * Turns text-form stream properties and trace messages into address, setup and header records for
 * RTP, T.38 UDPTL and SIP. Most decoders split a property value on a caller-supplied separator
 * into name=value pairs and keep only the fields they recognise. A missing field or a port that
 * fails to parse leaves its default in place. RtpImnInfo picks a branch from a media stream's
 * name, then walks that stream's direct sink or source streams by name to find the local endpoint,
 * the remote endpoint and the transport stream. TelSessionState's constructor gives every
 * call-state field a known starting value.
 */
using System;
using System.Collections.Generic;

namespace ralroRel
{
	public partial class Streams
	{
		private partial class XzwoStream : IStream
		{
			#region DECODE RTP RELATED

			private partial class DecodeRtpHeaderFromMessage : IRtpHeaderInfo
			{
				public int Index { get { return m_Index; } }
				public int TimeStamp { get { return m_TimeStamp; } }
				public int CsrcCount { get { return m_CsrcCount; } }
				public int Marker { get { return m_Marker; } }
				/// <summary>
				/// Version, Padding and Extension report -1 whatever the input; only index,
				/// timestamp, CSRC count and marker carry decoded values.
				/// </summary>
				public int Version { get { return -1; } }
				public int Padding { get { return -1; } }
				public int Extension { get { return -1; } }
			}

			private class DecodeRtpAddressInfo : RtpAddressInfo
			{
				public DecodeRtpAddressInfo(string PropertyValue, char NameValueSeparator)
				{
					string[] s = PropertyValue.Split(NameValueSeparator);
					Address = "";
					Port = 0;
					foreach(string k in s)
					{
						string[] x = k.Split('=');
						if (x.Length >= 2) {
							if (m_AddressText.Equals(x[0])) {
								Address = x[1];
							} else if (m_PortText.Equals(x[0])) {
								try {
									// A non-numeric or overflowing port throws inside
									// Convert.ToInt32; the catch swallows it, so Port keeps its
									// previous value, 0 if none was set.
									Port = Convert.ToInt32(x[1]);
								} catch {}
							}
						}
					}
				}
				public string Address  { get; set; }
				public int Port { get; set; }

				private const string m_AddressText = "address";
				private const string m_PortText = "port";
			}

			private class DecodeT38UdptlAddressInfo : RtpAddressInfo
			{
				public DecodeT38UdptlAddressInfo(string PropertyValue, char NameValueSeparator)
				{
					string[] s = PropertyValue.Split(NameValueSeparator);
					Address = "";
					Port = 0;
					foreach(string k in s)
					{
						string[] x = k.Split('=');
						if (x.Length >= 2) {
							if (x[0].EndsWith(m_AddressText)) {
								Address = x[1];
							} else if (x[0].EndsWith(m_PortText)) {
								try {
									Port = Convert.ToInt32(x[1]);
								} catch {}
							}
						}
					}
				}
				public string Address  { get; set; }
				public int Port { get; set; }

				private const string m_AddressText = ".address";
				private const string m_PortText = ".port";
			}

			private class DecodeT38UdptlHeaderFromMessage : IT38UdptlHeaderInfo
			{
				public DecodeT38UdptlHeaderFromMessage(string Message, byte[] Buffer)
				{
					// With a buffer of at least four bytes, the header comes from the packet bytes
					// and only the direction is read from the message text. Sequence is big-endian
					// from bytes 0 and 1. If the top bit of byte 2 is clear, byte 2 alone is the
					// payload length. Otherwise its low seven bits form the high byte and byte 3
					// the low byte. For example, bytes 00 05 81 02 give Sequence 5 and
					// PayloadLength 0x0102 = 258.
					if (Buffer != null && Buffer.Length >= 4) {
						Received = Message.Trim(' ').StartsWith(m_ReceivedText);
						PacketLength = Buffer.Length;
						Sequence = (((int)Buffer[0]) << 8) | (int)Buffer[1];
						PayloadLength = ((Buffer[2] & 0x80) == 0x00) ? ((int)Buffer[2]) : ((((int)Buffer[2]) & 0x7F) << 8) | ((int)Buffer[3]);
					} else {
						// Without a usable buffer, the message is read as comma-separated "name:
						// value" parts. "sent" or "received" sets both the direction and
						// PacketLength. For example, "received: 24 bytes, seq: 7, payload: 16
						// bytes" gives Received true, PacketLength 24, Sequence 7 and
						// PayloadLength 16.
						string[] s = Message.TrimStart(' ').Split(',');
						foreach(string k in s)
						{
							string[] x = k.Split (':');
							if (x.Length >= 2) {
								string ns = x[0].TrimStart(' ');
								string nd = x[1].TrimStart(' ');
								if (ns.Equals(m_SendText)) {
									Received = false;
									PacketLength = GetIntValue(nd);
								} else if (ns.Equals(m_ReceivedText)) {
									Received = true;
									PacketLength = GetIntValue(nd);
								} else if (ns.Equals(m_PayloadText)) {
									PayloadLength = GetIntValue(nd);
								} else if (ns.Equals(m_SequenceText)) {
									Sequence = GetIntValue(nd);
								}
							}
						}
					}
				}
				/// <summary>
				/// Strips a trailing " bytes" so that "16 bytes" parses as 16. Text that is not a
				/// number, or is out of int range, yields 0 instead of throwing.
				/// </summary>
				private int GetIntValue(string Data)
				{
					int v = 0;
					if (Data.EndsWith(m_EndWithBytesText)) {
						Data = Data.Substring(0, Data.Length-m_EndWithBytesText.Length);
					}
					try {
						v = Convert.ToInt32(Data);
					}
					catch (FormatException) {
					}
					catch (OverflowException) {
					}
					return v;
				}
				public int PacketLength { get; private set; }
				public int PayloadLength { get; private set; }
				public int Sequence { get; private set; }
				public bool Received { get; private set; }

				private const string m_SendText = "sent";
				private const string m_ReceivedText = "received";
				private const string m_SequenceText = "seq";
				private const string m_PayloadText = "payload";
				private const string m_EndWithBytesText = " bytes";
			}
			private class DecodeInAddress : RtpAddressInfo
			{
				/// <summary>
				/// Splits "host:port" at the first colon. A value starting with '[' is treated as a
				/// bracketed address, and Address keeps the brackets: "[::1]:5060" gives Address
				/// "[::1]" and Port 5060. A value with no colon, or a '[' with no ']', becomes the
				/// whole Address with Port 0.
				/// </summary>
				public DecodeInAddress(string PropertyValue)
				{
					Port = 0;
					if (PropertyValue.StartsWith("[")==false) {
						int idx = PropertyValue.IndexOf(':');
						if (idx >= 0) {
							Address = PropertyValue.Substring(0, idx);
							try {
								Port = Convert.ToInt32(PropertyValue.Substring(idx+1));
							} catch {}
						} else {
							Address = PropertyValue;
						}
					} else {
						int idx = PropertyValue.IndexOf(']');
						if (idx >= 0 ) {
							if (PropertyValue.Length > (idx+1)) {
								Address = PropertyValue.Substring(0, idx+1);
								if (PropertyValue[idx+1] == ':') {
									if (PropertyValue.Length > (idx+2)) {
										try {
											Port = Convert.ToInt32(PropertyValue.Substring(idx+2));
										} catch {}
									}
								}
							}
						} else {
							Address = PropertyValue;
						}
					}
				}
				public string Address { get; private set; }
				public int Port { get; private set; }
			}

			private class DecodeRtpSetupInfo : RtpSetupInfo
			{
				/// <summary>
				/// Only exact keys are recognised; unmatched fields stay at "" or 0. Secure becomes
				/// true only when the profile value equals the secure audiovisual profile text, and
				/// any other profile leaves it false.
				/// </summary>
				public DecodeRtpSetupInfo(string PropertyValue, char Separator)
				{
					string[] s = PropertyValue.Split(Separator);
					RtpAddress = "";
					RtpPort = 0;
					RtcpAddress = "";
					RtcpPort = 0;
					Secure = false;
					foreach(string k in s)
					{
						string[] x = k.Split('=');
						if (x.Length >= 2) {
							if (m_RtpAddressText.Equals(x[0])) {
								RtpAddress = x[1];
							} else if (m_RtpPortText.Equals(x[0])) {
								try {
									RtpPort = Convert.ToInt32(x[1]);
								} catch {}
							} else if (m_RtcpAddressText.Equals(x[0])) {
								RtcpAddress = x[1];
							} else if (m_RtcpPortText.Equals(x[0])) {
								try {
									RtcpPort = Convert.ToInt32(x[1]);
								} catch {}
							} else if (m_RtpProfileText.Equals(x[0])) {
								if (m_RtpSecureAudioText.Equals(x[1])) {
									Secure = true;
								}
							}
						}
					}
				}
				public string RtpAddress { get; private set; }
				public int RtpPort { get; private set; }
				public string RtcpAddress { get; private set; }
				public int RtcpPort { get; private set; }
				public bool Secure { get; private set; }

				private const string m_RtpAddressText = "rtpAddress.address";
				private const string m_RtpPortText = "rtpAddress.port";
				private const string m_RtcpAddressText = "rtcpAddress.address";
				private const string m_RtcpPortText = "rtcpAddress.port";
				private const string m_RtpProfileText = "profile";
				private const string m_RtpSecureAudioText = "RTP_PROFILE_SECURE_AUDIOVISUAL";
			}

			private class RtpImnInfo
			{
				/// <summary>
				/// Valid stays false unless MediaStream's name matches one of the four channel
				/// names and LinkAnnotation equals the receive annotation (when bReceive) or the
				/// send annotation (otherwise). Each branch reaches its local endpoint along a
				/// different path. UDP goes two sink hops, TCP one sink hop, and TURN UDP three
				/// sink hops through its session. TURN TCP reaches its session through a source
				/// stream, then one sink hop. Only the UDP branch fills the per-item
				/// receive-address list.
				/// </summary>
				public RtpImnInfo(XzwoStream MediaStream, string LinkAnnotation, bool bReceive)
				{
					if (MediaStream != null) {
						if (m_ImUdpMediaCannelStreamName.Equals(MediaStream.Name)) {
							if (bReceive ? (m_RtpMediaChannelReceiveRtpAnnotation.Equals(LinkAnnotation)) : (m_RtpMediaChannelSendRtpAnnotation.Equals(LinkAnnotation))) {
								Valid = true;
								Transport = RtpTransport.Udp;
								m_ReceiveAddresses = new List<ReceiveAddress>();
								// load remote address
								foreach(IStreamItem Item in MediaStream.Items) {
									// Plain remote-address items are collected in both directions.
									// Received-remote items are added only when receiving and
									// latched-remote items only when sending. Each keeps its
									// item's OrderId for RemoteReceiveAddress.
									if (Item.IsPropertySetExtended) {
										if (m_ImRemoteAddressProperty.Equals(Item.PropertyName)) {
											RtpAddressInfo ai = new DecodeRtpAddressInfo(Item.PropertyValue, PropertyExtendedSeparator);
											m_ReceiveAddresses.Add(new ReceiveAddress(ai.Address, ai.Port,Item.OrderId));
										} else if (m_ImReceivedRemoteAddressProperty.Equals(Item.PropertyName) && bReceive) {
											RtpAddressInfo ai = new DecodeRtpAddressInfo(Item.PropertyValue, PropertyExtendedSeparator);
											m_ReceiveAddresses.Add(new ReceiveAddress(ai.Address, ai.Port, Item.OrderId));
										} else if (m_ImLatchedRemoteAddressProperty.Equals(Item.PropertyName) && bReceive==false) {
											RtpAddressInfo ai = new DecodeRtpAddressInfo(Item.PropertyValue, PropertyExtendedSeparator);
											m_ReceiveAddresses.Add(new ReceiveAddress(ai.Address, ai.Port, Item.OrderId));
										}
									}
								}
								// The first collected entry, in item enumeration order, becomes
								// the default remote endpoint.
								if (m_ReceiveAddresses.Count > 0) {
									RemoteAddress = m_ReceiveAddresses[0].Address;
									RemotePort = m_ReceiveAddresses[0].Port;
								}
								XzwoStream UdpTransport = MediaStream.GetDirectSinkStream(m_ImUdpChannelStreamName) as XzwoStream;
								if (UdpTransport != null) {
									XzwoStream UdpChannel = UdpTransport.GetDirectSinkStream(m_InUdpChannelStreamName) as XzwoStream;
									if (UdpChannel != null) {
										string Address = UdpChannel.GetProperty(m_InLocalUdpAddressProperty);
										if (string.IsNullOrEmpty(Address)==false) {
											RtpAddressInfo ai = new DecodeInAddress(Address);
											LocalAddress = ai.Address; LocalPort = ai.Port;
										}
										TransportStream = UdpChannel;
									}
								}
							}
						} else if (m_ImTcpChannelStreamName.Equals(MediaStream.Name)) {
							if (bReceive ? (m_RtpMediaChannelReceiveRtpAnnotation.Equals(LinkAnnotation)) : (m_RtpMediaChannelSendRtpAnnotation.Equals(LinkAnnotation))) {
								Valid = true;
								Transport = RtpTransport.Tcp;
								XzwoStream TcpChannel = MediaStream.GetDirectSinkStream(m_InTcpChannelStreamName) as XzwoStream;
								if (TcpChannel != null) {
									string Address = TcpChannel.GetProperty(m_InLocalTcpAddressProperty);
									if (string.IsNullOrEmpty(Address)==false) {
										RtpAddressInfo ai = new DecodeInAddress(Address);
										LocalAddress = ai.Address; LocalPort = ai.Port;
									}
									Address = TcpChannel.GetProperty(m_InRemoteTcpAddressProperty);
									if (string.IsNullOrEmpty(Address)==false) {
										RtpAddressInfo ai = new DecodeInAddress(Address);
										RemoteAddress = ai.Address; RemotePort = ai.Port;
									}
									TransportStream = TcpChannel;
								}
							}
						} else if (m_TurnUdpMediaChannelStreamName.Equals(MediaStream.Name)) {
							if (bReceive ? (m_RtpMediaChannelReceiveRtpAnnotation.Equals(LinkAnnotation)) : (m_RtpMediaChannelSendRtpAnnotation.Equals(LinkAnnotation))) {
								Valid = true;
								Transport = RtpTransport.TurnUdp;
								// For the TURN variants, the remote endpoint is a name=value
								// property on the media stream itself, not an address on a
								// channel. That is why these branches use DecodeRtpAddressInfo
								// rather than DecodeInAddress.
								string Address = MediaStream.GetProperty(m_TurnUdpRemoteAddressProperty);
								if (string.IsNullOrEmpty(Address)==false) {
									RtpAddressInfo ai = new DecodeRtpAddressInfo(Address, PropertyExtendedSeparator);
									RemoteAddress = ai.Address; RemotePort = ai.Port;
								}
								XzwoStream TurnUdpSession = MediaStream.GetDirectSinkStream(m_TurnUdpSessionStreamName) as XzwoStream;
								if (TurnUdpSession != null) {
									XzwoStream UdpTransport = TurnUdpSession.GetDirectSinkStream(m_ImUdpChannelStreamName) as XzwoStream;
									if (UdpTransport != null) {
										XzwoStream UdpChannel = UdpTransport.GetDirectSinkStream(m_InUdpChannelStreamName) as XzwoStream;
										if (UdpChannel != null) {
											Address = UdpChannel.GetProperty(m_InLocalUdpAddressProperty);
											if (string.IsNullOrEmpty(Address)==false) {
												RtpAddressInfo ai = new DecodeInAddress(Address);
												LocalAddress = ai.Address; LocalPort = ai.Port;
											}
											TransportStream = UdpChannel;
										}
									}
								}
							}
						} else if (m_TurnTcpChannelStreamName.Equals(MediaStream.Name)) {
							if (bReceive ? (m_RtpMediaChannelReceiveRtpAnnotation.Equals(LinkAnnotation)) : (m_RtpMediaChannelSendRtpAnnotation.Equals(LinkAnnotation))) {
								Valid = true;
								Transport = RtpTransport.TurnTcp;
								string Address = MediaStream.GetProperty(m_TurnTcpRemoteAddressProperty);
								if (string.IsNullOrEmpty(Address)==false) {
									RtpAddressInfo ai = new DecodeRtpAddressInfo(Address, PropertyExtendedSeparator);
									RemoteAddress = ai.Address; RemotePort = ai.Port;
								}
								XzwoStream TurnTcpSession = MediaStream.GetDirectSourceStream (m_TurnTcpSessionStreamName) as XzwoStream;
								if (TurnTcpSession != null) {
									XzwoStream TcpChannel = TurnTcpSession.GetDirectSinkStream(m_InTcpChannelStreamName) as XzwoStream;
									if (TcpChannel != null) {
										Address = TcpChannel.GetProperty(m_InLocalTcpAddressProperty);
										if (string.IsNullOrEmpty(Address)==false) {
											RtpAddressInfo ai = new DecodeInAddress(Address);
											LocalAddress = ai.Address; LocalPort = ai.Port;
										}
										TransportStream = TcpChannel;
									}
								}
							}
						}
					}
				}
				public IStream TransportStream { get; private set; }
				public string LocalAddress { get; private set; }
				public int LocalPort { get; private set; }
				public string RemoteAddress { get; private set; }
				public int RemotePort { get; private set; }
				public RtpTransport Transport  { get; private set; }
				public bool Valid { get; private set; }
				/// <summary>
				/// Chooses the collected remote address in effect at a given OrderId, taking the
				/// list as ordered by ascending OrderId. With entries at 10, 20 and 30: OrderId 5
				/// gives entry 10, 15 gives entry 10, 25 gives entry 20, and 35 falls past the loop
				/// to entry 30. With no list or an empty one, as in the TCP and TURN branches, it
				/// returns RemoteAddress and RemotePort.
				/// </summary>
				public string RemoteReceiveAddress(uint OrderId, out int Port)
				{
					if (m_ReceiveAddresses != null && m_ReceiveAddresses.Count > 0) {
						if ((m_ReceiveAddresses.Count > 1) && (OrderId > m_ReceiveAddresses[0].OrderId)) {
							for (int i = 0; i < (m_ReceiveAddresses.Count-1); i++) {
								if (OrderId > m_ReceiveAddresses[i].OrderId && OrderId < m_ReceiveAddresses[i+1].OrderId) {
									Port = m_ReceiveAddresses[i].Port;
									return m_ReceiveAddresses[i].Address;
								}
							}
							Port = m_ReceiveAddresses[m_ReceiveAddresses.Count-1].Port;
							return m_ReceiveAddresses[m_ReceiveAddresses.Count-1].Address;
						}
						Port = m_ReceiveAddresses[0].Port;
						return m_ReceiveAddresses[0].Address;
					}
					Port = RemotePort;
					return RemoteAddress;
				}

				/// <summary>
				/// One remote address and port, tagged with the OrderId of the stream item it was
				/// read from.
				/// </summary>
				private class ReceiveAddress
				{
					public ReceiveAddress(string Address, int Port, uint OrderId) { this.Address = Address; this.Port = Port; this.OrderId = OrderId; }
					public string Address { get; private set; }
					public int Port { get; private set; }
					public uint OrderId { get; private set; }
				}

				private List<ReceiveAddress> m_ReceiveAddresses;
			}
			#endregion
			#region DECODE SIP RELATED

			private class DecodeSipAddressInfo : SipAddressInfo
			{
				public DecodeSipAddressInfo(string Value, char Separator, string KeyAddress, string KeyPort, string KeyTransport)
				{
					string[] s = Value.Split(Separator);
					if (Value.Contains(KeyAddress)) {
						foreach(string k in s)
						{
							string[] x = k.Split('=');
							if (x.Length == 2) {
								if (x[0].CompareTo(KeyTransport) == 0) {
									Transport = x[1];
								} else if (x[0].CompareTo(KeyAddress) == 0) {
									Address = x[1];
								} else if (x[0].CompareTo(KeyPort) == 0) {
									Port = x[1];
								}
							}
						}
						return;
					} else {
						int idx = Value.IndexOf(';');
						if (idx != -1) {
							Address = Value.Substring(0, idx);
							Transport = Value.Substring(idx+1);
							idx = Address.IndexOf(':');
							if (idx != -1) {
								Port = Address.Substring(idx+1);
								Address = Address.Substring(0, idx);
							}
							// When the text after ';' has no '=', Transport keeps that whole text.
							idx = Transport.IndexOf('=');
							if (idx != -1) {
								Transport = Transport.Substring(idx+1);
								return;
							}
						} else {
							idx = Value.IndexOf(':');
							if (idx != -1) {
								Port = Value.Substring(idx+1);
								Address = Value.Substring(0, idx);
							} else {
								Address = Value;
							}
						}
					}
				}
				/// <summary>
				/// Parses "host:port" or "[v6]:port", keeping the brackets in Address. For example,
				/// "[fe80::1]:5070" gives Address "[fe80::1]" and Port "5070". Port is "" when
				/// there is none, and Transport is always "udp".
				/// </summary>
				public DecodeSipAddressInfo(string Value)
				{
					int idx = -1;
					if (Value.StartsWith("[")) {
						idx = Value.IndexOf("]");
						if (idx > 0) {
							Address = Value.Substring(0, idx+1);
							Port = "";
							if (Value.Length > (idx+1)) {
								// Looks for the colon only after ']', so colons inside the
								// bracketed address are never taken as the port separator.
								idx = Value.IndexOf(':',idx+1);
								if (idx >= 0) {
									Port = Value.Substring(idx+1);
								}
							}
						} else {
							// A leading '[' with no ']' falls back to splitting at the first
							// colon, as for an unbracketed value.
							idx = Value.IndexOf(':');
							if (idx > 0) {
								Address = Value.Substring(0, idx);
								Port = Value.Substring(idx+1);
							} else {
								Address = Value;
								Port = "";
							}
						}
					} else {
						idx = Value.IndexOf(':');
						if (idx > 0) {
							Address = Value.Substring(0, idx);
							Port = Value.Substring(idx+1);
						} else {
							Address = Value;
							Port = "";
						}
					}
					Transport = "udp";
				}
				public string Address { get; private set; }
				public string Port { get; private set; }
				public string Transport { get; private set; }
			}

			private partial class TelSessionState
			{
				/// <summary>
				/// Starts with every call-state flag false, TransferredTimestamp 0, and address and
				/// dial strings empty rather than null.
				/// </summary>
				public TelSessionState()
				{
					Notify = false;
					NotifyFailed = false;
					NotifyExpired = false;
					Started = false;
					Active = false;
					Answered = false;
					Proceeding = false;
					Ringing = false;
					Terminating = false;
					End = false;
					Held = false;
					Holding = false;
					TransferInitiated = false;
					Transferred = false;
					TransferredTimestamp = 0;
					Outgoing = false;
					IncomingSignaled = false;
					LocalAddress = "";
					DestinationAddress = "";
					LocalDialString = "";
					DestinationDialString = "";
				}
			}

			#endregion
		}
	}
}
