/*
 * Answers questions about one trace stream by walking its links to related streams. It checks
 * whether RTP or T.38 traffic was recorded, pulls out RTP security setup, terminate identifiers
 * and SIP server transaction failures, and turns RTP send and receive streams into RtpSession
 * packet lists. Each query first checks m_Name against the stream-type name fields and then
 * follows GetDirectSinkStream(s) and GetDirectSourceStream(s) hops along a fixed chain of stream
 * types, stopping and returning a neutral result where a hop is missing. The private helpers chain
 * together: MNS session to transport components, transport component to RTP or UDPTL sessions,
 * negotiated state to RTP sessions. Every scan reads Items, which hands back a copy, so the stream
 * can keep growing during a scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ralroRel
{
    /// <summary>
    /// Class defining trace stream hierarchy model.
    /// </summary>
    public partial class Streams
    {
        private partial class XzwoStream : IStream
        {
            /// <summary>
            /// Determines whether RTP send and receive streams can be found.
            /// </summary>
            public bool HasRtpPackets(out bool bSend, out bool bReceive)
            {
                bSend = false;
                bReceive = false;

                // These lists stay null until a branch fills them. The T.38 list is only created
                // for a T.38 session or for names that resolve through transport components, and a
                // null list makes step d skip the T.38 scan.
                List<IStream> RtpReceiveStreams = null;
                List<IStream> RtpSendStreams = null;
                List<IStream> T38UdptlSessionStreams = null;
                // An RTP receive or send stream is its own only candidate. The opposite direction
                // gets an empty list, so only one of bReceive or bSend can come out true.
                if (m_Name.Equals(m_RtpReceiveStreamname))
                {
                    RtpSendStreams = new List<IStream>();
                    RtpReceiveStreams = new List<IStream>();
                    RtpReceiveStreams.Add(this);
                }
                else if (m_Name.Equals(m_RtpSendStreamname))
                {
                    RtpReceiveStreams = new List<IStream>();
                    RtpSendStreams = new List<IStream>();
                    RtpSendStreams.Add(this);
                }
                else if (m_Name.Equals(m_RtpSessionStreamName))
                {
                    // For an RTP session, every sink stream of each direction is collected through
                    // GetSinkStreams. The search is not limited to direct children.
                    RtpReceiveStreams = GetSinkStreams(m_RtpReceiveStreamname);
                    RtpSendStreams = GetSinkStreams(m_RtpSendStreamname);
                }
                else if (m_Name.Equals(m_T38UdptlSessionName))
                {
                    // A T.38 UDPTL session uses only the T.38 scan. The RTP lists are empty, so
                    // steps b and c find nothing.
                    RtpSendStreams = new List<IStream>();
                    RtpReceiveStreams = new List<IStream>();
                    T38UdptlSessionStreams = new List<IStream>();
                    T38UdptlSessionStreams.Add(this);
                }
                else
                {
                    // The remaining stream types are first reduced to a list of MNS transport
                    // components. The RTP and T.38 streams are then collected from those
                    // components.
                    List<IStream> Transports = null;

                    // A telephony SIP session reaches transports through each direct SIP UA
                    // session sink and that session's MNS session. SIP sessions without an MNS
                    // session add nothing.
                    if (m_Name.Equals(m_TelSipSessionStreamName))
                    {
                        List<IStream> SipSessions = GetDirectSinkStreams(m_SipUaSessionStreamName);
                        Transports = new List<IStream>();
                        foreach (XzwoStream SipSession in SipSessions)
                        {
                            XzwoStream MnsSession = (XzwoStream)SipSession.GetDirectSinkStream(m_MnsSessionStreamName);
                            if (MnsSession != null)
                            {
                                Transports.AddRange(MnsSession.GetTransportComponentsForMnsSession());
                            }
                        }
                        // An empty result becomes null, so the check after the branch chain
                        // returns false at once instead of scanning empty lists.
                        if (Transports.Count == 0)
                        {
                            Transports = null;
                        }
                    }
                    else if (m_Name.Equals(m_SipUaSessionStreamName))
                    {
                        // A SIP UA session has at most one MNS session to follow. If it has none,
                        // Transports stays null and the method returns false.
                        XzwoStream MnsSession = (XzwoStream)GetDirectSinkStream(m_MnsSessionStreamName);
                        if (MnsSession != null)
                        {
                            Transports = MnsSession.GetTransportComponentsForMnsSession();
                        }
                    }
                    else if (m_Name.Equals(m_TelUcmaSessionStreamName))
                    {
                        // A UCMA telephony session may reach its MNS sessions directly or through
                        // a BRC session (see GetMnsSessionFromTelUcmaSession). An empty list does
                        // not return early; it simply leads to empty scans and a false result.
                        List<IStream> MnsSessions = GetMnsSessionFromTelUcmaSession();
                        Transports = new List<IStream>();
                        foreach (XzwoStream MnsSession in MnsSessions)
                        {
                            Transports.AddRange(MnsSession.GetTransportComponentsForMnsSession());
                        }
                    }
                    else if (m_Name.Equals(m_TelWebRtcSessionStreamName))
                    {
                        // A WebRTC telephony session uses the same pattern, with
                        // GetMnsSessionFromTelWebRtcSession supplying MNS sessions found directly
                        // or under WebRTC MNS sessions.
                        List<IStream> MnsSessions = GetMnsSessionFromTelWebRtcSession();
                        Transports = new List<IStream>();
                        foreach (XzwoStream MnsSession in MnsSessions)
                        {
                            Transports.AddRange(MnsSession.GetTransportComponentsForMnsSession());
                        }
                    }
                    else if (m_Name.Equals(m_SscaNativeCallStreamName))
                    {
                        // A native call reaches transports over two direct hops, SIP UA session
                        // and then MNS session. A missing hop leaves Transports null.
                        XzwoStream SipSession = (XzwoStream)GetDirectSinkStream(m_SipUaSessionStreamName);
                        if (SipSession != null)
                        {
                            XzwoStream MnsSession = (XzwoStream)SipSession.GetDirectSinkStream(m_MnsSessionStreamName);
                            if (MnsSession != null)
                            {
                                Transports = MnsSession.GetTransportComponentsForMnsSession();
                            }
                        }
                    }
                    else if (m_Name.Equals(m_MnsSessionStreamName))
                    {
                        // An MNS session takes every transport component below it through
                        // GetSinkStreams, not through the handler walk used by
                        // GetTransportComponentsForMnsSession.
                        Transports = GetSinkStreams(m_MnsTransportComponentStreamName);
                    }
                    else if (m_Name.Equals(m_MnsTransportComponentStreamName))
                    {
                        // A transport component is its own single transport.
                        Transports = new List<IStream>();
                        Transports.Add(this);
                    }
                    else
                    {
                        // Any other stream type cannot carry media, so no flags are set.
                        return false;
                    }

                    if (Transports == null)
                    {
                        return false;
                    }

                    // All three lists are created here, so from this point on the T.38 scan in
                    // step d always runs for transport-based names.
                    RtpReceiveStreams = new List<IStream>();
                    RtpSendStreams = new List<IStream>();
                    T38UdptlSessionStreams = new List<IStream>();

                    foreach (XzwoStream Transport in Transports)
                    {
                        // RTP receive and send streams are the direct sinks of each RTP session on
                        // a transport. They are not deduplicated, which is harmless because steps
                        // b and c only test whether any matching message exists.
                        foreach (XzwoStream RtpSession in Transport.GetRtpSessionForTransport())
                        {
                            RtpReceiveStreams.AddRange(RtpSession.GetDirectSinkStreams(m_RtpReceiveStreamname));
                            RtpSendStreams.AddRange(RtpSession.GetDirectSinkStreams(m_RtpSendStreamname));
                        }

                        foreach(IStream T38UdptlSessionStream in Transport.GetT38UdptlSessionForTransport())
                        {
                            // Different transports can share a UDPTL session, so duplicates are
                            // skipped.
                            if (!T38UdptlSessionStreams.Contains(T38UdptlSessionStream))
                            {
                                T38UdptlSessionStreams.Add(T38UdptlSessionStream);
                            }
                        }
                    }
                }

                // b) Rtp receive from media stack?
                foreach (IStream Stream in RtpReceiveStreams)
                {
                    // The first receive-bytes message in any receive stream is enough. The inner
                    // break and the outer break below stop the scan as soon as bReceive is set.
                    foreach (IStreamItem Item in Stream.Items)
                    {
                        if (Item.IsMessage && Item.Message.StartsWith(m_RtpReceiveStreamReceiveBytes))
                        {
                            bReceive = true;
                            break;
                        }
                    }
                    // This break ends the outer loop too, so no further receive streams are read
                    // once one has shown a packet.
                    if (bReceive)
                    {
                        break;
                    }
                }

                // c) Rtp send from media stack?
                foreach (IStream Stream in RtpSendStreams)
                {
                    // Send streams get the same first-match scan, keyed on the send-bytes message
                    // prefix.
                    foreach (IStreamItem Item in Stream.Items)
                    {
                        if (Item.IsMessage && Item.Message.StartsWith(m_RtpSendStreamSendBytes))
                        {
                            bSend = true;
                            break;
                        }
                    }
                    if (bSend)
                    {
                        break;
                    }
                }

                // d) T.38 udptl receive or send data?
                if (!bSend || !bReceive)
                {
                    // T.38 messages can only add to the flags that the RTP scan left false. Each
                    // item is tested against the send prefix before the receive prefix.
                    if (T38UdptlSessionStreams != null)
                    {
                        foreach (IStream Stream in T38UdptlSessionStreams)
                        {
                            foreach (IStreamItem Item in Stream.Items)
                            {
                                // Only message items carry UDPTL send and receive markers.
                                // Property and link items are passed over.
                                if (Item.IsMessage)
                                {
                                    if (Item.Message.StartsWith(m_T38UdptlStreamProcessMessageSend))
                                    {
                                        bSend = true;
                                    }
                                    else if (Item.Message.StartsWith(m_T38UdptlStreamProcessMessageReceived))
                                    {
                                        bReceive = true;
                                    }
                                    // Once both directions are seen, the inner and outer loops
                                    // stop. While only one flag is set, every item of every UDPTL
                                    // stream is still read.
                                    if (bSend & bReceive)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (bSend & bReceive)
                            {
                                break;
                            }
                        }
                    }
                }

                // The method reports media if either direction was seen. The out parameters tell
                // the caller which direction, for example bSend true and bReceive false for a
                // stream with outgoing RTP only.
                return bSend | bReceive;
            }

            /// <summary>
            /// Collects relevant RTP secure setup information. Assumes stream is RtpReceive or RtpSend.
            /// </summary>
            public void GetRtpSecureSetup(List<IStreamItem> RtpSetup, List<IStreamItem> RtpSecSetup, List<IStreamItem> RolloverCounter)
            {
                // Other stream types leave the caller's three lists unchanged. The method only
                // ever appends to lists the caller owns, and never clears them.
                if (m_Name.Equals(m_RtpReceiveStreamname) || m_Name.Equals(m_RtpSendStreamname))
                {
                    // The secure setup property to collect depends on direction: the receive
                    // property for an RTP receive stream, the send property for an RTP send
                    // stream.
                    string SecSetupProperty = m_Name.Equals(m_RtpReceiveStreamname) ? m_PropertyRtpSecSetupReceiveRtp : m_PropertyRtpSecSetupSendRtp;
                    foreach (IStreamItem Item in Items)
                    {
                        // Rollover counters come from plain property sets. RTP setup and secure
                        // setup come only from extended property sets, so one property name is
                        // looked for in only one item kind.
                        if (Item.IsPropertySet)
                        {
                            if (m_PropertyRtpRoc.Equals(Item.PropertyName))
                            {
                                RolloverCounter.Add(Item);
                            }
                        }
                        else if (Item.IsPropertySetExtended)
                        {
                            // Every matching item is appended in stream order. A stream that
                            // changed its setup several times therefore adds several entries.
                            if (m_PropertyRtpSetup.Equals(Item.PropertyName))
                            {
                                RtpSetup.Add(Item);
                            }
                            else if (SecSetupProperty.Equals(Item.PropertyName))
                            {
                                RtpSecSetup.Add(Item);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Determines the identifier for an encoded media stream if this stream
            /// indicates a terminate operations.
            /// </summary>
            public string TerminateIdentifier
            {
                get
                {
                    // The terminate stream is this stream itself when its name matches. Otherwise
                    // it is each direct sink with the control-terminate name.
                    List<IStream> Streams = new List<IStream>();
                    string Identifier = null;
                    if (m_Name.Equals(m_CsControlTerminateStreamName))
                    {
                        Streams.Add(this);
                    }
                    else
                    {
                        // This replaces the empty list above with the direct sinks. When there are
                        // none, the loop does nothing and the result is null.
                        Streams = GetDirectSinkStreams(m_CsControlTerminateStreamName);
                    }
                    foreach (XzwoStream Stream in Streams)
                    {
                        foreach (IStreamItem Item in Stream.Items)
                        {
                            // An end item clears the identifier and stops reading that stream. A
                            // terminate stream that has already ended therefore contributes null.
                            if (Item.IsEnd)
                            {
                                Identifier = null;
                                break;
                            }
                            else if (Item.IsPropertySet && Item.PropertyName.Equals(m_PropertyControlTerminateIdentifier))
                            {
                                // A later property set overwrites an earlier one, so the last
                                // identifier before any end item wins.
                                Identifier = Item.PropertyValue;
                            }
                        }
                    }
                    // The value comes from the last stream read. For example, if stream A sets X
                    // and ends, and stream B then sets Y, the result is Y. If A sets X and B sets
                    // Y and then ends, the result is null.
                    return Identifier;
                }
            }

            /// <summary>
            /// Determines whether this stream is a Sip.ta.ServerTransaction and all direct source streams
            /// in the Sip.da type are missing. This indicates an empty server transaction which must be a failure.
            /// </summary>
            /// <returns><c>true</c> if this instance is final server transaction failure; otherwise, <c>false</c>.</returns>
            public bool IsFinalServerTransactionFailure
            {
                get
                {
                    // Only SIP server transaction streams can qualify. Every other stream type
                    // answers false.
                    if (!m_Name.Equals(m_SipTaServerTransactionStreamName))
                    {
                        return false;
                    }

                    // A linked dialog server transaction counts as active when the transaction
                    // method is INVITE or was never recorded. For any other method, the check
                    // continues to the early-auth walk below.
                    if (GetDirectSourceStream(m_SipDiServerTransactionStreamName) != null)
                    {
                        string Method = GetProperty(m_PropertySiptaServerTransactionMethod);
                        if (Method == null || m_RequestMethodInvite.Equals(Method))
                        {
                            // active SipServerTransaction, not empty
                            return false;
                        }
                    }

                    // The walk goes early server auth stream, then auth server cotransceiver, then
                    // database record. A missing hop means nothing else could have handled the
                    // request, so the transaction counts as a failure.
                    XzwoStream DiEarlyServerAuthStream = this.GetDirectSourceStream(m_SipDiEarlyServerAuth) as XzwoStream;
                    if (DiEarlyServerAuthStream == null)
                    {
                        // no early server auth stream
                        return true;
                    }

                    XzwoStream AuthServerCotransceiver = DiEarlyServerAuthStream.GetDirectSinkStream(m_SipAuthServerCotrans) as XzwoStream;
                    if (AuthServerCotransceiver == null)
                    {
                        // no auth server cotrans
                        return true;
                    }

                    XzwoStream AuthServerDatabaseRecord = AuthServerCotransceiver.GetDirectSinkStream(m_SipAuthServerDbRecord) as XzwoStream;
                    if (AuthServerDatabaseRecord == null)
                    {
                        // no auth server db record
                        return true;
                    }
                    // Another cotransceiver that shares the same database record and has its own
                    // dialog server transaction means the request was carried on by that
                    // cotransceiver, so this is not a failure.
                    foreach (XzwoStream Stream in AuthServerDatabaseRecord.GetDirectSourceStreams(m_SipAuthServerCotrans))
                    {
                        if (Stream != AuthServerCotransceiver)
                        {
                            if (Stream.GetDirectSourceStream(m_SipDiServerTransactionStreamName) != null)
                            {
                                // alternative cotrans with di server transaction
                                return false;
                            }
                        }
                    }
                    // The failure is reported when the whole auth chain exists but no other
                    // cotransceiver on the record has a dialog server transaction.
                    return true;
                }
            }

            /// <summary>
            /// Determines whether this stream is a Sip.ta.ServerTransaction and contains a reasonable
            /// options transaction failure indication. A transaction failure indication is a transaction
            /// with its first response code not being 200 OK. Reasonable requires the response code to be a
            /// failure code or the stream being notable which is true if there is a failure pattern matchin
            /// its content.
            /// </summary>
            /// <returns>The transaction failure information, or <c>null</c> if there is none.</returns>
            public TransactionFailureInfo OptionsTransactionFailure
            {
                get
                {
                    string Method = null;
                    string RequestDestination = null;
                    string ResponseCode = null;
                    string Comment = null;
                    string Name = null;

                    // Method, request destination and status code are taken from both plain and
                    // extended property sets. Later values overwrite earlier ones.
                    foreach (IStreamItem Item in Items)
                    {
                        if (Item.IsPropertySet || Item.IsPropertySetExtended)
                        {
                            if (Item.PropertyName.Equals(m_PropertySiptaServerTransactionMethod))
                            {
                                Method = Item.PropertyValue;
                            }
                            else if (Item.PropertyName.Equals(m_PropertySiptaRequestDestination))
                            {
                                RequestDestination = Item.PropertyValue;
                            }
                            else if (Item.PropertyName.Equals(m_PropertySiptaServerTransactionStatusCode))
                            {
                                // Once the stored code equals the OK code, later status codes are
                                // ignored. Otherwise each new code replaces the previous one, so a
                                // 200 followed by a 500 keeps the 200.
                                if (!m_ResponseCodeOK.Equals(ResponseCode))
                                {
                                    ResponseCode = Item.PropertyValue;
                                }
                            }
                        }
                    }

                    // The result is null when no method was seen, when there is no code and the
                    // stream is not notable, when a non-OPTIONS transaction has a code that does
                    // not start with 5, or when the code is OK. For example, OPTIONS with 404 goes
                    // on, INVITE with 404 returns null, and INVITE with 503 goes on.
                    if (Method == null || ((ResponseCode == null && !Notable) ||
                       ((!m_RequestMethodOptions.Equals(Method)) &&
                        (ResponseCode != null && !ResponseCode.StartsWith("5")) || m_ResponseCodeOK.Equals(ResponseCode))))
                    {
                        return null;
                    }

                    // The object record is reached over three source hops: transaction component,
                    // then stack, then object record. Any missing hop gives null.
                    XzwoStream TaStackStream = GetDirectSourceStream(m_SipTaComponentStreamName) as XzwoStream;
                    if (TaStackStream == null)
                    {
                        return null;
                    }
                    XzwoStream SiPStackStream = TaStackStream.GetDirectSourceStream(m_SipStStackStreamName) as XzwoStream;
                    if (SiPStackStream == null)
                    {
                        return null;
                    }
                    XzwoStream ObjectRecordStream = SiPStackStream.GetDirectSourceStream(m_CsObjectRecordStreamName) as XzwoStream;
                    if (ObjectRecordStream == null)
                    {
                        return null;
                    }

                    // The record's comment and name are the last values set on it. Both must be
                    // present to build a result.
                    foreach (IStreamItem Item in ObjectRecordStream.Items)
                    {
                        if (Item.IsPropertySet)
                        {
                            if (Item.PropertyName.Equals(m_PropertyCsObjectRecordComment))
                            {
                                Comment = Item.PropertyValue;
                            }
                            else if (Item.PropertyName.Equals(m_PropertyCsObjectRecordName))
                            {
                                Name = Item.PropertyValue;
                            }
                        }
                    }

                    // The address is left as an empty string when no request destination was
                    // recorded.
                    if (Comment != null && Name != null)
                    {
                        String Address = "";
                        // The destination property is decoded with the extended-property
                        // separator. The port is appended after a colon only when it is not empty,
                        // for example an address and port 5061 give the address followed by
                        // ":5061".
                        if (RequestDestination != null)
                        {
                            SipAddressInfo Destination =
                                new DecodeSipAddressInfo(RequestDestination, PropertyExtendedSeparator,
                                                        m_PropertyAddressInAddress,
                                                        m_PropertyAddressPort, m_PropertyAddressTransport);
                            Address = Destination.Address;
                            if (!String.IsNullOrEmpty(Destination.Port))
                            {
                                Address = Address + ":" + Destination.Port;
                            }
                        }

                        // The failure info keeps this stream as the reference stream, along with
                        // the record's name and comment, the method and the derived address.
                        return new TransactionFailureInfo(Name, Comment, Method, Address, this);
                    }

                    return null;
                }
            }

            /// <summary>
            /// Determines the final transaction failure for the stream. If it contains a transaction return the final failure.
            /// </summary>
            /// <returns>The final transaction.</returns>
            public TransactionFailureInfo FinalServerTransactionFailure
            {
                get
                {
                    string Method = null;
                    string Contact = null;
                    string ResponseCode = null;
                    string Comment = null;
                    string Name = null;

                    // The dialog proposal chain is walked through source streams up to the SIP
                    // stack. A missing link means there is no final failure to report.
                    XzwoStream DialogProposalStream = GetDirectSourceStream(m_SipDiDialogProposalStreamName) as XzwoStream;
                    if (DialogProposalStream == null)
                    {
                        return null;
                    }
                    XzwoStream SipDialogProposalStream = DialogProposalStream.GetDirectSourceStream(m_SipStDialogProposalStreamName) as XzwoStream;
                    if (SipDialogProposalStream == null)
                    {
                        return null;
                    }
                    XzwoStream SipStackStream = SipDialogProposalStream.GetDirectSourceStream(m_SipStStackStreamName) as XzwoStream;
                    if (SipStackStream == null)
                    {
                        return null;
                    }
                    XzwoStream ObjectStream = null;
                    // When a UA stack and a telephony SIP stack sit above the SIP stack, the
                    // object record is taken from the telephony session instead of the SIP stack.
                    XzwoStream SipUaStackStream = SipStackStream.GetDirectSourceStream(m_SipUaStackStreamName) as XzwoStream;
                    if (SipUaStackStream != null)
                    {
                        XzwoStream TelStackStream = SipUaStackStream.GetDirectSourceStream(m_TelSipStackName) as XzwoStream;
                        if (TelStackStream != null)
                        {
                            XzwoStream TelSessionStream = TelStackStream.GetDirectSourceStream(m_TelStackStreamName) as XzwoStream;
                            XzwoStream LoadBalancerStack = SipStackStream.GetDirectSourceStream(m_SipLbStackStreamName) as XzwoStream;
                            // A load balancer stack without a telephony session stream means a
                            // load-balancing session, which is never reported.
                            if (TelSessionStream == null && LoadBalancerStack != null)
                            {
                                // this is a load balancing session
                                return null;
                            }
                            if (TelSessionStream != null)
                            {
                                ObjectStream = TelSessionStream.GetDirectSourceStream(m_CsObjectRecordStreamName) as XzwoStream;

                            }
                        }
                    }
                    // If no telephony session record was found, the object record directly above
                    // the SIP stack is used. Without one there is no result.
                    if (ObjectStream == null)
                    {
                        ObjectStream = SipStackStream.GetDirectSourceStream(m_CsObjectRecordStreamName) as XzwoStream;
                        if (ObjectStream == null)
                        {
                            return null;
                        }
                    }
                    // The last comment and name set on the object record are kept.
                    foreach (IStreamItem Item in ObjectStream.Items)
                    {
                        if (Item.IsPropertySet)
                        {
                            if (Item.PropertyName.Equals(m_PropertyCsObjectRecordComment))
                            {
                                Comment = Item.PropertyValue;
                            }
                            else if (Item.PropertyName.Equals(m_PropertyCsObjectRecordName))
                            {
                                Name = Item.PropertyValue;
                            }
                        }
                    }
                    // Method, contact and status code come from this stream's plain property sets
                    // first. The message parsing below runs only when any of the three is still
                    // missing.
                    foreach (IStreamItem Item in Items)
                    {
                        if (Item.IsPropertySet)
                        {
                            if (Item.PropertyName.Equals(m_PropertySiptaServerTransactionMethod))
                            {
                                Method = Item.PropertyValue;
                            }
                            else if (Item.PropertyName.Equals(m_PropertySiptaServerTransactionContact))
                            {
                                Contact = Item.PropertyValue;
                            }
                            else if (Item.PropertyName.Equals(m_PropertySiptaServerTransactionStatusCode))
                            {
                                ResponseCode = Item.PropertyValue;
                            }
                        }
                    }
                    // When the parsing runs, it also overwrites ResponseCode from every response
                    // message, so the last response message wins even over a status code taken
                    // from properties.
                    if (Method == null || Contact == null || ResponseCode == null)
                    {
                        foreach (IStreamItem Item in Items)
                        {
                            if (Item.IsMessage)
                            {
                                if (Item.Message.StartsWith(m_MessageSipTaServerTransactionCreate) && Item.Buffer != null)
                                {
                                    // The buffer of the create message is read as UTF-8 text and
                                    // split on line feeds. Lines ending in a carriage return keep
                                    // it until the Contact handling below strips it.
                                    string[] Lines = Encoding.UTF8.GetString(Item.Buffer).Split('\n');
                                    if (Lines.Length > 0)
                                    {
                                        if (Method == null)
                                        {
                                            // The method is the first space-separated token of the
                                            // first line, or the whole line if it has no space.
                                            // For example, "INVITE sip:a SIP/2.0" gives "INVITE".
                                            int Pos = Lines[0].IndexOf(' ');
                                            Method = (Pos != -1) ? Lines[0].Substring(0, Pos) : Lines[0];
                                        }
                                        foreach (string Line in Lines)
                                        {
                                            if (Contact == null)
                                            {
                                                // The first line starting with the Contact header
                                                // prefix supplies the contact, minus the prefix and
                                                // any trailing carriage return. The break stops at
                                                // the first match.
                                                if (Line.StartsWith(m_HeaderContactPrefix))
                                                {
                                                    Contact = Line.Substring(m_HeaderContactPrefix.Length);
                                                    if (Contact.EndsWith("\r"))
                                                    {
                                                        Contact = Contact.Substring(0, Contact.Length - 1);
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (Item.Message.StartsWith(m_MessageSipTaServerTransactionResponse))
                                {
                                    // The code is the text after the response message prefix,
                                    // minus an optional opening parenthesis, up to the first
                                    // space. For example, "(486 Busy Here" gives "486".
                                    string Code = Item.Message.Substring(m_MessageSipTaServerTransactionResponse.Length);
                                    if (Code[0] == '(')
                                    {
                                        Code = Code.Substring(1);
                                    }
                                    int Pos = Code.IndexOf(' ');
                                    ResponseCode = (Pos != -1) ? Code.Substring(0, Pos) : Code;
                                }
                            }
                        }
                    }
                    // OPTIONS transactions are left to OptionsTransactionFailure. Here the object
                    // record name and comment, the method and the contact must all be known.
                    if (Comment != null && Name != null && Method != null && !Method.Equals(m_RequestMethodOptions) && Contact != null)
                    {
                        // A missing response code still counts as a failure. Only an OK code
                        // suppresses the result.
                        if (ResponseCode == null || !ResponseCode.Equals(m_ResponseCodeOK))
                        {
                            return new TransactionFailureInfo(Name, Comment, Method, Contact, this);
                        }
                    }

                    return null;
                }
            }

            /// <summary>
            /// Gets the name.
            /// </summary>
            /// <value>The name.</value>
            public String Name
            {
                get
                {
                    return m_Name;
                }
            }

            /// <summary>
            /// Gets the display name.
            /// </summary>
            /// <value>The display name.</value>
            public String DisplayName
            {
                get
                {
                    return m_DisplayName;
                }
            }


            /// <summary>
            /// Gets the group context.
            /// </summary>
            /// <value>The group context.</value>
            public String GroupContext
            {
                get
                {
                    return m_GroupContext;
                }
            }

            /// <summary>
            /// Gets the index.
            /// </summary>
            /// <value>The index.</value>
            public int ID
            {
                get
                {
                    return (int)m_Index;
                }
            }

            /// <summary>
            /// Gets the identifier.
            /// </summary>
            /// <value>The identifier.</value>
            public String UniqueIdentifier
            {
                get
                {
                    return m_UniqueIdentifier;
                }
            }

            /// <summary>
            /// Gets the time at which the stream was created
            /// </summary>
            /// <value>The create time.</value>
            public UInt64 CreateTime
            {
                get
                {
                    // A stream with no items reports 0. Otherwise the creation time is the
                    // timestamp of the first item.
                    if (m_Items.Count == 0)
                    {
                        return 0;
                    }
                    return m_Items[0].Timestamp;
                }
            }

            /// <summary>
            /// Gets the time at which the stream was ended
            /// </summary>
            /// <value>The end time.</value>
            public UInt64 EndTime
            {
                get
                {
                    // The end time is 0 until the stream has ended. After that it is the timestamp
                    // of the last item.
                    if (m_Items.Count == 0 || !m_Ended)
                    {
                        return 0;
                    }
                    return m_Items[m_Items.Count - 1].Timestamp;
                }
            }

            /// <summary>
            /// Gets a copy of the items.
            /// </summary>
            /// <value>The items.</value>
            public List<IStreamItem> Items
            {
                get
                {
                    List<IStreamItem> ItemsCopy = null;
                    // The list is copied while holding the m_Items lock. Callers iterate the
                    // snapshot, and items added afterwards do not change it.
                    lock (m_Items)
                    {
                        ItemsCopy = m_Items.ToList();
                    }
                    return ItemsCopy;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this <see cref="ralroRel.Streams.XzwoStream"/> is sig session.
            /// </summary>
            /// <value><c>true</c> if is sig session; otherwise, <c>false</c>.</value>
            public bool IsSigSession
            {
                get
                {
                    return m_SigSession;
                }
                set
                {
                    m_SigSession = value;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this <see cref="ralroRel.Streams.XzwoStream"/> is config object.
            /// </summary>
            /// <value><c>true</c> if is config object; otherwise, <c>false</c>.</value>
            public bool IsConfigObject
            {
                get
                {
                    return m_ConfigObject;
                }
                set
                {
                    m_ConfigObject = value;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this <see cref="ralroRel.Streams.XzwoStream"/> is config instance.
            /// </summary>
            /// <value><c>true</c> if is config instance; otherwise, <c>false</c>.</value>
            public bool IsConfigInstance
            {
                get
                {
                    return m_ConfigInstance;
                }
                set
                {
                    m_ConfigInstance = value;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this <see cref="ralroRel.Streams.XzwoStream"/> is transaction.
            /// </summary>
            /// <value><c>true</c> if is transaction; otherwise, <c>false</c>.</value>
            public bool IsTransaction
            {
                get
                {
                    return m_Transaction;
                }
                set
                {
                    m_Transaction = value;
                }
            }

            /// <summary>
            /// Gets a value indicating whether this <see cref="ralroRel.Streams.XzwoStream"/> is ended.
            /// </summary>
            /// <value><c>true</c> if ended; otherwise, <c>false</c>.</value>
            public bool Ended
            {
                get
                {
                    return m_Ended;
                }
            }

            /// <summary>
            /// Gets a value indicating whether this <see cref="ralroRel.Streams.XzwoStream"/> is notable.
            /// </summary>
            /// <value><c>true</c> if notable; otherwise, <c>false</c>.</value>
            public bool Notable
            {
                get
                {
                    return m_Notable;
                }
            }

            /// <summary>
            /// Gets a value indicating whether this <see cref="ralroRel.Streams.XzwoStream"/> was notable.
            /// </summary>
            /// <value><c>true</c> if notable; otherwise, <c>false</c>.</value>
            public bool WasNotable
            {
                get
                {
                    return m_WasNotable;
                }
            }

            /// <summary>
            /// Gets and sets the flag of the stream.
            /// </summary>
            /// <value>Stream flag.</value>
            public StreamFlag Flag
            {
                get
                {
                    return m_Flag;
                }
                set
                {
                    m_Flag = value;
                }
            }

            /// <summary>
            /// Determines whether this instance has a user assigned flag.
            /// </summary>
            /// <value>true if this instance is flag by user; otherwise, false.</value>
            public bool IsFlagByUser
            {
                get
                {
                    // A flag counts as user-assigned when it is set and differs from the flag
                    // derived from properties. If a user picks the same flag as the
                    // property-derived one, it reads as not user-assigned.
                    return m_Flag != StreamFlag.None && m_Flag != m_FlagByProperty;
                }
            }

            /// <summary>
            /// Finds the required sink stream with the specified name. The search is done in breath first search manner.
            /// This means a path with shorter length to the required stream will be returned.
            /// </summary>
            /// <param name="Name">Name of the required stream.</param>
            /// <returns>IStream.</returns>
            public IStream GetSinkStream(string Name)
            {
                // The visited list starts with this stream, so the search in the overload never
                // returns or re-enters the starting stream.
                List<IStream> Handled = new List<IStream>();
                Handled.Add(this);
                return GetSinkStream(Name, Handled);
            }

            /// <summary>
            /// Find MNS sessions assumes that this XzwoStream is of type telUcmaSession
            /// </summary>
            private List<IStream> GetMnsSessionFromTelUcmaSession()
            {
                List<IStream> MnsSessions = new List<IStream>();

                // Direct MNS session sinks are preferred. The BRC path below is only tried when
                // there are none.
                MnsSessions = GetDirectSinkStreams(m_MnsSessionStreamName);

                // The fallback goes BRC session, then BRC MNS session, then its MNS sessions. A
                // missing hop leaves the empty direct result in place.
                if (MnsSessions.Count == 0)
                {
                    XzwoStream TelBrcSession = (XzwoStream)GetDirectSinkStream(m_TelBrcSessionStreamName);
                    if (TelBrcSession != null)
                    {
                        XzwoStream TelBrcMnsSession = (XzwoStream)TelBrcSession.GetDirectSinkStream(m_TelBrcMnsSessionStreamName);
                        if (TelBrcMnsSession != null)
                        {
                            MnsSessions = TelBrcMnsSession.GetDirectSinkStreams(m_MnsSessionStreamName);
                        }
                    }
                }

                return MnsSessions;
            }

            /// <summary>
            /// Find MNS sessions assumes that this XzwoStream is of type telWebRtcSession
            /// </summary>
            private List<IStream> GetMnsSessionFromTelWebRtcSession()
            {
                List<IStream> MnsSessions = new List<IStream>(); ;

                // Direct MNS session sinks are preferred, as in the UCMA variant.
                MnsSessions = GetDirectSinkStreams(m_MnsSessionStreamName);

                // The fallback collects the MNS sessions under every WebRTC MNS session of the
                // first WebRTC session sink, keeping their order and any repeats.
                if (MnsSessions.Count == 0)
                {
                    XzwoStream TelWebRtcSession = (XzwoStream)GetDirectSinkStream(m_WebRtcSessionStreamName);
                    if (TelWebRtcSession != null)
                    {
                        List<IStream> TelWebRtcMnsSessions = TelWebRtcSession.GetDirectSinkStreams(m_WebRtcMnsSessionStreamName);
                        foreach (IStream TelWebRtcMnsSession in TelWebRtcMnsSessions)
                        {
                            List <IStream >MnsSessionInWebRtc = TelWebRtcMnsSession.GetDirectSinkStreams(m_MnsSessionStreamName);
                            MnsSessions.AddRange(MnsSessionInWebRtc); 
                        }
                    }
                }

                return MnsSessions;
            }
            
            /// <summary>
            /// Assumes that this XzwoStream is an MnsSession finds all MNS Transport components contained in it
            /// </summary>
            private List<IStream> GetTransportComponentsForMnsSession()
            {
                List<IStream> TransportComponents = new List<IStream>();

                // dig down MnSession only
                List<IStream> MnsHandlers = GetDirectSinkStreams(m_MnsHandlerStreamName);
                // Each direct MNS handler sink yields at most one transport component, found
                // through the handler's source streams rather than its sinks.
                foreach (IStream MnsHandler in MnsHandlers)
                {
                    // dig via MnsTransportHandler
                    IStream MnsTransportComponentStream = null;
                    // The transport handler route is tried first: source transport handler, then
                    // its transport component sink.
                    IStream MnsTransportHandler = MnsHandler.GetDirectSourceStream(m_MnsTransportHandlerStreamName);
                    if (MnsTransportHandler != null)
                    {
                        MnsTransportComponentStream = MnsTransportHandler.GetDirectSinkStream(m_MnsTransportComponentStreamName);
                    }

                    // try dig via MnsPayloadHandler
                    if (MnsTransportComponentStream == null)
                    {
                        // The payload route is only used when the transport route found nothing:
                        // source payload handler, then payload component, then its transport
                        // component sink.
                        IStream MnsPayloadHandler = MnsHandler.GetDirectSourceStream(m_MnsPayloadHandlerStreamName);
                        if (MnsPayloadHandler != null)
                        {
                            IStream MnsPayloadComponent = MnsPayloadHandler.GetDirectSinkStream(m_MnsPayloadComponentStreamName);
                            if (MnsPayloadComponent != null)
                            {
                                MnsTransportComponentStream = MnsPayloadComponent.GetDirectSinkStream(m_MnsTransportComponentStreamName);
                            }
                        }
                    }

                    // add found MNS transport to the list
                    if (MnsTransportComponentStream != null)
                    {
                        // Several handlers can lead to the same transport component, so each
                        // component is listed once, in order of first discovery.
                        if (!TransportComponents.Contains(MnsTransportComponentStream))
                        {
                            TransportComponents.Add(MnsTransportComponentStream);
                        }
                    }
                }
                return TransportComponents;
            }

            /// <summary>
            /// Assumes that this XzwoStream is an MnsTransportComponent found all related Udptl sessions
            /// </summary>
            private List<IStream> GetT38UdptlSessionForTransport()
            {
                List<IStream> UdptlSessionStreams = new List<IStream>();

                // The path goes negotiated state, then channel, then UDPTL session. Only
                // negotiated states are searched here, unlike the RTP lookup, which also follows
                // outgoing streams.
                foreach (XzwoStream NegotiatedState in GetDirectSinkStreams(m_MnsTransportNegotiatedState))
                {
                    foreach (XzwoStream Channel in NegotiatedState.GetDirectSinkStreams(m_MnsTransportChannel))
                    {
                        // UDPTL sessions found directly under a channel are added once each.
                        List<IStream> UdptlSessions = Channel.GetDirectSinkStreams(m_T38UdptlSessionName);
                        foreach (IStream UdptlSession in UdptlSessions)
                        {
                            if (!UdptlSessionStreams.Contains(UdptlSession))
                            {
                                UdptlSessionStreams.Add(UdptlSession);
                            }
                        }

                        // The IMN route is only searched for channels with no direct UDPTL
                        // session, and goes through each IMN UDPTL session's UDPTL sinks.
                        if (UdptlSessions.Count == 0)
                        {
                            foreach(IStream ImnUdptlSession in Channel.GetDirectSinkStreams(m_ImnT38UdptlSessionName))
                            {
                                UdptlSessions = ImnUdptlSession.GetDirectSinkStreams(m_T38UdptlSessionName);
                                foreach (IStream UdptlSession in UdptlSessions)
                                {
                                    if (!UdptlSessionStreams.Contains(UdptlSession))
                                    {
                                        UdptlSessionStreams.Add(UdptlSession);
                                    }
                                }                               
                            }
                        }
                    }
                }

                return UdptlSessionStreams;
            }

            /// <summary>
            /// Assumes that this XzwoStream is an MnsTransportComponent found all related RTP sessions
            /// </summary>
            private List<IStream> GetRtpSessionForTransport()
            {
                List<IStream> RtpSessions = new List<IStream>();

                // RTP sessions come from two sources: the negotiated states directly under the
                // transport, and negotiated states linked from outgoing streams.
                List<IStream> NegotiatedSates = GetDirectSinkStreams(m_MnsTransportNegotiatedState);
                List<IStream> Outgoing = GetDirectSinkStreams(m_MnsTransportOutgoing);

                foreach (XzwoStream NegotiatedState in NegotiatedSates)
                {
                    NegotiatedState.GetRtpSessionForTransportNegotiatedState(RtpSessions);
                }

                // Only link-sink items that point at a negotiated state and carry the tentative
                // annotation prefix are followed. Other links from the outgoing stream are
                // ignored.
                foreach (XzwoStream Out in Outgoing)
                {
                    foreach (IStreamItem Item in Out.Items)
                    {
                        // try to locate negotiated states
                        if (Item.IsLinkSink && Item.LinkedStream.Name.Equals(m_MnsTransportNegotiatedState) &&
                            Item.Annotation != null && Item.Annotation.StartsWith(m_MnsTransportOutgoingAnnotationTentative))
                        {
                            (Item.LinkedStream as XzwoStream).GetRtpSessionForTransportNegotiatedState(RtpSessions);
                        }
                    }
                }

                return RtpSessions;
            }

            /// <summary>
            /// Assumes that this XzwoStream is an MnsTransportNegotiatedState and adds all related RTP sessions to the results
            /// </summary>
            private void GetRtpSessionForTransportNegotiatedState(List<IStream> Results)
            {
                // For each channel, RTPN session sinks are preferred. IMN RTP sessions are only
                // used when the channel has no RTPN sessions.
                foreach (IStream MnsTransportChannel in GetDirectSinkStreams(m_MnsTransportChannel))
                {
                    List<IStream> ImnRtpSessions = MnsTransportChannel.GetDirectSinkStreams(m_RtpnSessionStreamName);
                    if (ImnRtpSessions.Count == 0)
                    {
                        ImnRtpSessions = MnsTransportChannel.GetDirectSinkStreams(m_ImnRtpSessionStreamName);
                    }
                    foreach (XzwoStream ImnRtpSession in ImnRtpSessions)
                    {
                        // Results is shared across calls from GetRtpSessionForTransport, so the
                        // Contains check keeps one entry per RTP session across all negotiated
                        // states.
                        foreach (IStream RtpSession in ImnRtpSession.GetDirectSinkStreams(m_RtpSessionStreamName))
                        {
                            // RTP session still can be doubled
                            if (!Results.Contains(RtpSession))
                            {
                                Results.Add(RtpSession);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Gets the RTP receive packet with timestamps of a receive..
            /// </summary>
            /// <returns>The RTP receive packets.</returns>
            /// <param name="RtpReceiveStream">Receive.</param>
            /// <param name="MemberId">Member identifier.</param>
            /// <param name="LocalAddress">Socket local address.</param>
            /// <param name="LocalPort">Socket local port.</param>
            /// <param name="StartTimeStamp">View point start point timestamp.</param>
            /// <param name="EndTimeStamp">View point endpoint timestamp.</param>
            private RtpSession GetRtpReceivePackets(IStream RtpReceiveStream, int MemberId, string LocalAddress, int LocalPort, UInt64 StartTimeStamp, UInt64 EndTimeStamp)
            {
                // Items are processed in stream order. Address, port, transport, SSRC and security
                // state are updated as they appear, so each packet uses the values in effect at
                // that point. The LocalAddress and LocalPort parameters are only defaults and can
                // be replaced.
                RtpSession Result = new RtpSession();

                // Pick up information we need
                UInt32 SSRC = 0;
                string RemoteAddress = "";
                int RemotePort = 0;
                bool Secure = false;
                RtpTransport Transport = RtpTransport.Udp;
                // -1 marks that no packet has been seen yet, so the first packet is never counted
                // as lost.
                int LastPacketSequence = -1;
                RtpImnInfo LastImn = null;

                foreach (IStreamItem Item in RtpReceiveStream.Items)
                {
                    // A valid IMN link replaces transport, local endpoint and remote endpoint.
                    // This if stands apart from the chain below, so the same item is also checked
                    // by that chain.
                    if (Item.IsLinkSink)
                    {
                        RtpImnInfo Imn = new RtpImnInfo(Item.LinkedStream as XzwoStream, Item.Annotation, true);
                        if (Imn.Valid)
                        {
                            Transport = Imn.Transport;
                            LocalAddress = Imn.LocalAddress;
                            LocalPort = Imn.LocalPort;
                            // The first remote address is requested with order id 0. Later packets
                            // ask again using their own OrderId.
                            RemoteAddress = Imn.RemoteReceiveAddress(0, out RemotePort);
                            LastImn = Imn;
                        }
                    }
                    // An RTP setup property supplies the remote RTP address, the port and the
                    // secure flag. A later IMN link or a per-packet IMN lookup can override the
                    // address again.
                    if (Item.IsPropertySetExtended)
                    {
                        if (Item.PropertyName.Equals(m_PropertyRtpSetup))
                        {
                            RtpSetupInfo SetupInfo = new DecodeRtpSetupInfo(Item.PropertyValue, PropertyExtendedSeparator);
                            if (SetupInfo != null)
                            {
                                RemoteAddress = SetupInfo.RtpAddress;
                                RemotePort = SetupInfo.RtpPort;
                                Secure = SetupInfo.Secure;
                            }
                        }
                        else if (Item.PropertyName.Equals(m_PropertyRtpSecSetupReceiveRtp))
                        {
                            // Setting the receive secure setup property marks later packets
                            // secure, and clearing it marks them insecure again.
                            Secure = true;
                        }
                    }
                    else if (Item.IsPropertySet)
                    {
                        // A failed parse is ignored and leaves the previous SSRC.
                        if (Item.PropertyName.Equals(m_PropertyRtpSsrc))
                        {
                            try
                            {
                                SSRC = Convert.ToUInt32(Item.Message);
                            }
                            catch { }
                        }
                    }
                    else if (Item.IsPropertyClear)
                    {
                        if (Item.PropertyName.Equals(m_PropertyRtpSecSetupReceiveRtp))
                        {
                            Secure = false;
                        }
                    }
                    else if (Item.IsMessage)
                    {
                        // The text after the receive-bytes prefix is decoded into an RTP header.
                        // Each decoded header becomes one packet.
                        if (Item.Message.StartsWith(m_RtpReceiveStreamReceiveBytes))
                        {
                            IRtpHeaderInfo RtpHeaderInfo = new DecodeRtpHeaderFromMessage(Item.Message.Substring(m_RtpReceiveStreamReceiveBytes.Length));
                            if (RtpHeaderInfo != null)
                            {
                                // While a valid IMN link has been seen, the remote address is
                                // looked up again for every packet using that packet's OrderId, so
                                // it can change between packets.
                                if (LastImn != null && LastImn.Valid)
                                {
                                    // generate packet with changes address
                                    RemoteAddress = LastImn.RemoteReceiveAddress(Item.OrderId, out RemotePort);
                                }
                                // A packet is marked lost when its sequence is neither the next
                                // one nor a repeat of the last. For example, last 10 and current
                                // 12 gives true, while current 11 or 10 gives false.
                                bool PacketLost = LastPacketSequence != -1 && LastPacketSequence + 1 != RtpHeaderInfo.Sequence && LastPacketSequence != RtpHeaderInfo.Sequence;

                                // determine whether we reached the check window without the packet actually being received
                                bool PacketSent = (StartTimeStamp == 0 || Item.Timestamp >= StartTimeStamp) && (EndTimeStamp == 0 || Item.Timestamp <= EndTimeStamp);

                                // For a received packet, the remote endpoint is the source and the
                                // local endpoint the destination. The final argument is true when
                                // the packet's timestamp falls outside the view window, where a
                                // start or end of 0 leaves that side open. For example, with start
                                // 100 and end 200, timestamp 250 passes true.
                                Result.AddPacket(Item.OrderId, MemberId, true,
                                        RemoteAddress, RemotePort, LocalAddress, LocalPort, Transport,
                                        Item.Timestamp, SSRC, RtpHeaderInfo.Sequence, RtpHeaderInfo.TimeStamp,
                                        RtpHeaderInfo.PayloadType, RtpHeaderInfo.PayloadLength, RtpHeaderInfo.Version,
                                        RtpHeaderInfo.Padding, RtpHeaderInfo.CsrcCount, RtpHeaderInfo.Extension, RtpHeaderInfo.Marker,
                                        PacketLost, Secure, RtpReceiveStream, Item, !PacketSent);
                                // The last sequence is updated after every decoded packet,
                                // including repeats, so the next packet is compared with the most
                                // recent one.
                                LastPacketSequence = RtpHeaderInfo.Sequence;
                            }
                        }
                        else if (SSRC == 0 && Item.Message.StartsWith(m_RtpReceiveStreamCreateSSRC))
                        {
                            // The create-SSRC message is only used when no SSRC is known yet. Two
                            // characters after the prefix are skipped and the rest is parsed as
                            // hexadecimal, and a failed parse leaves SSRC unchanged.
                            try
                            {
                                SSRC = Convert.ToUInt32(Item.Message.Substring(m_RtpReceiveStreamCreateSSRC.Length + 2), 16);
                            }
                            catch { }
                        }
                    }
                }
                return Result;
            }

            /// <summary>
            /// Gets the RTP send packets timestamps of a send.
            /// </summary>
            /// <returns>The RTP send packets.</returns>
            /// <param name="RtpSendStream">Receive.</param>
            /// <param name="MemberId">Member identifier.</param>
            /// <param name="LocalAddress">Socket local address.</param>
            /// <param name="LocalPort">Socket local port.</param>
            private RtpSession GetRtpSendPackets(IStream RtpSendStream, int MemberId, string LocalAddress, int LocalPort, UInt64 StartTimeStamp, UInt64 EndTimeStamp)
            {
                // This works the same way as GetRtpReceivePackets but for sent packets. No
                // sequence tracking is done, so no packet is ever marked lost.
                RtpSession Result = new RtpSession();

                // Pick up information we need
                UInt32 SSRC = 0;
                string RemoteAddress = "";
                int RemotePort = 0;
                bool Secure = false;
                RtpTransport Transport = RtpTransport.Udp;
                RtpImnInfo LastImn = null;

                foreach (IStreamItem Item in RtpSendStream.Items)
                {
                    if (Item.IsLinkSink)
                    {
                        // IMN info is built with the direction flag false here, against true on
                        // the receive side.
                        RtpImnInfo Imn = new RtpImnInfo(Item.LinkedStream as XzwoStream, Item.Annotation, false);
                        if (Imn.Valid)
                        {
                            Transport = Imn.Transport;
                            LocalAddress = Imn.LocalAddress;
                            LocalPort = Imn.LocalPort;
                            RemoteAddress = Imn.RemoteReceiveAddress(0, out RemotePort);
                            LastImn = Imn;
                        }
                    }
                    // The send secure setup property is set or cleared here, rather than the
                    // receive one.
                    if(Item.IsPropertySetExtended)
                    {
                       if (m_PropertyRtpSetup.Equals(Item.PropertyName))
                        {
                            RtpSetupInfo SetupInfo = new DecodeRtpSetupInfo(Item.PropertyValue, PropertyExtendedSeparator);
                            if (SetupInfo != null)
                            {
                                RemoteAddress = SetupInfo.RtpAddress;
                                RemotePort = SetupInfo.RtpPort;
                                Secure = SetupInfo.Secure;
                            }
                        }
                        else if (Item.PropertyName.Equals(m_PropertyRtpSecSetupSendRtp))
                        {
                            Secure = true;
                        }
                    }
                    else if (Item.IsPropertySet)
                    {
                        // A failed decimal parse is swallowed and the previous SSRC is kept.
                        if (Item.PropertyName.Equals(m_PropertyRtpSsrc))
                        {
                            try
                            {
                                SSRC = Convert.ToUInt32(Item.Message);
                            }
                            catch { }
                        }
                    }
                    else if (Item.IsPropertyClear)
                    {
                        if (Item.PropertyName.Equals(m_PropertyRtpSecSetupSendRtp))
                        {
                            Secure = false;
                        }
                    }
                    else if (Item.IsMessage)
                    {
                        // Each decoded send-bytes header becomes one packet. Its remote address is
                        // looked up again per packet while a valid IMN link is known.
                        if (Item.Message.StartsWith(m_RtpSendStreamSendBytes))
                        {
                            IRtpHeaderInfo RtpHeaderInfo = new DecodeRtpHeaderFromMessage(Item.Message.Substring(m_RtpSendStreamSendBytes.Length));
                            if (RtpHeaderInfo != null)
                            {
                                if (LastImn != null && LastImn.Valid)
                                {
                                    // generate packet with changes address
                                    RemoteAddress = LastImn.RemoteReceiveAddress(Item.OrderId, out RemotePort);
                                }

                                // determine whether we reached the check window without the packet actually being sent
                                bool PacketSent = (StartTimeStamp == 0 || Item.Timestamp >= StartTimeStamp) && (EndTimeStamp == 0 || Item.Timestamp <= EndTimeStamp);

                                // Source and destination are swapped compared with receive: the
                                // local endpoint is the source and the remote endpoint the
                                // destination. The lost flag is always false, and the last
                                // argument again marks packets outside the view window.
                                Result.AddPacket(Item.OrderId, MemberId, false,
                                        LocalAddress, LocalPort, RemoteAddress, RemotePort, Transport,
                                        Item.Timestamp, SSRC, RtpHeaderInfo.Sequence, RtpHeaderInfo.TimeStamp,
                                        RtpHeaderInfo.PayloadType, RtpHeaderInfo.PayloadLength, RtpHeaderInfo.Version,
                                        RtpHeaderInfo.Padding, RtpHeaderInfo.CsrcCount, RtpHeaderInfo.Extension, RtpHeaderInfo.Marker,
                                        false, Secure, RtpSendStream, Item, !PacketSent);
                            }
                        }
                        else if (Item.Message.StartsWith(m_RtpSendStreamNewSSRC))
                        {
                            // Unlike the receive side, every new-SSRC message replaces the SSRC,
                            // even one already known. Two characters after the prefix are skipped
                            // and the rest is parsed as hexadecimal, and a failed parse keeps the
                            // old value.
                            try
                            {
                                SSRC = Convert.ToUInt32(Item.Message.Substring(m_RtpSendStreamNewSSRC.Length + 2), 16);
                            }
                            catch { }
                        }
                    }
                }
                return Result;
            }
        }
    }
}
