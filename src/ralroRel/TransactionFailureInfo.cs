/*
 * Records one failed transaction, holding its node identifier and display name, method, contact
 * and stream; the constructor sets all five and nothing changes them afterwards.
 */
using static ralroRel.Streams;

namespace ralroRel
{
    public class TransactionFailureInfo
    {
        public TransactionFailureInfo(string NodeIdentifier, string NodeDisplayName, string Method, string Contact, IStream Stream)
        {
            this.NodeIdentifier = NodeIdentifier;
            this.NodeDisplayName = NodeDisplayName;
            this.Method = Method;
            this.Contact = Contact;
            this.Stream = Stream;
        }

        public string NodeIdentifier { get; private set; }
        public string NodeDisplayName { get; private set; }
        public string Method { get; private set; }
        public string Contact { get; private set; }
        /// <summary>
        /// IStream is a type nested in Streams and can be written unqualified because of the using
        /// static directive.
        /// </summary>
        public IStream Stream { get; private set; }
    }
}
