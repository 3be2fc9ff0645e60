/*
 * Describes one registration on a node and turns an error count plus an ends-with-error flag into
 * two read-only flags, Error and Warning.
 */
namespace ralroRel
{
    public class RegistrationInfo
    {
        public RegistrationInfo(string NodeIdentifier, string NodeDisplayName, string RegistrationIdentifier, string RegistrationDisplayName, int StreamIndex, int Errors, bool EndsWithError, bool IsWebRtc)
        {
            this.NodeIdentifier = NodeIdentifier;
            this.NodeDisplayName = NodeDisplayName;
            this.RegistrationIdentifier = RegistrationIdentifier;
            this.RegistrationDisplayName = RegistrationDisplayName;
            this.StreamIndex = StreamIndex;
            // Error needs both a nonzero count and EndsWithError; with Errors = 3 and
            // EndsWithError = false, Error is false but Warning is true.
            this.Error = Errors != 0 && EndsWithError;
            // Any nonzero count sets Warning, so Error true always implies Warning true, and
            // Errors = 0 clears both whatever EndsWithError is.
            this.Warning = Errors != 0;
            this.IsWebRtc = IsWebRtc;
        }

        public string NodeIdentifier { get; private set; }
        public string NodeDisplayName { get; private set; }
        public string RegistrationIdentifier { get; private set; }
        public string RegistrationDisplayName { get; private set; }
        public int StreamIndex { get; private set; }
        public bool Error { get; private set; }
        public bool Warning { get; private set; }
        public bool IsWebRtc { get; private set; }
    }
}
