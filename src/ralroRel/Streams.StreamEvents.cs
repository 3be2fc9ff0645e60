/*
 * Turns recorded stream events (links, link deletions, messages, property sets and clears) into
 * per-stream item histories and keeps the filtered views in step with them. Each handler resolves
 * the stream through GetStream and appends an XzwoStreamItem stamped with the next value of the
 * shared m_NextOrderId counter. If a filter list exists, the handler then adds the stream to that
 * list or removes it, under a lock on m_StreamList. Link events write a pair of items, one on each
 * stream, and may first record implicit deletions of older links that carry the same annotation.
 * Property events also feed the config object list through AssignConfigObject and update a
 * transaction's method, response code and error state. XzwoStreamItem stores every event kind in
 * one shape and reuses m_Value for annotation, property value and message text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace ralroRel
{
    public partial class Streams
    {
        /// <summary>
        /// Records a link between two streams at one timestamp and does nothing unless both IDs
        /// resolve to streams. The source stream gets a LinkSink item pointing at the sink, and the
        /// sink stream gets a LinkSource item pointing at the source, each with its own annotation.
        /// Before that, either annotation may close an older link with the same annotation as an
        /// implicit delete. Afterwards, config object state is updated for whichever side is a
        /// config object, with the sink checked first.
        /// </summary>
        public void OnStreamLink(ulong Timestamp, uint SourceID, uint SinkID, string SourceAnnotation, string SinkAnnotation, StreamLinkType LinkType)
        {
            // GetStream returns null for an unknown ID or an empty array slot, so both lookups are
            // checked together below.
            XzwoStream SourceStream = GetStream(SourceID);
            XzwoStream SinkStream = GetStream(SinkID);

            if ((SourceStream != null) && (SinkStream != null))
            {
                // With m_Marked or m_MultiSource set, the event is dropped when HasLink returns
                // true on both streams for this timestamp and these annotations. In that case no
                // items are added and no order IDs are used.
                if (m_Marked || m_MultiSource)
                {
                    if (SourceStream.HasLink(Timestamp, SinkStream, false, SourceAnnotation) &&
                        SinkStream.HasLink(Timestamp, SourceStream, true, SinkAnnotation))
                    {
                        return;
                    }
                }
                // Proceed with monitoring GUI correction for "Source Stream Deleted" being identified by the usually unnamed underlying transport port
                if (!(String.IsNullOrEmpty(SourceAnnotation))
                    && !SinkStream.IsConfigObject)
                {
                    // Walks the source stream's items from newest back, stopping before index 0,
                    // which for a stream built by the XzwoStream constructor is its Start item.
                    // The first LinkSink item (a link from this stream to some sink) with a live
                    // linked stream and the same annotation is closed as implicitly deleted. A
                    // sink-delete item found first, explicit or implicit, ends the search, so a
                    // link already closed is not closed again.
                    for (int i = (SourceStream.Items.Count - 1); i > 0; i--)
                    {
                        if (SourceStream.Items[i].IsLinkSink
                            && (SourceStream.Items[i].LinkedStream != null)
                            && !(String.IsNullOrEmpty(SourceStream.Items[i].Annotation))
                            && SourceAnnotation.Equals(SourceStream.Items[i].Annotation))
                        {
                            // If the old linked stream has already ended, no implicit delete is
                            // written and the search stops.
                            if (SourceStream.Items[i].LinkedStream.Ended) break;
                            XzwoStream LinkedStream = ((XzwoStream)(SourceStream.Items[i].LinkedStream));
                            // The last argument true selects the delete constructor with bImplicit
                            // set. The source stream gets LinkSinkDeleteImplicit carrying the
                            // annotation, and the old linked stream gets LinkSourceDeleteImplicit
                            // with an empty annotation. Example: with m_NextOrderId at 40, these
                            // two items get order IDs 40 and 41, and the new link below gets 42
                            // and 43.
                            SourceStream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, LinkedStream, false, SourceAnnotation, true));
                            LinkedStream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, SourceStream, true, "", true));
                            break;
                        }
                        else if (SourceStream.Items[i].IsLinkSinkDelete)
                        {
                            // Exclude match of implicit deletion of distinct links with same annotation message
                            break;
                        } // else keep searching
                    }
                }
                // Proceed with monitoring GUI correction for "Sink Stream Deleted" being identified by the usually unnamed underlying transport arm
                if (!(String.IsNullOrEmpty(SinkAnnotation)))
                {
                    // Mirrors the source-side search on the sink stream. The newest LinkSource
                    // item with a live linked stream and the same annotation is closed implicitly,
                    // and a source-delete item found first stops the search. Unlike the source
                    // side, this runs even when the sink is a config object.
                    for (int i = (SinkStream.Items.Count - 1); i > 0; i--)
                    {
                        if (SinkStream.Items[i].IsLinkSource
                            && (SinkStream.Items[i].LinkedStream != null)
                            && !(String.IsNullOrEmpty(SinkStream.Items[i].Annotation))
                            && SinkAnnotation.Equals(SinkStream.Items[i].Annotation))
                        {
                            if (SinkStream.Items[i].LinkedStream.Ended) break;
                            XzwoStream LinkedStream = ((XzwoStream)(SinkStream.Items[i].LinkedStream));
                            // Here the sink stream gets LinkSourceDeleteImplicit with the
                            // annotation, and the old linked stream gets LinkSinkDeleteImplicit
                            // with an empty annotation.
                            SinkStream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, LinkedStream, true, SinkAnnotation, true));
                            LinkedStream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, SinkStream, false, "", true));
                            break;
                        }
                        else if (SinkStream.Items[i].IsLinkSourceDelete)
                        {
                            // Exclude match of implicit deletion of distinct links with same annotation message
                            break;
                        } // else keep searching
                    }
                }

                // The new link is written only after any implicit deletes, so the order IDs show
                // the old link closing before the new one opens. The StreamLinkType argument
                // selects the link constructor, and bSource false gives the source stream a
                // LinkSink item naming the sink.
                SourceStream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, SinkStream, false, SourceAnnotation, LinkType));
                SinkStream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, SourceStream, true, SinkAnnotation, LinkType));

                // A sink that is a config object takes precedence; the source is only checked when
                // the sink is not one.
                if (SinkStream.IsConfigObject)
                {
                    // We cannot check the value if it is a configuration instance yet, because the link annotation has not been updated yet.
                    AssignConfigObject(SinkStream);
                }
                else if (SourceStream.IsConfigObject)
                {
                    // Check if the sink is a new instance of an existing config object/wrapped
                    lock (m_ConfigObjectList)
                    {
                        // Every config object whose object stream matches the source is checked,
                        // with no early exit. One source can therefore attach the sink to more
                        // than one config object.
                        foreach (XzwoConfigObject ConfigObject in m_ConfigObjectList)
                        {
                            if (ConfigObject.MatchObjectStream(SourceStream))
                            {
                                SinkStream.IsConfigInstance = true;
                                ConfigObject.AttachConfigStream(SinkStream, SourceStream);
                                // Update if shown via filter
                                if (m_FilteredConfigObjectList != null)
                                {
                                    // The filter is rerun only when at least one criterion beyond
                                    // the plain list is set: notable, was-notable, a flag, or a
                                    // stream mode other than Any.
                                    if (m_FilterNotable || m_FilterWasNotable ||
                                        (StreamFlag.None != m_FilterFlag) ||
                                        ((StreamMode.Any != m_FilterStreamMode)))
                                    {
                                        ProcessConfigObjectFilter();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records an explicit deletion of the newest link on this stream whose stored annotation
        /// equals Annotation. The search runs backwards from the last item, stopping before index
        /// 0, looks only at LinkSink and LinkSource items, and ends at the first match; if none
        /// matches, nothing is written. Unlike OnStreamLink, earlier delete items do not stop the
        /// search.
        /// </summary>
        public void OnStreamLinkDelete(ulong Timestamp, uint ID, string Annotation)
        {
            XzwoStream Stream = GetStream(ID);

            if ((Stream != null) && (Stream.Items.Count > 0))
            {
                for (int i = (Stream.Items.Count - 1); i > 0; i--)
                {
                    if (Stream.Items[i].IsLinkSink || Stream.Items[i].IsLinkSource)
                    {
                        if ((Stream.Items[i].LinkedStream != null) && !(String.IsNullOrEmpty(Stream.Items[i].Annotation)) && Annotation.Equals(Stream.Items[i].Annotation))
                        {
                            // Each branch records the deletion on both sides: this stream gets a
                            // delete item of its own link kind carrying the annotation and the
                            // linked stream gets the opposite kind with an empty annotation, so
                            // the two sides share one timestamp.
                            if (Stream.Items[i].IsLinkSink)
                            {
                                XzwoStream LinkedStream = ((XzwoStream)(Stream.Items[i].LinkedStream));
                                // The last argument false selects the explicit LinkSinkDelete and
                                // LinkSourceDelete kinds, not the implicit ones OnStreamLink
                                // writes.
                                Stream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, LinkedStream, false, Annotation, false));
                                LinkedStream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, Stream, true, "", false));
                            }
                            else
                            {
                                XzwoStream LinkedStream = ((XzwoStream)(Stream.Items[i].LinkedStream));
                                Stream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, LinkedStream, true, Annotation, false));
                                LinkedStream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, Stream, false, "", false));
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends a message item to the stream, then decides whether the message makes the stream
        /// visible when a stream filter list exists and FilterMatchNotableModeFlag accepts the
        /// stream. With a non-empty token list, FilterMode.Messages tests the message text,
        /// FilterMode.Buffer tests the payload decoded as UTF-8, and FilterMode.AllItems tests
        /// both; any other mode matches nothing. With no tokens, every message matches. An unknown
        /// ID skips everything except the timestamp update.
        /// </summary>
        public void OnStreamMessage(ulong Timestamp, uint ID, string Message, byte[] Data)
        {
            bool bFound = false;

            // Store message independent of filtering
            XzwoStream Stream = GetStream(ID);
            if (Stream != null)
            {
                // The item is stored before any filtering, so the full history is kept even for
                // streams the filter hides, and the order ID is used whether or not the stream
                // becomes visible.
                Stream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, Message, Data));

                if (m_FilteredStreamList != null && FilterMatchNotableModeFlag(Stream))
                {
                    // Active filter for line numbers, state and/or message buffer
                    if (m_FilterTokens != null && m_FilterTokens.Length > 0)
                    {
                        if (m_FilterMode == FilterMode.Messages || m_FilterMode == FilterMode.AllItems)
                        {
                            // Compare message with filter
                            if (IsInStringArray(Message, m_FilterTokens))
                            {
                                bFound = true;
                            }
                        }

                        if (m_FilterMode == FilterMode.Buffer || m_FilterMode == FilterMode.AllItems)
                        {
                            // Compare most special messages to the filter
                            // Buffer filters are used to compare for protocol header in strings (e.g. SIP INVITE)
                            if (Data != null)
                            {
                                try
                                {
                                    // Decoding and matching sit in a try, so a failure only means
                                    // the buffer does not match; the message item is already
                                    // stored.
                                    string tmp = System.Text.Encoding.UTF8.GetString(Data);
                                    if (IsInStringArray(tmp, m_FilterTokens))
                                    {
                                        bFound = true;
                                    }
                                }
                                catch (Exception)
                                {
                                    // Ignore
                                }
                            }
                        }
                    }
                    else
                    {
                        bFound = true;
                    }
                }

                // If it machts the filter, add it to the filtered list
                if (bFound)
                {
                    // bFound can only become true inside the filter block above, so
                    // m_FilteredStreamList is non-null here. The filtered list is guarded by the
                    // lock on m_StreamList, as in the other handlers, and Contains keeps each
                    // stream in it once.
                    lock (m_StreamList)
                    {
                        if (!(m_FilteredStreamList.Contains(Stream)))
                        {
                            m_FilteredStreamList.Add(Stream);
                        }
                    }
                }
            }

            // m_LastTimestamp only moves forward, so an event with an older timestamp leaves it
            // unchanged.
            if (Timestamp > m_LastTimestamp)
            {
                // Only used for relative timestamp resolution
                m_LastTimestamp = Timestamp;
            }
        }

        /// <summary>
        /// Appends a property set item, kept as PropertySetExtended when bStore is true and as
        /// PropertySet otherwise. It then updates the stream filter, config objects, transaction
        /// data and the recording's user information. Returns true only when this call newly added
        /// the stream to m_FilteredStreamList; a dropped duplicate, an unknown ID or a stream
        /// already listed all give false.
        /// </summary>
        public bool OnStreamSetProperty(ulong Timestamp, uint ID, string Name, string Value, bool bStore)
        {
            bool bFound = false;

            // Store message independent of filtering
            XzwoStream Stream = GetStream(ID);
            if (Stream != null)
            {
                // A duplicate is a property item of the same kind (plain or stored) with equal
                // name and value at exactly this timestamp. The early return also skips the
                // m_LastTimestamp update at the end.
                if (m_Marked || m_MultiSource)
                {
                    if (Stream.HasProperty(Timestamp, Name, Value, bStore))
                    {
                        return false;
                    }
                }

                Stream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, Name, Value, bStore));

                if (m_FilteredStreamList != null && FilterMatchNotableModeFlag(Stream))
                {
                    // Only the Properties and AllItems modes let a property make a stream visible.
                    // A null token list matches every property; otherwise either the name or the
                    // value must match a token.
                    if (m_FilterMode == FilterMode.Properties || m_FilterMode == FilterMode.AllItems)
                    {
                        // Active filter for line numbers, state and/or message buffer
                        if ((m_FilterTokens == null) || IsInStringArray(Name, m_FilterTokens) || IsInStringArray(Value, m_FilterTokens))
                        {
                            // Match or no filter
                            lock (m_StreamList)
                            {
                                if (!(m_FilteredStreamList.Contains(Stream)))
                                {
                                    m_FilteredStreamList.Add(Stream);
                                    bFound = true;
                                }
                            }
                        }
                    }
                }

                if (Stream.IsConfigObject)
                {
                    // Config objects have the property update, when they are ready to be processed by the client.
                    AssignConfigObject(Stream);
                }
                if (Stream.IsConfigInstance && m_FilteredConfigObjectList != null)
                {
                    // Update the graphical view, if it is relevant on a new configuration instance arrives
                    if (m_FilterNotable || m_FilterWasNotable)
                    {
                        ProcessConfigObjectFilter();
                    }
                }

                // Transaction data is touched for the method and status code properties, and for
                // any other property while a transaction filter list exists. In that case the
                // filter test below is rerun on each property of a transaction stream.
                if (Stream.IsTransaction)
                {
                    if (Name.Equals(m_PropertySiptaServerTransactionMethod) ||
                        Name.Equals(m_PropertySiptaServerTransactionStatusCode) ||
                        (m_FilteredTransactionStreamList != null))
                    {
                        // Acquire transaction object being part of the transaction stream list
                        lock (m_TransactionStreamList)
                        {
                            // Searches from the newest transaction backwards for the one wrapping
                            // this stream. Every path out of the matched branch ends in a break,
                            // so at most one transaction is updated per call.
                            for (int iTransactionStream = (m_TransactionStreamList.Count - 1);
                                 iTransactionStream >= 0; iTransactionStream--)
                            {
                                if (m_TransactionStreamList[iTransactionStream].Stream == Stream)
                                {
                                    XzwoTransaction Transaction = m_TransactionStreamList[iTransactionStream];

                                    if (Name.Equals(m_PropertySiptaServerTransactionMethod))
                                    {
                                        Transaction.RequestMethod = Value;
                                    }
                                    else if (Name.Equals(m_PropertySiptaServerTransactionStatusCode))
                                    {
                                        Transaction.ResponseCode = Value;

                                        // A response code is an error when it starts with 5 or 6,
                                        // or when it is exactly 403 for a request whose method
                                        // equals m_RequestMethodRegister. Example: 503 sets Error;
                                        // 403 sets it only if a matching method was recorded
                                        // first; 486 does not set it. Error is not cleared
                                        // anywhere here.
                                        if (Value.StartsWith("5") || Value.StartsWith("6") ||
                                            (m_RequestMethodRegister.Equals(Transaction.RequestMethod) && Value.Equals("403")))
                                        {
                                            Transaction.Error = true;
                                        }
                                    }

                                    // Update graphical content if a filter is applied
                                    if (m_FilteredTransactionStreamList != null)
                                    {
                                        // The transaction stays in the filtered view only if it
                                        // passes five tests. They are: the notable state, with no
                                        // test when neither notable filter is set; the stream mode
                                        // Any, NotClosed or Closed checked against Ended; flag
                                        // overlap, unless the filter flag is None; client or
                                        // server side; and a case-insensitive substring of the
                                        // method or response code. Example: a filter text of inv
                                        // matches RequestMethod INVITE, and 48 matches
                                        // ResponseCode 486.
                                        if (((!(m_FilterNotable) && !(m_FilterWasNotable)) ||
                                            (m_FilterNotable && Transaction.Stream.Notable) ||
                                            (m_FilterWasNotable && Transaction.Stream.WasNotable))
                                            &&
                                            ((StreamMode.Any == m_FilterStreamMode) ||
                                            ((m_FilterStreamMode == StreamMode.NotClosed) && !(Transaction.Stream.Ended)) ||
                                            ((m_FilterStreamMode == StreamMode.Closed) && Transaction.Stream.Ended))
                                            &&
                                            ((StreamFlag.None == m_FilterFlag) || (0 != (Transaction.Stream.Flag & m_FilterFlag)))
                                            &&
                                            ((m_FilterTransactionMode == TransactionFilterMode.All) ||
                                            ((m_FilterTransactionMode == TransactionFilterMode.Server) && !(Transaction.Client)) ||
                                            ((m_FilterTransactionMode == TransactionFilterMode.Client) && Transaction.Client))
                                            &&
                                            ((String.IsNullOrEmpty(m_FilterTransactionMethodOrResponseCode)) ||
                                            (Transaction.RequestMethod.IndexOf(m_FilterTransactionMethodOrResponseCode, StringComparison.OrdinalIgnoreCase) >= 0) ||
                                            (Transaction.ResponseCode.IndexOf(m_FilterTransactionMethodOrResponseCode, StringComparison.OrdinalIgnoreCase) >= 0)
                                            ))
                                        {
                                            // A transaction already listed keeps its position;
                                            // this break leaves the transaction search loop.
                                            if (m_FilteredTransactionStreamList.Contains(Transaction))
                                            {
                                                break;
                                            }

                                            // Insert sorted by first timestamp
                                            int iPosition = 0;
                                            // Inserts before the first listed transaction whose
                                            // stream began with a higher order ID, so the list
                                            // stays ordered by the order ID of each stream's first
                                            // item. Example: with listed first items 10 and 30 and
                                            // this stream's first item at 20, the position is 1.
                                            // Breaking right after Insert is required, because
                                            // changing the list invalidates this foreach
                                            // enumerator.
                                            foreach (ITransaction FilteredTransaction in m_FilteredTransactionStreamList)
                                            {
                                                if ((FilteredTransaction.Stream != null) && (FilteredTransaction.Stream.Items[0].OrderId > Stream.Items[0].OrderId))
                                                {
                                                    m_FilteredTransactionStreamList.Insert(iPosition, Transaction);
                                                    m_TransactionStreamItemChanged = true;
                                                    break;
                                                }

                                                iPosition++;
                                            }

                                            // iPosition equals Count when no later transaction was
                                            // found, including for an empty list, so the
                                            // transaction goes to the end. After an Insert,
                                            // iPosition is smaller than the new Count and this
                                            // branch is skipped.
                                            if (iPosition >= m_FilteredTransactionStreamList.Count)
                                            {
                                                m_FilteredTransactionStreamList.Add(Transaction);
                                                m_TransactionStreamItemChanged = true;
                                            }

                                            break;
                                        }
                                        else
                                        {
                                            // A listed transaction that fails the filter is
                                            // removed. One that is not listed is left alone, and
                                            // no change is flagged.
                                            if (m_FilteredTransactionStreamList.Contains(Transaction))
                                            {
                                                m_FilteredTransactionStreamList.Remove(Transaction);
                                                m_TransactionStreamItemChanged = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a transaction filter, every update of a matching
                                        // transaction is flagged as a change.
                                        m_TransactionStreamItemChanged = true;
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }

                // Check for Userinformation to label the recording, if no other label (e.g. -label ... in command line) is provided.
                // Suppress other Userinformation messages from UDP, thus only if not done before.
                if (!m_ConfigUserInfoProcessed && m_CsStreamName.Equals(Stream.Name) && m_PropertyTrConfiguration.Equals(Name))
                {
                    // The configuration value is parsed as an extended property, and only its
                    // info.userInformation entry is decoded. m_ConfigUserInfoProcessed makes this
                    // a once-only step, so a later matching property does not replace the result.
                    ExtendedProperty RproxyConfig = new ExtendedProperty(Value);
                    m_ConfigUserInfo = UserInformation.Decode(RproxyConfig.GetExtendedProperty("info.userInformation"));
                    m_ConfigUserInfoProcessed = true;
                }
            }

            if (Timestamp > m_LastTimestamp)
            {
                // Only used for relative timestamp resolution
                m_LastTimestamp = Timestamp;
            }

            return bFound;
        }

        /// <summary>
        /// Buffer variant of the property handler. It appends a PropertySetBuffer item and, when
        /// the stream filter accepts the stream, matches the name or the buffer decoded as UTF-8
        /// against the tokens. Unlike the string variant, it ignores FilterMode and does not touch
        /// config objects, transactions or user information. Returns true only when the stream was
        /// newly added to m_FilteredStreamList.
        /// </summary>
        public bool OnStreamSetProperty(ulong Timestamp, uint ID, string Name, byte[] Value)
        {
            bool bFound = false;

            // Store message independent of filtering
            XzwoStream Stream = GetStream(ID);
            if (Stream != null)
            {
                if (m_Marked || m_MultiSource)
                {
                    // Duplicates are matched by timestamp, name and byte-for-byte contents through
                    // the buffer overload of HasProperty.
                    if (Stream.HasProperty(Timestamp, Name, Value))
                    {
                        return false;
                    }
                }

                Stream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, Value, Name));

                if (m_FilteredStreamList != null && FilterMatchNotableModeFlag(Stream))
                {
                    // Active filter for line numbers, state and/or message buffer
                    try
                    {
                        // The name is tested first, so the buffer is only decoded when the name
                        // does not match. An exception during matching is swallowed and leaves
                        // bFound false; the item is already stored.
                        if ((m_FilterTokens == null) || IsInStringArray(Name, m_FilterTokens) ||
                            IsInStringArray(System.Text.Encoding.UTF8.GetString(Value), m_FilterTokens))
                        {
                            // Match or no filter
                            lock (m_StreamList)
                            {
                                if (!(m_FilteredStreamList.Contains(Stream)))
                                {
                                    m_FilteredStreamList.Add(Stream);
                                    bFound = true;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Ignore
                    }
                }
            }

            if (Timestamp > m_LastTimestamp)
            {
                // Only used for relative timestamp resolution
                m_LastTimestamp = Timestamp;
            }

            return bFound;
        }

        /// <summary>
        /// Appends a property clear item and re-evaluates the stream only when a notable,
        /// was-notable or flag criterion is set; with none of them, the filtered list is unchanged.
        /// A stream passing the notable and flag tests is added if its name matches a token or no
        /// tokens are set, and one failing them is removed. Returns true when the list changed in
        /// either direction, and does not update m_LastTimestamp.
        /// </summary>
        public bool OnStreamClearProperty(ulong Timestamp, uint ID, string Name)
        {
            bool bFound = false;

            // Store message independent of filtering
            XzwoStream Stream = GetStream(ID);
            if (Stream != null)
            {
                Stream.AddItem(new XzwoStreamItem(Timestamp, m_NextOrderId++, Name));

                if (m_FilteredStreamList != null)
                {
                    if (m_FilterNotable || m_FilterWasNotable || (StreamFlag.None != m_FilterFlag))
                    {
                        if ((!(m_FilterNotable) && !(m_FilterWasNotable)) ||
                            (m_FilterNotable && Stream.Notable) ||
                            (m_FilterWasNotable && Stream.WasNotable))
                        {
                            // A stream passing both the notable and the flag test returns from
                            // here whether or not its name matches. The removal below is therefore
                            // reached only by a stream that fails one of these tests.
                            if ((StreamFlag.None == m_FilterFlag) || (0 != (Stream.Flag & m_FilterFlag)))
                            {
                                // Filter matches notable state

                                if ((m_FilterTokens == null) || IsInStringArray(Stream.Name, m_FilterTokens))
                                {
                                    // Match or no filter
                                    lock (m_StreamList)
                                    {
                                        if (!(m_FilteredStreamList.Contains(Stream)))
                                        {
                                            m_FilteredStreamList.Add(Stream);
                                            bFound = true;
                                        }
                                    }
                                }

                                return bFound;
                            }
                        }

                        // Filter no longer matching
                        lock (m_StreamList)
                        {
                            if (m_FilteredStreamList.Contains(Stream))
                            {
                                m_FilteredStreamList.Remove(Stream);
                                bFound = true;
                            }
                        }
                    }
                }
            }

            return bFound;
        }

        /// <summary>
        /// Pairs a StreamFlag with the identity of the stream it applies to. That identity is a
        /// unique identifier, or else the stream ID, the name and the creation timestamp.
        /// </summary>
        private class StreamFilterFlag
        {
            public StreamFilterFlag(string UniqueIdentifier, uint StreamId, string StreamName, ulong Timestamp, StreamFlag Flag)
            {
                CreateTimestamp = Timestamp;
                Id = StreamId;
                Name = StreamName;
                this.Flag = Flag;
                this.UniqueIdentifier = UniqueIdentifier;
            }

            /// <summary>
            /// A non-empty unique identifier on both sides decides alone, by exact equality; if
            /// only one side has one, the fallback tests apply. In the fallback, a stored
            /// CreateTimestamp of 0 accepts any timestamp, the ID must be equal, and the stored
            /// name must be non-empty and equal to StreamName. Example: stored ID 7, name call and
            /// timestamp 0 match (null, 7, call, 12345) but not (null, 8, call, 12345), and a
            /// stored timestamp of 500 would reject 12345.
            /// </summary>
            public bool Match(string UniqueIdentifier, uint StreamId, string StreamName, ulong Timestamp)
            {
                if (!(String.IsNullOrEmpty(UniqueIdentifier)) && !(String.IsNullOrEmpty(this.UniqueIdentifier)))
                {
                    return this.UniqueIdentifier.Equals(UniqueIdentifier);
                }

                if ((0 != CreateTimestamp) && (Timestamp != CreateTimestamp))
                {
                    return false;
                }
                if (StreamId != Id)
                {
                    return false;
                }
                if (String.IsNullOrEmpty(Name))
                {
                    return false;
                }
                if (!(Name.Equals(StreamName)))
                {
                    return false;
                }
                return true;
            }

            private ulong CreateTimestamp { get; set; }
            private uint Id { get; set; }
            private string Name { get; set; }
            public StreamFlag Flag { get; private set; }
            public string UniqueIdentifier { get; private set; }
        }

        /// <summary>
        /// One entry in a stream's history. Each constructor fixes the kind through the private
        /// Type enum and fills only the fields that kind uses, leaving the rest null or Unknown;
        /// the Is properties expose that kind. m_Value is shared: it holds the annotation for link
        /// items, the value for property sets and the text for messages.
        /// </summary>
        private class XzwoStreamItem : IStreamItem
        {
            /// <summary>
            /// Link kinds name the role of the linked stream: a LinkSink item sits on the source
            /// stream and points at its sink. Each delete kind has an explicit and an implicit
            /// form.
            /// </summary>
            private enum Type
            {
                Start = 0,
                End = 1,
                LinkSource = 2,
                LinkSink = 3,
                LinkSourceDelete = 4,
                LinkSinkDelete = 5,
                LinkSourceDeleteImplicit = 6,
                LinkSinkDeleteImplicit = 7,
                PropertySet = 8,
                PropertySetExtended = 9,
                PropertySetBuffer = 10,
                PropertyClear = 11,
                Message = 12
            }

            private ulong m_Timestamp;
            private uint m_OrderId;
            private Type m_Type;
            private string m_Name;
            private string m_Value;
            private byte[] m_Buffer;
            private XzwoStream m_LinkedStream;
            /// <summary>
            /// No constructor sets m_Notable, so it starts false and changes only through the
            /// Notable setter.
            /// </summary>
            private bool m_Notable;
            private StreamLinkType m_LinkType;

            /// <summary>
            /// Start or End marker, with bEnd selecting End; it has no name, value, buffer or
            /// linked stream.
            /// </summary>
            public XzwoStreamItem(ulong Timestamp, uint OrderId, bool bEnd)
            {
                m_Timestamp = Timestamp;
                m_OrderId = OrderId;
                m_Type = bEnd ? Type.End : Type.Start;
                m_Name = null;
                m_Value = null;
                m_Buffer = null;
                m_LinkedStream = null;
                m_LinkType = StreamLinkType.Unknown;
            }

            /// <summary>
            /// Property set item. bStore selects PropertySetExtended, which HasProperty treats as a
            /// different kind from PropertySet when looking for duplicates.
            /// </summary>
            public XzwoStreamItem(ulong Timestamp, uint OrderId, string Name, string Value, bool bStore)
            {
                m_Timestamp = Timestamp;
                m_OrderId = OrderId;
                m_Type = bStore ? Type.PropertySetExtended : Type.PropertySet;
                m_Name = Name;
                m_Value = Value;
                m_Buffer = null;
                m_LinkedStream = null;
                m_LinkType = StreamLinkType.Unknown;
            }

            /// <summary>
            /// Buffer property item. Its parameter order (buffer, then name) differs from the
            /// message constructor (text, then buffer), and that order is what tells the two
            /// overloads apart.
            /// </summary>
            public XzwoStreamItem(ulong Timestamp, uint OrderId, byte[] BufferProperty, string Name)
            {
                m_Timestamp = Timestamp;
                m_OrderId = OrderId;
                m_Type = Type.PropertySetBuffer;
                m_Name = Name;
                m_Value = null;
                m_Buffer = BufferProperty;
                m_LinkedStream = null;
                m_LinkType = StreamLinkType.Unknown;
            }

            /// <summary>
            /// Message item: the text goes into m_Value and the payload into m_Buffer.
            /// </summary>
            public XzwoStreamItem(ulong Timestamp, uint OrderId, string Message, byte[] Buffer)
            {
                m_Timestamp = Timestamp;
                m_OrderId = OrderId;
                m_Type = Type.Message;
                m_Name = null;
                m_Value = Message;
                m_Buffer = Buffer;
                m_LinkedStream = null;
                m_LinkType = StreamLinkType.Unknown;
            }

            /// <summary>
            /// Property clear item carrying only the name.
            /// </summary>
            public XzwoStreamItem(ulong Timestamp, uint OrderId, string Name)
            {
                m_Timestamp = Timestamp;
                m_OrderId = OrderId;
                m_Type = Type.PropertyClear;
                m_Name = Name;
                m_Value = null;
                m_Buffer = null;
                m_LinkedStream = null;
                m_LinkType = StreamLinkType.Unknown;
            }

            /// <summary>
            /// Link item. bSource true gives LinkSource, meaning Link is the source of the stream
            /// holding this item. A StreamLinkType as the last argument selects this overload; a
            /// bool there selects the delete constructor below.
            /// </summary>
            public XzwoStreamItem(ulong Timestamp, uint OrderId, XzwoStream Link, bool bSource, string Annotation, StreamLinkType LinkType)
            {
                m_Timestamp = Timestamp;
                m_OrderId = OrderId;
                m_Type = bSource ? Type.LinkSource : Type.LinkSink;
                m_Name = null;
                m_Value = Annotation;
                m_Buffer = null;
                m_LinkedStream = Link;
                m_LinkType = LinkType;
            }

            /// <summary>
            /// Link delete item. bImplicit chooses between the explicit kinds written by
            /// OnStreamLinkDelete and the implicit kinds written when a new link closes an older
            /// one with the same annotation. The link type is Unknown for every delete.
            /// </summary>
            public XzwoStreamItem(ulong Timestamp, uint OrderId, XzwoStream Link, bool bSource, string Annotation, bool bImplicit)
            {
                m_Timestamp = Timestamp;
                m_OrderId = OrderId;

                if (!(bImplicit))
                {
                    m_Type = bSource ? Type.LinkSourceDelete : Type.LinkSinkDelete;
                }
                else
                {
                    m_Type = bSource ? Type.LinkSourceDeleteImplicit : Type.LinkSinkDeleteImplicit;
                }
                m_Name = null;
                m_Value = Annotation;
                m_Buffer = null;
                m_LinkedStream = Link;
                m_LinkType = StreamLinkType.Unknown;
            }

            public bool IsStart
            {
                get
                {
                    return m_Type == Type.Start;
                }
            }

            public bool IsEnd
            {
                get
                {
                    return m_Type == Type.End;
                }
            }

            public bool IsLinkSink
            {
                get
                {
                    return m_Type == Type.LinkSink;
                }
            }

            public bool IsLinkSource
            {
                get
                {
                    return m_Type == Type.LinkSource;
                }
            }

            /// <summary>
            /// Covers both explicit and implicit sink deletes, which is why OnStreamLink's backward
            /// search stops at either kind.
            /// </summary>
            public bool IsLinkSinkDelete
            {
                get
                {
                    return m_Type == Type.LinkSinkDelete ||
                        m_Type == Type.LinkSinkDeleteImplicit;
                }
            }

            public bool IsLinkSourceDelete
            {
                get
                {
                    return m_Type == Type.LinkSourceDelete ||
                        m_Type == Type.LinkSourceDeleteImplicit;
                }
            }

            /// <summary>
            /// True for implicit deletes in either direction.
            /// </summary>
            public bool IsLinkDeleteImplicit
            {
                get
                {
                    return m_Type == Type.LinkSinkDeleteImplicit ||
                        m_Type == Type.LinkSourceDeleteImplicit;
                }
            }

            public bool IsPropertySet
            {
                get
                {
                    return m_Type == Type.PropertySet;
                }
            }

            public bool IsPropertySetExtended
            {
                get
                {
                    return m_Type == Type.PropertySetExtended;
                }
            }

            public bool IsPropertySetBuffer
            {
                get
                {
                    return m_Type == Type.PropertySetBuffer;
                }
            }

            public bool IsPropertyClear
            {
                get
                {
                    return m_Type == Type.PropertyClear;
                }
            }

            public bool IsMessage
            {
                get
                {
                    return m_Type == Type.Message;
                }
            }

            public bool Notable
            {
                get
                {
                    return m_Notable;
                }
                set
                {
                    m_Notable = value;
                }
            }

            public ulong Timestamp
            {
                get
                {
                    return m_Timestamp;
                }
            }

            public uint OrderId
            {
                get
                {
                    return m_OrderId;
                }
            }

            /// <summary>
            /// Exposed as IStream; callers that need the concrete stream cast it back to
            /// XzwoStream, as OnStreamLink does.
            /// </summary>
            public IStream LinkedStream
            {
                get
                {
                    return m_LinkedStream;
                }
            }

            /// <summary>
            /// Annotation, PropertyValue and Message all read m_Value, so the meaning depends on
            /// the item kind; for example, a message item's Annotation returns its text.
            /// </summary>
            public string Annotation
            {
                get
                {
                    return m_Value;
                }
            }

            public string PropertyName
            {
                get
                {
                    return m_Name;
                }
            }

            public string PropertyValue
            {
                get
                {
                    return m_Value;
                }
            }

            public string Message
            {
                get
                {
                    return m_Value;
                }
            }

            public byte[] Buffer
            {
                get
                {
                    return m_Buffer;
                }
            }

            public StreamLinkType LinkType
            {
                get
                {
                    return m_LinkType;
                }
            }
        }

        private partial class XzwoStream : IStream
        {
            /// <summary>
            /// OnEnded appends an End item and sets this flag; Reopen clears it.
            /// </summary>
            private bool m_Ended;
            private bool m_SigSession;
            private bool m_ConfigObject;
            private bool m_ConfigInstance;
            private bool m_Transaction;

            private string m_Name;
            private string m_DisplayName;
            private string m_GroupContext;

            /// <summary>
            /// Holds the stream ID passed to the constructor.
            /// </summary>
            private uint m_Index;
            private bool m_Notable;
            private bool m_WasNotable;
            private StreamFlag m_Flag;
            private StreamFlag m_FlagByProperty;

            private string m_ReceiveAudioFile;
            private string m_SendAudioFile;

            private string m_UniqueIdentifier;

            private List<XzwoStream> m_Sinks = new List<XzwoStream>();
            private List<XzwoStream> m_Sources = new List<XzwoStream>();
            /// <summary>
            /// Chronological item history; HasProperty locks it while scanning.
            /// </summary>
            private List<IStreamItem> m_Items = new List<IStreamItem>();

            /// <summary>
            /// The Start item is added first, stamped with the caller's OrderId, so index 0 of
            /// every stream created here is its Start item. The backward search loops in the event
            /// handlers stop before that index.
            /// </summary>
            public XzwoStream(ulong Timestamp, uint OrderId, uint ID, string Name, string DisplayName, string GroupContext, string UniqueIdentifier)
            {
                AddItem(new XzwoStreamItem(Timestamp, OrderId, false));

                m_Ended = false;

                m_Name = Name;
                m_DisplayName = DisplayName;
                m_GroupContext = GroupContext;
                m_Index = ID;
                m_Notable = false;
                m_WasNotable = false;
                m_Flag = StreamFlag.None;
                m_FlagByProperty = StreamFlag.None;
                m_UniqueIdentifier = UniqueIdentifier;
            }

            /// <summary>
            /// Marks the stream ended by appending an End item; the order ID comes from the caller.
            /// </summary>
            public void OnEnded(ulong Timestamp, uint OrderId)
            {
                AddItem(new XzwoStreamItem(Timestamp, OrderId, true));
                m_Ended = true;
            }

            /// <summary>
            /// Undoes OnEnded. The End item is removed only if it is still the last item, so an End
            /// followed by later items stays in the history while the stream is marked open again.
            /// </summary>
            public void Reopen()
            {
                if (m_Ended)
                {
                    if ((m_Items.Count > 0) && m_Items[m_Items.Count - 1].IsEnd)
                    {
                        m_Items.RemoveAt(m_Items.Count - 1);
                    }
                    m_Ended = false;
                }
            }

            /// <summary>
            /// Duplicate check used when m_Marked or m_MultiSource is set. Only items with exactly
            /// the same timestamp count, and a plain set never matches a stored set. The foreach
            /// casts each item to XzwoStreamItem.
            /// </summary>
            public bool HasProperty(ulong Timestamp, string Name, string Value, bool bStore)
            {
                lock (m_Items)
                {
                    foreach (XzwoStreamItem Item in m_Items)
                    {
                        if (Timestamp == Item.Timestamp)
                        {
                            if ((Item.IsPropertySet && !(bStore)) ||
                                (Item.IsPropertySetExtended && bStore))
                            {
                                if (Name.Equals(Item.PropertyName) &&
                                    Value.Equals(Item.PropertyValue))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Buffer duplicate check. It compares name and contents byte by byte, and considers
            /// only buffer property items.
            /// </summary>
            public bool HasProperty(ulong Timestamp, string Name, byte[] Value)
            {
                lock (m_Items)
                {
                    foreach (XzwoStreamItem Item in m_Items)
                    {
                        if (Timestamp == Item.Timestamp &&
                            Item.IsPropertySetBuffer &&
                            Name.Equals(Item.PropertyName) &&
                            CompareByteArray(Value, Item.Buffer))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Different lengths return false at once; equal-length arrays are compared element by
            /// element. Example: {1,2} against {1,2,3} returns false without entering the loop.
            /// </summary>
            private bool CompareByteArray(byte[] ArrA, byte[] ArrB)
            {
                if (ArrA.Length != ArrB.Length)
                {
                    return false;
                }

                for (int i = 0; i < ArrA.Length; i++)
                {
                    if (ArrA[i] != ArrB[i])
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Finds the pending signalling session stream with this ID and creation time, appends it
        /// to m_SigSessionList and returns it, or returns null. The entry stays in
        /// m_PendingSigSessionList, since RemoveSigProposalStream is what takes entries out of it.
        /// Both lists are guarded by the lock on m_StreamList.
        /// </summary>
        public IStream GetSigSessionStream(int Index, ulong Timestamp)
        {
            IStream StreamObject = null;
            int iPosition = 0;

            lock (m_StreamList)
            {
                foreach (IStream Entry in m_PendingSigSessionList)
                {
                    if ((Entry.ID == Index) && (Entry.CreateTime == Timestamp))
                    {
                        StreamObject = Entry;
                        m_SigSessionList.Add(Entry);
                        break;
                    }
                    iPosition++;
                }
            }

            return StreamObject;
        }

        /// <summary>
        /// Looks up a stream already moved into m_SigSessionList by GetSigSessionStream, matching
        /// ID and creation time, and returns null when it is absent. The list is not changed.
        /// </summary>
        public IStream GetSigSessionStreamForTransferred(int Index, ulong Timestamp)
        {
            IStream StreamObject = null;

            lock (m_StreamList)
            {
                foreach (IStream Entry in m_SigSessionList)
                {
                    if ((Entry.ID == Index) && (Entry.CreateTime == Timestamp))
                    {
                        StreamObject = Entry;
                        break;
                    }
                }
            }

            return StreamObject;
        }

        /// <summary>
        /// Removes the first pending session entry with this ID and creation time whose name is
        /// m_SipUaDialogProposalStreamName or m_SessionEstablishBaseStreamName. Matching entries
        /// with other names are skipped, and the search continues.
        /// </summary>
        public void RemoveSigProposalStream(int Index, ulong Timestamp)
        {
            int iPosition = 0;

            lock (m_StreamList)
            {
                foreach (IStream Entry in m_PendingSigSessionList)
                {
                    if ((Entry.ID == Index) && (Entry.CreateTime == Timestamp))
                    {
                        if (Entry.Name.Equals(m_SipUaDialogProposalStreamName) ||
                            Entry.Name.Equals(m_SessionEstablishBaseStreamName))
                        {
                            // Breaking right after RemoveAt is required, because continuing the
                            // foreach over a changed list would throw.
                            m_PendingSigSessionList.RemoveAt(iPosition);
                            break;
                        }
                    }
                    iPosition++;
                }
            }
        }

        /// <summary>
        /// IDs below the length of m_ActiveStreamArray are read straight from that array, and the
        /// slot may be null. Larger IDs fall back to a linear search of m_ActiveStreamList. Null
        /// means no active stream, and every caller in this file checks for it. Example: with an
        /// array of length 1024, ID 5 is an index read and ID 5000 is a list search.
        /// </summary>
        private XzwoStream GetStream(uint ID)
        {
            // Searching stream based on the index
            XzwoStream Stream = null;

            if (ID < m_ActiveStreamArray.Length)
            {
                Stream = m_ActiveStreamArray[ID];
            }
            else
            {
                // Index not in the list, try searching through it
                foreach (XzwoStream Entry in m_ActiveStreamList)
                {
                    if (Entry.ID == (long)ID)
                    {
                        Stream = Entry;
                        break;
                    }
                }
            }
            return Stream;
        }

        /// <summary>
        /// Called when a config object stream gets a link or a property. A stream still in
        /// m_ConfigObjectPendingStreamList is registered as a config object once its name and sort
        /// properties are set. A stream no longer pending can only fill in an empty comment.
        /// </summary>
        private void AssignConfigObject(XzwoStream ConfigObjectStream)
        {
            if (m_ConfigObjectPendingStreamList.Contains(ConfigObjectStream))
            {
                // Check if this is a new config object instance
                string Name = ConfigObjectStream.GetProperty(m_PropertyCsObjectRecordName);
                string Sort = ConfigObjectStream.GetProperty(m_PropertyCsObjectRecordObjectSort);
                string Comment = ConfigObjectStream.GetProperty(m_PropertyCsObjectRecordComment);

                // If either property is still missing, the stream stays pending, so a later
                // property set on it runs this again.
                if (!(String.IsNullOrEmpty(Name)) && !(String.IsNullOrEmpty(Sort)))
                {
                    lock (m_ConfigObjectList)
                    {
                        m_ConfigObjectPendingStreamList.Remove(ConfigObjectStream);

                        // Regular sorts go into m_ConfigObjectList, which is kept ordered by name;
                        // wrapped and stub sorts only mark existing objects with the same name.
                        if (!(Sort.Equals(m_CsObjectSortWrapped)) && !(Sort.Equals(m_CsObjectSortStub)))
                        {
                            XzwoConfigObject NewConfigObject = null;
                            int iPosition = 0;

                            // The first object matching name and sort gets this stream attached;
                            // otherwise the new object goes before the first object whose name
                            // compares greater. Example: with names A and C and a new B, A
                            // compares less, so iPosition becomes 1, then C compares greater, so B
                            // is inserted at 1. Breaking right after Insert keeps the foreach
                            // enumerator off the changed list.
                            foreach (XzwoConfigObject ConfigObject in m_ConfigObjectList)
                            {
                                if (ConfigObject.Match(Name, Sort))
                                {
                                    ConfigObject.AttachObjectStream(ConfigObjectStream, ConfigObjectStream.CreateTime);
                                    break;
                                }
                                else if (String.Compare(ConfigObject.Name, Name) > 0)
                                {
                                    if (null == Comment)
                                    {
                                        Comment = "";
                                    }

                                    NewConfigObject = new XzwoConfigObject(Name, Sort, Comment,
                                        ConfigObjectStream, null, ConfigObjectStream.CreateTime);
                                    m_ConfigObjectList.Insert(iPosition, NewConfigObject);
                                    break;
                                }
                                iPosition++;
                            }

                            // Reached when the loop ends without a match or an insert, including
                            // for an empty list, so the new object is appended. After a match or
                            // an insert, iPosition is below Count.
                            if (iPosition >= m_ConfigObjectList.Count)
                            {
                                NewConfigObject = new XzwoConfigObject(Name, Sort, Comment,
                                    ConfigObjectStream, null, ConfigObjectStream.CreateTime);
                                m_ConfigObjectList.Add(NewConfigObject);
                            }

                            // Only a newly created object reruns the config object filter;
                            // attaching to an existing object does not.
                            if ((null != NewConfigObject) && (null != m_FilteredConfigObjectList))
                            {
                                ProcessConfigObjectFilter();
                            }
                        }
                        else
                        {
                            // Config Object Wrapped or Stub
                            foreach (XzwoConfigObject ConfigObject in m_ConfigObjectList)
                            {
                                // Every object with this name is marked, not only the first.
                                if (ConfigObject.MatchName(Name))
                                {
                                    ConfigObject.AttachCsWrapped();
                                }
                            }
                        }

                        // Set for every stream that leaves the pending list, whichever branch ran.
                        m_ConfigObjectListChanged = true;
                    }
                }
            }
            else
            {
                // Check for comment update
                string Comment = ConfigObjectStream.GetProperty(m_PropertyCsObjectRecordComment);

                // Only an object that matches this stream and has no comment yet takes the new
                // one, so a comment once set is not overwritten here.
                if (!(String.IsNullOrEmpty(Comment)))
                {
                    foreach (XzwoConfigObject ConfigObject in m_ConfigObjectList)
                    {
                        if (ConfigObject.MatchObjectStream(ConfigObjectStream) &&
                            String.IsNullOrEmpty(ConfigObject.Comment))
                        {
                            ConfigObject.UpdateComment(Comment);
                        }
                    }
                }
            }
        }
    }
}
