namespace ralroRel
{
    public partial class ExpertStreamControl
    {
        /// <summary>
        /// Images of the item list, from the stream image list that MainForm hands down. That list
        /// is filled in the order of StreamImageIndex, so each value is taken from there. A link
        /// source shows the sink images and a link sink the source images; of each link type's
        /// two images, sources use the first and sinks the second.
        /// </summary>
        private enum ImageIndex
        {
            NotableItem = (int)StreamImageIndex.NavNotable,
            PrevLinkPlain = (int)StreamImageIndex.NavPrev,
            PrevLink = (int)StreamImageIndex.NavPrevNotable,
            NextLinkPlain = (int)StreamImageIndex.NavNext,
            NextLink = (int)StreamImageIndex.NavNextNotable,
            LinkSource = (int)StreamImageIndex.SinkLink,
            LinkSourceNotableCandidate = (int)StreamImageIndex.SinkLinkNotable,
            LinkSourceWasNotable = (int)StreamImageIndex.SinkLinkNotableGray,
            LinkSink = (int)StreamImageIndex.SourceLink,
            LinkSinkNotableCandidate = (int)StreamImageIndex.SourceLinkNotable,
            LinkSinkWasNotable = (int)StreamImageIndex.SourceLinkNotableGray,
            TransferBinary = (int)StreamImageIndex.MessageData,
            LinkRemove = (int)StreamImageIndex.SinkLinkRemoved,
            LinkRemove1 = (int)StreamImageIndex.SourceLinkRemoved,
            LinkManage = (int)StreamImageIndex.LinkTypeManaged,
            LinkManage1 = (int)StreamImageIndex.LinkTypeManages,
            LinkUse = (int)StreamImageIndex.LinkTypeUsed,
            LinkUse1 = (int)StreamImageIndex.LinkTypeUses,
            LinkWrap = (int)StreamImageIndex.LinkTypeWrapped,
            LinkWrap1 = (int)StreamImageIndex.LinkTypeWraps
        }
    }
}
