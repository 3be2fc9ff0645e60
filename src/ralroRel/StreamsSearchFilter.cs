/*
 * A find dialog that keeps a most-recent-first history of search strings and raises a find-next
 * event carrying the text and the direction. The subscriber reports back by setting HasMatch on
 * the event args, and the dialog shows its no-match label while that stays false. Filters and
 * FilterText are read on load and rewritten on each Find Next, so a caller can set them before
 * showing the form and read them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralroRel
{
    public delegate void SearchFilterNextHandler(object sender, SearchFilterNextEventArgs e);

    public partial class StreamsSearchFilter : Form
    {
        public StreamsSearchFilter()
        {
            InitializeComponent();
        }

        public string[] Filters { get; set; }
        public string FilterText { get; set; }

        /// <summary>
        /// Public add and remove forward to the private event, so only this class can raise it.
        /// </summary>
        public event SearchFilterNextHandler FindNextHandler
        {
            add    { m_FindNextHandler += value; }
            remove { m_FindNextHandler -= value; }
        }

        private event SearchFilterNextHandler m_FindNextHandler;

        private void OnLoad(object sender, EventArgs e)
        {
            var standardDpi = 96.0f;
            var currentDpi = 120.0f;
            Graphics graphics = this.CreateGraphics();
            // Scaling happens only at exactly 120 DPI, with factor 120/96 = 1.25; for example, the
            // Close button at (260, 58), sized 80x23, moves to (325, 72) and becomes 100x28.
            if (graphics.DpiX == currentDpi)
            {
                ScaleManual(this, graphics.DpiX / standardDpi);
            }

            if (Filters != null)
            {
                foreach (string Text in Filters)
                {
                    comboBoxFindText.Items.Add(Text);
                }
            }

            if (!String.IsNullOrEmpty(FilterText))
            {
                comboBoxFindText.Text = FilterText;
            }
            else if (comboBoxFindText.Items.Count > 0)
            {
                comboBoxFindText.SelectedIndex = 0;
            }

            // TextUpdate does not fire for the programmatic assignment above, so the handler is
            // called directly to sync Find Next's enabled state with the preloaded text.
            OnComboBoxTextUpdated(comboBoxFindText, EventArgs.Empty);

            labelNoMatch.Visible = false;
        }

        private void ScaleManual(Control Ctrl, double Factor)
        {
            Ctrl.Location = new Point((int)(Ctrl.Location.X * Factor), (int)(Ctrl.Location.Y * Factor));
            Ctrl.Size = new Size((int)(Ctrl.Width * Factor), (int)(Ctrl.Height * Factor));
            // The parent is scaled before its children, and each value is truncated to an int at
            // every level.
            foreach (Control child in Ctrl.Controls) ScaleManual(child, Factor);
        }

        private void OnComboBoxTextUpdated(object sender, EventArgs e)
        {
            buttonFindNext.Enabled = !String.IsNullOrEmpty(comboBoxFindText.Text);
            labelNoMatch.Visible = false;
        }

        private void OnComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            buttonFindNext.Enabled = !String.IsNullOrEmpty(comboBoxFindText.Text);
            labelNoMatch.Visible = false;
        }

        private void OnClose(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnFindNext(object sender, EventArgs e)
        {
            // Update filters list
            List<String> FiltersList = new List<String>();
            // Only the first 16 string items are copied into the history.
            for (Int32 f = 0; f < comboBoxFindText.Items.Count && f < 16; f++)
            {
                String Text = comboBoxFindText.Items[f] as String;
                if (Text != null)
                {
                    FiltersList.Add(Text);
                }
            }

            FilterText = comboBoxFindText.Text;
            // Remove drops the first equal entry, so the current text appears once, at the front;
            // for example, history [a, b, c] with text b becomes [b, a, c].
            FiltersList.Remove(FilterText);
            FiltersList.Insert(0, FilterText);
            Filters = FiltersList.ToArray();
            FilterText = Filters.Length > 0 ? Filters[0] : "";
            comboBoxFindText.Items.Clear();
            foreach (String Text in Filters)
            {
                comboBoxFindText.Items.Add(Text);
            }
            // Index 0 always exists here because the current text was just inserted.
            comboBoxFindText.SelectedIndex = 0;
            labelNoMatch.Visible = false;

            // HasMatch starts false, so unless a handler sets it true, the no-match label is
            // shown; with no subscribers the label stays hidden.
            if (m_FindNextHandler != null)
            {
                SearchFilterNextEventArgs Args = new SearchFilterNextEventArgs(FilterText, checkBoxBackward.Checked);
                m_FindNextHandler(this, Args);
                labelNoMatch.Visible = !Args.HasMatch;
            }
        }

        protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
        {
            if (KeyData == Keys.Escape)
            {
                OnClose(this, EventArgs.Empty);
                return true;
            }

            // Return is consumed even when Find Next is disabled, so it never reaches the default
            // key handling.
            if (KeyData == Keys.Return)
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

    /// <summary>
    /// HasMatch is the only settable property; a handler sets it to report that the search found
    /// something.
    /// </summary>
    public class SearchFilterNextEventArgs : EventArgs
    {
        public SearchFilterNextEventArgs(String Filter, Boolean Back)
        {
            FilterText = Filter;
            Backward = Back;
            HasMatch = false;
        }

        public String FilterText { get; private set; }
        public Boolean Backward { get; private set; }
        public Boolean HasMatch { get; set; }
    }
}
