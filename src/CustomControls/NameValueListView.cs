/*
 * A borderless, headerless details-mode list that shows name/value pairs in two columns, colors
 * rows alternately and marks error rows with a separate text color. The constructor builds the two
 * columns that Add, Update and ToClipboardText depend on: the name in column 0 and the value in
 * sub-item 1. Resizing and Clear recompute the column widths from the control width and the window
 * style read through GetWindowLong. ToClipboardText turns one row or the whole list into padded
 * plain text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Text;

namespace CustomControls
{
    [System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.ListView))]
    class NameValueListView : System.Windows.Forms.ListView
    {
        ColumnHeader m_NameHeader;
        ColumnHeader m_ValueHeader;

        /// <summary>
        /// These colors are read only when Add or Update writes a row, so changing them later
        /// leaves existing rows as they are.
        /// </summary>
        Color m_BackColorEvenRows;
        Color m_BackColorOddRows;
        Color m_ForeColorError;

        /// <summary>
        /// Pixels taken off the value column while the scroll bar style is set, so the column stays
        /// clear of the bar.
        /// </summary>
        private const int SCROLLBAR_WIDTH = 18;

        private System.ComponentModel.IContainer components;

        private const Int32 WS_VSCROLL = 0x00200000;
        private const Int32 GWL_STYLE = -16;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern Int32 GetWindowLong(IntPtr hWnd, Int32 Index);

        [CategoryAttribute("Appearance"),DescriptionAttribute("Backcolor for even rows"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackColorEvenRows
        {
            get { return m_BackColorEvenRows; }
            set { m_BackColorEvenRows = value; }
        }
        [CategoryAttribute("Appearance"), DescriptionAttribute("Backcolor for odd rows"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackColorOddRows
        {
            get { return m_BackColorOddRows; }
            set { m_BackColorOddRows = value; }
        }
        [CategoryAttribute("Appearance"), DescriptionAttribute("Forecolor for rows with errors"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ForeColorErrorRows
        {
            get { return m_ForeColorError; }
            set { m_ForeColorError = value; }
        }

        public NameValueListView()
        {
            InitializeComponent();

            BorderStyle = System.Windows.Forms.BorderStyle.None;
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            HeaderStyle = ColumnHeaderStyle.None;
            View = System.Windows.Forms.View.Details;
            FullRowSelect = true;
            Resize += new System.EventHandler(OnResize);

            // All three colors start as the control's own colors, so rows look uniform until the
            // properties are set.
            m_BackColorEvenRows = BackColor;
            m_BackColorOddRows = BackColor;
            m_ForeColorError = ForeColor;

            // Existing columns are dropped so that exactly two remain: the name header at index 0
            // and the value header at index 1.
            Columns.Clear();
            m_NameHeader = new ColumnHeader();
            m_ValueHeader = new ColumnHeader();
            Columns.AddRange(new ColumnHeader[] { m_NameHeader, m_ValueHeader });
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// The name column gets a third of the width and the value column the rest. For example,
        /// width 300 gives 100 and 200, or 100 and 182 when the scroll bar style is set. Integer
        /// division means width 301 still gives the name column 100, and the value column 201.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            int listWidth = ((Control)sender).Width;

            m_NameHeader.Width = listWidth / 3;

            // adjust the column width (only if there is scrollbar visible)
            bool isScrollBarVisible = IsHScrollbarVisible(Handle);
            if (isScrollBarVisible)
            {
                m_ValueHeader.Width = listWidth - m_NameHeader.Width - SCROLLBAR_WIDTH;
            }
            else
            {
                m_ValueHeader.Width = listWidth - m_NameHeader.Width;
            }
        }

        /// <summary>
        /// This hides ListView.Clear and removes only the items, so the two columns survive. Widths
        /// are recomputed because the scroll bar state may change once the rows are gone.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
            OnResize(this, EventArgs.Empty);
        }
        /// <summary>
        /// Adding name/value pair
        /// </summary>
        public void Add(string Name, string Value, bool bError)
        {
            // The value goes into its own sub-item so it lands in the second column, and colors
            // are set on both the item and the sub-item.
            ListViewItem item = new ListViewItem();
            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
         
            item.Text = Name;
            subItem.Text = Value;
            item.SubItems.Add(subItem);

            // alternate the color for odd/even rows
            if (0 != (Items.Count & 0x1))
            {
                // Parity comes from the count before this row is added. The first row (count 0)
                // gets the even color, the second gets the odd color, and so on.
                item.BackColor = m_BackColorOddRows;
                subItem.BackColor = m_BackColorOddRows;
            }
            else
            {
                item.BackColor = m_BackColorEvenRows;
                subItem.BackColor = m_BackColorEvenRows;
            }

            if (bError)
            {
                item.ForeColor = m_ForeColorError;
                subItem.ForeColor = m_ForeColorError;
            }

            Items.Add(item);
        }

        /// <summary>
        /// Only an existing row's value text and error color change. Nothing happens if Row is past
        /// the end, if the stored name differs from Name, or if the row has no value sub-item.
        /// </summary>
        public void Update(int Row, string Name, string Value, bool bError)
        {
            if (Row >= Items.Count)
                return;
            
            if (false == Name.Equals(Items[Row].Text))
                return;

            if (Items[Row].SubItems.Count < 2)
                return;

            // we are trying to do the exact key/value update, so not checking if the background color
            // needs ot be updated
            Items[Row].SubItems[1].Text = Value;

            if (bError)
            {
                Items[Row].ForeColor = m_ForeColorError;
                Items[Row].SubItems[0].ForeColor = m_ForeColorError;
            }
            else
            {
                // Without an error, the text returns to black rather than to the control's
                // ForeColor.
                Items[Row].ForeColor = Color.Black;
                Items[Row].SubItems[0].ForeColor = Color.Black;
            }
        }
        /// <summary>
        /// A non-negative Index formats that one row as name, padding and value, with no trailing
        /// newline. An out-of-range Index yields an empty string. A negative Index formats every
        /// row, one per line.
        /// </summary>
        public string ToClipboardText(int Index)
        {
            StringBuilder sb = new StringBuilder(Index >= 0 ? 2000 : 100);
            if (Index >= 0)
            {
                if (Index < Items.Count)
                {
                    if (false == string.IsNullOrEmpty(Items[Index].Text))
                    {
                        sb.Append(Items[Index].Text);
                        if (Items[Index].SubItems.Count > 1)
                        {
                            if (false == string.IsNullOrEmpty(Items[Index].SubItems[1].Text))
                            {
                                // For a name of length n, this appends 3 + ((n + 3) % 4) spaces: n
                                // = 5 gives 3 spaces, and n = 6 gives 4.
                                sb.Append(' ', (sb.Length + 3) + ((sb.Length + 3) % 4) - sb.Length);
                                sb.Append(Items[Index].SubItems[1].Text);
                            }
                        }
                    }
                }
            }
            else
            {
                // figure out the longest field name
                int longestName = 0;
                foreach (ListViewItem item in Items)
                {
                    if (item.Text.Length > longestName)
                        longestName = item.Text.Length;
                }
                // The value column starts at the longest name length plus 3, plus that sum mod 4.
                // A longest name of 6 gives 9 + 1 = 10, so a 3-character name is followed by 7
                // spaces.
                longestName = longestName + 3;
                longestName = longestName + (longestName % 4);

                foreach (ListViewItem item in Items)
                {
                    // A row with an empty name becomes a blank line, and a name with an empty
                    // value is written without padding.
                    if (false == string.IsNullOrEmpty(item.Text))
                    {
                        sb.Append(item.Text);
                        if (item.SubItems.Count > 1)
                        {
                            if (false == string.IsNullOrEmpty(item.SubItems[1].Text))
                            {
                                sb.Append(' ', longestName - item.Text.Length);
                                sb.Append(item.SubItems[1].Text);
                            }
                        }
                        sb.Append(System.Environment.NewLine);
                    }
                    else
                    {
                        sb.AppendLine();
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The window style word is read with GetWindowLong and tested against the WS_VSCROLL bit,
        /// which Windows sets while the vertical scroll bar is shown.
        /// </summary>
        private static bool IsHScrollbarVisible(IntPtr hWnd)
        {
            // get the style of the window
            Int32 dwStyle = WS_VSCROLL;

            // return true if the scoll bar flag has been set
            return (GetWindowLong(hWnd, GWL_STYLE) & dwStyle) != 0;
        }
    }
}
