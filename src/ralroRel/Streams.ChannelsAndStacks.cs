/*
 * Collects the HTTP traffic and naming details behind traced objects by walking the source and
 * sink links between streams, and records each message found into a SipSession through AddMessage.
 * A route query or session is resolved to its HTTP client requests, and each request to at most
 * one TLS or TCP channel whose send and receive items become messages. When a notable request
 * yields nothing to send, a request line is built in place of a message. The helper methods follow
 * fixed link chains up to a named stack or object record, read addresses from SIP transport flows,
 * find NAT map results and gather SIP transactions within a time window, either from this stream
 * or through load balancer route updates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace ralroRel
{
    public partial class Streams
    {
        private partial class XzwoStream : IStream
        {
            #region http messages
            /// <summary>
            /// Gathers the messages of every HTTP client request under a route query and, when
            /// bSession is set, those of the session it leads to. A null or empty RouteSvName is
            /// filled from the object record of the route stream that feeds the query.
            /// </summary>
            private void GetHttpMessagesFromRestRtRouteSvQuery(SipSession Instance, IStream RouteSvQuery, bool bSession, bool bSend, bool bReceive, ulong StartTimeStamp, ulong EndTimeStamp, string RouteSvName)
            {
                // An empty name, and not only a null one, triggers the lookup, so a caller can
                // pass "" to have the name resolved here.
                if (string.IsNullOrEmpty(RouteSvName))
                {
                    IStream RouteSvStream = RouteSvQuery.GetDirectSourceStream(m_RestrtRouteSvStreamName);
                    if (RouteSvStream != null)
                    {
                        // GetObjectRecordName returns "" rather than null when no record is found.
                        // An empty name passed on therefore stops
                        // GetHttpMessagesFromHttpClientRequest from making its own stack lookup,
                        // which runs only for null.
                        RouteSvName = GetObjectRecordName(RouteSvStream);
                    }
                }
                // Each request gets member id 0 and the same resolved route name, so all messages
                // from one route query share that name.
                foreach (IStream HttpClientRequest in RouteSvQuery.GetDirectSinkStreams(m_HttpClientRequestStreamName))
                {
                    GetHttpMessagesFromHttpClientRequest(Instance, HttpClientRequest, 0, bSend, bReceive, StartTimeStamp, EndTime, RouteSvName);
                }
                // The session is reached as a direct sink of the query. Its requests are collected
                // with the same direction flags and the caller's own start and end timestamps.
                if (bSession)
                {
                    IStream RestrtSessionSv = RouteSvQuery.GetDirectSinkStream(m_RestrtSessionSvStreamName);
                    if (RestrtSessionSv != null)
                    {
                        GetHttpMessagesFromRestRtSessionSv(Instance, RestrtSessionSv, bSend, bReceive, StartTimeStamp, EndTimeStamp, RouteSvName);
                    }
                }
            }
            /// <summary>
            /// Gathers the messages of every HTTP client request owned by a route session. The
            /// route name is resolved upward through the route query that feeds the session when
            /// the caller did not supply one.
            /// </summary>
            private void GetHttpMessagesFromRestRtSessionSv(SipSession Instance, IStream SessionSv, bool bSend, bool bReceive, ulong StartTimeStamp, ulong EndTimeStamp, string RouteSvName)
            {
                if (string.IsNullOrEmpty(RouteSvName))
                {
                    // Walks two levels up, from the session to its query and then to the route
                    // stream. If either link is missing, the name stays as passed, and a null name
                    // then leads each request to resolve its own stack name.
                    IStream RouteSvQuery = SessionSv.GetDirectSourceStream(m_RestrtRouteSvQueryStreamName);
                    if (RouteSvQuery != null)
                    {
                        IStream RouteSvStream = RouteSvQuery.GetDirectSourceStream(m_RestrtRouteSvStreamName);
                        if (RouteSvStream != null)
                        {
                            RouteSvName = GetObjectRecordName(RouteSvStream);
                        }
                    }
                }
                foreach (IStream HttpClientRequest in SessionSv.GetDirectSinkStreams(m_HttpClientRequestStreamName))
                {
                    GetHttpMessagesFromHttpClientRequest(Instance, HttpClientRequest, 0, bSend, bReceive, StartTimeStamp, EndTime, RouteSvName);
                }
            }
            /// <summary>
            /// Collects every request of an HTTP client in both directions with no time window. A
            /// null instance name makes each request look up its own stack name.
            /// </summary>
            private void GetHttpMessagesFromHttpClient(SipSession Instance, IStream HttpClient)
            {
                foreach (IStream HttpClientRequest in HttpClient.GetDirectSinkStreams(m_HttpClientRequestStreamName))
                {
                    // Timestamps of 0 disable the out-of-time test in the request method, so
                    // nothing collected here is flagged as out of time.
                    GetHttpMessagesFromHttpClientRequest(Instance, HttpClientRequest, 0, true, true, 0, 0, null);
                }
            }
            /// <summary>
            /// Reads the messages of one HTTP client request from the first channel kind that is
            /// linked to it. If no message came out of that channel, it may record a synthesized
            /// error entry instead.
            /// </summary>
            private void GetHttpMessagesFromHttpClientRequest(SipSession Instance, IStream HttpClientReq, int MemberId, bool bSend, bool bReceive, ulong StartTimeStamp, ulong EndTimeStamp, string InstanceName)
            {
                // Only null triggers this lookup. The path goes request, then its HTTP client
                // source, then the client's stack sink and its object record. If any link is
                // missing, the name stays "".
                if (InstanceName == null)
                {
                    InstanceName = "";
                    IStream HttpClient = HttpClientReq.GetDirectSourceStream(m_HttpClientStreamName);
                    if (HttpClient != null)
                    {
                        IStream InStack = HttpClient.GetDirectSinkStream(m_InStackStreamName);
                        if (InStack != null)
                        {
                            InstanceName = GetObjectRecordName(InStack);
                        }
                    }
                }

                // A timestamp of 0 leaves that side unbounded. For example, with start 100, end
                // 200 and a create time of 250, the request is out of time. Its messages are still
                // added, but they carry the flag.
                bool bOutOfTime = (StartTimeStamp != 0 && HttpClientReq.CreateTime < StartTimeStamp) || (EndTimeStamp != 0 && HttpClientReq.CreateTime > EndTimeStamp);
                // Channel kinds are tried in a fixed order: the plain TLS channel, then the other
                // TLS channel kind, then a bare TCP channel. The first one present is the only one
                // used.
                IStream InTlsChannel = HttpClientReq.GetDirectSinkStream(m_InTlsChannelStreamName);
                if (InTlsChannel != null)
                {
                    // False means the channel held no message item that matched the enabled
                    // directions. Only in that case, and only for a send-enabled notable request,
                    // is the failure entry added.
                    if (!GetMessagesFromInTlsChannel(Instance, InTlsChannel, MemberId, bSend, bReceive, bOutOfTime, InstanceName))
                    {
                        if (bSend && HttpClientReq.Notable)
                        {
                            // The TCP channel under the TLS channel supplies the addresses for the
                            // error entry. It may be null, in which case the addresses stay empty.
                            GetHttpClientRequestError(Instance, HttpClientReq, InTlsChannel.GetDirectSinkStream(m_InTcpChannelStreamName), bOutOfTime, InstanceName);
                        }
                    }
                    // This return keeps a request that has a TLS channel from also being read
                    // through its TCP channel, so no message is recorded twice.
                    return;
                }
                InTlsChannel = HttpClientReq.GetDirectSinkStream(m_InsTlsChannelStreamName);
                if (InTlsChannel != null)
                {
                    if (!GetMessagesFromInsTlsChannel(Instance, InTlsChannel, MemberId, bSend, bReceive, bOutOfTime, InstanceName))
                    {
                        if (bSend && HttpClientReq.Notable)
                        {
                            GetHttpClientRequestError(Instance, HttpClientReq, InTlsChannel.GetDirectSinkStream(m_InTcpChannelStreamName), bOutOfTime, InstanceName);
                        }
                    }
                    return;
                }
                IStream InTcpChannel = HttpClientReq.GetDirectSinkStream(m_InTcpChannelStreamName);
                if (InTcpChannel != null)
                {
                    if (!GetMessagesFromInTcpChannel(Instance, InTcpChannel, MemberId, bSend, bReceive, bOutOfTime, InstanceName))
                    {
                        if (bSend && HttpClientReq.Notable)
                        {
                            // Here the request's own TCP channel is passed directly, because no
                            // TLS layer sits between them.
                            GetHttpClientRequestError(Instance, HttpClientReq, InTcpChannel, bOutOfTime, InstanceName);
                        }
                    }
                    return;
                }
            }
            /// <summary>
            /// Builds a request line for a request whose channel failed and adds it as a send
            /// message that carries an error text. Nothing is added unless the state names a TCP or
            /// TLS channel failure, a URI and a prefixed request type exist, and a notable item was
            /// seen.
            /// </summary>
            private void GetHttpClientRequestError(SipSession Instance, IStream HttpClientReq, IStream InTcpChannel, bool bOutOfTime, string RouteSvName)
            {
                string mapTransport = "";
                string mapAddress = "";
                // A port of -1 marks it as unknown and becomes "" when passed to AddMessage. Port
                // 0 is therefore still printed.
                int mapPort = -1;
                string localAddress = "";
                int localPort = -1;
                string inAddress;
                string inState = "";
                string requestType = "";
                string requestUri = "";
                string error = "";
                IStreamItem notable = null;
                string message = "";

                // The addresses come from the current property values of the TCP channel, decoded
                // into address and port.
                if (InTcpChannel != null)
                {
                    inAddress = InTcpChannel.GetProperty(m_InLocalTcpAddressProperty);
                    if (!string.IsNullOrEmpty(inAddress))
                    {
                        DecodeInAddress localInfo = new DecodeInAddress(inAddress);
                        localAddress = ((RtpAddressInfo)localInfo).Address;
                        localPort = ((RtpAddressInfo)localInfo).Port;
                    }
                    inAddress = InTcpChannel.GetProperty(m_InRemoteTcpAddressProperty);
                    if (!string.IsNullOrEmpty(inAddress))
                    {
                        DecodeInAddress mapInfo = new DecodeInAddress(inAddress);
                        mapAddress = ((RtpAddressInfo)mapInfo).Address;
                        mapPort = ((RtpAddressInfo)mapInfo).Port;
                    }
                }
                // Every matching property-set item overwrites the earlier one, so the last value
                // in item order wins for each field, the notable item included.
                foreach (IStreamItem Item in HttpClientReq.Items)
                {
                    if (Item.IsPropertySet)
                    {
                        if (Item.PropertyName.Equals("inState"))
                        {
                            inState = Item.PropertyValue;
                        }
                        else if (Item.PropertyName.Equals("requestUri"))
                        {
                            requestUri = Item.PropertyValue;
                        }
                        else if (Item.PropertyName.Equals("requestType"))
                        {
                            requestType = Item.PropertyValue;
                        }
                        else if (Item.PropertyName.Equals("secure"))
                        {
                            // Transport stays "" when no secure property was seen. Any value other
                            // than the true value maps to "tcp".
                            mapTransport = Item.PropertyValue.Equals(m_PropertyValueTrue) ? "tls" : "tcp";
                        }
                        else if (Item.PropertyName.Equals(m_PropertyNotable))
                        {
                            notable = Item;
                        }
                    }
                }
                // Only these two states produce an error. Any other state leaves error empty, and
                // then the message is not added.
                if (inState.Equals("HTTP_CLIENT_REQUEST_IN_STATE_TCP_CHANNEL_FAILED"))
                {
                    error = "Failed to establish TCP channel";
                }
                else if (inState.Equals("HTTP_CLIENT_REQUEST_IN_STATE_TLS_CHANNEL_FAILED"))
                {
                    error = "Failed to establish TLS channel";
                }
                if (!string.IsNullOrEmpty(error) && !string.IsNullOrEmpty(requestUri) && requestType.StartsWith("HTTP_REQUEST_TYPE_") && notable != null)
                {
                    // The request type prefix is stripped to give the method. For example, type
                    // "HTTP_REQUEST_TYPE_GET" with URI "/a" gives "GET /a HTTP/1.1".
                    message = requestType.Substring("HTTP_REQUEST_TYPE_".Length) + " " + requestUri + " HTTP/1.1";
                    byte[] binaryData = Encoding.ASCII.GetBytes(message);
                    // The entry is placed at the notable item's timestamp and order id, with
                    // member id 0 and the direction flag false, which the channel readers use for
                    // sent data.
                    Instance.AddMessage(notable.Timestamp, notable.OrderId, 0, false, binaryData, mapTransport, mapAddress, mapPort >= 0 ? mapPort.ToString() : "", localAddress, localPort >= 0 ? localPort.ToString() : "", HttpClientReq, notable, RouteSvName, error, bOutOfTime, false);
                }
            }
            /// <summary>
            /// Adds the send and receive items of a TLS channel as messages over "tls". It returns
            /// true if at least one item matched an enabled direction.
            /// </summary>
            private bool GetMessagesFromInTlsChannel(SipSession Instance, IStream InTlsChannel, int MemberId, bool bSend, bool bReceive, bool bOutOfTime, string NodeName)
            {
                string mapTransport = "tls";
                string mapAddress = "";
                int mapPort = -1;
                string localAddress = "";
                int localPort = -1;
                string inAddress;
                XzwoStream InTcpChannel;
                bool bFound = false;
                // Addresses can only be read from a TCP sink that is an XzwoStream. Without one,
                // no items are scanned at all and the result is false.
                InTcpChannel = InTlsChannel.GetDirectSinkStream(m_InTcpChannelStreamName) as XzwoStream;
                if (InTcpChannel != null)
                {
                    // The address is read once, from the channel's current property value, and the
                    // same address applies to every message of this channel.
                    inAddress = InTcpChannel.GetProperty(m_InLocalTcpAddressProperty);
                    if (!string.IsNullOrEmpty(inAddress))
                    {
                        DecodeInAddress localInfo = new DecodeInAddress(inAddress);
                        localAddress = ((RtpAddressInfo)localInfo).Address;
                        localPort = ((RtpAddressInfo)localInfo).Port;
                    }
                    inAddress = InTcpChannel.GetProperty(m_InRemoteTcpAddressProperty);
                    if (!string.IsNullOrEmpty(inAddress))
                    {
                        DecodeInAddress mapInfo = new DecodeInAddress(inAddress);
                        mapAddress = ((RtpAddressInfo)mapInfo).Address;
                        mapPort = ((RtpAddressInfo)mapInfo).Port;
                    }
                    foreach (IStreamItem MessageItem in InTlsChannel.Items)
                    {
                        if (MessageItem.IsMessage && MessageItem.Buffer != null)
                        {
                            // Receive is tested before send, so an item whose message starts with
                            // both prefixes counts as received. Items with a null buffer are
                            // skipped.
                            if (bReceive && MessageItem.Message.StartsWith(m_MessageInTlsChannelImpReceiveBytes))
                            {
                                bFound = true;
                                Instance.AddMessage(MessageItem.Timestamp, MessageItem.OrderId, MemberId, true, MessageItem.Buffer, mapTransport, mapAddress, mapPort >= 0 ? mapPort.ToString() : "", localAddress, localPort >= 0 ? localPort.ToString() : "", InTlsChannel, MessageItem, NodeName, null, bOutOfTime, false);
                            }
                            else if (bSend && MessageItem.Message.StartsWith(m_MessageInTlsChannelImpSendBytes))
                            {
                                bFound = true;
                                Instance.AddMessage(MessageItem.Timestamp, MessageItem.OrderId, MemberId, false, MessageItem.Buffer, mapTransport, mapAddress, mapPort >= 0 ? mapPort.ToString() : "", localAddress, localPort >= 0 ? localPort.ToString() : "", InTlsChannel, MessageItem, NodeName, null, bOutOfTime, false);
                            }
                        }
                    }
                }
                return bFound;
            }
            /// <summary>
            /// Works like the plain TLS reader, but reassembles buffers frame by frame for each
            /// direction and adds a message only once a whole HTTP message is complete.
            /// </summary>
            private bool GetMessagesFromInsTlsChannel(SipSession Instance, IStream InsTlsChannel, int MemberId, bool bSend, bool bReceive, bool bOutOfTime, string NodeName)
            {
                string mapTransport = "tls";
                string mapAddress = "";
                int mapPort = -1;
                string localAddress = "";
                int localPort = -1;
                string inAddress;
                XzwoStream InTcpChannel;
                bool bFound = false;
                // Separate assemblers keep interleaved send and receive frames from mixing. Each
                // one is created lazily on its first frame.
                HttpMessageProcessing receiveMessageProcessing = null;
                HttpMessageProcessing sendMessageProcessing = null;
                InTcpChannel = InsTlsChannel.GetDirectSinkStream(m_InTcpChannelStreamName) as XzwoStream;
                if (InTcpChannel != null)
                {
                    inAddress = InTcpChannel.GetProperty(m_InLocalTcpAddressProperty);
                    if (!string.IsNullOrEmpty(inAddress))
                    {
                        DecodeInAddress localInfo = new DecodeInAddress(inAddress);
                        localAddress = ((RtpAddressInfo)localInfo).Address;
                        localPort = ((RtpAddressInfo)localInfo).Port;
                    }
                    inAddress = InTcpChannel.GetProperty(m_InRemoteTcpAddressProperty);
                    if (!string.IsNullOrEmpty(inAddress))
                    {
                        DecodeInAddress mapInfo = new DecodeInAddress(inAddress);
                        mapAddress = ((RtpAddressInfo)mapInfo).Address;
                        mapPort = ((RtpAddressInfo)mapInfo).Port;
                    }
                    foreach (IStreamItem MessageItem in InsTlsChannel.Items)
                    {
                        if (MessageItem.IsMessage && MessageItem.Buffer != null)
                        {
                            if (bReceive && MessageItem.Message.StartsWith(m_MessageInsTlsChannelImpReceiveBytes))
                            {
                                bFound = true;
                                if (receiveMessageProcessing == null)
                                {
                                    receiveMessageProcessing = new HttpMessageProcessing();
                                }
                                // Frames accumulate in the assembler until it reports Finished.
                                // Until then nothing is added, although the item already counts as
                                // found.
                                receiveMessageProcessing.ProcessFrame(MessageItem.Buffer);
                                if (receiveMessageProcessing.Finished)
                                {
                                    // The message takes the timestamp and order id of the frame
                                    // that completed it. On an assembly error, only that last
                                    // frame's raw buffer is added, not the earlier frames.
                                    Instance.AddMessage(MessageItem.Timestamp, MessageItem.OrderId, MemberId, true, receiveMessageProcessing.Error ? MessageItem.Buffer : receiveMessageProcessing.Result, mapTransport, mapAddress, mapPort >= 0 ? mapPort.ToString() : "", localAddress, localPort >= 0 ? localPort.ToString() : "", InsTlsChannel, MessageItem, NodeName, null, bOutOfTime, false);
                                    // Dropping the assembler makes the next frame start a new
                                    // message.
                                    receiveMessageProcessing = null;
                                }
                            }
                            else if (bSend && MessageItem.Message.StartsWith(m_MessageInsTlsChannelImpSendBytes))
                            {
                                bFound = true;
                                if (sendMessageProcessing == null)
                                {
                                    sendMessageProcessing = new HttpMessageProcessing();
                                }
                                sendMessageProcessing.ProcessFrame(MessageItem.Buffer);
                                if (sendMessageProcessing.Finished)
                                {
                                    Instance.AddMessage(MessageItem.Timestamp, MessageItem.OrderId, MemberId, false, sendMessageProcessing.Error ? MessageItem.Buffer : sendMessageProcessing.Result, mapTransport, mapAddress, mapPort >= 0 ? mapPort.ToString() : "", localAddress, localPort >= 0 ? localPort.ToString() : "", InsTlsChannel, MessageItem, NodeName, null, bOutOfTime, false);
                                    sendMessageProcessing = null;
                                }
                            }
                        }
                    }
                }
                // A message still unfinished at the end of the items is never added, yet bFound is
                // true. The caller therefore records no failure entry for it.
                return bFound;
            }
            /// <summary>
            /// Adds the send and receive items of a bare TCP channel as "tcp" messages. The
            /// addresses are tracked along the item sequence rather than read once at the start.
            /// </summary>
            private bool GetMessagesFromInTcpChannel(SipSession Instance, IStream InTcpChannel, int MemberId, bool bSend, bool bReceive, bool bOutOfTime, string NodeName)
            {
                string mapTransport = "tcp";
                string mapAddress = "";
                int mapPort = -1;
                string localAddress = "";
                int localPort = -1;
                bool bFound = false;
                // Address properties are applied in item order, so each message carries the
                // addresses set before it. Messages that come before the first address item get
                // empty addresses and ports.
                foreach (IStreamItem MessageItem in InTcpChannel.Items)
                {
                    if (MessageItem.IsMessage && MessageItem.Buffer != null)
                    {
                        if (bReceive && MessageItem.Message.StartsWith(m_MessageInTcpChannelDoReceiveBytes))
                        {
                            bFound = true;
                            Instance.AddMessage(MessageItem.Timestamp, MessageItem.OrderId, MemberId, true, MessageItem.Buffer, mapTransport, mapAddress, mapPort >= 0 ? mapPort.ToString() : "", localAddress, localPort >= 0 ? localPort.ToString() : "", InTcpChannel, MessageItem, NodeName, null, bOutOfTime, false);
                        }
                        else if (bSend && MessageItem.Message.StartsWith(m_MessageInTcpChannelDoSendBytes))
                        {
                            bFound = true;
                            Instance.AddMessage(MessageItem.Timestamp, MessageItem.OrderId, MemberId, false, MessageItem.Buffer, mapTransport, mapAddress, mapPort >= 0 ? mapPort.ToString() : "", localAddress, localPort >= 0 ? localPort.ToString() : "", InTcpChannel, MessageItem, NodeName, null, bOutOfTime, false);
                        }
                    }
                    else if (MessageItem.IsPropertySet && !string.IsNullOrEmpty(MessageItem.PropertyValue))
                    {
                        if (m_InLocalTcpAddressProperty.Equals(MessageItem.PropertyName))
                        {
                            DecodeInAddress localInfo = new DecodeInAddress(MessageItem.PropertyValue);
                            localAddress = ((RtpAddressInfo)localInfo).Address;
                            localPort = ((RtpAddressInfo)localInfo).Port;
                        }
                        else if (m_InRemoteTcpAddressProperty.Equals(MessageItem.PropertyName))
                        {
                            DecodeInAddress mapInfo = new DecodeInAddress(MessageItem.PropertyValue);
                            mapAddress = ((RtpAddressInfo)mapInfo).Address;
                            mapPort = ((RtpAddressInfo)mapInfo).Port;
                        }
                    }
                }
                return bFound;
            }
            #endregion http messages

            #region tel sig tp helper
            /// <summary>
            /// Finds the transport flow that a SIP transport component had linked at MaxTimestamp
            /// and reads its remote and local addresses. All outputs are "" when the component, its
            /// flows stream or a flow link is missing.
            /// </summary>
            private void GetAddressesFromSipTpComponent(IStream Component, ulong MaxTimestamp, out string Address, out string Port, out string Transport, out string LocalAddress, out string LocalPort)
            {
                Address = "";
                Port = "";
                Transport = "";
                LocalAddress = "";
                LocalPort = "";
                if (Component != null)
                {
                    IStream FlowsStream = Component.GetDirectSinkStream(m_SipTpComponentFlowsStreamName);
                    IStream FlowStream = null;
                    if (FlowsStream != null)
                    {
                        foreach (IStreamItem Item in FlowsStream.Items)
                        {
                            // Items are assumed to be in time order, and the scan stops at the
                            // first item later than MaxTimestamp. With MaxTimestamp 0, any item
                            // with a nonzero timestamp ends the scan.
                            if (Item.Timestamp > MaxTimestamp)
                            {
                                break;
                            }
                            // Each later link to a flow replaces the earlier one, so the flow
                            // linked last by that time is used.
                            if (Item.IsLinkSink && Item.LinkedStream != null && Item.LinkedStream.Name.Equals(m_SipTpFlowStreamName))
                            {
                                FlowStream = Item.LinkedStream;
                            }
                        }
                    }
                    if (FlowStream != null)
                    {
                        GetAddressesFromSipTpFLow(FlowStream, MaxTimestamp, out Address, out Port, out Transport, out LocalAddress, out LocalPort);
                    }
                }
            }

            /// <summary>
            /// Reads remote address, port and transport, plus local address and port, from extended
            /// property items of a flow. Later items overwrite earlier values, and MaxTimestamp 0
            /// means there is no limit.
            /// </summary>
            private void GetAddressesFromSipTpFLow(IStream Flow, ulong MaxTimestamp, out string Address, out string Port, out string Transport, out string LocalAddress, out string LocalPort)
            {
                Address = "";
                Port = "";
                Transport = "";
                LocalAddress = "";
                LocalPort = "";
                foreach (IStreamItem FlowItem in Flow.Items)
                {
                    if (MaxTimestamp != 0 && FlowItem.Timestamp > MaxTimestamp)
                    {
                        // Returning early keeps the values gathered so far, which gives the flow's
                        // addresses as of MaxTimestamp.
                        return;
                    }
                    if (FlowItem.IsPropertySetExtended)
                    {
                        if (m_PropertySipTpRemoteAddress.Equals(FlowItem.PropertyName))
                        {
                            // The value is split into parts and each part into key and value at
                            // '='. For example, "k=v" sets the field for key k to v, while for
                            // "k=v=w" only v is kept. Parts without '=' are ignored.
                            foreach (string PropertyPart in FlowItem.PropertyValue.Split(PropertyExtendedSeparator))
                            {
                                string[] PropertyPartSplit = PropertyPart.Split('=');
                                if (PropertyPartSplit.Length > 1)
                                {
                                    if (m_PropertyAddressInAddress.Equals(PropertyPartSplit[0]))
                                    {
                                        Address = PropertyPartSplit[1];
                                    }
                                    else if (m_PropertyAddressPort.Equals(PropertyPartSplit[0]))
                                    {
                                        Port = PropertyPartSplit[1];
                                    }
                                    else if (m_PropertyAddressTransport.Equals(PropertyPartSplit[0]))
                                    {
                                        Transport = PropertyPartSplit[1];
                                    }
                                }
                            }
                        }
                        // This is tested separately from the remote address property. The local
                        // address has no transport field, so Transport comes only from the remote
                        // address.
                        if (m_PropertySipTpLocalAddress.Equals(FlowItem.PropertyName))
                        {
                            foreach (string PropertyPart in FlowItem.PropertyValue.Split(PropertyExtendedSeparator))
                            {
                                string[] PropertyPartSplit = PropertyPart.Split('=');
                                if (PropertyPartSplit.Length > 1)
                                {
                                    if (m_PropertyAddressInAddress.Equals(PropertyPartSplit[0]))
                                    {
                                        LocalAddress = PropertyPartSplit[1];
                                    }
                                    else if (m_PropertyAddressPort.Equals(PropertyPartSplit[0]))
                                    {
                                        LocalPort = PropertyPartSplit[1];
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Climbs to the topmost session proposal above the given one and returns the input
            /// itself when there is none above it.
            /// </summary>
            private IStream GetUpperTelSessionProposal(IStream ProposalStream)
            {
                IStream UpperStream = ProposalStream;
                IStream StreamToWalk = ProposalStream;
                List<IStream> WalkedStreams = new List<IStream>();
                while (StreamToWalk != null)
                {
                    // The visited list stops the walk if the links form a cycle. The last proposal
                    // found before the repeat is returned.
                    if (WalkedStreams.Contains(StreamToWalk))
                    {
                        break;
                    }
                    WalkedStreams.Add(StreamToWalk);
                    IStream StreamToContinue = null;
                    // The first source-link item whose linked stream has a session proposal as a
                    // direct source decides the next step. Later items are not checked.
                    foreach (IStreamItem StreamItem in StreamToWalk.Items)
                    {
                        if (StreamItem.IsLinkSource && StreamItem.LinkedStream != null)
                        {
                            IStream UpperProposalStream = StreamItem.LinkedStream.GetDirectSourceStream(m_TelSessionProposalStreamName);
                            if (UpperProposalStream != null)
                            {
                                UpperStream = UpperProposalStream;
                                StreamToContinue = UpperProposalStream;
                                break;
                            }
                        }
                    }
                    StreamToWalk = StreamToContinue;
                }
                return UpperStream;
            }

            /// <summary>
            /// Reads the map result of the static NAT mapping behind a flow creation attempt. It
            /// returns null when any link on the path is missing.
            /// </summary>
            private string MapStaticTryGetNatTraversalError(IStream FlowAcquireStream)
            {
                string Error = null;
                IStream TryCreateFlowStream = FlowAcquireStream.GetDirectSinkStream(m_SipTpComponentFlowsTryCreateFlowStreamName);
                if (TryCreateFlowStream != null)
                {
                    IStream InTcpChannelStream = TryCreateFlowStream.GetDirectSinkStream(m_InTcpChannelStreamName);
                    // The TCP channel is taken directly or, failing that, from under the TLS
                    // channel kind that is a direct sink.
                    if (InTcpChannelStream == null)
                    {
                        IStream InsTlsChannelStream = TryCreateFlowStream.GetDirectSinkStream(m_InsTlsChannelStreamName);
                        if (InsTlsChannelStream != null)
                        {
                            InTcpChannelStream = InsTlsChannelStream.GetDirectSinkStream(m_InTcpChannelStreamName);
                        }
                    }
                    // A TCP channel found by either route decides the path. The UDP path is tried
                    // only when neither route gives a TCP channel.
                    if (InTcpChannelStream != null)
                    {
                        IStream InMapStaticTcpChannelStream = InTcpChannelStream.GetDirectSinkStream(m_InMapStaticTcpChannelStreamName);
                        if (InMapStaticTcpChannelStream != null)
                        {
                            IStream InMapStaticTcpStream = InMapStaticTcpChannelStream.GetDirectSinkStream(m_InMapStaticTcpStreamName);
                            if (InMapStaticTcpStream != null)
                            {
                                Error = InMapStaticTcpStream.GetProperty(m_InMapStaticMapResultProperty);
                            }
                        }
                    }
                    else
                    {
                        IStream InUdpChannelStream = TryCreateFlowStream.GetDirectSinkStream(m_InUdpChannelStreamName);
                        if (InUdpChannelStream != null)
                        {
                            IStream InMapStaticUdpChannelStream = InUdpChannelStream.GetDirectSinkStream(m_InMapStaticUdpChannelStreamName);
                            if (InMapStaticUdpChannelStream != null)
                            {
                                IStream InMapStaticUdpStream = InMapStaticUdpChannelStream.GetDirectSinkStream(m_InMapStaticUdpStreamName);
                                if (InMapStaticUdpStream != null)
                                {
                                    Error = InMapStaticUdpStream.GetProperty(m_InMapStaticMapResultProperty);
                                }
                            }
                        }
                    }
                }
                return Error;
            }

            /// <summary>
            /// Returns the comment of the object record that feeds a stream, or "" when there is no
            /// record or no comment property.
            /// </summary>
            private string GetObjectRecordName(IStream Stream)
            {
                string Name = "";
                IStream CsObjectRecordStream = Stream.GetDirectSourceStream(m_CsObjectRecordStreamName);
                if (CsObjectRecordStream != null)
                {
                    foreach (IStreamItem Item in CsObjectRecordStream.Items)
                    {
                        // The first comment property-set item wins, unlike the address readers,
                        // where the last value wins.
                        if (Item.IsPropertySet && Item.PropertyName.Equals(m_PropertyCsObjectRecordComment))
                        {
                            Name = Item.PropertyValue;
                            break;
                        }
                    }
                }
                return Name;
            }

            /// <summary>
            /// Resolves the name of the SIP stack that owns a transaction, going through its
            /// transaction component. It gives "" if either link is missing.
            /// </summary>
            private string GetObjectRecordNameForTransaction(IStream TransactionStream)
            {
                string Name = "";
                IStream SipTaStream = TransactionStream.GetDirectSourceStream(m_SipTaComponentStreamName);
                if (SipTaStream != null)
                {
                    IStream SipStStackStream = SipTaStream.GetDirectSourceStream(m_SipStStackStreamName);
                    if (SipStStackStream != null)
                    {
                        Name = GetObjectRecordName(SipStStackStream);
                    }
                }
                return Name;
            }

            /// <summary>
            /// Follows the dialog proposal up through the SIP UA stack and the telephony SIP stack
            /// to the telephony stack, and names the topmost stack above it. Any missing link gives
            /// "".
            /// </summary>
            private string GetStackNameFromSipUaDialogProposal(IStream SipuaDialogProposalStream)
            {
                string Name = "";
                IStream TelStackStream = null;

                IStream SipuaStackStream = SipuaDialogProposalStream.GetDirectSourceStream(m_SipUaStackStreamName);
                if (SipuaStackStream != null)
                {
                    IStream TelSipStackStream = SipuaStackStream.GetDirectSourceStream(m_TelSipStackName);
                    if (TelSipStackStream != null)
                    {
                        TelStackStream = TelSipStackStream.GetDirectSourceStream(m_TelStackStreamName);
                        if (TelStackStream != null)
                        {
                            TelStackStream = GetUpperTelStack(TelStackStream);
                            Name = GetObjectRecordName(TelStackStream);
                        }
                    }
                }
                return Name;
            }

            /// <summary>
            /// Names the stack that owns a SIP dialog. It climbs UA dialog, UA session, telephony
            /// SIP session and telephony session, and at the first missing level falls back to the
            /// stack chain of the last level reached.
            /// </summary>
            private string GetStackNameFromSipDiDialog(IStream SipDiDialogStream)
            {
                string Name = "";
                IStream TelStackStream = null;

                IStream SipUaDialogStream = SipDiDialogStream.GetDirectSourceStream(m_SipUaDialogStreamName);
                // A dialog without a UA dialog belongs to a route or a proxy leg. Its SIP stack
                // record name is returned without climbing to an upper telephony stack.
                if (SipUaDialogStream == null)
                {
                    IStream SipstStackStream = null;
                    IStream SipRtPlainRouteStream = SipDiDialogStream.GetDirectSourceStream(m_SipRtPlainRouteStreamName);
                    if (SipRtPlainRouteStream != null)
                    {
                        SipstStackStream = SipRtPlainRouteStream.GetDirectSinkStream(m_SipStStackStreamName);
                    }
                    else
                    {
                        IStream SippxLegStream = SipDiDialogStream.GetDirectSourceStream(m_SippxLegStreamName);
                        if (SippxLegStream != null)
                        {
                            SipstStackStream = GetSipstStackFromSippxLeg(SippxLegStream);
                        }
                    }
                    // An empty name results when the plain route has no stack sink or the proxy
                    // leg cannot be matched.
                    if (SipstStackStream == null)
                    {
                        return Name;
                    }
                    Name = GetObjectRecordName(SipstStackStream);
                    return Name;
                }

                // Each of the following three fallbacks returns right away with whatever name its
                // chain yields, possibly "", without trying the deeper levels.
                IStream SipUaSessionStream = SipUaDialogStream.GetDirectSourceStream(m_SipUaSessionStreamName);
                if (SipUaSessionStream == null)
                {
                    IStream SipUaStackStream = SipUaDialogStream.GetDirectSourceStream(m_SipUaStackStreamName);
                    if (SipUaStackStream != null)
                    {
                        IStream TelSipStackStream = SipUaStackStream.GetDirectSourceStream(m_TelSipStackName);
                        if (TelSipStackStream != null)
                        {
                            TelStackStream = TelSipStackStream.GetDirectSourceStream(m_TelStackStreamName);
                            if (TelStackStream != null)
                            {
                                TelStackStream = GetUpperTelStack(TelStackStream);
                                Name = GetObjectRecordName(TelStackStream);
                            }
                        }
                    }
                    return Name;
                }

                IStream TelSipSessionStream = SipUaSessionStream.GetDirectSourceStream(m_TelSipSessionStreamName);
                if (TelSipSessionStream == null)
                {
                    IStream SipUaStackStream = SipUaSessionStream.GetDirectSourceStream(m_SipUaStackStreamName);
                    if (SipUaStackStream != null)
                    {
                        IStream TelSipStackStream = SipUaStackStream.GetDirectSourceStream(m_TelSipStackName);
                        if (TelSipStackStream != null)
                        {
                            TelStackStream = TelSipStackStream.GetDirectSourceStream(m_TelStackStreamName);
                            if (TelStackStream != null)
                            {
                                TelStackStream = GetUpperTelStack(TelStackStream);
                                Name = GetObjectRecordName(TelStackStream);
                            }
                        }
                    }
                    return Name;
                }

                IStream TelSessionStream = TelSipSessionStream.GetDirectSourceStream(m_TelSessionStreamName);
                if (TelSessionStream == null)
                {
                    IStream TelSipStackStream = TelSipSessionStream.GetDirectSourceStream(m_TelSipStackName);
                    if (TelSipStackStream != null)
                    {
                        TelStackStream = TelSipStackStream.GetDirectSourceStream(m_TelStackStreamName);
                        if (TelStackStream != null)
                        {
                            TelStackStream = GetUpperTelStack(TelStackStream);
                            Name = GetObjectRecordName(TelStackStream);
                        }
                    }
                    return Name;
                }
                // The stack is searched in order: first through the Teams session's tenant, then
                // through the proposal, Teams proposal, listener and tenant chain, and finally
                // directly from the session.
                IStream TelTeamsSessionStream = TelSessionStream.GetDirectSourceStream(m_TelTeamsSessionStreamName);
                if (TelTeamsSessionStream != null)
                {
                    IStream TelTeamsTenantStream = TelTeamsSessionStream.GetDirectSourceStream(m_TelTeamsTenantStreamName);
                    if (TelTeamsTenantStream != null)
                    {
                        TelStackStream = TelTeamsTenantStream.GetDirectSourceStream(m_TelStackStreamName);
                    }
                }
                // This path is used when the session has no Teams session or that session has no
                // tenant with a stack.
                if (TelStackStream == null)
                {
                    IStream TelSessionProposalStream = TelSessionStream.GetDirectSinkStream(m_TelSessionProposalStreamName);
                    if (TelSessionProposalStream != null)
                    {
                        IStream TelTeamsSessionProposalStream = TelSessionProposalStream.GetDirectSourceStream(m_TelTeamsSessionProposalStreamName);
                        if (TelTeamsSessionProposalStream != null)
                        {
                            IStream TelTeamsSessionListenerStream = TelTeamsSessionProposalStream.GetDirectSourceStream(m_TelTeamsSessionListenerStreamName);
                            if (TelTeamsSessionListenerStream != null)
                            {
                                IStream TelTeamsTenantStream = TelTeamsSessionListenerStream.GetDirectSourceStream(m_TelTeamsTenantStreamName);
                                if (TelTeamsTenantStream != null)
                                {
                                    TelStackStream = TelTeamsTenantStream.GetDirectSourceStream(m_TelStackStreamName);
                                }
                            }
                        }
                    }
                }

                if (TelStackStream == null)
                {
                    TelStackStream = TelSessionStream.GetDirectSourceStream(m_TelStackStreamName);
                }

                if (TelStackStream == null)
                {
                    return Name;
                }

                // Whichever path found the stack, the name comes from the topmost stack reached
                // from it.
                TelStackStream = GetUpperTelStack(TelStackStream);
                Name = GetObjectRecordName(TelStackStream);

                return Name;
            }

            /// <summary>
            /// Finds the SIP stack on the proxy stack side that matches the leg, primary or
            /// secondary. It returns null if the leg belongs to neither annotated leg of its dialog,
            /// or if any link is missing.
            /// </summary>
            private IStream GetSipstStackFromSippxLeg(IStream SippxLeg)
            {
                IStream SipStStackStream = null;
                XzwoStream SippxDialogStream;
                string PrimaryStackSideAnnotation = null;
                SippxDialogStream = SippxLeg.GetDirectSourceStream(m_SippxDialogStreamName) as XzwoStream;
                if (SippxDialogStream != null)
                {
                    // Both lookups compare by reference. The primary leg is checked first, so a
                    // stream annotated as both legs is treated as primary.
                    if (SippxDialogStream.GetDirectSinkStream(m_SippxLegStreamName, m_SippxPrimaryLegAnnotation) == SippxLeg)
                    {
                        // This variable holds whichever stack side annotation matches the leg,
                        // secondary included.
                        PrimaryStackSideAnnotation = m_SippxPrimaryStackSideAnnotation;
                    }
                    else if (SippxDialogStream.GetDirectSinkStream(m_SippxLegStreamName, m_SippxSecondaryLegAnnotation) == SippxLeg)
                    {
                        PrimaryStackSideAnnotation = m_SippxSecondaryStackSideAnnotation;
                    }
                    if (PrimaryStackSideAnnotation != null)
                    {
                        XzwoStream SippxStackStream = SippxDialogStream.GetDirectSourceStream(m_SippxStackStreamName) as XzwoStream;
                        if (SippxStackStream != null)
                        {
                            IStream SippxStackSideStream = SippxStackStream.GetDirectSinkStream(m_SippxStackSideStreamName, PrimaryStackSideAnnotation);
                            if (SippxStackSideStream != null)
                            {
                                SipStStackStream = SippxStackSideStream.GetDirectSinkStream(m_SipStStackStreamName);
                            }
                        }
                    }
                }
                return SipStStackStream;
            }

            /// <summary>
            /// Names the topmost telephony stack above a signaling session, or returns "" when the
            /// session or its stack link is missing.
            /// </summary>
            private string GetTelStackNameFromTelSignalingSession(IStream TelSignalingSession)
            {
                string Name = "";
                IStream TelSessionStream = TelSignalingSession.GetDirectSourceStream(m_TelSessionStreamName);
                if (TelSessionStream == null)
                {
                    return Name;
                }
                IStream TelStackStream = TelSessionStream.GetDirectSourceStream(m_TelStackStreamName);
                if (TelStackStream == null)
                {
                    return Name;
                }
                TelStackStream = GetUpperTelStack(TelStackStream);
                Name = GetObjectRecordName(TelStackStream);
                return Name;
            }

            /// <summary>
            /// Climbs from a telephony stack to the highest stack reachable through policy stacks
            /// or registration update links. It returns the last stack reached, or the input when
            /// nothing lies above it.
            /// </summary>
            private IStream GetUpperTelStack(IStream TelStackStream)
            {
                List<IStream> WalkedStack = new List<IStream>();
                IStream LowerStack = TelStackStream;
                while (TelStackStream != null)
                {
                    // The walk also ends here when a Teams site link left the current stack
                    // unchanged, because that stack was already visited.
                    if (WalkedStack.Contains(TelStackStream))
                    {
                        break;
                    }
                    WalkedStack.Add(TelStackStream);
                    // A policy stack is preferred. Otherwise the path goes through the
                    // registration update link and then its registration stack.
                    IStream TelPolStackStream = TelStackStream.GetDirectSourceStream(m_TelPolStackStreamName);
                    if (TelPolStackStream == null)
                    {
                        TelPolStackStream = TelStackStream.GetDirectSourceStream(m_TelSipRegStackImpUpdateStreamName);
                        if (TelPolStackStream != null)
                        {
                            TelPolStackStream = TelPolStackStream.GetDirectSourceStream(m_TelSipRegStackStreamName);
                        }
                    }
                    if (TelPolStackStream != null)
                    {
                        // A policy stack without a telephony stack source yields null and ends the
                        // walk. The previous stack stays the result.
                        TelStackStream = TelPolStackStream.GetDirectSourceStream(m_TelStackStreamName);
                    }
                    else
                    {
                        // A stack fed by a Teams site is not climbed further. Otherwise the next
                        // stack is found with GetSourceStream rather than the direct lookup used
                        // elsewhere in this method.
                        if (TelStackStream.GetDirectSourceStream(m_TelTeamsSiteStreamName) == null)
                        {
                            TelStackStream = TelStackStream.GetSourceStream(m_TelStackStreamName);
                        }
                    }
                    // Only non-null steps are kept, so for example stack A leading to B, with
                    // nothing above B, returns B.
                    if (TelStackStream != null)
                    {
                        LowerStack = TelStackStream;
                    }
                }
                return LowerStack;
            }
            #endregion tel sig tp helper

            #region transactions
            /// <summary>
            /// Wraps the client and server SIP transactions linked from this stream's dialog
            /// transaction streams, keeping those created inside the time window. All client
            /// transactions come before all server transactions in the list.
            /// </summary>
            private List<SipTaTransaction> GetTransactionsDirect(ulong StartTimeStamp, ulong EndTimeStamp, string NodeName)
            {
                List<SipTaTransaction> transactions = new List<SipTaTransaction>();
                IStream ClientStream;
                foreach (IStream ClientTransactionStream in GetDirectSinkStreams(m_SipDiClientTransactionStreamName))
                {
                    // A start timestamp of 0 disables the lower bound, and otherwise the bound is
                    // inclusive.
                    if (StartTimeStamp == 0 || ClientTransactionStream.CreateTime >= StartTimeStamp)
                    {
                        // The upper bound has 10 units of slack and is inclusive for clients. With
                        // end 1000, a client transaction created at 1010 is kept, and 0 disables
                        // the bound.
                        if (EndTimeStamp == 0 || ClientTransactionStream.CreateTime <= EndTimeStamp + 10)
                        {
                            ClientStream = ClientTransactionStream.GetDirectSinkStream(m_SipTaClientTransactionStreamName);
                            if (ClientStream != null)
                            {
                                transactions.Add(new SipTaTransaction(ClientStream, NodeName));
                            }
                        }
                    }
                }
                IStream ServerStream;
                foreach (IStream ServerTransactionStream in GetDirectSinkStreams(m_SipDiServerTransactionStreamName))
                {
                    if (StartTimeStamp == 0 || ServerTransactionStream.CreateTime >= StartTimeStamp)
                    {
                        // For servers the bound is exclusive. With end 1000, a server transaction
                        // created at 1010 is dropped while one at 1009 is kept.
                        if (EndTimeStamp == 0 || ServerTransactionStream.CreateTime < EndTimeStamp + 10)
                        {
                            ServerStream = ServerTransactionStream.GetDirectSinkStream(m_SipTaServerTransactionStreamName);
                            if (ServerStream != null)
                            {
                                transactions.Add(new SipTaTransaction(ServerStream, NodeName));
                            }
                        }
                    }
                }
                return transactions;
            }

            /// <summary>
            /// Gathers the transactions behind every route update of a load balancer stack. Each
            /// plain route is limited to the lifetime of the update that linked it.
            /// </summary>
            private List<SipTaTransaction> GetTransactionsFromLoadBalancer(string NodeName)
            {
                List<SipTaTransaction> transactions = new List<SipTaTransaction>();
                // The foreach casts each sink to XzwoStream, so every update-routes sink must be
                // one, or an InvalidCastException is thrown.
                foreach (XzwoStream SipLbStackImpUpdateRoutesStream in GetDirectSinkStreams(m_SipLbStackImpUpdateRoutesStreamName))
                {
                    foreach (IStream SipRtRoutesStream in SipLbStackImpUpdateRoutesStream.GetDirectSinkStreams(m_SipRtRouteStreamName))
                    {
                        XzwoStream PlainRoutes = SipRtRoutesStream.GetDirectSinkStream(m_SipRtPlainRouteStreamName) as XzwoStream;
                        if (PlainRoutes == null)
                        {
                            // When there is no direct plain route, the rewriter route that sits in
                            // between is followed to reach it.
                            XzwoStream RoutesRewriter = SipRtRoutesStream.GetDirectSinkStream(m_AnSipRtRouteStreamName) as XzwoStream;
                            if (RoutesRewriter != null)
                            {
                                PlainRoutes = RoutesRewriter.GetDirectSinkStream(m_SipRtPlainRouteStreamName) as XzwoStream;
                            }
                        }
                        if (PlainRoutes != null)
                        {
                            // The window runs from the update stream's creation time to its
                            // EndTime, and GetTransactionsDirect treats an EndTime of 0 as
                            // unbounded. A plain route reached from several updates contributes
                            // its transactions once for each update.
                            transactions.AddRange(PlainRoutes.GetTransactionsDirect(SipLbStackImpUpdateRoutesStream.CreateTime, SipLbStackImpUpdateRoutesStream.EndTime, NodeName));
                        }
                    }
                }
                return transactions;
            }
            #endregion transactions
        }
    }
}
