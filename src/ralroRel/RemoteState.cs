namespace ralroRel
{
    /// <summary>
    /// State of the connection of a live trace.
    /// </summary>
    public enum RemoteState
    {
        /// <summary>
        /// No live trace. Idle is 0, so it is the state before the first connect.
        /// </summary>
        Idle = 0,
        Connecting,
        Connected,
        Disconnecting,
        /// <summary>
        /// The trace is being closed to connect again with the same options.
        /// </summary>
        PrepareReconnect
    }
}
