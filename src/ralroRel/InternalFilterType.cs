namespace ralroRel
{
    /// <summary>
    /// Values of the filter types offered in the stream and transaction filters. MainForm casts
    /// the selected value to Streams.FilterMode or Streams.TransactionFilterMode, so each value
    /// is that of its mode.
    /// </summary>
    public enum InternalFilterType
    {
        HeaderValue = 1,            // Streams.FilterMode.StreamNames
        PropertiesValue = 2,        // Streams.FilterMode.Properties
        MessageValue = 3,           // Streams.FilterMode.Messages
        BufferValue = 4,            // Streams.FilterMode.Buffer
        AllItemsValue = 5,          // Streams.FilterMode.AllItems

        TransactionAllValue = 1,    // Streams.TransactionFilterMode.All
        TransactionFailedValue = 2, // Streams.TransactionFilterMode.Failed
        TransactionClientValue = 3, // Streams.TransactionFilterMode.Client
        TransactionServerValue = 4  // Streams.TransactionFilterMode.Server
    }
}
