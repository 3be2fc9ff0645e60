/*
 * Keeps the SIP messages of one session in a list sorted by ascending order id, turns each
 * message's raw bytes into display lines, and formats messages as text for the clipboard.
 * AddMessage builds a SipMessage, whose constructor does all parsing up front, then places it in
 * the list under a lock and drops any message whose order id is already stored. Union merges two
 * such sorted lists into a new session without duplicates. Bodies typed as ISUP or eCall MSD are
 * shown as hex dumps, and MSD parts are also passed to a native decoder whose text output is
 * appended to the lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ralroRel
{
    public class SipSession : ISipSession
    {
        /// <summary>
        /// Starts as an empty string; AddMessage stores its own NodeName argument on each message,
        /// not this property.
        /// </summary>
        public string NodeName { get; set; }

        public SipSession()
        {
            NodeName = "";
        }

        /// <summary>
        /// Parses the raw bytes into a SipMessage before taking the lock, then walks the list to
        /// keep it sorted by ascending OrderId. Example with stored ids 3 and 7 and a new id 5: at
        /// 3 the id is neither equal nor smaller, so Position becomes 1; at 7 the new id is
        /// smaller, so it is inserted at index 1, giving 3, 5, 7. An id equal to a stored one is
        /// discarded, and one larger than all stored ids is appended.
        /// </summary>
        public void AddMessage(ulong Timestamp, uint OrderId, int MemberId, bool bReceive, Byte[] RawData, string Transport, string Address, string Port, string LocalAddress, string LocalPort, Streams.IStream Stream, Streams.IStreamItem StreamItem, string NodeName, string ErrorText, bool OutOfTime, bool InternalMessage)
        {
            // Create a new SIP message object
            SipMessage NewMessage = new SipMessage(Timestamp, OrderId, MemberId, bReceive, RawData, Transport, Address, Port, LocalAddress, LocalPort, Stream, StreamItem, NodeName, ErrorText, OutOfTime, InternalMessage);

            int Position = 0;

            lock (m_MessageList)
            {
                foreach (SipMessage Message in m_MessageList)
                {
                    // Already in our list?
                    if (Message.IsEqual(OrderId))
                    {
                        // Duplicated, no need to add to list
                        return;
                    }
                    // IsEarlier is true when the new OrderId is smaller than this stored one, so
                    // the first such entry marks the insert position; returning at once also stops
                    // the foreach from enumerating the list it just changed.
                    if (Message.IsEarlier(OrderId))
                    {
                        // Insert into correct position
                        m_MessageList.Insert(Position, NewMessage);
                        return;
                    }
                    Position++;
                }

                // Reached only when no stored id is equal or larger, which includes the empty
                // list.
                m_MessageList.Add(NewMessage);
            }
        }

        /// <summary>
        /// Counts stored messages, after duplicate order ids were dropped.
        /// </summary>
        public int MessageCount
        {
            get { return m_MessageList.Count; }
        }

        /// <summary>
        /// Returns a new list, so callers can change it without touching the session's own list;
        /// the message objects themselves are shared.
        /// </summary>
        public List<ISipMessage> GetMessages()
        {
            // Return all messages
            return new List<ISipMessage>(m_MessageList.Cast<ISipMessage>());
        }

        /// <summary>
        /// A MemberId of -1 acts as a wildcard and returns every message; any other value keeps
        /// only messages with that exact member id, in stored order.
        /// </summary>
        public List<ISipMessage> GetMessages(int MemberId)
        {
            List<ISipMessage> Messages = new List<ISipMessage>();

            // Return all messages for a member
            foreach (SipMessage Message in m_MessageList)
            {
                if ((MemberId == -1) || (MemberId == Message.MemberId))
                {
                    Messages.Add(Message);
                }
            }

            return Messages;
        }

        /// <summary>
        /// Builds a new session that holds the sorted, duplicate-free merge of this session and
        /// Add, which must be a SipSession because its list is reached through a cast. When either
        /// side is empty, the new session refers to the other side's list instance itself, not a
        /// copy of it.
        /// </summary>
        public ISipSession Union(ISipSession Add)
        {
            SipSession U = new SipSession();

            if (m_MessageList.Count == 0)
            {
                U.m_MessageList = ((SipSession)Add).m_MessageList;
            }
            else if (((SipSession)Add).m_MessageList.Count == 0)
            {
                U.m_MessageList = m_MessageList;
            }
            else
            {
                int A = 0, B = 0;

                // Two-pointer merge: at each step the smaller order id is taken, and when both
                // heads share an id the message from this session is kept and both sides advance.
                // Example with ids 1, 4 here and 2, 4 in Add: 1 is taken, then 2 from Add, then
                // the shared 4 once, giving 1, 2, 4; the loops after this one append whatever
                // remains on either side.
                while ((A < m_MessageList.Count) && (B < ((SipSession)Add).m_MessageList.Count))
                {
                    if (!(m_MessageList[A]).IsEqual(((SipSession)Add).m_MessageList[B]))
                    {
                        // True when Add's current id is smaller than this session's current id, so
                        // Add's message goes first.
                        if ((m_MessageList[A]).IsEarlier(((SipSession)Add).m_MessageList[B]))
                        {
                            U.m_MessageList.Add((((SipSession)Add).m_MessageList[B])); B++;
                        }
                        else
                        {
                            U.m_MessageList.Add((m_MessageList[A])); A++;
                        }
                    }
                    else
                    {
                        U.m_MessageList.Add((m_MessageList[A]));
                        B++; A++;
                    }
                }

                while (A < m_MessageList.Count) U.m_MessageList.Add((m_MessageList[A++]));
                while (B < ((SipSession)Add).m_MessageList.Count) U.m_MessageList.Add((((SipSession)Add).m_MessageList[B++]));
            }

            return U;
        }

        /// <summary>
        /// Uses the same formatting as the list overload, but for one message and with no
        /// indentation; the clipboard text is replaced.
        /// </summary>
        public static void ToClipboard(ISipMessage Message, Streams StreamManager)
        {
            // Copy this message to the clipboard
            Clipboard.SetText(ToClipboard(Message, "", StreamManager));
        }

        /// <summary>
        /// Joins the text of every message, in list order, into one clipboard string. Messages with
        /// a nonzero MemberId are shifted right by twenty spaces so they stand apart from member 0,
        /// unless bSingleMode puts every line flush left.
        /// </summary>
        public static void ToClipboard(List<ISipMessage> MessageList, Streams StreamManager, bool bSingleMode)
        {
            string All = "";

            // Copy messages to the clipboard
            foreach (ISipMessage Message in MessageList)
            {
                All += ToClipboard(Message, ((Message.MemberId == 0) || bSingleMode) ? "" : "                    ", StreamManager);
            }

            // Copy this message to the clipboard
            Clipboard.SetText(All);
        }

        /// <summary>
        /// Holds one SIP message; the constructor does all parsing of the raw bytes into display
        /// lines, the first-line text and the response flag, and the properties only return the
        /// stored results.
        /// </summary>
        private class SipMessage : ISipMessage
        {
            enum Direction
            {
                Incoming = 0,
                Outgoing = 1
            }
            /// <summary>
            /// Version tag that marks a status line when it leads and a request line when it
            /// trails; it is stripped from MessageText in either position.
            /// </summary>
            const string m_SIP20String = "SIP/2.0";

            private Direction m_Direction;
            private string m_MessageText;
            private bool m_Response;
            private string m_ErrorText;
            /// <summary>
            /// Display lines in the order they occur: header lines, body text lines, hex dump lines
            /// and any decoded MSD text.
            /// </summary>
            private string[] m_Headers;
            private ulong m_Timestamp;
            /// <summary>
            /// The only key for sorting and duplicate checks in the session list.
            /// </summary>
            private uint m_OrderId;
            private int m_MemberId;
            private string m_Transport;
            private string m_Address;
            private string m_Port;
            private string m_LocalAddress;
            private string m_LocalPort;
            private Streams.IStream m_Stream;
            private Streams.IStreamItem m_StreamItem;
            private string m_NodeName;
            private Boolean m_OutOfTime;
            private Boolean m_InternalMessage;

            /// <summary>
            /// Takes one of two parse paths. If the UTF-8 text mentions an ISUP or eCall MSD
            /// content type, the bytes are scanned line by line so binary bodies can be hex dumped
            /// instead of decoded as text; otherwise the decoded text is simply split at line
            /// breaks. Afterwards the first line gives MessageText and the Response flag, and null
            /// endpoint strings are replaced by empty strings.
            /// </summary>
            public SipMessage(ulong Timestamp, uint OrderId, int MemberId, bool bReceive, Byte[] RawData, string Transport, string Address, string Port, string LocalAddress, string LocalPort, Streams.IStream Stream, Streams.IStreamItem StreamItem, string NodeName, string ErrorText, bool OutOfTime, bool InternalMessage)
            {
                m_Timestamp = Timestamp;
                m_OrderId = OrderId;
                m_MemberId = MemberId;
                m_Direction = bReceive ? Direction.Incoming : Direction.Outgoing;
                m_Stream = Stream;
                m_StreamItem = StreamItem;
                m_NodeName = NodeName;
                m_ErrorText = ErrorText;
                m_OutOfTime = OutOfTime;
                m_InternalMessage = InternalMessage;

                string s = System.Text.Encoding.UTF8.GetString(RawData);
                // The test ignores case and matches the type names anywhere in the text, not only
                // inside a Content-Type header.
                if (s.IndexOf("application/ISUP", StringComparison.OrdinalIgnoreCase) >= 0 || s.IndexOf("application/EmergencyCallData.eCall.MSD", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    int index = 0;
                    List<String> lines = new List<string>();
                    int contentLength = -1;
                    String boundaryLine = null;
                    Boolean isBinaryContent = false;
                    int b;

                    // Reads the top-level header block. A line runs from index up to the next LF,
                    // with a CR just before that LF dropped, so both CRLF and bare LF endings
                    // work. The loop stops at the first empty line, which leaves index on the
                    // first body byte, or when no further LF exists.
                    while ((b = IndexOf(RawData, 0x0a /* \n */, index)) > 0)
                    {
                        int lineLength = b - index;
                        if (RawData[b - 1] == 0x0d)
                        {
                            lineLength--;
                        }
                        string line = System.Text.Encoding.UTF8.GetString(RawData, index, lineLength);
                        index = b + 1;

                        lines.Add(line);

                        if (line.StartsWith("Content-Type:"))
                        {
                            // For multipart/mixed, the boundary value is cut at the next
                            // semicolon, if there is one, and prefixed with two dashes to form the
                            // delimiter line; for example "multipart/mixed;boundary=xyz;foo"
                            // yields "--xyz".
                            String val = line.Substring("Content-Type:".Length).TrimStart();
                            if(val.StartsWith("multipart/mixed")) 
                            {
                                int boundaryStartIndex = val.IndexOf("boundary=");
                                if(boundaryStartIndex > 0) 
                                {
                                    boundaryStartIndex += "boundary=".Length;
                                    int ind = val.Substring(boundaryStartIndex).IndexOf(';');
                                    boundaryLine = "--" + (ind > 0 ? val.Substring(boundaryStartIndex, ind) : val.Substring(boundaryStartIndex));
                                }
                            }
                            else if(val.Equals("application/ISUP", StringComparison.OrdinalIgnoreCase) || val.Equals("application/EmergencyCallData.eCall.MSD", StringComparison.OrdinalIgnoreCase)) 
                            {
                                // A single-part ISUP or MSD body is marked binary so that
                                // ProcessContent hex dumps it.
                                isBinaryContent = true;
                            }
                        }
                        if (line.StartsWith("Content-Length:"))
                        {
                            // A value that cannot be parsed or is out of range is ignored and the
                            // previous value stays, which is -1 when no length was read; -1 makes
                            // ProcessContent use all remaining bytes.
                            try
                            {
                                contentLength = Convert.ToInt32(line.Substring("Content-Length:".Length).TrimStart());
                            }
                            catch (FormatException)
                            {
                                // NOP                        
                            }
                            catch (OverflowException)
                            {
                                // NOP                        
                            }
                        }

                        if (line.Length == 0)
                        {
                            break;
                        }
                    }

                    // With no multipart boundary, everything from index onward is one body. For a
                    // binary body only the declared Content-Length bytes are hex dumped and any
                    // bytes after them become text lines; a text body is split into lines
                    // throughout.
                    if (boundaryLine == null)
                    {
                        lines.AddRange(ProcessContent(RawData, isBinaryContent, index, contentLength, RawData.Length - index));
                    }
                    else
                    {
                        // The delimiter is searched for as raw bytes, so it can still be found
                        // after binary parts that do not decode as UTF-8.
                        byte[] boundaryBytesArr = Encoding.UTF8.GetBytes(boundaryLine);

                        Boolean activeMsd = false;

                        // The top-level length and binary flag describe the whole multipart body,
                        // so they are reset before the first part's own headers are read.
                        contentLength = -1;
                        isBinaryContent = false;
                        // Walks the multipart body one line at a time: delimiter lines and part
                        // headers are added as text, each empty line ends a part's headers, and
                        // the part body up to the next delimiter is then handled as a unit before
                        // index jumps to that delimiter.
                        while (index < RawData.Length)
                        {
                            // Content-Type:application/ISUP;\r\n
                            // Content-Length:3\r\n
                            // \r\n
                            // Rest.
                            b = IndexOf(RawData, 0x0a /* \n */, index);

                            // IndexOf never returns a value below index, so 0 only occurs at index
                            // 0 when the first byte is an LF; that byte is skipped.
                            if(b == 0) 
                            {
                                index++;
                                continue;
                            }
                            // With no LF left, the last byte of the data is treated as the end of
                            // the line.
                            if (b < 0)
                            {
                                b = RawData.Length - 1;
                            }

                            if (b > 0)
                            {
                                int i = b - index;
                                if (RawData[b - 1] == 0x0d)
                                {
                                    i--;
                                }
                                // i is negative only when the LF lies at index itself and the byte
                                // before index is a CR; scanning then stops.
                                if (i < 0) 
                                {
                                    break;
                                }
                                string line = "";
                                if (i != 0)
                                {
                                    line = System.Text.Encoding.UTF8.GetString(RawData, index, i);
                                }
                                index = b + 1;

                                lines.Add(line);

                                if (line.StartsWith("Content-Type:"))
                                {
                                    String val = line.Substring("Content-Type:".Length).TrimStart();
                                    // Each part decides its own handling: ISUP is hex dumped, MSD
                                    // is hex dumped and also sent to the decoder, and any other
                                    // type stays text.
                                    if(val.Equals("application/ISUP", StringComparison.OrdinalIgnoreCase)) 
                                    {
                                        isBinaryContent = true;
                                    }
                                    else if(val.Equals("application/EmergencyCallData.eCall.MSD", StringComparison.OrdinalIgnoreCase)) 
                                    {
                                        isBinaryContent = true;
                                        activeMsd = true;
                                    }
                                
                                }
                                if (line.StartsWith("Content-Length:"))
                                {
                                    try
                                    {
                                        contentLength = Convert.ToInt32(line.Substring("Content-Length:".Length).TrimStart());
                                    }
                                    catch (FormatException)
                                    {
                                        // NOP                        
                                    }
                                    catch (OverflowException)
                                    {
                                        // NOP                        
                                    }
                                }

                                // An empty line ends a part's headers; the part body spans from
                                // index to the next delimiter, or to the last byte when no
                                // delimiter follows.
                                if (line.Length == 0)
                                {
                                    b = IndexOfSubArray(RawData, index, boundaryBytesArr);

                                    if (b < 0)
                                    {
                                        b = RawData.Length - 1;
                                    }
                                    int partSpan = Math.Max(b - index, 0);
                                    // A binary part with no Content-Length takes its span minus
                                    // the line break before the delimiter. Example: bytes 01 02 03
                                    // CR LF followed by the delimiter give partSpan 5, then 4
                                    // after dropping the LF, then 3 after dropping the CR. Spans
                                    // of two bytes or fewer keep -1 and are dumped whole.
                                    if (isBinaryContent && contentLength < 0 && partSpan > 2)
                                    {
                                        contentLength = partSpan;
                                        if (RawData[index + contentLength - 1] == (byte)'\n')
                                        {
                                            contentLength--;
                                        }
                                        if (RawData[index + contentLength - 1] == (byte)'\r')
                                        {
                                            contentLength--;
                                        }
                                    }
                                    lines.AddRange(ProcessContent(RawData, isBinaryContent, index, contentLength, partSpan));

                                    // Number of bytes given to the MSD decoder: the declared
                                    // length capped at the span, or the whole span when no length
                                    // is known, and never more than the bytes left after index.
                                    int msdLength = (contentLength >= 0) ? ((contentLength > partSpan) ? partSpan : contentLength) : partSpan;
                                    if (msdLength > RawData.Length - index)
                                    {
                                        msdLength = RawData.Length - index;
                                    }

                                    // An msdLength of 0 still calls the decoder, with an empty
                                    // input.
                                    if (activeMsd && msdLength >= 0)
                                    {
                                        // Print the decoded ecall data
                                        byte[] input = new byte[msdLength];
                                        // Fixed output buffer for the decoded text. Only the
                                        // reported output length is turned into a string.
                                        byte[] buffer = new byte[10000];
                                        int outDataLength = 0;

                                        Buffer.BlockCopy(RawData, index, input, 0, msdLength);

                                        // A result of 0 means success, and the output is framed by
                                        // begin and end marker lines; any other result shows
                                        // whatever output came back under failure markers and adds
                                        // nothing when that output is empty. Empty output lines
                                        // are dropped in both cases.
                                        int result = (int)NativeCode.Wrapper.ConvertEcallMsd(input, input.Length, buffer, buffer.Length, out outDataLength);
                                        if(result == 0)
                                        {
                                            string outData = Encoding.UTF8.GetString(buffer, 0, outDataLength);
                                            lines.Add("--------- Begin decoded ecall msd data -------------------");
                                            lines.AddRange(outData.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList());
                                            lines.Add("--------- End decoded ecall msd data ---------------------");
                                            lines.Add("");
                                        }
                                        else if(outDataLength != 0)
                                        {
                                            string outData =Encoding.UTF8.GetString(buffer, 0, outDataLength);
                                            lines.Add("--------- Begin FAILED decode ecall msd data -------------------");
                                            lines.AddRange(outData.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList());
                                            lines.Add("--------- End FAILED decode ecall msd data ---------------------");
                                            lines.Add("");
                                        }
                                    }

                                    // index moves to the delimiter, or to the last byte, so the
                                    // next iteration reads the delimiter line itself; the per-part
                                    // state is cleared so the next part starts as text with an
                                    // unknown length.
                                    index+= partSpan;

                                    contentLength = -1;
                                    isBinaryContent = false;
                                    activeMsd = false;
                                }
                            }
                        }
                    }

                    m_Headers = lines.ToArray();
                }
                else 
                {
                    // StringSplitOptions.None keeps empty lines, including the blank line between
                    // the headers and the body.
                    m_Headers = s.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
                }

                m_Response = false;
                // The first line is the request or status line. Example: "SIP/2.0 200 OK" becomes
                // "200 OK" with Response true, while "INVITE sip:a@b SIP/2.0" becomes "INVITE
                // sip:a@b" with Response false.
                m_MessageText = m_Headers[0];

                // Analyze string
                if (m_MessageText.StartsWith(m_SIP20String))
                {
                    // The extra 1 skips the single space between the version tag and the status
                    // code.
                    m_MessageText = m_MessageText.Substring(m_SIP20String.Length + 1);
                    m_Response = true;
                }

                if (m_MessageText.EndsWith(m_SIP20String))
                {
                    m_MessageText = m_MessageText.Substring(0, m_MessageText.Length - m_SIP20String.Length - 1);
                }

                // Null endpoint values become empty strings, which lets ToClipboard call
                // Equals("") on them without a null check.
                m_Transport = (Transport != null) ? Transport: "";
                m_Address = (Address != null) ? Address : "";
                m_Port = (Port != null) ? Port : "";
                m_LocalAddress = (LocalAddress != null) ? LocalAddress : "";
                m_LocalPort = (LocalPort != null) ? LocalPort : "";
            }

            public bool Incoming
            {
                get { return (m_Direction == Direction.Incoming); }
            }

            public bool Outgoing
            {
                get { return (m_Direction == Direction.Outgoing); }
            }

            /// <summary>
            /// A message counts as an error when it carries any non-empty error text.
            /// </summary>
            public bool Error
            {
                get { return !String.IsNullOrEmpty(m_ErrorText); }
            }

            public string MessageText
            {
                get { return m_MessageText; }
            }

            public bool Response
            {
                get { return m_Response; }
            }

            public string ErrorText
            {
                get { return m_ErrorText; }
            }

            public string[] Headers
            {
                get { return m_Headers; }
            }

            public ulong Timestamp
            {
                get { return m_Timestamp; }
            }

            public int MemberId
            {
                get { return m_MemberId; }
            }

            /// <summary>
            /// Exposes the order id, the same value used for sorting and duplicate checks.
            /// </summary>
            public uint MessageId
            {
                get { return m_OrderId; }
            }

            public string Transport
            {
                get { return m_Transport; }
            }

            public string Address
            {
                get { return m_Address; }
            }

            public string Port
            {
                get { return m_Port; }
            }

            public string LocalAddress
            {
                get { return m_LocalAddress; }
            }

            public string LocalPort
            {
                get { return m_LocalPort; }
            }

            public Streams.IStream Stream
            {
                get { return m_Stream; }
            }

            public Streams.IStreamItem StreamItem
            {
                get { return m_StreamItem; }
            }

            public string NodeName
            {
                get { return m_NodeName; }
            }

            public Boolean OutOfTime
            {
                get { return m_OutOfTime; }
            }

            public Boolean InternalMessage
            {
                get { return m_InternalMessage; }
            }

            /// <summary>
            /// True when the given order id is smaller than this message's, meaning the argument
            /// belongs before this message.
            /// </summary>
            public bool IsEarlier(uint Order)
            {
                return Order < m_OrderId;
            }

            /// <summary>
            /// Runs the same test against another message's order id: true when Message sorts
            /// before this one.
            /// </summary>
            public bool IsEarlier(SipMessage Message)
            {
                return Message.m_OrderId < m_OrderId;
            }

            /// <summary>
            /// Order ids are the identity of a message, so equal ids count as the same message
            /// whatever the content.
            /// </summary>
            public bool IsEqual(uint Order)
            {
                return m_OrderId == Order;
            }

            public bool IsEqual(SipMessage Message)
            {
                return (Message.m_OrderId == m_OrderId);
            }

            /// <summary>
            /// Scans linearly for the first byte equal to Scan at or after StartIndex and returns
            /// its position or -1; it returns -1 at once when StartIndex is already at or past the
            /// end.
            /// </summary>
            static int IndexOf(byte[] RawData, byte Scan, int StartIndex) 
            {
                while (StartIndex < RawData.Length && RawData[StartIndex] != Scan)
                {
                    StartIndex++;
                }
                return StartIndex < RawData.Length ? StartIndex : -1;
            }

            /// <summary>
            /// Searches directly for the byte sequence Scan from StartIndex and returns the first
            /// match position or -1. Candidate starts stay below RawData.Length - Scan.Length, so
            /// every compared index lies inside RawData. Scan needs at least one byte; the
            /// delimiters passed here always begin with two dashes.
            /// </summary>
            static int IndexOfSubArray(byte[] RawData, int StartIndex, byte[] Scan)
            {
                while (StartIndex < RawData.Length - Scan.Length)
                {
                    if(RawData[StartIndex] == Scan[0]) 
                    {
                        int i = 1;
                        while(i<Scan.Length) 
                        {
                            if (RawData[StartIndex+i] != Scan[i]) 
                            {
                                break;
                            }
                            i++;
                        }
                        if(i >= Scan.Length) 
                        {
                            return StartIndex;
                        }
                    }
                    StartIndex++;
                }
                return -1;
            }

            /// <summary>
            /// Turns a body region of TotalLength bytes starting at StartIndex into display lines.
            /// ContentLength is clamped to TotalLength, and a negative value means the whole
            /// region; for example 50 with a region of 30 becomes 30. A binary body has that many
            /// bytes hex dumped first; the rest of the region, or all of it for text, is split at
            /// LF with a trailing CR dropped, and text after the last LF in the data is not
            /// returned.
            /// </summary>
            static List<String> ProcessContent(byte[] RawData, Boolean Binary, int StartIndex, int ContentLength, int TotalLength) 
            {
                List<String> result = new List<String>();

                ContentLength = (ContentLength >= 0) ? ((ContentLength > TotalLength) ? TotalLength : ContentLength) : TotalLength;

                int end = StartIndex + TotalLength;

                if (Binary)
                {
                    // EndIndex is inclusive, hence the -1; a ContentLength of 0 gives an empty
                    // range and no hex lines.
                    result.AddRange(ConvertBinaryContent(RawData, StartIndex, StartIndex + ContentLength - 1));
                    StartIndex += ContentLength;
                }
                while (StartIndex < end)
                {
                    int resultByteArr;
                    if ((resultByteArr = IndexOf(RawData, 0x0a /* \n */, StartIndex)) <= 0)
                    {
                        break;
                    }
                    int i = resultByteArr - StartIndex;
                    if (RawData[resultByteArr - 1] == 0x0d)
                    {
                        i--;
                    }
                    string temp = System.Text.Encoding.UTF8.GetString(RawData, StartIndex, i);
                    StartIndex = resultByteArr + 1;

                    result.Add(temp);
                }

                return result;
            }

            /// <summary>
            /// Formats the bytes from StartIndex through EndIndex inclusive as uppercase two-digit
            /// hex values, each followed by a space, sixteen bytes per line. Example: 20 bytes give
            /// one line of 16 values and a second line of 4; an empty range gives no lines.
            /// </summary>
            static List<String> ConvertBinaryContent(byte[] RawData, int StartIndex, int EndIndex)
            {
                List<String> result = new List<string>();

                String hexLine = "";
                int j = 0;
                while (StartIndex <= EndIndex)
                {
                    hexLine += String.Format("{0:X2} ", RawData[StartIndex]);
                    j++;
                    if (j >= 16)
                    {
                        result.Add(hexLine);
                        j = 0;
                        hexLine = "";
                    }
                    StartIndex++;
                }
                if (j != 0)
                {
                    result.Add(hexLine);
                }

                return result;
            }
        }

        /// <summary>
        /// Formats one message as a block: a header line with the local date and the time to
        /// milliseconds from StreamManager.GetTime, the direction text, and the remote address,
        /// port and transport where known, then a dashed separator, every display line, and a
        /// closing blank line. Indent is placed before each line of the block except the closing
        /// blank line.
        /// </summary>
        private static string ToClipboard(ISipMessage Message, string Indent, Streams StreamManager)
        {
            string All = Indent;

            All += StreamManager.GetTime(Message.Timestamp).ToShortDateString() + " " + StreamManager.GetTime(Message.Timestamp).ToString(("HH:mm:ss.fff"));

            All += " " + (Message.Incoming ? Properties.Resources.ContextMenuSipReceivedFrom : Properties.Resources.ContextMenuSipSendingTo);
            if (!Message.Address.Equals(""))
            {
                All += " " + Message.Address;
                // Port and transport are shown only when an address exists; otherwise the fallback
                // text is appended directly after the direction text.
                if (!Message.Port.Equals(""))
                {
                    All += ":" + Message.Port;
                }
                if (!Message.Transport.Equals(""))
                {
                    All += " " + Properties.Resources.ContextMenuSipUsingTransport + " " + Message.Transport;
                }
            }
            else
            {
                All += Properties.Resources.ContextMenuSipEndpointUnknown;
            }
            All += System.Environment.NewLine;
            All += Indent;
            All += "---------------------------------------------------------------------------------------------------";
            All += System.Environment.NewLine;
            foreach (string S in Message.Headers)
            {
                All += Indent;
                All += S;
                All += System.Environment.NewLine;
            }
            All += System.Environment.NewLine;

            return All;
        }

        /// <summary>
        /// Kept in ascending OrderId order with no two entries sharing an id; AddMessage relies on
        /// this to find its insert position, and Union relies on it for its merge.
        /// </summary>
        private List<SipMessage> m_MessageList = new List<SipMessage>();
    }
}
