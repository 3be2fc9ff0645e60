/*
 * Walks a graph of named streams that link to each other as sources and sinks. It either gathers
 * the transport channel streams behind a SIP session, registration or proposal, or turns SIP and
 * HTTP message data found along the way into records on a SipSession through AddMessage.
 * GetTransportStreams picks its starting branch from m_Name and reaches TA transactions through
 * the UA dialog or proposal chain. It maps each transaction to channels with
 * GetTransportChannelsFromTransaction, and the MNS session side adds RTP-linked and T.38 UDPTL
 * channels. The message methods form descending chains: provisioning server to multicast
 * responder, job, message and HTTP connection; TA component and flow to TP messages; TEL session
 * proposal through routing to REST RT route and session queries. Apart from reading m_Name and the
 * stream-name fields, each method keeps its working state in locals.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace ralroRel
{
    public partial class Streams
    {
        private partial class XzwoStream : IStream
        {
            // check if transport protocol's RTP stuff
            public List<IStream> GetTransportStreams()
            {
                // collectedChannels collects the transport channels returned, without duplicates;
                // the other lists hold the MNS components, RTP sessions, SIP transactions and
                // negotiated MNS transport states that lead to them.
                List<IStream> collectedChannels = new List<IStream>();
                List<IStream> mnsTransportComponents = new List<IStream>();
                List<IStream> collectedRtpSessions = new List<IStream>();
                List<IStream> transactions = new List<IStream>();
                List<IStream> negotiatedStates = new List<IStream>();

                // A session starts from its UA sessions, a registration from its UA dialogs, and
                // the proposal streams walk the proposal chain down to the server transactions.
                if (m_Name.Equals(m_TelSipSessionStreamName))
                {
                    // The UA sessions are this stream's direct sinks with the UA session name.
                    // Their MNS components and dialog transactions are only gathered here; channel
                    // lookup waits until every branch has filled its lists.
                    List<IStream> uaSessions = GetDirectSinkStreams(m_SipUaSessionStreamName);
                    // handledUaSessions makes a UA session that is linked more than once contribute
                    // its MNS components and dialog transactions only once.
                    List<IStream> handledUaSessions = new List<IStream>();
                    // handledUaSessions.Contains is a linear scan, so n UA sessions cost up to
                    // n*(n-1)/2 comparisons; for example, 4 sessions need at most 6.
                    foreach (IStream uaSession in uaSessions)
                    {
                        if (!handledUaSessions.Contains(uaSession))
                        {
                            handledUaSessions.Add(uaSession);

                            // session ID
                            IStream mnsSession = uaSession.GetDirectSinkStream(m_MnsSessionStreamName);
                            // A UA session without an MNS session still contributes its dialog
                            // transactions below, because the two lookups are independent.
                            if (mnsSession != null)
                            {
                                // The cast in the next step is a direct cast, so a linked MNS
                                // session of another IStream type raises InvalidCastException. The
                                // dialog lookup below uses as and simply passes such streams over.
                                IStream mnsSessionStream = mnsSession;
                                // Only the MNS session path fills mnsTransportComponents, so the
                                // RTP and T.38 searches below find nothing for registrations or
                                // proposals.
                                mnsTransportComponents.AddRange(((XzwoStream)mnsSessionStream).GetTransportComponentsForMnsSession());
                            }

                            // dialog
                            XzwoStream uaDialog = uaSession.GetDirectSinkStream(m_SipUaDialogStreamName) as XzwoStream;
                            // as yields null both when no UA dialog is linked and when the linked
                            // stream is not an XzwoStream. Either way the dialog adds no
                            // transactions.
                            if (uaDialog != null)
                            {
                                // Transactions are appended without a duplicate check. A
                                // transaction reached from two dialogs is mapped to channels
                                // twice, and the Contains check on collectedChannels removes the
                                // repeat.
                                transactions.AddRange(uaDialog.GetTransportStreamsFromSipUaDialog());
                            }
                        }
                    }
                }
                else if (m_Name.Equals(m_SipUaRegistrationStreamName))
                {
                    // dialog
                    foreach (IStream uaDialog in GetDirectSinkStreams(m_SipUaDialogStreamName))
                    {
                        // A registration has no MNS session step, so only its dialogs' SIP
                        // transactions lead to channels. Dialogs of another IStream type are
                        // passed over silently.
                        if (uaDialog is XzwoStream)
                        {
                            transactions.AddRange(((XzwoStream)uaDialog).GetTransportStreamsFromSipUaDialog());
                        }
                    }
                }
                else
                {
                    // dialogProposal ends up as the UA dialog proposal for whichever proposal
                    // stream this is. It stays null if a link in the chain is missing.
                    IStream dialogProposal = null;

                    // m_Name matches at most one of these names, so only one of the three
                    // assignments takes effect.
                    if (m_Name.Equals(m_TelSipSessionProposalStreamName))
                    {
                        // session
                        IStream uaSessionProposal = GetDirectSinkStream(m_SipUaSessionProposalStreamName);
                        // If the TEL SIP session proposal has no UA session proposal sink,
                        // dialogProposal stays null and this path yields no transactions.
                        if (uaSessionProposal != null)
                        {
                            dialogProposal = uaSessionProposal.GetDirectSinkStream(m_SipUaDialogProposalStreamName);
                        }

                    }
                    // Here this stream is itself the UA session proposal, so the chain starts one
                    // step lower.
                    if (m_Name.Equals(m_SipUaSessionProposalStreamName))
                    {
                        dialogProposal = GetDirectSinkStream(m_SipUaDialogProposalStreamName);
                    }
                    if (m_Name.Equals(m_SipUaDialogProposalStreamName))
                    {
                        // A stream whose name matches none of the three proposal names ends with
                        // dialogProposal null. The whole method then returns an empty list,
                        // because the MNS lists stay empty too.
                        dialogProposal = this;
                    }

                    if (dialogProposal != null)
                    {
                        // dialog
                        IStream stDialogProposal = dialogProposal.GetDirectSinkStream(m_SipStDialogProposalStreamName);
                        // Each link is optional: first the ST dialog proposal, then the DI dialog
                        // proposal. A missing one ends the chain with no transactions.
                        if (stDialogProposal != null)
                        {
                            // dialog
                            IStream diDialogProposal = stDialogProposal.GetDirectSinkStream(m_SipDiDialogProposalStreamName);
                            // The server transactions replace the still-empty transactions list
                            // instead of being appended. Only server transactions are taken on the
                            // proposal path, not client ones.
                            if (diDialogProposal != null)
                            {
                                // server transactions
                                transactions = diDialogProposal.GetDirectSinkStreams(m_SipTaServerTransactionStreamName);
                            }
                        }
                    }
                }

                // Channels are deduplicated by reference, because several transactions can share
                // one flow and therefore one channel.
                foreach (IStream transaction in transactions)
                {
                    // Each transaction yields at most one channel per distinct flow it reaches. It
                    // can yield the same channel more than once when two flows share it.
                    List<IStream> transportChannels = GetTransportChannelsFromTransaction(transaction);

                    foreach (IStream channel in transportChannels)
                    {
                        if (!collectedChannels.Contains(channel))
                        {
                            // collectedChannels keeps first-seen order, so the result lists SIP
                            // transaction channels first, then RTP-linked channels, then T.38
                            // in-channels.
                            collectedChannels.Add(channel);
                        }
                    }
                }

                // find RTP sessions
                foreach (IStream mnsTransportComponent in mnsTransportComponents)
                {
                    // The cast is direct, so each MNS component must be an XzwoStream.
                    // collectedRtpSessions keeps each RTP session once, so a session shared by two
                    // components is walked only once below.
                    List<IStream> rtpSessions = ((XzwoStream)mnsTransportComponent).GetRtpSessionForTransport();

                    foreach (IStream session in rtpSessions)
                    {
                        if (!collectedRtpSessions.Contains(session))
                        {
                            collectedRtpSessions.Add(session);
                        }
                    }
                }

                // find RTP RFC 6062 channels
                foreach (IStream rtpSession in collectedRtpSessions)
                {
                    // Receive and send streams are walked together. A channel reached through both
                    // is still added once.
                    List<IStream> rtpStreams = rtpSession.GetDirectSinkStreams(m_RtpReceiveStreamname);
                    // Receive streams are placed before send streams. This sets the order in which
                    // new channels from this session are appended.
                    rtpStreams.AddRange(rtpSession.GetDirectSinkStreams(m_RtpSendStreamname));

                    foreach (IStream rtpStream in rtpStreams)
                    {
                        // Every item of each RTP stream is inspected in order; only link-to-sink
                        // items lead anywhere.
                        foreach (IStreamItem rtpStreamItem in rtpStream.Items)
                        {
                            // IMN or RFC 6062
                            if (rtpStreamItem.IsLinkSink)
                            {
                                // Only items that link to a sink are considered. An entry is taken
                                // only when it is valid and resolves to a transport stream.
                                RtpImnInfo info = new RtpImnInfo(rtpStreamItem.LinkedStream as XzwoStream, rtpStreamItem.Annotation, true);

                                // A channel already collected from a SIP transaction is not added
                                // again here and keeps its earlier position.
                                if (info.Valid && info.TransportStream != null && !collectedChannels.Contains(info.TransportStream))
                                {
                                    collectedChannels.Add(info.TransportStream);
                                }
                            }
                        }
                    }
                }

                // find RMNS Transport Protocol IMN with T38
                foreach (IStream mnsTransportComponent in mnsTransportComponents)
                {
                    // The T.38 UDPTL path runs from each MNS component through negotiated state,
                    // then transport channel, then UDPTL session, then its in-channels.
                    negotiatedStates.AddRange(mnsTransportComponent.GetDirectSinkStreams(m_MnsTransportNegotiatedState));
                }
                // negotiatedStates is filled only after every MNS component has been seen, and is
                // then walked once. A state reached from two components appears twice, but its
                // channels are still added once through the Contains check.
                foreach (IStream negotiatedState in negotiatedStates)
                {
                    IStream transportChannel = negotiatedState.GetDirectSinkStream(m_MnsTransportChannel);
                    // A negotiated state without a transport channel link adds nothing, and
                    // neither does a channel without a UDPTL session.
                    if (transportChannel != null)
                    {
                        IStream udptlSession = transportChannel.GetDirectSinkStream(m_ImnT38UdptlSessionName);
                        if (udptlSession != null)
                        {
                            // in channels
                            List<IStream> inChannels = new List<IStream>();
                            // UDP, TCP and TLS in-channels are all taken here, unlike the
                            // one-per-flow choice in GetTransportChannelsFromTransaction.
                            inChannels.AddRange(udptlSession.GetDirectSinkStreams(m_InUdpChannelStreamName));
                            // Within one UDPTL session the order is UDP, then TCP, then TLS
                            // in-channels. Each is checked against everything collected so far.
                            inChannels.AddRange(udptlSession.GetDirectSinkStreams(m_InTcpChannelStreamName));
                            inChannels.AddRange(udptlSession.GetDirectSinkStreams(m_InsTlsChannelStreamName));
                            foreach (IStream channel in inChannels)
                            {
                                if (!collectedChannels.Contains(channel))
                                {
                                    collectedChannels.Add(channel);
                                }
                            }
                        }
                    }

                }

                // collectedChannels is created at the start and never reassigned, so the result is
                // never null. For an unrecognized stream name or a broken chain it is empty.
                return collectedChannels;  //<! list of transport protocol in channel streams
            }
            /// <summary>
            /// Maps a UA dialog to its TA transactions through its DI dialog, listing TA client
            /// transactions first and TA server transactions after them. Duplicates are kept, so a
            /// TA transaction linked from two DI entries appears twice.
            /// </summary>
            private List<IStream> GetTransportStreamsFromSipUaDialog()
            {
                List<IStream> transactions = new List<IStream>();
                // Any stream other than a UA dialog yields an empty list.
                if (m_Name.Equals(m_SipUaDialogStreamName))
                {
                    // dialog
                    IStream diDialog = GetDirectSinkStream(m_SipDiDialogStreamName);
                    // Without a DI dialog sink the returned list is empty.
                    if (diDialog != null)
                    {
                        // client transactions
                        List<IStream> diTransactions = diDialog.GetDirectSinkStreams(m_SipDiClientTransactionStreamName);
                        // Only TA client transaction links are followed in this pass; server links
                        // wait for the second pass.
                        foreach (IStream diTransaction in diTransactions)
                        {
                            // Each client-transaction entry of the DI dialog contributes its TA
                            // client transaction, if one is linked.
                            IStream clientTransaction = diTransaction.GetDirectSinkStream(m_SipTaClientTransactionStreamName);
                            if (clientTransaction != null)
                            {
                                transactions.Add(clientTransaction);
                            }
                        }
                        // diTransactions keeps its client entries, so the loop below walks the
                        // client entries and the appended server entries, taking a TA server
                        // transaction from each.
                        diTransactions.AddRange(diDialog.GetDirectSinkStreams(m_SipDiServerTransactionStreamName));
                        // An entry that links both a TA client and a TA server transaction
                        // therefore contributes one of each.
                        foreach (IStream diTransaction in diTransactions)
                        {
                            IStream serverTransaction = diTransaction.GetDirectSinkStream(m_SipTaServerTransactionStreamName);
                            if (serverTransaction != null)
                            {
                                transactions.Add(serverTransaction);
                            }
                        }
                    }
                }
                // The list is never null, so callers append it directly.
                return transactions;
            }
            /// <summary>
            /// Follows a transaction's outgoing and incoming TP message streams to their distinct
            /// TP flows, then picks one channel per flow. It prefers the channel named by
            /// m_InsTlsChannelStreamName, then TCP, then UDP. For example, a flow with both that
            /// TLS channel and a TCP channel yields only the TLS one, and a flow with none of the
            /// three yields nothing. Transaction is dereferenced at once, so it must not be null.
            /// </summary>
            private List<IStream> GetTransportChannelsFromTransaction(IStream Transaction)
            {
                List<IStream> channels = new List<IStream>();
                List<IStream> flows = new List<IStream>();

                // find message streams
                List<IStream> messageStreams = Transaction.GetDirectSinkStreams(m_SipTpMessageOutgoingStreamName);
                // Outgoing messages come first, so channels reached through them are listed before
                // those reached only from incoming messages.
                messageStreams.AddRange(Transaction.GetDirectSinkStreams(m_SipTpMessageIncomingStreamName));

                // find flows
                foreach (IStream messageStream in messageStreams)    //!< message streams
                {
                    // One message stream can lead to several flows, and each is checked
                    // separately.
                    foreach (IStream flow in messageStream.GetDirectSinkStreams(m_SipTpFlowStreamName))
                    {
                        // Flows are deduplicated but channels are not. Two distinct flows on the
                        // same channel add that channel twice.
                        if (!flows.Contains(flow))
                        {
                            // The flow is recorded as seen before its channel is looked up. A flow
                            // with no channel is therefore not tried again when another message
                            // links to it.
                            flows.Add(flow);

                            // find TLS, TCP or UDP channel
                            IStream channel = flow.GetDirectSinkStream(m_InsTlsChannelStreamName);
                            // A flow whose TLS lookup succeeds stops here; the TCP and UDP lookups
                            // run only when that lookup returns null.
                            if (channel != null)
                            {
                                channels.Add(channel);
                            }
                            else
                            {
                                channel = flow.GetDirectSinkStream(m_InTcpChannelStreamName);
                                if (channel != null)
                                {
                                    channels.Add(channel);
                                }
                                else
                                {
                                    // UDP is the last choice. If it is also missing, the flow
                                    // contributes no channel.
                                    channel = flow.GetDirectSinkStream(m_InUdpChannelStreamName);
                                    if (channel != null)
                                    {
                                        channels.Add(channel);
                                    }
                                }
                            }
                        }
                    }
                }

                // The returned list can hold the same channel more than once; the caller removes
                // repeats.
                return channels;
            }

            // message storage extraction
            private void GetSipMessagesFromSendJob(SipSession Instance, IStream SendJob, int MemberId, string NodeName, bool OutOfTime)
            {
                // Walks a send job's items in order and records each buffered item that reports
                // sending a modified message as a sent SIP message, with the receive flag false.
                // Destination lines, local address lines and the extended destination property
                // update the five address strings as they appear. The item right after a send can
                // set a failure reason. An attempt is recorded only when the next attempt starts
                // or the items run out, so it takes the addresses current at that moment.
                string transport = "";
                string address = "";
                string port = "";
                string localAddress = "";
                string localPort = "";
                // pendingSendItem holds the latest send attempt not yet passed to AddMessage; null
                // means none is waiting.
                IStreamItem pendingSendItem = null;
                // failureReason stays null unless the item after the current attempt reports an
                // MTU or connection-end failure. Null is passed as is to AddMessage.
                string failureReason = null;

                // An index loop is used because the failure reason is read from the item right
                // after a send.
                for (int i = 0; i < SendJob.Items.Count; i++)
                {
                    // Items.Count is read on each pass, and Items[i + 1] is only touched after the
                    // bounds check below.
                    IStreamItem jobItem = SendJob.Items[i];
                    if (jobItem.IsMessage)
                    {
                        // Buffered items are treated as possible send attempts. A buffered item
                        // whose text matches none of the three send texts is ignored, and
                        // unbuffered message items are read only for address lines.
                        if (jobItem.Buffer != null)
                        {
                            // current buffer
                            if (jobItem.Message.Contains("[siptp___ConnectionTaskWorkItemFunc()] Sending message (modified)") ||
                                 jobItem.Message.Contains("[siptp___ComponentImpSendJobToUdpDestination()] Sending message (modified)") ||
                                 jobItem.Message.Contains("[siptp___ConnectionProcessFunc()] Sending message (modified)"))
                            {
                                // a previous message was rejected
                                if (pendingSendItem != null)
                                {
                                    // A new attempt means the pending one is flushed first, using
                                    // the addresses and reason known so far.
                                    Instance.AddMessage(pendingSendItem.Timestamp, pendingSendItem.OrderId, MemberId, false, pendingSendItem.Buffer, transport, address, port, localAddress, localPort, SendJob, pendingSendItem, NodeName, failureReason, OutOfTime, false);
                                }

                                // Example: items send A, destination X, send B, destination Y.
                                // When B is seen, A is recorded with destination X; at the end, B
                                // is recorded with Y.
                                pendingSendItem = jobItem;
                                // The failure reason belongs to one attempt only, so it is cleared
                                // for the new one.
                                failureReason = null;

                                // Only the item immediately after the send is checked for a
                                // failure, and only if it is a message.
                                if ((i + 1 < SendJob.Items.Count) && SendJob.Items[i + 1].IsMessage)
                                {
                                    // The two failure checks use different prefixes, so at most
                                    // one of them matches a given next item. Example: a next item
                                    // starting with the UDP destination prefix and Message size,
                                    // and containing exceeds MTU ceiling, yields FAILED MTU
                                    // mismatch.
                                    if (((SendJob.Items[i + 1].Message.StartsWith("[siptp___ComponentImpSendJobToUdpDestination()] Message size")) &&
                                         (SendJob.Items[i + 1].Message.Contains("exceeds MTU ceiling"))))
                                    {
                                        failureReason = "FAILED MTU mismatch";
                                    }

                                    // A true connection-end line right after the send marks the
                                    // attempt as not sent. It replaces nothing else, since
                                    // failureReason was just cleared.
                                    if (SendJob.Items[i + 1].Message.StartsWith("[siptp___ConnectionProcessFunc()] siptp___ConnectionEnd(): true"))
                                    {
                                        failureReason = "FAILED to send";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // destination address
                            if (jobItem.Message.StartsWith("[siptp___ComponentImpSendReceiveProcessFuncSend()] destination: "))
                            {
                                // The destination text follows the prefix. Surrounding angle
                                // brackets are stripped, so "<x>" becomes "x", before decoding
                                // with a space separator.
                                string destination = jobItem.Message.Substring("[siptp___ComponentImpSendReceiveProcessFuncSend()] destination: ".Length);
                                // Only one bracket is removed at each end. For example, <<x>>
                                // becomes <x>, and <> becomes an empty string.
                                if (destination.StartsWith("<"))
                                {
                                    destination = destination.Substring(1);
                                }
                                if (destination.EndsWith(">"))
                                {
                                    destination = destination.Substring(0, destination.Length - 1);
                                }
                                // The decoded address, port and transport replace the remote
                                // values only; the local address and port are left as they are.
                                DecodeSipAddressInfo info = new DecodeSipAddressInfo(destination, ' ', "address", m_PropertyAddressPort, m_PropertyAddressTransport);
                                address = info.Address;
                                port = info.Port;
                                transport = info.Transport;
                            }
                            else if (jobItem.Message.StartsWith("[siptp___LocateDestinationsForRequest()] inStackAddress: "))
                            {
                                // Request and response lines set only the local address and port.
                                // Transport still comes from the destination line or property.
                                DecodeSipAddressInfo info = new DecodeSipAddressInfo(jobItem.Message.Substring("[siptp___LocateDestinationsForRequest()] inStackAddress: ".Length), ' ', "address", m_PropertyAddressPort, m_PropertyAddressTransport);
                                localAddress = info.Address;
                                localPort = info.Port;
                            }
                            else if (jobItem.Message.StartsWith("[siptp___LocateDestinationsForResponse()] inStackAddress: "))
                            {
                                DecodeSipAddressInfo info = new DecodeSipAddressInfo(jobItem.Message.Substring("[siptp___LocateDestinationsForResponse()] inStackAddress: ".Length), ' ', "address", m_PropertyAddressPort, m_PropertyAddressTransport);
                                localAddress = info.Address;
                                localPort = info.Port;
                            }
                        }
                    }
                    else if (jobItem.IsPropertySetExtended && jobItem.PropertyName.Equals(m_PropertySipTpDestination))
                    {
                        // An extended destination property overwrites the destination from any
                        // earlier destination message line.
                        DecodeSipAddressInfo info = new DecodeSipAddressInfo(jobItem.PropertyValue, PropertyExtendedSeparator,
                            m_PropertyAddressInAddress, m_PropertyAddressPort, m_PropertyAddressTransport);
                        // This property is decoded with PropertyExtendedSeparator and the
                        // in-address key instead of the space separator used for message lines.
                        // Whichever of the property and a destination line comes later in item
                        // order wins.
                        address = info.Address;
                        port = info.Port;
                        transport = info.Transport;
                    }
                }

                // check if we have stored messages, remaining in item
                if (pendingSendItem != null)
                {
                    // The last attempt is recorded with whatever addresses and failure reason
                    // stand after all items. A job without any matching send item records nothing.
                    Instance.AddMessage(pendingSendItem.Timestamp, pendingSendItem.OrderId, MemberId, false, pendingSendItem.Buffer, transport, address, port, localAddress, localPort, SendJob, pendingSendItem, NodeName, failureReason, OutOfTime, false);
                }
                return;
            }
            /// <summary>
            /// A message with a buffer is recorded as is. One without a buffer is recorded only as
            /// a failed send of UpperMessageItem, with a derived reason.
            /// </summary>
            private void GetSipMessagesFromSipTpMessage(SipSession Instance, IStream SipTpMessage, int MemberId, bool bReceive, string NodeName, IStream UpperMessageStream, IStreamItem UpperMessageItem, bool OutOfTime)
            {
                // Items are scanned once in order. bufferItem, the address strings, the two error
                // strings and sendJobs are then combined into at most one AddMessage call.
                IStreamItem bufferItem = null;
                string transport = "";
                string address = "";
                string port = "";
                string localAddress = "";
                string localPort = "";
                // Both error strings stay null unless an acquire-flows link is seen. Each later
                // acquire link overwrites both, so the last one decides.
                string natTraversalError = null;
                string sAcquireError = null;
                // sendJobs is consulted only when there is no buffer but there is an upper message
                // item.
                List<IStream> sendJobs = new List<IStream>();

                // check items for buffer
                foreach (IStreamItem messageItem in SipTpMessage.Items)
                {
                    // If several buffers are set, the last one wins.
                    if (messageItem.IsPropertySetBuffer && m_PropertySipTpMessage.Equals(messageItem.PropertyName))
                    {
                        if (messageItem.Buffer != null)
                        {
                            // The buffer's timestamp feeds the address lookups below only for flow
                            // links that come after it. A flow link seen before any buffer is
                            // looked up at timestamp 0.
                            bufferItem = messageItem;
                        }
                    }
                    else if (messageItem.IsLinkSink)
                    {
                        // LinkedStream is read without a null check, so every link-to-sink item
                        // here must carry a linked stream. A later flow link overwrites the
                        // addresses from an earlier one.
                        if (m_SipTpFlowStreamName.Equals(messageItem.LinkedStream.Name) && m_LinkAnnotationSipTpFlow.Equals(messageItem.Annotation))
                        {
                            // flow, only if we're in a "client" perspective
                            GetAddressesFromSipTpFLow(messageItem.LinkedStream, ((bufferItem != null) ? bufferItem.Timestamp : 0), out address, out port, out transport, out localAddress, out localPort);
                        }
                        else if (m_SipTpFlowSendJobStreamName.Equals(messageItem.LinkedStream.Name))
                        {
                            // remember for later
                            sendJobs.Add(messageItem.LinkedStream);
                        }
                        else if (m_SipTpComponentFlowsAcquireFlowsStreamName.Equals(messageItem.LinkedStream.Name))
                        {
                            // as leaves f null for a linked stream that is not an XzwoStream, and
                            // then both errors keep their earlier values.
                            XzwoStream f = messageItem.LinkedStream as XzwoStream;
                            if (f != null)
                            {
                                sAcquireError = f.GetProperty(m_PropertySipTpAcquireError);
                                natTraversalError = MapStaticTryGetNatTraversalError(f);

                                // store NAT traversal failure now
                                if ((!string.IsNullOrEmpty(sAcquireError)) || (!string.IsNullOrEmpty(natTraversalError)))
                                {
                                    // The acquire stream's addresses are used only if nothing,
                                    // such as an earlier flow link, has set the remote address
                                    // yet. A flow link later in the items still overwrites them.
                                    if (string.IsNullOrEmpty(address))
                                    {
                                        GetAddressesFromSipTpFLow(f, ((bufferItem != null) ? bufferItem.Timestamp : 0), out address, out port, out transport, out localAddress, out localPort);
                                    }
                                }
                            }
                        }
                    }
                }

                // check if we have a buffer
                if (bufferItem != null)
                {
                    // A message with its own buffer is always recorded without a failure reason.
                    Instance.AddMessage(bufferItem.Timestamp, bufferItem.OrderId, MemberId, bReceive, bufferItem.Buffer, transport, address, port, localAddress, localPort, SipTpMessage, bufferItem, NodeName, null, OutOfTime, false);
                }
                else
                {
                    // no buffer in current item, try to check for other reasons

                    if (UpperMessageItem != null)
                    {
                        // Without an upper message stream, or when this stream is not notable,
                        // nothing is recorded at all.
                        if (UpperMessageStream != null && SipTpMessage.Notable)
                        {
                            // The reason is built in three stages. First come send job results and
                            // channel states in item order. Then a recognized NAT traversal error,
                            // or otherwise a recognized acquire error, can replace it. Last, the
                            // generic default fills any gap. Example: a send result of ERROR_MTU
                            // followed by a NAT error of ERROR_HOST ends as the NAT Host reason.
                            string failureReason = null;
                            // Without send jobs, the reason can come only from the NAT or acquire
                            // errors, or from the default.
                            if (sendJobs.Count > 0)
                            {
                                foreach (IStream sendJob in sendJobs)
                                {
                                    // Items are applied in order, so a later specific result or
                                    // channel error replaces an earlier one. Across several jobs,
                                    // the last job's items win in the same way.
                                    foreach (IStreamItem sendJobItem in sendJob.Items)
                                    {
                                        // A generic flow error never replaces a reason already
                                        // found. The specific send results overwrite whatever is
                                        // there.
                                        if (sendJobItem.IsPropertySet && "siptpSendResult".Equals(sendJobItem.PropertyName))
                                        {
                                            if (("SIPTP___FLOW_SEND_RESULT_ERROR_FLOW".Equals(sendJobItem.PropertyValue)) && (null == failureReason))
                                            {
                                                failureReason = "Failed to send";
                                            }
                                            if ("SIPTP___FLOW_SEND_RESULT_ERROR_FILTER".Equals(sendJobItem.PropertyValue))
                                            {
                                                failureReason = "Failed to send, filter mismatch";
                                            }
                                            if ("SIPTP___FLOW_SEND_RESULT_ERROR_MTU".Equals(sendJobItem.PropertyValue))
                                            {
                                                failureReason = "Failed to send, MTU mismatch";
                                            }
                                            if ("SIPTP___FLOW_SEND_RESULT_ERROR_SUBJECT_ALT_NAMES".Equals(sendJobItem.PropertyValue))
                                            {
                                                failureReason = "Failed to send, IP address not covered by peer certificate";
                                            }
                                        }
                                        else if (sendJobItem.IsLinkSource && m_SipTpFlowStreamName.Equals(sendJobItem.LinkedStream.Name))
                                        {
                                            // For a source flow, addresses are resolved at this
                                            // message's end time and replace any found earlier.
                                            GetAddressesFromSipTpFLow(sendJobItem.LinkedStream, ((XzwoStream)SipTpMessage).EndTime, out address, out port, out transport, out localAddress, out localPort);

                                            // TCP is checked first. Only when there is no TCP
                                            // channel are the two TLS channel kinds tried.
                                            IStream flowChannel = sendJobItem.LinkedStream.GetDirectSinkStream(m_InTcpChannelStreamName);

                                            // A channel link sets a reason only when the channel
                                            // is notable. A channel that is not notable leaves
                                            // whatever reason is already set.
                                            if (flowChannel != null)
                                            {
                                                // TCP channel
                                                if (flowChannel.Notable)
                                                {
                                                    failureReason = "Failed to send, TCP channel error";
                                                }
                                            }
                                            else
                                            {
                                                // The TLS lookups run only when no TCP channel is
                                                // linked. The channel named by
                                                // m_InTlsChannelStreamName is tried before the one
                                                // named by m_InsTlsChannelStreamName.
                                                flowChannel = sendJobItem.LinkedStream.GetDirectSinkStream(m_InTlsChannelStreamName);

                                                // TLS channel
                                                if (null == flowChannel)
                                                {
                                                    flowChannel = sendJobItem.LinkedStream.GetDirectSinkStream(m_InsTlsChannelStreamName);
                                                }
                                                if (null != flowChannel)
                                                {
                                                    if (flowChannel.Notable)
                                                    {
                                                        failureReason = "Failed to send, TLS channel error";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // NAT traversal error
                            if (!string.IsNullOrEmpty(natTraversalError))
                            {
                                // A NAT error overrides the send job reason only when it is one of
                                // these four values. Any other non-empty value keeps the earlier
                                // reason, and it also stops the acquire error from being checked,
                                // because that check is in the else branch.
                                if (natTraversalError.Equals("IN_MAP_STATIC_MAP_RESULT_ERROR_HOST"))
                                {
                                    failureReason = "Failed to send, NAT traversal error : Host";
                                }
                                if (natTraversalError.Equals("IN_MAP_STATIC_MAP_RESULT_ERROR_IN_ADDRESS_VERSION"))
                                {
                                    failureReason = "Failed to send, NAT traversal error : IP address";
                                }
                                if (natTraversalError.Equals("IN_MAP_STATIC_MAP_RESULT_ERROR_PORT"))
                                {
                                    failureReason = "Failed to send, NAT traversal error : Port mapping";
                                }
                                if (natTraversalError.Equals("IN_MAP_STATIC_MAP_RESULT_ERROR_DNS"))
                                {
                                    failureReason = "Failed to send, NAT traversal error : No DNS result";
                                }
                            }

                            // acquiring flows failed
                            else if (!string.IsNullOrEmpty(sAcquireError))
                            {
                                // The acquire error is consulted only when the NAT error is empty.
                                // Again, only these five values replace an earlier reason.
                                if (sAcquireError.Equals("SIPTP_COMPONENT_FLOWS_ACQUIRE_ERROR_EXPLICIT_FLOWS_ONLY"))
                                {
                                    failureReason = "Failed to send, explicit flows only";
                                }
                                if (sAcquireError.Equals("SIPTP_COMPONENT_FLOWS_ACQUIRE_ERROR_IN_FILTER"))
                                {
                                    failureReason = "Failed to send, in filter mismatch";
                                }
                                if (sAcquireError.Equals("SIPTP_COMPONENT_FLOWS_ACQUIRE_ERROR_NON_AQUIRABLE_FLOW_EXISTS"))
                                {
                                    failureReason = "Failed to send, no flow exists";
                                }
                                if (sAcquireError.Equals("SIPTP_COMPONENT_FLOWS_ACQUIRE_ERROR_TOO_MANY_FLOWS"))
                                {
                                    failureReason = "Failed to send, too many flows";
                                }
                                if (sAcquireError.Equals("SIPTP_COMPONENT_FLOWS_ACQUIRE_ERROR_FLOW_CREATE"))
                                {
                                    failureReason = "Failed to send, failed to create flow";
                                }
                            }
                            // Every unbuffered notable message gets some reason, "Failed to send"
                            // at minimum.
                            if (string.IsNullOrEmpty(failureReason))
                            {
                                failureReason = "Failed to send";
                            }
                            // The record uses the upper message's timestamp, order id and buffer,
                            // with UpperMessageStream as the stream, so the failed send is
                            // attached to the layer above. The addresses can come from this
                            // message's flow, its acquire stream or a send job's flow.
                            Instance.AddMessage(UpperMessageItem.Timestamp, UpperMessageItem.OrderId, MemberId, bReceive, UpperMessageItem.Buffer, transport, address, port, localAddress, localPort, UpperMessageStream, UpperMessageItem, NodeName, failureReason, OutOfTime, false);
                        }
                    }
                }
                // Every call made from the methods here passes null for UpperMessageStream and
                // UpperMessageItem, so for those calls an unbuffered TP message produces no
                // record.
                return;
            }

            /// <summary>
            /// Records each TP message that the flow links as a source, once each in first-seen
            /// order. The direction comes from the stream name, and no upper message is passed.
            /// </summary>
            private void GetSipMessagesFromSipTpFlow(SipSession Instance, IStream Flow, int MemberId, string NodeName)
            {
                // find message streams:
                List<IStream> messageStreams = new List<IStream>();
                foreach (IStreamItem flowItem in Flow.Items)
                {
                    if (flowItem.IsLinkSource)
                    {
                        // LinkedStream of a link-source item is read without a null check.
                        if (flowItem.LinkedStream.Name.Equals(m_SipTpMessageIncomingStreamName) ||      // multiple in case of connection reuse
                        flowItem.LinkedStream.Name.Equals(m_SipTpMessageOutgoingStreamName))
                        {
                            // A flow reused by several messages links to each of them.
                            // Deduplication makes each one processed once.
                            if (!messageStreams.Contains(flowItem.LinkedStream))
                            {
                                messageStreams.Add(flowItem.LinkedStream);
                            }
                        }
                    }
                }
                foreach (IStream messageStream in messageStreams)
                {
                    // The list holds only incoming and outgoing names, so one of the two branches
                    // always runs.
                    if (messageStream.Name.Equals(m_SipTpMessageIncomingStreamName))
                    {
                        // incoming message
                        GetSipMessagesFromSipTpMessage(Instance, messageStream, MemberId, true, NodeName, null, null, false);
                    }
                    else if (messageStream.Name.Equals(m_SipTpMessageOutgoingStreamName))
                    {
                        // outgoing message
                        GetSipMessagesFromSipTpMessage(Instance, messageStream, MemberId, false, NodeName, null, null, false);
                    }
                }
                return;
            }
            /// <summary>
            /// Only a TA component stream acts; any other stream returns without recording. The
            /// notable flag gates only this component's own message items. Messages of linked
            /// server and client transactions are recorded whatever the flag's state.
            /// </summary>
            private void GetSipMessagesFromSipTaComponent(SipSession Instance, int MemberId)
            {
                if (m_Name.Equals(m_SipTaComponentStreamName))
                {
                    // Messages are taken only while the component's notable property is set. Later
                    // set and clear items toggle the flag in item order.
                    bool bSipTaComponentNotable = false;
                    // The five address strings are reassigned through out parameters before each
                    // use, so values never carry over between items.
                    string transport = "";
                    string address = "";
                    string port = "";
                    string localAddress = "";
                    string localPort = "";

                    // Items from transactions are collected with this instance's node name and are
                    // not flagged as out of time.
                    foreach (IStreamItem componentItem in Items)
                    {
                        if (componentItem.IsLinkSink)
                        {
                            // find transactions
                            if ((componentItem.LinkedStream != null) &&
                                (componentItem.LinkedStream.Name.Equals(m_SipTaServerTransactionStreamName) ||
                                 componentItem.LinkedStream.Name.Equals(m_SipTaClientTransactionStreamName)))
                            {
                                // find outgoing messages
                                foreach (IStream outgoingMessage in componentItem.LinkedStream.GetDirectSinkStreams(m_SipTpMessageOutgoingStreamName))
                                {
                                    // Outgoing messages of a transaction are handled before its
                                    // incoming ones. A transaction linked by two items is walked
                                    // twice, so its messages reach AddMessage twice.
                                    GetSipMessagesFromSipTpMessage(Instance, outgoingMessage, MemberId, false, Instance.NodeName, null, null, false);
                                }

                                // find incoming messages
                                foreach (IStream incomingMessage in componentItem.LinkedStream.GetDirectSinkStreams(m_SipTpMessageIncomingStreamName))
                                {
                                    GetSipMessagesFromSipTpMessage(Instance, incomingMessage, MemberId, true, Instance.NodeName, null, null, false);
                                }
                            }
                        }
                        else if (componentItem.IsPropertySet)
                        {
                            // mark as notable
                            if (componentItem.PropertyName.Equals(m_PropertyNotable))
                            {
                                // Any set of the notable property counts; only its name is
                                // compared, not its value.
                                bSipTaComponentNotable = true;
                            }
                        }
                        else if (componentItem.IsPropertyClear)
                        {
                            // remove notation
                            if (componentItem.PropertyName.Equals(m_PropertyNotable))
                            {
                                bSipTaComponentNotable = false;
                            }
                        }
                        else if (componentItem.IsMessage)
                        {
                            // A message item without a buffer is skipped even while the component
                            // is notable.
                            if (bSipTaComponentNotable && (null != componentItem.Buffer))
                            {
                                if (componentItem.Message.StartsWith("[sipta___ComponentImpReceive()] Received "))
                                {
                                    // Addresses come from the linked TP component at the time of
                                    // this item. The recorded reason is the message text after the
                                    // function prefix, starting "Received" or "Automatically
                                    // sending response".
                                    GetAddressesFromSipTpComponent(GetDirectSinkStream(m_SipTpComponentStreamName), componentItem.Timestamp, out address, out port, out transport, out localAddress, out localPort);
                                    // Received lines are recorded with the receive flag true, with
                                    // this component as the stream and the out-of-time flag false.
                                    Instance.AddMessage(componentItem.Timestamp, componentItem.OrderId, MemberId, true, componentItem.Buffer, transport, address, port, localAddress, localPort, this, componentItem, Instance.NodeName, componentItem.Message.Substring("[sipta___ComponentImpReceive()] ".Length), false, false);
                                }
                                else if (componentItem.Message.StartsWith("[sipta___ComponentImpReceive()] Automatically sending response "))
                                {
                                    GetAddressesFromSipTpComponent(GetDirectSinkStream(m_SipTpComponentStreamName), componentItem.Timestamp, out address, out port, out transport, out localAddress, out localPort);
                                    // An automatic response is recorded as sent, with the receive
                                    // flag false, and gets the same prefix removal for its reason.
                                    Instance.AddMessage(componentItem.Timestamp, componentItem.OrderId, MemberId, false, componentItem.Buffer, transport, address, port, localAddress, localPort, this, componentItem, Instance.NodeName, componentItem.Message.Substring("[sipta___ComponentImpReceive()] ".Length), false, false);
                                }
                            }
                        }
                    }
                }
                return;
            }
            /// <summary>
            /// Collects multicast SIP traffic first, through each multicast responder, and then
            /// HTTP traffic through each provisioning job.
            /// </summary>
            private void GetSipMessagesFromProvisioningServer(SipSession Instance, IStream Server)
            {
                foreach (IStream multicastResponder in Server.GetDirectSinkStreams(m_ProvisioningMulticastResponderStreamName))
                {
                    GetSipMessagesFromProvisioningMulticastResponder(Instance, multicastResponder);
                }
                foreach (IStream provisioningJob in Server.GetDirectSinkStreams(m_ProvisioningJobStreamName))
                {
                    GetHttpMessagesFromProvisioningJob(Instance, provisioningJob);
                }
                return;
            }
            private void GetSipMessagesFromProvisioningMulticastResponder(SipSession Instance, IStream Responder)
            {
                // Each multicast job under the responder is processed in link order.
                foreach (IStream multicastJob in Responder.GetDirectSinkStreams(m_ProvisioningMulticastJobStreamName))
                {
                    GetSipMessagesFromProvisioningMulticastJob(Instance, multicastJob);
                }
                return;
            }
            private void GetSipMessagesFromProvisioningMulticastJob(SipSession Instance, IStream Job)
            {
                // get the current message (in -> out)
                IStream multicastMessage = Job.GetDirectSinkStream(m_ProvisioningMulticastMessageStreamName);
                // All three lookups happen before any record is made. The message, the outgoing TP
                // messages and the client transactions are then handled in that order.
                List<IStream> outgoingMessages = Job.GetDirectSinkStreams(m_SipTpMessageOutgoingStreamName);
                List<IStream> clientTransactions = Job.GetDirectSinkStreams(m_SipTaClientTransactionStreamName);

                if (multicastMessage != null)
                {
                    // multicast responder
                    GetSipMessagesFromProvisioningMulticastMessage(Instance, multicastMessage);
                }

                // find outgoing messages
                foreach (IStream outgoingMessage in outgoingMessages)
                {
                    // Provisioning messages are recorded with member id 0, an empty node name and
                    // no upper message.
                    GetSipMessagesFromSipTpMessage(Instance, outgoingMessage, 0, false, "", null, null, false);
                }

                // find client transactions, find incoming and outgoing messages
                foreach (IStream clientTransaction in clientTransactions)
                {
                    foreach (IStream outgoingMessage in clientTransaction.GetDirectSinkStreams(m_SipTpMessageOutgoingStreamName))
                    {
                        // Messages of each client transaction are taken outgoing first, then
                        // incoming. They use the same member id and node name as the job's own
                        // outgoing messages.
                        GetSipMessagesFromSipTpMessage(Instance, outgoingMessage, 0, false, "", null, null, false);
                    }
                    foreach (IStream incomingMessage in clientTransaction.GetDirectSinkStreams(m_SipTpMessageIncomingStreamName))
                    {
                        GetSipMessagesFromSipTpMessage(Instance, incomingMessage, 0, true, "", null, null, false);
                    }
                }
                return;
            }
            /// <summary>
            /// Scans a multicast message's items for the last buffer and for local and remote
            /// address properties, then records one received message if a buffer was found. Without
            /// a buffer, the decoded addresses are discarded.
            /// </summary>
            private void GetSipMessagesFromProvisioningMulticastMessage(SipSession Instance, IStream Message)
            {
                IStreamItem bufferItem = null;
                string transport = "";
                string remoteAddress = "";
                string remotePort = "";
                string localAddress = "";
                string localPort = "";

                // check items
                foreach (IStreamItem messageItem in Message.Items)
                {
                    // buffer
                    if (messageItem.IsPropertySetBuffer && (m_PropertySipSnMessage.Equals(messageItem.PropertyName)) && (null != messageItem.Buffer))
                    {
                        // A later buffer property replaces an earlier one, so the last one is
                        // recorded.
                        bufferItem = messageItem;
                    }
                    // local address
                    if (messageItem.IsPropertySet && m_PropertyLocalAddress.Equals(messageItem.PropertyName))
                    {
                        // Transport comes from whichever of the local and remote address
                        // properties appears last.
                        DecodeSipAddressInfo info = new DecodeSipAddressInfo(messageItem.PropertyValue);
                        // The single-argument DecodeSipAddressInfo form is used here, not the
                        // separator form used for send jobs and TP messages.
                        localAddress = info.Address;
                        localPort = info.Port;
                        transport = info.Transport;
                    }
                    // remote address
                    if (messageItem.IsPropertySet && m_PropertyRemoteAddress.Equals(messageItem.PropertyName))
                    {
                        DecodeSipAddressInfo info = new DecodeSipAddressInfo(messageItem.PropertyValue);
                        remoteAddress = info.Address;
                        remotePort = info.Port;
                        transport = info.Transport;
                    }
                }

                // check if we have a buffer
                if (bufferItem != null)
                {
                    // A multicast message is always recorded as received.
                    Instance.AddMessage(bufferItem.Timestamp, bufferItem.OrderId, 0, true, bufferItem.Buffer, transport, remoteAddress, remotePort, localAddress, localPort, Message, bufferItem, "", null, false, false);
                }
                return;
            }
            /// <summary>
            /// Follows one server request and its one HTTP connection. A missing link at either
            /// step records nothing.
            /// </summary>
            private void GetHttpMessagesFromProvisioningJob(SipSession Instance, IStream Job)
            {
                IStream serverRequest = Job.GetDirectSinkStream(m_HttpServerRequestStreamName);

                if (serverRequest != null)
                {
                    IStream httpConnection = serverRequest.GetDirectSinkStream(m_HttpConnectionStreamName);
                    if (httpConnection != null)
                    {
                        GetHttpMessagesFromHttpConnection(Instance, httpConnection);
                    }
                }
                return;
            }
            /// <summary>
            /// Reads HTTP messages from the connection's first channel found. The node name is the
            /// source HTTP server's record name, or an empty string when no server is linked.
            /// </summary>
            private void GetHttpMessagesFromHttpConnection(SipSession Instance, IStream HttpConnection)
            {
                string nodeName = "";
                // The server's record name becomes the node name for every message found on this
                // connection.
                IStream httpServer = HttpConnection.GetDirectSourceStream(m_HttpServerStreamName);    //!< should be only one [http_Server]
                if (httpServer != null)
                {
                    nodeName = GetObjectRecordName(httpServer);
                }

                if (HttpConnection != null)
                {
                    // Channel kinds are tried in the order In TLS, Ins TLS, then TCP. Only the
                    // first one found is read.
                    IStream channel = HttpConnection.GetDirectSinkStream(m_InTlsChannelStreamName);
                    if (channel != null)
                    {
                        // Member id 0 matches the other provisioning records, and the remaining
                        // arguments are the same for all three channel kinds.
                        GetMessagesFromInTlsChannel(Instance, channel, 0, true, true, false, nodeName);
                    }
                    else
                    {
                        channel = HttpConnection.GetDirectSinkStream(m_InsTlsChannelStreamName);
                        if (channel != null)
                        {
                            GetMessagesFromInsTlsChannel(Instance, channel, 0, true, true, false, nodeName);
                        }
                        else
                        {
                            channel = HttpConnection.GetDirectSinkStream(m_InTcpChannelStreamName);
                            if (channel != null)
                            {
                                GetMessagesFromInTcpChannel(Instance, channel, 0, true, true, false, nodeName);
                            }
                        }
                    }
                }
                return;
            }

            /// <summary>
            /// Finds the TEL SIP session proposal for this stream, climbs to the session-establish
            /// routing, and follows each route lookup to its REST RT route queries. For each query
            /// it records either the query's HTTP messages or those of its REST RT session,
            /// depending on bQuery and bSession. bSend, bReceive and both timestamps are passed
            /// through unchanged. Streams of any other name, or any missing link, record nothing.
            /// </summary>
            private void GetRouteSvMessagesFromTelSession(SipSession Instance, bool bQuery, bool bSession, bool bSend, bool bReceive, ulong StartTimeStamp, ulong EndTimeStamp)
            {
                IStream telSipSessionProposal = null;
                // Each starting point resolves to a TEL SIP session proposal. For a UA dialog
                // proposal, the first UA session proposal that has one is used.
                if (m_Name.Equals(m_TelSipSessionProposalStreamName))
                {
                    telSipSessionProposal = this;

                }
                else if (m_Name.Equals(m_TelSipSessionStreamName))
                {
                    // A TEL SIP session goes down to its proposal sink, while the dialog proposal
                    // branch below climbs through source streams.
                    telSipSessionProposal = GetDirectSinkStream(m_TelSipSessionProposalStreamName);
                }
                else if (m_Name.Equals(m_SipUaDialogProposalStreamName))
                {
                    foreach (IStream uaSessionProposal in GetDirectSourceStreams(m_SipUaSessionProposalStreamName))
                    {
                        // The loop assigns on every pass, so it ends with the first non-null
                        // proposal, or with null if no UA session proposal has one.
                        telSipSessionProposal = uaSessionProposal.GetDirectSourceStream(m_TelSipSessionProposalStreamName);

                        if (telSipSessionProposal != null)
                        {
                            break;
                        }
                    }
                }
                if (telSipSessionProposal != null)
                {
                    // get session proposal
                    IStream telSessionProposal = telSipSessionProposal.GetDirectSourceStream(m_TelSessionProposalStreamName);
                    if (telSessionProposal != null)
                    {
                        // The lookup moves to the upper TEL session proposal before searching for
                        // the session-establish base.
                        telSessionProposal = GetUpperTelSessionProposal(telSessionProposal);

                        // The upper proposal returned above is dereferenced directly, so it must
                        // not be null.
                        IStream sessionEstablishBase = telSessionProposal.GetDirectSourceStream(m_SessionEstablishBaseStreamName);
                        if (sessionEstablishBase != null)
                        {
                            // routing intermediate
                            IStream sessionEstablishRouting = sessionEstablishBase.GetDirectSinkStream(m_SessionEstablishRoutingStreamName);
                            if (sessionEstablishRouting != null)
                            {
                                // Every link-to-sink item of the routing stream that names a route
                                // lookup is followed, so a lookup linked twice is processed twice.
                                foreach (IStreamItem routingItem in sessionEstablishRouting.Items)
                                {
                                    if (routingItem.IsLinkSink && (routingItem.LinkedStream != null) && routingItem.LinkedStream.Name.Equals(m_TelrtRouteLookupStreamName))
                                    {
                                        // Each route lookup can carry several route SV queries,
                                        // and each leads to at most one REST RT route query.
                                        foreach (IStream telrtRouteSvQuery in routingItem.LinkedStream.GetDirectSinkStreams(m_TelrtRouteSvQueryStreamName))
                                        {
                                            IStream restrtRouteSvQuery = telrtRouteSvQuery.GetDirectSinkStream(m_RestrtRouteSvQueryStreamName);
                                            if (restrtRouteSvQuery != null)
                                            {
                                                // bQuery takes precedence, so a query is recorded on
                                                // its own and session data is not read for it.
                                                if (bQuery)
                                                {
                                                    GetHttpMessagesFromRestRtRouteSvQuery(Instance, restrtRouteSvQuery, false, bSend, bReceive, StartTimeStamp, EndTimeStamp, "");
                                                }
                                                else if (bSession)
                                                {
                                                    // With bQuery false and bSession true, the REST RT
                                                    // session SV is read instead. With both false, the
                                                    // query is found but nothing is recorded.
                                                    IStream restrtSessionSv = restrtRouteSvQuery.GetDirectSinkStream(m_RestrtSessionSvStreamName);
                                                    if (restrtSessionSv != null)
                                                    {
                                                        GetHttpMessagesFromRestRtSessionSv(Instance, restrtSessionSv, bSend, bReceive, StartTimeStamp, EndTimeStamp, "");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Records every REST RT route query found directly under this route server, without
            /// going through a TEL session.
            /// </summary>
            private void GetHttpMessagesFromRestRtRouteSv(SipSession Instance, IStream RouteSv)
            {
                foreach (IStream routeSvQuery in RouteSv.GetDirectSinkStreams(m_RestrtRouteSvQueryStreamName))
                {
                    // A route server on its own records every query in both directions, with
                    // timestamps passed as 0 and its record name as the node name.
                    GetHttpMessagesFromRestRtRouteSvQuery(Instance, routeSvQuery, true, true, true, 0, 0, GetObjectRecordName(RouteSv));
                }
            }
        }
    }
}
