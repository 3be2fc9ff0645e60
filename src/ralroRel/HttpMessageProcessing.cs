/*
 * Incrementally parses one HTTP/1.x message that arrives in arbitrary byte frames, copying it into
 * a growing result buffer and raising Finished once the end of the message is known. ProcessFrame
 * runs a byte-at-a-time state machine whose state, header builders and counters persist across
 * calls, so frames must be passed in arrival order to a single instance per message. Header lines
 * are copied as received, while ProcessHeader picks out Content-Length and chunked
 * Transfer-Encoding to decide how the body is read. For chunked bodies the size lines and chunk
 * terminators are not stored, so Result holds the headers followed by the joined chunk data.
 */
using System;
using System.Linq;
using System.Text;

namespace ralroRel
{
    internal class HttpMessageProcessing
    {
        /// <summary>
        /// States follow the layout of the message: the first line, the header lines, then either a
        /// counted body or a sequence of chunks.
        /// </summary>
        private enum ParserState
        {
            FirstLine,
            HeaderNameStart,
            HeaderName,
            EmptyLineEnd,
            HeaderValueStart,
            HeaderValue,
            Content,
            ChunkedLength,
            ChunkedData,
            ChunkedDataLineEnd,
            ChunkedCompleted,
            Error
        };



        private ParserState m_State;
        private StringBuilder m_HeaderName;
        private StringBuilder m_HeaderValue;
        private bool m_EncodingChunked;
        private int m_ContentLength;
        private int m_ContentCount;
        /// <summary>
        /// Built up from the hex digits of a chunk size line, then counted down as that chunk's
        /// data bytes arrive.
        /// </summary>
        private int m_ChunkLength;
        /// <summary>
        /// Grown in 4096-byte steps by PutByte; m_ResultIndex is the number of bytes actually
        /// written and becomes the final length when the buffer is trimmed.
        /// </summary>
        private byte[] m_Result;
        private int m_ResultIndex;



        public HttpMessageProcessing()
        {
            m_State = ParserState.FirstLine;
            m_HeaderName = new StringBuilder(4096);
            m_HeaderValue = new StringBuilder(4096);
            m_EncodingChunked = false;
            m_ContentLength = 0;
            m_ChunkLength = 0;
            m_Result = new byte[0];
            m_ResultIndex = 0;

            Finished = false;
            Error = false;
        }



