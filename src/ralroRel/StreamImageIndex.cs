namespace ralroRel
{
    /// <summary>
    /// Specifies identifiers that indicate type and state of an image displayed.
    /// </summary>
    public enum StreamImageIndex
    {
        /// <summary>
        /// Image to indicate empty space
        /// </summary>
        Empty,

        /// <summary>
        /// Images indicating a notable stream
        /// </summary>
        NavNotable,

        /// <summary>
        /// Image indicating a notable stream, while the previous stream
        /// was not also notable.
        /// </summary>
        NavPrev,

        /// <summary>
        /// Image indicating a notable stream, while the previous stream
        /// was also notable.
        /// </summary>
        NavPrevNotable,

        /// <summary>
        /// Image indicating a notable stream, while the next stream
        /// was not also notable.
        /// </summary>
        NavNext,

        /// <summary>
        /// Image indicating a notable stream, while the next stream
        /// was also notable.
        /// </summary>
        NavNextNotable,

        /// <summary>
        /// Image of a flag, color green.
        /// </summary>
        FlagGreen,

        /// <summary>
        /// Image of a flag, color yellow
        /// </summary>
        FlagYellow,

        /// <summary>
        /// Image of a flag, color red.
        /// </summary>
        FlagRed,

        /// <summary>
        /// Image of a flag, color orange.
        /// </summary>
        FlagOrange,

        /// <summary>
        /// Image of a flag, color pink.
        /// </summary>
        FlagPink,

        /// <summary>
        /// Image of a flag, color purple.
        /// </summary>
        FlagPurple,

        /// <summary>
        /// Image of a flag, color blue.
        /// </summary>
        FlagBlue,

        /// <summary>
        /// Image of a flag, color black.
        /// </summary>
        FlagBlack,

        /// <summary>
        /// Image of a flag, color dark teal (notable).
        /// </summary>
        FlagNotable,

        /// <summary>
        /// Image of a flag, color dark grey (notable).
        /// </summary>
        FlagNotableGray,

        /// <summary>
        /// Image indicating the sink
        /// </summary>
        SinkLink,

        /// <summary>
        /// Image indicating the sink where the sink and source are
        /// notable streams.
        /// </summary>
        SinkLinkNotable,

        /// <summary>
        /// Image indicating the sink where the sink and source are
        /// notable but distinguishable as gray.
        /// </summary>
        SinkLinkNotableGray,

        /// <summary>
        /// Image indicating the source
        /// </summary>
        SourceLink,

        /// <summary>
        /// Image indicating the source and the sink is a notable stream.
        /// </summary>
        SourceLinkNotable,

        /// <summary>
        /// Image indicating the source and the sink is a notable stream
        /// that is distinguishable as gray.
        /// </summary>
        SourceLinkNotableGray,

        /// <summary>
        /// Image indicating special message data
        /// </summary>
        MessageData,
        
        /// <summary>
        /// Image indicating the removal of the sink
        /// </summary>
        SinkLinkRemoved,

        /// <summary>
        /// Image indicating the removal of the source
        /// </summary>
        SourceLinkRemoved,

        /// <summary>
        /// Image indicating the link type 'is Managed By'
        /// </summary>
        LinkTypeManaged,

        /// <summary>
        /// Image indicating the link type 'Manages'
        /// </summary>
        LinkTypeManages,

        /// <summary>
        /// Image indicating the link type 'is Used By'
        /// </summary>
        LinkTypeUsed,

        /// <summary>
        /// Image indicating the link type 'Uses'
        /// </summary>
        LinkTypeUses,

        /// <summary>
        /// Image indicating the link type 'is Wrapped By'
        /// </summary>
        LinkTypeWrapped,

        /// <summary>
        /// Image indicating the link type 'Wraps'
        /// </summary>
        LinkTypeWraps,
    }

}
