/*
 * Declares UDP, TCP and TLS port lookups per node and timestamp.
 */
namespace ralroRel
{
    internal interface ISystemConfiguration
    {
        uint GetUdpPort(string Node, ulong Timestamp);
        uint GetTcpPort(string Node, ulong Timestamp);
        uint GetTlsPort(string Node, ulong Timestamp);
    }

}
