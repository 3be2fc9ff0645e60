/*
 * Holds one message-waiting result as read-only properties set by the constructor: identifiers and
 * names for the entry and its node, destination and source addresses, whether messages are
 * waiting, a response code with a success flag, and the index and timestamp of the stream it came
 * from.
 */
using System;
using ralroRel;

namespace ralroRel
{
    public class MessageWaitingInfo
    {
        public MessageWaitingInfo(string Identifier, string NodeName, string NodeIdentifier, string DestinationAddress, string SourceAddress, bool MessagesWaiting, int ResponseCode, bool Success, int StreamIndex, UInt64 StreamTimestamp)
        {
            this.Identifier = Identifier;
            this.NodeName = NodeName;
            this.NodeIdentifier = NodeIdentifier;
            this.DestinationAddress = DestinationAddress;
            this.SourceAddress = SourceAddress;
            this.MessagesWaiting = MessagesWaiting;
            // ResponseCode and Success are both stored as given; the constructor does not derive
            // one from the other.
            this.ResponseCode = ResponseCode;
            this.Success = Success;
            this.StreamIndex = StreamIndex;
            this.StreamTimestamp = StreamTimestamp;
        }

        public string Identifier { get; private set; }
        public string NodeName { get; private set; }
        public string NodeIdentifier { get; private set; }
        public string DestinationAddress { get; private set; }
        public string SourceAddress { get; private set; }
        public bool MessagesWaiting { get; private set; }
        public int ResponseCode { get; private set; }
        public bool Success { get; private set; }
        public int StreamIndex { get; private set; }
        /// <summary>
        /// Stored as an unsigned 64-bit value, like InFilterFailureInfo.StreamCreateTimestamp.
        /// </summary>
        public UInt64 StreamTimestamp { get; private set; }
    }
}
