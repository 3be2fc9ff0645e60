/*
 * Answers questions about a graph of linked streams and turns the answers into lists of display
 * tags. Each stream keeps a list of items, guarded by locking that list. An item can link to a
 * sink stream or a source stream, set a named property, or carry a message. The low-level lookups
 * scan one stream's items for a directly linked stream, a property or a message. The recursive
 * searches follow sink or source links, using a shared visited list so that cycles end. The
 * higher-level properties chain these lookups along fixed paths of stream names and build the
 * telephony, network and media tag lists that callers display. A nested parser reads RTP header
 * fields from a comma-separated message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralroRel
{
    public partial class Streams
    {

        private partial class XzwoStream : IStream
        {
            /// <summary>
            /// Depth-first search along sink links for the first reachable stream called Name. Only
            /// links whose target is an XzwoStream are followed; other links are skipped. The
            /// caller seeds Processed, usually with the starting stream, so the walk does not come
            /// back to it. Returns null when no reachable stream matches.
            /// </summary>
            private IStream GetSinkStream(string Name, List<IStream> Processed)
            {
                // The lock on this stream's items is still held while the recursive call locks the
                // next stream's items. A chain A to B to C therefore holds the locks of A, B and C
                // together, taken in that order.
                lock (m_Items)
                {
                    foreach (IStreamItem Item in m_Items)
                    {
                        if (Item.IsLinkSink)
                        {
                            XzwoStream SinkStream = Item.LinkedStream as XzwoStream;
                            if (SinkStream != null)
                            {
                                // The name test comes before the visited test, so a matching
                                // stream is returned even if it is already in Processed.
                                if (SinkStream.Name.Equals(Name))
                                {
                                    return SinkStream;
                                }
                                else
                                {
                                    // Example: A sinks to B and B sinks back to A. A is seeded
                                    // into Processed, B gets added on the first hop, and B's scan
                                    // finds A already visited, so the search returns null instead
                                    // of recursing forever.
                                    if (!Processed.Contains(SinkStream))
                                    {
                                        Processed.Add(SinkStream);
                                        // A null result only means nothing was found below this
                                        // link, so the scan moves on to the next item.
                                        IStream Result = SinkStream.GetSinkStream(Name, Processed);
                                        if (Result != null)
                                        {
                                            return Result;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }
            /// <summary>
            /// Public entry point for the recursive source search. It seeds the visited list with
            /// this stream so that any link leading back here is not walked again.
            /// </summary>
            public IStream GetSourceStream(string Name)
            {
                List<IStream> Processed = new List<IStream>();
                Processed.Add(this);    // don't loop 
                return GetSourceStream(Name, Processed);
            }

            /// <summary>
            /// Mirror of the sink search, following source links instead. It has the same rules:
            /// the name is matched before the visited check, the first match found depth-first
            /// wins, locks nest along the path, and the result is null when nothing matches.
            /// </summary>
            private IStream GetSourceStream(string Name, List<IStream> Processed)
            {
                lock (m_Items)
                {
                    foreach (IStreamItem Item in m_Items)
                    {
                        if (Item.IsLinkSource)
                        {
                            XzwoStream SourceStream = Item.LinkedStream as XzwoStream;
                            if (SourceStream != null)
                            {
                                if (SourceStream.Name.Equals(Name))
                                {
                                    return SourceStream;
                                }
                                else
                                {
                                    if (!Processed.Contains(SourceStream))
                                    {
                                        Processed.Add(SourceStream);
                                        IStream Result = SourceStream.GetSourceStream(Name, Processed);
                                        if (Result != null)
                                        {
                                            return Result;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }
            /// <summary>
            /// Looks one level deep only, with no recursion. A null or empty Name acts as a
            /// wildcard and returns every source link; TelephonyOperations relies on this by
            /// passing null. A stream linked twice appears twice in the result. The returned list
            /// is new on each call, so callers may change it.
            /// </summary>
            public List<IStream> GetDirectSourceStreams(string Name)
            {
                List<IStream> Result = new List<IStream>();
                lock (m_Items)
                {
                    // Each item is cast to XzwoStreamItem by the foreach, so every item in m_Items
                    // is expected to be of that type.
                    foreach (XzwoStreamItem Item in m_Items)
                    {
                        if (Item.IsLinkSource)
                        {
                            if ((string.IsNullOrEmpty(Name)) || (Item.LinkedStream.Name.Equals(Name)))
                            {
                                Result.Add(Item.LinkedStream);
                            }
                        }
                    }
                }
                return Result;
            }

            /// <summary>
            /// Returns the first direct source link whose target is called Name, in item order.
            /// Unlike the list version, a null Name matches nothing here because Equals(null) is
            /// false.
            /// </summary>
            public IStream GetDirectSourceStream(string Name)
            {
                lock (m_Items)
                {
                    foreach (XzwoStreamItem Item in m_Items)
                    {
                        if (Item.IsLinkSource)
                        {
                            if (Item.LinkedStream.Name.Equals(Name))
                            {
                                return Item.LinkedStream;
                            }
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Collects every stream called Name that can be reached along sink links, not just the
            /// first one. The visited list is seeded with this stream so that cycles back to it
            /// end.
            /// </summary>
            private List<IStream> GetSinkStreams(string Name)
            {
                List<IStream> Result = new List<IStream>();
                List<IStream> Processed = new List<IStream>();
                Processed.Add(this);
                GetSinkStreams(Name, Result, Processed);
                return Result;
            }
            /// <summary>
            /// Recursive worker. Result gathers the matches without duplicates, while Processed
            /// records only the streams that have been walked through.
            /// </summary>
            private void GetSinkStreams(string Name, List<IStream> Result, List<IStream> Processed)
            {
                lock (m_Items)
                {
                    foreach (XzwoStreamItem Item in m_Items)
                    {
                        if (Item.IsLinkSink)
                        {
                            // A matching stream is added but not descended into. Only non-matching
                            // streams are explored further, so matches that lie behind another
                            // match are not collected.
                            if (Item.LinkedStream.Name.Equals(Name))
                            {
                                if (!Result.Contains(Item.LinkedStream))
                                {
                                    Result.Add(Item.LinkedStream);
                                }
                            }
                            else
                            {
                                // Example: A sinks to B ("x") and C ("y"), and C sinks to D ("x").
                                // Searching from A for "x" returns [B, D]. C is walked through and
                                // recorded in Processed, but B is not.
                                if (!Processed.Contains(Item.LinkedStream))
                                {
                                    Processed.Add(Item.LinkedStream);
                                    ((XzwoStream)Item.LinkedStream).GetSinkStreams(Name, Result, Processed);
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Direct sink links called Name, one level only, in item order. No duplicates are
            /// removed, and an empty list is returned when nothing matches.
            /// </summary>
            public List<IStream> GetDirectSinkStreams(string Name)
            {
                List<IStream> Result = new List<IStream>();
                lock (m_Items)
                {
                    foreach (XzwoStreamItem Item in m_Items)
                    {
                        if (Item.IsLinkSink)
                        {
                            if (Item.LinkedStream.Name.Equals(Name))
                            {
                                Result.Add(Item.LinkedStream);
                            }
                        }
                    }
                }
                return Result;
            }

            /// <summary>
            /// Returns the first direct sink link called Name, or null. Most of the chained lookups
            /// in this class are built from this call.
            /// </summary>
            public IStream GetDirectSinkStream(string Name)
            {
                lock (m_Items)
                {
                    foreach (XzwoStreamItem Item in m_Items)
                    {
                        if (Item.IsLinkSink)
                        {
                            if (Item.LinkedStream.Name.Equals(Name))
                            {
                                return Item.LinkedStream;
                            }
                        }
                    }
                }
                return null;
            }
            /// <summary>
            /// Returns the value of the first plain or extended property-set item called Name.
            /// Later items with the same name are ignored, and the result is null if no such item
            /// exists.
            /// </summary>
            public string GetProperty(string Name)
            {
                lock (m_Items)
                {
                    foreach (XzwoStreamItem Item in m_Items)
                    {
                        if (Item.IsPropertySet || Item.IsPropertySetExtended)
                        {
                            if (Item.PropertyName.Equals(Name))
                            {
                                return Item.PropertyValue;
                            }
                        }
                    }
                }
                return null;
            }
            /// <summary>
            /// Returns the text that follows Prefix in the first message that starts with it.
            /// Example: with the prefix "ab" and the message "abcd", the result is "cd". Items
            /// whose message is null are skipped. An empty prefix returns the first non-null
            /// message whole, and null is returned when no message matches.
            /// </summary>
            public string GetMessageAfterPrefix(string Prefix)
            {
                lock (m_Items)
                {
                    foreach (XzwoStreamItem Item in m_Items)
                    {
                        if (Item.IsMessage)
                        {
                            if (Item.Message != null)
                            {
                                if (Item.Message.StartsWith(Prefix))
                                {
                                    return Item.Message.Substring(Prefix.Length);
                                }
                            }
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Only applies to a dialog-level stream; any other name gives an empty list. From the
            /// dialog it goes to the server-transaction view, then the auth cotrans view, then its
            /// db-record stream. It then turns back to the other cotrans views that feed the same
            /// db record, and from each one to its early-auth source and on to that source's server
            /// transaction. The result is never null: every missing step returns the list as built
            /// so far.
            /// </summary>
            public List<IStream> GetAuthenticationTransaction()
            {
                List<IStream> Result = new List<IStream>();

                if (!Name.Equals(m_SipDiDialogStreamName))
                {
                    return Result;
                }
                // Transaction is reused later as a loop variable. The dialog's own transaction
                // found here is never added to the result.
                IStream Transaction = GetDirectSinkStream(m_SipDiServerTransactionStreamName);
                if (Transaction == null)
                {
                    return Result;
                }
                IStream CotransView = Transaction.GetDirectSinkStream(m_SipAuthServerCotrans);
                if (CotransView == null)
                {
                    return Result;
                }
                XzwoStream CotransDb = CotransView.GetDirectSinkStream(m_SipAuthServerDbRecord) as XzwoStream;
                if (CotransDb == null)
                {
                    return Result;
                }
                List<IStream> SourceViews = CotransDb.GetDirectSourceStreams(m_SipAuthServerCotrans);
                // Each source view is cast to XzwoStream by the foreach; its GetDirectSourceStream
                // call comes next.
                foreach (XzwoStream SourceView in SourceViews)
                {
                    if (SourceView != CotransView)
                    {
                        // For each other view, the transaction comes from its early-auth source
                        // stream, not from the view itself.
                        IStream PrecondClient = SourceView.GetDirectSourceStream(m_SipDiEarlyServerAuth);
                        if (PrecondClient != null)
                        {
                            Transaction = PrecondClient.GetDirectSinkStream(m_SipTaServerTransactionStreamName);
                            if (Transaction != null)
                            {
                                Result.Add(Transaction);
                            }
                        }
                    }
                }
                return Result;
            }

            /// <summary>
            /// Like GetAuthenticationTransaction, but it starts from a dialog proposal and repeats
            /// the step. After collecting the transactions for one cotrans view, it moves to
            /// another view that shares the same db record. It stops when no next view exists or
            /// when the next view was already processed.
            /// </summary>
            public List<IStream> GetProposalAuthenticationTransaction()
            {
                List<IStream> Result = new List<IStream>();
                // Holds the cotrans views already visited by the loop below, so that hopping
                // between views that share a db record cannot cycle.
                List<IStream> Processed = new List<IStream>();
                
                IStream DialogProposal = GetDirectSinkStream(m_SipStDialogProposalStreamName);
                if (DialogProposal == null)
                {
                    return Result;
                }
                IStream DialogBase = DialogProposal.GetDirectSinkStream(m_SipDiDialogProposalStreamName);
                if (DialogBase == null)
                {
                    return Result;
                }
                // The cotrans view is first looked up directly on the dialog base. Failing that,
                // it is looked up through the dialog base's early-auth stream.
                XzwoStream CotransView = DialogBase.GetDirectSinkStream(m_SipAuthServerCotrans) as XzwoStream;

                if (CotransView == null)
                {
                    IStream PrecondClient = DialogBase.GetDirectSinkStream(m_SipDiEarlyServerAuth);
                    if (PrecondClient != null)
                    {
                        CotransView = PrecondClient.GetDirectSinkStream(m_SipAuthServerCotrans) as XzwoStream;
                    }
                    if (CotransView == null)
                    {
                        return Result;
                    }
                }
                
                // Each pass handles one cotrans view. The next view is chosen at the end of the
                // pass.
                while (CotransView != null)
                {
                    bool Anonymous = false;
                    Processed.Add(CotransView);
                    // A db-record link that carries the challenge annotation is preferred. The
                    // fallback lookup ignores annotations and takes any db-record link, and a pass
                    // that uses it is marked Anonymous.
                    XzwoStream CotransDb = CotransView.GetDirectSinkStream(m_SipAuthServerDbRecord, m_SipAuthChallangeAnnotation) as XzwoStream;
                    if (CotransDb == null)
                    {
                        CotransDb = CotransView.GetDirectSinkStream(m_SipAuthServerDbRecord) as XzwoStream;
                        if (CotransDb == null)
                        {
                            // Returning here keeps the transactions gathered in earlier passes.
                            return Result;
                        }
                        Anonymous = true;
                    }
                    // When the pass is Anonymous, LastCotrans stays null, so the loop ends after
                    // this pass.
                    XzwoStream LastCotrans = null;
                    List<IStream> SourceViews = CotransDb.GetDirectSourceStreams(m_SipAuthServerCotrans);
                    foreach (XzwoStream SourceView in SourceViews)
                    {
                         if (SourceView != CotransView)
                         {
                             if (!Anonymous)
                             {
                                 // Ends up as the last other view in list order. Only that view is
                                 // followed next, while every other view still adds its
                                 // transaction.
                                 LastCotrans = SourceView;
                             }
                             IStream PrecondClient = SourceView.GetDirectSourceStream(m_SipDiEarlyServerAuth);
                             if (PrecondClient != null)
                             {
                                 IStream Transaction = PrecondClient.GetDirectSinkStream(m_SipTaServerTransactionStreamName);
                                 if (Transaction != null)
                                 {
                                     Result.Add(Transaction);
                                 }
                             }
                         }
                     }
                    // Example: V1's db record has the sources [V1, V2]. The first pass adds V2's
                    // transaction and picks V2. The second pass adds V1's transaction and picks
                    // V1, which is already in Processed, so the loop breaks. If LastCotrans is
                    // null, the Contains check is false and the while condition ends the loop
                    // instead.
                    CotransView = LastCotrans;
                    if (Processed.Contains(CotransView))
                    {
                        // avoid loops
                        break;
                    }
                }
                return Result;
            }

            public string ReceiveAudioFile
            {
                get
                {
                    return m_ReceiveAudioFile;
                }
                set
                {
                    m_ReceiveAudioFile = value;
                }
            }
            public string SendAudioFile
            {
                get
                {
                    return m_SendAudioFile;
                }
                set
                {
                    m_SendAudioFile = value;
                }
            }
            /// <summary>
            /// Builds an ordered list of telephony tags that depends on this stream's name. Session
            /// base streams and dialog proposals give only themselves. SIP and WebRTC telephony
            /// sessions give the chain of upstream telephony streams, oldest first, followed by the
            /// protocol streams below this one. Any other name gives an empty list.
            /// </summary>
            public List<IOperationTag> TelephonyOperations
            {
                get
                {
                    List<IOperationTag> Result = new List<IOperationTag>();

                    if ((m_Name.Equals(m_SessionEstablishBaseStreamName)) || (m_Name.Equals(m_SessionBaseStreamName)))
                    {
                        Result.Add(new OperationTag(this));
                    }

                    else if (m_Name.Equals(m_TelSipSessionStreamName))
                    {

                        // Walks upstream. Each pass prepends the current stream, so the earliest
                        // stream ends up at index 0. Tel is cleared before the search, and the
                        // walk stops once no upstream telephony stream is found.
                        XzwoStream Tel = this;
                        XzwoStream TelSession = null;
                        while (Tel != null)
                        {
                            Result.Insert(0, new OperationTag(Tel));
                            TelSession = Tel.GetDirectSourceStream(m_TelSessionStreamName) as XzwoStream;
                            Tel = null;
                            if (TelSession != null)
                            {
                                // Among all of the tel session's sources (null is the wildcard),
                                // the first one that has a tel session source of its own is taken
                                // as the upstream telephony stream. Example: C's session S2 has
                                // source B, and B has session S1, so B becomes Tel and the list
                                // reads [B, C].
                                foreach (IStream TelSource in TelSession.GetDirectSourceStreams(null))
                                {
                                    if (TelSource.GetDirectSourceStream(m_TelSessionStreamName) != null)
                                    {
                                        Tel = TelSource as XzwoStream;
                                        break;
                                    }
                                }
                                // When no upstream telephony stream exists, the registration fork
                                // is tried. The fork's tag is prepended, and the fork's
                                // registration session becomes the next stream, so the walk
                                // continues through registration sessions.
                                if (Tel == null)
                                {
                                    // this is a REGISTER session
                                    IStream TheFork = TelSession.GetDirectSourceStream(m_TelSipRegSessionForkStreamName);
                                    if (TheFork != null)
                                    {
                                        Result.Insert(0, new OperationTag(TheFork));
                                        Tel = TheFork.GetDirectSourceStream(m_TelSipRegSessionStreamName) as XzwoStream;
                                    }
                                }
                            }
                        }

                        // The protocol tags are appended after the upstream chain. The dialog is
                        // added only when the UA session exists.
                        IStream UaSession = GetDirectSinkStream(m_SipUaSessionStreamName);
                        if (UaSession != null)
                        {
                            Result.Add(new OperationTag(UaSession));
                            // The dialog is looked up on the UA session.
                            IStream UaDialog = UaSession.GetDirectSinkStream(m_SipUaDialogStreamName);
                            if (UaDialog != null)
                            {
                                Result.Add(new OperationTag(UaDialog));
                            }
                        }

                        // Adds the registration stream, reached through the routing session. It
                        // first tries the direct registration link; failing that, it goes one
                        // level down through the other routing session and tries again.
                        IStream RtSession = GetDirectSinkStream(m_SipRtSessionStreamName);
                        if (RtSession != null)
                        {
                            // only registrations have a SiPR chain
                            IStream Sp = RtSession.GetDirectSinkStream(m_SipUaRegistrationSiprtSessionStreamName);
                            if (Sp == null)
                            {
                                // registrations have a VSiPR top (anynode register only)
                                IStream Vp = RtSession.GetDirectSinkStream(m_AnSipRtSessionStreamName);
                                if (Vp != null)
                                {
                                    // RtSession is replaced by the routing session found under
                                    // that stream, and the registration link is then looked up
                                    // there.
                                    RtSession = Vp.GetDirectSinkStream(m_SipRtSessionStreamName);
                                    if (RtSession != null)
                                    {
                                        Sp = RtSession.GetDirectSinkStream(m_SipUaRegistrationSiprtSessionStreamName);
                                    }
                                }
                            }
                            if (Sp != null)
                            {
                                // Only the registration stream itself is tagged. The routing
                                // streams passed through on the way are not added.
                                IStream Reg = Sp.GetDirectSinkStream(m_SipUaRegistrationStreamName);
                                if (Reg != null)
                                {
                                    Result.Add(new OperationTag(Reg));
                                }
                            }
                        }
                    }

                    else if (m_Name.Equals(m_SipUaDialogProposalStreamName))
                    {
                        Result.Add(new OperationTag(this));
                    }

                    else if (m_Name.Equals(m_TelWebRtcSessionStreamName))
                    {
                        // Same upstream walk as the SIP branch but without the registration-fork
                        // fallback. The WebRTC session, its channel and the WebSocket channel are
                        // then appended, each one only if the one before it was found.
                        XzwoStream Tel = this;
                        XzwoStream TelSession = null;
                        while (Tel != null)
                        {
                            Result.Insert(0, new OperationTag(Tel));
                            TelSession = Tel.GetDirectSourceStream(m_TelSessionStreamName) as XzwoStream;
                            Tel = null;
                            if (TelSession != null)
                            {
                                foreach (IStream TelSource in TelSession.GetDirectSourceStreams(null))
                                {
                                    if (TelSource.GetDirectSourceStream(m_TelSessionStreamName) != null)
                                    {
                                        Tel = TelSource as XzwoStream;
                                        break;
                                    }
                                }
                            }
                        }

                        IStream WebrtcSession = GetDirectSinkStream(m_WebRtcSessionStreamName);
                        if (WebrtcSession != null)
                        {
                            Result.Add(new OperationTag(WebrtcSession));
                            IStream WebrtcChannel = WebrtcSession.GetDirectSinkStream(m_WebRtcChannelStreamName);
                            if (WebrtcChannel != null)
                            {
                                Result.Add(new OperationTag(WebrtcChannel));
                                IStream WsChannel = WebrtcChannel.GetDirectSinkStream(m_WebSocketChannelStreamName);
                                if (WsChannel != null)
                                {
                                    Result.Add(new OperationTag(WsChannel));
                                }
                            }
                        }
                    }

                    return Result;
                }
            }

            /// <summary>
            /// Builds the network tags. For a SIP session or dialog proposal, it gathers the SIP
            /// transactions, then the distinct transport flows used by their messages, and adds one
            /// tag per flow with its channel text and status. For a WebRTC session, Transactions
            /// stays empty, and at most one tag is added, for the WebSocket channel's transport.
            /// </summary>
            public List<IOperationTag> NetworkOperations
            {
                get
                {
                    List<IOperationTag> Result = new List<IOperationTag>();
                    List<IStream> Transactions = new List<IStream>();
                    List<IStream> TransportFlows = new List<IStream>();
                    
                    // In this branch, a missing UA session, dialog or dialog-level stream returns
                    // the empty list at once and skips the loops below.
                    if (m_Name.Equals(m_TelSipSessionStreamName))
                    {
                        IStream UaSession = GetDirectSinkStream(m_SipUaSessionStreamName);
                        if (UaSession == null)
                        {
                            return Result;
                        }
                        IStream UaDialog = UaSession.GetDirectSinkStream(m_SipUaDialogStreamName);
                        if (UaDialog == null)
                        {
                            return Result;
                        }
                        IStream DiDialog = UaDialog.GetDirectSinkStream(m_SipDiDialogStreamName);
                        if (DiDialog == null)
                        {
                            return Result;
                        }
                        // Client transactions are gathered before server transactions, and that
                        // order carries through to the flow tags.
                        foreach (IStream ClientView in DiDialog.GetDirectSinkStreams(m_SipDiClientTransactionStreamName))
                        {
                            IStream ClientTransaction = ClientView.GetDirectSinkStream(m_SipTaClientTransactionStreamName);
                            if (ClientTransaction != null)
                            {
                                Transactions.Add(ClientTransaction);
                            }
                        }
                        foreach (IStream ServerView in DiDialog.GetDirectSinkStreams(m_SipDiServerTransactionStreamName))
                        {
                            IStream ServerTransaction = ServerView.GetDirectSinkStream(m_SipTaServerTransactionStreamName);
                            if (ServerTransaction != null)
                            {
                                Transactions.Add(ServerTransaction);
                            }
                        }
                    }

                    else if (m_Name.Equals(m_SipUaDialogProposalStreamName))
                    {
                        IStream DialogProposal = GetDirectSinkStream(m_SipStDialogProposalStreamName);
                        if (DialogProposal != null)
                        {
                            IStream DialogBase = DialogProposal.GetDirectSinkStream(m_SipDiDialogProposalStreamName);
                            if (DialogBase != null)
                            {
                                // For a proposal, the server transaction sits directly under the
                                // dialog base. There is no view stream in between as there is in
                                // the dialog case.
                                IStream Transaction = DialogBase.GetDirectSinkStream(m_SipTaServerTransactionStreamName);
                                if (Transaction != null)
                                {
                                    Transactions.Add(Transaction);
                                }
                            }
                        }
                    }

                    else if (m_Name.Equals(m_TelWebRtcSessionStreamName))
                    {
                        IStream WebrtcSession = GetDirectSinkStream(m_WebRtcSessionStreamName);
                        if (WebrtcSession != null)
                        {
                            IStream WebrtcChannel = WebrtcSession.GetDirectSinkStream(m_WebRtcChannelStreamName);
                            if (WebrtcChannel != null)
                            {
                                IStream WebsocketChannel = WebrtcChannel.GetDirectSinkStream(m_WebSocketChannelStreamName);
                                if (WebsocketChannel != null)
                                {
                                    IStream TransportFlow;
                                    string DisplayText;
                                    // The helper returns the channel stream. Its text starts the
                                    // tag, and the tag wraps the returned channel rather than the
                                    // WebSocket stream.
                                    TransportFlow = GetNetworkOperationsTransportChannel(WebsocketChannel, out DisplayText);
                                    if (TransportFlow != null)
                                    {
                                        Result.Add(new OperationTag(DisplayText, TransportFlow));
                                    }
                                }
                            }
                        }
                    }

                    foreach (IStream T in Transactions)
                    {
                        // Incoming messages come first, then outgoing. GetDirectSinkStreams
                        // returns a new list, so AddRange does not touch the transaction's items.
                        List<IStream> Messages = T.GetDirectSinkStreams(m_SipTpMessageIncomingStreamName);
                        Messages.AddRange(T.GetDirectSinkStreams(m_SipTpMessageOutgoingStreamName));
                        foreach (IStream Message in Messages)
                        {
                            IStream TransportFlow = Message.GetDirectSinkStream(m_SipTpFlowStreamName);
                            if (TransportFlow != null)
                            {
                                // Many messages share one flow. Deduplicating here gives each flow
                                // a single tag, in the order it was first seen.
                                if (!TransportFlows.Contains(TransportFlow))
                                {
                                    TransportFlows.Add(TransportFlow);
                                }
                            }
                        }
                    }

                    foreach (IStream TFlow in TransportFlows)
                    {
                        IStream TransportFlow = TFlow;
                        IStream TransportChannel;
                        string DisplayText = "";
                        // The out argument replaces the empty initial text, so DisplayText always
                        // starts from the helper's description.
                        TransportChannel = GetNetworkOperationsTransportChannel(TransportFlow, out DisplayText);
                        if (TransportChannel != null)
                        {
                            // flow property: siptpFlowActive
                            string FlowStatus = TFlow.GetProperty("siptpFlowActive");
                            if (FlowStatus == null)
                            {
                                DisplayText += " [establising]";
                            }
                            else if (FlowStatus.Equals("false"))
                            {
                                DisplayText += " [failed]";
                            }

                            // end marker
                            if (TransportChannel.Ended)
                            {
                                DisplayText += " [Closed]";
                            }
                        }
                        else
                        {
                            // A flow without a recognised channel still gets a tag, but with this
                            // fixed text instead of a description.
                            DisplayText = "Missing transport channel";
                        }
                        Result.Add(new OperationTag(DisplayText, TFlow));
                    }

                    return Result;
                }
            }

            /// <summary>
            /// Describes the transport under ChannelBase by probing in order: an optional WebSocket
            /// layer, then TLS over TCP, otherwise plain TCP, otherwise UDP. It returns the stream
            /// probed last, which is the TLS stream and not its TCP flow when TLS is present, or
            /// null if nothing matched. Even when the result is null, DisplayText can still hold
            /// "Websocket ".
            /// </summary>
            private IStream GetNetworkOperationsTransportChannel(IStream ChannelBase, out string DisplayText)
            {
                IStream TransportChannel = null;
                string LocalAddress = null;
                string RemoteAddress = null;
                DisplayText = "";

                // If this layer exists, the probing moves down to the raw WebSocket beneath it. If
                // the raw WebSocket is missing, ChannelBase is kept, and TransportChannel is
                // overwritten by the TLS probe.
                TransportChannel = ChannelBase.GetDirectSinkStream(m_InwsChannelStreamName);
                if (TransportChannel != null)
                {
                    IStream RawWebsocket = TransportChannel.GetDirectSinkStream(m_WebSocketChannelStreamName);
                    if (RawWebsocket != null)
                    {
                        DisplayText = "Websocket ";
                        ChannelBase = RawWebsocket;
                    }
                }

                TransportChannel = ChannelBase.GetDirectSinkStream(m_InsTlsChannelStreamName);
                if (TransportChannel != null)
                {
                    DisplayText += "TLS ";
                    IStream TcpFlow = TransportChannel.GetDirectSinkStream(m_InTcpChannelStreamName);
                    if (TcpFlow != null)
                    {
                        // For TLS, the direction comes from whether the TCP flow has a proposal
                        // sink. Example result: "TLS [incoming]: L <- R", where L and R are the
                        // local and remote properties.
                        bool Incoming = TcpFlow.GetDirectSinkStream(m_InTcpChannelProposalStreamName) != null;
                        DisplayText += Incoming ? "[incoming]: " : "[outgoing]: ";
                        LocalAddress = TcpFlow.GetProperty(m_InLocalTcpAddressProperty);
                        RemoteAddress = TcpFlow.GetProperty(m_InRemoteTcpAddressProperty);
                        // The addresses are appended only when both are present. Otherwise the
                        // text ends after the direction label.
                        if ((!string.IsNullOrEmpty(LocalAddress)) && (!string.IsNullOrEmpty(RemoteAddress)))
                        {
                            DisplayText += LocalAddress + (Incoming ? " <- " : " -> ") + RemoteAddress;
                        }
                    }
                }
                else
                {
                    TransportChannel = ChannelBase.GetDirectSinkStream(m_InTcpChannelStreamName);
                    if (TransportChannel != null)
                    {
                        DisplayText += "TCP";
                        // For plain TCP, the direction comes from a listener source instead. The
                        // text has no space before the bracket, for example "TCP[outgoing]: L ->
                        // R".
                        bool Incoming = TransportChannel.GetDirectSourceStream(m_InTcpChannelListenerStreamName) != null;
                        DisplayText += Incoming ? "[incoming]: " : "[outgoing]: ";
                        LocalAddress = TransportChannel.GetProperty(m_InLocalTcpAddressProperty);
                        RemoteAddress = TransportChannel.GetProperty(m_InRemoteTcpAddressProperty);
                        if ((!string.IsNullOrEmpty(LocalAddress)) && (!string.IsNullOrEmpty(RemoteAddress)))
                        {
                            DisplayText += LocalAddress + (Incoming ? " <- " : " -> ") + RemoteAddress;
                        }
                    }
                    else
                    {
                        // UDP is probed only when neither TLS nor TCP was found. It shows just the
                        // local address and no direction.
                        TransportChannel = ChannelBase.GetDirectSinkStream(m_InUdpChannelStreamName);
                        if (TransportChannel != null)
                        {
                            DisplayText += "UDP: ";
                            LocalAddress = TransportChannel.GetProperty(m_InLocalUdpAddressProperty);
                            if (!string.IsNullOrEmpty(LocalAddress))
                            {
                                DisplayText += LocalAddress;
                            }
                        }
                    }
                }

                return TransportChannel;
            }

            /// <summary>
            /// Builds the media tags. It finds the media session views, follows each one down to
            /// its RTP parameter streams, and deduplicates them. It then emits tags for each RTP
            /// stream and the transport streams attached to it: the RTP session, ICE peers, DTLS
            /// channels, TURN channels and UDP sockets. Stream names other than the SIP and WebRTC
            /// sessions give an empty list.
            /// </summary>
            public List<IOperationTag> MediaOperations
            {
                get
                {
                    List<IOperationTag> Result = new List<IOperationTag>();
                    List<IStream> MediaSessionView = new List<IStream>();
                    List<IStream> RtpFlow = new List<IStream>();

                    if (m_Name.Equals(m_TelSipSessionStreamName))
                    {
                        IStream UaSession = GetDirectSinkStream(m_SipUaSessionStreamName);
                        if (UaSession != null)
                        {
                            // The list returned by the lookup replaces the empty list created
                            // above.
                            MediaSessionView = UaSession.GetDirectSinkStreams(m_MnsSessionStreamName);
                        }                        
                    }

                    else if (m_Name.Equals(m_TelWebRtcSessionStreamName))
                    {
                        IStream WebrtcSession = GetDirectSinkStream(m_WebRtcSessionStreamName);
                        if (WebrtcSession != null)
                        {
                            IStream MnsSession = WebrtcSession.GetDirectSinkStream(m_WebRtcMnsSessionStreamName);
                            if (MnsSession != null)
                            {
                                MediaSessionView = MnsSession.GetDirectSinkStreams(m_MnsSessionStreamName);
                            }  
                        }
                    }


                    foreach (IStream SV in MediaSessionView)
                    {
                        List<IStream> MnsHandler = SV.GetDirectSinkStreams(m_MnsHandlerStreamName);
                        foreach (IStream MH in MnsHandler)
                        {
                            // The payload handler is a source of the handler. Every other step in
                            // this chain goes through sink links.
                            IStream MnsPayloadHandler = MH.GetDirectSourceStream(m_MnsPayloadHandlerStreamName);
                            if (MnsPayloadHandler != null)
                            {
                                IStream MnsPayloadComponent = MnsPayloadHandler.GetDirectSinkStream(m_MnsPayloadComponentStreamName);
                                if (MnsPayloadComponent != null)
                                {
                                    IStream MnsTransportComponent = MnsPayloadComponent.GetDirectSinkStream(m_MnsTransportComponentStreamName);
                                    if (MnsTransportComponent != null)
                                    {
                                        // Every negotiated state can contribute an RTP parameter
                                        // stream. The duplicate check keeps each stream once, even
                                        // when several states point to it.
                                        foreach (IStream MnsNegotiatedState in MnsTransportComponent.GetDirectSinkStreams(m_MnsTransportNegotiatedState))
                                        {
                                            IStream MnsTransportChannel = MnsNegotiatedState.GetDirectSinkStream(m_MnsTransportChannel);
                                            if (MnsTransportChannel != null)
                                            {
                                                IStream ImnRtpParams = MnsTransportChannel.GetDirectSinkStream(m_ImnRtpSessionStreamName);
                                                if (ImnRtpParams != null)
                                                {
                                                    if (!RtpFlow.Contains(ImnRtpParams))
                                                    {
                                                        RtpFlow.Add(ImnRtpParams);
                                                    }
                                                }
                                            }
                                        }
                                        // RtpFlow counts everything collected so far across all
                                        // views and handlers. So the outgoing fallback runs only
                                        // while nothing negotiated has been found anywhere yet.
                                        if (RtpFlow.Count == 0)
                                        {
                                            // use outgoing if nothing is negotiated
                                            IStream MnsTransportOutgoing = MnsTransportComponent.GetDirectSinkStream(m_MnsTransportOutgoing);
                                            if (MnsTransportOutgoing != null)
                                            {
                                                IStream ImnRtpParams = MnsTransportOutgoing.GetDirectSinkStream(m_ImnRtpSessionStreamName);
                                                if (ImnRtpParams != null)
                                                {
                                                    if (!RtpFlow.Contains(ImnRtpParams))
                                                    {
                                                        RtpFlow.Add(ImnRtpParams);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The cast to XzwoStream is needed to call the two-argument,
                    // annotation-matching GetDirectSinkStream, which is private to this class.
                    foreach (XzwoStream RF in RtpFlow)
                    {
                        Result.Add(new OperationTag(RF));
                        IStream RtpTflow = RF.GetDirectSinkStream(m_RtpSessionStreamName);
                        if (RtpTflow != null)
                        {
                            Result.Add(new OperationTag(RtpTflow));
                        }
                        IStream IceSession = RF.GetDirectSinkStream(m_ImnRtpIceSessionStreamName);
                        if (IceSession != null)
                        {
                            // Adds one tag per ICE peer. The label has the ufrag value that
                            // ExtendedProperty reads from the peer's setup property. If that value
                            // is missing, the label stays "ICE Peer: ".
                            foreach (IStream P in IceSession.GetDirectSinkStreams(m_IcePeerStreamName))
                            {
                                string DisplayText = "ICE Peer: ";
                                string PeerHost = P.GetProperty(m_IcePeerRemoteSetupInitialProperty);
                                if (PeerHost != null)
                                {
                                    ExtendedProperty Prop = new ExtendedProperty(PeerHost);
                                    string UfragPeer = Prop.Get("ufrag");
                                    if (!string.IsNullOrEmpty(UfragPeer))
                                    {
                                        DisplayText += UfragPeer;
                                    }
                                }
                                Result.Add(new OperationTag(DisplayText, P));
                            }
                        }

                        // The DTLS token has up to four pools, all with the same stream name and
                        // told apart only by annotation. They are emitted in this order: RTP,
                        // RTCP, TURN RTP, TURN RTCP. The flags passed with each one shape that
                        // pool's labels.
                        XzwoStream RtpToken = RF.GetDirectSinkStream(m_InmRtpDtlsSessionStreamName) as XzwoStream;
                        if (RtpToken != null)
                        {
                            IStream RtpPoolRtp = RtpToken.GetDirectSinkStream(m_ImnRtpDtlsPoolStreamName, m_ImnUdpRtpPoolAnnotation);
                            if (RtpPoolRtp != null)
                            {
                                Result.AddRange(GetMediaDtlsChannelsFromPool(RtpPoolRtp, true, false));
                            }
                            RtpPoolRtp = RtpToken.GetDirectSinkStream(m_ImnRtpDtlsPoolStreamName, m_ImnUdpRtcpPoolAnnotation);
                            if (RtpPoolRtp != null)
                            {
                                Result.AddRange(GetMediaDtlsChannelsFromPool(RtpPoolRtp, false, false));
                            }
                            RtpPoolRtp = RtpToken.GetDirectSinkStream(m_ImnRtpDtlsPoolStreamName, m_ImnTurnUdpRtpPoolAnnotation);
                            if (RtpPoolRtp != null)
                            {
                                Result.AddRange(GetMediaDtlsChannelsFromPool(RtpPoolRtp, true, true));
                            }
                            RtpPoolRtp = RtpToken.GetDirectSinkStream(m_ImnRtpDtlsPoolStreamName, m_ImnTurnUdpRtcpPoolAnnotation);
                            if (RtpPoolRtp != null)
                            {
                                Result.AddRange(GetMediaDtlsChannelsFromPool(RtpPoolRtp, false, true));
                            }
                        }

                        // All four TURN lookups use the same stream name and differ only by
                        // annotation, so each label's transport and RTP/RTCP wording comes from
                        // the annotation that matched.
                        IStream SessionRtp = RF.GetDirectSinkStream(m_TurnUdpSessionStreamName, m_ImnTurnUdpSessionRtpAnnotation);
                        if (SessionRtp != null)
                        {
                            Result.Add(new OperationTag("TURN channel [RTP, UDP]", SessionRtp));
                        }
                        SessionRtp = RF.GetDirectSinkStream(m_TurnUdpSessionStreamName, m_ImnTurnUdpSessionRtcpAnnotation);
                        if (SessionRtp != null)
                        {
                            Result.Add(new OperationTag("TURN channel [RTCP, UDP]", SessionRtp));
                        }
                        SessionRtp = RF.GetDirectSinkStream(m_TurnUdpSessionStreamName, m_ImnTurnTcpSessionRtpAnnotation);
                        if (SessionRtp != null)
                        {
                            Result.Add(new OperationTag("TURN channel [RTP, TCP]", SessionRtp));
                        }
                        SessionRtp = RF.GetDirectSinkStream(m_TurnUdpSessionStreamName, m_ImnTurnTcpSessionRtcpAnnotation);
                        if (SessionRtp != null)
                        {
                            Result.Add(new OperationTag("TURN channel [RTCP, TCP]", SessionRtp));
                        }

                        // The RTP and RTCP sockets are told apart by annotation. The local address
                        // is appended whenever the property exists, even if it is empty.
                        IStream UdpChannelRtp = RF.GetDirectSinkStream(m_InUdpChannelStreamName, m_ImnInUdpChannelRtpAnnotation);
                        if (UdpChannelRtp != null)
                        {
                            string DisplayText = "UDP Socket [RTP]: ";
                            string LocalAddress = UdpChannelRtp.GetProperty(m_InLocalUdpAddressProperty);
                            if (LocalAddress != null)
                            {
                                DisplayText += LocalAddress;
                            }
                            Result.Add(new OperationTag(DisplayText, UdpChannelRtp));
                        }
                        UdpChannelRtp = RF.GetDirectSinkStream(m_InUdpChannelStreamName, m_ImnInUdpChannelRtcpAnnotation);
                        if (UdpChannelRtp != null)
                        {
                            string DisplayText = "UDP Socket [RTCP]: ";
                            string LocalAddress = UdpChannelRtp.GetProperty(m_InLocalUdpAddressProperty);
                            if (LocalAddress != null)
                            {
                                DisplayText += LocalAddress;
                            }
                            Result.Add(new OperationTag(DisplayText, UdpChannelRtp));
                        }
                    }

                    return Result;
                }
            }
            /// <summary>
            /// Returns one tag per DTLS channel found under the pool. The label is built from the
            /// flags, the channel's mode message and its remote-address message. Pool channels that
            /// have no DTLS stream under them are skipped.
            /// </summary>
            private List<IOperationTag> GetMediaDtlsChannelsFromPool(IStream DtlsPool, bool Rtp, bool Turn)
            {
                List<IOperationTag> Result = new List<IOperationTag>();
                List<IStream> DtlsChannels = DtlsPool.GetDirectSinkStreams(m_ImnRtpDtlsChannelStreamName);
                foreach (IStream DtlsChannel in DtlsChannels)
                {
                    XzwoStream InsDtlsChannel = DtlsChannel.GetDirectSinkStream(m_InsDtlsChannelStreamName) as XzwoStream;
                    if (InsDtlsChannel != null)
                    {
                        // Example: with Turn true and Rtp false, the label starts "DTLS Channel
                        // [TURN,  RTCP, ", with two spaces, because both fragments carry a
                        // separator.
                        string DisplayText = "DTLS Channel [" + (Turn ? "TURN, "  : "") + (Rtp ? " RTP, " : " RTCP, ");
                        // the DTLS channel mode
                        string Mode = InsDtlsChannel.GetMessageAfterPrefix(m_InsDtlsChannelMessageModePrefix);
                        // the peer IP address
                        string RemoteAddress = InsDtlsChannel.GetMessageAfterPrefix(m_InsDtlsChannelMessageRemoteAddressPrefix);
                        // A client mode reads as outgoing and a server mode as incoming. A missing
                        // or unknown mode just closes the bracket.
                        if ((!string.IsNullOrEmpty(Mode)) && (Mode.Equals(m_InsDtlsChannelModeClient)))
                        {
                            DisplayText += "outgoing] ";
                        }
                        else if ((!string.IsNullOrEmpty(Mode)) && (Mode.Equals(m_InsDtlsChannelModeServer)))
                        {
                            DisplayText += "incoming] ";
                        }
                        else
                        {
                            DisplayText += "] ";
                        }
                        // The address is appended only when the remote-address message exists.
                        // Otherwise the label ends after the bracket.
                        if (RemoteAddress != null)
                        {
                            DisplayText += RemoteAddress;
                        }
                        Result.Add(new OperationTag(DisplayText, InsDtlsChannel));
                    }
                }
                return Result;
            }
            /// <summary>
            /// Returns the first direct sink link whose target name and item annotation both match.
            /// Items without an annotation never match, so passing a null Annotation finds nothing.
            /// </summary>
            private IStream GetDirectSinkStream(string Name, string Annotation)
            {
                lock (m_Items)
                {
                    foreach (XzwoStreamItem Item in m_Items)
                    {
                        if (Item.IsLinkSink)
                        {
                            if (Item.LinkedStream.Name.Equals(Name))
                            {
                                if ((Item.Annotation != null) && (Item.Annotation.Equals(Annotation)))
                                {
                                    return Item.LinkedStream;
                                }
                            }
                        }
                    }
                }
                return null;
            }
            private partial class DecodeRtpHeaderFromMessage : IRtpHeaderInfo
            {
                /// <summary>
                /// Each field stays at its default of zero when its key is missing from the message
                /// or its value fails to parse.
                /// </summary>
                private int m_PacketLength;
                private int m_PayloadLength;
                private int m_PayloadType;
                private int m_Sequence;
                private int m_Index;
                private int m_TimeStamp;
                private int m_CsrcCount;
                private int m_Marker;

                /// <summary>
                /// Parses "key: value" pairs separated by commas. Every parse runs inside a try, so
                /// one bad value leaves its field at zero without stopping the rest.
                /// </summary>
                public DecodeRtpHeaderFromMessage(string Message)
                {
                    // The text before the first comma has no key of its own, so "l: " is prepended
                    // to make it the packet length. Example: "120, pt: 8, seq: 5" becomes the
                    // pairs l=120, pt=8, seq=5.
                    foreach (string Token in ("l: " + Message).Split(new char[] { ',' }))
                    {
                        string[] Pair = Token.Split(new char[] { ':' });
                        // Tokens with no colon, or with more than one, are skipped. Only leading
                        // spaces are trimmed, so a key followed by a space before its colon does
                        // not match any name below.
                        if (Pair.Length == 2)
                        {
                            string PropertyName = Pair[0].TrimStart(new char[] { ' ' });
                            string PropertyValue = Pair[1].TrimStart(new char[] { ' ' });
                            try
                            {
                                if (PropertyName.CompareTo("l") == 0)
                                {
                                    m_PacketLength = Convert.ToInt32(PropertyValue);
                                }
                                else if (PropertyName.CompareTo("m") == 0)
                                {
                                    m_Marker = Convert.ToInt32(PropertyValue);
                                }
                                else if (PropertyName.CompareTo("pt") == 0)
                                {
                                    m_PayloadType = Convert.ToInt32(PropertyValue);
                                }
                                else if (PropertyName.CompareTo("plen") == 0)
                                {
                                    m_PayloadLength = Convert.ToInt32(PropertyValue);
                                }
                                else if (PropertyName.CompareTo("seq") == 0)
                                {
                                    m_Sequence = Convert.ToInt32(PropertyValue);
                                }
                                else if (PropertyName.CompareTo("idx") == 0)
                                {
                                    m_Index = Convert.ToInt32(PropertyValue);
                                }
                                else if (PropertyName.CompareTo("ts") == 0)
                                {
                                    // hex to dec: 58ff = 22783
                                    m_TimeStamp = Convert.ToInt32(PropertyValue.Substring(2), 16);
                                }
                                else if (PropertyName.CompareTo("csrcCount") == 0)
                                {
                                    m_CsrcCount = Convert.ToInt32(PropertyValue);
                                }
                            }
                            catch { }
                        }
                    }
                }

                /// <summary>
                /// These read-only accessors return the values parsed by the constructor, or zero
                /// when the value was absent or could not be parsed.
                /// </summary>
                public int PacketLength { get { return m_PacketLength; } }
                public int PayloadLength { get { return m_PayloadLength; } }
                public int PayloadType { get { return m_PayloadType; } }
                public int Sequence { get { return m_Sequence; } }
            }
        }
    }
}
