/*
 * Shows a list of recently used files as owner-drawn rows, each with a type icon and a two-line
 * label of file name over folder. Callers fill and read the list through Add, Clear, Get and
 * SelectedFile. Each row's Tag holds the full path, and all of these members read or match against
 * it. SelectedHandler is raised by a left-button click or the Enter key. m_LeftButtonDown, set on
 * MouseDown and cleared on MouseUp, keeps Click from raising it for other causes. On load, the
 * image list is enlarged to two text lines, and OnResize keeps the list and its filename column
 * sized to the control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

namespace CustomControls
{
    public partial class RecentFiles : UserControl
    {
        /// <summary>
        /// Fill color for the rows of the selected item, painted in OnDrawSubItem.
        /// </summary>
        private Color m_SelectedItemBackColor = Color.LightBlue;
        /// <summary>
        /// Backing delegate for SelectedHandler, invoked from the click and Enter-key handlers.
        /// </summary>
        private event EventHandler m_SelectedHandler;
        /// <summary>
        /// True from a left MouseDown until the next MouseUp of any button; Click raises the
        /// selected event only while it is set.
        /// </summary>
        private bool m_LeftButtonDown = false;
        /// <summary>
        /// While empty, right-clicking shows no remove menu.
        /// </summary>
        private string m_RemoveItemText = "";

        // --------------------------------------------------
        // Construction
        // --------------------------------------------------

        public RecentFiles()
        {
            // This must run first: the reflection call below needs ListViewFileList to exist.
            // SetStyle is protected on Control, so it can only be reached through reflection.
            InitializeComponent();

            // Turn on double-buffering to improve UI drawing performance
            typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic)
                           .Invoke(this.ListViewFileList, new object[] { ControlStyles.OptimizedDoubleBuffer, true });
        }

        // --------------------------------------------------
        // Public Types
        // --------------------------------------------------

        public enum FileType
        {
            /// <summary>
            /// Add maps Trace to image index 1 and Connect to 0, so these values are not used
            /// directly as image indexes.
            /// </summary>
            Trace = 0,
            Connect = 1,
        }

        // --------------------------------------------------
        // Events
        // --------------------------------------------------

        [Category("Action")]
        [Description("Occurs when a file is selected")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler SelectedHandler
        {
            add { m_SelectedHandler += value; }
            remove { m_SelectedHandler -= value; }
        }

        // --------------------------------------------------
        // Properties
        // --------------------------------------------------

        [Category("Behavior")]
        [Description("The text to be displayed in the remove item context menu")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string RemoveItemText
        {
            // Read at right-click time and again when a menu item is clicked, so a change takes
            // effect on the next right-click.
            get { return m_RemoveItemText; }
            set { m_RemoveItemText = value; }
        }

        // --------------------------------------------------

        public string SelectedFile
        {
            get
            {
                // MultiSelect is false, so only the first selected item matters, and its Tag must
                // be a string path.
                if (this.ListViewFileList.SelectedItems.Count > 0 && this.ListViewFileList.SelectedItems[0].Tag != null && (this.ListViewFileList.SelectedItems[0].Tag is string))
                {
                    return (string)(this.ListViewFileList.SelectedItems[0].Tag);
                }
                else
                {
                    // Returned when nothing is selected or the Tag is not a string.
                    return null;
                }
            }
        }

        // --------------------------------------------------
        // Public Methods
        // --------------------------------------------------

        /// <summary>
        /// Add a file to the list
        /// </summary>
        /// <param name="Filename">The full file path to the file to add to the list</param>
        /// <param name="Type">The type of the file</param>
        /// <param name="bReplace">If the Filename exists already and set bReplace then the previous entry is removed</param>
        public void Add(string Filename, FileType Type, bool bReplace)
        {
            // Remove existing identical entries...
            foreach (ListViewItem item in this.ListViewFileList.Items)
            {
                // Matches paths ignoring case, so "C:\A.log" and "c:\a.log" count as the same
                // entry.
                string filePath = item.Tag as string;
                if (!String.IsNullOrEmpty(filePath) && filePath.Equals(Filename, System.StringComparison.OrdinalIgnoreCase))
                {
                    // Without bReplace, an existing entry keeps its place and no duplicate is
                    // added.
                    if (!bReplace)
                    {
                        // No need to do anything so just exit
                        return;
                    }

                    // Only the first match is removed, and the loop breaks at once because the
                    // collection being enumerated has just changed.
                    this.ListViewFileList.Items.Remove(item);
                    break;
                }
            }

            // Extract the Filename and Filepath
            string displayFile, displayPath;
            // Splits at the last backslash, e.g. "C:\logs\a.trace" gives displayFile "a.trace" and
            // displayPath "C:\logs". Forward slashes are not treated as separators.
            int pathSeperatorIndex = Filename.LastIndexOf('\\');
            if (pathSeperatorIndex != -1)
            {
                displayFile = Filename.Substring(pathSeperatorIndex + 1);
                displayPath = Filename.Substring(0, pathSeperatorIndex);
            }
            else
            {
                displayFile = Filename;
                displayPath = "   ";
            }

            // Add to list
            ListViewItem newItem = new ListViewItem();
            // Index 1 is the image keyed AnynodeTrace.ico and 0 is AnynodeConnect.ico in the
            // designer's image list.
            newItem.ImageIndex = (Type == FileType.Trace) ? 1 : 0;
            newItem.Tag = Filename;
            // A new ListViewItem already has an empty sub item 0 for the icon column, so this line
            // becomes the filename column. The newline gives the two-line label.
            newItem.SubItems.Add(displayFile + "\n" + displayPath);

            if (bReplace)
            {
                // Replaced or new-with-replace entries go to the top; otherwise the item is
                // appended, so a list can be loaded in order with bReplace false.
                this.ListViewFileList.Items.Insert(0, newItem);
            }
            else
            {
                this.ListViewFileList.Items.Add(newItem);
            }
        }

        // --------------------------------------------------

        public void Clear()
        {
            this.ListViewFileList.Items.Clear();
        }

        // --------------------------------------------------

        public List<string> Get()
        {
            // Returns a new list of paths in display order, skipping items without a string path.
            List<string> recentFiles = new List<string>();

            foreach (ListViewItem item in this.ListViewFileList.Items)
            {
                string filePath = item.Tag as string;
                if (!String.IsNullOrEmpty(filePath))
                {
                    recentFiles.Add(filePath);
                }
            }

            return recentFiles;
        }

        // --------------------------------------------------
        // Events
        // --------------------------------------------------

        private void OnLoad(object sender, EventArgs e)
        {
            // Resize the ListView to fit the text
            Size textSize = System.Windows.Forms.TextRenderer.MeasureText("Filename\nFilePath", this.ListViewFileList.Font);
            // Row height follows the small image size, so the icons are enlarged when two text
            // lines are taller than them.
            if (textSize.Height > this.FileTypeImageList.ImageSize.Height)
            {
                // The icons are copied out first because changing ImageSize clears the image list.
                // They are then re-added in the same order to keep indexes 0 and 1.
                List<Bitmap> icons = new List<Bitmap>();
                for (int i = 0; i < this.FileTypeImageList.Images.Count; i++)
                {
                    icons.Add((Bitmap)this.FileTypeImageList.Images[i]);
                }
                this.FileTypeImageList.ImageSize = new Size(textSize.Height, textSize.Height);
                for (int i = 0; i < icons.Count; i++)
                {
                    this.FileTypeImageList.Images.Add(icons[i]);
                }
            }

            // Sizes the list once immediately rather than waiting for the first Resize event.
            OnResize(sender, e);
        }

        // --------------------------------------------------

        private void OnResize(object sender, EventArgs e)
        {
            // Resize the control if necessary
            if (this.Width > this.ListViewFileList.Location.X * 2)
            {
                // With the designer values, location (22,50) and control size 668x235, the list
                // becomes 568x185 and the filename column 568-45-18=505.
                this.ListViewFileList.Size = new Size(this.Width - this.ListViewFileList.Location.Y * 2, this.Height - this.ListViewFileList.Location.Y);
                this.ListViewFilenameColumn.Width = this.ListViewFileList.Width - this.ListViewImageColumn.Width - 18;
            }
        }

        // --------------------------------------------------

        private void OnListViewFileListClick(object sender, EventArgs e)
        {
            // Make sure this is not called by drawing the item subitems...
            if (this.m_LeftButtonDown && this.m_SelectedHandler != null)
            {
                // The list is passed as sender, so handlers typically read SelectedFile.
                this.m_SelectedHandler(sender, e);
            }
        }

        // --------------------------------------------------

        private void OnListViewFileListMouseUp(object sender, MouseEventArgs e)
        {
            // A new one-item menu is built on each right-click. The list-relative mouse Y is
            // shifted by the list's top offset to place it in this control's coordinates.
            if (e.Button == MouseButtons.Right && !String.IsNullOrEmpty(m_RemoveItemText))
            {
                // Show a context menu to remove the selected item
                ContextMenuStrip contextMenu = new ContextMenuStrip()
                {
                    Items = { m_RemoveItemText }
                };
                contextMenu.ItemClicked += OnRemoveContextMenuItemClicked;
                contextMenu.Show(this, new Point(e.Location.X, e.Location.Y + this.ListViewFileList.Location.Y));
            }

            // Cleared for every button, so a later Click without a fresh left press does not raise
            // the event.
            this.m_LeftButtonDown = false;
        }

        // --------------------------------------------------

        private void OnRemoveContextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Removes a row only when the clicked text matches and exactly one row is selected.
            if (!String.IsNullOrEmpty(m_RemoveItemText) && m_RemoveItemText.Equals(e.ClickedItem.Text) && this.ListViewFileList.SelectedIndices.Count == 1)
            {
                this.ListViewFileList.Items.RemoveAt(this.ListViewFileList.SelectedIndices[0]);
            }
        }

        // --------------------------------------------------

        private void OnListViewFileListMouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button arms the click gate; right clicks are handled in MouseUp.
            if (e.Button == MouseButtons.Left)
            {
                this.m_LeftButtonDown = true;
            }
        }

        // --------------------------------------------------

        private void OnListViewFileListKeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so Shift+Enter or Ctrl+Enter do not raise the event.
            if (e.KeyData == Keys.Enter && this.m_SelectedHandler != null)
            {
                this.m_SelectedHandler(sender, e);
            }
        }

        // --------------------------------------------------

        private void OnDrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Paints the default background; the selection color is applied per sub item in
            // OnDrawSubItem.
            e.DrawBackground();
        }

        // --------------------------------------------------

        private void OnDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Draw Background
            if (e.Item.Selected)
            {
                // Fills each sub item's bounds so the whole row shows the selection color.
                e.Graphics.FillRectangle(new SolidBrush(this.m_SelectedItemBackColor), e.Bounds);
            }

            // Draw Icon
            if (e.SubItem == e.Item.SubItems[0] && ((ListView)sender).SmallImageList != null && ((ListView)sender).SmallImageList.Images.Count > e.Item.ImageIndex)
            {
                // The icon goes only in the first column, at the top-left of its bounds, and only
                // when ImageIndex is below the image count.
                e.Graphics.DrawImage(((ListView)sender).SmallImageList.Images[e.Item.ImageIndex], e.Bounds.Left, e.Bounds.Top);
            }

            // Draw Text
            if (e.SubItem.Text != null && !String.Empty.Equals(e.SubItem.Text))
            {
                // The empty first column gets only its icon; the filename column draws its
                // two-line text.
                e.DrawText();
            }
        }
    }
}
