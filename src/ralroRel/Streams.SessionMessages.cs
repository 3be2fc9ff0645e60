/*
 * Collects the signalling, SDP negotiation and RTP or T38 packet traffic recorded around one
 * XzwoStream by walking the graph of linked source and sink streams around it. The transaction
 * helper gathers SIP transactions from a load balancer or plain route stream, plus server
 * transactions under a second SIP stack. The UCMA and WebRTC helpers first work out endpoint
 * addresses from stack status properties or a transport stream. They then turn session-state
 * items, MNS offer/answer messages, HTTP requests and transfer links into SipSession messages
 * tagged with a member id and node name. GetRtpPackets picks which RTP and UDPTL session streams
 * belong to this stream from its name and merges their packets into one RtpSession.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

namespace ralroRel
{
    public partial class Streams
    {
        //
        //	XzwoStream
        //
        partial class XzwoStream : IStream
        {
            /// <summary>
            /// Returns a new list, never null, with the SIP transactions reachable from this stream
            /// for NodeName. Load-balancer transactions are used when GetLoadBalancer finds one.
            /// Otherwise a plain route stream is searched for in three places, in a fixed order.
            /// Server transactions under the second SIP stack are then appended either way, so the
            /// list can hold entries from two sources. Nothing here removes duplicates between
            /// them.
            /// </summary>
            private List<SipTaTransaction> GetTransactionsFromTelSipStack(string NodeName)
            {
                List<SipTaTransaction> retVal = new List<SipTaTransaction>();

                // TelSipStack2 is reached in two hops: the UA stack sink, then its ST stack sink.
                // It stays null if either hop is missing, and that turns off both the third
                // route-stream fallback and the server-transaction step below.
                XzwoStream TelSipSession = null, TelSipStack2 = null;
                if ((TelSipSession = (GetDirectSinkStream(m_SipUaStackStreamName) as XzwoStream)) != null)
                {
                    TelSipStack2 = TelSipSession.GetDirectSinkStream(m_SipStStackStreamName) as XzwoStream;
                }

                // First: look for the Load Balancer
                XzwoStream LoadBalancer;
                // GetLoadBalancer only returns a stream when this stream's own name is the SIP
                // stack name, so for any other stream the route-stream search in the else branch
                // runs.
                if ((LoadBalancer = GetLoadBalancer() as XzwoStream) != null)
                {
                    retVal.AddRange(LoadBalancer.GetTransactionsFromLoadBalancer(NodeName));
                }
                else
                {
                    // Get Server Transactions for witch we don't have a load balancer
                    XzwoStream Lb;
                    // Lookup order for the plain route stream is: a direct sink of this stream,
                    // then a sink of the source route stream, then a source of TelSipStack2. Each
                    // later step is tried only while Lb is still null, so the first match wins.
                    if ((Lb = GetDirectSinkStream(m_SipRtPlainRouteStreamName) as XzwoStream) == null)
                    {
                        XzwoStream SipRtRouteStream;
                        if ((SipRtRouteStream = GetDirectSourceStream(m_AnSipRtRouteStreamName) as XzwoStream) != null)
                        {
                            Lb = SipRtRouteStream.GetDirectSinkStream(m_SipRtPlainRouteStreamName) as XzwoStream;
                        }
                        if (Lb == null && TelSipStack2 != null)
                        {
                            Lb = TelSipStack2.GetDirectSourceStream(m_SipRtPlainRouteStreamName) as XzwoStream;
                        }
                    }
                    // If no route stream is found at any of the three places, this branch adds
                    // nothing and only the server transactions below can fill the list.
                    if (Lb != null)
                    {
                        retVal.AddRange(Lb.GetTransactionsDirect(0, 0, NodeName));
                    }
                }

                if (TelSipStack2 != null)
                {
                    // Get Server Transactions
                    XzwoStream SipTaComponent;
                    // Each server-transaction sink of the transaction component is wrapped in its
                    // own SipTaTransaction carrying NodeName. They are added after the
                    // load-balancer or route results, so they come last in the returned list.
                    if ((SipTaComponent = TelSipStack2.GetDirectSinkStream(m_SipTaComponentStreamName) as XzwoStream) != null)
                    {
                        foreach (IStream SipTaServerTransaction in SipTaComponent.GetDirectSinkStreams(m_SipTaServerTransactionStreamName))
                        {
                            retVal.Add(new SipTaTransaction(SipTaServerTransaction, NodeName));
                        }
                    }
                }

                return retVal;
            }

            /// <summary>
            /// Follows a fixed three-hop sink chain: update-routes stream, then route stream, then
            /// load-balancer stack. It returns null when this stream's name is not the SIP stack
            /// name or when any hop is missing.
            /// </summary>
            private IStream GetLoadBalancer()
            {
                IStream retVal = null;
                if (Name.Equals(m_TelSipStackName))
                {
                    IStream Sub1 = GetDirectSinkStream(m_TelSipStackImpUpdateRoutesStreamName);
                    if (Sub1 != null)
                    {
                        IStream Sub2 = Sub1.GetDirectSinkStream(m_SipRtRouteStreamName);
                        if (Sub2 != null)
                        {
                            retVal = Sub2.GetDirectSinkStream(m_SipLbStackStreamName);
                        }
                    }
                }
                return retVal;
            }

            /// <summary>
            /// Adds the messages of a UCMA telephony session to Instance in four passes. Default
            /// addresses come from the UCMA stack status, and connection fields in session-state
            /// items override them. Each session-state item then becomes a text message, and SDP
            /// messages from the session's MNS sessions follow. Last, transfer links become
            /// "Transfer to" messages and their outcome. Without a session source stream it returns
            /// before adding anything, transfer messages included.
            /// </summary>
            private void GetTelMessagesFromUcmaSession(SipSession Instance, int MemberId, string NodeName)
            {
                //Get the addresses from the Ucama Stack
                string RemoteAddress = "";
                string RemotePort = "";
                string LocalAddress = "";
                string LocalPort = "";
                IStream TelUcmaSession = GetDirectSourceStream(m_TelSessionStreamName);
                if(TelUcmaSession == null)
                {
                    return;
                }
                // This loop never breaks, so the last telucmaServerStatus item wins. Each matching
                // item overwrites all four values with whatever Get returns for that key.
                IStream TelUcmaStackOutgoingTransport = GetDirectSourceStream(m_TelUcmaStackStreamName);
                if (TelUcmaStackOutgoingTransport != null)
                {
                    foreach (IStreamItem StreamItem in TelUcmaStackOutgoingTransport.Items)
                    {
                        if (StreamItem.IsPropertySetExtended && StreamItem.PropertyName.Equals("telucmaServerStatus"))
                        {
                            ExtendedProperty StackProperties = new ExtendedProperty(StreamItem.PropertyValue);

                            RemoteAddress = StackProperties.Get("monitorStore.configuration.proxyHost");
                            RemotePort = StackProperties.Get("monitorStore.configuration.proxyPort");
                            LocalAddress = StackProperties.Get("monitorStore.systemInfo.localHostName");
                            LocalPort = StackProperties.Get("monitorStore.configuration.listeningPort");
                        }
                    }
                }
                // Each non-empty connection field replaces its value on its own, so later items
                // can fill gaps left by earlier ones. For example, if item one holds only the
                // remote address and port and item two holds all four fields, the loop ends after
                // item two with every value taken from it. The scan stops at the first item that
                // supplies all four.
                foreach (XzwoStreamItem StreamItem in TelUcmaSession.Items)
                {
                    if (StreamItem.IsPropertySetExtended && StreamItem.PropertyName.Equals(m_PropertyTelSessionState))
                    {
                        ExtendedProperty ConnectionProperties = new ExtendedProperty(StreamItem.PropertyValue);
                        string RemoteAddress2 = ConnectionProperties.Get("monitorStore.diagnostic.connection.remote.address");
                        string RemotePort2 = ConnectionProperties.Get("monitorStore.diagnostic.connection.remote.port");
                        string LocalAddress2 = ConnectionProperties.Get("monitorStore.diagnostic.connection.local.address");
                        string LocalPort2 = ConnectionProperties.Get("monitorStore.diagnostic.connection.local.port");
                        if (!string.IsNullOrEmpty(RemoteAddress2))
                        {
                            RemoteAddress = RemoteAddress2;
                        }
                        if (!string.IsNullOrEmpty(RemotePort2))
                        {
                            RemotePort = RemotePort2;
                        }
                        if (!string.IsNullOrEmpty(LocalAddress2))
                        {
                            LocalAddress = LocalAddress2;
                        }
                        if (!string.IsNullOrEmpty(LocalPort2))
                        {
                            LocalPort = LocalPort2;
                        }
                        if (!string.IsNullOrEmpty(RemoteAddress2)
                            && !string.IsNullOrEmpty(RemotePort2)
                            && !string.IsNullOrEmpty(LocalAddress2)
                            && !string.IsNullOrEmpty(LocalPort2))
                        {
                            break;
                        }
                    }
                }
                // A single TelSessionState is given every session-state item in item order. Any
                // state it keeps between GetMessage calls therefore follows the order of the
                // items.
                TelSessionState TelSessionState = new TelSessionState();
                foreach (XzwoStreamItem StreamItem in TelUcmaSession.Items)
                {
                    if (StreamItem.IsPropertySetExtended && StreamItem.PropertyName.Equals(m_PropertyTelSessionState))
                    {
                        Boolean Send;
                        // Send comes back as an out value and sets the direction of the added
                        // message. Items that give null or empty text add nothing.
                        string msgText = TelSessionState.GetMessage(StreamItem.PropertyValue, Streams.PropertyExtendedSeparator, out Send, false, StreamItem.Timestamp);
                        if (!string.IsNullOrEmpty(msgText))
                        {
                            // The text is ASCII-encoded and labelled "tls". It uses the addresses
                            // settled in the two loops above, so the same endpoints apply to every
                            // session-state message.
                            Instance.AddMessage(StreamItem.Timestamp, StreamItem.OrderId, MemberId, Send, Encoding.ASCII.GetBytes(msgText), "tls", RemoteAddress, RemotePort, LocalAddress, LocalPort, TelUcmaSession, StreamItem, NodeName, null, false, false);
                        }
                    }
                }

                // LocalTimestamp is 0 here, so every SDP message from these MNS sessions keeps the
                // normal remote and local addressing; see GetMessagesFromMnsSessions.
                List<IStream> UcmaMnsSessions = GetMnsSessionFromTelUcmaSession();
                GetMessagesFromMnsSessions(Instance, MemberId, NodeName, UcmaMnsSessions, "tls", RemoteAddress, RemotePort, LocalAddress, LocalPort, 0);

                // A transfer is found through items of this stream that link, as a source, to the
                // outgoing UCMA transfer stream. That stream's items are then read in order.
                foreach (XzwoStreamItem StreamItem in Items)
                {
                    if (StreamItem.IsLinkSource && StreamItem.LinkedStream != null && m_TelUcmaTransferOutgoingStreamName.Equals(StreamItem.LinkedStream.Name))
                    {
                        bool bTransfer = false;
                        XzwoStream OriginalTelUcmaSession = null;
                        foreach (XzwoStreamItem TransferOutgoingL in StreamItem.LinkedStream.Items)
                        {
                            if (TransferOutgoingL.IsLinkSink)
                            {
                                // The master and slave links are read in item order. The slave
                                // session that supplies the destination must appear before the
                                // link to the BRC transfer stream, or Destination is left
                                // empty.
                                if (TransferOutgoingL.LinkedStream == this && m_LinkAnnotationTelUcmaMasterSession.Equals(TransferOutgoingL.Annotation))
                                {
                                    // Once the master link back to this stream is seen, bTransfer
                                    // stays true for the rest of this transfer stream's items. Any
                                    // BRC link that comes before it is ignored.
                                    bTransfer = true;
                                }
                                if (m_LinkAnnotationTelUcmaSlaveSession.Equals(TransferOutgoingL.Annotation))
                                {
                                    OriginalTelUcmaSession = TransferOutgoingL.LinkedStream as XzwoStream;
                                }
                            }
                            // Each BRC transfer link after the master link adds one "Transfer to"
                            // message with Send false. When no slave session has been seen yet,
                            // the destination part is an empty string.
                            if (bTransfer && TransferOutgoingL.IsLinkSink && TransferOutgoingL.LinkedStream != null && m_TelBrcTransferOutgoingStreamName.Equals(TransferOutgoingL.LinkedStream.Name))
                            {
                                string Destination = OriginalTelUcmaSession != null ? GetDestinationFromTelUcmaSession(OriginalTelUcmaSession) : "";
                                Instance.AddMessage(TransferOutgoingL.Timestamp, TransferOutgoingL.OrderId, MemberId, false, Encoding.ASCII.GetBytes("Transfer to " + Destination), "tls", RemoteAddress, RemotePort, LocalAddress, LocalPort, TelUcmaSession, TransferOutgoingL, NodeName, null, false, false);
                                // Within the BRC stream, links to BR server-transaction streams
                                // are followed, and only their request-buffer properties are
                                // inspected for the end flag.
                                foreach (XzwoStreamItem TelBrcTransferOutgoing in TransferOutgoingL.LinkedStream.Items)
                                {
                                    if (TelBrcTransferOutgoing.IsLinkSink && TelBrcTransferOutgoing.LinkedStream != null && m_TelBrServerTransactionStreamName.Equals(TelBrcTransferOutgoing.LinkedStream.Name))
                                    {
                                        foreach (XzwoStreamItem ProtoServerTransaction in TelBrcTransferOutgoing.LinkedStream.Items)
                                        {
                                            if (ProtoServerTransaction.IsPropertySetBuffer && m_PropertyTelBrProtoTransactionRequest.Equals(ProtoServerTransaction.PropertyName))
                                            {
                                                try
                                                {
                                                    // A request whose text has the end flag adds a
                                                    // second message: "failed" if the error flag is also
                                                    // present, "succeeded" otherwise. Decoding errors
                                                    // and ArgumentException, which includes a null
                                                    // buffer, are caught so that such an item just adds
                                                    // nothing.
                                                    string msg = System.Text.Encoding.Default.GetString(ProtoServerTransaction.Buffer);
                                                    if (msg.Contains(m_TelBrTransferOutgoingServerStateFlagEnd))
                                                    {
                                                        string telMsg = "Transfer to " + Destination;
                                                        telMsg += msg.Contains(m_TelBrTransferOutgoingServerStateFlagError) ? " failed" : " succeeded";
                                                        Instance.AddMessage(ProtoServerTransaction.Timestamp, ProtoServerTransaction.OrderId, MemberId, false, Encoding.ASCII.GetBytes(telMsg), "tls", RemoteAddress, RemotePort, LocalAddress, LocalPort, TelUcmaSession, ProtoServerTransaction, NodeName, null, false, false);
                                                    }
                                                }
                                                catch (DecoderFallbackException) { }
                                                catch (ArgumentException) { }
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
            /// Finds the original destination of a UCMA session. It feeds the session-state items
            /// of the stream found by GetSourceStream into a fresh TelSessionState and returns the
            /// first non-empty DestinationAddress. It returns an empty string if there is no such
            /// stream or no destination ever appears.
            /// </summary>
            private string GetDestinationFromTelUcmaSession(XzwoStream TelUcmaSession)
            {
                string retVal = "";
                XzwoStream TelSipStack = TelUcmaSession.GetSourceStream(m_TelSessionStreamName) as XzwoStream;
                if (TelSipStack != null)
                {
                    TelSessionState TelSessionState = new TelSessionState();
                    foreach (XzwoStreamItem XzwoStreamItem in TelSipStack.Items)
                    {
                        if (XzwoStreamItem.IsPropertySetExtended && XzwoStreamItem.PropertyName.Equals(m_PropertyTelSessionState))
                        {
                            // Get the original destination address
                            Boolean Send;
                            // The returned text is thrown away; the call is made only so
                            // DestinationAddress gets filled, which is why items are fed until it
                            // becomes non-empty.
                            TelSessionState.GetMessage(XzwoStreamItem.PropertyValue, Streams.PropertyExtendedSeparator, out Send, false, XzwoStreamItem.Timestamp);
                            if (!string.IsNullOrEmpty(TelSessionState.DestinationAddress))
                            {
                                retVal = TelSessionState.DestinationAddress;
                                break;
                            }
                        }
                    }
                }
                return retVal;
            }

            /// <summary>
            /// Adds the messages of a WebRTC telephony session. It needs a session source stream
            /// and otherwise returns. Addresses and transport come from the WebSocket channel under
            /// the WebRTC stack's channel, and HTTP requests made during the stack's lifetime are
            /// added. Then one of two paths runs: session-state and SDP messages from the stack
            /// itself when there is no fork stream, or per-channel messages from each fork channel
            /// when there is one.
            /// </summary>
            private void GetTelMessagesFromWebRtcSession(SipSession Instance, int MemberId, string NodeName)
            {
                //Get the addresses from the WebSocket Stack
                string RemoteAddress = "";
                string RemotePort = "";
                string LocalAddress = "";
                string LocalPort = "";
                // Transport starts as "tcp" and becomes "tls" only when
                // GetAddressesFromTransportStream finds a TLS channel.
                string Transport = "tcp";

                IStream TelSession = null, WebRtcChannel = null, WebRtcSession = null, WebRtcSessionFork = null;
                if ((TelSession = GetDirectSourceStream(m_TelSessionStreamName)) == null)
                {
                    return;
                }
                IStream WebRtcStack = GetDirectSinkStream(m_WebRtcSessionStreamName);
                if (WebRtcStack != null)
                {
                    // WebRtcSessionFork decides the path taken below. It can only be non-null when
                    // WebRtcStack is non-null, which the fork path relies on when it reads
                    // WebRtcStack's times.
                    WebRtcSessionFork = WebRtcStack.GetDirectSinkStream(m_WebRtcSessionForkStreamName);
                    if ((WebRtcChannel = WebRtcStack.GetDirectSinkStream(m_WebRtcChannelStreamName)) != null)
                    {
                        IStream WebSocketChannel = WebRtcChannel.GetDirectSinkStream(m_WebSocketChannelStreamName);
                        if (WebSocketChannel != null)
                        {
                            GetAddressesFromTransportStream(WebSocketChannel, out RemoteAddress, out RemotePort, out LocalAddress, out LocalPort, out Transport);
                        }

                        foreach (IStream HttpClientRequest in WebRtcChannel.GetDirectSinkStreams(m_HttpClientRequestStreamName))
                        {
                            // The window is half-open, from stack CreateTime inclusive to EndTime
                            // exclusive. Every request in it is added with member id 1, unlike the
                            // fork path, which stops at the first request per channel.
                            if(HttpClientRequest.CreateTime >= WebRtcStack.CreateTime && HttpClientRequest.CreateTime < WebRtcStack.EndTime)
                            {
                                GetHttpMessagesFromHttpClientRequest(Instance, HttpClientRequest, 1, true, true, 0, 0, null);
                            }
                        }
                    }
                }
                TelSessionState TelSessionState = new TelSessionState();
                // The stack's own session-state items are used only when no fork stream exists.
                // These messages are UTF-8 encoded, while the fork path uses ASCII.
                if (WebRtcStack != null && WebRtcSessionFork == null)
                {
                    foreach (XzwoStreamItem StreamItem in WebRtcStack.Items)
                    {
                        if (StreamItem.IsPropertySetExtended && StreamItem.PropertyName.Equals(m_PropertyTelSessionState))
                        {
                            Boolean Send;
                            string msgText = TelSessionState.GetMessage(StreamItem.PropertyValue, Streams.PropertyExtendedSeparator, out Send, true, StreamItem.Timestamp);
                            if (!string.IsNullOrEmpty(msgText))
                            {
                                Instance.AddMessage(StreamItem.Timestamp, StreamItem.OrderId, MemberId, Send, Encoding.UTF8.GetBytes(msgText), Transport, RemoteAddress, RemotePort, LocalAddress, LocalPort, WebRtcStack, StreamItem, NodeName, null, false, false);
                            }
                        }
                    }
                    List<IStream> WebRtcMnsSessions = GetMnsSessionFromTelWebRtcSession();
                    // TransferredTimestamp is read after all session-state items have passed
                    // through TelSessionState. It is passed as LocalTimestamp, so SDP messages
                    // from that time on are recorded with local addresses on both ends.
                    GetMessagesFromMnsSessions(Instance, MemberId, NodeName, WebRtcMnsSessions, "", RemoteAddress, RemotePort, LocalAddress, LocalPort, TelSessionState.TransferredTimestamp);
                }
                // Member ids for fork channels: a channel equal to the main WebRtcChannel keeps
                // MemberId, and each other channel takes the next id. For example, with MemberId 5
                // and a main channel, channels [main, A, B] get 5, 6 and 7. With no main channel,
                // channels [A, B] get 5 and 6, because forkMemberId is not bumped first.
                if (WebRtcSessionFork != null)
                {
                    int forkMemberId = MemberId;
                    if (WebRtcChannel != null)
                    {
                        ++forkMemberId;
                    }
                    foreach (IStream WebRtcSessionForkChannel in WebRtcSessionFork.GetDirectSinkStreams(m_WebRtcSessionForkChannelStreamName))
                    {
                        IStream ForkWebRtcChannel = WebRtcSessionForkChannel.GetDirectSinkStream(m_WebRtcChannelStreamName);
                        if (ForkWebRtcChannel != null)
                        {
                            int channelMemberId = MemberId;
                            // HTTP requests are read again only for channels other than the main
                            // one, because the main channel's requests were already added above.
                            if (ForkWebRtcChannel != WebRtcChannel)
                            {
                                channelMemberId = forkMemberId;

                                foreach (IStream HttpClientRequest in ForkWebRtcChannel.GetDirectSinkStreams(m_HttpClientRequestStreamName))
                                {
                                    // Only the first request inside the stack's lifetime window is
                                    // added per fork channel, under that channel's member id.
                                    if (HttpClientRequest.CreateTime >= WebRtcStack.CreateTime && HttpClientRequest.CreateTime < WebRtcStack.EndTime)
                                    {
                                        GetHttpMessagesFromHttpClientRequest(Instance, HttpClientRequest, channelMemberId, true, true, 0, 0, null);
                                        break;
                                    }
                                }
                            }
                            // Addresses are re-read for each fork channel. If a channel has no
                            // WebSocket stream, the values from the previous channel, or the main
                            // channel, are kept.
                            IStream WebSocketChannel = ForkWebRtcChannel.GetDirectSinkStream(m_WebSocketChannelStreamName);
                            if (WebSocketChannel != null)
                            {
                                GetAddressesFromTransportStream(WebSocketChannel, out RemoteAddress, out RemotePort, out LocalAddress, out LocalPort, out Transport);
                            }
                            // Each fork channel gets a fresh TelSessionState, so state built from
                            // one channel's items is not carried into the next.
                            TelSessionState = new TelSessionState();
                            foreach (XzwoStreamItem StreamItem in WebRtcSessionForkChannel.Items)
                            {
                                if (StreamItem.IsPropertySetExtended && StreamItem.PropertyName.Equals(m_PropertyTelSessionState))
                                {
                                    Boolean Send;
                                    string msgText = TelSessionState.GetMessage(StreamItem.PropertyValue, Streams.PropertyExtendedSeparator, out Send, true, StreamItem.Timestamp);
                                    if (!string.IsNullOrEmpty(msgText))
                                    {
                                        Instance.AddMessage(StreamItem.Timestamp, StreamItem.OrderId, channelMemberId, Send, Encoding.ASCII.GetBytes(msgText), Transport, RemoteAddress, RemotePort, LocalAddress, LocalPort, WebRtcSessionForkChannel, StreamItem, NodeName, null, false, false);
                                    }
                                }
                            }
                            // The counter moves on only after a non-main channel, which keeps the
                            // numbering of the other channels consecutive.
                            if (ForkWebRtcChannel != WebRtcChannel)
                            {
                                ++forkMemberId;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Adds SDP offer and answer messages from each MNS session in list order. Every
            /// session after the first that has items also gets a synthetic "Create new media
            /// channel (reset)" message at its first item's timestamp and order id, marked as sent.
            /// An empty list adds nothing.
            /// </summary>
            private void GetMessagesFromMnsSessions(SipSession Instance, int MemberId, string NodeName, List<IStream> MnsSessions, string Transport, string RemoteAddress, string RemotePort, string LocalAddress, string LocalPort, ulong LocalTimestamp)
            {
                for (int i = 0; i < MnsSessions.Count; ++i)
                {
                    IStream MnsSession = MnsSessions[i];
                    if (i > 0 && MnsSession.Items.Count != 0)
                    {
                        XzwoStreamItem StreamItem = MnsSession.Items[0] as XzwoStreamItem;
                        string msgText = "Create new media channel (reset)";
                        // The ASCII encoding of this literal has one byte per character, so
                        // copying msgText.Length bytes takes the whole encoded text.
                        byte[] rMsgText = new byte[msgText.Length];
                        Buffer.BlockCopy(Encoding.ASCII.GetBytes(msgText), 0, rMsgText, 0, msgText.Length);
                        Instance.AddMessage(StreamItem.Timestamp, StreamItem.OrderId, MemberId, true, rMsgText, "tls", RemoteAddress, RemotePort, LocalAddress, LocalPort, MnsSession, StreamItem, NodeName, null, false, false);
                    }
                    foreach (XzwoStreamItem StreamItem in MnsSession.Items)
                    {
                        if (StreamItem.IsMessage && StreamItem.Buffer != null)
                        {
                            string MsgText = null;
                            Boolean Send = false;
                            // The prefix decides both the header and the Send flag: outgoing offer
                            // false, outgoing answer true, incoming offer true, incoming answer
                            // false. Message items that match none of the four prefixes, or have a
                            // null buffer, add nothing.
                            if (StreamItem.Message.StartsWith(m_MnsSessionOutgoingOffer))
                            {
                                MsgText = "Outgoing offer SDP" + Environment.NewLine;
                            }
                            else if (StreamItem.Message.StartsWith(m_MnsSessionOutgoingAnswer))
                            {
                                MsgText = "Outgoing answer SDP" + Environment.NewLine;
                                Send = true;
                            }
                            else if (StreamItem.Message.StartsWith(m_MnsSessionIncomingOffer))
                            {
                                MsgText = "Incoming offer SDP" + Environment.NewLine;
                                Send = true;
                            }
                            else if (StreamItem.Message.StartsWith(m_MnsSessionIncomingAnswer))
                            {
                                MsgText = "Incoming answer SDP" + Environment.NewLine;
                            }
                            if (MsgText != null)
                            {
                                // The message is the header line followed by the raw buffer bytes.
                                // For example, "Incoming offer SDP" is 18 characters; with a
                                // two-character newline the header takes 20 bytes, so a 100-byte
                                // buffer gives a 120-byte array with the SDP starting at offset
                                // 20. This relies on the header being pure ASCII so its length
                                // equals its byte count.
                                byte[] rMsgText = new byte[MsgText.Length + StreamItem.Buffer.Length];
                                Buffer.BlockCopy(Encoding.ASCII.GetBytes(MsgText), 0, rMsgText, 0, MsgText.Length);
                                Buffer.BlockCopy(StreamItem.Buffer, 0, rMsgText, MsgText.Length, StreamItem.Buffer.Length);
                                // A LocalTimestamp of 0 turns off the split. Otherwise items
                                // before it keep remote-to-local addressing, while items at or
                                // after it use the local address and port for both ends and pass
                                // true in the last argument. For example, with 1000, an item at
                                // 999 is normal and one at 1000 is local-to-local.
                                if (LocalTimestamp == 0 || StreamItem.Timestamp < LocalTimestamp)
                                {
                                    Instance.AddMessage(StreamItem.Timestamp, StreamItem.OrderId, MemberId, Send, rMsgText, "tls", RemoteAddress, RemotePort, LocalAddress, LocalPort, MnsSession, StreamItem, NodeName, null, false, false);
                                }
                                else
                                {
                                    Instance.AddMessage(StreamItem.Timestamp, StreamItem.OrderId, MemberId, Send, rMsgText, "tls", LocalAddress, LocalPort, LocalAddress, LocalPort, MnsSession, StreamItem, NodeName, null, false, true);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Sets the addresses and transport of a transport stream. It looks first for a TCP
            /// channel as a direct sink, then for a TLS channel and the TCP channel under it, in
            /// which case Transport becomes "tls". Transport stays "tls" even if the TLS channel
            /// has no TCP sink. Any address whose property is missing or empty stays an empty
            /// string.
            /// </summary>
            private void GetAddressesFromTransportStream(IStream TransportStream, out string RemoteAddress, out string RemotePort, out string LocalAddress, out string LocalPort, out string Transport)
            {
                //Get the addresses from the Transport Stack
                RemoteAddress = "";
                RemotePort = "";
                LocalAddress = "";
                LocalPort = "";
                Transport = "tcp";
                IStream InTcpChannel = TransportStream.GetDirectSinkStream(m_InTcpChannelStreamName);
                if (InTcpChannel == null)
                {
                    IStream InsTlsChannel = TransportStream.GetDirectSinkStream(m_InsTlsChannelStreamName);
                    if (InsTlsChannel != null)
                    {
                        Transport = "tls";
                        InTcpChannel = InsTlsChannel.GetDirectSinkStream(m_InTcpChannelStreamName);
                    }
                }
                if (InTcpChannel != null)
                {
                    // Local and remote are decoded on their own, so one can be set while the other
                    // stays empty. Ports come from DecodeInAddress as numbers and are turned into
                    // strings here.
                    string LocalProperty = InTcpChannel.GetProperty(m_InLocalTcpAddressProperty);
                    if (!string.IsNullOrEmpty(LocalProperty))
                    {
                        RtpAddressInfo LocalAddressInfo = new DecodeInAddress(LocalProperty);
                        LocalAddress = LocalAddressInfo.Address;
                        LocalPort = LocalAddressInfo.Port.ToString();
                    }
                    string RemoteProperty = InTcpChannel.GetProperty(m_InRemoteTcpAddressProperty);
                    if (!string.IsNullOrEmpty(RemoteProperty))
                    {
                        RtpAddressInfo RemoteAddressInfo = new DecodeInAddress(RemoteProperty);
                        RemoteAddress = RemoteAddressInfo.Address;
                        RemotePort = RemoteAddressInfo.Port.ToString();
                    }
                }
            }

            /// <summary>
            /// Adds the messages of a WebRTC channel stream. The node name is the record name of
            /// the WebRTC stack source, or empty if there is none. Every WebSocket channel sink
            /// adds its messages under MemberId, and every HTTP client request sink is added with
            /// member id 0 and no time window.
            /// </summary>
            private void GetWebRtcChannelMessages(SipSession Instance, int MemberId)
            {
                string NodeName = "";
                IStream SourceStream = GetDirectSourceStream(m_WebRtcStackStreamName);
                if (SourceStream != null)
                {
                    NodeName = GetObjectRecordName(SourceStream);
                }

                foreach(IStream WebSocketStream in GetDirectSinkStreams(m_WebSocketChannelStreamName))
                {
                    GetWebSocketChannelMessages(WebSocketStream, Instance, MemberId, NodeName);
                }

                foreach(IStream HttpClientRequest in GetDirectSinkStreams(m_HttpClientRequestStreamName))
                {
                    GetHttpMessagesFromHttpClientRequest(Instance, HttpClientRequest, 0, true, true, 0, 0, null);
                }
            }

            /// <summary>
            /// Adds the send and received frames of one WebSocket channel, using the addresses and
            /// transport of that channel for every message. Only message items with a buffer and
            /// one of the two prefixes count. The buffer is reformatted with the JSON helper first,
            /// and the direction argument is true for items with the received prefix.
            /// </summary>
            private void GetWebSocketChannelMessages(IStream WebSocketStream, SipSession Instance, int MemberId, string NodeName)
            {
                string RemoteAddress = "", RemotePort = "", LocalAddress = "", LocalPort = "", Transport = "tcp";
                GetAddressesFromTransportStream(WebSocketStream, out RemoteAddress, out RemotePort, out LocalAddress, out LocalPort, out Transport);

                foreach (IStreamItem WebSocketStreamItem in WebSocketStream.Items)
                {
                    if (WebSocketStreamItem.IsMessage && WebSocketStreamItem.Buffer != null)
                    {
                        if (WebSocketStreamItem.Message.StartsWith(m_WebSocketChannelSend) || WebSocketStreamItem.Message.StartsWith(m_WebSocketChannelReceived))
                        {
                            byte[] FormatedBuffer = CustomControls.JsonHelper.FormatWebRtcJsonPacket(WebSocketStreamItem.Buffer);
                            Instance.AddMessage(WebSocketStreamItem.Timestamp, WebSocketStreamItem.OrderId, MemberId, WebSocketStreamItem.Message.StartsWith(m_WebSocketChannelReceived), FormatedBuffer, Transport, RemoteAddress, RemotePort, LocalAddress, LocalPort, WebSocketStream, WebSocketStreamItem, NodeName, null, false, false);
                        }
                    }
                }
            }

            /// <summary>
            /// This function gets RtpSession according to the given parameters.
            /// </summary>
            /// <param name="MemberId">This parameter saved as an RtpSession's memberid, 
            /// Different RtpSession object should have different memberid.</param>
            /// <param name="bSend">If true, send packages will be returned.</param>
            /// <param name="bReceive">If true, received packages will be returned.</param>
            /// <param name="StartTimeStamp">Only packages with time stamp greater than or equal to the 
            /// given value will be returned if this argument is not 0.</param>
            /// <param name="EndTimeStamp">Only packages with time stamp less than or equal to the 
            /// given value will be returned if this argument is not 0.</param>
            /// <returns>The gotten RtpSession</returns>
            public RtpSession GetRtpPackets(int MemberId, bool bSend, bool bReceive, ulong StartTimeStamp, ulong EndTimeStamp)
            {
                // The stream's own name picks which RTP session streams and T38 UDPTL session
                // streams are scanned. An unknown name, or a name whose transport lookup finds
                // nothing, returns this empty RtpSession.
                RtpSession retValue = new RtpSession();

                // This is just to keep track of where we would get the local configuration form
                IStream ReceiveStream = null;

                // The Rtp Session Streams put in a list
                List<IStream> RtpSessions = null;
                // The T38 Udptl Session Streams put in a list
                List<IStream> LocalT38UdptlSessions = new List<IStream>();

                // For an RTP send or receive stream that has an RTP session source, the whole
                // session is scanned but only links to this stream are accepted, through
                // ReceiveStream. The caller's bSend and bReceive are replaced according to the
                // name. Without such a source, the packets come straight from this stream with an
                // empty address, port 0 and no time bounds, so StartTimeStamp and EndTimeStamp are
                // not used.
                if (m_Name.Equals(m_RtpReceiveStreamname) || m_Name.Equals(m_RtpSendStreamname))
                {
                    IStream RtpSessionSource = GetSourceStream(m_RtpSessionStreamName);
                    if (RtpSessionSource != null)
                    {
                        ReceiveStream = this;

                        // Preset the send or receive
                        RtpSessions = new List<IStream>();
                        RtpSessions.Add(RtpSessionSource);

                        bSend = m_Name.Equals(m_RtpSendStreamname);
                        bReceive = m_Name.Equals(m_RtpReceiveStreamname);
                    }
                    else
                    {
                        if (m_Name.Equals(m_RtpReceiveStreamname))
                        {
                            return GetRtpReceivePackets(this, MemberId, "", 0, 0, 0);
                        }
                        else
                        {
                            return GetRtpSendPackets(this, MemberId, "", 0, 0, 0);
                        }
                    }
                }
                else if (m_Name.Equals(m_RtpSessionStreamName))
                {
                    RtpSessions = new List<IStream>();
                    RtpSessions.Add(this);
                }
                else if (m_Name.Equals(m_T38UdptlSessionName))
                {
                    // For a UDPTL session, RtpSessions is left empty so the RTP loop below does
                    // nothing, and only this stream is scanned for T38 packets.
                    RtpSessions = new List<IStream>();
                    LocalT38UdptlSessions.Add(this);
                }
                else
                {
                    List<IStream> Transports = null;
                    if (m_Name.Equals(m_TelSipSessionStreamName))
                    {
                        // For a telephony SIP session, transports are collected from the MNS
                        // session of each distinct UA session. An empty result is turned into null
                        // so the method returns the empty RtpSession below.
                        List<IStream> SipUaSessions = GetDirectSinkStreams(m_SipUaSessionStreamName);
                        List<IStream> _SipUaSession = new List<IStream>();
                        Transports = new List<IStream>();
                        foreach (IStream SipUaSession in SipUaSessions)
                        {
                            // _SipUaSession holds the UA sessions already handled, so a UA session
                            // listed twice among the sinks adds its transports only once.
                            if (!_SipUaSession.Contains(SipUaSession))
                            {
                                _SipUaSession.Add(SipUaSession);
                                IStream MnsSession;
                                if ((MnsSession = SipUaSession.GetDirectSinkStream(m_MnsSessionStreamName)) != null)
                                {
                                    Transports.AddRange(((XzwoStream)MnsSession).GetTransportComponentsForMnsSession());
                                }
                            }
                        }
                        if (Transports.Count == 0)
                        {
                            Transports = null;
                        }
                    }
                    else if (m_Name.Equals(m_SipUaSessionStreamName))
                    {
                        IStream MnsSession;
                        if ((MnsSession = GetDirectSinkStream(m_MnsSessionStreamName)) != null)
                        {
                            Transports = ((XzwoStream)MnsSession).GetTransportComponentsForMnsSession();
                        }
                    }
                    else if (m_Name.Equals(m_TelUcmaSessionStreamName))
                    {
                        // UCMA and WebRTC sessions may have several MNS sessions, and the
                        // transports of all of them are gathered into one list.
                        List<IStream> UcmaMnsSessions = GetMnsSessionFromTelUcmaSession();
                        Transports = new List<IStream>();
                        foreach (IStream MnsSession in UcmaMnsSessions)
                        {
                            Transports.AddRange(((XzwoStream)MnsSession).GetTransportComponentsForMnsSession());
                        }
                    }
                    else if (m_Name.Equals(m_TelWebRtcSessionStreamName))
                    {
                        List<IStream> WebRtcMnsSessions = GetMnsSessionFromTelWebRtcSession();
                        Transports = new List<IStream>();
                        foreach (IStream MnsSession in WebRtcMnsSessions)
                        {
                            Transports.AddRange(((XzwoStream)MnsSession).GetTransportComponentsForMnsSession());
                        }
                    }
                    else if (m_Name.Equals(m_SscaNativeCallStreamName))
                    {
                        IStream SscaSip;
                        if ((SscaSip = GetDirectSinkStream(m_SipUaSessionStreamName)) != null)
                        {
                            IStream MnsSession;
                            if ((MnsSession = ((XzwoStream)SscaSip).GetDirectSinkStream(m_MnsSessionStreamName)) != null)
                            {
                                Transports = ((XzwoStream)MnsSession).GetTransportComponentsForMnsSession();
                            }
                        }
                    }
                    else if (m_Name.Equals(m_MnsSessionStreamName))
                    {
                        Transports = GetTransportComponentsForMnsSession();
                    }
                    else if (m_Name.Equals(m_MnsTransportComponentStreamName))
                    {
                        Transports = new List<IStream>();
                        Transports.Add(this);
                    }
                    else
                    {
                        return retValue;
                    }
                    if (Transports == null)
                    {
                        return retValue;
                    }
                    // RTP and UDPTL sessions are gathered from every transport without duplicates,
                    // keeping the order in which they were first found. LocalT38UdptlSessions is
                    // reset here, so only sessions found through transports are scanned.
                    RtpSessions = new List<IStream>();
                    LocalT38UdptlSessions = new List<IStream>();
                    foreach (IStream Transport in Transports)
                    {
                        foreach (IStream RtpSession in ((XzwoStream)Transport).GetRtpSessionForTransport())
                        {
                            if (!RtpSessions.Contains(RtpSession))
                            {
                                RtpSessions.Add(RtpSession);
                            }
                        }
                        foreach (IStream T38UdptlSession in ((XzwoStream)Transport).GetT38UdptlSessionForTransport())
                        {
                            if (!LocalT38UdptlSessions.Contains(T38UdptlSession))
                            {
                                LocalT38UdptlSessions.Add(T38UdptlSession);
                            }
                        }
                    }
                }

                // Items of each RTP session are read in order, and link items use the address
                // state built so far. Address items must therefore come before the links they
                // apply to. When latching is on, the latching address and port replace the local
                // ones. For example, after a local address of port 4000 and latching to port 5000,
                // later links are tagged with port 5000.
                foreach (XzwoStream RtpSessionStream in RtpSessions)
                {
                    string LocalAddress = "";
                    int LocalPort = 0;
                    string RemoteAddress = "";
                    int RemotePort = 0;
                    bool ProvisionalResponse = false;
                    List<IStream> RtpSendStreams = new List<IStream>();
                    List<IStream> RtpReceiveStreams = new List<IStream>();
                    RtpSession RtpSendSessions = new RtpSession();
                    RtpSession RtpReceiveSessions = new RtpSession();

                    foreach (IStreamItem StreamItem in RtpSessionStream.Items)
                    {
                        // A local address is taken from a message only while none has been set.
                        // The extended address properties below overwrite it each time they
                        // appear, so the last one before a link wins.
                        if (StreamItem.IsMessage && LocalAddress.Equals(""))
                        {
                            // Get the local address info
                            if (StreamItem.Message.StartsWith(m_RtpSessionLocalRtpAddress))
                            {
                                DecodeRtpAddressInfo LocalAddressInfo = new DecodeRtpAddressInfo(StreamItem.Message.Substring(m_RtpSessionLocalRtpAddress.Length), ' ');
                                if (LocalAddressInfo != null)
                                {
                                    LocalAddress = LocalAddressInfo.Address;
                                    LocalPort = LocalAddressInfo.Port;
                                }
                            }
                        }
                        else if (StreamItem.IsPropertySetExtended)
                        {
                            if (m_PropertyRtpAddress.Equals(StreamItem.PropertyName))
                            {
                                DecodeRtpAddressInfo LocalAddressInfo = new DecodeRtpAddressInfo(StreamItem.PropertyValue, PropertyExtendedSeparator);
                                if (LocalAddressInfo != null)
                                {
                                    LocalAddress = LocalAddressInfo.Address;
                                    LocalPort = LocalAddressInfo.Port;
                                }
                            }
                            else if (m_PropertyRtpMappedAddress.Equals(StreamItem.PropertyName))
                            {
                                DecodeRtpAddressInfo LocalAddressInfo = new DecodeRtpAddressInfo(StreamItem.PropertyValue, PropertyExtendedSeparator);
                                if (LocalAddressInfo != null)
                                {
                                    LocalAddress = LocalAddressInfo.Address;
                                    LocalPort = LocalAddressInfo.Port;
                                }
                            }
                            else if (m_PropertyRtpLatching.Equals(StreamItem.PropertyName))
                            {
                                // ProvisionalResponse only changes to true and never back, so once
                                // latching is seen it holds for the rest of this session's items.
                                if (m_PropertyValueTrue.Equals(StreamItem.PropertyValue))
                                {
                                    ProvisionalResponse = true;
                                }
                            }
                            else if (m_PropertyRtpLatchingAddress.Equals(StreamItem.PropertyName))
                            {
                                DecodeRtpAddressInfo RemoteAddressInfo = new DecodeRtpAddressInfo(StreamItem.PropertyValue, PropertyExtendedSeparator);
                                if (RemoteAddressInfo != null)
                                {
                                    RemoteAddress = RemoteAddressInfo.Address;
                                    RemotePort = RemoteAddressInfo.Port;
                                }
                            }
                        }
                        else if (StreamItem.IsLinkSink)
                        {
                            // get the RTP receive packages
                            if (StreamItem.LinkedStream.Name.Equals(m_RtpReceiveStreamname) & bReceive)
                            {
                                if (ReceiveStream == null || ReceiveStream == StreamItem.LinkedStream)
                                {
                                    if (!RtpReceiveStreams.Contains(StreamItem.LinkedStream))
                                    {
                                        RtpReceiveSessions = (RtpSession)RtpReceiveSessions.Union(GetRtpReceivePackets(StreamItem.LinkedStream, MemberId, ProvisionalResponse ? RemoteAddress : LocalAddress, ProvisionalResponse ? RemotePort : LocalPort, StartTimeStamp, EndTimeStamp), true);

                                        RtpReceiveStreams.Add(StreamItem.LinkedStream);
                                        continue;
                                    }
                                }
                            }
                            // get the RTP send packages
                            if (StreamItem.LinkedStream.Name.Equals(m_RtpSendStreamname) & bSend)
                            {
                                // Send streams follow the same rules: each linked send stream
                                // once, limited to ReceiveStream when that is set, and only while
                                // bSend is true.
                                if (ReceiveStream == null || ReceiveStream == StreamItem.LinkedStream)
                                {
                                    if (!RtpSendStreams.Contains(StreamItem.LinkedStream))
                                    {
                                        RtpSendSessions = (RtpSession)RtpSendSessions.Union(GetRtpSendPackets(StreamItem.LinkedStream, MemberId, ProvisionalResponse ? RemoteAddress : LocalAddress, ProvisionalResponse ? RemotePort : LocalPort, StartTimeStamp, EndTimeStamp), true);
                                        RtpSendStreams.Add(StreamItem.LinkedStream);
                                    }
                                }
                            }
                        }
                    }
                    // Receive and send packets of this RTP session are merged first and then
                    // merged into the running result, so every session in the list adds to the
                    // same RtpSession.
                    retValue = (RtpSession)retValue.Union((RtpSession)RtpReceiveSessions.Union(RtpSendSessions, false), false);
                }


                // get T38 packages
                foreach (XzwoStream UdptlSession in LocalT38UdptlSessions)
                {
                    // Each UDPTL session starts with empty addresses. The local side comes from a
                    // UDP channel link or from the UDP channel of a linked source session, and the
                    // remote side comes from a setup property or the source session's setups
                    // property. Each process message adds one packet using the addresses current
                    // at that point. StartTimeStamp and EndTimeStamp are not applied to these
                    // packets.
                    string LocalAddress = "";
                    int LocalPort = 0;
                    string RemoteAddress = "";
                    int RemotePort = 0;

                    foreach (IStreamItem StreamItem in UdptlSession.Items)
                    {
                        if (StreamItem.IsLinkSink)
                        {
                            if (StreamItem.LinkedStream.Name.Equals(m_InUdpChannelStreamName))
                            {
                                XzwoStream InUdpChannel = StreamItem.LinkedStream as XzwoStream;
                                if (InUdpChannel != null)
                                {
                                    string Property = InUdpChannel.GetProperty(m_InLocalUdpAddressProperty);
                                    if (!string.IsNullOrEmpty(Property))
                                    {
                                        RtpAddressInfo LocalAddressInfo = new DecodeInAddress(Property);
                                        LocalAddress = LocalAddressInfo.Address;
                                        LocalPort = LocalAddressInfo.Port;
                                    }
                                }
                            }
                        }
                        else if (StreamItem.IsLinkSource)
                        {
                            if (StreamItem.LinkedStream.Name.Equals(m_ImnT38UdptlSessionName))
                            {
                                string Property;
                                XzwoStream snT38UdptlSessionSource = StreamItem.LinkedStream as XzwoStream;
                                if (snT38UdptlSessionSource != null)
                                {
                                    XzwoStream InUdpChannel = snT38UdptlSessionSource.GetDirectSinkStream(m_InUdpChannelStreamName) as XzwoStream;
                                    if (InUdpChannel != null)
                                    {
                                        Property = InUdpChannel.GetProperty(m_InLocalUdpAddressProperty);
                                        if (!string.IsNullOrEmpty(Property))
                                        {
                                            RtpAddressInfo LocalAddressInfo = new DecodeInAddress(Property);
                                            LocalAddress = LocalAddressInfo.Address;
                                            LocalPort = LocalAddressInfo.Port;
                                        }
                                    }
                                    Property = snT38UdptlSessionSource.GetProperty(m_ImnT38SetupsProperty);
                                    if (!string.IsNullOrEmpty(Property))
                                    {
                                        RtpAddressInfo RemoteAddressInfo = new DecodeT38UdptlAddressInfo(Property, PropertyExtendedSeparator);
                                        RemoteAddress = RemoteAddressInfo.Address;
                                        RemotePort = RemoteAddressInfo.Port;
                                    }
                                }
                            }
                        }
                        else if (StreamItem.IsPropertySetExtended)
                        {
                            if (StreamItem.PropertyName.Equals(m_T38UdptlSetupProperty))
                            {
                                DecodeT38UdptlAddressInfo RemoteAddressInfo = new DecodeT38UdptlAddressInfo(StreamItem.PropertyValue, PropertyExtendedSeparator);
                                RemoteAddress = RemoteAddressInfo.Address;
                                RemotePort = RemoteAddressInfo.Port;
                            }
                        }
                        else if (StreamItem.IsMessage && StreamItem.Message.StartsWith(m_T38UdptlStreamProcessMessage))
                        {
                            // The header is decoded from the message text after the prefix
                            // together with the item buffer. HeaderInfo.Received decides the
                            // direction of the packet.
                            IT38UdptlHeaderInfo HeaderInfo = new DecodeT38UdptlHeaderFromMessage(StreamItem.Message.Substring(m_T38UdptlStreamProcessMessage.Length), StreamItem.Buffer);
                            if (HeaderInfo.Received)
                            {
                                if (bReceive)
                                {
                                    // Received packets list the remote endpoint first and the
                                    // local one second. Sent packets below reverse that order, and
                                    // each is added only when its matching bReceive or bSend flag
                                    // is set.
                                    retValue.AddPacket(StreamItem.OrderId, MemberId, true, RemoteAddress, RemotePort, LocalAddress, LocalPort, RtpTransport.Udp, StreamItem.Timestamp, 0, HeaderInfo.Sequence, 0, 0xffff, HeaderInfo.PayloadLength, 0, 0, 0, 0, 0, false, false, UdptlSession, StreamItem, false);
                                }
                            }
                            else
                            {
                                if (bSend)
                                {
                                    retValue.AddPacket(StreamItem.OrderId, MemberId, false, LocalAddress, LocalPort, RemoteAddress, RemotePort, RtpTransport.Udp, StreamItem.Timestamp, 0, HeaderInfo.Sequence, 0, 0xffff, HeaderInfo.PayloadLength, 0, 0, 0, 0, 0, false, false, UdptlSession, StreamItem, false);
                                }
                            }
                        }
                    }
                }
                // The returned session holds RTP packets from every scanned RTP session followed
                // by any T38 packets. It is empty when nothing matched.
                return retValue;
            }
        }
    }
}
