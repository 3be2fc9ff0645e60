/*
 * Implements a text box that serves as a search filter: while unfocused and empty it shows
 * placeholder text in a separate color, and while the user types it tracks the text as the filter
 * and raises FilterTextChanged. The Enter and Leave handlers swap between the placeholder and the
 * real filter text. m_HasFocus tells OnTextBoxChanged whether a text change is user input or a
 * placeholder swap. The background switches between an empty color and a non-empty color.
 * ShowProgress runs a timer that animates a short black line along the bottom edge, which WndProc
 * redraws after each paint.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace CustomControls
{
    class FilterTextBox : TextBox
    {
        #region Public Properties
        
        [ 
            Category("Appearance"), 
            Description("Text to dislay when no input and control has no focus"),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public string TextEmpty {
            get { return m_TextEmpty; }
            set
            {
                m_TextEmpty = value;
                // Shows the new placeholder at once only when there is no filter and the user is
                // not editing; otherwise it appears on the next Leave with empty text.
                if (m_FilterText.Equals("") && !m_HasFocus)
                {
                    Text = m_TextEmpty;
                }
            }
        }
        
        [ 
            Category("Appearance"), 
            Description("Color for text to dislay when no input and control has no focus"),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
    
        public Color TextColorEmpty
        {
            get { return m_TextColorEmpty; }
            set
            {
                m_TextColorEmpty = value;
            }
        }
        
        [ 
            Category("Appearance"), 
            Description("Background color when text is not empty"),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        
        public Color BackColorNoneEmpty
        {
            get { return m_BackColorNoneEmpty; }
            set
            {
                m_BackColorNoneEmpty = value;
            }
        }
        
        [ 
            Category("Property Changed"), 
            Description("Called when the filter text in the control changed"),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public event System.EventHandler FilterTextChanged
        {
            // Handlers are stored in m_FilterTextChanged, which OnTextBoxChanged invokes directly.
            add { m_FilterTextChanged += value; }
            remove { m_FilterTextChanged -= value; }
        }
        
        [
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            Browsable(false)
        ]
        public string FilterText
        {
            get { return m_FilterText; }
            set
            {
                // Null and unchanged values are ignored, so assigning the current filter does not
                // reset the text or colors.
                if (value != null && !value.Equals(m_FilterText))
                {
                    // Recording the value as already reported before Text is set means that, if
                    // the control has focus, the TextChanged raised by that assignment finds no
                    // difference and does not fire FilterTextChanged.
                    m_LastReportedFilterText = value;
                    m_FilterText = value;
                    // invokes text change event which could change the filter text
                    if (m_FilterText.Equals(""))
                    {
                        Text = m_TextEmpty;
                        ForeColor = m_TextColorEmpty;
                        BackColor = m_BackColorEmpty;
                    }
                    else
                    {
                        Text = m_FilterText;
                        ForeColor = m_ForeColor;
                        BackColor = m_BackColorNoneEmpty;
                    }
                }
            }
        }
        
        [
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            Browsable(false)
        ]
        public bool ShowProgress
        {
            // Progress visibility is read from the timer itself; there is no separate flag.
            get { return m_ProgressTimer.Enabled; }
            set
            {
                if (m_ProgressTimer.Enabled != value)
                {
                    if (value)
                    {
                        m_ProgressOffset = 0;
                        // The bar length is fixed when progress starts: with Width 200 it is 20
                        // pixels, and OnTimer moves it by half that, 10 pixels per tick.
                        m_ProgressWidth = Width / 10;
                        m_ProgressTimer.Enabled = true;
                    }
                    else
                    {
                        m_ProgressTimer.Enabled = false;
                        // Repainting removes the last bar segment, since the bar is drawn outside
                        // normal painting.
                        Invalidate();
                    }
                }
            }
        }
        
        #endregion
    
        public FilterTextBox()
        {
            // Captures the starting foreground color so Enter and FilterText can restore it after
            // the placeholder color was used.
            m_ForeColor = ForeColor;
            m_FilterText = Text; 
            
            m_ProgressTimer = new Timer();
            // Ticks every 100 ms, and each tick moves the bar one step.
            m_ProgressTimer.Interval = 100;
            m_ProgressTimer.Tick += new System.EventHandler(OnTimer);
            m_ProgressTimer.Enabled = false;
            
            Invalidate();
            
            TextChanged += new System.EventHandler(OnTextBoxChanged);
            Enter += new System.EventHandler(OnTextBoxEnter);
            Leave += new System.EventHandler(OnTextBoxLeave);
        }
        
        #region Private properties
        
        private Color m_TextColorEmpty = Color.Gray;
        private Color m_BackColorNoneEmpty = Color.LightBlue;
        private string m_TextEmpty;
        // used to reset background color when text empty
        private Color m_BackColorEmpty;
        
        private EventHandler m_FilterTextChanged;
        
        /// <summary>
        /// True between Enter and Leave; while false, text changes are not treated as filter input.
        /// </summary>
        private bool m_HasFocus = false;
        private Color m_ForeColor;
        private string m_FilterText;
        /// <summary>
        /// The last filter value passed to FilterTextChanged subscribers, compared in
        /// OnTextBoxChanged to suppress repeated notifications.
        /// </summary>
        private string m_LastReportedFilterText = "";
        
        /// <summary>
        /// Set by the first Reset call, which is when m_BackColorEmpty is captured.
        /// </summary>
        bool m_Initialized = false;

        #endregion

        #region Public methods

        public void Reset()
        {
            // The first call takes the control's current BackColor as the empty-filter background,
            // so later Reset calls and empty filters return to it.
            if (!m_Initialized)
            {
                m_BackColorEmpty = BackColor;
                m_Initialized = true;
            }
            // Clears the filter and shows the placeholder in the empty color, without raising
            // FilterTextChanged itself.
            m_FilterText = "";
            BackColor = m_BackColorEmpty;
            Text = m_TextEmpty;
            ForeColor = m_TextColorEmpty;
        }

        #endregion
        
        #region Event handlers
        
        private void OnTextBoxChanged(object sender, System.EventArgs e)
        {
            // Only text typed while focused counts as filter input; unfocused changes come from
            // placeholder swaps or programmatic updates.
            if (m_HasFocus)
            {
                m_FilterText = ((TextBox)(sender)).Text;
                BackColor = (m_FilterText.Equals("")?m_BackColorEmpty:m_BackColorNoneEmpty);
                // Fires only on a real change: typing "a", deleting it and retyping "a" raises the
                // event for "a", "" and "a", but a TextChanged that repeats the last reported text
                // raises nothing.
                if (m_LastReportedFilterText == null || !m_FilterText.Equals(m_LastReportedFilterText))
                {
                    if (m_FilterTextChanged != null)
                        m_FilterTextChanged(this, new EventArgs());
                    m_LastReportedFilterText = m_FilterText;
                }
            }
            // The repaint this causes lets WndProc redraw the progress bar if it is running.
            Invalidate();
        }
        
        private void OnTextBoxEnter(object sender, System.EventArgs e)
        {
            // Replaces any placeholder with the stored filter in the normal color; the Text
            // assignment then reaches OnTextBoxChanged with focus already set, which rereads the
            // same filter text.
            m_HasFocus = true;
            ((TextBox)(sender)).ForeColor = m_ForeColor;
            ((TextBox)(sender)).Text = m_FilterText;
        }
        
        private void OnTextBoxLeave(object sender, System.EventArgs e)
        {
            // Clearing the flag first means OnTextBoxChanged ignores the placeholder assignment
            // below.
            m_HasFocus = false;
            // With no placeholder configured, leaving keeps whatever text is shown and leaves
            // m_FilterText unchanged.
            if (!String.IsNullOrEmpty(m_TextEmpty))
            {
                if (((TextBox)(sender)).Text.Equals(""))
                {
                    m_FilterText = "";
                    ((TextBox)(sender)).Text = m_TextEmpty;
                    ((TextBox)(sender)).ForeColor = m_TextColorEmpty;
                }
                else
                {
                    m_FilterText = ((TextBox)(sender)).Text;
                }
            }
            Invalidate();
        }
        
        private void OnTextBoxFontChanged(object sender, System.EventArgs e)
        {
            Invalidate();
        }
                        
        // control the progress bar
        int m_ProgressOffset, m_ProgressWidth;
        Timer m_ProgressTimer;
        private void OnTimer(object sender, System.EventArgs e)
        {
             // hide
            Graphics windowGraph = CreateGraphics();
            // Erases the previous segment by overdrawing the whole row two pixels above the bottom
            // edge in the background color.
            System.Drawing.Pen pen = new Pen(BackColor);            
            windowGraph.DrawLine(pen, 0, Height - 2, Width - 1, Height - 2);
            // show
            windowGraph.DrawLine(System.Drawing.Pens.Black, m_ProgressOffset, Height - 2, m_ProgressOffset + m_ProgressWidth, Height - 2);
            pen.Dispose();
            windowGraph.Dispose();
            // Advances by half the bar length and wraps before the bar would pass the right edge:
            // with Width 200 and length 20, the offset goes 0, 10, …, 180, then 190 is reset to 0
            // before the next draw.
            m_ProgressOffset += m_ProgressWidth / 2;
            if (m_ProgressOffset + m_ProgressWidth > Width)
                m_ProgressOffset = 0;
        }

        #endregion
        
        #region Overrides/overloaded methods
        
        protected override void WndProc(ref Message m)
        {
            // The text box paints first so the bar drawn below stays on top; otherwise each
            // repaint between timer ticks would erase it.
            base.WndProc(ref m);
            // Intercept the WM_PAINT Windows message
            if(m.Msg == 0x0f && m_ProgressTimer.Enabled) // WM_PAINT
            {
                // progress bar
                using (Graphics windowGraph = CreateGraphics())
                    windowGraph.DrawLine(System.Drawing.Pens.Black, m_ProgressOffset, Height - 2, m_ProgressOffset + m_ProgressWidth, Height - 2);
            }
        }
        
        #endregion
    }
}
