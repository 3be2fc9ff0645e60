using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace CustomControls
{
    internal static class StringHelper
    {
        /// <summary>
        /// Returns the run of ASCII digits or ASCII letters containing StartPos and sets Number for
        /// digits. Any other character, or a position at or past the end, gives an empty string. A
        /// space first moves to a non-space neighbour, trying right before left. Example: in "ab
        /// 123 x", StartPos 2 moves to 3, the scans stop on the spaces at 2 and 6 and step back,
        /// and "123" is returned.
        /// </summary>
        public static string ExtractToken(this string Text, int StartPos, out bool Number)
        {
            Number = false;
            string strReturn = "";
            if (StartPos < Text.Length)
            {
                if (Text[StartPos] == ' ')
                {
                    if (StartPos + 1 < Text.Length && Text[StartPos + 1] != ' ')
                    {
                        StartPos++;
                    }
                    else if (StartPos > 0 && Text[StartPos - 1] != ' ')
                    {
                        StartPos--;
                    }
                    else
                    {
                        return strReturn;
                    }
                }
                // If we have reached here, StartPos is on one of the things we are interested in.
                int nTokenStart = StartPos, nTokenEnd = StartPos;
                if (Text[StartPos] >= '0' && Text[StartPos] <= '9')
                {
                    if (StartPos > 0)
                    {
                        while (nTokenStart > 0 && Text[nTokenStart] >= '0' && Text[nTokenStart] <= '9')
                        {
                            nTokenStart--;
                        }
                        // Steps back only when the scan stopped on a non-digit. If it ran down to
                        // index 0 on a digit, the token starts at 0.
                        if (Text[nTokenStart] < '0' || Text[nTokenStart] > '9')
                        {
                            nTokenStart++;
                        }
                    }
                    if (StartPos + 1 < Text.Length)
                    {
                        while (nTokenEnd + 1 < Text.Length && Text[nTokenEnd] >= '0' && Text[nTokenEnd] <= '9')
                        {
                            nTokenEnd++;
                        }
                        // The end scan halts at the last index without passing it, so the step
                        // back only applies when it overshot onto a non-digit.
                        if (Text[nTokenEnd] < '0' || Text[nTokenEnd] > '9')
                        {
                            nTokenEnd--;
                        }
                    }
                    Number = true;
                    if (nTokenEnd >= nTokenStart)
                    {
                        strReturn = Text.Substring(nTokenStart, nTokenEnd - nTokenStart + 1);
                    }
                }
                else if ((Text[StartPos] >= 'a' && Text[StartPos] <= 'z') || (Text[StartPos] >= 'A' && Text[StartPos] <= 'Z'))
                {
                    if (StartPos > 0)
                    {
                        while (nTokenStart > 0 && ((Text[nTokenStart] >= 'a' && Text[nTokenStart] <= 'z') || (Text[nTokenStart] >= 'A' && Text[nTokenStart] <= 'Z')))
                        {
                            nTokenStart--;
                        }
                        if ((Text[nTokenStart] < 'a' || Text[nTokenStart] > 'z') && (Text[nTokenStart] < 'A' || Text[nTokenStart] > 'Z'))
                        {
                            nTokenStart++;
                        }
                    }
                    if (StartPos + 1 < Text.Length)
                    {
                        while (nTokenEnd + 1 < Text.Length && ((Text[nTokenEnd] >= 'a' && Text[nTokenEnd] <= 'z') || (Text[nTokenEnd] >= 'A' && Text[nTokenEnd] <= 'Z')))
                        {
                            nTokenEnd++;
                        }
                        if ((Text[nTokenEnd] < 'a' || Text[nTokenEnd] > 'z') && (Text[nTokenEnd] < 'A' || Text[nTokenEnd] > 'Z'))
                        {
                            nTokenEnd--;
                        }
                    }
                    if (nTokenEnd >= nTokenStart)
                    {
                        strReturn = Text.Substring(nTokenStart, nTokenEnd - nTokenStart + 1);
                    }
                }
            }
            return strReturn;
        }

        /// <summary>
        /// Returns the 1-based position of the character under XPos, or -1 when XPos lies past the
        /// rendered text. It measures ever shorter prefixes and stops at the first one narrower
        /// than XPos: for "abc" with XPos inside the c, "ab" is the first narrower prefix and 3 is
        /// returned. If no prefix down to the empty one qualifies, the result is -1.
        /// </summary>
        public static int GetCharPos(string Text, Font TextFont, int XPos)
        {
            Size size = TextRenderer.MeasureText(Text, TextFont);
            int nCharPos = Text.Length;
            if (size.Width < XPos) return -1;
            while (nCharPos > 0)
            {
                Text = Text.Substring(0, nCharPos - 1);
                size = TextRenderer.MeasureText(Text, TextFont);
                if (size.Width < XPos) return nCharPos;
                nCharPos--;
            }
            return -1;
        }

        /// <summary>
        /// Each line holds an 8-digit hex offset, HexBytesPerLine space-prefixed hex pairs, three
        /// spaces, and the bytes 32 to 127 as characters with spaces for all others.
        /// HexBytesPerLine must be positive, because the capacity estimate divides by it. Example:
        /// 20 bytes at 16 per line give lines at offsets 00000000 and 00000010.
        /// </summary>
        public static string GetDumpFromBuffer(byte[] Buffer, int HexBytesPerLine)
        {
            StringBuilder sbResult = new StringBuilder(Buffer.Length * 3 + (14 + HexBytesPerLine + 2) * ((Buffer.Length / HexBytesPerLine) + 1));
            StringBuilder sbLine = new StringBuilder(HexBytesPerLine);
            int nOffset = 0;
            while (nOffset < Buffer.Length)
            {
                int nLen;
                if (Buffer.Length - nOffset >= HexBytesPerLine)
                {
                    nLen = HexBytesPerLine;
                }
                else
                {
                    nLen = Buffer.Length - nOffset;
                }
                sbLine.Clear();
                sbResult.AppendFormat("{0:X8} ", nOffset);
                for (int nIndex = 0; nIndex < nLen; nIndex++)
                {
                    byte Data = Buffer[nIndex + nOffset];
                    sbResult.AppendFormat(" {0:X2}", Data);
                    if (Data >= 32 && Data <= 127)
                    {
                        sbLine.Append(Convert.ToChar(Data));
                    }
                    else
                    {
                        sbLine.Append(" ");
                    }
                }
                // A short last line is padded with three spaces per missing byte so its text
                // column lines up; 4 of 16 bytes need 36 spaces.
                if (nLen < HexBytesPerLine)
                {
                    sbResult.Append(' ', (HexBytesPerLine - nLen) * 3);
                }
                sbResult.Append("   ");
                sbResult.Append(sbLine);
                sbResult.Append(Environment.NewLine);

                nOffset += nLen;
            }

            return sbResult.ToString();
        }

        public static string GetHexFromBuffer(byte[] Buffer, int MaxLength)
        {
            // A negative MaxLength means the whole buffer. Each byte is followed by a space, so
            // {0x01, 0xAB} gives "01 AB " and MaxLength 1 gives "01 ".
            int nLength = (MaxLength < 0) ? Buffer.Length : (Buffer.Length < MaxLength ? Buffer.Length : MaxLength);
            StringBuilder sbResult = new StringBuilder(Buffer.Length * 3);

            for (int nIndex = 0; nIndex < nLength; nIndex++)
            {
                sbResult.AppendFormat("{0:X2} ", Buffer[nIndex]);
            }

            return sbResult.ToString();
        }

        /// <summary>
        /// Treats the buffer as zero-terminated text, so {0x41, 0x42, 0x00, 0x43} gives "AB". With
        /// no zero byte, the whole array is decoded.
        /// </summary>
        public static string Utf8ToString(byte[] Utf8)
        {
            if (Utf8 == null)
            {
                return null;
            }

            int nLen = 0;
            for (int nIndex = 0; nIndex < Utf8.Length; nIndex++)
            {
                if (Utf8[nIndex] == 0) break;
                nLen++;
            }

            return Encoding.UTF8.GetString(Utf8, 0, nLen);
        }

        /// <summary>
        /// Splits on Separator except where a backslash precedes it; the backslash is removed and
        /// the separator kept as text. Example: "a\,b,c" on ',' gives ["a,b", "c"]. A source
        /// without any backslash-separator pair takes the plain Split path.
        /// </summary>
        public static string[] SplitWithEscape(string Source, char Separator)
        {
            if (Source.Contains(string.Format("\\{0}", Separator)) == false)
            {
                return Source.Split(Separator);
            }

            string[] aParts = Source.Split(Separator);
            List<string> laParts = new List<string>();
            string strTmp = "";
            foreach (string strPart in aParts)
            {
                // A piece ending in a backslash had its separator escaped. It waits in strTmp with
                // the separator restored and is joined to the following pieces until one ends
                // normally.
                if (strPart.EndsWith("\\"))
                {
                    strTmp = strTmp + strPart.Substring(0, strPart.Length - 1) + Separator.ToString();
                }
                else
                {
                    strTmp += strPart;
                    laParts.Add(strTmp);
                    strTmp = "";
                }
            }

            return laParts.ToArray();
        }

        public static string[] SplitString(this string Source, char Separator)
        {
            return Source.Split(Separator);
        }

        /// <summary>
        /// Matches case-insensitively anywhere in Text. An empty reference always matches, since
        /// IndexOf finds an empty string at 0.
        /// </summary>
        public static bool IsInStringArray(string Text, string[] References)
        {
            foreach (string strReference in References)
            {
                if (Text.IndexOf(strReference, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the earliest case-insensitive match of any reference at or after StartIndex,
        /// with that reference's length in MatchLength, or -1 and 0 when nothing matches. On a tie
        /// the reference listed first wins, because only a strictly smaller index replaces the
        /// best. Example: "xxABcd" with ["cd", "ab"] returns 2 with length 2.
        /// </summary>
        public static int IndexOfFromStringArray(string Text, int StartIndex, string[] References, out int MatchLength)
        {
            int nFirstIndex = -1;
            MatchLength = 0;
            foreach (string strReference in References)
            {
                int n = Text.IndexOf(strReference, StartIndex, StringComparison.OrdinalIgnoreCase);
                if (n != -1)
                {
                    if (nFirstIndex == -1 || nFirstIndex > n)
                    {
                        nFirstIndex = n;
                        MatchLength = strReference.Length;
                    }
                }
            }

            return nFirstIndex;
        }

        /// <summary>
        /// Each search resumes after the previous match, so overlapping matches are only coloured
        /// from the first. The selection is left on the last match.
        /// </summary>
        public static void HighlightInRichTextBox(RichTextBox TextBox, string[] References, Color HighlightColor)
        {
            int n = 0;
            int nMatchLength;

            while ((n = IndexOfFromStringArray(TextBox.Text, n, References, out nMatchLength)) >= 0)
            {
                TextBox.Select(n, nMatchLength);
                TextBox.SelectionBackColor = HighlightColor;
                n = n + nMatchLength;
            }
        }

        /// <summary>
        /// Finds the next or previous occurrence of Reference from the caret, highlights it, and
        /// reports its range through the outputs. It returns false, with both outputs -1, when
        /// nothing is found.
        /// </summary>
        public static bool SearchInRichTextBox(RichTextBox TextBox, string Reference, bool Forward, Color HighlightColor, bool NewSearch, int LastSelectionStart, int LastSelectionLength, out int SelectionStart, out int SelectionLength)
        {
            bool bReturn = false;
            SelectionStart = -1;
            SelectionLength = -1;

            // A new search clears the old highlight here whether or not a match follows. A
            // repeated search clears it further down, and only once a new match exists. A previous
            // range counts only when its start and length are both above zero.
            if (LastSelectionStart > 0 && LastSelectionLength > 0 && NewSearch)
            {
                if (LastSelectionStart != TextBox.SelectionStart)
                {
                    TextBox.Select(LastSelectionStart, Reference.Length);
                }
                TextBox.SelectionBackColor = TextBox.BackColor;
            }

            int nIndex = TextBox.SelectionStart;
            if (Forward)
            {
                // When the caret still sits on the last match, the search starts after it so the
                // same hit is not returned again.
                if (nIndex == LastSelectionStart)
                {
                    nIndex = nIndex + LastSelectionLength;
                }
                nIndex = TextBox.Text.IndexOf(Reference, nIndex, StringComparison.OrdinalIgnoreCase);
            }
            else
            {
                nIndex = TextBox.Text.LastIndexOf(Reference, nIndex, StringComparison.OrdinalIgnoreCase);
            }
            if (nIndex >= 0)
            {
                if (LastSelectionStart > 0 && LastSelectionLength > 0 && NewSearch == false)
                {
                    if (LastSelectionStart != TextBox.SelectionStart)
                    {
                        TextBox.Select(LastSelectionStart, Reference.Length);
                    }
                    TextBox.SelectionBackColor = TextBox.BackColor;
                }

                TextBox.Select(nIndex, Reference.Length);
                TextBox.SelectionBackColor = HighlightColor;
                SelectionStart = TextBox.SelectionStart;
                SelectionLength = TextBox.SelectionLength;

                // Finds the first and last visible lines from the characters at the control's top
                // and bottom edges. A match on the last visible line is treated as out of view.
                int nLineStart = TextBox.GetCharIndexFromPosition(new Point(1, 1));
                int nLineEnd = TextBox.GetCharIndexFromPosition(new Point(1, TextBox.Height - 1));
                int nFirstLine = TextBox.GetLineFromCharIndex(nLineStart);
                int nLastLine = TextBox.GetLineFromCharIndex(nLineEnd);
                int nMatchingLine = TextBox.GetLineFromCharIndex(SelectionStart);

                if (nMatchingLine < nFirstLine || nMatchingLine >= nLastLine)
                {
                    int nDisplayLineCount = nLastLine - nFirstLine + 1;

                    if (nDisplayLineCount >= 3)
                    {
                        int selectionStart = 0;

                        if (nMatchingLine > (nDisplayLineCount / 3))
                        {
                            selectionStart = TextBox.GetFirstCharIndexFromLine(nMatchingLine - (nDisplayLineCount / 3));
                        }

                        TextBox.Select(selectionStart, 1);
                        TextBox.ScrollToCaret();
                        TextBox.Select(SelectionStart, SelectionLength);
                    }
                    else
                    {
                        TextBox.ScrollToCaret();
                    }
                }
                bReturn = true;
            }

            return bReturn;
        }

        /// <summary>
        /// Restores the back colour over the range returned by the last search; a start or length
        /// of zero or less is ignored.
        /// </summary>
        public static void SearchEndRichTextBox(RichTextBox TextBox, int LastSelectionStart, int LastSelectionLength)
        {
            if (LastSelectionStart > 0 && LastSelectionLength > 0)
            {
                if (LastSelectionStart != TextBox.SelectionStart)
                {
                    TextBox.Select(LastSelectionStart, LastSelectionLength);
                }
                TextBox.SelectionBackColor = TextBox.BackColor;
            }
        }

        /// <summary>
        /// Takes the nearest BEGIN CERTIFICATE line at or above StartLine and the nearest END
        /// CERTIFICATE line at or below it, and returns the lines between them inclusive, each
        /// ending in a newline. It returns null if either line is missing or BEGIN is not before
        /// END.
        /// </summary>
        public static string TryGetCertificateFromRichTextBox(RichTextBox TextBox, int StartLine)
        {
            string strReturn = null;

            int nIndex, nBegin = -1, nEnd = -1;
            for (nIndex = StartLine; nIndex >= 0 && nIndex < TextBox.Lines.Length; nIndex--)
            {
                if (TextBox.Lines[nIndex].Contains("BEGIN CERTIFICATE"))
                {
                    nBegin = nIndex;
                    break;
                }
            }
            if (nBegin >= 0)
            {
                for (nIndex = StartLine; nIndex < TextBox.Lines.Length; nIndex++)
                {
                    if (TextBox.Lines[nIndex].Contains("END CERTIFICATE"))
                    {
                        nEnd = nIndex;
                        break;
                    }
                }
            }
            if (nBegin >= 0 && nEnd >= 0 && nBegin < nEnd)
            {
                // After the END search, nIndex equals nEnd, so the END line decides the mode. If
                // that line contains '=' past position 0, only the text after each line's first
                // '=' is kept, and any line without '=' makes the result null. Example:
                // "Data=MIIB" contributes "MIIB".
                bool bSelective = TextBox.Lines[nIndex].IndexOf('=') > 0;
                for (nIndex = nBegin; nIndex <= nEnd; nIndex++)
                {
                    string strLine = TextBox.Lines[nIndex];
                    if (bSelective)
                    {
                        int nPos = strLine.IndexOf('=');
                        if (nPos > 0)
                        {
                            strReturn = strReturn + strLine.Substring(nPos + 1) + Environment.NewLine;
                        }
                        else
                        {
                            strReturn = null;
                            break;
                        }
                    }
                    else
                    {
                        strReturn = strReturn + strLine + Environment.NewLine;
                    }
                }
            }

            return strReturn;
        }

        /// <summary>
        /// A row whose tag has no children is first swapped for the row in Items whose SubItems
        /// contain that tag. If that tag has more than two children, with BEGIN CERTIFICATE in the
        /// first value and END CERTIFICATE in the last, all child values are joined with newlines.
        /// If it has two children or fewer, ItemData is decoded with the default code page and
        /// returned unchanged when its first and last non-empty lines carry the markers. Otherwise
        /// the result is null.
        /// </summary>
        public static string TryGetCertificateFromListViewItem(ListViewItem SelectedItem, ListView.ListViewItemCollection Items, byte[] ItemData)
        {
            string strReturn = null;

            ListViewProperties.PropertyItemTag tagStart = SelectedItem.Tag as ListViewProperties.PropertyItemTag;
            if (tagStart != null)
            {
                if (tagStart.SubItems == null || tagStart.SubItems.Count == 0)
                {
                    foreach (ListViewItem lvi in Items)
                    {
                        if (lvi.Tag is ListViewProperties.PropertyItemTag tag && tag.SubItems != null)
                        {
                            if (tag.SubItems.Contains(tagStart))
                            {
                                tagStart = tag;
                                break;
                            }
                        }
                    }
                }
                if (tagStart.SubItems != null && tagStart.SubItems.Count > 2)
                {
                    var strList = tagStart.SubItems;
                    if (strList[0].Value.Contains("BEGIN CERTIFICATE") && strList[strList.Count - 1].Value.Contains("END CERTIFICATE"))
                    {
                        foreach (ListViewProperties.PropertyItemTag tag in tagStart.SubItems)
                        {
                            strReturn = strReturn + tag.Value + Environment.NewLine;
                        }
                    }
                }
                else if (ItemData != null)
                {
                    try
                    {
                        string strData = System.Text.Encoding.Default.GetString(ItemData);
                        string[] strTmp = strData.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        if (strTmp.Length > 0 && strTmp[0].Contains("BEGIN CERTIFICATE") && strTmp[strTmp.Length - 1].Contains("END CERTIFICATE"))
                        {
                            strReturn = strData;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return strReturn;
        }

        /// <summary>
        /// Keeps printable ASCII 32 to 126, CR and LF, and writes every other byte as a backslash
        /// and two hex digits, so {0x41, 0x00, 0x09} gives A\00\09.
        /// </summary>
        public static string ConvertBufferToEscapedText(this byte[] Buffer)
        {
            StringBuilder result = new StringBuilder(Buffer.Length * 3);

            if (result != null)
            {
                for (int index = 0; index < Buffer.Length; index++)
                {
                    if ((Buffer[index] >= 32 && Buffer[index] < 127) || Buffer[index] == 13 || Buffer[index] == 10)
                    {
                        result.Append((char)Buffer[index]);
                    }
                    else
                    {
                        result.AppendFormat(@"\{0:X2}", Buffer[index]);
                    }
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Returns null if any read fails, dropping partial output. InstanceCount caps the nesting
        /// depth, and bytes after the top-level list are not examined.
        /// </summary>
        public static string TryGetDottedNotation(this byte[] Buffer, int InstanceCount)
        {
            StringBuilder sbResult = new StringBuilder(Buffer.Length * 2);

            if (ToDottedNotation(new Decoder(Buffer), "", InstanceCount, sbResult) == false)
            {
                return null;
            }

            return sbResult.ToString();
        }

        /// <summary>
        /// Each level is a node count followed, for each node, by a name string, an optional value
        /// string, and a flag byte that says whether a child level follows at once. A node with a
        /// value emits Prefix+name=value, and its children use Prefix+name+'.' as their prefix.
        /// Example: count 1, a, no value, flag set, then count 1, b, value 5, flag clear gives
        /// a.b=5. With InstanceCount 1, any child level fails the whole decode.
        /// </summary>
        private static bool ToDottedNotation(Decoder Source, string Prefix, int InstanceCount, StringBuilder Result)
        {
            if (InstanceCount <= 0)
            {
                return false;
            }

            long nCount;
            string Value, Qualifier;
            bool Next;

            if (!Source.TryGetInt(out nCount))
            {
                return false;
            }
            for (long nIndex = 0; nIndex < nCount; nIndex++)
            {
                Qualifier = null;
                if (!Source.TryGetString(out Value))
                {
                    return false;
                }
                if (!Source.TryGetOptionalString(out Qualifier))
                {
                    return false;
                }
                if (Qualifier != null)
                {
                    Result.Append(Prefix + Value + '=' + Qualifier + Environment.NewLine);
                }
                if (!Source.TryGetBool(out Next))
                {
                    return false;
                }
                if (Next)
                {
                    if (!ToDottedNotation(Source, Prefix + Value + '.', InstanceCount - 1, Result))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads forward only, with m_Offset as the next byte to read. Failed reads are not rolled
        /// back, so callers stop at the first false.
        /// </summary>
        class Decoder
        {
            private byte[] m_Buffer = null;
            private long m_Offset = 0;

            public Decoder(byte[] Buffer)
            {
                m_Buffer = Buffer;
                m_Offset = 0;
            }

            /// <summary>
            /// A header byte's top bit is the sign, and its low seven bits count the big-endian
            /// magnitude bytes that follow. Example: 0x82 0x01 0x00 reads -256, and 0x00 alone
            /// reads 0.
            /// </summary>
            public bool TryGetInt(out long Value)
            {

                Value = 0;

                if (m_Offset >= m_Buffer.Length)
                {
                    return false;
                }
                long nSign = (m_Buffer[m_Offset] & 0x80) != 0 ? -1 : 1;
                long nOctetCount = m_Buffer[m_Offset] & 0x7f;
                m_Offset++;
                if (nOctetCount > m_Buffer.Length - m_Offset)
                {
                    return false;
                }
                long nValue = 0;
                try
                {
                    for (int nIndex = 0; nIndex < nOctetCount; nIndex++)
                    {
                        nValue = nValue * 256;
                        nValue += m_Buffer[m_Offset + nIndex];
                    }
                }
                catch (OverflowException)
                {
                    return false;
                }
                m_Offset += nOctetCount;
                Value = nValue * nSign;
                return true;
            }

            public bool TryGetBool(out bool Value)
            {
                Value = false;

                if (m_Offset >= m_Buffer.Length)
                {
                    return false;
                }
                Value = m_Buffer[m_Offset] == 0 ? false : true;
                m_Offset++;
                return true;
            }

            /// <summary>
            /// The length prefix counts characters, not bytes. A character is one byte below 0x80,
            /// or three bytes whose first byte has 0x60 clear; the first byte's low five bits and
            /// the next two bytes form a code point, re-encoded as 2, 3 or 4 UTF-8 bytes. Example:
            /// 0x80 0x00 0xE9 is U+00E9 and becomes C3 A9.
            /// </summary>
            public bool TryGetString(out string Value)
            {
                Value = null;

                long nLength;
                if (!TryGetInt(out nLength))
                {
                    return false;
                }
                // Every character takes at least one byte, so a length above the remaining bytes
                // cannot fit. The output array reserves four bytes per character, the most any
                // branch writes.
                if (nLength < 0 || nLength > m_Buffer.Length - m_Offset)
                {
                    return false;
                }
                byte[] Utf8 = new byte[nLength * 4];
                long nCount = 0;
                long nOffset = m_Offset;
                for (long nIndex = 0; nIndex < nLength; nIndex++)
                {
                    if (nOffset >= m_Buffer.Length)
                    {
                        return false;
                    }
                    if ((m_Buffer[nOffset] & 0x80) == 0)
                    {
                        Utf8[nCount] = m_Buffer[nOffset];
                        nCount++;
                        nOffset++;
                    }
                    else
                    {
                        if ((m_Buffer[nOffset] & 0x60) != 0)
                        {
                            return false;
                        }
                        if (nOffset + 3 > m_Buffer.Length)
                        {
                            return false;
                        }
                        if ((m_Buffer[nOffset] & 0x1f) == 0 && (m_Buffer[nOffset + 1] & 0xf8) == 0)
                        {
                            Utf8[nCount++] = (byte)(0xc0 + ((m_Buffer[nOffset + 1] & 0x07) << 2) + ((m_Buffer[nOffset + 2] & 0xc0) >> 6));
                            Utf8[nCount++] = (byte)(0x80 + (m_Buffer[nOffset + 2] & 0x3f));
                        }
                        else
                        {
                            if ((m_Buffer[nOffset] & 0x1f) == 0)
                            {
                                Utf8[nCount++] = (byte)(0xE0 + ((m_Buffer[nOffset + 1] & 0xf0) >> 4));
                                Utf8[nCount++] = (byte)(0x80 + ((m_Buffer[nOffset + 1] & 0x0f) << 2) + ((m_Buffer[nOffset + 2] & 0xc0) >> 6));
                                Utf8[nCount++] = (byte)(0x80 + (m_Buffer[nOffset + 2] & 0x3f));
                            }
                            else
                            {
                                Utf8[nCount++] = (byte)(0xF0 + ((m_Buffer[nOffset + 0] & 0x1c) >> 2));
                                Utf8[nCount++] = (byte)(0x80 + ((m_Buffer[nOffset + 0] & 0x03) << 4) + ((m_Buffer[nOffset + 1] & 0xf0) >> 4));
                                Utf8[nCount++] = (byte)(0x80 + ((m_Buffer[nOffset + 1] & 0x0f) << 2) + ((m_Buffer[nOffset + 2] & 0xc0) >> 6));
                                Utf8[nCount++] = (byte)(0x80 + (m_Buffer[nOffset + 2] & 0x3f));
                            }
                        }
                        nOffset += 3;
                    }
                }
                Value = Encoding.UTF8.GetString(Utf8, 0, (int)nCount);
                m_Offset = nOffset;

                return true;
            }

            /// <summary>
            /// A zero flag byte means no value, so Value stays null and the call succeeds. Any
            /// other flag is followed by a string, and the flag byte is consumed either way.
            /// </summary>
            public bool TryGetOptionalString(out string Value)
            {
                Value = null;

                if (m_Offset >= m_Buffer.Length)
                {
                    return false;
                }
                return m_Buffer[m_Offset++] == 0 || TryGetString(out Value);
            }
        }
    }
}
