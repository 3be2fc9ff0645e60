/*
 * Tracks telephony session state and turns each batch of separator-delimited name=value properties
 * into a one-step status message. It also declares record types and interfaces for streams, config
 * objects, transactions, hierarchy entries and user information. GetMessage compares each parsed
 * value with the value stored by the previous call and then overwrites the stored state, so its
 * output depends on the order of calls. XzwoConfigObject keeps an ordered, locked list of
 * lifetimes whose last entry decides whether the object counts as active. ExtendedProperty reads
 * line-based name=value lists with dotted nested names, which UserInformation.Decode walks by
 * numeric index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralroRel
{
	public partial class Streams
	{
		private partial class XzwoStream : IStream
		{
			#region "Telephony session handling."

			private partial class TelSessionState
			{
				#region "Output."

				/// <summary>
				/// Builds the new state in locals, picks one message from the first state
				/// transition found, then stores the new state. It returns an empty string when
				/// nothing changed. The out flag reports whether the event counts as received.
				/// Timestamp is only kept when a transfer completes. bSuppressFalse only affects
				/// the property echo appended to a non-empty message.
				/// </summary>
				public string GetMessage(string PropertyValue, char Separator, out bool bReceive, bool bSuppressFalse, ulong Timestamp)
				{
					string opMessage = "";
					bool opUpdateNotify = false;
					bool opUpdateNotifyFailed = false;
					bool opUpdateNotifyExpired = false;
					bool opUpdateStarted = false;
					bool opUpdateActive = false;
					bool opUpdateAnswered = false;
					bool opUpdateProceeding = false;
					bool opUpdateRinging = false;
					bool opUpdateTerminating = false;
					bool opUpdateEnd = false;
					// These four start from the stored values, so they persist when a call omits
					// them. The event flags above reset to false whenever a call does not repeat
					// them.
					bool opUpdateHeld = Held;
					bool opUpdateHolding = Holding;
					bool opUpdateTransferInitiated = TransferInitiated;
					bool opUpdateTransferred = Transferred;
					string opUpdateData = null;
					bool opUpdateDataReceive = false;
					string opUpdateLocalAddress = "";
					string opUpdateLocalAddressDisplayName = "";
					string opUpdateRemoteDestinationAddress = "";
					string opUpdateRemoteDestinationDisplayName = "";

					// Assigned before any branch because it is an out parameter. Later branches
					// may set it to true, and packet data, when present, overrides it with the
					// packet direction.
					bReceive = false;

					// Collect updates.
					string[] PropertyValues = CustomControls.StringHelper.SplitWithEscape(PropertyValue, Separator);
					// Each token is split at its first '=' only. For example "a=b=c" gives the
					// name "a" and the value "b=c". A token without '=' gets an empty value, so it
					// can never switch an event flag on.
					foreach (string PropertyValuePair in PropertyValues)
					{
						// Separate into Name and Value, too.
						string PropertyValuePairName, PropertyValuePairValue;
						int k;
						if ((k = PropertyValuePair.IndexOf('=')) != -1)
						{
							PropertyValuePairName = PropertyValuePair.Substring(0, k);
							PropertyValuePairValue = PropertyValuePair.Substring(k + 1);
						}
						else
						{
							PropertyValuePairName = PropertyValuePair;
							PropertyValuePairValue = "";
						}

						// Check properties.
						if (PropertyValuePairName.Equals(m_PropertyTelSessionStateNotify) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateNotify = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateNotifyFailed) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateNotifyFailed = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateNotifyExpired) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateNotifyExpired = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateStarted) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateStarted = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateActive) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateActive = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateAnswered) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateAnswered = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateProceeding) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateProceeding = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateRinging) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateRinging = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateTerminating) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateTerminating = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateEnd) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateEnd = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateHeld))
						{
							// A present Held, Holding or transfer property with any value other
							// than m_PropertyValueTrue clears the flag. This lets a call turn off
							// a state that would otherwise persist.
							opUpdateHeld = PropertyValuePairValue.Equals(m_PropertyValueTrue);
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateHolding))
						{
							opUpdateHolding = PropertyValuePairValue.Equals(m_PropertyValueTrue);
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateTransferInitiated))
						{
							opUpdateTransferInitiated = PropertyValuePairValue.Equals(m_PropertyValueTrue);
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionStateTransferred))
						{
							opUpdateTransferred = PropertyValuePairValue.Equals(m_PropertyValueTrue);
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionDirection) && PropertyValuePairValue.Equals(m_PropertyTelSessionDirectionOutgoing))
						{
							// Outgoing is only ever set here and never cleared by this method.
							// Once set, the address mapping below treats this call's later tokens
							// and every later call as outgoing. Address tokens that come before
							// the direction token in the same string still use the incoming
							// mapping.
							Outgoing = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionWebRtcPacketReceived) && PropertyValuePairValue.Equals(m_PropertyValueTrue))
						{
							opUpdateDataReceive = true;
						}
						else if (PropertyValuePairName.Equals(m_PropertyTelSessionWebRtcPacketData))
						{
							// If several packet data tokens appear, the last one wins. Null means
							// this call carried no packet data.
							opUpdateData = PropertyValuePairValue;
						}

						// Check other variables.
						if (Outgoing)
						{
							// For outgoing sessions, the local fields fill the local and
							// destination addresses. The remote SIP address and remote dial string
							// go straight into stored properties, so they persist across calls
							// even when later calls omit them.
							if (PropertyValuePairName.Equals(m_PropertyTelSessionLocalAddressDialString))
							{
								opUpdateLocalAddress = PropertyValuePairValue;
							}
							else if (PropertyValuePairName.Equals(m_PropertyTelSessionLocalAddressDisplayName))
							{
								opUpdateLocalAddressDisplayName = PropertyValuePairValue;
							}
							else if (PropertyValuePairName.Equals(m_PropertyTelSessionLocalDestinationDialString))
							{
								opUpdateRemoteDestinationAddress = PropertyValuePairValue;
							}
							else if (PropertyValuePairName.Equals(m_PropertyTelSessionLocalDestinationDisplayName))
							{
								opUpdateRemoteDestinationDisplayName = PropertyValuePairValue;
							}
							else if (PropertyValuePairName.Equals(m_PropertyTelSessionRemoteSipAddressIri))
							{
								RemoteDestinationSipAddress = PropertyValuePairValue;
							}
							else if (PropertyValuePairName.Equals(m_PropertyTelSessionRemoteAddressDialString))
							{
								RemoteDestinationAddress = PropertyValuePairValue;
							}
						}
						else
						{
							// For incoming sessions, the remote party's dial string and display
							// name fill the local address fields, and the remote destination
							// fields fill the destination.
							if (PropertyValuePairName.Equals(m_PropertyTelSessionRemoteAddressDialString))
							{
								opUpdateLocalAddress = PropertyValuePairValue;
							}
							else if (PropertyValuePairName.Equals(m_PropertyTelSessionRemoteAddressDisplayName))
							{
								opUpdateLocalAddressDisplayName = PropertyValuePairValue;
							}
							if (PropertyValuePairName.Equals(m_PropertyTelSessionRemoteDestinationDialString))
							{
								opUpdateRemoteDestinationAddress = PropertyValuePairValue;
							}
							else if (PropertyValuePairName.Equals(m_PropertyTelSessionRemoteDestinationDisplayName))
							{
								opUpdateRemoteDestinationDisplayName = PropertyValuePairValue;
							}
						}
					}
					// Both addresses are rebuilt on every call from this call's tokens only. A
					// call without address tokens leaves them empty. A dial string "100" with
					// display name "Desk" becomes "100 (Desk)".
					LocalAddress = opUpdateLocalAddress;
					if (!string.IsNullOrEmpty(opUpdateLocalAddressDisplayName))
					{
						LocalAddress += " (" + opUpdateLocalAddressDisplayName + ")";
					}
					DestinationAddress = opUpdateRemoteDestinationAddress;
					if (!string.IsNullOrEmpty(opUpdateRemoteDestinationDisplayName))
					{
						DestinationAddress += " (" + opUpdateRemoteDestinationDisplayName + ")";
					}

					// Update messages.
					if (Outgoing)
					{
						// The SIP address is appended with an arrow when it is known. For example
						// "200 (Front)" becomes "200 (Front) -> " followed by that address. This
						// extended form is used by every outgoing message except Dialing.
						string RemoteDestination = DestinationAddress;
						if (!string.IsNullOrEmpty(RemoteDestinationSipAddress))
						{
							RemoteDestination += " -> " + RemoteDestinationSipAddress;
						}
						// The else-if chain reports only the highest-priority transition, testing
						// End first. Each test needs the flag set now but not in the stored state,
						// so a state repeated by later calls produces no new message.
						if (opUpdateEnd && !End)
						{
							opMessage = "Terminated: " + RemoteDestination;
							bReceive = true;
						}
						else if (opUpdateTerminating && !Terminating)
						{
							opMessage = "Disconnecting: " + RemoteDestination;
						}
						else if (opUpdateTransferInitiated && !TransferInitiated)
						{
							opMessage = "Transfer initiated";
						}
						else if (opUpdateTransferred && !Transferred)
						{
							// The timestamp is recorded only on the call where Transferred first
							// becomes set. It stays 0 until then.
							TransferredTimestamp = Timestamp;
							opMessage = "Transferred (Terminate connection to client)";
						}
						else if (opUpdateActive && !Active)
						{
							opMessage = "Connected: " + RemoteDestination;
							bReceive = true;
						}
						else if (opUpdateAnswered && !Answered)
						{
							opMessage = "Answer: " + RemoteDestination;
							bReceive = true;
						}
						else if (opUpdateRinging && !Ringing)
						{
							opMessage = "Ringing: " + RemoteDestination;
							bReceive = true;
						}
						else if (opUpdateProceeding && !Proceeding)
						{
							opMessage = "Proceeding: " + RemoteDestination;
							bReceive = true;
						}
						else if (opUpdateNotify && !Notify)
						{
							opMessage = "Notification Active: " + RemoteDestination;
						}
						else if (opUpdateNotifyFailed && !NotifyFailed)
						{
							opMessage = "Notification Failed: " + RemoteDestination;
							bReceive = true;
						}
						else if (opUpdateNotifyExpired && !NotifyExpired)
						{
							opMessage = "Notification Expired: " + RemoteDestination;
							bReceive = true;
						}
						else if (opUpdateStarted && !Started)
						{
							// Dialing uses the destination without the SIP suffix and adds " from
							// " plus the local address when one is known.
							opMessage = "Dialing: " + DestinationAddress;
							if (!string.IsNullOrEmpty(LocalAddress))
							{
								opMessage += " from " + LocalAddress;
							}
						}
						else if (opUpdateHeld && !Held)
						{
							// Held and Holding are compared in both directions, so clearing either
							// one also produces a message. These only fire when no transition
							// earlier in the chain applies.
							opMessage = "Hold " + RemoteDestination;
							bReceive = true;
						}
						else if (!opUpdateHeld && Held)
						{
							opMessage = "Retrieve " + RemoteDestination;
							bReceive = true;
						}
						else if (opUpdateHolding && !Holding)
						{
							opMessage = "On Hold " + RemoteDestination;
							bReceive = true;
						}
						else if (!opUpdateHolding && Holding)
						{
							opMessage = "Retrieved " + RemoteDestination;
							bReceive = true;
						}
						// Signal Session Transfer (identifier changed but neither initiated nor terminating.
						if (string.IsNullOrEmpty(opMessage) && Active && !LocalDialString.Equals(opUpdateLocalAddress))
						{
							// Active here is still the previous call's value, because stored state
							// is updated later. It can only be true after an earlier call, and
							// that call also stored LocalDialString. A changed raw dial string
							// with no other message is reported as a transfer.
							opMessage = "Transferred to " + LocalAddress;
						}
					}
					else
					{
						// Incoming sessions use a different priority. Started is reported as
						// "Accepted" after Active, Ringing and Proceeding do not set the receive
						// flag, and Answered and the notify flags are never reported.
						if (opUpdateEnd && !End)
						{
							opMessage = "Terminated: " + DestinationAddress;
							bReceive = true;
						}
						else if (opUpdateTerminating && !Terminating)
						{
							opMessage = "Disconnecting: " + DestinationAddress;
						}
						else if (opUpdateTransferInitiated && !TransferInitiated)
						{
							opMessage = "Transfer initiated";
						}
						else if (opUpdateTransferred && !Transferred)
						{
							TransferredTimestamp = Timestamp;
							opMessage = "Transfered (Terminate connection to client)";
						}
						else if (opUpdateActive && !Active)
						{
							opMessage = "Connected: " + DestinationAddress;
							// Marks the session as announced so the Offering branch cannot fire
							// after the call is already connected.
							IncomingSignaled = true;
							bReceive = true;
						}
						else if (opUpdateStarted && !Started)
						{
							opMessage = "Accepted: " + DestinationAddress;
						}
						else if (opUpdateRinging && !Ringing)
						{
							opMessage = "Ringing: " + DestinationAddress;
						}
						else if (opUpdateProceeding && !Proceeding)
						{
							opMessage = "Proceeding: " + DestinationAddress;
						}
						else if (!IncomingSignaled && !string.IsNullOrEmpty(DestinationAddress))
						{
							// Shown at most once per session, on the first call that carries a
							// destination and no higher-priority transition. LocalAddress holds
							// the caller here because of the incoming address mapping.
							opMessage = "Offering from '" + LocalAddress + "' to '" + DestinationAddress + "'";
							IncomingSignaled = true;
							bReceive = true;
						}
						else if (opUpdateHeld && !Held)
						{
							opMessage = "Hold " + DestinationAddress;
							bReceive = true;
						}
						else if (!opUpdateHeld && Held)
						{
							opMessage = "Retrieve " + DestinationAddress;
							bReceive = true;
						}
						else if (opUpdateHolding && !Holding)
						{
							opMessage = "On Hold " + DestinationAddress;
							bReceive = true;
						}
						else if (!opUpdateHolding && Holding)
						{
							opMessage = "Retrieved " + DestinationAddress;
							bReceive = true;
						}
						// Signal Session Transfer (identifier changed but neither initiated nor terminating.
						if (string.IsNullOrEmpty(opMessage) && Active && !DestinationDialString.Equals(opUpdateRemoteDestinationAddress))
						{
							opMessage = "Transferred to " + DestinationAddress;
						}
					}

					// Update state.
					Notify = opUpdateNotify;
					// The stored state is assigned only after the message has been chosen, so
					// every comparison above sees the values from the previous call.
					NotifyFailed = opUpdateNotifyFailed;
					NotifyExpired = opUpdateNotifyExpired;
					Started = opUpdateStarted;
					Active = opUpdateActive;
					Answered = opUpdateAnswered;
					Proceeding = opUpdateProceeding;
					Ringing = opUpdateRinging;
					Terminating = opUpdateTerminating;
					End = opUpdateEnd;
					Held = opUpdateHeld;
					Holding = opUpdateHolding;
					TransferInitiated = opUpdateTransferInitiated;
					Transferred = opUpdateTransferred;
					// The raw dial strings, without display names, are kept for the transfer check
					// on the next call.
					LocalDialString = opUpdateLocalAddress;
					DestinationDialString = opUpdateRemoteDestinationAddress;

					// Append additional properties.
					if (!string.IsNullOrEmpty(opMessage))
					{
						// The details below are appended only when a state message was produced.
						// Otherwise the method returns an empty string without them.
						opMessage += Environment.NewLine;
						// Packet data adds a block labelled with its direction, and the receive
						// flag is replaced by that direction. For example, a Terminated message
						// with a sent packet returns false even though the Terminated branch set
						// it to true.
						if (!string.IsNullOrEmpty(opUpdateData))
						{
							opMessage += 
								Environment.NewLine +
								(opUpdateDataReceive ? "Received packet:" : "Send packet:") + 
								Environment.NewLine;
							opMessage += opUpdateData;
							opMessage += Environment.NewLine;
							opMessage += Environment.NewLine;
							bReceive = opUpdateDataReceive;
						}

						List<string> MonitoringValues = new List<string>();
						// Second pass over the raw tokens. Ordinary tokens with '=' are echoed
						// verbatim, except the packet data and packet-received tokens, and tokens
						// without '=' are dropped. Monitor-store tokens that contain '=' and are
						// longer than the prefix are collected with the prefix stripped.
						foreach (string Token in PropertyValues)
						{
							if (!Token.StartsWith(m_PropertyTelSessionMonitorStore))
							{
								int k;
								if ((k = Token.IndexOf('=')) != -1)
								{
									string PropertyToken = Token.Substring(0, k);
									string PropertyValue1 = Token.Substring(k + 1);
									if (!PropertyToken.Equals(m_PropertyTelSessionWebRtcPacketData) && !PropertyToken.Equals(m_PropertyTelSessionWebRtcPacketReceived))
									{
										// This compares against the literal lowercase "false",
										// case-sensitively. A token such as "x=False" is still
										// echoed.
										if (bSuppressFalse && PropertyValue1.Equals("false"))
										{
											//Suppress
											continue;
										}
										else
										{
											opMessage += Token + Environment.NewLine;
										}
									}
								}
							}
							else if (Token.Length > m_PropertyTelSessionMonitorStore.Length && Token.IndexOf('=') != -1)
							{
								MonitoringValues.Add(Token.Substring(m_PropertyTelSessionMonitorStore.Length));
							}
						}
						// A blank line separates the echoed properties from the monitoring block.
						// The block prints in fixed order: the first mapped-user entry, the first
						// dial-error entry, then every diagnostic header entry and every
						// diagnostic connection entry.
						if (MonitoringValues.Count > 0)
						{
							opMessage += Environment.NewLine;
						}
						foreach (string MonitoringValue in MonitoringValues)
						{
							if (MonitoringValue.StartsWith(m_PropertyTelSessionMonitorStoreMappedUser))
							{
								opMessage += MonitoringValue + Environment.NewLine;
								break;
							}
						}
						foreach (string MonitoringValue in MonitoringValues)
						{
							if (MonitoringValue.StartsWith(m_PropertyTelSessionMonitorStoreDialError))
							{
								opMessage += MonitoringValue + Environment.NewLine;
								break;
							}
						}
						foreach (string MonitoringValue in MonitoringValues)
						{
							if (MonitoringValue.StartsWith(m_PropertyTelSessionMonitorStoreDiagnosticHeader))
							{
								int MonitoringValueOperatorPos;
								if (((MonitoringValueOperatorPos = MonitoringValue.IndexOf('=')) != -1) &&
									((MonitoringValue.Length) > MonitoringValueOperatorPos))
								{
									// Expands one header entry into one line per ';'-separated
									// item, and the header name keeps its colon. For example
									// "h=Reason: a;b" gives "diagnostic.Reason: a" and
									// "diagnostic.Reason: b", with a space added only where the
									// item lacks a leading one.
									string MonitoringValueItem = MonitoringValue.Substring(MonitoringValueOperatorPos + 1);
									int MonitoringItemValue;
									if (((MonitoringItemValue = MonitoringValueItem.IndexOf(':')) != -1) &&
										(MonitoringValueItem.Length > MonitoringItemValue))
									{
										string HeaderName = MonitoringValueItem.Substring(0, MonitoringItemValue + 1);
										string[] Headers = MonitoringValueItem.Substring(MonitoringItemValue + 1).Split(';');
										if (!string.IsNullOrEmpty(HeaderName))
										{
											foreach (string Header in Headers)
											{
												opMessage += "diagnostic." + HeaderName;
												if (!Header.StartsWith(" "))
												{
													opMessage += " ";
												}
												opMessage += Header + Environment.NewLine;
											}
										}
									}
								}
							}
						}
						foreach (string MonitoringValue in MonitoringValues)
						{
							if (MonitoringValue.StartsWith(m_PropertyTelSessionMonitorStoreDiagnosticConnection))
							{
								opMessage += MonitoringValue + Environment.NewLine;
							}
						}
					}

					// Return info to the caller.
					return opMessage;
				}

				#endregion
				#region "Properties."

				/// <summary>
				/// Includes the display-name suffix built in GetMessage. It is the only address
				/// readable from outside this class.
				/// </summary>
				public string DestinationAddress { get; private set; }
				/// <summary>
				/// Holds the Timestamp argument from the call that first saw the transfer complete,
				/// and 0 before that.
				/// </summary>
				public ulong TransferredTimestamp { get; private set; }
				private string LocalAddress { get; set; }
				private string LocalDialString { get; set; }
				private string DestinationDialString { get; set; }
				private bool Notify { get; set; }
				private bool NotifyFailed { get; set; }
				private bool NotifyExpired { get; set; }
				private bool Started { get; set; }
				private bool Answered { get; set; }
				private bool Active { get; set; }
				private bool Proceeding { get; set; }
				private bool Ringing { get; set; }
				private bool Terminating { get; set; }
				private bool End { get; set; }
				private bool Held { get; set; }
				private bool Holding { get; set; }
				private bool TransferInitiated { get; set; }
				private bool Transferred { get; set; }
				private bool Outgoing { get; set; }
				/// <summary>
				/// Set once an incoming session has been announced as connected or offering, and
				/// never cleared here.
				/// </summary>
				private bool IncomingSignaled { get; set; }
				private string RemoteDestinationAddress { get; set; }
				/// <summary>
				/// Written only while the session is outgoing, and appended to outgoing messages
				/// with an arrow.
				/// </summary>
				private string RemoteDestinationSipAddress { get; set; }

				#endregion
			}

			#endregion
			#region "RTP handling".

			/// <summary>
			/// Every header value, including flag-like fields such as Marker and Padding, is
			/// exposed as int.
			/// </summary>
			private interface IRtpHeaderInfo
			{
				int PacketLength { get; }
				int PayloadLength { get; }
				int PayloadType { get; }
				int Sequence { get; }
				int Index { get; }
				int TimeStamp { get; }
				int CsrcCount { get; }
				int Marker { get; }
				int Version { get; }
				int Padding { get; }
				int Extension { get; }
			}

			#endregion
			#region "Fax over IP handling."

			private interface IT38UdptlHeaderInfo
			{
				int PacketLength { get; }
				int PayloadLength { get; }
				int Sequence { get; }
				bool Received { get; }
			}

			#endregion
			#region "Address information."

			private interface RtpAddressInfo
			{
				string Address { get; }
				int Port { get; }
			}

			#endregion
			#region "RTP Setup."

			private interface RtpSetupInfo
			{
				string RtpAddress { get; }
				int RtpPort { get; }
				string RtcpAddress { get; }
				int RtcpPort { get; }
				bool Secure { get; }
			}

			#endregion
			#region "SIP-specific Address information."

			private interface SipAddressInfo
			{
				string Address { get; }
				/// <summary>
				/// The port is a string here, unlike the int ports of the RTP address types above.
				/// </summary>
				string Port { get; }
				string Transport { get; }
			}

			#endregion
		}

		private class OperationTag : IOperationTag
		{
			#region "Constructors"

			public OperationTag(string Text, IStream Stream)
			{
				NodeText = Text;
				this.Stream = Stream;
			}

			/// <summary>
			/// The node text falls back to the stream's Name when DisplayName is null or empty.
			/// </summary>
			public OperationTag(IStream Stream)
			{
				NodeText = !string.IsNullOrEmpty(Stream.DisplayName) ? Stream.DisplayName : Stream.Name;
				this.Stream = Stream;
			}

			#endregion

			#region "Properties"

			public string NodeText { get; private set; }

			public IStream Stream { get; private set; }

			#endregion
		}

		/// <summary>
		/// Numbering starts at 1, so default(FilterMode), which is 0, matches no named member.
		/// </summary>
		public enum FilterMode
		{
			StreamNames = 1,
			Properties = 2,
			Messages = 3,
			Buffer = 4,
			AllItems = 5
		}

		public interface IStreamItem
		{
			bool IsStart { get; }

			bool IsEnd { get; }

			bool IsLinkSink { get; }

			bool IsLinkSource { get; }

			bool IsLinkSinkDelete { get; }

			bool IsLinkSourceDelete { get; }

			bool IsLinkDeleteImplicit { get; }

			bool IsPropertySet { get; }

			bool IsPropertySetExtended { get; }

			bool IsPropertySetBuffer { get; }

			bool IsPropertyClear { get; }

			bool IsMessage { get; }

			bool Notable { get; }

			ulong Timestamp { get; }

			uint OrderId { get; }

			IStream LinkedStream { get; }

			string Annotation { get; }

			string PropertyName { get; }

			string PropertyValue { get; }

			string Message { get; }

			byte[] Buffer { get; }

			StreamLinkType LinkType { get; }
		}

		public interface IStreamHierarchyItem
		{
			IStream Stream { get; }

			int Indent { get; }

			bool Sink { get; }

			int RemovedRedundant { get; }

			IStream LoopTo { get; }
		}

		public interface IConfigObject
		{
			string Sort { get; }

			string Name { get; }

			string Comment { get; }

			bool ObjectRecordsVisible { get; set; }

			IStream Stream { get; }

			bool IsActive { get; }

			List<IConfigObjectLifeTime> ObjectRecords { get; }
		}

		public interface IConfigObjectLifeTime
		{
			ulong StartTime { get; }

			ulong EndTime { get; }

			IStream Stream { get; }

			bool IsActive { get; }
		}

		public interface IStream
		{
			string Name { get; }

			string DisplayName { get; }

			string GroupContext { get; }

			int ID { get; }

			bool IsSigSession { get; }

			bool IsConfigInstance { get; }

			string UniqueIdentifier { get; }

			ulong CreateTime { get; }

			ulong EndTime { get; }

			bool Ended { get; }

			List<IStreamItem> Items { get; }

			bool Notable { get; }

			bool WasNotable { get; }

			StreamFlag Flag { get; set; }

			void GetRecSipRecMessages(SipSession Instance);

			void GetRouteSvQueryMessages(SipSession Instance, bool bSend, bool bReceive, ulong StartTimeStamp, ulong EndTimeStamp);

			void GetRouteSvSessionMessages(SipSession Instance, bool bSend, bool bReceive, ulong StartTimeStamp, ulong EndTimeStamp);

			void GetSipMessages(SipSession Instance, int MemberId, bool bSend, bool bReceive, ulong StartTimeStamp, ulong EndTimeStamp);

			bool HasRtpPackets(out bool bSend, out bool bReceive);

			RtpSession GetRtpPackets(int MemberId, bool bSend, bool bReceive, ulong StartTimeStamp, ulong EndTimeStamp);

			void GetRtpSecureSetup(List<IStreamItem> RtpSetup, List<IStreamItem> RtpSecSetup, List<IStreamItem> RolloverCounter);

			List<IStream> GetTransportStreams();

			IStream GetSourceStream(string Name);

			IStream GetDirectSourceStream(string Name);

			IStream GetDirectSinkStream(string Name);

			List<IStream> GetDirectSinkStreams(string Name);

			string GetProperty(string Name);

			string TerminateIdentifier { get; }

			string ReceiveAudioFile { get; set; }

			string SendAudioFile { get; set; }

			List<IOperationTag> TelephonyOperations { get; }

			List<IOperationTag> NetworkOperations { get; }

			List<IOperationTag> MediaOperations { get; }
		}

		/// <summary>
		/// Groups every lifetime of one named, sorted config object. The constructor always adds a
		/// first lifetime, so the list is never empty and indexing its last entry is in range.
		/// Stream is the config stream that new lifetimes are attached to.
		/// </summary>
		private class XzwoConfigObject : IConfigObject
		{
			#region "Private Members"

			private List<IConfigObjectLifeTime> m_Objects;
			/// <summary>
			/// A one-shot flag set by AttachCsWrapped. It forces the next AttachObjectStream to
			/// append a fresh lifetime instead of reopening one, and that call clears it again.
			/// </summary>
			private bool m_CsWrappedAttached;

			#endregion

			#region "Constructors"

			public XzwoConfigObject(string Name, string Sort, string Comment, IStream ObjectStream, IStream ConfigStream, ulong StartTime)
			{
				this.Name = Name;
				this.Sort = Sort;
				this.Comment = Comment;
				Stream = ConfigStream;
				m_Objects = new List<IConfigObjectLifeTime>();
				m_Objects.Add(new XzwoConfigObjectLifeTime(ObjectStream, Stream, StartTime));
			}

			#endregion

			#region "Update Object"

			public bool Match(string Name, string Sort)
			{
				return this.Name.Equals(Name) && this.Sort.Equals(Sort);
			}

			public bool MatchName(string Name)
			{
				return this.Name.Equals(Name);
			}

			/// <summary>
			/// The last lifetime is reused only if it still points at the current config stream and
			/// that stream has not ended. Reopen swaps the object stream and clears EndTime but
			/// keeps the original StartTime. Otherwise a new lifetime starting at StartTime is
			/// appended.
			/// </summary>
			public void AttachObjectStream(IStream ObjectStream, ulong StartTime)
			{
				lock (m_Objects)
				{
					if (!m_CsWrappedAttached)
					{
						XzwoConfigObjectLifeTime ConfigObject = m_Objects[m_Objects.Count - 1] as XzwoConfigObjectLifeTime;
						if (ConfigObject != null)
						{
							if (ConfigObject.Stream == Stream && ConfigObject.IsActive)
							{
								// Reopen it.
								ConfigObject.Reopen(ObjectStream);
							}
							else
							{
								// Add new one.
								m_Objects.Add(new XzwoConfigObjectLifeTime(ObjectStream, Stream, StartTime));
							}
						}
					}
					else
					{
						m_Objects.Add(new XzwoConfigObjectLifeTime(ObjectStream, Stream, StartTime));
						m_CsWrappedAttached = false;
					}
				}
			}

			/// <summary>
			/// Retargets every lifetime whose object stream is the same reference, not only the
			/// latest one. The Stream property itself is assigned outside the lock.
			/// </summary>
			public void AttachConfigStream(IStream ConfigStream, IStream ObjectStream)
			{
				Stream = ConfigStream;
				lock (m_Objects)
				{
					foreach (XzwoConfigObjectLifeTime ConfigObject in m_Objects)
					{
						if (ConfigObject.ObjectStream == ObjectStream)
						{
							ConfigObject.Stream = Stream;
						}
					}
				}
			}

			public void AttachCsWrapped()
			{
				m_CsWrappedAttached = true;
			}

			/// <summary>
			/// Uses the lifetime's Equals-based match, so it finds any past or present lifetime of
			/// that stream.
			/// </summary>
			public bool MatchObjectStream(IStream Stream)
			{
				lock (m_Objects)
				{
					foreach (XzwoConfigObjectLifeTime ConfigObject in m_Objects)
					{
						if (ConfigObject.Match(Stream))
						{
							return true;
						}
					}
				}

				return false;
			}

			/// <summary>
			/// Only fills an empty comment, so the first non-empty comment given is kept.
			/// </summary>
			public void UpdateComment(string Comment)
			{
				if (string.IsNullOrEmpty(this.Comment))
				{
					this.Comment = Comment;
				}
			}

			/// <summary>
			/// Stamps the close time on every matching lifetime. This does not change IsActive,
			/// which depends only on whether the config stream has ended.
			/// </summary>
			public void CloseObjectStream(IStream Stream, ulong CloseTime)
			{
				lock (m_Objects)
				{
					foreach (XzwoConfigObjectLifeTime ConfigObject in m_Objects)
					{
						if (ConfigObject.Match(Stream))
						{
							ConfigObject.Close(CloseTime);
						}
					}
				}
			}

			#endregion

			#region "Properties"

			public string Sort { get; private set; }

			public string Name { get; private set; }

			public string Comment { get; private set; }

			public bool ObjectRecordsVisible { get; set; }

			public List<IConfigObjectLifeTime> ObjectRecords
			{
				get
				{
					lock (m_Objects)
					{
						// Returns a copy taken under the lock, so callers can iterate it while
						// other threads append lifetimes.
						return m_Objects.ToList();
					}
				}
			}

			public IStream Stream { get; private set; }

			public bool IsActive
			{
				get
				{
					// Only the newest lifetime counts, so older lifetimes being active or closed
					// does not matter.
					return m_Objects.Count > 0 && m_Objects[m_Objects.Count - 1].IsActive;
				}
			}

			#endregion
		}

		private class XzwoConfigObjectLifeTime : IConfigObjectLifeTime
		{
			#region "Constructors"

			public XzwoConfigObjectLifeTime(IStream ObjectStream, IStream ConfigStream, ulong Start)
			{
				StartTime = Start;
				// An EndTime of 0 marks a lifetime as open, and Reopen restores that value.
				EndTime = 0;
				Stream = ConfigStream;
				this.ObjectStream = ObjectStream;
			}

			#endregion

			#region "Public Methods"

			public bool Match(IStream Stream)
			{
				return (this.ObjectStream.Equals(Stream));
			}

			public void Close(ulong CloseTime)
			{
				EndTime = CloseTime;
			}

			public void Reopen(IStream ObjectStream)
			{
				this.ObjectStream = ObjectStream;
				EndTime = 0;
			}

			#endregion

			#region "Properties"

			public ulong StartTime { get; private set; }

			public ulong EndTime { get; private set; }

			public IStream Stream { get; set; }

			public IStream ObjectStream { get; private set; }

			public bool IsActive
			{
				get
				{
					// Activity comes from the config stream's Ended flag, not from EndTime. A
					// closed lifetime still counts as active while its config stream runs.
					return Stream != null && !Stream.Ended;
				}
			}

			#endregion
		}

		private class XzwoTransaction : ITransaction
		{
			#region "Constructors"

			public XzwoTransaction(bool ClientTransaction, IStream TransactionStream)
			{
				Client = ClientTransaction;
				Stream = TransactionStream;
				// Starting with empty strings keeps both values non-null before any request or
				// response is recorded.
				RequestMethod = "";
				ResponseCode = "";
			}

			#endregion

			#region "Properties"

			public bool Client { get; private set; }

			public string RequestMethod { get; set; }

			public string ResponseCode { get; set; }

			public IStream Stream { get; set; }

			public bool Error { get; set; }

			#endregion
		}

		private class StreamHierarchyItem : IEquatable<StreamHierarchyItem>,  IStreamHierarchyItem
		{
			#region "Private members."

			/// <summary>
			/// A static counter shared by all instances and incremented once per construction. It
			/// gives each item a distinct id that is used as its hash code.
			/// </summary>
			private static int s_Id = 1;
			private int m_Id;

			#endregion

			#region "Constructors."

			public StreamHierarchyItem(IStream Stream, int Indent, bool Sink = true)
			{
				this.Stream = Stream;
				this.Indent = Indent;
				this.Sink = Sink;
				RemovedRedundant = 0;
				m_Id = s_Id++;
			}

			#endregion
			#region "Register removals."

			public void IncrementRemovedRedundant()
			{
				++RemovedRedundant;
			}

			#endregion
			#region "Equality comparison."

			/// <summary>
			/// Two items are equal when they refer to the same Stream reference. Indent, Sink and
			/// the counters are ignored.
			/// </summary>
			public bool Equals(StreamHierarchyItem other)
			{
				return other != null && (Stream == other.Stream);
			}

			public override bool Equals(object obj)
			{
				return Equals(obj as StreamHierarchyItem);
			}

			public override int GetHashCode()
			{
				return m_Id;
			}

			#endregion
			#region "Properties."

			public IStream Stream { get; private set; }

			public int Indent { get; private set; }

			public bool Sink { get; private set; }

			public int RemovedRedundant { get; private set; }

			public IStream LoopTo { get; set; }


			#endregion
		}

		private class SipTaTransaction
		{
			#region "Constructors"

			public SipTaTransaction(IStream Stream, string NodeName)
			{
				this.Stream = Stream;
				this.NodeName = NodeName;
				// The two-argument form always marks the transaction as not out of time.
				OutOfTime = false;
			}

			public SipTaTransaction(IStream Stream, string NodeName, bool OutOfTime)
			{
				this.Stream = Stream;
				this.NodeName = NodeName;
				this.OutOfTime = OutOfTime;
			}

			#endregion

			#region "Properties"

			public IStream Stream { get; private set; }

			public string NodeName { get; private set; }

			public bool OutOfTime { get; private set; }

			#endregion
		}

		#region "Use for the following fields."

		public class ExtendedProperty
		{
			private string[] m_Value;

			public ExtendedProperty(string Value)
			{
				// Splits into lines and removes empty entries, so blank lines vanish. For example
				// "a=1\r\n\r\nb=2" yields two entries.
				m_Value = Value.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			}

			public ExtendedProperty(string[] Value)
			{
				m_Value = Value;
			}

			/// <summary>
			/// Splits on every '=', so an entry such as "k=a=b" has three parts and is skipped. It
			/// returns "" when nothing matches, so an absent name and an empty value look the same.
			/// </summary>
			public string Get(string Name)
			{
				foreach (string Value in m_Value)
				{
					string[] Parts = Value.Split('=');
					if (Parts.Length == 2 && Parts[0].Equals(Name))
					{
						return Parts[1];
					}
				}

				return "";
			}

			/// <summary>
			/// Returns false both for an index outside the list and for an entry that does not
			/// split into exactly two parts. Callers looping while this returns true therefore stop
			/// at the first such entry.
			/// </summary>
			public bool GetAt(int Index, out string Name, out string Value)
			{
				Name = null;
				Value = null;

				if (Index >= 0 && Index < m_Value.Length)
				{
					string[] Parts = m_Value[Index].Split('=');
					if (Parts.Length == 2)
					{
						Name = Parts[0];
						Value = Parts[1];
						return true;
					}
				}

				return false;
			}

			/// <summary>
			/// Collects entries of the form "Name.rest" with the prefix stripped, and stops at the
			/// first non-matching entry after a match. Only the first contiguous run is returned.
			/// The '.' check keeps "1" from matching "10.key". It returns null when nothing
			/// matches.
			/// </summary>
			public ExtendedProperty GetExtendedProperty(string Name)
			{
				List<string> m_ExtValue = new List<string>();
								
				bool WasComplexProperty = false;


				foreach (string Value in m_Value)
				{
					if (Value.StartsWith(Name) && Value[Name.Length] == '.')
					{
						m_ExtValue.Add(Value.Substring(Name.Length+1));
						WasComplexProperty = true;
						continue;
					}

					if (WasComplexProperty)
					{
						//> Complex property is closed, abort
						break;
					}
				}

				if (m_ExtValue.Count == 0)
				{
					return null;
				}

				return new ExtendedProperty(m_ExtValue.ToArray());
			}
		}

		#endregion

		private class StreamNameInfo
		{
			#region "Construction"

			public StreamNameInfo(string Name, string DisplayName, string GroupContext)
			{
				this.Name = Name;
				this.DisplayName = DisplayName;
				this.GroupContext = GroupContext;
			}

			#endregion

			#region "Public Methods"

			public bool MatchName(string Name)
			{
				return this.Name.Equals(Name);
			}
			#endregion

			#region "Properties"

			public string Name { get; private set; }

			public string DisplayName { get; private set; }

			public string GroupContext { get; private set; }

			#endregion
		}

		private class UserInformation : ISystemAdditionalInfo
		{
			#region "Private class"

			private class UserInformationItem : ISystemAdditionalInfoItem
			{
				#region "Construction"

				public UserInformationItem(string Name, string Value)
				{
					this.Name = Name;
					this.Value = Value;
				}

				#endregion

				#region "Properties"

				public string Name { get; private set; }

				public string Value { get; private set; }

				#endregion
			}

			#endregion

			#region "Public methods"

			/// <summary>
			/// Reads the nested groups "0", "1", "2" and so on until an index is missing, so a gap
			/// stops all later groups. A group is decoded only if it has both a non-empty key and a
			/// store, and the key becomes the name with its first letter uppercased, for example
			/// "dbmssql" becoming "Dbmssql".
			/// </summary>
			public static List<ISystemAdditionalInfo> Decode(ExtendedProperty UserInfo)
			{
				List<ISystemAdditionalInfo> DecodedList = new List<ISystemAdditionalInfo>();

				int k = 0;
				for (;;)
				{
					ExtendedProperty Obj = UserInfo.GetExtendedProperty(k.ToString());
					if (Obj == null) break;
					++k;

					string key = Obj.Get("key");
					ExtendedProperty store = Obj.GetExtendedProperty("store");
					if (!string.IsNullOrEmpty(key) && store != null)
					{
						int n = 0;
						string Name, Value2;
						UserInformation oi = new UserInformation(key[0].ToString().ToUpper() + key.Substring(1));

						if ("dbmssql".Equals(key))
						{
							ExtendedProperty odbcDrivers = store.GetExtendedProperty("odbcDrivers");
							if (odbcDrivers != null)
							{
								// n has already been incremented when the label is built, so
								// drivers are numbered from 1.
								while (odbcDrivers.GetAt(n++, out Name, out Value2))
								{
									if (!string.IsNullOrEmpty(Name))
									{
										oi.Add("    ODBC Driver " + n.ToString(), Value2);
									}
								}
							}
						}
						else
						{
							while (store.GetAt(n++, out Name, out Value2))
							{
								if (!string.IsNullOrEmpty(Name))
								{
									// Each store entry becomes an indented item whose name has its
									// first letter uppercased. Entries after the first one that
									// cannot be split into a single name and value are not read.
									oi.Add("    " + Name[0].ToString().ToUpper() + Name.Substring(1), Value2);
								}
							}
						}

						DecodedList.Add(oi);
					}
				}

				return DecodedList;
			}

			#endregion

			#region "Construction"

			public UserInformation(string Name)
			{
				this.Name = Name;
				Items = new List<ISystemAdditionalInfoItem>();
			}

			#endregion

			#region "Private Methods"

			private void Add(string Name, string Value)
			{
				Items.Add(new UserInformationItem(Name, Value));
			}

			#endregion

			#region "Properties"

			public List<ISystemAdditionalInfoItem> Items { get; private set; }

			public string Name { get; private set; }

			#endregion

		}
		#region "Stream Operation Objects."

		public interface IOperationTag
		{
			string NodeText { get; }

			IStream Stream { get; }
		}

		public interface ITransaction
		{
			bool Client { get; }

			string RequestMethod { get; }
			string ResponseCode { get; }

			IStream Stream { get; }

			bool Error { get; }
		}

		#endregion
	}
}
