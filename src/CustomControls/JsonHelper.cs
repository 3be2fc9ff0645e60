/*
 * Turns a raw JSON packet into readable ASCII text. FormatWebRtcJsonPacket tries to deserialize
 * the operation, action, state and result fields into the nested WebRtcJsonData contract to build
 * a one-line summary. It then appends the whole payload re-indented by FormatJson. A parse failure
 * only affects the summary, which falls back to Unknown; the formatter works character by
 * character and never validates the JSON.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace CustomControls
{
    internal static class JsonHelper
    {
        private const string INDENT_STRING = "    ";

        /// <summary>
        /// Example: {"operation":"call","action":"start","result":"ok"} yields the header call -
        /// start - ok, followed by the indented JSON. State and result are only added when action
        /// is present.
        /// </summary>
        public static byte[] FormatWebRtcJsonPacket(byte[] RawJsonData)
        {
            string strType = "Unknown";

            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(WebRtcJsonData));
            MemoryStream memoryStream = new MemoryStream(RawJsonData);
            try
            {
                WebRtcJsonData data = ser.ReadObject(memoryStream) as WebRtcJsonData;
                if (data != null && !string.IsNullOrEmpty(data.operation))
                {
                    strType = data.operation;
                    if (!string.IsNullOrEmpty(data.action))
                    {
                        strType += " - " + data.action;
                        if (!string.IsNullOrEmpty(data.state))
                        {
                            strType += " - " + data.state;
                        }
                        if (!string.IsNullOrEmpty(data.result))
                        {
                            strType += " - " + data.result;
                        }
                    }
                }
            }
            catch (SerializationException)
            {
                // Ignore: Will print the raw data without parsing
            }
            // The header always ends with a newline, even when it is just Unknown.
            strType += Environment.NewLine;

            string strFormattedJson = strType + FormatJson(RawJsonData);

            return Encoding.ASCII.GetBytes(strFormattedJson);
        }

        /// <summary>
        /// Works as a single-pass pretty printer. nIndent counts open brackets, and bInQuotes
        /// suppresses all layout inside string values. Opening brackets add a newline and one
        /// indent level, and closing brackets drop a level on a new line before the bracket. Commas
        /// start a new line at the current level, and colons gain a trailing space. Existing
        /// whitespace is copied as is, and an empty {} still gets an indented blank line.
        /// </summary>
        private static string FormatJson(byte[] RawJsonData)
        {
            // Bytes above 127 decode as question marks, so non-ASCII text in the payload does not
            // survive.
            string strData = Encoding.ASCII.GetString(RawJsonData);
            StringBuilder sb = new StringBuilder();
            int nIndent = 0;
            bool bInQuotes = false;
            for (int nIndex = 0; nIndex < strData.Length; nIndex++)
            {
                char c = strData[nIndex];
                switch (c)
                {
                    case '[':
                    case '{':
                        sb.Append(c);
                        if (bInQuotes)
                        {
                            continue;
                        }
                        sb.AppendLine();
                        Enumerable.Range(0, ++nIndent).ToList().ForEach(item => sb.Append(INDENT_STRING));
                        break;
                    case ']':
                    case '}':
                        if (!bInQuotes)
                        {
                            sb.AppendLine();
                            // A closing bracket with no matching opener makes the count negative,
                            // and Enumerable.Range then throws ArgumentOutOfRangeException.
                            Enumerable.Range(0, --nIndent).ToList().ForEach(item => sb.Append(INDENT_STRING));
                        }
                        sb.Append(c);
                        break;
                    case '"':
                        sb.Append(c);
                        bool bEscape = false;
                        var nBackIndex = nIndex;
                        // Counts the backslashes directly before the quote. An odd number means
                        // the quote is escaped and leaves bInQuotes unchanged, while an even
                        // number such as two still ends the string.
                        while (nBackIndex > 0 && strData[--nBackIndex] == '\\')
                        {
                            bEscape = !bEscape;
                        }
                        if (!bEscape)
                        {
                            bInQuotes = !bInQuotes;
                        }
                        break;
                    case ',':
                        sb.Append(c);
                        if (bInQuotes)
                        {
                            break;
                        }
                        sb.AppendLine();
                        Enumerable.Range(0, nIndent).ToList().ForEach(item => sb.Append(INDENT_STRING));
                        break;
                    case ':':
                        sb.Append(c);
                        if (bInQuotes)
                        {
                            break;
                        }
                        sb.Append(" ");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Holds the summary fields. A key absent from the JSON leaves its field null, and keys not
        /// listed here are ignored by the serializer.
        /// </summary>
        [DataContract]
        private class WebRtcJsonData
        {
            [DataMember(Name="operation")]
            public string operation;
            [DataMember(Name="action")]
            public string action;
            [DataMember(Name="state")]
            public string state;
            [DataMember(Name="result")]
            public string result;
            private WebRtcJsonData()
            {
                this.operation = null;
                this.action = null;
                this.state = null;
                this.result = null;
            }
        }
    }
}
