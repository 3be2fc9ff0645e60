/*
 * Builds a stream-view ContextMenuStrip from a bit set of requested entries. Entries are grouped
 * and emitted in a fixed order. After each group adds its entries, it clears its bits from a
 * working copy, and it adds a separator only if bits are still set, so groups that follow get a
 * divider. Caller-supplied state (link status, a colour-flag mask and the auto-scroll setting) is
 * passed as the fourth argument of CreateContextMenuStripItem for the matching entries; every
 * other entry passes false there.
 */
using System.Windows.Forms;
using CustomControls;

namespace ralroRel
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Items chooses which groups appear. bLinkActive only affects the MergeStream entry,
        /// ActiveFlags only the eight colour entries and bAutoScroll only the AutoScroll entry. If
        /// Items is zero, no block runs and an empty menu is returned.
        /// </summary>
        public static ContextMenuStrip CreateStreamContextMenu(ContextMenuItems Items, bool bLinkActive, int ActiveFlags, bool bAutoScroll)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            // Working copy that each group strips its own bits from, so a later "thing != 0" test
            // asks whether any requested bit is still unhandled; Items itself is left unchanged.
            ContextMenuItems thing = Items;

            if ((thing & ContextMenuItems.ExpandAllNodes) != 0)
            {
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuExpandAll, null, ContextMenuTags.ExpandAllNodes, false, false));

                thing = thing & ~ContextMenuItems.ExpandAllNodes;
                // Example: for ExpandAllNodes | Copy, the Copy bit survives the clear and a
                // separator goes in; for ExpandAllNodes alone, thing becomes 0 and no separator is
                // added.
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            // Any one of the three replacement bits opens this group, and whichever are set appear
            // in the fixed order checked below.
            if ((thing & ContextMenuItems.ReplacementResult) != 0 ||
                (thing & ContextMenuItems.PrimaryReplaced) != 0 ||
                (thing & ContextMenuItems.SecondaryReplaced) != 0)
            {
                if ((thing & ContextMenuItems.ReplacementResult) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuReplacementResult, null, ContextMenuTags.ReplacementResult, false, false));
                if ((thing & ContextMenuItems.PrimaryReplaced) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuPrimaryReplaced, null, ContextMenuTags.PrimaryReplaced, false, false));
                if ((thing & ContextMenuItems.SecondaryReplaced) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuSecondaryReplaced, null, ContextMenuTags.SecondaryReplaced, false, false));

                // All three replacement bits are cleared together, whether or not each was set,
                // before the separator test.
                thing = thing & ~(ContextMenuItems.ReplacementResult | ContextMenuItems.PrimaryReplaced | ContextMenuItems.SecondaryReplaced);
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            // NewTab and ShowStreamHierarchy are single-entry groups, so each gets its own
            // separator when more bits remain.
            if ((thing & ContextMenuItems.NewTab) != 0)
            {
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuNewTab, null, ContextMenuTags.NewTab, false, false));

                thing = thing & ~ContextMenuItems.NewTab;
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            if ((thing & ContextMenuItems.ShowStreamHierarchy) != 0)
            {
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuHierarchy, null, ContextMenuTags.ShowStreamHierarchy, false, false));

                thing = thing & ~ContextMenuItems.ShowStreamHierarchy;
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            // The whole close group depends on the CloseTab bit: CloseTab and CloseAllTabs are
            // both added whenever it is set. A CloseAllTabs bit set without CloseTab adds no entry
            // here or in any later group.
            if ((thing & ContextMenuItems.CloseTab) != 0)
            {
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuCloseTab, null, ContextMenuTags.CloseTab, false, false));
                // CloseAllOtherTabs is the only optional entry in this group; it sits between
                // CloseTab and CloseAllTabs when present.
                if ((thing & ContextMenuItems.CloseAllOtherTabs) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuCloseAllOtherTabs, null, ContextMenuTags.CloseAllOtherTabs, false, false));
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuCloseAllTabs, null, ContextMenuTags.CloseAllTabs, false, false));

                thing = thing & ~(ContextMenuItems.CloseTab | ContextMenuItems.CloseAllOtherTabs | ContextMenuItems.CloseAllTabs);
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            // Either merge bit opens the group; the single-stream entry comes first.
            if ((thing & ContextMenuItems.MergeStream) != 0 || (thing & ContextMenuItems.MergeAllStreams) != 0)
            {
                if ((thing & ContextMenuItems.MergeStream) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuMergeStream, null, ContextMenuTags.MergeStream, bLinkActive, false));
                if ((thing & ContextMenuItems.MergeAllStreams) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuMergeAllStreams, null, ContextMenuTags.MergeAllStreams, false, false));

                thing = thing & ~(ContextMenuItems.MergeStream | ContextMenuItems.MergeAllStreams);
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            // Any of the four copy bits opens this group.
            if ((thing & ContextMenuItems.Copy) != 0 || (thing & ContextMenuItems.CopyHierarchical) != 0 || (thing & ContextMenuItems.CopyNumber) != 0 || (thing & ContextMenuItems.CopyAll) != 0)
            {
                // Entries appear as Copy, CopyNumber, CopyAll, CopyHierarchical, which is not the
                // order the bits are tested in the group condition above.
                if ((thing & ContextMenuItems.Copy) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuCopy, null, ContextMenuTags.Copy, false, false));
                if ((thing & ContextMenuItems.CopyNumber) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuCopyNumber, null, ContextMenuTags.CopyNumber, false, false));
                if ((thing & ContextMenuItems.CopyAll) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuCopyAll, null, ContextMenuTags.CopyAll, false, false));
                if ((thing & ContextMenuItems.CopyHierarchical) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuCopyHierachical, null, ContextMenuTags.CopyHierarchical, false, false));

                thing = thing & ~(ContextMenuItems.Copy | ContextMenuItems.CopyHierarchical | ContextMenuItems.CopyNumber | ContextMenuItems.CopyAll);
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            if ((thing & ContextMenuItems.Find) != 0 || (thing & ContextMenuItems.FindPrevious) != 0 || (thing & ContextMenuItems.FindNext) != 0)
            {
                // Entries appear as Find, FindNext, FindPrevious, whatever order the bits are
                // named in above.
                if ((thing & ContextMenuItems.Find) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuFind, null, ContextMenuTags.Find, false, false));
                if ((thing & ContextMenuItems.FindNext) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuFindNext, null, ContextMenuTags.FindNext, false, false));
                if ((thing & ContextMenuItems.FindPrevious) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuFindPrevious, null, ContextMenuTags.FindPrevious, false, false));

                thing = thing & ~(ContextMenuItems.Find | ContextMenuItems.FindPrevious | ContextMenuItems.FindNext);
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            // One Flags bit adds all eight colour entries at once; whether each one is marked
            // comes from ActiveFlags, not from Items.
            if ((thing & ContextMenuItems.Flags) != 0)
            {
                // ActiveFlags uses one bit per colour: 1 green, 2 yellow, 4 red, 8 orange, 16
                // pink, 32 purple, 64 blue, 128 black. For example, ActiveFlags = 5 (binary 101)
                // passes true for green and red and false for the rest. Bits above 128 are
                // ignored.
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuFlagGreen, null, ContextMenuTags.Green, (ActiveFlags & 1) != 0, false));
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuFlagYellow, null, ContextMenuTags.Yellow, (ActiveFlags & 2) != 0, false));
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuFlagRed, null, ContextMenuTags.Red, (ActiveFlags & 4) != 0, false));
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuFlagOrange, null, ContextMenuTags.Orange, (ActiveFlags & 8) != 0, false));
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuFlagPink, null, ContextMenuTags.Pink, (ActiveFlags & 16) != 0, false));
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuFlagPurple, null, ContextMenuTags.Purple, (ActiveFlags & 32) != 0, false));
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuFlagBlue, null, ContextMenuTags.Blue, (ActiveFlags & 64) != 0, false));
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuFlagBlack, null, ContextMenuTags.Black, (ActiveFlags & 128) != 0, false));

                thing = thing & ~ContextMenuItems.Flags;
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            // SetRefPoint, TerminateInstance and TerminateSession are separate single-entry
            // groups, so each one present is divided from the next by a separator.
            if ((thing & ContextMenuItems.SetRefPoint) != 0)
            {
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuSetRefPoint, null, ContextMenuTags.SetRefPoint, false, false));

                thing = thing & ~ContextMenuItems.SetRefPoint;
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            if ((thing & ContextMenuItems.TerminateInstance) != 0)
            {
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuTerminateInstance, null, ContextMenuTags.TerminateInstance, false, false));

                thing = thing & ~ContextMenuItems.TerminateInstance;
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            if ((thing & ContextMenuItems.TerminateSession) != 0)
            {
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuTerminateSession, null, ContextMenuTags.TerminateSession, false, false));

                thing = thing & ~ContextMenuItems.TerminateSession;
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            // Either pcap bit opens this group; create-file comes before launch-viewer.
            if ((thing & ContextMenuItems.PcapCreateFile) != 0 || (thing & ContextMenuItems.PcapLaunchViewer) != 0)
            {
                if ((thing & ContextMenuItems.PcapCreateFile) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuPcapCreateFile, null, ContextMenuTags.PcapCreateFile, false, false));
                if ((thing & ContextMenuItems.PcapLaunchViewer) != 0)
                    menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.ContextMenuPcapLaunchViewer, null, ContextMenuTags.PcapLaunchViewer, false, false));

                thing = thing & ~(ContextMenuItems.PcapCreateFile | ContextMenuItems.PcapLaunchViewer);
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            // AutoScroll is the last group, so its separator test is true only if a bit handled by
            // no group is still set.
            if ((thing & ContextMenuItems.AutoScroll) != 0)
            {
                // bAutoScroll is passed straight through as this entry's state.
                menu.Items.Add(CreateContextMenuStripItem(Properties.Resources.StreamsContextMenuAutoScroll, null, ContextMenuTags.AutoScroll, bAutoScroll, false));
                thing = thing & ~ContextMenuItems.AutoScroll;
                if (thing != 0)
                    menu.Items.Add(new ToolStripSeparator());
            }

            // A new ContextMenuStrip is built on every call; nothing is cached or reused between
            // calls.
            return menu;
        }
    }
}