        public void ProcessFrame(byte[] Frame)
        {
            foreach (var b in Frame)
            {
                switch (m_State)
                {
                    // The request or status line is copied unchanged up to and including its LF.
                    case ParserState.FirstLine:
                        PutByte(b);
                        if (b == 0x0A)
                            m_State = ParserState.HeaderNameStart;
                        break;

                    // A line holding only CR LF ends the headers. Chunked encoding is checked
                    // before Content-Length, and with neither of them the message ends right after
                    // the headers.
                    case ParserState.HeaderNameStart:
                        PutByte(b);
                        if (b == 0x0A)
                        {
                            if (m_EncodingChunked)
                                m_State = ParserState.ChunkedLength;
                            else if (m_ContentLength != 0)
                                m_State = ParserState.Content;
                            else
                                Finished = true;
                        }
                        else if (b != 0x0D)
                        {
                            m_HeaderName.Append((char)b);
                            m_State = ParserState.HeaderName;
                        }
                        break;

                    case ParserState.HeaderName:
                        PutByte(b);
                        if (b == 0x3A)
                            m_State = ParserState.HeaderValueStart;
                        else if (b == 0x0D || b == 0x0A)
                            m_State = ParserState.Error;
                        else
                            m_HeaderName.Append((char)b);
                        break;

                    case ParserState.HeaderValueStart:
                        PutByte(b);
                        // A line with a name and colon but no value returns to HeaderNameStart
                        // without calling ProcessHeader.
                        if (b == 0x0A)
                            m_State = ParserState.HeaderNameStart;
                        else if (b != 0x20 && b != 0x72)
                        {
                            m_HeaderValue.Append((char)b);
                            m_State = ParserState.HeaderValue;
                        }
                        break;

                    case ParserState.HeaderValue:
                        PutByte(b);
                        if (b == 0x0A)
                        {
                            // The header is complete at LF; its CR was never appended, so the
                            // value has no line ending.
                            ProcessHeader(m_HeaderName.ToString(), m_HeaderValue.ToString());
                            m_HeaderName.Clear();
                            m_HeaderValue.Clear();
                            m_State = ParserState.HeaderNameStart;
                        }
                        else if (b != 0x0D)
                            m_HeaderValue.Append((char)b);
                        break;

                    // With Content-Length: 5, the fifth body byte brings m_ContentCount to 5 and
                    // sets Finished.
                    case ParserState.Content:
                        PutByte(b);
                        m_ContentCount++;
                        if (m_ContentCount >= m_ContentLength)
                            Finished = true;
                        break;

                    // Size line bytes are parsed but not stored. For "1A" the value goes 0*16+1 =
                    // 1, then 1*16+10 = 26; any other character, such as ';', moves to Error. A
                    // size of zero ends the message.
                    case ParserState.ChunkedLength:
                        if (b == 0x0A)
                        {
                            if (m_ChunkLength == 0)
                            {
                                m_State = ParserState.ChunkedCompleted;
                                Finished = true;
                            }
                            else
                                m_State = ParserState.ChunkedData;
                        }
                        else if (b != 0x0D)
                        {
                            if (b >= '0' && b <= '9')
                            {
                                m_ChunkLength *= 16;
                                m_ChunkLength += b - '0';
                            }
                            else if (b >= 'A' && b <= 'F')
                            {
                                m_ChunkLength *= 16;
                                m_ChunkLength += b - 'A' + 10;
                            }
                            else if (b >= 'a' && b <= 'f')
                            {
                                m_ChunkLength *= 16;
                                m_ChunkLength += b - 'a' + 10;
                            }
                            else
                                m_State = ParserState.Error;
                        }
                        break;

                    // Chunk data is stored byte for byte; reaching zero leaves m_ChunkLength at 0,
                    // ready for the next size line.
                    case ParserState.ChunkedData:
                        PutByte(b);
                        m_ChunkLength--;
                        if (m_ChunkLength == 0)
                            m_State = ParserState.ChunkedDataLineEnd;
                        break;

                    // Skips the CR LF after a chunk's data without storing it.
                    case ParserState.ChunkedDataLineEnd:
                        if (b == 0x0A)
                            m_State = ParserState.ChunkedLength;
                        break;

                    // The Error flag is only raised when a byte arrives in this state; that byte
                    // is still stored before the loop stops.
                    case ParserState.Error:
                        PutByte(b);
                        Error = true;
                        Finished = true;
                        break;
                }

                if (Error == true)
                    break;
            }

            // Trims the spare capacity so Result is exactly the bytes written.
            if (Finished == true)
                Array.Resize(ref m_Result, m_ResultIndex);
        }

        public bool Finished { get; private set; }
        public bool Error { get; private set; }
        public byte[] Result { get { return m_Result; } }



        /// <summary>
        /// Appends one byte, enlarging the buffer by 4096 bytes each time it is full.
        /// </summary>
        private void PutByte(byte b)
        {
            if (m_ResultIndex == m_Result.Length)
                Array.Resize(ref m_Result, m_Result.Length + 4096);
            m_Result[m_ResultIndex++] = b;
        }
        private void ProcessHeader(string Name, string Value)
        {
            // Header names are compared ignoring case. Convert.ToInt32 throws FormatException or
            // OverflowException for values that are not numeric or are out of range, and both are
            // caught here.
            if (Name.Equals("content-length",StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    m_ContentLength = Convert.ToInt32(Value);
                }
                catch (FormatException)
                {
                    m_State = ParserState.Error;
                }
                catch (OverflowException)
                {
                    m_State = ParserState.Error;
                }
            }
            else if (Name.Equals("transfer-encoding",StringComparison.OrdinalIgnoreCase) && Value.Equals("chunked",StringComparison.OrdinalIgnoreCase))
                m_EncodingChunked = true;
        }
    }
}
