namespace ralroRel
{
    /// <summary>
    /// Tags of the three group nodes of the operation tree, by which their expanded state is kept
    /// across a rebuild.
    /// </summary>
    public enum OperationsNodeTag
    {
        Telephony,
        NetworkConnection,
        MediaNegotiation
    }
}
