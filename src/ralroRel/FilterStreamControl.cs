/*
 * Combines a row of flat buttons (notable, was-notable, closed and not-closed streams, and eight
 * colour flags) with a filter bar made of a filter-type drop-down, a filter text box and a clear
 * button. Button clicks, text edits, confirm keys and filter-type changes are not acted on here;
 * they are forwarded as public events with this control as sender. The host reports what is
 * selected back through the Set...Selected methods, which only recolour buttons. Filter types are
 * FilterInstance items in the combo box, read back through FilterType and FilterTypeText. The
 * constructor records the designer sizes so OnResize can stretch the filter bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralroRel
{
    public class FilterStreamControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// One entry of the filter-type combo box; ToString returns Text so the list shows it,
        /// Value is what FilterType reports, and EmptyText becomes the text box placeholder when
        /// the entry is selected.
        /// </summary>
        private class FilterInstance
        {
            public FilterInstance(string Text, string EmptyText, int Value)
            {
                this.Text = Text;
                this.EmptyText = EmptyText;
                this.Value = Value;
            }

            public override string ToString()
            {
                return Text;
            }

            public string Text { get; private set; }
            public string EmptyText { get; private set; }
            public int Value { get; private set; }
        }

        #region Members

        #region Fields
        /// <summary>
        /// Unselected colour for every button and the filter panel, copied from ButtonNotable in
        /// the constructor.
        /// </summary>
        private Color m_BackColorDefault;
        /// <summary>
        /// Control and panel sizes as set by the designer (313x53 and 315x23), stored once and used
        /// by OnResize as the baseline for width changes.
        /// </summary>
        private Size m_ControlSize;
        private Size m_PanelLabelFilterBoxSize;
        /// <summary>
        /// Value of the last filter type reported, compared in OnFilterTypeSelectedIndexChanged so
        /// that switching to an entry with the same Value raises no FilterTextChanged.
        /// </summary>
        private int m_SelectedFilterType = 0;
        /// <summary>
        /// Highlight colour for selected buttons, for the filter panel and for the clear button
        /// while filter text is present.
        /// </summary>
        Color m_BackColorSelected = Color.LightBlue;
        #endregion
        #region Events
        /// <summary>
        /// Backing delegates for the public events; each stays null until a handler is added, and
        /// every raise checks for null first.
        /// </summary>
        private EventHandler m_NotableFlagClicked = null;
        private EventHandler m_WasNotableFlagClicked = null;
        private EventHandler m_NotClosedStreamsClicked = null;
        private EventHandler m_ClosedStreamsClicked = null;
        private EventHandler m_GreenFlagClicked = null;
        private EventHandler m_YellowFlagClicked = null;
        private EventHandler m_RedFlagClicked = null;
        private EventHandler m_OrangeFlagClicked = null;
        private EventHandler m_PinkFlagClicked = null;
        private EventHandler m_PurpleFlagClicked = null;
        private EventHandler m_BlueFlagClicked = null;
        private EventHandler m_BlackFlagClicked = null;
        private EventHandler m_FilterConfirmed = null;
        private EventHandler m_FilterTextChanged = null;

        [Category("Action")]
        [Description("Occurs when the notable button is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler NotableFlagClicked
        {
            add { m_NotableFlagClicked += value; }
            remove { m_NotableFlagClicked -= value; }
        }

        [Category("Action")]
        [Description("Occurs when the was-notable button is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler WasNotableFlagClicked
        {
            add { m_WasNotableFlagClicked += value; }
            remove { m_WasNotableFlagClicked -= value; }
        }

        [Category("Action")]
        [Description("Occurs when the not closed streamsbutton is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler ClosedStreamsClicked
        {
            add { m_ClosedStreamsClicked += value; }
            remove { m_ClosedStreamsClicked -= value; }
        }

        [Category("Action")]
        [Description("Occurs when the not closed streamsbutton is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler NotClosedStreamsClicked
        {
            add { m_NotClosedStreamsClicked += value; }
            remove { m_NotClosedStreamsClicked -= value; }
        }

        [Category("Action")]
        [Description("Occurs when the green button is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler GreenFlagClicked
        {
            add { m_GreenFlagClicked += value; }
            remove { m_GreenFlagClicked -= value; }
        }

        [Category("Action")]
        [Description("Occurs when the yellow button is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler YellowFlagClicked
        {
            add { m_YellowFlagClicked += value; }
            remove { m_YellowFlagClicked -= value; }
        }

        [Category("Action")]
        [Description("Occurs when the red button is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler RedFlagClicked
        {
            add { m_RedFlagClicked += value; }
            remove { m_RedFlagClicked -= value; }
        }


        [Category("Action")]
        [Description("Occurs when the Orange button is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler OrangeFlagClicked
        {
            add { m_OrangeFlagClicked += value; }
            remove { m_OrangeFlagClicked -= value; }
        }

        [Category("Action")]
        [Description("Occurs when the Pink button is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler PinkFlagClicked
        {
            add { m_PinkFlagClicked += value; }
            remove { m_PinkFlagClicked -= value; }
        }

        [Category("Action")]
        [Description("Occurs when the purple button is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler PurpleFlagClicked
        {
            add { m_PurpleFlagClicked += value; }
            remove { m_PurpleFlagClicked -= value; }
        }

        [Category("Action")]
        [Description("Occurs when the blue button is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler BlueFlagClicked
        {
            add { m_BlueFlagClicked += value; }
            remove { m_BlueFlagClicked -= value; }
        }

        [Category("Action")]
        [Description("Occurs when the black button is clicked")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler BlackFlagClicked
        {
            add { m_BlackFlagClicked += value; }
            remove { m_BlackFlagClicked -= value; }
        }


        /// <summary>
        /// Raised from OnKeyDown when Down or Return is pressed in the filter text box.
        /// </summary>
        [Category("Action")]
        [Description("Called when the filter text box is left")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler FilterConfirmed
        {
            add { m_FilterConfirmed += value; }
            remove { m_FilterConfirmed -= value; }
        }

        /// <summary>
        /// Raised both when the filter text changes and when the filter type changes to an entry
        /// with a different Value.
        /// </summary>
        [Category("Property Changed")]
        [Description("Called when the filter text in the control changed")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler FilterTextChanged
        {
            add { m_FilterTextChanged += value; }
            remove { m_FilterTextChanged -= value; }
        }

        #endregion
        #region Properties

        [Category("Appearance")]
        [Description("Back color when the button is selected")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackColorSelected
        {
            // Only later recolourings use a new value; buttons and panels already highlighted keep
            // the old colour until set again.
            get { return m_BackColorSelected; }
            set { m_BackColorSelected = value; }
        }
#region DESIGNER VISIBLE PROPERTIES

        [Category("Appearance")]
        [Description("width of the combo box control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int DropDownListWidth
        {
            // The setter places the text box one pixel past the new combo width (90 gives x = 91);
            // the text box width and clear button position are only adjusted on the next OnResize.
            get { return ComboBoxFilterType.Width; }
            set { ComboBoxFilterType.Width = value; StreamFilterText.Location = new System.Drawing.Point(value + 1, StreamFilterText.Location.Y); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowProgress
        {
            // Passed straight through to the filter text box and hidden from the designer.
            get { return StreamFilterText.ShowProgress; }
            set { StreamFilterText.ShowProgress = value; }
        }
#endregion

#endregion
        #endregion

        #region Interface
        /// <summary>
        /// Each Set...Selected method only swaps the button back colour between the selected and
        /// default colours; none raises an event, so calling them from an event handler causes no
        /// loop.
        /// </summary>
        public void SetNotableFlagSelected(bool Set)
        {
            ButtonNotable.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetWasNotableFlagSelected(bool Set)
        {
            ButtonWasNotable.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetClosedStreamSelected(bool Set)
        {
            ButtonClosedStreams.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetNotClosedStreamSelected(bool Set)
        {
            ButtonNotClosedStreams.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetGreenFlagSelected(bool Set)
        {
            ButtonFlagGreen.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetYellowFlagSelected(bool Set)
        {
            ButtonFlagYellow.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetRedFlagSelected(bool Set)
        {
            ButtonFlagRed.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetOrangeFlagSelected(bool Set)
        {
            ButtonFlagOrange.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetPinkFlagSelected(bool Set)
        {
            ButtonFlagPink.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetPurpleFlagSelected(bool Set)
        {
            ButtonFlagPurple.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetBlueFlagSelected(bool Set)
        {
            ButtonFlagBlue.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        public void SetBlackFlagSelected(bool Set)
        {
            ButtonFlagBlack.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }
        /// <summary>
        /// Returns the control to its initial look: first filter type, empty filter, clear button
        /// hidden, panel and every button in the default colour.
        /// </summary>
        public void Reset()
        {
            // Guarded because assigning index 0 to an empty list would throw; selecting the first
            // entry runs OnFilterTypeSelectedIndexChanged, which can raise FilterTextChanged.
            if (ComboBoxFilterType.Items.Count > 0)
                ComboBoxFilterType.SelectedIndex = 0;
            StreamFilterText.Reset();
            ButtonClearFilter.Visible = false;
            PanelLabelFilterBox.BackColor = m_BackColorDefault;
            SetNotableFlagSelected(false);
            SetWasNotableFlagSelected(false);
            SetClosedStreamSelected(false);
            SetNotClosedStreamSelected(false);
            SetGreenFlagSelected(false);
            SetYellowFlagSelected(false);
            SetRedFlagSelected(false);
            SetOrangeFlagSelected(false);
            SetPinkFlagSelected(false);
            SetPurpleFlagSelected(false);
            SetBlueFlagSelected(false);
            SetBlackFlagSelected(false);
        }
        /// <summary>
        /// Appends without clearing, so repeated calls add duplicates; Description becomes the
        /// placeholder text while this entry is selected.
        /// </summary>
        public void AddFilterType(string Name, string Description, int Value)
        {
            ComboBoxFilterType.Items.Add(new FilterInstance(Name, Description, Value));
        }

        /// <summary>
        /// Rebuilds the list with an entry for all types followed by one per type, numbered upward
        /// from ValueAll. Example: ValueAll 0, Types {"A","B","C"}, SelectedText "B" gives All=0,
        /// A=1, B=2, C=3 and selects index 2. With no match index 0 is selected; with several
        /// matches the last one wins.
        /// </summary>
        public void AddFilterTypes(string All, int ValueAll, string[] Types, string Description, string SelectedText)
        {
            int SelectIndex = 0;
            int i = 1;
            // After clearing there is no selection, so the later SelectedIndex assignment always
            // counts as a change.
            ComboBoxFilterType.Items.Clear();
            ComboBoxFilterType.Items.Add(new FilterInstance(All, Description, ValueAll));
            // A null Types array leaves only the all-types entry.
            if(Types != null)
            {
                foreach(var Type in Types)
                {
                    ComboBoxFilterType.Items.Add(new FilterInstance(Type, Description, i + ValueAll));
                    if (Type.Equals(SelectedText))
                        SelectIndex = i;
                    i++;
                }
            }

            // Assigning the index runs OnFilterTypeSelectedIndexChanged, which sets the
            // placeholder to Description and may raise FilterTextChanged.
            if (SelectIndex < ComboBoxFilterType.Items.Count)
                ComboBoxFilterType.SelectedIndex = SelectIndex;
        }

        public void SetFocus()
        {
            StreamFilterText.Focus();
        }

        /// <summary>
        /// Read from the text box's FilterText property, not its Text.
        /// </summary>
        public string FilterText
        {
            get { return StreamFilterText.FilterText; }
        }

        /// <summary>
        /// Returns 0 when nothing is selected or the entry is not a FilterInstance, which cannot be
        /// told apart from an entry whose Value is 0, such as an all-types entry added with
        /// ValueAll 0.
        /// </summary>
        public int FilterType
        {
            get
            {
                int i = ComboBoxFilterType.SelectedIndex;
                if (i != -1)
                {
                    var filter = ComboBoxFilterType.Items[i] as FilterInstance;
                    if (filter != null)
                        return filter.Value;
                }
                return 0;
            }
        }
        /// <summary>
        /// Returns null when nothing is selected, unlike FilterType which falls back to 0.
        /// </summary>
        public string FilterTypeText
        {
            get
            {
                int i = ComboBoxFilterType.SelectedIndex;
                if (i != -1)
                {
                    var filter = ComboBoxFilterType.Items[i] as FilterInstance;
                    if (filter != null)
                        return filter.Text;
                }
                return null;
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// The stored colour and sizes must be read after InitializeComponent so they hold the
        /// designer values rather than defaults.
        /// </summary>
        public FilterStreamControl()
        {
            InitializeComponent();

            m_BackColorDefault = this.ButtonNotable.BackColor;
            m_ControlSize = this.Size;
            m_PanelLabelFilterBoxSize = PanelLabelFilterBox.Size;
        }
        #endregion

        #region Control Events
        /// <summary>
        /// Runs once on Load: selects the first filter type, hides the clear button and applies the
        /// resize layout to the starting size.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            if (ComboBoxFilterType.Items.Count > 0)
            {
                ComboBoxFilterType.SelectedIndex = 0;
                var filter = ComboBoxFilterType.Items[0] as FilterInstance;
                // Recorded here because the selection handler only updates m_SelectedFilterType
                // when a FilterTextChanged subscriber exists; without this a later switch back to
                // the first entry could be compared against a stale value.
                if (filter != null)
                    m_SelectedFilterType = filter.Value;
            }
            ButtonClearFilter.Visible = false;
            OnResize(sender, e);
        }
        private void OnResize(object sender, EventArgs e)
        {
            // Skips layout while the baseline size is still empty (0 by 0).
            if(m_ControlSize.Width != 0 && m_ControlSize.Height != 0)
            {
                // The panel grows by the same width delta as the control and keeps its height; for
                // example a control widened from 313 to 413 gives a panel of 315 + 100 = 415.
                PanelLabelFilterBox.Size = new Size(m_PanelLabelFilterBoxSize.Width + (this.Size.Width - m_ControlSize.Width), m_PanelLabelFilterBoxSize.Height);
                // The text box takes the control width minus the combo and clear button widths; at
                // 413 with a 90-wide combo and a 19-wide clear button that is 304.
                StreamFilterText.Size = new Size(this.Width - ComboBoxFilterType.Width - ButtonClearFilter.Width, StreamFilterText.Height);
                // The clear button is placed right after the text box, at 90 + 304 = 394 in the
                // same example.
                ButtonClearFilter.Location = new System.Drawing.Point(ComboBoxFilterType.Width + StreamFilterText.Width, ButtonClearFilter.Location.Y);
            }
        }
        /// <summary>
        /// An empty Text hides the clear button and restores the panel colour; any other text shows
        /// the clear button and tints it and the panel with the selected colour. Subscribers are
        /// notified in both cases with the original event arguments.
        /// </summary>
        private void OnFilterTextChanged(object sender, EventArgs e)
        {
            if(StreamFilterText.Text.Equals(""))
            {
                ButtonClearFilter.Visible = false;
                PanelLabelFilterBox.BackColor = m_BackColorDefault;
            }
            else
            {
                ButtonClearFilter.Visible = true;
                ButtonClearFilter.BackColor = m_BackColorSelected;
                PanelLabelFilterBox.BackColor = m_BackColorSelected;
            }

            if(m_FilterTextChanged != null)
                m_FilterTextChanged(this, e);
        }
        /// <summary>
        /// Down and Return confirm the filter; marking them handled stops the text box from
        /// processing them further, while all other keys pass through untouched.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                if(m_FilterConfirmed != null)
                    m_FilterConfirmed(this, EventArgs.Empty);
                e.Handled = true;
            }
        }
        /// <summary>
        /// Clears the filter text and restores the unfiltered look, then focuses the text box and
        /// afterwards asks the parent to take focus.
        /// </summary>
        private void OnButtonClearFilterClicked(object sender, EventArgs e)
        {
            StreamFilterText.Reset();
            ButtonClearFilter.Visible = false;
            PanelLabelFilterBox.BackColor = m_BackColorDefault;
            ButtonClearFilter.Visible = false;
            this.StreamFilterText.Focus();
            this.Parent.Focus();
        }
        /// <summary>
        /// The placeholder follows every selection of a FilterInstance, but FilterTextChanged is
        /// raised, and m_SelectedFilterType updated, only when a subscriber exists and the Value
        /// differs. Example: from Value 0, picking an entry with Value 2 raises once and records 2;
        /// picking another entry with Value 2 raises nothing.
        /// </summary>
        private void OnFilterTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            int i = ComboBoxFilterType.SelectedIndex;
            if (i != -1)
            {
                var filter = ComboBoxFilterType.Items[i] as FilterInstance;
                if (filter != null)
                {
                    StreamFilterText.TextEmpty = filter.EmptyText;
                    if (m_FilterTextChanged != null && m_SelectedFilterType != filter.Value)
                    {
                        m_SelectedFilterType = filter.Value;
                        m_FilterTextChanged(this, e);
                    }
                }
            }
        }
        /// <summary>
        /// Each click handler only forwards the click with this control as sender; the button
        /// colour changes only when the host calls the matching Set...Selected method.
        /// </summary>
        private void OnButtonNotableClicked(object sender, EventArgs e)
        {
            if (m_NotableFlagClicked != null)
                m_NotableFlagClicked(this, e);
        }
        private void OnButtonWasNotableClicked(object sender, EventArgs e)
        {
            if (m_WasNotableFlagClicked != null)
                m_WasNotableFlagClicked(this, e);
        }
        private void OnButtonClosedStreamsClicked(object sender, EventArgs e)
        {
            if (m_ClosedStreamsClicked != null)
                m_ClosedStreamsClicked(this, e);
        }

        private void OnButtonNotClosedStreamsClicked(object sender, EventArgs e)
        {
            if (m_NotClosedStreamsClicked != null)
                m_NotClosedStreamsClicked(this, e);
        }

        private void OnButtonFlagGreenClicked(object sender, EventArgs e)
        {
            if (m_GreenFlagClicked != null)
                m_GreenFlagClicked(this, e);
        }
        private void OnButtonFlagYellowClicked(object sender, EventArgs e)
        {
            if (m_YellowFlagClicked != null)
                m_YellowFlagClicked(this, e);
        }
        private void OnButtonFlagRedClicked(object sender, EventArgs e)
        {
            if (m_RedFlagClicked != null)
                m_RedFlagClicked(this, e);
        }
        private void OnButtonFlagOrangeClicked(object sender, EventArgs e)
        {
            if (m_OrangeFlagClicked != null)
                m_OrangeFlagClicked(this, e);
        }
        private void OnButtonFlagPinkClicked(object sender, EventArgs e)
        {
            if (m_PinkFlagClicked != null)
                m_PinkFlagClicked(this, e);
        }
        private void OnButtonFlagPurpleClicked(object sender, EventArgs e)
        {
            if (m_PurpleFlagClicked != null)
                m_PurpleFlagClicked(this, e);
        }
        private void OnButtonFlagBlueClicked(object sender, EventArgs e)
        {
            if (m_BlueFlagClicked != null)
                m_BlueFlagClicked(this, e);
        }
        private void OnButtonFlagBlackClicked(object sender, EventArgs e)
        {
            if (m_BlackFlagClicked != null)
                m_BlackFlagClicked(this, e);
        }

        #endregion

        #region Dispose and Initialize
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterStreamControl));
            this.GroupBoxSeparator = new System.Windows.Forms.GroupBox();
            this.GroupBoxSeparator2 = new System.Windows.Forms.GroupBox();
            this.ButtonFlagBlack = new CustomControls.FlatButton();
            this.ButtonFlagBlue = new CustomControls.FlatButton();
            this.ButtonFlagPurple = new CustomControls.FlatButton();
            this.ButtonFlagPink = new CustomControls.FlatButton();
            this.ButtonFlagOrange = new CustomControls.FlatButton();
            this.ButtonFlagRed = new CustomControls.FlatButton();
            this.ButtonFlagYellow = new CustomControls.FlatButton();
            this.ButtonFlagGreen = new CustomControls.FlatButton();
            this.ButtonNotClosedStreams = new CustomControls.FlatButton();
            this.ButtonClosedStreams = new CustomControls.FlatButton();
            this.ButtonWasNotable = new CustomControls.FlatButton();
            this.ButtonNotable = new CustomControls.FlatButton();
            this.ComboBoxFilterType = new System.Windows.Forms.ComboBox();
            this.StreamFilterText = new CustomControls.FilterTextBox();
            this.PanelLabelFilterBox = new System.Windows.Forms.Panel();
            this.ButtonClearFilter = new CustomControls.FlatButton();
            this.PanelLabelFilterBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBoxSeparator
            // 
            this.GroupBoxSeparator.Location = new System.Drawing.Point(53, 0);
            this.GroupBoxSeparator.Margin = new System.Windows.Forms.Padding(0);
            this.GroupBoxSeparator.Name = "GroupBoxSeparator";
            this.GroupBoxSeparator.Size = new System.Drawing.Size(2, 25);
            this.GroupBoxSeparator.TabIndex = 4;
            this.GroupBoxSeparator.TabStop = false;
            this.GroupBoxSeparator.Text = "groupBox1";
            // 
            // GroupBoxSeparator2
            // 
            this.GroupBoxSeparator2.Location = new System.Drawing.Point(108, 0);
            this.GroupBoxSeparator2.Margin = new System.Windows.Forms.Padding(0);
            this.GroupBoxSeparator2.Name = "GroupBoxSeparator2";
            this.GroupBoxSeparator2.Size = new System.Drawing.Size(2, 25);
            this.GroupBoxSeparator2.TabIndex = 4;
            this.GroupBoxSeparator2.TabStop = false;
            this.GroupBoxSeparator2.Text = "groupBox2";
            // 
            // ButtonFlagBlack
            // 
            this.ButtonFlagBlack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonFlagBlack.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonFlagBlack.FlatAppearance.BorderSize = 0;
            this.ButtonFlagBlack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonFlagBlack.Image = ((System.Drawing.Image)(resources.GetObject("ButtonFlagBlack.Image")));
            this.ButtonFlagBlack.Location = new System.Drawing.Point(286, 1);
            this.ButtonFlagBlack.Name = "ButtonFlagBlack";
            this.ButtonFlagBlack.Size = new System.Drawing.Size(25, 25);
            this.ButtonFlagBlack.TabIndex = 12;
            this.ButtonFlagBlack.UseVisualStyleBackColor = true;
            this.ButtonFlagBlack.Click += new System.EventHandler(this.OnButtonFlagBlackClicked);
            // 
            // ButtonFlagBlue
            // 
            this.ButtonFlagBlue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonFlagBlue.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonFlagBlue.FlatAppearance.BorderSize = 0;
            this.ButtonFlagBlue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonFlagBlue.Image = ((System.Drawing.Image)(resources.GetObject("ButtonFlagBlue.Image")));
            this.ButtonFlagBlue.Location = new System.Drawing.Point(261, 1);
            this.ButtonFlagBlue.Name = "ButtonFlagBlue";
            this.ButtonFlagBlue.Size = new System.Drawing.Size(25, 25);
            this.ButtonFlagBlue.TabIndex = 11;
            this.ButtonFlagBlue.UseVisualStyleBackColor = true;
            this.ButtonFlagBlue.Click += new System.EventHandler(this.OnButtonFlagBlueClicked);
            // 
            // ButtonFlagPurple
            // 
            this.ButtonFlagPurple.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonFlagPurple.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonFlagPurple.FlatAppearance.BorderSize = 0;
            this.ButtonFlagPurple.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonFlagPurple.Image = ((System.Drawing.Image)(resources.GetObject("ButtonFlagPurple.Image")));
            this.ButtonFlagPurple.Location = new System.Drawing.Point(236, 1);
            this.ButtonFlagPurple.Name = "ButtonFlagPurple";
            this.ButtonFlagPurple.Size = new System.Drawing.Size(25, 25);
            this.ButtonFlagPurple.TabIndex = 10;
            this.ButtonFlagPurple.UseVisualStyleBackColor = true;
            this.ButtonFlagPurple.Click += new System.EventHandler(this.OnButtonFlagPurpleClicked);
            // 
            // ButtonFlagPink
            // 
            this.ButtonFlagPink.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonFlagPink.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonFlagPink.FlatAppearance.BorderSize = 0;
            this.ButtonFlagPink.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonFlagPink.Image = ((System.Drawing.Image)(resources.GetObject("ButtonFlagPink.Image")));
            this.ButtonFlagPink.Location = new System.Drawing.Point(211, 1);
            this.ButtonFlagPink.Name = "ButtonFlagPink";
            this.ButtonFlagPink.Size = new System.Drawing.Size(25, 25);
            this.ButtonFlagPink.TabIndex = 9;
            this.ButtonFlagPink.UseVisualStyleBackColor = true;
            this.ButtonFlagPink.Click += new System.EventHandler(this.OnButtonFlagPinkClicked);
            // 
            // ButtonFlagOrange
            // 
            this.ButtonFlagOrange.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonFlagOrange.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonFlagOrange.FlatAppearance.BorderSize = 0;
            this.ButtonFlagOrange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonFlagOrange.Image = ((System.Drawing.Image)(resources.GetObject("ButtonFlagOrange.Image")));
            this.ButtonFlagOrange.Location = new System.Drawing.Point(186, 1);
            this.ButtonFlagOrange.Name = "ButtonFlagOrange";
            this.ButtonFlagOrange.Size = new System.Drawing.Size(25, 25);
            this.ButtonFlagOrange.TabIndex = 8;
            this.ButtonFlagOrange.UseVisualStyleBackColor = true;
            this.ButtonFlagOrange.Click += new System.EventHandler(this.OnButtonFlagOrangeClicked);
            // 
            // ButtonFlagRed
            // 
            this.ButtonFlagRed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonFlagRed.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonFlagRed.FlatAppearance.BorderSize = 0;
            this.ButtonFlagRed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonFlagRed.Image = ((System.Drawing.Image)(resources.GetObject("ButtonFlagRed.Image")));
            this.ButtonFlagRed.Location = new System.Drawing.Point(161, 1);
            this.ButtonFlagRed.Name = "ButtonFlagRed";
            this.ButtonFlagRed.Size = new System.Drawing.Size(25, 25);
            this.ButtonFlagRed.TabIndex = 7;
            this.ButtonFlagRed.UseVisualStyleBackColor = true;
            this.ButtonFlagRed.Click += new System.EventHandler(this.OnButtonFlagRedClicked);
            // 
            // ButtonFlagYellow
            // 
            this.ButtonFlagYellow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonFlagYellow.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonFlagYellow.FlatAppearance.BorderSize = 0;
            this.ButtonFlagYellow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonFlagYellow.Image = ((System.Drawing.Image)(resources.GetObject("ButtonFlagYellow.Image")));
            this.ButtonFlagYellow.Location = new System.Drawing.Point(136, 1);
            this.ButtonFlagYellow.Name = "ButtonFlagYellow";
            this.ButtonFlagYellow.Size = new System.Drawing.Size(25, 25);
            this.ButtonFlagYellow.TabIndex = 6;
            this.ButtonFlagYellow.UseVisualStyleBackColor = true;
            this.ButtonFlagYellow.Click += new System.EventHandler(this.OnButtonFlagYellowClicked);
            // 
            // ButtonFlagGreen
            // 
            this.ButtonFlagGreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonFlagGreen.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonFlagGreen.FlatAppearance.BorderSize = 0;
            this.ButtonFlagGreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonFlagGreen.Image = ((System.Drawing.Image)(resources.GetObject("ButtonFlagGreen.Image")));
            this.ButtonFlagGreen.Location = new System.Drawing.Point(111, 1);
            this.ButtonFlagGreen.Name = "ButtonFlagGreen";
            this.ButtonFlagGreen.Size = new System.Drawing.Size(25, 25);
            this.ButtonFlagGreen.TabIndex = 5;
            this.ButtonFlagGreen.UseVisualStyleBackColor = true;
            this.ButtonFlagGreen.Click += new System.EventHandler(this.OnButtonFlagGreenClicked);
            // 
            // ButtonNotClosedStreams
            // 
            this.ButtonNotClosedStreams.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonNotClosedStreams.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonNotClosedStreams.FlatAppearance.BorderSize = 0;
            this.ButtonNotClosedStreams.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonNotClosedStreams.Image = ((System.Drawing.Image)(resources.GetObject("ButtonNotClosedStreams.Image")));
            this.ButtonNotClosedStreams.Location = new System.Drawing.Point(81, 1);
            this.ButtonNotClosedStreams.Name = "ButtonNotClosedStreams";
            this.ButtonNotClosedStreams.Size = new System.Drawing.Size(25, 25);
            this.ButtonNotClosedStreams.TabIndex = 3;
            this.ButtonNotClosedStreams.UseVisualStyleBackColor = true;
            this.ButtonNotClosedStreams.Click += new System.EventHandler(this.OnButtonNotClosedStreamsClicked);
            // 
            // ButtonClosedStreams
            // 
            this.ButtonClosedStreams.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonClosedStreams.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonClosedStreams.FlatAppearance.BorderSize = 0;
            this.ButtonClosedStreams.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonClosedStreams.Image = ((System.Drawing.Image)(resources.GetObject("ButtonClosedStreams.Image")));
            this.ButtonClosedStreams.Location = new System.Drawing.Point(56, 1);
            this.ButtonClosedStreams.Name = "ButtonClosedStreams";
            this.ButtonClosedStreams.Size = new System.Drawing.Size(25, 25);
            this.ButtonClosedStreams.TabIndex = 3;
            this.ButtonClosedStreams.UseVisualStyleBackColor = true;
            this.ButtonClosedStreams.Click += new System.EventHandler(this.OnButtonClosedStreamsClicked);
            // 
            // ButtonWasNotable
            // 
            this.ButtonWasNotable.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonWasNotable.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonWasNotable.FlatAppearance.BorderSize = 0;
            this.ButtonWasNotable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonWasNotable.Image = ((System.Drawing.Image)(resources.GetObject("ButtonWasNotable.Image")));
            this.ButtonWasNotable.Location = new System.Drawing.Point(26, 1);
            this.ButtonWasNotable.Name = "ButtonWasNotable";
            this.ButtonWasNotable.Size = new System.Drawing.Size(25, 25);
            this.ButtonWasNotable.TabIndex = 3;
            this.ButtonWasNotable.UseVisualStyleBackColor = true;
            this.ButtonWasNotable.Click += new System.EventHandler(this.OnButtonWasNotableClicked);
            // 
            // ButtonNotable
            // 
            this.ButtonNotable.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonNotable.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonNotable.FlatAppearance.BorderSize = 0;
            this.ButtonNotable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonNotable.Image = ((System.Drawing.Image)(resources.GetObject("ButtonNotable.Image")));
            this.ButtonNotable.Location = new System.Drawing.Point(1, 1);
            this.ButtonNotable.Name = "ButtonNotable";
            this.ButtonNotable.Size = new System.Drawing.Size(25, 25);
            this.ButtonNotable.TabIndex = 2;
            this.ButtonNotable.UseVisualStyleBackColor = true;
            this.ButtonNotable.Click += new System.EventHandler(this.OnButtonNotableClicked);
            // 
            // ComboBoxFilterType
            // 
            this.ComboBoxFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxFilterType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxFilterType.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxFilterType.FormattingEnabled = true;
            this.ComboBoxFilterType.Location = new System.Drawing.Point(-1, 0);
            this.ComboBoxFilterType.Name = "ComboBoxFilterType";
            this.ComboBoxFilterType.Size = new System.Drawing.Size(90, 22);
            this.ComboBoxFilterType.TabIndex = 3;
            this.ComboBoxFilterType.SelectedIndexChanged += new System.EventHandler(this.OnFilterTypeSelectedIndexChanged);
            // 
            // StreamFilterText
            // 
            this.StreamFilterText.AutoSize = false;
            this.StreamFilterText.BackColorNoneEmpty = System.Drawing.Color.LightBlue;
            this.StreamFilterText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.StreamFilterText.ForeColor = System.Drawing.Color.Gray;
            this.StreamFilterText.Location = new System.Drawing.Point(91, 4);
            this.StreamFilterText.Name = "StreamFilterText";
            this.StreamFilterText.Size = new System.Drawing.Size(149, 18);
            this.StreamFilterText.TabIndex = 1;
            this.StreamFilterText.Text = "<Filter>";
            this.StreamFilterText.TextColorEmpty = System.Drawing.Color.Gray;
            this.StreamFilterText.TextEmpty = "<Filter Streams>";
            this.StreamFilterText.FilterTextChanged += new System.EventHandler(this.OnFilterTextChanged);
            this.StreamFilterText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // PanelLabelFilterBox
            // 
            this.PanelLabelFilterBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelLabelFilterBox.Controls.Add(this.ButtonClearFilter);
            this.PanelLabelFilterBox.Controls.Add(this.ComboBoxFilterType);
            this.PanelLabelFilterBox.Controls.Add(this.StreamFilterText);
            this.PanelLabelFilterBox.Location = new System.Drawing.Point(-1, 32);
            this.PanelLabelFilterBox.Name = "PanelLabelFilterBox";
            this.PanelLabelFilterBox.Size = new System.Drawing.Size(315, 23);
            this.PanelLabelFilterBox.TabIndex = 13;
            // 
            // ButtonClearFilter
            // 
            this.ButtonClearFilter.BackColor = System.Drawing.SystemColors.Window;
            this.ButtonClearFilter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonClearFilter.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonClearFilter.FlatAppearance.BorderSize = 0;
            this.ButtonClearFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonClearFilter.Image = ((System.Drawing.Image)(resources.GetObject("ButtonClearFilter.Image")));
            this.ButtonClearFilter.Location = new System.Drawing.Point(294, 1);
            this.ButtonClearFilter.Name = "ButtonClearFilter";
            this.ButtonClearFilter.Size = new System.Drawing.Size(19, 19);
            this.ButtonClearFilter.TabIndex = 14;
            this.ButtonClearFilter.UseVisualStyleBackColor = false;
            this.ButtonClearFilter.Click += new System.EventHandler(this.OnButtonClearFilterClicked);
            // 
            // FilterStreamControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.PanelLabelFilterBox);
            this.Controls.Add(this.ButtonFlagBlack);
            this.Controls.Add(this.ButtonFlagBlue);
            this.Controls.Add(this.ButtonFlagPurple);
            this.Controls.Add(this.ButtonFlagPink);
            this.Controls.Add(this.ButtonFlagOrange);
            this.Controls.Add(this.ButtonFlagRed);
            this.Controls.Add(this.ButtonFlagYellow);
            this.Controls.Add(this.ButtonFlagGreen);
            this.Controls.Add(this.GroupBoxSeparator2);
            this.Controls.Add(this.ButtonNotClosedStreams);
            this.Controls.Add(this.ButtonClosedStreams);
            this.Controls.Add(this.GroupBoxSeparator);
            this.Controls.Add(this.ButtonWasNotable);
            this.Controls.Add(this.ButtonNotable);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FilterStreamControl";
            this.Size = new System.Drawing.Size(313, 53);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Resize += new System.EventHandler(this.OnResize);
            this.PanelLabelFilterBox.ResumeLayout(false);
            this.PanelLabelFilterBox.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Child controls created in InitializeComponent; the FlatButtons are the ones recoloured
        /// by the Set...Selected methods and by Reset.
        /// </summary>
        private CustomControls.FlatButton ButtonNotable;
        private CustomControls.FlatButton ButtonWasNotable;
        private System.Windows.Forms.GroupBox GroupBoxSeparator;
        private CustomControls.FlatButton ButtonClosedStreams;
        private CustomControls.FlatButton ButtonNotClosedStreams;
        private System.Windows.Forms.GroupBox GroupBoxSeparator2;
        private CustomControls.FlatButton ButtonFlagGreen;
        private CustomControls.FlatButton ButtonFlagYellow;
        private CustomControls.FlatButton ButtonFlagRed;
        private CustomControls.FlatButton ButtonFlagOrange;
        private CustomControls.FlatButton ButtonFlagPink;
        private CustomControls.FlatButton ButtonFlagPurple;
        private CustomControls.FlatButton ButtonFlagBlue;
        private CustomControls.FlatButton ButtonFlagBlack;
        /// <summary>
        /// Its FilterTextChanged and KeyDown events drive OnFilterTextChanged and OnKeyDown.
        /// </summary>
        private CustomControls.FilterTextBox StreamFilterText;
        /// <summary>
        /// Uses the DropDownList style, so the user can only pick entries added through
        /// AddFilterType or AddFilterTypes.
        /// </summary>
        private System.Windows.Forms.ComboBox ComboBoxFilterType;
        /// <summary>
        /// Holds the combo box, text box and clear button; its back colour signals whether filter
        /// text is present, and OnResize widens it with the control.
        /// </summary>
        private System.Windows.Forms.Panel PanelLabelFilterBox;
        private CustomControls.FlatButton ButtonClearFilter;

        #endregion
    }
}
