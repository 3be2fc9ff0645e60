/*
 * Stores the details of one filtered address event in properties that only the constructor sets:
 * the local and filtered addresses, a TCP flag, and the index, creation time, identifier and
 * property index of the stream it came from.
 */
using System;
using ralroRel;

namespace ralroRel
{
    public class InFilterFailureInfo
    {
        public InFilterFailureInfo(string LocalAddress, string FilteredAddress, bool Tcp, int StreamIndex, UInt64 StreamCreateTime, string StreamIdentifier, int StreamPropertyIndex)
        {
            this.LocalAddress = LocalAddress;
            this.FilteredAddress = FilteredAddress;
            this.Tcp = Tcp;
            this.StreamIndex = StreamIndex;
            // The constructor's StreamCreateTime argument is stored under the longer name
            // StreamCreateTimestamp.
            this.StreamCreateTimestamp = StreamCreateTime;
            this.StreamIdentifier = StreamIdentifier;
            this.StreamPropertyIndex = StreamPropertyIndex;
        }

        public string LocalAddress { get; private set; }
        public string FilteredAddress { get; private set; }
        public bool Tcp { get; private set; }
        public int StreamIndex { get; private set; }
        public UInt64 StreamCreateTimestamp { get; private set; }
        public string StreamIdentifier { get; private set; }
        public int StreamPropertyIndex { get; private set; }
    }
}
