/*
 * Pairs a node's identifier and display name, fixed at construction, with Error and Warning flags
 * that any caller may set later.
 */
using ralroRel;

namespace ralroRel
{
    public class SystemNodeInfo
    {
        public SystemNodeInfo(string NodeIdentifier, string NodeName)
        {
            this.NodeIdentifier = NodeIdentifier;
            this.NodeDisplayName = NodeName;
        }

        public string NodeIdentifier { get; private set; }
        public string NodeDisplayName { get; private set; }

        public bool Error { get; set; }
        public bool Warning { get; set; }
    }
}
