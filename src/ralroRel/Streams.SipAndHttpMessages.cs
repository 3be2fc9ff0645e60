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
                // lisl12 collects the transport channels returned, without duplicates. lisl13
                // holds MNS session transport components, lisl15 RTP sessions, lisl16 SIP
                // transactions and lisl18 negotiated MNS transport states.
                List<IStream> lisl12 = new List<IStream>();
                List<IStream> lisl13 = new List<IStream>();
                List<IStream> lisl15 = new List<IStream>();
                List<IStream> lisl16 = new List<IStream>();
                List<IStream> lisl18 = new List<IStream>();

                // A session starts from its UA sessions, a registration from its UA dialogs, and
                // the proposal streams walk the proposal chain down to the server transactions.
                if (m_Name.Equals(m_TelSipSessionStreamName))
                {
                    List<IStream> lisl20 = GetDirectSinkStreams(m_SipUaSessionStreamName);
                    // lisl21 makes a UA session that is linked more than once contribute its MNS
                    // components and dialog transactions only once.
                    List<IStream> lisl21 = new List<IStream>();
                    foreach (IStream l20i in lisl20)
                    {
                        if (!lisl21.Contains(l20i))
                        {
                            lisl21.Add(l20i);

                            // session ID
                            IStream l24 = l20i.GetDirectSinkStream(m_MnsSessionStreamName);
                            if (l24 != null)
                            {
                                IStream l6 = l24;
                                // Only the MNS session path fills lisl13, so the RTP and T.38
                                // searches below find nothing for registrations or proposals.
                                lisl13.AddRange(((XzwoStream)l6).GetTransportComponentsForMnsSession());
                            }

                            // dialog
                            XzwoStream l25 = l20i.GetDirectSinkStream(m_SipUaDialogStreamName) as XzwoStream;
                            if (l25 != null)
                            {
                                lisl16.AddRange(l25.GetTransportStreamsFromSipUaDialog());
                            }
                        }
                    }
                }
                else if (m_Name.Equals(m_SipUaRegistrationStreamName))
                {
                    // dialog
                    foreach (IStream lisl8i in GetDirectSinkStreams(m_SipUaDialogStreamName))
                    {
                        if (lisl8i is XzwoStream)
                        {
                            lisl16.AddRange(((XzwoStream)lisl8i).GetTransportStreamsFromSipUaDialog());
                        }
                    }
                }
                else
                {
                    // ls1 ends up as the UA dialog proposal for whichever proposal stream this is.
                    // It stays null if a link in the chain is missing.
                    IStream ls1 = null;

                    // m_Name matches at most one of these names, so only one of the three
                    // assignments takes effect.
                    if (m_Name.Equals(m_TelSipSessionProposalStreamName))
                    {
                        // session
                        IStream ls5 = GetDirectSinkStream(m_SipUaSessionProposalStreamName);
                        if (ls5 != null)
                        {
                            ls1 = ls5.GetDirectSinkStream(m_SipUaDialogProposalStreamName);
                        }

                    }
                    if (m_Name.Equals(m_SipUaSessionProposalStreamName))
                    {
                        ls1 = GetDirectSinkStream(m_SipUaDialogProposalStreamName);
                    }
                    if (m_Name.Equals(m_SipUaDialogProposalStreamName))
                    {
                        ls1 = this;
                    }

                    if (ls1 != null)
                    {
                        // dialog
                        IStream ls12 = ls1.GetDirectSinkStream(m_SipStDialogProposalStreamName);
                        if (ls12 != null)
                        {
                            // dialog
                            IStream ls16 = ls12.GetDirectSinkStream(m_SipDiDialogProposalStreamName);
                            if (ls16 != null)
                            {
                                // server transactions
                                lisl16 = ls16.GetDirectSinkStreams(m_SipTaServerTransactionStreamName);
                            }
                        }
                    }
                }

                // Channels are deduplicated by reference, because several transactions can share
                // one flow and therefore one channel.
                foreach (IStream lisl16i in lisl16)
                {
                    List<IStream> transportChannels = GetTransportChannelsFromTransaction(lisl16i);

                    foreach (IStream channel in transportChannels)
                    {
                        if (!lisl12.Contains(channel))
                        {
                            lisl12.Add(channel);
                        }
                    }
                }

                // find RTP sessions
                foreach (IStream lisl13i in lisl13)
                {
                    List<IStream> rtpSessions = ((XzwoStream)lisl13i).GetRtpSessionForTransport();

                    foreach (IStream session in rtpSessions)
                    {
                        if (!lisl15.Contains(session))
                        {
                            lisl15.Add(session);
                        }
                    }
                }

                // find RTP RFC 6062 channels
                foreach (IStream lisl15i in lisl15)
                {
                    // Receive and send streams are walked together. A channel reached through both
                    // is still added once.
                    List<IStream> rtpStreams = lisl15i.GetDirectSinkStreams(m_RtpReceiveStreamname);
                    rtpStreams.AddRange(lisl15i.GetDirectSinkStreams(m_RtpSendStreamname));

                    foreach (IStream rtpStreamsi in rtpStreams)
                    {
                        foreach (IStreamItem itm in rtpStreamsi.Items)
                        {
                            // IMN or RFC 6062
                            if (itm.IsLinkSink)
                            {
                                // Only items that link to a sink are considered. An entry is taken
                                // only when it is valid and resolves to a transport stream.
                                RtpImnInfo info = new RtpImnInfo(itm.LinkedStream as XzwoStream, itm.Annotation, true);

                                if (info.Valid && info.TransportStream != null && !lisl12.Contains(info.TransportStream))
                                {
                                    lisl12.Add(info.TransportStream);
                                }
                            }
                        }
                    }
                }

                // find RMNS Transport Protocol IMN with T38
                foreach (IStream lisl13i in lisl13)
                {
                    // The T.38 UDPTL path runs from each MNS component through negotiated state,
                    // then transport channel, then UDPTL session, then its in-channels.
                    lisl18.AddRange(lisl13i.GetDirectSinkStreams(m_MnsTransportNegotiatedState));
                }
                foreach (IStream lisl18i in lisl18)
                {
                    IStream ls6 = lisl18i.GetDirectSinkStream(m_MnsTransportChannel);
                    if (ls6 != null)
                    {
                        IStream ls8 = ls6.GetDirectSinkStream(m_ImnT38UdptlSessionName);
                        if (ls8 != null)
                        {
                            // in channels
                            List<IStream> lisl24 = new List<IStream>();
                            // UDP, TCP and TLS in-channels are all taken here, unlike the
                            // one-per-flow choice in GetTransportChannelsFromTransaction.
                            lisl24.AddRange(ls8.GetDirectSinkStreams(m_InUdpChannelStreamName));
                            lisl24.AddRange(ls8.GetDirectSinkStreams(m_InTcpChannelStreamName));
                            lisl24.AddRange(ls8.GetDirectSinkStreams(m_InsTlsChannelStreamName));
                            foreach (IStream channel in lisl24)
                            {
                                if (!lisl12.Contains(channel))
                                {
                                    lisl12.Add(channel);
                                }
                            }
                        }
                    }

                }

                return lisl12;  //<! list of transport protocol in channel streams
            }
            private List<IStream> GetTransportStreamsFromSipUaDialog()
            {
                List<IStream> lisl = new List<IStream>();
                // Any stream other than a UA dialog yields an empty list.
                if (m_Name.Equals(m_SipUaDialogStreamName))
                {
                    // dialog
                    IStream ls1 = GetDirectSinkStream(m_SipDiDialogStreamName);
                    if (ls1 != null)
                    {
                        // client transactions
                        List<IStream> lisl3 = ls1.GetDirectSinkStreams(m_SipDiClientTransactionStreamName);
                        foreach (IStream lisl3i in lisl3)
                        {
                            // Each client-transaction entry of the DI dialog contributes its TA
                            // client transaction, if one is linked.
                            IStream ls2 = lisl3i.GetDirectSinkStream(m_SipTaClientTransactionStreamName);
                            if (ls2 != null)
                            {
                                lisl.Add(ls2);
                            }
                        }
                        // lisl3 keeps its client entries, so the loop below walks the client
                        // entries and the appended server entries, taking a TA server transaction
                        // from each.
                        lisl3.AddRange(ls1.GetDirectSinkStreams(m_SipDiServerTransactionStreamName));
                        foreach (IStream lisl3i in lisl3)
                        {
                            IStream ls2 = lisl3i.GetDirectSinkStream(m_SipTaServerTransactionStreamName);
                            if (ls2 != null)
                            {
                                lisl.Add(ls2);
                            }
                        }
                    }
                }
                return lisl;
            }
            private List<IStream> GetTransportChannelsFromTransaction(IStream Transaction)
            {
                List<IStream> lisl = new List<IStream>();
                List<IStream> lisl1 = new List<IStream>();

                // find message streams
                List<IStream> lisl3 = Transaction.GetDirectSinkStreams(m_SipTpMessageOutgoingStreamName);
                lisl3.AddRange(Transaction.GetDirectSinkStreams(m_SipTpMessageIncomingStreamName));

                // find flows
                foreach (IStream lisl3i in lisl3)    //!< message streams
                {
                    foreach (IStream lisl1i in lisl3i.GetDirectSinkStreams(m_SipTpFlowStreamName))
                    {
                        // Flows are deduplicated but channels are not. Two distinct flows on the
                        // same channel add that channel twice.
                        if (!lisl1.Contains(lisl1i))
                        {
                            lisl1.Add(lisl1i);

                            // find TLS, TCP or UDP channel
                            IStream ls2 = lisl1i.GetDirectSinkStream(m_InsTlsChannelStreamName);
                            if (ls2 != null)
                            {
                                lisl.Add(ls2);
                            }
                            else
                            {
                                ls2 = lisl1i.GetDirectSinkStream(m_InTcpChannelStreamName);
                                if (ls2 != null)
                                {
                                    lisl.Add(ls2);
                                }
                                else
                                {
                                    ls2 = lisl1i.GetDirectSinkStream(m_InUdpChannelStreamName);
                                    if (ls2 != null)
                                    {
                                        lisl.Add(ls2);
                                    }
                                }
                            }
                        }
                    }
                }

                return lisl;
            }

            // message storage extraction
            private void GetSipMessagesFromSendJob(SipSession Instance, IStream SendJob, int MemberId, string NodeName, bool OutOfTime)
            {
                string s6 = "";
                string s7 = "";
                string s8 = "";
                string s9 = "";
                string s10 = "";
                IStreamItem itm17 = null;
                string s13 = null;

                // An index loop is used because the failure reason is read from the item right
                // after a send.
                for (int i = 0; i < SendJob.Items.Count; i++)
                {
                    IStreamItem itm = SendJob.Items[i];
                    if (itm.IsMessage)
                    {
                        if (itm.Buffer != null)
                        {
                            // current buffer
                            if (itm.Message.Contains("[siptp___ConnectionTaskWorkItemFunc()] Sending message (modified)") ||
                                 itm.Message.Contains("[siptp___ComponentImpSendJobToUdpDestination()] Sending message (modified)") ||
                                 itm.Message.Contains("[siptp___ConnectionProcessFunc()] Sending message (modified)"))
                            {
                                // a previous message was rejected
                                if (itm17 != null)
                                {
                                    // A new attempt means the pending one is flushed first, using
                                    // the addresses and reason known so far.
                                    Instance.AddMessage(itm17.Timestamp, itm17.OrderId, MemberId, false, itm17.Buffer, s6, s7, s8, s9, s10, SendJob, itm17, NodeName, s13, OutOfTime, false);
                                }

                                itm17 = itm;
                                // The failure reason belongs to one attempt only, so it is cleared
                                // for the new one.
                                s13 = null;

                                // Only the item immediately after the send is checked for a
                                // failure, and only if it is a message.
                                if ((i + 1 < SendJob.Items.Count) && SendJob.Items[i + 1].IsMessage)
                                {
                                    if (((SendJob.Items[i + 1].Message.StartsWith("[siptp___ComponentImpSendJobToUdpDestination()] Message size")) &&
                                         (SendJob.Items[i + 1].Message.Contains("exceeds MTU ceiling"))))
                                    {
                                        s13 = "FAILED MTU mismatch";
                                    }

                                    if (SendJob.Items[i + 1].Message.StartsWith("[siptp___ConnectionProcessFunc()] siptp___ConnectionEnd(): true"))
                                    {
                                        s13 = "FAILED to send";
                                    }
                                }
                            }
                        }
                        else
                        {
                            // destination address
                            if (itm.Message.StartsWith("[siptp___ComponentImpSendReceiveProcessFuncSend()] destination: "))
                            {
                                // The destination text follows the prefix. Surrounding angle
                                // brackets are stripped, so "<x>" becomes "x", before decoding
                                // with a space separator.
                                string s12 = itm.Message.Substring("[siptp___ComponentImpSendReceiveProcessFuncSend()] destination: ".Length);
                                if (s12.StartsWith("<"))
                                {
                                    s12 = s12.Substring(1);
                                }
                                if (s12.EndsWith(">"))
                                {
                                    s12 = s12.Substring(0, s12.Length - 1);
                                }
                                DecodeSipAddressInfo info = new DecodeSipAddressInfo(s12, ' ', "address", m_PropertyAddressPort, m_PropertyAddressTransport);
                                s7 = info.Address;
                                s8 = info.Port;
                                s6 = info.Transport;
                            }
                            else if (itm.Message.StartsWith("[siptp___LocateDestinationsForRequest()] inStackAddress: "))
                            {
                                DecodeSipAddressInfo info = new DecodeSipAddressInfo(itm.Message.Substring("[siptp___LocateDestinationsForRequest()] inStackAddress: ".Length), ' ', "address", m_PropertyAddressPort, m_PropertyAddressTransport);
                                s9 = info.Address;
                                s10 = info.Port;
                            }
                            else if (itm.Message.StartsWith("[siptp___LocateDestinationsForResponse()] inStackAddress: "))
                            {
                                DecodeSipAddressInfo info = new DecodeSipAddressInfo(itm.Message.Substring("[siptp___LocateDestinationsForResponse()] inStackAddress: ".Length), ' ', "address", m_PropertyAddressPort, m_PropertyAddressTransport);
                                s9 = info.Address;
                                s10 = info.Port;
                            }
                        }
                    }
                    else if (itm.IsPropertySetExtended && itm.PropertyName.Equals(m_PropertySipTpDestination))
                    {
                        // An extended destination property overwrites the destination from any
                        // earlier destination message line.
                        DecodeSipAddressInfo info = new DecodeSipAddressInfo(itm.PropertyValue, PropertyExtendedSeparator,
                            m_PropertyAddressInAddress, m_PropertyAddressPort, m_PropertyAddressTransport);
                        s7 = info.Address;
                        s8 = info.Port;
                        s6 = info.Transport;
                    }
                }

                // check if we have stored messages, remaining in item
                if (itm17 != null)
                {
                    Instance.AddMessage(itm17.Timestamp, itm17.OrderId, MemberId, false, itm17.Buffer, s6, s7, s8, s9, s10, SendJob, itm17, NodeName, s13, OutOfTime, false);
                }
                return;
            }
            /// <summary>
            /// A message with a buffer is recorded as is. One without a buffer is recorded only as
            /// a failed send of UpperMessageItem, with a derived reason.
            /// </summary>
            private void GetSipMessagesFromSipTpMessage(SipSession Instance, IStream SipTpMessage, int MemberId, bool bReceive, string NodeName, IStream UpperMessageStream, IStreamItem UpperMessageItem, bool OutOfTime)
            {
                IStreamItem itm18 = null;
                string s6 = "";
                string s7 = "";
                string s8 = "";
                string s9 = "";
                string s10 = "";
                string s11 = null;
                string sAcquireError = null;
                List<IStream> lisl = new List<IStream>();

                // check items for buffer
                foreach (IStreamItem itmi in SipTpMessage.Items)
                {
                    // If several buffers are set, the last one wins.
                    if (itmi.IsPropertySetBuffer && m_PropertySipTpMessage.Equals(itmi.PropertyName))
                    {
                        if (itmi.Buffer != null)
                        {
                            itm18 = itmi;
                        }
                    }
                    else if (itmi.IsLinkSink)
                    {
                        if (m_SipTpFlowStreamName.Equals(itmi.LinkedStream.Name) && m_LinkAnnotationSipTpFlow.Equals(itmi.Annotation))
                        {
                            // flow, only if we're in a "client" perspective
                            GetAddressesFromSipTpFLow(itmi.LinkedStream, ((itm18 != null) ? itm18.Timestamp : 0), out s7, out s8, out s6, out s9, out s10);
                        }
                        else if (m_SipTpFlowSendJobStreamName.Equals(itmi.LinkedStream.Name))
                        {
                            // remember for later
                            lisl.Add(itmi.LinkedStream);
                        }
                        else if (m_SipTpComponentFlowsAcquireFlowsStreamName.Equals(itmi.LinkedStream.Name))
                        {
                            XzwoStream f = itmi.LinkedStream as XzwoStream;
                            if (f != null)
                            {
                                sAcquireError = f.GetProperty(m_PropertySipTpAcquireError);
                                s11 = MapStaticTryGetNatTraversalError(f);

                                // store NAT traversal failure now
                                if ((!string.IsNullOrEmpty(sAcquireError)) || (!string.IsNullOrEmpty(s11)))
                                {
                                    if (string.IsNullOrEmpty(s7))
                                    {
                                        GetAddressesFromSipTpFLow(f, ((itm18 != null) ? itm18.Timestamp : 0), out s7, out s8, out s6, out s9, out s10);
                                    }
                                }
                            }
                        }
                    }
                }

                // check if we have a buffer
                if (itm18 != null)
                {
                    // A message with its own buffer is always recorded without a failure reason.
                    Instance.AddMessage(itm18.Timestamp, itm18.OrderId, MemberId, bReceive, itm18.Buffer, s6, s7, s8, s9, s10, SipTpMessage, itm18, NodeName, null, OutOfTime, false);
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
                            string s14 = null;
                            if (lisl.Count > 0)
                            {
                                foreach (IStream lislis in lisl)
                                {
                                    foreach (IStreamItem itmis in lislis.Items)
                                    {
                                        // A generic flow error never replaces a reason already
                                        // found. The specific send results overwrite whatever is
                                        // there.
                                        if (itmis.IsPropertySet && "siptpSendResult".Equals(itmis.PropertyName))
                                        {
                                            if (("SIPTP___FLOW_SEND_RESULT_ERROR_FLOW".Equals(itmis.PropertyValue)) && (null == s14))
                                            {
                                                s14 = "Failed to send";
                                            }
                                            if ("SIPTP___FLOW_SEND_RESULT_ERROR_FILTER".Equals(itmis.PropertyValue))
                                            {
                                                s14 = "Failed to send, filter mismatch";
                                            }
                                            if ("SIPTP___FLOW_SEND_RESULT_ERROR_MTU".Equals(itmis.PropertyValue))
                                            {
                                                s14 = "Failed to send, MTU mismatch";
                                            }
                                            if ("SIPTP___FLOW_SEND_RESULT_ERROR_SUBJECT_ALT_NAMES".Equals(itmis.PropertyValue))
                                            {
                                                s14 = "Failed to send, IP address not covered by peer certificate";
                                            }
                                        }
                                        else if (itmis.IsLinkSource && m_SipTpFlowStreamName.Equals(itmis.LinkedStream.Name))
                                        {
                                            // For a source flow, addresses are resolved at this
                                            // message's end time and replace any found earlier.
                                            GetAddressesFromSipTpFLow(itmis.LinkedStream, ((XzwoStream)SipTpMessage).EndTime, out s7, out s8, out s6, out s9, out s10);

                                            // TCP is checked first. Only when there is no TCP
                                            // channel are the two TLS channel kinds tried.
                                            IStream s15 = itmis.LinkedStream.GetDirectSinkStream(m_InTcpChannelStreamName);

                                            if (s15 != null)
                                            {
                                                // TCP channel
                                                if (s15.Notable)
                                                {
                                                    s14 = "Failed to send, TCP channel error";
                                                }
                                            }
                                            else
                                            {
                                                s15 = itmis.LinkedStream.GetDirectSinkStream(m_InTlsChannelStreamName);

                                                // TLS channel
                                                if (null == s15)
                                                {
                                                    s15 = itmis.LinkedStream.GetDirectSinkStream(m_InsTlsChannelStreamName);
                                                }
                                                if (null != s15)
                                                {
                                                    if (s15.Notable)
                                                    {
                                                        s14 = "Failed to send, TLS channel error";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // NAT traversal error
                            if (!string.IsNullOrEmpty(s11))
                            {
                                if (s11.Equals("IN_MAP_STATIC_MAP_RESULT_ERROR_HOST"))
                                {
                                    s14 = "Failed to send, NAT traversal error : Host";
                                }
                                if (s11.Equals("IN_MAP_STATIC_MAP_RESULT_ERROR_IN_ADDRESS_VERSION"))
                                {
                                    s14 = "Failed to send, NAT traversal error : IP address";
                                }
                                if (s11.Equals("IN_MAP_STATIC_MAP_RESULT_ERROR_PORT"))
                                {
                                    s14 = "Failed to send, NAT traversal error : Port mapping";
                                }
                                if (s11.Equals("IN_MAP_STATIC_MAP_RESULT_ERROR_DNS"))
                                {
                                    s14 = "Failed to send, NAT traversal error : No DNS result";
                                }
                            }

                            // acquiring flows failed
                            else if (!string.IsNullOrEmpty(sAcquireError))
                            {
                                if (sAcquireError.Equals("SIPTP_COMPONENT_FLOWS_ACQUIRE_ERROR_EXPLICIT_FLOWS_ONLY"))
                                {
                                    s14 = "Failed to send, explicit flows only";
                                }
                                if (sAcquireError.Equals("SIPTP_COMPONENT_FLOWS_ACQUIRE_ERROR_IN_FILTER"))
                                {
                                    s14 = "Failed to send, in filter mismatch";
                                }
                                if (sAcquireError.Equals("SIPTP_COMPONENT_FLOWS_ACQUIRE_ERROR_NON_AQUIRABLE_FLOW_EXISTS"))
                                {
                                    s14 = "Failed to send, no flow exists";
                                }
                                if (sAcquireError.Equals("SIPTP_COMPONENT_FLOWS_ACQUIRE_ERROR_TOO_MANY_FLOWS"))
                                {
                                    s14 = "Failed to send, too many flows";
                                }
                                if (sAcquireError.Equals("SIPTP_COMPONENT_FLOWS_ACQUIRE_ERROR_FLOW_CREATE"))
                                {
                                    s14 = "Failed to send, failed to create flow";
                                }
                            }
                            // Every unbuffered notable message gets some reason, "Failed to send"
                            // at minimum.
                            if (string.IsNullOrEmpty(s14))
                            {
                                s14 = "Failed to send";
                            }
                            Instance.AddMessage(UpperMessageItem.Timestamp, UpperMessageItem.OrderId, MemberId, bReceive, UpperMessageItem.Buffer, s6, s7, s8, s9, s10, UpperMessageStream, UpperMessageItem, NodeName, s14, OutOfTime, false);
                        }
                    }
                }
                return;
            }

            private void GetSipMessagesFromSipTpFlow(SipSession Instance, IStream Flow, int MemberId, string NodeName)
            {
                // find message streams:
                List<IStream> lisl20 = new List<IStream>();
                foreach (IStreamItem itm15 in Flow.Items)
                {
                    if (itm15.IsLinkSource)
                    {
                        if (itm15.LinkedStream.Name.Equals(m_SipTpMessageIncomingStreamName) ||      // multiple in case of connection reuse
                        itm15.LinkedStream.Name.Equals(m_SipTpMessageOutgoingStreamName))
                        {
                            // A flow reused by several messages links to each of them.
                            // Deduplication makes each one processed once.
                            if (!lisl20.Contains(itm15.LinkedStream))
                            {
                                lisl20.Add(itm15.LinkedStream);
                            }
                        }
                    }
                }
                foreach (IStream lisl20i in lisl20)
                {
                    if (lisl20i.Name.Equals(m_SipTpMessageIncomingStreamName))
                    {
                        // incoming message
                        GetSipMessagesFromSipTpMessage(Instance, lisl20i, MemberId, true, NodeName, null, null, false);
                    }
                    else if (lisl20i.Name.Equals(m_SipTpMessageOutgoingStreamName))
                    {
                        // outgoing message
                        GetSipMessagesFromSipTpMessage(Instance, lisl20i, MemberId, false, NodeName, null, null, false);
                    }
                }
                return;
            }
            private void GetSipMessagesFromSipTaComponent(SipSession Instance, int MemberId)
            {
                if (m_Name.Equals(m_SipTaComponentStreamName))
                {
                    // Messages are taken only while the component's notable property is set. Later
                    // set and clear items toggle the flag in item order.
                    bool bSipTaComponentNotable = false;
                    string s7 = "";
                    string s8 = "";
                    string s9 = "";
                    string s10 = "";
                    string s11 = "";

                    // Items from transactions are collected with this instance's node name and are
                    // not flagged as out of time.
                    foreach (IStreamItem itm15 in Items)
                    {
                        if (itm15.IsLinkSink)
                        {
                            // find transactions
                            if ((itm15.LinkedStream != null) &&
                                (itm15.LinkedStream.Name.Equals(m_SipTaServerTransactionStreamName) ||
                                 itm15.LinkedStream.Name.Equals(m_SipTaClientTransactionStreamName)))
                            {
                                // find outgoing messages
                                foreach (IStream lisl18i in itm15.LinkedStream.GetDirectSinkStreams(m_SipTpMessageOutgoingStreamName))
                                {
                                    GetSipMessagesFromSipTpMessage(Instance, lisl18i, MemberId, true, Instance.NodeName, null, null, false);
                                }

                                // find incoming messages
                                foreach (IStream lisl18i in itm15.LinkedStream.GetDirectSinkStreams(m_SipTpMessageIncomingStreamName))
                                {
                                    GetSipMessagesFromSipTpMessage(Instance, lisl18i, MemberId, false, Instance.NodeName, null, null, false);
                                }
                            }
                        }
                        else if (itm15.IsPropertySet)
                        {
                            // mark as notable
                            if (itm15.PropertyName.Equals(m_PropertyNotable))
                            {
                                bSipTaComponentNotable = true;
                            }
                        }
                        else if (itm15.IsPropertyClear)
                        {
                            // remove notation
                            if (itm15.PropertyName.Equals(m_PropertyNotable))
                            {
                                bSipTaComponentNotable = false;
                            }
                        }
                        else if (itm15.IsMessage)
                        {
                            if (bSipTaComponentNotable && (null != itm15.Buffer))
                            {
                                if (itm15.Message.StartsWith("[sipta___ComponentImpReceive()] Received "))
                                {
                                    // Addresses come from the linked TP component at the time of
                                    // this item. The recorded reason is the message text after the
                                    // function prefix, starting "Received" or "Automatically
                                    // sending response".
                                    GetAddressesFromSipTpComponent(GetDirectSinkStream(m_SipTpComponentStreamName), itm15.Timestamp, out s8, out s9, out s7, out s10, out s11);
                                    Instance.AddMessage(itm15.Timestamp, itm15.OrderId, MemberId, true, itm15.Buffer, s7, s8, s9, s10, s11, this, itm15, Instance.NodeName, itm15.Message.Substring("[sipta___ComponentImpReceive()] ".Length), false, false);
                                }
                                else if (itm15.Message.StartsWith("[sipta___ComponentImpReceive()] Automatically sending response "))
                                {
                                    GetAddressesFromSipTpComponent(GetDirectSinkStream(m_SipTpComponentStreamName), itm15.Timestamp, out s8, out s9, out s7, out s10, out s11);
                                    Instance.AddMessage(itm15.Timestamp, itm15.OrderId, MemberId, false, itm15.Buffer, s7, s8, s9, s10, s11, this, itm15, Instance.NodeName, itm15.Message.Substring("[sipta___ComponentImpReceive()] ".Length), false, false);
                                }
                            }
                        }
                    }
                }
                return;
            }
            private void GetSipMessagesFromProvisioningServer(SipSession Instance, IStream Server)
            {
                foreach (IStream ls1 in Server.GetDirectSinkStreams(m_ProvisioningMulticastResponderStreamName))
                {
                    GetSipMessagesFromProvisioningMulticastResponder(Instance, ls1);
                }
                foreach (IStream ls1 in Server.GetDirectSinkStreams(m_ProvisioningJobStreamName))
                {
                    GetHttpMessagesFromProvisioningJob(Instance, ls1);
                }
                return;
            }
            private void GetSipMessagesFromProvisioningMulticastResponder(SipSession Instance, IStream Responder)
            {
                foreach (IStream lisl4i in Responder.GetDirectSinkStreams(m_ProvisioningMulticastJobStreamName))
                {
                    GetSipMessagesFromProvisioningMulticastJob(Instance, lisl4i);
                }
                return;
            }
            private void GetSipMessagesFromProvisioningMulticastJob(SipSession Instance, IStream Job)
            {
                // get the current message (in -> out)
                IStream ls3 = Job.GetDirectSinkStream(m_ProvisioningMulticastMessageStreamName);
                List<IStream> lisl16 = Job.GetDirectSinkStreams(m_SipTpMessageOutgoingStreamName);
                List<IStream> lisl17 = Job.GetDirectSinkStreams(m_SipTaClientTransactionStreamName);

                if (ls3 != null)
                {
                    // multicast responder
                    GetSipMessagesFromProvisioningMulticastMessage(Instance, ls3);
                }

                // find outgoing messages
                foreach (IStream lisl16i in lisl16)
                {
                    // Provisioning messages are recorded with member id 0, an empty node name and
                    // no upper message.
                    GetSipMessagesFromSipTpMessage(Instance, lisl16i, 0, false, "", null, null, false);
                }

                // find client transactions, find incoming and outgoing messages
                foreach (IStream lisl17i in lisl17)
                {
                    foreach (IStream lisl16i in lisl17i.GetDirectSinkStreams(m_SipTpMessageOutgoingStreamName))
                    {
                        GetSipMessagesFromSipTpMessage(Instance, lisl16i, 0, false, "", null, null, false);
                    }
                    foreach (IStream lisl16i in lisl17i.GetDirectSinkStreams(m_SipTpMessageIncomingStreamName))
                    {
                        GetSipMessagesFromSipTpMessage(Instance, lisl16i, 0, true, "", null, null, false);
                    }
                }
                return;
            }
            private void GetSipMessagesFromProvisioningMulticastMessage(SipSession Instance, IStream Message)
            {
                IStreamItem itm4 = null;
                string s2 = "";
                string s3 = "";
                string s4 = "";
                string s5 = "";
                string s6 = "";

                // check items
                foreach (IStreamItem itmi in Message.Items)
                {
                    // buffer
                    if (itmi.IsPropertySetBuffer && (m_PropertySipSnMessage.Equals(itmi.PropertyName)) && (null != itmi.Buffer))
                    {
                        itm4 = itmi;
                    }
                    // local address
                    if (itmi.IsPropertySet && m_PropertyLocalAddress.Equals(itmi.PropertyName))
                    {
                        // Transport comes from whichever of the local and remote address
                        // properties appears last.
                        DecodeSipAddressInfo info = new DecodeSipAddressInfo(itmi.PropertyValue);
                        s5 = info.Address;
                        s6 = info.Port;
                        s2 = info.Transport;
                    }
                    // remote address
                    if (itmi.IsPropertySet && m_PropertyRemoteAddress.Equals(itmi.PropertyName))
                    {
                        DecodeSipAddressInfo info = new DecodeSipAddressInfo(itmi.PropertyValue);
                        s3 = info.Address;
                        s4 = info.Port;
                        s2 = info.Transport;
                    }
                }

                // check if we have a buffer
                if (itm4 != null)
                {
                    // A multicast message is always recorded as received.
                    Instance.AddMessage(itm4.Timestamp, itm4.OrderId, 0, true, itm4.Buffer, s2, s3, s4, s5, s6, Message, itm4, "", null, false, false);
                }
                return;
            }
            private void GetHttpMessagesFromProvisioningJob(SipSession Instance, IStream Job)
            {
                IStream ls4 = Job.GetDirectSinkStream(m_HttpServerRequestStreamName);

                if (ls4 != null)
                {
                    IStream ls3 = ls4.GetDirectSinkStream(m_HttpConnectionStreamName);
                    if (ls3 != null)
                    {
                        GetHttpMessagesFromHttpConnection(Instance, ls3);
                    }
                }
                return;
            }
            private void GetHttpMessagesFromHttpConnection(SipSession Instance, IStream HttpConnection)
            {
                string s1 = "";
                // The server's record name becomes the node name for every message found on this
                // connection.
                IStream ls2 = HttpConnection.GetDirectSourceStream(m_HttpServerStreamName);    //!< should be only one [http_Server]
                if (ls2 != null)
                {
                    s1 = GetObjectRecordName(ls2);
                }

                if (HttpConnection != null)
                {
                    // Channel kinds are tried in the order In TLS, Ins TLS, then TCP. Only the
                    // first one found is read.
                    IStream ls3 = HttpConnection.GetDirectSinkStream(m_InTlsChannelStreamName);
                    if (ls3 != null)
                    {
                        GetMessagesFromInTlsChannel(Instance, ls3, 0, true, true, false, s1);
                    }
                    else
                    {
                        ls3 = HttpConnection.GetDirectSinkStream(m_InsTlsChannelStreamName);
                        if (ls3 != null)
                        {
                            GetMessagesFromInsTlsChannel(Instance, ls3, 0, true, true, false, s1);
                        }
                        else
                        {
                            ls3 = HttpConnection.GetDirectSinkStream(m_InTcpChannelStreamName);
                            if (ls3 != null)
                            {
                                GetMessagesFromInTcpChannel(Instance, ls3, 0, true, true, false, s1);
                            }
                        }
                    }
                }
                return;
            }

            private void GetRouteSvMessagesFromTelSession(SipSession Instance, bool bQuery, bool bSession, bool bSend, bool bReceive, ulong StartTimeStamp, ulong EndTimeStamp)
            {
                IStream ls1 = null;
                // Each starting point resolves to a TEL SIP session proposal. For a UA dialog
                // proposal, the first UA session proposal that has one is used.
                if (m_Name.Equals(m_TelSipSessionProposalStreamName))
                {
                    ls1 = this;

                }
                else if (m_Name.Equals(m_TelSipSessionStreamName))
                {
                    ls1 = GetDirectSinkStream(m_TelSipSessionProposalStreamName);
                }
                else if (m_Name.Equals(m_SipUaDialogProposalStreamName))
                {
                    foreach (IStream l1i in GetDirectSourceStreams(m_SipUaSessionProposalStreamName))
                    {
                        ls1 = l1i.GetDirectSourceStream(m_TelSipSessionProposalStreamName);

                        if (ls1 != null)
                        {
                            break;
                        }
                    }
                }
                if (ls1 != null)
                {
                    // get session proposal
                    IStream ls2 = ls1.GetDirectSourceStream(m_TelSessionProposalStreamName);
                    if (ls2 != null)
                    {
                        // The lookup moves to the upper TEL session proposal before searching for
                        // the session-establish base.
                        ls2 = GetUpperTelSessionProposal(ls2);

                        IStream ls3 = ls2.GetDirectSourceStream(m_SessionEstablishBaseStreamName);
                        if (ls3 != null)
                        {
                            // routing intermediate
                            IStream ls5 = ls3.GetDirectSinkStream(m_SessionEstablishRoutingStreamName);
                            if (ls5 != null)
                            {
                                foreach (IStreamItem itm in ls5.Items)
                                {
                                    if (itm.IsLinkSink && (itm.LinkedStream != null) && itm.LinkedStream.Name.Equals(m_TelrtRouteLookupStreamName))
                                    {
                                        foreach (IStream ls6i in itm.LinkedStream.GetDirectSinkStreams(m_TelrtRouteSvQueryStreamName))
                                        {
                                            IStream ls8 = ls6i.GetDirectSinkStream(m_RestrtRouteSvQueryStreamName);
                                            if (ls8 != null)
                                            {
                                                // bQuery takes precedence, so a query is recorded on
                                                // its own and session data is not read for it.
                                                if (bQuery)
                                                {
                                                    GetHttpMessagesFromRestRtRouteSvQuery(Instance, ls8, false, bSend, bReceive, StartTimeStamp, EndTimeStamp, "");
                                                }
                                                else if (bSession)
                                                {
                                                    IStream ls9 = ls8.GetDirectSinkStream(m_RestrtSessionSvStreamName);
                                                    if (ls9 != null)
                                                    {
                                                        GetHttpMessagesFromRestRtSessionSv(Instance, ls9, bSend, bReceive, StartTimeStamp, EndTimeStamp, "");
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
            private void GetHttpMessagesFromRestRtRouteSv(SipSession Instance, IStream RouteSv)
            {
                foreach (IStream ls1 in RouteSv.GetDirectSinkStreams(m_RestrtRouteSvQueryStreamName))
                {
                    // A route server on its own records every query in both directions, with
                    // timestamps passed as 0 and its record name as the node name.
                    GetHttpMessagesFromRestRtRouteSvQuery(Instance, ls1, true, true, true, 0, 0, GetObjectRecordName(RouteSv));
                }
            }
        }
    }
}
