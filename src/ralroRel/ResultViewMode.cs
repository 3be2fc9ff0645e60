/*
 * Lists result view modes; NotSet is zero, the default value.
 */
namespace ralroRel
{
    public enum ResultViewMode
    {
        NotSet = 0,
        SIPMessageFlow,
        SIPMessageDetails,
        RTPPackets,
        Audio,
        StreamDetails,
        Disabled
    }

    
}
