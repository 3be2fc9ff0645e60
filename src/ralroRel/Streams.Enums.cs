using System;
using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// main class for managing of streams
    /// </summary>
    public partial class Streams
    {
        /// <summary>
        /// stream flag - used for coloring
        /// </summary>
        [Flags]
        public enum StreamFlag
        {
            /// <summary>
            /// Flags lets colors combine by bitwise OR; each member is a distinct bit, so Green |
            /// Red gives 0x0005.
            /// </summary>
            None = 0x000,
            Green = 0x0001,
            Yellow = 0x0002,
            Red = 0x0004,
            Orange = 0x0008,
            Pink = 0x0010,
            Purple = 0x0020,
            Blue = 0x0040,
            Black = 0x0080,
        }

        /// <summary>
        /// stream link node (Use,Manage,Wrap)
        /// </summary>
        public enum StreamLinkType
        {
            Unknown,
            Use,
            Manage,
            Wrap
        }

        /// <summary>
        /// stream mode - used for filtering
        /// </summary>
        public enum StreamMode
        {
            Any,
            Closed,
            NotClosed
        }

        /// <summary>
        /// transaction filter mode - used for filtering
        /// </summary>
        public enum TransactionFilterMode
        {
            /// <summary>
            /// Numbering starts at 1, so default(TransactionFilterMode), which is 0, is no named
            /// member.
            /// </summary>
            All = 1,
            Failed = 2,
            Client = 3,
            Server = 4,
        }
    }
}
