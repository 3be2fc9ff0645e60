/*
 * Builds a ribbon strip from an array of groups when the control loads, turning each group's items
 * into child buttons, picture boxes, labels and text boxes. OnLoad walks the groups left to right,
 * placing controls and widening any item or group that is too narrow for its content. The private
 * OnResize then hides left-aligned groups that no longer fit and packs the other groups against
 * the right edge. Clicks, drop-down menus, sub-menus and text changes are matched back to their
 * RibbonItem or RibbonFormItem by scanning every group. The public Set and Register methods find
 * items by name in the same way. m_ContextMenu, m_ContextMenuStaysOpen and m_MouseButtonState are
 * shared by the menu handlers to decide when a menu may close and whether a click selects an entry
 * or opens its sub-menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class RibbonControl : UserControl
    {
        public delegate void RibbonButtonClickEvent(object sender, EventArgs e);
        public delegate void RibbonButtonMenuEvent(object sender, RibbonControlButtonMenuEventArgs e);
        public delegate void RibbonTextBoxChangedEvent(object sender, RibbonControlTextBoxEventArgs e);
        /// <summary>
        /// Used by OnPaint for the bottom border line and for the vertical separators between
        /// groups.
        /// </summary>
        private Pen m_LinePen = new Pen(Color.DarkGray);
        /// <summary>
        /// Holds 0 or 1 and becomes FlatAppearance.BorderSize for each button OnLoad creates.
        /// Changing EditMode later does not touch buttons that already exist.
        /// </summary>
        private int m_ButtonBorderSize;
        /// <summary>
        /// The drop-down menu that is currently open, or null. A drop-down button click replaces it
        /// with a new menu, and the code sets it back to null each time it closes the menu itself.
        /// </summary>
        private ContextMenuStrip m_ContextMenu;
        /// <summary>
        /// While true, the next Closing of the main drop-down menu is cancelled. It is set when a
        /// sub-menu is shown and cleared by every closing attempt, so it holds back at most one
        /// close.
        /// </summary>
        private bool m_ContextMenuStaysOpen;
        /// <summary>
        /// Starts as an empty array rather than null, so the group loops run zero times before
        /// Items is assigned.
        /// </summary>
        private RibbonGroup[] m_Groups = new RibbonGroup[0];
        /// <summary>
        /// Horizontal padding added to the running x position of each button and form control in a
        /// group.
        /// </summary>
        private int m_LeftSpaceInGroup = 2;
        /// <summary>
        /// The mouse button of the last click on a menu, recorded by OnButtonMenuMouseClick. Right
        /// makes an entry click open its sub-menu instead of selecting the entry.
        /// </summary>
        private MouseButtons m_MouseButtonState;
        private ToolTip m_ButtonToolTip = new ToolTip();
        /// <summary>
        /// Gap added after each item's width when OnLoad advances through a group.
        /// </summary>
        private int m_SpaceBetweenControls = 1;
        /// <summary>
        /// Y position of buttons, and the vertical origin added to each form control's own
        /// Location.
        /// </summary>
        private int m_TopSpaceInGroup = 3;
        private System.ComponentModel.IContainer components;

        public RibbonControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The setter only stores the array. Controls are created from it solely in OnLoad, so
        /// groups assigned after the Load event get no controls from this class.
        /// </summary>
        [Category("Data")]
        [Description("List of groups in the ribbon bar")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonGroup[] Items
        {
            get
            {
                return m_Groups;
            }
            set
            {
                m_Groups = value;
            }
        }
        /// <summary>
        /// Stored as a border size: true gives each button created afterwards a 1-pixel frame, and
        /// false gives no frame.
        /// </summary>
        [Category("Appearance")]
        [Description("Enables frames for control to show dimmensions")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public bool EditMode
        {
            get
            {
                if (m_ButtonBorderSize <= 0)
                {
                    return false;
                }
                return true;
            }
            set
            {
                m_ButtonBorderSize = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Draws a line along the bottom pixel row, plus a separator 2 px inside the right edge of
        /// each group that is not right-aligned, running from the top to 4 px above the bottom.
        /// heightest accumulates the widths of every group, right-aligned ones included, as the
        /// next group's left edge. For example, widths 100 and 80 put separators at x=98 and x=178.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int heightest = 0;
            base.OnPaint(e);
            g.DrawLine(m_LinePen, new Point(0, (Height - 1)), new Point(Width - 1, Height - 1));
            if (m_Groups != null)
            {
                foreach (RibbonGroup group in m_Groups)
                {
                    if (group.Alignment != RibbonGroup.AlignmentType.Right)
                    {
                        g.DrawLine(m_LinePen, new Point(heightest + group.Width - 2, 0), new Point((heightest + group.Width) - 2, (Height - 4)));
                    }
                    heightest += group.Width;
                }
            }
        }
        /// <summary>
        /// base.OnResize raises the Resize event, which runs the private OnResize wired up in
        /// InitializeComponent. Invalidate then repaints the separators at the new height.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }
        /// <summary>
        /// Builds every child control once, on Load. leftEdge is the current group's left x,
        /// widthest is the x where the group's next button or form origin goes, and current totals
        /// the widths of the group's items plus spacing.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            int leftEdge = 0;
            int widthest = 0;
            int current;
            foreach (RibbonGroup group in m_Groups)
            {
                // A label is created only for groups with non-empty text. It sits 18 px above the
                // bottom and is inset 5 px on each side of the group's width as it stands now,
                // before the items below can widen the group.
                if (group.Text != null && group.Text.Length > 0)
                {
                    group.LabelControl = new Label();
                    group.LabelControl.Name = "BottomText";
                    group.LabelControl.TabIndex = 0;
                    group.LabelControl.Text = group.Text;
                    group.LabelControl.TextAlign = ContentAlignment.MiddleCenter;
                    group.LabelControl.ForeColor = SystemColors.ControlDark;
                    group.LabelControl.Location = new Point(leftEdge + 5, this.Height - 18);
                    group.LabelControl.Size = new Size(group.Width - 10, 15);
                    Controls.Add(group.LabelControl);
                }
                // Each group restarts item placement at its own left edge.
                widthest = leftEdge;
                current = 0;
                foreach (RibbonItem item in group.Items)
                {
                    // Plain buttons and drop-down buttons both become a FlatButton; OnClick later
                    // tells them apart by the item type.
                    if (item.Type == RibbonItem.ControlType.Button || item.Type == RibbonItem.ControlType.ButtonDropDownList)
                    {
                        Button button = new FlatButton();
                        Size buttonSize;
                        if (item.Image != null)
                        {
                            button.Image = item.Image;
                            button.ImageAlign = ContentAlignment.TopCenter;
                            // Makes the colour of the image's top-left pixel transparent. An image
                            // that is not a Bitmap fails the cast, the exception is swallowed and
                            // the image is used unchanged.
                            try
                            {
                                Bitmap transparent = (Bitmap)button.Image;
                                Color color = transparent.GetPixel(0, 0);
                                transparent.MakeTransparent(color);
                            }
                            catch { }
                        }
                        // The width the text needs is its measured width plus the button's left
                        // and right margins. If the item is not wider than that, the item grows to
                        // the needed width plus the margins once more, and the group grows by the
                        // same amount. Example: text 50 and margins 3+3 give 56; an item width of
                        // 40 becomes 62, and the group grows by 56-40+6 = 22.
                        buttonSize = TextRenderer.MeasureText(item.ButtonText, Font);
                        buttonSize.Width += button.Margin.Left + button.Margin.Right;
                        if (item.Width <= buttonSize.Width)
                        {
                            group.Width += buttonSize.Width - item.Width + (button.Margin.Left + button.Margin.Right);
                            item.Width = buttonSize.Width + (button.Margin.Left + button.Margin.Right);
                        }
                        button.BackgroundImageLayout = ImageLayout.None;
                        button.FlatAppearance.BorderSize = m_ButtonBorderSize;
                        button.FlatStyle = FlatStyle.Flat;
                        button.Font = item.Font;
                        // Placed at the running x plus padding, at the fixed top offset.
                        button.Location = new Point(widthest + m_LeftSpaceInGroup, m_TopSpaceInGroup);
                        button.Name = item.Name;
                        button.Size = new Size(item.Width, item.Height);
                        button.TabIndex = 14;
                        button.Text = item.ButtonText;
                        button.TextAlign = ContentAlignment.BottomCenter;
                        button.UseVisualStyleBackColor = true;
                        // Every button shares OnClick, which finds the owning item by comparing
                        // controls.
                        button.Click += new EventHandler(OnClick);
                        button.Enabled = item.Enabled;
                        // A tooltip is registered only for non-null, non-empty text.
                        if (item.ToolTipText != null && !item.ToolTipText.Equals(""))
                        {
                            m_ButtonToolTip.SetToolTip(button, item.ToolTipText);
                        }
                        Controls.Add(button);
                        // item.Control links the item to its control; event routing, OnResize and
                        // the Set methods all go through this link.
                        item.Control = button;
                        // Only buttons advance widthest. Image and form items that follow are
                        // placed from the same x, and form items are offset only by their own
                        // Location.
                        widthest += m_SpaceBetweenControls + item.Width;
                    }
                    else if (item.Type == RibbonItem.ControlType.Image)
                    {
                        // An image item without an image gets no control, but its width is still
                        // added to current below.
                        if (item.Image != null)
                        {
                            PictureBox picturebox = new PictureBox();
                            ((System.ComponentModel.ISupportInitialize)(picturebox)).BeginInit();
                            picturebox.BackgroundImage = item.Image;
                            try
                            {
                                Bitmap transparent = (Bitmap)picturebox.BackgroundImage;
                                Color color = transparent.GetPixel(0, 0);
                                transparent.MakeTransparent(color);
                            }
                            catch { }
                            picturebox.Name = item.Name;
                            picturebox.TabIndex = 13;
                            picturebox.TabStop = false;
                            // The width follows the image. The height is the image height, clipped
                            // to the control's height.
                            picturebox.Size = new Size(picturebox.BackgroundImage.Size.Width, picturebox.BackgroundImage.Size.Height < this.Size.Height ? picturebox.BackgroundImage.Size.Height : this.Size.Height);
                            // Only right-aligned images get a location here, against the right
                            // edge at the top; OnResize repositions right-aligned groups again.
                            if (group.Alignment == RibbonGroup.AlignmentType.Right)
                            {
                                picturebox.Location = new Point(this.Size.Width - picturebox.Size.Width, 0);
                            }
                            Controls.Add(picturebox);
                            // The item is widened to the picture so the group's width total
                            // includes it.
                            if (item.Width < picturebox.Width)
                            {
                                item.Width = picturebox.Width;
                            }
                            item.Control = picturebox;
                        }
                    }
                    else if (item.Type == RibbonItem.ControlType.Form)
                    {
                        // Each form item becomes a Label or a TextBox; any other form item type is
                        // skipped.
                        foreach (RibbonFormItem formItem in item.FormItems)
                        {
                            if (formItem.Type == RibbonFormItem.FormControlType.Label || formItem.Type == RibbonFormItem.FormControlType.TextBox)
                            {
                                if (formItem.Type == RibbonFormItem.FormControlType.Label)
                                {
                                    formItem.Control = new Label();
                                    // Maps the horizontal alignment onto the top row of
                                    // ContentAlignment.
                                    switch (formItem.TextAlign)
                                    {
                                        case HorizontalAlignment.Left:
                                            ((Label)formItem.Control).TextAlign = ContentAlignment.TopLeft;
                                            break;
                                        case HorizontalAlignment.Center:
                                            ((Label)formItem.Control).TextAlign = ContentAlignment.TopCenter;
                                            break;
                                        case HorizontalAlignment.Right:
                                            ((Label)formItem.Control).TextAlign = ContentAlignment.TopRight;
                                            break;
                                    }
                                    // Records the control's default text colour so it can be
                                    // restored after a grey placeholder has been shown.
                                    formItem.ForegroundColor = formItem.Control.ForeColor;
                                    formItem.Control.Text = formItem.Text;
                                }
                                else
                                {
                                    formItem.Control = new TextBox();
                                    ((TextBox)formItem.Control).TextAlign = formItem.TextAlign;
                                    formItem.ForegroundColor = formItem.Control.ForeColor;
                                    formItem.Control.Text = formItem.Text;
                                    // When the item has placeholder text and its real text is
                                    // empty, the placeholder is shown in grey while FormItem.Text
                                    // stays "". Both strings must be non-null, because Equals is
                                    // called on them.
                                    if (!formItem.TextBoxEmptyText.Equals("") && formItem.Text.Equals(""))
                                    {
                                        formItem.Control.Text = formItem.TextBoxEmptyText;
                                        formItem.Control.ForeColor = Color.Gray;
                                    }
                                    ((TextBox)formItem.Control).TextChanged += new EventHandler(OnTextBoxChanged);
                                    ((TextBox)formItem.Control).Enter += new EventHandler(OnTextBoxEnter);
                                    ((TextBox)formItem.Control).Leave += new EventHandler(OnTextBoxLeave);
                                }
                                formItem.Control.TabIndex = 0;
                                formItem.Control.Font = formItem.Font;
                                formItem.Control.Name = formItem.Name;
                                formItem.Control.Enabled = formItem.Enabled;
                                // The form control's origin is the group's running x plus padding,
                                // offset by the form item's own Location.
                                formItem.Control.Location = new Point(widthest + m_LeftSpaceInGroup + formItem.Location.X, m_TopSpaceInGroup + formItem.Location.Y);
                                formItem.Control.Size = formItem.Size;
                                Controls.Add(formItem.Control);
                            }
                        }
                    }
                    // current counts every item, including image items without a control and form
                    // items, each followed by the spacing. Two items of width 60 with spacing 1
                    // give 122.
                    current += m_SpaceBetweenControls + item.Width;
                }
                // A group is widened to fit its items but is never shrunk.
                if (group.Width < current)
                {
                    group.Width = current;
                }
                // The next group starts after this group's possibly widened width.
                leftEdge += group.Width;
            }
            // Runs the visibility and right-alignment pass once, right after the controls are
            // created.
            OnResize(sender, e);
        }
        /// <summary>
        /// Left-aligned groups are shown only while their right edge stays strictly left of the
        /// control's width. Other groups are packed against the right edge if they fit after the
        /// left-aligned width counted so far, and are hidden otherwise. Example: with left groups
        /// of 120 and 120, a right group of 80 in a 300-px control fails 240 &lt; 220 and is
        /// hidden; at 400 px, 240 &lt; 320 holds and its items start at x=320.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            int leftEdge = 0;
            int widthest = this.Size.Width;
            bool visible;
            // Suspending layout lets the many Visible and Location changes apply in one layout
            // pass.
            SuspendLayout();
            foreach (RibbonGroup group in m_Groups)
            {
                if (group.Alignment == RibbonGroup.AlignmentType.Left)
                {
                    // Visibility is decided for the whole group; a group is never partly shown.
                    visible = (leftEdge + group.Width) < widthest;
                    foreach (RibbonItem item in group.Items)
                    {
                        // Form items keep their controls on the form items rather than on
                        // item.Control, so they are toggled one by one.
                        if (item.Type == RibbonItem.ControlType.Form)
                        {
                            foreach (RibbonFormItem formItem in item.FormItems)
                            {
                                if (formItem.Control != null)
                                {
                                    formItem.Control.Visible = visible;
                                }
                            }
                        }
                        else if (item.Control != null)
                        {
                            item.Control.Visible = visible;
                        }
                    }
                    if (group.LabelControl != null)
                    {
                        group.LabelControl.Visible = visible;
                    }
                    // Only left-aligned groups advance leftEdge, which is the space the other
                    // groups must fit beside.
                    leftEdge += group.Width;
                }
                else
                {
                    if (leftEdge < widthest - group.Width)
                    {
                        // Items are laid out left to right from width minus group width. Each
                        // follows the previous control's width with no spacing and keeps its Y.
                        // Only item.Control is moved, so form controls in such groups stay where
                        // OnLoad put them.
                        int spotToBeAt = widthest - group.Width;
                        foreach (RibbonItem item in group.Items)
                        {
                            if (item.Control != null)
                            {
                                item.Control.Visible = true;
                                item.Control.Location = new Point(spotToBeAt, item.Control.Location.Y);
                                spotToBeAt += item.Control.Size.Width;
                            }
                        }
                    }
                    else
                    {
                        foreach (RibbonItem item in group.Items)
                        {
                            if (item.Control != null)
                            {
                                item.Control.Visible = false;
                            }
                        }
                    }
                }
            }
            ResumeLayout();
            Invalidate();
        }
        /// <summary>
        /// Finds the item whose control raised the click by scanning every group. A plain button
        /// forwards the click to its item. A drop-down button with at least one entry gets a fresh
        /// ContextMenuStrip built from its current MenuItems: separators become ToolStripSeparator,
        /// and other entries are tagged with their ButtonMenuItem so the item-click handler can
        /// find them again.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            foreach (RibbonGroup Group in m_Groups)
            {
                foreach (RibbonItem Item in Group.Items)
                {
                    if ((Control)sender == Item.Control)
                    {
                        if (Item.Type == RibbonItem.ControlType.Button)
                        {
                            Item.OnButtonClick(sender, e);
                        }
                        else if (Item.Type == RibbonItem.ControlType.ButtonDropDownList && Item.MenuItems.Count > 0)
                        {
                            m_ContextMenu = new ContextMenuStrip();
                            Point Location;
                            foreach (ButtonMenuItem MenuItem in Item.MenuItems)
                            {
                                if (!MenuItem.IsSeparator)
                                {
                                    ToolStripItem Entry = new ToolStripMenuItem(MenuItem.Text, MenuItem.ItemImage);
                                    Entry.Tag = MenuItem;
                                    m_ContextMenu.Items.Add(Entry);
                                }
                                else
                                {
                                    m_ContextMenu.Items.Add(new ToolStripSeparator());
                                }
                            }
                            // Cleared so that no leftover state cancels the first close of the new
                            // menu.
                            m_ContextMenuStaysOpen = false;
                            m_ContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnButtonMenuItemClicked);
                            m_ContextMenu.MouseClick += new MouseEventHandler(OnButtonMenuMouseClick);
                            m_ContextMenu.Closing += new ToolStripDropDownClosingEventHandler(OnButtonMenuClosing);
                            // Shows the menu just below the button's bottom-left corner, converted
                            // to screen coordinates.
                            Location = new Point(0, Item.Control.Height);
                            Location = Item.Control.PointToScreen(Location);
                            m_ContextMenu.Show(Location);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Matches the clicked entry to its ButtonMenuItem by Tag equality across every drop-down
        /// item. A right click opens the entry's sub-menu, if it has one. Any other click closes
        /// the main menu and raises the owning item's menu event with the entry's Tag and
        /// MenuAction.Select, then returns. m_MouseButtonState is reset at the end only on the
        /// paths that fall through.
        /// </summary>
        private void OnButtonMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem Item = e.ClickedItem;
            ContextMenuStrip Menu = (ContextMenuStrip)sender;
            foreach (RibbonGroup Group in m_Groups)
            {
                foreach (RibbonItem ButtonItem in Group.Items)
                {
                    if (ButtonItem.Type == RibbonItem.ControlType.ButtonDropDownList)
                    {
                        foreach (ButtonMenuItem MenuItem in ButtonItem.MenuItems)
                        {
                            if ((Item.Tag != null) && Item.Tag.Equals(MenuItem))
                            {
                                if (m_MouseButtonState == MouseButtons.Right)
                                {
                                    if (MenuItem.HasSubMenu)
                                    {
                                        ContextMenuStrip SubMenu = new ContextMenuStrip();
                                        int Height;
                                        Point Location;

                                        // Icons get the same top-left-pixel transparency; a null
                                        // or non-Bitmap icon is skipped by the catch. Each entry's
                                        // Tag pairs the parent entry with the sub-item's action
                                        // for OnButtonMenuSubItemClicked.
                                        foreach (RibbonSubMenuItem SubMenuItem in MenuItem.SubMenu)
                                        {
                                            try
                                            {
                                                Bitmap transparent = (Bitmap)SubMenuItem.Icon;
                                                Color color = transparent.GetPixel(0, 0);
                                                transparent.MakeTransparent(color);
                                            }
                                            catch { }
                                        ToolStripItem SubMenuEntry = new ToolStripMenuItem(SubMenuItem.Text, SubMenuItem.Icon);
                                        SubMenuEntry.Tag = new SubMenuTag(MenuItem, SubMenuItem.Action);
                                            SubMenu.Items.Add(SubMenuEntry);
                                        }
                                        SubMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnButtonMenuSubItemClicked);
                                        SubMenu.MouseClick += new MouseEventHandler(OnButtonMenuMouseClick);
                                        SubMenu.Closing += new ToolStripDropDownClosingEventHandler(OnButtonSubMenuClosing);
                                        // Sums the heights of the entries above the clicked one,
                                        // so the sub-menu opens 40 px in from the menu's left and
                                        // just under the clicked entry, overlapping it by 4 px.
                                        // Two 22-px entries above a 22-px clicked entry give y =
                                        // 44 + 22 - 4 = 62.
                                        Height = 0;
                                        foreach (ToolStripItem header in Menu.Items)
                                        {
                                            if ((ToolStripItem)header == Item)
                                            {
                                                break;
                                            }
                                            Height += header.Height;
                                        }
                                        Location = new Point(40, (Height + Item.Height) - 4);
                                        Location = Menu.PointToScreen(Location);
                                        // Set just before showing the sub-menu, so the main menu's
                                        // next closing attempt is cancelled and it stays open
                                        // beside the sub-menu.
                                        m_ContextMenuStaysOpen = true;
                                        SubMenu.Show(Location);
                                    }
                                }
                                else
                                {
                                    if (m_ContextMenu != null)
                                    {
                                        m_ContextMenu.Close();
                                        m_ContextMenu = null;
                                    }
                                    ButtonItem.OnButtonMenuItem(sender, new RibbonControlButtonMenuEventArgs(MenuItem.Tag, MenuAction.Select));
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            // Resets the recorded button after a right-click path or when no entry matched.
            m_MouseButtonState = MouseButtons.None;
        }
        /// <summary>
        /// Shared by the main menu and the sub-menus; the item-click handlers read the value stored
        /// here.
        /// </summary>
        private void OnButtonMenuMouseClick(object sender, MouseEventArgs e)
        {
            m_MouseButtonState = e.Button;
        }
        /// <summary>
        /// Cancels the close while the stay-open flag is set, and on every close caused by clicking
        /// an entry, so an entry click never closes the menu by itself. The flag is cleared on
        /// every attempt, so the next close goes through unless it is again caused by an entry
        /// click.
        /// </summary>
        private void OnButtonMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (m_ContextMenuStaysOpen || e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                e.Cancel = true;
            }
            m_ContextMenuStaysOpen = false;
        }
        /// <summary>
        /// A right click on a sub-menu entry only resets the recorded button. Any other click finds
        /// the parent entry, closes the main menu and raises the owning item's event with the
        /// parent's Tag and the sub-item's action. Any non-null Tag is cast to SubMenuTag.
        /// </summary>
        private void OnButtonMenuSubItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem Item = e.ClickedItem;
            if (Item != null && Item.Tag != null)
            {
                SubMenuTag data = (SubMenuTag)Item.Tag;
                if (m_MouseButtonState != MouseButtons.Right)
                {
                    foreach (RibbonGroup Group in m_Groups)
                    {
                        foreach (RibbonItem ButtonItem in Group.Items)
                        {
                            if (ButtonItem.Type == RibbonItem.ControlType.ButtonDropDownList)
                            {
                                foreach (ButtonMenuItem MenuItem in ButtonItem.MenuItems)
                                {
                                    if (data.MenuItem.Equals(MenuItem))
                                    {
                                        // Cleared before Close so the closing handler does not
                                        // cancel this close.
                                        m_ContextMenuStaysOpen = false;
                                        if (m_ContextMenu != null)
                                        {
                                            m_ContextMenu.Close();
                                            m_ContextMenu = null;
                                        }
                                        m_MouseButtonState = MouseButtons.None;
                                        ButtonItem.OnButtonMenuItem(sender, new RibbonControlButtonMenuEventArgs(MenuItem.Tag, data.Action));
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    // Reached when no drop-down still holds the parent entry; the main menu is
                    // closed anyway.
                    m_ContextMenuStaysOpen = false;
                    if (m_ContextMenu != null)
                    {
                        m_ContextMenu.Close();
                        m_ContextMenu = null;
                    }
                }
                m_MouseButtonState = MouseButtons.None;
            }
        }
        /// <summary>
        /// When a sub-menu closes, the main menu closes too, unless the cursor is over it, so
        /// moving back onto the main menu keeps it open.
        /// </summary>
        private void OnButtonSubMenuClosing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (m_ContextMenu != null)
            {
                if (!m_ContextMenu.ClientRectangle.Contains(m_ContextMenu.PointToClient(Cursor.Position)))
                {
                    m_ContextMenu.Close();
                    m_ContextMenu = null;
                }
            }
        }
        /// <summary>
        /// While the box is focused the live text is reported. Otherwise the stored FormItem.Text
        /// is reported, so writing the grey placeholder into an unfocused box reports the real
        /// value (usually "") rather than the placeholder.
        /// </summary>
        private void OnTextBoxChanged(object sender, EventArgs e)
        {
            RibbonFormItem FormItem = GetFormItemByControl((Control)sender);
            if (FormItem != null)
            {
                FormItem.OnTextBoxChanged(sender, new RibbonControlTextBoxEventArgs((FormItem.Focus == true) ? ((TextBox)sender).Text : FormItem.Text));
            }
        }
        /// <summary>
        /// On focus, the box returns to its normal colour and the placeholder is replaced by the
        /// stored real text. The TextChanged this causes reports that same text, because Focus is
        /// already true.
        /// </summary>
        private void OnTextBoxEnter(object sender, EventArgs e)
        {
            RibbonFormItem FormItem = GetFormItemByControl((Control)sender);
            if (FormItem != null)
            {
                FormItem.Focus = true;
                ((TextBox)sender).ForeColor = FormItem.ForegroundColor;
                ((TextBox)sender).Text = FormItem.Text;
            }
        }
        /// <summary>
        /// Only items with placeholder text update FormItem.Text here. An empty box stores "" and
        /// shows the grey placeholder; otherwise the typed text is stored.
        /// </summary>
        private void OnTextBoxLeave(object sender, EventArgs e)
        {
            RibbonFormItem FormItem = GetFormItemByControl((Control)sender);
            if (FormItem != null)
            {
                FormItem.Focus = false;
                if (!FormItem.TextBoxEmptyText.Equals(""))
                {
                    if (((TextBox)sender).Text.Equals(""))
                    {
                        FormItem.Text = "";
                        ((TextBox)sender).Text = FormItem.TextBoxEmptyText;
                        ((TextBox)sender).ForeColor = Color.Gray;
                    }
                    else
                    {
                        FormItem.Text = ((TextBox)sender).Text;
                    }
                }
            }
        }

        /// <summary>
        /// Assigns the handler to every item with this name in every group, replacing any handler
        /// assigned before.
        /// </summary>
        public void RegisterButtonClickEvent(string ButtonName, RibbonButtonClickEvent Event)
        {
            foreach (RibbonGroup ButtonGroup in m_Groups)
            {
                foreach (RibbonItem ButtonItem in ButtonGroup.Items)
                {
                    if (ButtonItem.Name.Equals(ButtonName))
                    {
                        ButtonItem.ButtonClick = Event;
                    }
                }
            }
        }
        public void RegisterButtonMenuEvents(string ButtonName, RibbonButtonMenuEvent Event)
        {
            foreach (RibbonGroup ButtonGroup in m_Groups)
            {
                foreach (RibbonItem ButtonItem in ButtonGroup.Items)
                {
                    if (ButtonItem.Name.Equals(ButtonName))
                    {
                        ButtonItem.ButtonMenuEvent = Event;
                    }
                }
            }
        }
        /// <summary>
        /// Acts on the first item with this name and stops there. Only a drop-down item gets a new
        /// entry; an empty MenuText adds a separator and ignores the image, tag and sub-menu.
        /// Because OnClick rebuilds the menu on each click, the entry appears the next time the
        /// menu opens.
        /// </summary>
        public void AddButtonMenuItem(string ButtonName, string MenuText, Image MenuImage, object Tag, RibbonSubMenuItem[] SubMenuItems = null)
        {
            foreach (RibbonGroup ButtonGroup in m_Groups)
            {
                foreach (RibbonItem ButtonItem in ButtonGroup.Items)
                {
                    if (ButtonItem.Name.Equals(ButtonName))
                    {
                        if (ButtonItem.Type == RibbonItem.ControlType.ButtonDropDownList)
                        {
                            try
                            {
                                if (MenuImage != null)
                                {
                                    Bitmap transparent = (Bitmap)MenuImage;
                                    Color color = transparent.GetPixel(0, 0);
                                    transparent.MakeTransparent(color);
                                }
                            }
                            catch { }
                            ButtonItem.MenuItems.Add(MenuText.Equals("") ? new ButtonMenuItem() : new ButtonMenuItem(MenuText, MenuImage, Tag, SubMenuItems));
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Removes the first entry of the named drop-down whose Tag equals the given tag. Returning
        /// right after Remove keeps the loop from moving on over the changed collection.
        /// </summary>
        public void RemoveButtonMenuItem(string ButtonName, object Tag)
        {
            foreach (RibbonGroup ButtonGroup in m_Groups)
            {
                foreach (RibbonItem ButtonItem in ButtonGroup.Items)
                {
                    if (ButtonItem.Name.Equals(ButtonName))
                    {
                        if (ButtonItem.Type == RibbonItem.ControlType.ButtonDropDownList)
                        {
                            foreach (ButtonMenuItem MenuItem in ButtonItem.MenuItems)
                            {
                                if ((MenuItem.Tag != null) && MenuItem.Tag.Equals(Tag))
                                {
                                    ButtonItem.MenuItems.Remove(MenuItem);
                                    return;
                                }
                            }
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Fits the text into the group's label by cutting off trailing words until the measured
        /// width plus 20 px fits, appending " ..." once anything has been cut. If no space is left
        /// to cut and it still does not fit, the label keeps its old text. Group.Text is left
        /// unchanged so RestoreGroupText can bring it back.
        /// </summary>
        public void SetGroupText(string GroupName, string Text)
        {
            foreach (RibbonGroup Group in m_Groups)
            {
                if (Group.Name.Equals(GroupName))
                {
                    if (Group.LabelControl != null)
                    {
                        string TextSpace = Text;
                        string AdditionMore = "";
                        Graphics graphics = Group.LabelControl.CreateGraphics();
                        SizeF size = graphics.MeasureString(TextSpace, Group.LabelControl.Font);
                        // Example: if "Open Recent Files" is too wide, "Open Recent ..." is
                        // measured next, then "Open ...".
                        while (size.Width + 20 > Group.LabelControl.Size.Width)
                        {
                            AdditionMore = " ...";
                            int SpaceIndex = TextSpace.LastIndexOf(' ');
                            if (SpaceIndex == -1)
                            {
                                return;
                            }
                            TextSpace = TextSpace.Substring(0, SpaceIndex);
                            size = graphics.MeasureString(TextSpace + AdditionMore, Group.LabelControl.Font);
                        }
                        Group.LabelControl.Text = TextSpace + AdditionMore;
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Puts the label back to the group's original text, undoing SetGroupText.
        /// </summary>
        public void RestoreGroupText(string GroupName)
        {
            foreach (RibbonGroup Group in m_Groups)
            {
                if (Group.Name.Equals(GroupName))
                {
                    if (Group.LabelControl != null)
                    {
                        Group.LabelControl.Text = Group.Text;
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Applies only to a plain or drop-down button that has a control. The item's configured
        /// ToolTipText is left as it is, so RestoreButtonTooltip can bring it back.
        /// </summary>
        public void SetButtonTooltip(string ButtonName, string ToolTipText)
        {
            RibbonItem Item = GetButtonItemByName(ButtonName);
            if (Item != null && Item.Control != null)
            {
                m_ButtonToolTip.SetToolTip(Item.Control, null);
                m_ButtonToolTip.SetToolTip(Item.Control, ToolTipText);
            }
        }
        public void RestoreButtonTooltip(string ButtonName)
        {
            RibbonItem Item = GetButtonItemByName(ButtonName);
            if (Item != null && Item.Control != null)
            {
                m_ButtonToolTip.SetToolTip(Item.Control, null);
                m_ButtonToolTip.SetToolTip(Item.Control, Item.ToolTipText);
            }
        }
        /// <summary>
        /// Updates every matching form item and every matching non-form item across all groups. The
        /// stored flag is kept in step with the control, so OnLoad uses the current state if it
        /// runs afterwards.
        /// </summary>
        public void SetItemEnableState(string Name, bool bEnable)
        {
            foreach (RibbonGroup Group in m_Groups)
            {
                foreach (RibbonItem item in Group.Items)
                {
                    if (item.Type == RibbonItem.ControlType.Form)
                    {
                        foreach (RibbonFormItem FormItem in item.FormItems)
                        {
                            if (FormItem.Name.Equals(Name))
                            {
                                FormItem.Enabled = bEnable;
                                if (FormItem.Control != null)
                                {
                                    FormItem.Control.Enabled = bEnable;
                                }
                            }
                        }
                    }
                    else if (item.Name.Equals(Name))
                    {
                        item.Enabled = bEnable;
                        if (item.Control != null)
                        {
                            item.Control.Enabled = item.Enabled;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only stores the flag on each matching item; no control property is changed here.
        /// </summary>
        public void SetItemHighlighted(string Name, bool bEnable)
        {
            foreach (RibbonGroup Group in m_Groups)
            {
                foreach (RibbonItem item in Group.Items)
                {
                    if (item.Type == RibbonItem.ControlType.Form)
                    {
                        foreach (RibbonFormItem FormItem in item.FormItems)
                        {
                            if (FormItem.Name.Equals(Name))
                            {
                                FormItem.Highlight = bEnable;
                            }
                        }
                    }
                    else if (item.Name.Equals(Name))
                    {
                        item.Highlight = bEnable;
                    }
                }
            }
        }
        /// <summary>
        /// Applies to the first form item with this name and always stores the real text. For an
        /// unfocused item with placeholder text, an empty value shows the grey placeholder and any
        /// other value is shown in the normal colour. Otherwise the text is written directly to the
        /// control.
        /// </summary>
        public void SetItemText(string Name, string Text)
        {
            RibbonFormItem ControlItem = GetFormItemByName(Name);
            if (ControlItem != null)
            {
                ControlItem.Text = Text;
                if (ControlItem.Control != null)
                {
                    if (!ControlItem.TextBoxEmptyText.Equals("") && !ControlItem.Focus)
                    {
                        if (Text.Equals(""))
                        {
                            ControlItem.Control.Text = ControlItem.TextBoxEmptyText;
                            ControlItem.Control.ForeColor = Color.Gray;
                        }
                        else
                        {
                            ControlItem.Control.Text = Text;
                            ControlItem.Control.ForeColor = ControlItem.ForegroundColor;
                        }
                    }
                    else
                    {
                        ControlItem.Control.Text = Text;
                    }
                }
            }
        }
        /// <summary>
        /// Stops at the first item with this name, changing the image only if that item is a plain
        /// or drop-down button; the image gets the same top-left-pixel transparency.
        /// </summary>
        public void SetButtonImage(string Name, Image ButtonImage)
        {
            foreach (RibbonGroup Group in m_Groups)
            {
                foreach (RibbonItem item in Group.Items)
                {
                    if (item.Name.Equals(Name))
                    {
                        if (item.Type == RibbonItem.ControlType.Button || item.Type == RibbonItem.ControlType.ButtonDropDownList)
                        {
                            item.Image = ButtonImage;
                            if (item.Control != null)
                            {
                                ((Button)item.Control).Image = ButtonImage;
                                ((Button)item.Control).ImageAlign = ContentAlignment.TopCenter;
                                try
                                {
                                    Bitmap transparent = (Bitmap)((Button)item.Control).Image;
                                    Color color = transparent.GetPixel(0, 0);
                                    transparent.MakeTransparent(color);
                                }
                                catch { }
                            }
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Stops at the first item with this name. The button's size is not recalculated, because
        /// widths are computed only in OnLoad.
        /// </summary>
        public void SetButtonText(string Name, string ButtonText)
        {
            foreach (RibbonGroup Group in m_Groups)
            {
                foreach (RibbonItem item in Group.Items)
                {
                    if (item.Name.Equals(Name))
                    {
                        if (item.Type == RibbonItem.ControlType.Button || item.Type == RibbonItem.ControlType.ButtonDropDownList)
                        {
                            item.ButtonText = ButtonText;
                            if (item.Control != null)
                            {
                                ((Button)item.Control).Text = ButtonText;
                            }
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the change handler of the first form item with this name.
        /// </summary>
        public void RegisterTextBoxChangedHandler(string Name, RibbonTextBoxChangedEvent Event)
        {
            RibbonFormItem Item = GetFormItemByName(Name);
            if (Item != null)
            {
                Item.TextBoxChangedEvent = Event;
            }
        }
        /// <summary>
        /// Compares controls by reference and returns the first form item that owns the control, or
        /// null.
        /// </summary>
        private RibbonFormItem GetFormItemByControl(Control Tag)
        {
            foreach (RibbonGroup Group in m_Groups)
            {
                foreach (RibbonItem item in Group.Items)
                {
                    if (item.Type == RibbonItem.ControlType.Form)
                    {
                        foreach (RibbonFormItem FormItem in item.FormItems)
                        {
                            if (Tag == FormItem.Control)
                            {
                                return FormItem;
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first form item across all groups with this name, or null.
        /// </summary>
        private RibbonFormItem GetFormItemByName(string Name)
        {
            foreach (RibbonGroup Group in m_Groups)
            {
                foreach (RibbonItem item in Group.Items)
                {
                    if (item.Type == RibbonItem.ControlType.Form)
                    {
                        foreach (RibbonFormItem FormItem in item.FormItems)
                        {
                            if (Name.Equals(FormItem.Name))
                            {
                                return FormItem;
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The first item with this name decides the result: if it is not a plain or drop-down
        /// button, null is returned even when a later item with the same name is a button.
        /// </summary>
        private RibbonItem GetButtonItemByName(string Name)
        {
            foreach (RibbonGroup ButtonGroup in m_Groups)
            {
                foreach (RibbonItem ButtonItem in ButtonGroup.Items)
                {
                    if (ButtonItem.Name.Equals(Name))
                    {
                        if (ButtonItem.Type == RibbonItem.ControlType.Button || ButtonItem.Type == RibbonItem.ControlType.ButtonDropDownList)
                        {
                            return ButtonItem;
                        }
                        return null;
                    }
                }
            }
            return null;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Load runs the one-time layout in OnLoad, and every Resize event runs the private
        /// OnResize.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DoubleBuffered = true;
            this.Name = "RibbonControl";
            this.Load += new EventHandler(OnLoad);
            this.Resize += new EventHandler(OnResize);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Stored in each sub-menu entry's Tag, pairing the parent menu entry with the action that
        /// OnButtonMenuSubItemClicked reports.
        /// </summary>
        private class SubMenuTag
        {
            private ButtonMenuItem m_MenuItem;
            private MenuAction m_Action;
            public SubMenuTag(ButtonMenuItem MenuItem, MenuAction Action)
            {
                m_MenuItem = MenuItem;
                m_Action = Action;
            }
            public ButtonMenuItem MenuItem
            {
                get
                {
                    return m_MenuItem;
                }
            }
            public MenuAction Action
            {
                get
                {
                    return m_Action;
                }
            }
        }
    }
}
