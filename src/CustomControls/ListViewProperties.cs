/*
 * Shows a tree of PropertyItemTag objects as a flat, owner-drawn details list. Expanding a row
 * inserts its direct children below it, and collapsing removes the deeper-indented rows that
 * follow it. SetPropertyItems loads the root items and reapplies saved expand, selection and
 * top-row flags from PropertyDisplayState objects. GetExpandState writes the current selection and
 * top row back into that same list so the caller can pass it in again. Expand and Collapse
 * recolour rows by index parity and record each change in the state whose root name, stream name
 * and stream id match. Mouse clicks on the icon slot, Left/Right keys, SetFilter, Search and
 * ExpandAll all change the visible tree through these two methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Gives the control the standard ListView toolbox icon in the designer.
    /// </summary>
    [ToolboxBitmap(typeof(ListView))]
    class ListViewProperties : ListView
    {
        #region Private Members
        private IContainer components;
        /// <summary>
        /// Set by SetPropertyItems to the caller's own list instance, so states appended there are
        /// visible to the caller. Expand and Collapse look up the entry whose root name, stream
        /// name and stream id match the item they change.
        /// </summary>
        private List<PropertyDisplayState> m_DisplayStates;
        /// <summary>
        /// Root rows (Indent 0) in load order; forward Search walks the trees starting from these.
        /// </summary>
        private List<PropertyItemTag> m_TopItems = new List<PropertyItemTag>();

        /// <summary>Tag class for PropertyItems</summary>
        public class PropertyItemTag
        {
            /// <summary>Constructor for non-root items</summary>
            public PropertyItemTag(string Address, string Name, string Value, string StreamName, int StreamId, object ItemTag)
            {
                // Indent is fixed at 0 and SubItems starts empty, so a tag built here counts as a
                // root (IsRoot is true) and shows no expand icon until children are added to its
                // list.
                this.Address = Address;
                this.Name = Name;
                this.Value = Value;
                this.StreamName = StreamName;
                this.StreamId = StreamId;
                this.ItemTag = ItemTag;
                this.Expanded = false;
                this.Indent = 0;
                this.SubItems = new List<PropertyItemTag>();
                this.TopItem = false;
                this.SelectedItem = false;
            }

            /// <summary>Constructor for root items</summary>
            public PropertyItemTag(string Address, string Name, string Value, string StreamName, int StreamId, int Indent, List<PropertyItemTag> SubItems, object ItemTag)
            {
                // The caller supplies the depth and the children; a null SubItems is treated as no
                // children by HasSubItems and skipped by Expand.
                this.Address = Address;
                this.Name = Name;
                this.Value = Value;
                this.StreamName = StreamName;
                this.StreamId = StreamId;
                this.Expanded = false;
                this.Indent = Indent;
                this.SubItems = SubItems;
                this.ItemTag = ItemTag;
                this.TopItem = false;
                this.SelectedItem = false;
            }

            /// <summary>True if item is expanded with subitems showing</summary>
            public bool Expanded { get; set; }

            /// <summary>True if item has subitems</summary>
            public bool HasSubItems
            {
                get
                {
                    // False for both a null list and an empty one. Drawing, click handling and
                    // every expand path use this to decide whether a row can be toggled.
                    return SubItems != null && SubItems.Count > 0;
                }
            }

            /// <summary>True if item is root item</summary>
            public bool IsRoot
            {
                get
                {
                    // Only depth decides this. SetPropertyItems also tests Indent == 0 directly
                    // when picking rows.
                    return Indent == 0;
                }
            }

            /// <summary>Application object associated with tag</summary>
            public object ItemTag { get; private set; }

            /// <summary>depth of item in hierarchy</summary>
            public int Indent { get; private set; }

            /// <summary>Name of item</summary>
            public string Name { get; private set; }

            /// <summary>Address of item (used internaly for navigation).</summary>
            public string Address { get; private set; }

            /// <summary>Value string associated with item.</summary>
            public string Value { get; private set; }

            /// <summary>Name of Stream item is associated with</summary>
            public string StreamName { get; private set; }

            /// <summary>Id of Stream item is associated with</summary>
            public int StreamId { get; private set; }

            /// <summary>Child items.</summary>
            public List<PropertyItemTag> SubItems { get; private set; }

            /// <summary>True if item is topitem of listview</summary>
            public bool TopItem { get; set; }

            /// <summary>True if item has input focus</summary>
            public bool SelectedItem { get; set; }
        }

        /// <summary>Class to store expand state of root item</summary>
        public class PropertyDisplayState
        {
            // Expanded items
            private List<DisplayState> m_States;
            // Root item we store state for.
            private string m_PropertyName;
            // Stream root.
            private string m_StreamName;
            // Stream id
            private int m_StreamId;

            /// <summary>
            /// Records the root's identity and walks its tree once, storing the address of every
            /// expanded item that has children. With a null root nothing is initialised.
            /// </summary>
            public PropertyDisplayState(PropertyItemTag PropertyRoot)
            {
                if (PropertyRoot != null)
                {
                    m_PropertyName = PropertyRoot.Name;
                    m_StreamName = PropertyRoot.StreamName;
                    m_StreamId = PropertyRoot.StreamId;
                    m_States = new List<DisplayState>();
                    // Store state
                    Store(PropertyRoot, "");
                }
            }

            public bool MatchItem(string Name, string StreamName, int StreamId)
            {
                // All three parts must match. String.Equals here is an ordinal, case-sensitive
                // comparison.
                return m_PropertyName.Equals(Name) && m_StreamName.Equals(StreamName) && m_StreamId == StreamId;
            }

            /// <summary>Adds item to be expanded.</summary>
            public void Expand(string Address)
            {
                // Keeps addresses unique, so a repeated Expand of the same address is ignored and
                // one Collapse removes it.
                foreach (DisplayState State in m_States)
                    if (State.Match(Address))
                        // already stored
                        return;
                // Not there, insert.
                m_States.Add(new DisplayState(Address));
            }

            /// <summary>Removes item from expand states</summary>
            public void Collapse(string Address)
            {
                // Removes the first match and returns at once. Returning right after Remove means
                // the foreach never continues over a list it has just modified.
                foreach (DisplayState State in m_States)
                    if (State.Match(Address))
                    {
                        // Remove item from states
                        m_States.Remove(State);
                        return;
                    }
            }

            /// <summary>Restores expand state of property tree.</summary>
            public bool Restore(PropertyItemTag PropertyRoot)
            {
                // Only the name is compared here; callers match stream name and id through
                // MatchItem first. A null or empty name on either side returns false without
                // touching the tree.
                if (PropertyRoot == null || string.IsNullOrEmpty(m_PropertyName) || string.IsNullOrEmpty(PropertyRoot.Name)
                    || !m_PropertyName.Equals(PropertyRoot.Name))
                    return false;
                // Only sets Expanded, SelectedItem and TopItem flags and never clears them, so an
                // item already marked expanded stays expanded.
                Restore(PropertyRoot, "");
                return true;
            }

            /// <summary>Class with expand state info</summary>
            class DisplayState
            {
                /// <summary>
                /// Dot-joined path of names from the root down to an expanded item.
                /// </summary>
                private string Address { get; set; }
                /// <summary>Constructor</summary>
                public DisplayState(string Address)
                {
                    this.Address = Address;
                }
                /// <summary>Matches with Address</summary>
                public bool Match(string Value)
                {
                    // Compares the whole path, so a parent's path does not match its children's.
                    return Address.Equals(Value);
                }
            }

            /// <summary>Stores state for all expanded items recursively. Stores item focus and topitem</summary>
            private void Store(PropertyItemTag Item, string Address)
            {
                // Check if focus
                if (Item.SelectedItem)
                    SelectedItem = string.IsNullOrEmpty(Address) ? Item.Name : Address + "." + Item.Name;
                // Paths are built from names alone: root "Root", child "A" and grandchild "B" give
                // "Root.A.B". Only items reached through expanded parents are visited, so a flag
                // on a tag under a collapsed branch is not recorded.
                if (Item.TopItem)
                    TopItem = string.IsNullOrEmpty(Address) ? Item.Name : Address + "." + Item.Name;

                // A leaf or a collapsed item ends the walk; only expanded items with children are
                // recorded and descended into.
                if (Item.HasSubItems && Item.Expanded)
                {
                    string MyAddress = string.IsNullOrEmpty(Address) ? Item.Name : Address + "." + Item.Name;

                    m_States.Add(new DisplayState(MyAddress));

                    // Go through subitems
                    foreach (PropertyItemTag SubItem in Item.SubItems)
                        Store(SubItem, MyAddress);
                }
            }

            /// <summary>Restores state for all expanded items recursively. Restores item focus and topitem</summary>
            private void Restore(PropertyItemTag Item, string Address)
            {
                // Rebuilds the same name path as Store, for example "Root.A" for child "A" of
                // "Root", so stored strings line up with tags of the same names.
                string MyAddress = string.IsNullOrEmpty(Address) ? Item.Name : Address + "." + Item.Name;
                // Check if focus item
                if (MyAddress.Equals(SelectedItem))
                    Item.SelectedItem = true;
                // SelectedItem and TopItem are null until set, and Equals(null) is false, so
                // nothing is flagged in that case.
                if (MyAddress.Equals(TopItem))
                    Item.TopItem = true;

                // Children are visited whether or not this item is expanded. A nested item can
                // therefore be marked expanded under a collapsed parent, but it gets rows only
                // when its parent is expanded.
                if (Item.HasSubItems)
                {
                    // Check if expanded.
                    foreach (DisplayState State in m_States)
                        if (State.Match(MyAddress))
                            Item.Expanded = true;

                    // Go through subitems
                    foreach (PropertyItemTag SubItem in Item.SubItems)
                        Restore(SubItem, MyAddress);
                }
            }

            /// <summary>Returns Address of selected subitem</summary>
            public string SelectedItem { get; set; }
            /// <summary>Returns Address of topitem</summary>
            public string TopItem { get; set; }
        }
        #endregion

        #region Constructors
        /// <summary>Constructor</summary>
        public ListViewProperties()
        {
            // Init controls
            InitializeComponent();
            // Set generic styles
            SetStyle(ControlStyles.DoubleBuffer, true);
            // Double buffering reduces flicker while the owner-drawn cells repaint.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Let this control paint the full cell instead of just the background
            SetStyle(ControlStyles.ResizeRedraw, true);

            // The sub-item drawing handler paints the indent, expand icon and text only in Details
            // view with OwnerDraw on. Full-row select lets a click anywhere on the row select it.
            HeaderStyle = ColumnHeaderStyle.Nonclickable;
            View = View.Details;
            FullRowSelect = true;
            OwnerDraw = true;

            DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(OnDrawColumnHeader);
            DrawItem += new DrawListViewItemEventHandler(OnDrawItem);
            DrawSubItem += new DrawListViewSubItemEventHandler(OnDrawSubItem);

            // Left clicks inside a row's icon slot toggle that row.
            MouseDown += new MouseEventHandler(OnMouseDown);

            // set styles
            BackColorEvenRows = BackColor;
            // Both row colours start as the control's BackColor, so rows look uniform until a
            // caller changes one of them.
            BackColorOddRows = BackColor;
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion

        #region Public Members
        /// <summary>Backcolor for items on even even rows</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("Backcolor for even rows")]
        public Color BackColorEvenRows { get; set; }

        /// <summary>Backcolor for items on odd rows</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("Backcolor for odd rows")]
        public Color BackColorOddRows { get; set; }

        /// <summary>Sets the propertyitem tags to use with the listview</summary>
        /// <param name="PropertyItems">List of root items with subitems.</param>
        /// <param name="ExpandStates">Items with states to expand for roots.</param>
        public void SetPropertyItems(List<PropertyItemTag> PropertyItems, List<PropertyDisplayState> ExpandStates)
        {
            // Drops the previous roots and rows before the new tree is loaded.
            m_TopItems.Clear();
            Items.Clear();

            // Keeps the caller's list instance. States created below for new roots are appended to
            // it, and GetExpandState returns this same list.
            m_DisplayStates = ExpandStates != null ? ExpandStates : new List<PropertyDisplayState>();

            // Set items
            foreach (PropertyItemTag item in PropertyItems)
            {
                // Only Indent 0 items become rows here. Deeper items in PropertyItems are skipped
                // and show up only through their parent's SubItems when it is expanded.
                if (item.Indent == 0)
                {
                    m_TopItems.Add(item);

                    ListViewItem lItem = new ListViewItem(item.Name);
                    // The Tag links each row back to its PropertyItemTag. Every handler reads it
                    // with 'as', so rows without one are ignored.
                    lItem.Tag = item;
                    lItem.ImageIndex = 0;
                    lItem.SubItems.Add(item.Value);
                    lItem.SubItems.Add(item.StreamName);
                    Items.Add(lItem);

                    // The colour can be chosen only after Add, once Index is known. Even indexes
                    // (0, 2, ...) get BackColorEvenRows.
                    lItem.BackColor = (lItem.Index & 1) == 0 ? BackColorEvenRows : BackColorOddRows;

                    if (item.HasSubItems)
                    {
                        // Find expand states and restore them.
                        bool StateFound = false;
                        // States are matched on name, stream name and id. Restore then sets this
                        // tree's flags, and the loop stops at the first state whose Restore
                        // succeeds.
                        foreach (PropertyDisplayState State in m_DisplayStates)
                            if (State.MatchItem(item.Name, item.StreamName, item.StreamId))
                            {
                                StateFound = true;
                                if (State.Restore(item))
                                    break;
                            }

                        // A root with children but no saved state gets one built from its current
                        // flags, so later Expand and Collapse calls have somewhere to record
                        // addresses.
                        if (!StateFound)
                        {
                            // Insert if missing.
                            m_DisplayStates.Add(new PropertyDisplayState(item));
                        }
                    }
                }
            }

            // Items.Count is read on every pass, so rows that Expand inserts after row i are
            // visited too and expanded if their flag was restored. Example: a root at 0 expands
            // into children at 1 and 2; at i = 1 an expanded child inserts its own rows from 2 on.
            for (int i = 0; i < Items.Count; ++i)
            {
                PropertyItemTag item = Items[i].Tag as PropertyItemTag;
                if (item != null)
                {
                    if (item.HasSubItems && item.Expanded)
                        Expand(item, i + 1);
                }
            }

            // Set topitem and focus.
            foreach (ListViewItem item in Items)
            {
                PropertyItemTag tag = item.Tag as PropertyItemTag;
                if (tag != null)
                {
                    // Each flag set by Restore is applied once and then cleared, so a later load
                    // does not reuse it.
                    if (tag.TopItem)
                    {
                        TopItem = item;
                        tag.TopItem = false;
                    }
                    if (tag.SelectedItem)
                    {
                        // Clearing first leaves at most one selected row; if several tags are
                        // flagged, the last one in row order wins.
                        SelectedIndices.Clear();
                        SelectedIndices.Add(item.Index);
                        tag.SelectedItem = false;
                    }
                }
            }
        }

        /// <summary>Returns expand state for all root items</summary>
        public List<PropertyDisplayState> GetExpandState()
        {
            // Store selected item
            if (SelectedItems != null && SelectedItems.Count > 0)
            {
                // Only the first selected row is recorded. The root name is the Address text
                // before the first '.' ("Root.A.B" gives "Root"), or the whole Address when it has
                // no dot.
                PropertyItemTag Selected = SelectedItems[0].Tag as PropertyItemTag;
                if (Selected != null)
                {
                    int delimiter = Selected.Address.IndexOf('.');
                    string root = delimiter != -1 ? Selected.Address.Substring(0, delimiter) : Selected.Address;
                    // Every state matching root, stream name and id receives the address. States
                    // for other roots keep their earlier value.
                    foreach (PropertyDisplayState State in m_DisplayStates)
                        if (State.MatchItem(root, Selected.StreamName, Selected.StreamId))
                            State.SelectedItem = Selected.Address;
                }
            }
            // Store top item
            if (TopItem !=null)
            {
                // Uses the same root lookup as the selection, applied to the ListView's current
                // top row.
                PropertyItemTag Selected = TopItem.Tag as PropertyItemTag;
                if (Selected != null)
                {
                    int delimiter = Selected.Address.IndexOf('.');
                    string root = delimiter != -1 ? Selected.Address.Substring(0, delimiter) : Selected.Address;
                    foreach (PropertyDisplayState State in m_DisplayStates)
                        if (State.MatchItem(root, Selected.StreamName, Selected.StreamId))
                            State.TopItem = Selected.Address;
                }
            }


            // Returns the field itself, so the caller and the control share one list.
            return m_DisplayStates;
        }
        #endregion

        #region Filter functions
        /// <summary>Expands items matching filter and jumps to first.</summary>
        public void SetFilter(string PropertyName, string[] FilterTokens)
        {
            // Only the first root row whose name equals PropertyName is handled; the method
            // returns after it and does nothing when no root matches.
            foreach (ListViewItem Item in Items)
            {
                PropertyItemTag Tag = Item.Tag as PropertyItemTag;
                if (Tag != null && Tag.Indent == 0 && PropertyName.Equals(Tag.Name))
                {
                    // The root is selected before any expansion. Child rows go below it, so its
                    // index and the selection stay put.
                    SelectedIndices.Clear();
                    SelectedIndices.Add(Item.Index);

                    // Child rows start directly below the root.
                    if (Tag.HasSubItems)
                        ExpandIfContainsFilter(Tag, Item.Index+1, FilterTokens);
                    // Scrolls only when the selected row lies outside the visible client area, by
                    // making it the top row.
                    if (!Items[SelectedIndices[0]].Bounds.IntersectsWith(ClientRectangle))
                        TopItem = Items[SelectedIndices[0]];
                    return;
                }
            }

        }

        /// <summary>Expands items if not expanded and positions filter match at topitem</summary>
        public bool Search(string Filter, bool Forward)
        {
            // Forward search walks the tag trees, so it also finds items inside collapsed
            // branches. Backward search only scans rows already in the list above the selection.
            bool Found = false;
            // Store selected tag
            PropertyItemTag StartTag = null;
            // Store extra items that are expanded.
            List<PropertyItemTag> ExpandTags = new List<PropertyItemTag>();

            // With no selection, StartTag is null, so forward search matches from the first root
            // and backward search finds nothing.
            if (SelectedIndices.Count != 0)
                StartTag = Items[SelectedIndices[0]].Tag as PropertyItemTag;

            if (Forward)
            {
                // StartTag is passed by ref and becomes null once the selected tag has been
                // passed. Matching therefore starts after the selection, and this carries over
                // from one root to the next.
                foreach (PropertyItemTag TopItem in m_TopItems)
                {
                    // On a match, ExpandTags holds the collapsed ancestors ordered from the
                    // outermost down.
                    PropertyItemTag Item = SearchFilterTokenForward(TopItem, Filter, ref StartTag, ExpandTags);
                    if (Item != null)
                    {
                        // Expand items
                        foreach (PropertyItemTag ExpandItem in ExpandTags)
                        {
                            // Each ancestor's row is looked up after the previous ancestor's
                            // children were inserted. The outer-to-inner order ensures that the
                            // row already exists.
                            int index = -1;
                            foreach (ListViewItem MyItem in Items)
                                if (MyItem.Tag == ExpandItem)
                                {
                                    index = MyItem.Index + 1;
                                    break;
                                }
                            if (index >= 0)
                            {
                                Expand(ExpandItem, index);
                                ExpandItem.Expanded = true;
                            }
                        }

                        // Select item
                        foreach (ListViewItem MyItem in Items)
                            if (MyItem.Tag == Item)
                            {
                                SelectedIndices.Clear();
                                SelectedIndices.Add(MyItem.Index);
                                // Scrolls only when the match lies outside the visible area.
                                if (!Items[SelectedIndices[0]].Bounds.IntersectsWith(ClientRectangle))
                                    this.TopItem = Items[SelectedIndices[0]];
                                break;
                            }
                        Found = true;
                        // Stops at the first root that contains a match. ExpandTags is filled only
                        // on success, so a failed search leaves the rows unchanged.
                        break;
                    }
                }
            }
            else
            {
                // search for item
                if (SelectedIndices.Count != 0)
                    for (int i = SelectedIndices[0] - 1; i >= 0; --i)
                    {
                        // A row matches when Name or Value contains Filter as a substring. Rows
                        // hidden in collapsed branches are not searched.
                        PropertyItemTag Item = Items[i].Tag as PropertyItemTag;
                        if (Item != null && ((!string.IsNullOrEmpty(Item.Name) && Item.Name.IndexOf(Filter) >= 0)
                            || (!string.IsNullOrEmpty(Item.Value) && Item.Value.IndexOf(Filter) >= 0)))
                        {
                            SelectedIndices.Clear();
                            SelectedIndices.Add(Items[i].Index);
                            if (!Items[SelectedIndices[0]].Bounds.IntersectsWith(ClientRectangle))
                                TopItem = Items[SelectedIndices[0]];
                            Found = true;
                            break;
                        }
                    }
            }
            return Found;
        }
        #endregion

        #region Expand public functions
        /// <summary>Expands all subitems all depts.</summary>
        public void ExpandAll(ListViewItem Item)
        {
            // The tag's child rows go directly below the given row. Rows without a PropertyItemTag
            // are ignored.
            PropertyItemTag Tag = Item.Tag as PropertyItemTag;
            if (Tag != null)
                ExpandAll(Tag, Item.Index + 1);
        }
        #endregion

        #region Private utility functions
        private void OnDrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Leaves the header's bottom pixel unpainted and draws a dark grey separator at its
            // right edge.
            e.Graphics.FillRectangle(new SolidBrush(e.BackColor), e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height - 1);
            Pen aPen = new Pen(Color.DarkGray);
            e.Graphics.DrawLine(aPen, new Point(e.Bounds.X + e.Bounds.Width - 1, 1), new Point(e.Bounds.X + e.Bounds.Width - 1, e.Bounds.Height - 3));
            Rectangle aRectangle = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Width - 4, e.Bounds.Height - 4);
            TextFormatFlags Align = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
            // Right-aligned headers stay right; every other alignment is drawn left-aligned.
            Align |= ((e.Header.TextAlign == HorizontalAlignment.Right) ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, e.Header.Text, e.Header.ListView.Font, aRectangle, e.ForeColor, Align);
        }

        /// <summary>
        /// Empty, so all row painting is done cell by cell in OnDrawSubItem.
        /// </summary>
        private void OnDrawItem(object sender, DrawListViewItemEventArgs e)
        {
        }

        private void OnDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Selected rows get a light blue fill in place of the row's back colour.
            if (e.Item.Selected)
            {
                // When selected, draw selectionbox.
                e.Graphics.FillRectangle(new SolidBrush(Color.LightBlue), e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(e.Item.BackColor), e.Bounds);
            }

            // Only the first column is indented and may show the expand icon; other columns use
            // default text drawing.
            if (e.ColumnIndex == 0)
            {
                PropertyItemTag Tag = e.Item.Tag as PropertyItemTag;
                if (Tag != null)
                {
                    // Icon width and metric indentwidth.
                    int IconWidth = 16;
                    int IndentWidth = 0;
                    int IndentIndex = 0;
                    // One indent step equals the width of the first image in SmallImageList, or 16
                    // pixels when there is none. Example: Indent 2 with 16-pixel icons puts the
                    // icon at x+32 and the text at x+2+32+16+2 = x+52.
                    if (((ListView)sender).SmallImageList != null && ((ListView)sender).SmallImageList.Images.Count != 0)
                        IconWidth = ((ListView)sender).SmallImageList.Images[0].Width;

                    // Calculate indent
                    IndentIndex = Tag.Indent * IconWidth;
                    // text position
                    IndentWidth = IndentIndex + IconWidth + 2;

                    // Image 1 is drawn for collapsed items and image 2 for expanded ones.
                    // SmallImageList is read here without a null check, so a tree with children
                    // needs an image list holding at least three images.
                    if (Tag.HasSubItems)
                        e.Graphics.DrawImage(((ListView)sender).SmallImageList.Images[Tag.Expanded ? 2 : 1],
                                                     e.Bounds.Left + IndentIndex,
                                                     e.Bounds.Top);

                    // draw text
                    if (e.SubItem.Text != null && !e.SubItem.Text.Equals(""))
                    {
                        // The text starts after the indent, the icon slot and a 2-pixel gap, plus
                        // 2 pixels of padding.
                        Rectangle aRectangle = new Rectangle(e.Bounds.X + 2 + IndentWidth, e.Bounds.Y + 2,
                                                             e.Bounds.Width - 4 - IndentWidth, e.Bounds.Height - 4);
                        TextFormatFlags Align = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
                        Align |= ((e.Header.TextAlign == HorizontalAlignment.Right) ? TextFormatFlags.Right : TextFormatFlags.Left);
                        TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.Item.ListView.Font, aRectangle, e.SubItem.ForeColor, Align);
                    }
                }
            }
            else
                e.DrawText(TextFormatFlags.NoPrefix);
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Acts only on the left button, when HitTest returns a row with a sub-item and a
            // PropertyItemTag.
            if (e.Button == MouseButtons.Left)
            {
                ListViewHitTestInfo HitInfo = ((ListView)sender).HitTest(e.X, e.Y);
                if (HitInfo != null && HitInfo.SubItem != null && HitInfo.Item != null && HitInfo.Item.Tag != null)
                {
                    PropertyItemTag Tag = HitInfo.Item.Tag as PropertyItemTag;
                    if (Tag != null && Tag.HasSubItems)
                    {
                        // Get Iconwidth for icon indenting
                        int IconWidth = 16;
                        // The hit zone is the icon slot at this row's depth. With 16-pixel icons,
                        // an Indent 1 item toggles for x from 16 to 31.
                        if (((ListView)sender).SmallImageList != null && ((ListView)sender).SmallImageList.Images.Count != 0)
                            IconWidth = ((ListView)sender).SmallImageList.Images[0].Width;

                        // check if hit expand indent.
                        if (e.X >= Tag.Indent * IconWidth && e.X < (Tag.Indent + 1) * IconWidth)
                        {
                            // Rows are removed or inserted between SuspendLayout and ResumeLayout,
                            // and the whole control is then invalidated so icons and colours
                            // repaint.
                            SuspendLayout();
                            if (Tag.Expanded)
                            {
                                // Neither Collapse nor Expand changes the clicked item's own flag,
                                // so it is flipped here once the row work is done.
                                Collapse(Tag, HitInfo.Item.Index + 1, Tag.Indent);
                                Tag.Expanded = false;
                            }
                            else
                            {
                                Expand(Tag, HitInfo.Item.Index + 1);
                                Tag.Expanded = true;
                            }
                            Invalidate();
                            ResumeLayout();
                        }
                    }
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Base handling runs first, so default ListView key behaviour still happens. Without
            // Shift or Control, Left collapses and Right expands the first selected row. Left on a
            // collapsed item or Right on an expanded one changes nothing.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                if (!e.Shift && !e.Control && SelectedItems != null && SelectedItems.Count != 0)
                {
                    PropertyItemTag Item = SelectedItems[0].Tag as PropertyItemTag;
                    if (Item != null && Item.HasSubItems)
                    {
                        SuspendLayout();
                        if (Item.Expanded && e.KeyCode == Keys.Left)
                        {
                            Collapse(Item, SelectedItems[0].Index + 1, Item.Indent);
                            Item.Expanded = false;
                        }
                        else if (!Item.Expanded && e.KeyCode == Keys.Right)
                        {
                            Expand(Item, SelectedItems[0].Index + 1);
                            Item.Expanded = true;
                        }
                        Invalidate();
                        ResumeLayout();
                    }
                }
            }
        }

        /// <summary>Collapses subitems</summary>
        /// <param name="Item">Item to be collapsed</param>
        /// <param name="RemoveIndex">Index of first item that is subitem of Item</param>
        /// <param name="Indent">Ident for root item collapsed.</param>
        private void Collapse(PropertyItemTag Item, int RemoveIndex, int Indent)
        {
            // Remove items in index
            while(RemoveIndex < Items.Count)
            {
                // If Item is subitem to root root...
                PropertyItemTag tag = Items[RemoveIndex].Tag as PropertyItemTag;
                // Removes the consecutive rows deeper than Indent, starting just below the item.
                // The first row at the same or a shallower depth, or without a tag, ends the
                // removal. Removed descendants are marked collapsed, so the next expand shows only
                // direct children.
                if (tag != null && tag.Indent > Indent)
                {
                    // collapse item if expanded
                    tag.Expanded = false;
                    // RemoveIndex is not advanced, because the next row moves up into this index.
                    Items.RemoveAt(RemoveIndex);
                }
                else
                    // stop when we find next subitem
                    break;
            }

            // Reset backcolor for all other items
            while (RemoveIndex < Items.Count)
            {
                // reset backcolors
                Items[RemoveIndex].BackColor = (RemoveIndex & 1) == 0 ?
                                                BackColorEvenRows : BackColorOddRows;
                // Each row from the end of the removed block down is recoloured by its new index,
                // since removal shifts them and can flip their parity.
                ++RemoveIndex;
            }

            // Store state
            int delimiter = Item.Address.IndexOf('.');
            // The root is the Address text before the first '.' ("Root.A" gives "Root"). The first
            // matching state drops only this address; addresses of removed descendants stay
            // recorded.
            string PropertyRoot = delimiter != -1 ? Item.Address.Substring(0, delimiter) : Item.Address;
            
            foreach(PropertyDisplayState State in m_DisplayStates)
                if (State.MatchItem(PropertyRoot, Item.StreamName, Item.StreamId))
                {
                    State.Collapse(Item.Address);
                    break;
                }
        }

        /// <summary>Expands item</summary>
        /// <param name="Item">Item that is expanded.</param>
        /// <param name="InsertIndex">position to insert subitems.</param>
        private void Expand(PropertyItemTag Item, int InsertIndex)
        {
            // Only direct children are inserted, each after the previous one; grandchildren appear
            // only through a later Expand. The caller sets Expanded. A null SubItems leaves rows
            // and state untouched.
            if (Item.SubItems != null)
            {
                // Insert items
                foreach (PropertyItemTag SubItem in Item.SubItems)
                {
                    ListViewItem lItem = new ListViewItem(SubItem.Name);
                    lItem.Tag = SubItem;
                    lItem.ImageIndex = 0;
                    lItem.SubItems.Add(SubItem.Value);
                    lItem.SubItems.Add(SubItem.StreamName);
                    // The colour follows the index the row will take; children inserted at 3 and 4
                    // get the odd and then the even colour.
                    lItem.BackColor = (InsertIndex & 1) == 0 ?
                                        BackColorEvenRows : BackColorOddRows;
                    // After the loop, InsertIndex sits on the first shifted row, which is where
                    // recolouring starts.
                    Items.Insert(InsertIndex++, lItem);
                }

                // Reset backcolors
                while (InsertIndex < Items.Count)
                {
                    // reset backcolors
                    Items[InsertIndex].BackColor = (InsertIndex & 1) == 0 ?
                                                    BackColorEvenRows : BackColorOddRows;
                    ++InsertIndex;
                }

                // Store state
                int delimiter = Item.Address.IndexOf('.');
                // Records the expansion in the first matching root's state;
                // PropertyDisplayState.Expand ignores an address already stored.
                string PropertyRoot = delimiter != -1 ? Item.Address.Substring(0, delimiter) : Item.Address;
                foreach (PropertyDisplayState State in m_DisplayStates)
                    if (State.MatchItem(PropertyRoot, Item.StreamName, Item.StreamId))
                    {
                        State.Expand(Item.Address);
                        break;
                    }
            }
        }
        #endregion

        #region expand/collapse utility functions
        /// <summary>Expands all subitems all depths.</summary>
        private void ExpandAll(PropertyItemTag Item, int InsertIndex)
        {
             // An already expanded item is collapsed first, so its rows are rebuilt from the
             // direct children without duplicates.
             if (Item.Expanded)
                 Collapse(Item, InsertIndex, Item.Indent);
             Expand(Item, InsertIndex);
             // InsertIndex now sits just below the first child's row, where that child's own rows
             // belong. Through the loop it stays one past the current child.
             ++InsertIndex;

            // Mark as expanded.
            if (Item.HasSubItems)
                Item.Expanded = true;

            // Loop through subitems
            if (Item.SubItems != null)
            foreach (PropertyItemTag SubItem in Item.SubItems)
            {
                // insert extra item
                if (SubItem.HasSubItems)
                {
                    // The growth of Items counts the rows the recursive call inserted, and one
                    // more skips the next sibling's row. Example: a child at 4 (InsertIndex 5)
                    // whose subtree adds 3 rows gives 5+3+1 = 9, just past the next sibling, which
                    // has moved from 5 to 8.
                    int Count = Items.Count;
                    ExpandAll(SubItem, InsertIndex);
                    InsertIndex += (Items.Count - Count) + 1;
                }
                else
                    ++InsertIndex;
            }
        }

        /// <summary>Expands all subitems that contains FilterTokens.</summary>
        private void ExpandIfContainsFilter(PropertyItemTag Item, int InsertIndex, string[] FilterTokens)
        {
            // Loop through subitems
            foreach (PropertyItemTag SubItem in Item.SubItems)
            {
                // insert extra item
                if (ContainsFilter(SubItem, FilterTokens))
                {
                    // The parent is expanded only once, on the first matching child.
                    if (!Item.Expanded)
                    {
                        // Expand inserts all direct children at once, so later matching siblings
                        // already have rows to search for.
                        Expand(Item, InsertIndex);
                        Item.Expanded = true;
                    }
                    // The recursive call below inserts beneath the matching child's row.
                    foreach (ListViewItem MyItem in Items)
                        if (MyItem.Tag == SubItem)
                            InsertIndex = MyItem.Index + 1;

                    // Check if expanded.
                    if (SubItem.HasSubItems)
                        ExpandIfContainsFilter(SubItem, InsertIndex, FilterTokens);

                }
            }
        }

        /// <summary>Searches for filtertoken in given item. Stores tags that needs to be expanded in ExpandTags list.</summary>
        /// <param name="Item">tag to start searching from</param>
        /// <param name="FilterToken">Token to search for</param>
        /// <param name="StartTag">First tag to search for or null if starting search from start. Ref so it can be updated when searching.</param>
        /// <param name="ExpandTags">Stores tags that contain subitems that are not expanded.</param>
        PropertyItemTag SearchFilterTokenForward(PropertyItemTag Item, string FilterToken, ref PropertyItemTag StartTag, List<PropertyItemTag> ExpandTags)
        {
            // StartSearch is read before StartTag is cleared, so the start tag itself is never
            // returned. Everything visited after it in depth-first order, including its own
            // children, can match.
            bool StartSearch = StartTag == null;
            if (Item == StartTag)
                StartTag = null;

            // if we've passed the tag we are looking for then we start matching.
            if (StartSearch)
                if (!string.IsNullOrEmpty(Item.Name) && Item.Name.IndexOf(FilterToken) >= 0
                    || !string.IsNullOrEmpty(Item.Value) && Item.Value.IndexOf(FilterToken) >= 0)
                    return Item;

            // Loop through subitems
            if (Item.SubItems != null)
            {
                // Depth-first in list order. Because StartTag is passed by ref, once it is cleared
                // it stays cleared for the remaining siblings.
                foreach (PropertyItemTag SubItem in Item.SubItems)
                {
                    // Search in subitem
                    PropertyItemTag ret = SearchFilterTokenForward(SubItem, FilterToken, ref StartTag, ExpandTags);
                    // Check if we've found the tag. 
                    if (ret != null)
                    {
                        // Insert if not expanded
                        if(!Item.Expanded)
                            ExpandTags.Insert(0, Item);
                        // While unwinding from a match, each collapsed ancestor is inserted at the
                        // front, leaving ExpandTags ordered from the root down to the match's
                        // parent.
                        return ret;
                    }
                }
            }

            return null;
        }

        /// <summary>Checks if item or subitems contain filter.</summary>
        bool ContainsFilter(PropertyItemTag Item, string[] FilterTokens)
        {
            // check this item
            if (StringHelper.IsInStringArray(Item.Value, FilterTokens))
                return true;

            // Only Value is passed to StringHelper.IsInStringArray; Name is never checked. The
            // first matching descendant ends the depth-first walk with true.
            if (Item.HasSubItems)
            {
                // Check subitems
                foreach (PropertyItemTag SubItem in Item.SubItems)
                    // Check this item
                    if (ContainsFilter(SubItem, FilterTokens))
                        return true;
            }
            // Reached by a leaf whose Value does not match, or by a subtree with no match.
            return false;
        }
        #endregion
    }
}
