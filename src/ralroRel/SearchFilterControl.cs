/*
 * A find bar that keeps a newest-first history of search texts and leaves the actual searching to
 * a subscriber. Each Find Next or Find Previous press reorders the history and raises
 * SearchEventHandler. The event carries the text, the direction, the last match's selection and
 * whether the text changed. The handler writes back HasMatch and a new selection, which the
 * control keeps for the next press. Closing, by button or Escape, raises the same event with args
 * whose Close flag is true. Restart clears the remembered text and selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// The read-only properties describe the request. HasMatch and the two selection properties are
    /// the handler's reply.
    /// </summary>
    public class SearchFilterEventArgs : EventArgs
    {
        /// <summary>
        /// These args signal closing: there is no text and Close is true.
        /// </summary>
        public SearchFilterEventArgs()
        {
            FilterText = null;
            Backward = false;
            Close = true;
            NewSearch = false;
            HasMatch = false;
            LastSelectionStart = -1;
            LastSelectionLength = -1;
        }

        /// <summary>
        /// For a search request Close is false and HasMatch starts false, so a handler that never
        /// sets it makes the control show the no-match label.
        /// </summary>
        public SearchFilterEventArgs(string Filter, bool Back, int LastSelectionStart, int LastSelectionLength, bool NewSearch)
        {
            FilterText = Filter;
            Backward = Back;
            Close = false;
            this.NewSearch = NewSearch;
            HasMatch = false;
            this.LastSelectionStart = LastSelectionStart;
            this.LastSelectionLength = LastSelectionLength;
        }

        public string FilterText { get; private set; }
        public bool Backward { get; private set; }
        public bool Close { get; private set; }
        public bool NewSearch { get; private set; }

        public bool HasMatch { get; set; }
        public int LastSelectionStart { get; set; }
        public int LastSelectionLength { get; set; }
    }

    public partial class SearchFilterControl : UserControl
    {
        public SearchFilterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Filters is the history the caller can preset before load and read back afterwards.
        /// FilterText is the starting text, and after each search it holds the last searched text.
        /// </summary>
        public string[] Filters { get; set; }
        public string FilterText { get; set; }
        /// <summary>
        /// Kept so ProcessSearch can tell whether the text changed and pass on the previous match.
        /// A value of -1 means there is no previous match.
        /// </summary>
        private string m_LastFilterText = "";
        private int m_LastSelectionStart = -1;
        private int m_LastSelectionLength = -1;

        public event SearchFilterEventHandler SearchEventHandler
        {
            add => this.m_SearchEventHandler += value;
            remove => this.m_SearchEventHandler -= value;
        }
        private event SearchFilterEventHandler m_SearchEventHandler;

        public int LastSelectionStart => m_LastSelectionStart;
        public int LastSelectionLength => m_LastSelectionLength;

        /// <summary>
        /// After this, the next search with any non-empty text reports NewSearch, and the -1
        /// selections tell the handler there is no earlier match.
        /// </summary>
        public void Restart()
        {
            m_LastFilterText = "";
            m_LastSelectionStart = -1;
            m_LastSelectionLength = -1;
            labelNoMatch.Visible = false;
            comboBoxFindText.Focus();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            float oldDpi = 96;
            float newDpi = 120;

            Graphics G = this.CreateGraphics();

            // Scaling happens only at exactly 120 DPI, by a factor of 120/96 = 1.25. For example,
            // a location of (220, 10) becomes (275, 12).
            if (G.DpiX == newDpi)
            {
                ScaleManual(this, G.DpiX / oldDpi);
            }
            if (Filters != null)
            {
                foreach (string Filter in Filters)
                {
                    comboBoxFindText.Items.Add(Filter);
                }
            }
            // A preset text takes priority over the history; otherwise the newest history entry is
            // selected.
            if (!string.IsNullOrEmpty(FilterText))
            {
                comboBoxFindText.Text = FilterText;
            }
            else if (comboBoxFindText.Items.Count > 0)
            {
                comboBoxFindText.SelectedIndex = 0;
            }
            // Called directly so the find buttons start out enabled or disabled to match the
            // initial text.
            OnComboBoxTextUpdated(comboBoxFindText, EventArgs.Empty);
            labelNoMatch.Visible = false;
        }

        private void ScaleManual(Control Ctrl, double Factor)
        {
            // Child controls are scaled recursively in their own coordinates, and every result is
            // truncated to whole pixels.
            Ctrl.Location = new Point((int)(Ctrl.Location.X * Factor), (int)(Ctrl.Location.Y * Factor));
            Ctrl.Size = new Size((int)(Ctrl.Width * Factor), (int)(Ctrl.Height * Factor));
            foreach (Control SubCtrl in Ctrl.Controls)
            {
                ScaleManual(SubCtrl, Factor);
            }
        }
        private void OnComboBoxTextUpdated(object sender, EventArgs e)
        {
            // Both find buttons are enabled only while there is text, and any edit hides a stale
            // no-match message.
            buttonFindNext.Enabled = buttonFindPrevious.Enabled =
                            !string.IsNullOrEmpty(comboBoxFindText.Text);
            labelNoMatch.Visible = false;
        }

        private void OnComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing an entry from the history applies the same rule as typing.
            buttonFindNext.Enabled = buttonFindPrevious.Enabled =
                            !string.IsNullOrEmpty(comboBoxFindText.Text);
            labelNoMatch.Visible = false;
        }

        private void OnClose(object sender, EventArgs e)
        {
            // With no subscriber, closing does nothing.
            if (m_SearchEventHandler != null)
            {
                m_SearchEventHandler(this, new SearchFilterEventArgs());
            }
        }

        private void OnFindPrevious(object sender, EventArgs e)
        {
            ProcessSearch(true);
        }

        private void OnFindNext(object sender, EventArgs e)
        {
            ProcessSearch(false);
        }

        private bool m_MouseOnControl;
        private Cursor m_SavedCursor;

        private void OnMouseEnter(object sender, EventArgs e)
        {
            Point CursorPosition = this.PointToClient(System.Windows.Forms.Cursor.Position);
            bool m_NewMouseOnControl = this.ClientRectangle.Contains(CursorPosition);
            // The event can fire when the pointer crosses onto child controls, so the real pointer
            // position is checked. The cursor changes only when the pointer actually enters or
            // leaves, and the entry cursor is saved so leaving can restore it.
            if (m_NewMouseOnControl != m_MouseOnControl)
            {
                m_MouseOnControl = m_NewMouseOnControl;
                if (m_MouseOnControl)
                {
                    m_SavedCursor = System.Windows.Forms.Cursor.Current;
                    this.Cursor = Cursors.Default;
                }
            }
        }
        private void OnMouseLeave(object sender, EventArgs e)
        {
            Point CursorPosition = this.PointToClient(System.Windows.Forms.Cursor.Position);
            bool m_NewMouseOnControl = this.ClientRectangle.Contains(CursorPosition);
            if (m_NewMouseOnControl != m_MouseOnControl)
            {
                m_MouseOnControl = m_NewMouseOnControl;
                if (!m_MouseOnControl)
                {
                    this.Cursor = m_SavedCursor;
                }
            }
        }
        private void ProcessSearch(bool Backward)
        {
            List<string> FilterList = new List<string>();
            // Only the first 16 existing entries are kept. With the current text added at the
            // front, the history holds at most 17 entries.
            for (int i = 0; i < comboBoxFindText.Items.Count && i < 16; i++)
            {
                string FilterItem = comboBoxFindText.Items[i] as string;
                if (FilterItem != null)
                {
                    FilterList.Add(FilterItem);
                }
            }
            FilterText = comboBoxFindText.Text;
            // The current text moves to the front. For example, history [a, b, c] with text "b"
            // gives [b, a, c], and a new text "d" gives [d, a, b, c].
            FilterList.Remove(FilterText);
            FilterList.Insert(0, FilterText);
            Filters = FilterList.ToArray();

            FilterText = Filters.Length > 0 ? Filters[0] : "";
            // The combo is rebuilt from the reordered list, and selecting index 0 puts the
            // searched text back in the box.
            comboBoxFindText.Items.Clear();
            foreach (string Filter in Filters)
            {
                comboBoxFindText.Items.Add(Filter);
            }
            comboBoxFindText.SelectedIndex = 0;
            labelNoMatch.Visible = false;

            if (m_SearchEventHandler != null)
            {
                // NewSearch is true when the text differs, case-sensitively, from the text last
                // searched.
                SearchFilterEventArgs SearchArgs = new SearchFilterEventArgs(FilterText, Backward,
                                    m_LastSelectionStart, m_LastSelectionLength, !m_LastFilterText.Equals(FilterText));
                m_SearchEventHandler(this, SearchArgs);
                // The handler's HasMatch decides whether the no-match label shows, and its
                // selection is kept for the next press.
                labelNoMatch.Visible = !SearchArgs.HasMatch;
                m_LastSelectionStart = SearchArgs.LastSelectionStart;
                m_LastSelectionLength = SearchArgs.LastSelectionLength;
            }
            // Updated even when there is no subscriber, so repeating the same text later does not
            // count as a new search.
            m_LastFilterText = FilterText;
        }

        protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
        {
            // Escape closes through the same event as the close button. Enter searches forward
            // only while Find Next is enabled, and both keys are consumed either way.
            if (KeyData == Keys.Escape)
            {
                OnClose(this, EventArgs.Empty);
                return true;
            }
            else if (KeyData == Keys.Return)
            {
                if (buttonFindNext.Enabled)
                {
                    OnFindNext(this, EventArgs.Empty);
                }
                return true;
            }
            return base.ProcessCmdKey(ref Msg, KeyData);
        }
    }
}
