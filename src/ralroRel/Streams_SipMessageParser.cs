/*
 * Collects the recorded SIP, HTTP and telephony messages reachable from one stream and hands them
 * to a SipSession. GetSipMessages first compares the stream's name against a fixed set of
 * stream-kind names. Most kinds delegate to a dedicated helper and return at once. The remaining
 * kinds walk linked source and sink streams to build a list of SipTaTransaction entries, each
 * holding a stream, a node name and an out-of-time flag. A final pass scans each transaction's
 * items in stored order and emits linked transport messages, notable Timer H notes, received
 * buffers or send-job output, with bSend and bReceive deciding which directions are emitted.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ralroRel
{
	public partial class Streams
	{
		private partial class XzwoStream : IStream
		{
			/// <summary>
			/// MemberId is passed unchanged to every helper and AddMessage call. A StartTimeStamp
			/// or EndTimeStamp of zero switches off that bound wherever the creation-time
			/// comparisons below use it.
			/// </summary>
			public void GetSipMessages(SipSession Instance, int MemberId, bool bSend, bool bReceive, UInt64 StartTimeStamp, UInt64 EndTimeStamp)
			{
				// Each branch compares m_Name with one stream-kind name using string.Equals, which
				// is exact and case-sensitive. A branch that returns ends the whole call, so the
				// final transaction pass never runs for those kinds.
				if (m_Name.Equals(m_ProvisioningServerStreamName))
				{ // 3.5
					this.GetSipMessagesFromProvisioningServer(Instance, this);
					return;
				}

				if (m_Name.Equals(m_ProvisioningJobStreamName))
				{ // 3.16
					this.GetHttpMessagesFromProvisioningJob(Instance, this);
					return;
				}

				if (m_Name.Equals(m_HttpServerStreamName))
				{ // 3.7
					// An HTTP server has no messages of its own. It fans out to every directly
					// linked HTTP connection sink, and each connection is handled exactly as in
					// the next branch.
					List<IStream> HttpConnections = this.GetDirectSinkStreams(m_HttpConnectionStreamName);
					foreach (IStream HttpConnection in HttpConnections)
					{
						this.GetHttpMessagesFromHttpConnection(Instance, HttpConnection);
					}
					return;
				}

				if (m_Name.Equals(m_HttpConnectionStreamName))
				{ // 3.8
					this.GetHttpMessagesFromHttpConnection(Instance, this);
					return;
				}

				if (m_Name.Equals(m_ProvisioningMulticastResponderStreamName))
				{ // 3.3
					this.GetSipMessagesFromProvisioningMulticastResponder(Instance, this);
					return;
				}

				if (m_Name.Equals(m_ProvisioningMulticastJobStreamName))
				{ // 3.1
					this.GetSipMessagesFromProvisioningMulticastJob(Instance, this);
					return;
				}

				if (m_Name.Equals(m_ProvisioningMulticastMessageStreamName))
				{ // 3.2
					this.GetSipMessagesFromProvisioningMulticastMessage(Instance, this);
					return;
				}

				if (m_Name.Equals(m_HttpClientStreamName))
				{ // 3.25
					this.GetHttpMessagesFromHttpClient(Instance, this);
				}

				if (m_Name.Equals(m_HttpClientRequestStreamName))
				{ // 3.26
					// Fixed arguments are passed here (zero, true, true, zero, zero, null) instead
					// of the caller's bSend, bReceive and time bounds.
					this.GetHttpMessagesFromHttpClientRequest(Instance, this, 0, true, true, 0, 0, null);
				}

				if (m_Name.Equals(m_RestrtRouteSvStreamName))
				{ // 3.24
					this.GetHttpMessagesFromRestRtRouteSv(Instance, this);
					return;
				}

				if (m_Name.Equals(m_RestrtRouteSvQueryStreamName))
				{ // 3.23
					// The caller's direction flags and time bounds are not forwarded to these REST
					// helpers; constant true flags, zero bounds and an empty string are passed
					// instead.
					this.GetHttpMessagesFromRestRtRouteSvQuery(Instance, this, true, true, true, 0, 0, "");
					return;
				}

				if (m_Name.Equals(m_RestrtSessionSvStreamName))
				{ // 3.22
					this.GetHttpMessagesFromRestRtSessionSv(Instance, this, true, true, 0, 0, "");
					return;
				}

				if (m_Name.Equals(m_TelUcmaSessionStreamName))
				{ // 3.10
					// The telephony stack name is worked out from this signaling session first and
					// then given to the helper together with MemberId. The WebRTC branch below
					// follows the same pattern.
					this.GetTelMessagesFromUcmaSession(Instance, MemberId, this.GetTelStackNameFromTelSignalingSession(this));
					return;
				}

				if (m_Name.Equals(m_TelWebRtcSessionStreamName))
				{ // 3.15
					this.GetTelMessagesFromWebRtcSession(Instance, MemberId, this.GetTelStackNameFromTelSignalingSession(this));
					return;
				}

				if (m_Name.Equals(m_WebRtcChannelStreamName))
				{ // 3.17
					this.GetWebRtcChannelMessages(Instance, MemberId);
					return;
				}

				if (m_Name.Equals(m_WebRtcChannelListenStreamName))
				{ // 3.18
					// A listen stream delegates to its direct source channel stream. If there is
					// no such source, or it is not an XzwoStream, the as-cast yields null and
					// nothing is collected.
					Streams.XzwoStream Channel = this.GetDirectSourceStream(m_WebRtcChannelStreamName) as Streams.XzwoStream;
					if (Channel != null) Channel.GetWebRtcChannelMessages(Instance, MemberId);
					return;
				}

				if (m_Name.Equals(m_SipTpSendJobStreamName))
				{ // 3.19
					// An empty node name and a false out-of-time flag are used because no
					// transaction context exists at this level.
					this.GetSipMessagesFromSendJob(Instance, this, MemberId, "", false);
					return;
				}

				if (m_Name.Equals(m_SipTp___ConnectionStreamName))
				{ // 3.20
					// GetSinkStreams (not the Direct variant) finds the send jobs under the
					// connection. The foreach casts each element to XzwoStream, so a sink of
					// another IStream type would throw InvalidCastException.
					List<IStream> Jobs = this.GetSinkStreams(m_SipTpSendJobStreamName);
					foreach (Streams.XzwoStream Job in Jobs)
					{
						this.GetSipMessagesFromSendJob(Instance, Job, MemberId, "", false);
					}
					return;
				}

				if (m_Name.Equals(m_SipTpMessageIncomingStreamName))
				{ // 3.21
					// The fourth argument selects the direction: true for incoming here and false
					// in the outgoing branch below.
					this.GetSipMessagesFromSipTpMessage(Instance, this, MemberId, true, "", null, null, false);
					return;
				}

				if (m_Name.Equals(m_SipTpMessageOutgoingStreamName))
				{ // 3.21
					this.GetSipMessagesFromSipTpMessage(Instance, this, MemberId, false, "", null, null, false);
					return;
				}

				if (m_Name.Equals(m_SipTpFlowStreamName))
				{ // 3.30
					this.GetSipMessagesFromSipTpFlow(Instance, this, MemberId, "");
					return;
				}

				if (m_Name.Equals(m_SipTpFlowUserStreamName) || m_Name.Equals(m_SipTpFlowOwnerStreamName))
				{ // 3.30
					// User and owner streams reach their flow through a single direct sink link.
					// If that link is absent, nothing is collected.
					Streams.IStream Flow = this.GetDirectSinkStream(m_SipTpFlowStreamName);
					if (Flow != null) this.GetSipMessagesFromSipTpFlow(Instance, Flow, MemberId, "");
					return;
				}

				if (m_Name.Equals(m_SipTpComponentFlowsStreamName))
				{ // 3.31
					// Only items that are sink links to a flow stream are followed. Messages,
					// property items and links to other kinds are skipped.
					foreach (Streams.IStreamItem Item in this.Items)
					{
						if (Item.IsLinkSink && Item.LinkedStream.Name.Equals(m_SipTpFlowStreamName))
						{
							this.GetSipMessagesFromSipTpFlow(Instance, Item.LinkedStream, MemberId, "");
						}
					}
					return;
				}

				if (m_Name.Equals(m_SipTpComponentStreamName))
				{ // 3.31
					Streams.IStream Flows = this.GetDirectSinkStream(m_SipTpComponentFlowsStreamName);
					if (Flows != null)
					{
						// The node name is resolved once from the owning stack record before the
						// flows are walked, so every flow gets the same name. If no stack is
						// linked, Instance.NodeName keeps its earlier value.
						Streams.IStream ParentNodeRecord = GetDirectSourceStream(m_SipStStackStreamName);
						if (ParentNodeRecord != null) Instance.NodeName = GetObjectRecordName(ParentNodeRecord);
						foreach (Streams.IStreamItem Item in Flows.Items)
						{
							if (Item.IsLinkSink && Item.LinkedStream.Name.Equals(m_SipTpFlowStreamName))
							{
								this.GetSipMessagesFromSipTpFlow(Instance, Item.LinkedStream, MemberId, Instance.NodeName);
							}
						}
					}
					return;
				}

				if (m_Name.Equals(m_SipTaComponentStreamName))
				{ // 13.1
					// This branch has no return. After the component helper runs, control carries
					// on into the transaction collection and the final loop below.
					Streams.IStream ParentNodeRecord = GetDirectSourceStream(m_SipStStackStreamName);
					if (ParentNodeRecord != null) Instance.NodeName = GetObjectRecordName(ParentNodeRecord);
					this.GetSipMessagesFromSipTaComponent(Instance, MemberId);
				}

				// From here on, the branches only fill Transactions; messages are emitted by the
				// loop at the end of the method. The branches form an else-if chain, so at most
				// one of them adds entries.
				List<Streams.SipTaTransaction> Transactions = new List<Streams.SipTaTransaction>();

				if (m_Name.Equals(m_SipDiClientTransactionStreamName))
				{
					// 13.16
					Streams.IStream ClientTransaction = this.GetDirectSinkStream(m_SipTaClientTransactionStreamName);
					if (ClientTransaction != null)
					{
						// For a dialog-layer transaction, the linked transaction-layer sink holds
						// the message items. Its record name becomes both the session's node name
						// and the entry's node name.
						Instance.NodeName = GetObjectRecordNameForTransaction(ClientTransaction);
						Transactions.Add(new SipTaTransaction(ClientTransaction, Instance.NodeName));
					}
				}
				else if (m_Name.Equals(m_SipDiServerTransactionStreamName))
				{
					// 13.17
					Streams.IStream ServerTransaction = this.GetDirectSinkStream(m_SipTaServerTransactionStreamName);
					if (ServerTransaction != null)
					{
						Instance.NodeName = GetObjectRecordNameForTransaction(ServerTransaction);
						Transactions.Add(new SipTaTransaction(ServerTransaction, Instance.NodeName));
					}
				}
				else
					if (m_Name.Equals(m_SipTaClientTransactionStreamName) || m_Name.Equals(m_SipTaServerTransactionStreamName))
					{
						// 13.11, 13.12
						Instance.NodeName = GetObjectRecordNameForTransaction(this);
						Transactions.Add(new SipTaTransaction(this, Instance.NodeName));
					}
					else
						if (m_Name.Equals(m_SipUaDialogProposalStreamName))
						{
							// 13.6
							string StackName = this.GetStackNameFromSipUaDialogProposal(this);

							// Every authentication transaction of the proposal is added with the
							// proposal's stack name. The start and end comparisons only decide
							// which of the Add calls is reached.
							foreach (Streams.IStream Transaction in this.GetProposalAuthenticationTransaction())
							{
								if (StartTimeStamp != 0)
								{
									if (Transaction.CreateTime < StartTimeStamp)
									{
										Transactions.Add(new SipTaTransaction(Transaction, StackName));
										continue;
									}
								}
								if (EndTimeStamp != 0)
								{
									if (Transaction.CreateTime > EndTimeStamp)
									{
										Transactions.Add(new SipTaTransaction(Transaction, StackName));
										continue;
									}
								}
								Transactions.Add(new SipTaTransaction(Transaction, StackName));
							}
							// Next, the client and server transactions of each dialog proposal
							// sink are appended. Nothing is removed if one of them also appeared
							// among the authentication transactions above.
							foreach (Streams.XzwoStream Dialog in this.GetSinkStreams(m_SipDiDialogProposalStreamName))
							{
								foreach (Streams.IStream Transaction in Dialog.GetSinkStreams(m_SipTaClientTransactionStreamName))
								{
									Transactions.Add(new SipTaTransaction(Transaction, StackName));
								}
								foreach (Streams.IStream Transaction in Dialog.GetSinkStreams(m_SipTaServerTransactionStreamName))
								{
									Transactions.Add(new SipTaTransaction(Transaction, StackName));
								}
							}
						}
						else
							if (m_Name.Equals(m_SipRtPlainRouteStreamName))
							{
								// 13.18
								Instance.NodeName = GetObjectRecordName(this);
								Transactions.AddRange(GetTransactionsDirect(0, 0, Instance.NodeName));
							}
							else if (m_Name.Equals(m_SipRtRouteStreamName))
							{
								// 13.19
								Instance.NodeName = GetObjectRecordName(this);
								// A route stream holds no transactions itself. It resolves its
								// plain route sink and collects that stack's direct transactions,
								// using zero for both bounds.
								Streams.XzwoStream RouteStack = this.GetDirectSinkStream(m_SipRtPlainRouteStreamName) as Streams.XzwoStream;
								if (RouteStack != null) Transactions.AddRange(RouteStack.GetTransactionsDirect(0, 0, Instance.NodeName));
							}
							else if (m_Name.Equals(m_SipLbStackStreamName))
							{
								// 13.21
								Instance.NodeName = GetObjectRecordName(this);
								Transactions.AddRange(GetTransactionsFromLoadBalancer(Instance.NodeName));
							}
							else if (m_Name.Equals(m_SipUaStackStreamName))
							{
								// 13.22
								Instance.NodeName = GetObjectRecordName(this);
								// A user-agent stack prefers the telephony SIP stack it belongs
								// to. A load balancer found there supplies the transactions;
								// without one, the plain route stack under the telephony stack
								// does.
								Streams.XzwoStream TelSipStack = this.GetSourceStream(m_TelSipStackName) as Streams.XzwoStream;
								if (TelSipStack != null)
								{
									Streams.XzwoStream LoadBalancer = TelSipStack.GetLoadBalancer() as Streams.XzwoStream;
									if (LoadBalancer != null)
									{
										Transactions.AddRange(LoadBalancer.GetTransactionsFromLoadBalancer(Instance.NodeName));
									}
									else
									{
										Streams.XzwoStream RouteStack = TelSipStack.GetDirectSinkStream(m_SipRtPlainRouteStreamName) as Streams.XzwoStream;
										if (RouteStack != null) Transactions.AddRange(RouteStack.GetTransactionsDirect(0, 0, Instance.NodeName));
									}
								}
								else
								{
									// Without a telephony SIP stack, transactions are gathered
									// from the dialogs themselves. These are UA dialogs with no UA
									// session source, dialog proposals with no session proposal
									// source, and every m_SipStDialogProposalStreamName dialog.
									List<Streams.IStream> DialogStreams = new List<Streams.IStream>();
									List<Streams.IStream> Dialogs = this.GetDirectSinkStreams(m_SipUaDialogStreamName);
									foreach (Streams.XzwoStream Dialog in Dialogs)
									{
										if (Dialog.GetDirectSourceStream(m_SipUaSessionStreamName) == null)
										{
											DialogStreams.AddRange(Dialog.GetSinkStreams(m_SipTaServerTransactionStreamName));
											DialogStreams.AddRange(Dialog.GetSinkStreams(m_SipTaClientTransactionStreamName));
										}
									}
									Dialogs = this.GetDirectSinkStreams(m_SipUaDialogProposalStreamName);
									foreach (Streams.XzwoStream Dialog in Dialogs)
									{
										if (Dialog.GetDirectSourceStream(m_SipUaSessionProposalStreamName) == null)
										{
											List<Streams.IStream> ClientTransactions = Dialog.GetSinkStreams(m_SipTaServerTransactionStreamName);
											ClientTransactions.AddRange(Dialog.GetSinkStreams(m_SipTaClientTransactionStreamName));
											foreach (Streams.IStream ClientTransaction in ClientTransactions)
											{
												// Contains stops a transaction from being listed
												// twice when it is reachable from more than one
												// dialog. The first dialog loop adds its
												// transactions without this check.
												if (!DialogStreams.Contains(ClientTransaction))
												{
													DialogStreams.Add(ClientTransaction);
												}
											}
										}
									}
									Dialogs = this.GetDirectSinkStreams(m_SipStDialogProposalStreamName);
									foreach (Streams.XzwoStream Dialog in Dialogs)
									{
										List<Streams.IStream> ClientTransactions = Dialog.GetSinkStreams(m_SipTaServerTransactionStreamName);
										ClientTransactions.AddRange(Dialog.GetSinkStreams(m_SipTaClientTransactionStreamName));
										foreach (Streams.IStream ClientTransaction in ClientTransactions)
										{
											if (!DialogStreams.Contains(ClientTransaction))
											{
												DialogStreams.Add(ClientTransaction);
											}
										}
									}
									foreach (Streams.IStream ClientTransaction in DialogStreams)
									{
										// These entries get an empty node name and a false
										// out-of-time flag.
										Transactions.Add(new SipTaTransaction(ClientTransaction, "", false));
									}
								}
							}
							else if (m_Name.Equals(m_TelSipStackName))
							{
								// 13.25
								Instance.NodeName = GetObjectRecordName(this);
								Transactions.AddRange(GetTransactionsFromTelSipStack(Instance.NodeName));
							}
							else if (m_Name.Equals(m_TelStackStreamName))
							{
								// 13.26
								Instance.NodeName = GetObjectRecordName(this);
								// A telephony stack reaches its SIP counterpart through
								// GetSinkStream and reuses that stack's collection under this
								// stack's record name.
								Streams.XzwoStream TelSipStack = this.GetSinkStream(m_TelSipStackName) as Streams.XzwoStream;
								if (TelSipStack != null) Transactions.AddRange(TelSipStack.GetTransactionsFromTelSipStack(Instance.NodeName));
							}
							else
								if ((m_Name.Equals(m_TelSipSessionStreamName))
									||
									(m_Name.Equals(m_SipUaSessionStreamName))
									||
									(m_Name.Equals(m_SipUaRegistrationStreamName))
									||
									(m_Name.Equals(m_SipUaDialogStreamName))
									||
									(m_Name.Equals(m_SipDiDialogStreamName))
									||
									(m_Name.Equals(m_SscaNativeCallStreamName))
									||
									(m_Name.Equals(m_TelSipRegRegistrarRegistrationStreamName))
									||
									(m_Name.Equals(m_TelMwiOutgoingStreamName))
									)
								{ // 13.2, 13.3, 13.4, 13.10, 13.13, 13.14, 13.23, 13.24, 18.16, 18.17
									// Each case below reduces its starting stream to a list of
									// m_SipDiDialogStreamName dialogs. The shared loop after the
									// cases turns those dialogs into transactions.
									List<Streams.IStream> Dialogs;

									if (m_Name.Equals(m_TelSipSessionStreamName))
									{
										Dialogs = this.GetDirectSinkStreams(m_SipUaSessionStreamName);

										// If the telephony session has a source linked as
										// m_TelTeamsSessionStreamName, the dialogs found so far
										// are dropped. They are replaced by the UA sessions of
										// every sibling telephony session under that source, so
										// the whole group is gathered.
										Streams.IStream TelSession = GetDirectSourceStream(m_TelSessionStreamName); // 13.10
										if (TelSession != null)
										{
											Streams.IStream TelTeamsSession = TelSession.GetDirectSourceStream(m_TelTeamsSessionStreamName);
											if (TelTeamsSession != null)
											{
												Dialogs.Clear();
												foreach (IStream SibSession in TelTeamsSession.GetDirectSinkStreams(m_TelSessionStreamName))
												{
													IStream SipSession = SibSession.GetDirectSinkStream(m_TelSipSessionStreamName);
													if (SipSession != null)
													{
														Dialogs.AddRange(SipSession.GetDirectSinkStreams(m_SipUaSessionStreamName));
													}
												}
											}
										}

										List<Streams.IStream> SessionStreams = new List<Streams.IStream>();
										List<Streams.IStream> UaDialogs = new List<Streams.IStream>();

										// SessionStreams acts as a visited set, so a session that
										// appears twice contributes its UA dialogs only once.
										foreach (Streams.XzwoStream Session in Dialogs)
										{
											if (!SessionStreams.Contains(Session))
											{
												UaDialogs.AddRange(Session.GetDirectSinkStreams(m_SipUaDialogStreamName));
												SessionStreams.Add(Session);
											}
										}
										// An empty result returns from the method, so the final
										// loop emits nothing.
										if (UaDialogs.Count == 0) return;

										List<Streams.IStream> DialogStreams = new List<Streams.IStream>();

										foreach (Streams.XzwoStream Dialog in UaDialogs)
										{
											DialogStreams.AddRange(Dialog.GetDirectSinkStreams(m_SipDiDialogStreamName));
										}
										Dialogs = DialogStreams;
									}
									else if (m_Name.Equals(m_SipUaSessionStreamName))
									{
										// Session and registration streams both go two hops down:
										// UA dialogs, then each dialog's direct
										// m_SipDiDialogStreamName sinks.
										Dialogs = this.GetDirectSinkStreams(m_SipUaDialogStreamName);
										if (Dialogs.Count == 0) return;

										List<Streams.IStream> DialogStreams = new List<Streams.IStream>();

										foreach (Streams.XzwoStream Dialog in Dialogs)
										{
											DialogStreams.AddRange(Dialog.GetDirectSinkStreams(m_SipDiDialogStreamName));
										}
										Dialogs = DialogStreams;
									}
									else if (m_Name.Equals(m_SipUaRegistrationStreamName))
									{
										Dialogs = this.GetDirectSinkStreams(m_SipUaDialogStreamName);
										if (Dialogs.Count == 0) return;

										List<Streams.IStream> DialogStreams = new List<Streams.IStream>();

										foreach (Streams.XzwoStream Dialog in Dialogs)
										{
											DialogStreams.AddRange(Dialog.GetDirectSinkStreams(m_SipDiDialogStreamName));
										}
										Dialogs = DialogStreams;
									}
									else if (m_Name.Equals(m_SipUaDialogStreamName))
									{
										Dialogs = this.GetDirectSinkStreams(m_SipDiDialogStreamName);
									}
									else if (m_Name.Equals(m_SipDiDialogStreamName))
									{
										// A dialog-layer stream is itself the only dialog to
										// process.
										Dialogs = new List<IStream>();
										Dialogs.Add(this);
									}
									else if (m_Name.Equals(m_SscaNativeCallStreamName))
									{
										Dialogs = this.GetDirectSinkStreams(m_SipUaSessionStreamName);
										if (Dialogs.Count == 0) return;

										List<Streams.IStream> DialogStreams = new List<Streams.IStream>();

										foreach (Streams.XzwoStream Dialog in Dialogs)
										{
											// A native call goes through its UA sessions and then
											// each session's single UA dialog. The explicit cast
											// throws if that dialog is not an XzwoStream.
											Streams.IStream SipUaDialog = Dialog.GetDirectSinkStream(m_SipUaDialogStreamName);
											if (SipUaDialog != null)
												DialogStreams.AddRange(((Streams.XzwoStream)SipUaDialog).GetDirectSinkStreams(m_SipDiDialogStreamName));
										}
										Dialogs = DialogStreams;
									}
									else if (m_Name.Equals(m_TelSipRegRegistrarRegistrationStreamName))
									{ // 18.16

										// A registrar registration walks upward and then down
										// again: from its query sources, to their registrar job
										// sources, to those jobs' register sinks, and finally to
										// the dialogs under each register stream.
										List<IStream> QueryStreams = this.GetDirectSourceStreams(m_TelSipRegRegistrarImpDbQueryStreamName);
										if (QueryStreams.Count == 0) return;

										List<IStream> TransferStreams = new List<IStream>();

										foreach( XzwoStream QueryStream in QueryStreams)
										{
											foreach( XzwoStream DataSourceStream in QueryStream.GetDirectSourceStreams(m_TelSipRegRegistrarJobStreamName))
											{
												foreach (XzwoStream TransferStream in DataSourceStream.GetDirectSinkStreams(m_SipRegServerRegisterStreamName))
												{
													TransferStreams.AddRange(TransferStream.GetDirectSinkStreams(m_SipDiDialogStreamName));
												}
											}
										}

										Dialogs = TransferStreams;
									}
									else if (m_Name.Equals(m_TelMwiOutgoingStreamName))
									{ // 18.17
										// An outgoing MWI stream needs two links, first its SIP
										// MWI sink and then that stream's UA dialog. A missing
										// link at either step ends the method with nothing
										// emitted.
										Streams.IStream OutgoingMwiStream = this.GetDirectSinkStream(m_TelSipMwiOutgoingStreamName);
										if (OutgoingMwiStream == null) return;
										Streams.IStream MwiSession = ((Streams.XzwoStream)OutgoingMwiStream).GetDirectSinkStream(m_SipUaDialogStreamName);
										if (MwiSession == null) return;
										Dialogs = ((Streams.XzwoStream)MwiSession).GetDirectSinkStreams(m_SipDiDialogStreamName);
									}
									else
									{
										Dialogs = new List<IStream>();
									}
									foreach (Streams.XzwoStream Dialog in Dialogs)
									{
										// The stack name is resolved separately for each dialog,
										// so the dialogs in one list can carry different node
										// names.
										string StackName = this.GetStackNameFromSipDiDialog(Dialog);
										foreach (Streams.IStream Transaction in Dialog.GetAuthenticationTransaction())
										{
											// Authentication transactions created before
											// StartTimeStamp or after EndTimeStamp are flagged out
											// of time through the third argument, and a zero bound
											// skips its check. Example: with bounds 100 and 200,
											// CreateTime 250 gives true and CreateTime 150 gives
											// false.
											if (StartTimeStamp != 0)
											{
												if (Transaction.CreateTime < StartTimeStamp)
												{
													Transactions.Add(new SipTaTransaction(Transaction, StackName, true));
													continue;
												}
											}
											if (EndTimeStamp != 0)
											{
												if (Transaction.CreateTime > EndTimeStamp)
												{
													Transactions.Add(new SipTaTransaction(Transaction, StackName, true));
													continue;
												}
											}
											Transactions.Add(new SipTaTransaction(Transaction, StackName, false));
										}
										// The dialog's direct transactions use StartTimeStamp and
										// this stream's EndTime as bounds.
										Transactions.AddRange(Dialog.GetTransactionsDirect(StartTimeStamp, this.EndTime, StackName));
									}
								}

				// The first pass over each transaction's items records three things: the most
				// recent sending item, whether the notable property is currently set, and whether
				// any transport message link exists.
				foreach (Streams.SipTaTransaction Transaction in Transactions)
				{
					bool bNotable = false;
					bool bLinkTo = false;
					IStreamItem ReceivedFromSend = null;
					foreach (Streams.IStreamItem Item in Transaction.Stream.Items)
					{
						if (Item.IsMessage)
						{
							if (Item.Buffer != null)
							{
								// ReceivedFromSend holds the latest buffered item that starts with
								// a transaction-implementation prefix and contains "Sending". It
								// is passed along with any outgoing transport link that comes
								// after it.
								if (Item.Message.StartsWith("[sipta___ServerTransactionImp") || Item.Message.StartsWith("[sipta___ClientTransactionImp"))
								{
									if (Item.Message.Contains("Sending"))
									{
										ReceivedFromSend = Item;
									}
								}
							}
							if (bNotable)
							{
								// While notable is set, a message containing "Timer H" is recorded
								// as an empty-buffer entry whose text begins at that phrase. For
								// example, "x Timer H fired" gives index 2 and the text "Timer H
								// fired". IndexOf returns 0 when the phrase opens the text and -1
								// when it is absent, and both are skipped.
								int iTimerH = Item.Message.IndexOf("Timer H");
								if (iTimerH > 0)
								{
									byte[] Buffer = new byte[0];
									Instance.AddMessage(Item.Timestamp, Item.OrderId, MemberId, false, Buffer, "", "", "", "", "", Transaction.Stream, Item, Transaction.NodeName, Item.Message.Substring(iTimerH), false, false);
								}
							}
						}
						else if (Item.IsLinkSink)
						{
							// Transport links are followed only when their direction is enabled,
							// but bLinkTo is set either way. Any link at all therefore suppresses
							// the fallback below.
							if (Item.LinkedStream.Name.Equals(m_SipTpMessageIncomingStreamName))
							{
								if (bReceive) this.GetSipMessagesFromSipTpMessage(Instance, Item.LinkedStream, MemberId, true, Transaction.NodeName, null, null, Transaction.OutOfTime);
								bLinkTo = true;
							}
							if (Item.LinkedStream.Name.Equals(m_SipTpMessageOutgoingStreamName))
							{
								if (bSend) this.GetSipMessagesFromSipTpMessage(Instance, Item.LinkedStream, MemberId, false, Transaction.NodeName, Transaction.Stream, ReceivedFromSend, Transaction.OutOfTime);
								bLinkTo = true;
							}
						}
						else if (Item.IsPropertySet)
						{
							// Because notable is switched by set and clear items in sequence, only
							// messages between a set and the next clear are checked for Timer H.
							if (Item.PropertyName.Equals(m_PropertyNotable))
							{
								bNotable = true;
							}
						}
						else if (Item.IsPropertyClear)
						{
							if (Item.PropertyName.Equals(m_PropertyNotable))
							{
								bNotable = false;
							}
						}
					}
					// The fallback applies only when the transaction has no transport message
					// links. In that case messages are rebuilt from the transaction's own received
					// items and its send jobs.
					if (!bLinkTo)
					{
						if (bReceive)
						{
							string Transport = "";
							string Address = "";
							string Port = "";
							string SourceAddress = "";
							string SourcePort = "";

							IStreamItem ReceivedFrom = null;
							// Each matching "Received" item is emitted only when the next one is
							// found, or after the loop ends. It therefore carries the address data
							// decoded from properties seen so far. Example: Received A, then
							// destination X, then Received B emits A with X, and after the loop
							// emits B.
							foreach (Streams.IStreamItem Item in Transaction.Stream.Items)
							{
								if (Item.IsMessage)
								{
									if (Item.Buffer != null)
									{
										// Because && binds tighter than ||, the "ignoring"
										// exclusion applies only to client transaction lines.
										if (Item.Message.Contains("sipta___ClientTransaction") && Item.Message.Contains("Received") && !Item.Message.Contains("ignoring")
											||
											Item.Message.Contains("sipta___ServerTransaction") && Item.Message.Contains("Received")
											)
										{
											if (ReceivedFrom != null)
											{
												Instance.AddMessage(ReceivedFrom.Timestamp, ReceivedFrom.OrderId, MemberId, true, ReceivedFrom.Buffer, Transport, Address, Port, SourceAddress, SourcePort, Transaction.Stream, ReceivedFrom, Transaction.NodeName, null, Transaction.OutOfTime, false);
											}
											ReceivedFrom = Item;
										}
									}
								}
								else if (Item.IsPropertySetExtended)
								{
									if (Item.PropertyName.Equals(m_PropertySiptaRequestDestination) || Item.PropertyName.Equals("siptaResponseDestination") || Item.PropertyName.Equals("siptaRequestSource") || Item.PropertyName.Equals("siptaResponseSource"))
									{
										// Each of the four destination and source properties
										// overwrites Address, Port and Transport, so the last one
										// seen wins.
										Streams.XzwoStream.DecodeSipAddressInfo decode = new Streams.XzwoStream.DecodeSipAddressInfo(Item.PropertyValue, ralroRel.Streams.PropertyExtendedSeparator, m_PropertyAddressInAddress, m_PropertyAddressPort, m_PropertyAddressTransport);
											Address = decode.Address;
											Port = decode.Port;
											Transport = decode.Transport;
									}
								}
							}
							if (ReceivedFrom != null)
							{
								Instance.AddMessage(ReceivedFrom.Timestamp, ReceivedFrom.OrderId, MemberId, true, ReceivedFrom.Buffer, Transport, Address, Port, SourceAddress, SourcePort, Transaction.Stream, ReceivedFrom, Transaction.NodeName, null, Transaction.OutOfTime, false);
							}
						}
						if (bSend)
						{
							// Send jobs anywhere beneath the transaction emit the outgoing side,
							// using the transaction's node name and out-of-time flag. The cast
							// expects the transaction stream to be an XzwoStream.
							List<Streams.IStream> Jobs = ((Streams.XzwoStream)Transaction.Stream).GetSinkStreams(m_SipTpSendJobStreamName);
							foreach (Streams.XzwoStream Job in Jobs)
							{
								this.GetSipMessagesFromSendJob(Instance, Job, MemberId, Transaction.NodeName, Transaction.OutOfTime);
							}
						}
					}
				}
			}
		}
	}
}
