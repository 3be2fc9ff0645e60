/*
 * Builds a one-row toolbar control with a notable button, eight colored flag buttons and a filter
 * button. The flag and notable buttons keep no state of their own. Each click is re-raised as one
 * of the control's public events, and the owner marks a button as selected by calling the matching
 * Set...Selected method, which only swaps its background color. The filter button builds a context
 * menu from the enable and show flags on every click. Choosing an item toggles one show flag and
 * raises FilterOptionsChanged with all three flags. OnLoad resets the filter state, so the owner's
 * filter setup only holds if it is applied after Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;

namespace ralroRel
{
    /// <summary>
    /// FilterFlagControl
    /// </summary>
    public class FilterFlagControl : System.Windows.Forms.UserControl
    {
        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public FilterFlagControl()
        {
            // InitializeComponent must run first because it creates the buttons; before it
            // ButtonFlagGreen is null and reading its BackColor would throw.
            InitializeComponent();
            // save default back color
            m_BackColorDefault = ButtonFlagGreen.BackColor;
        }
        #endregion Konstruktor

        #region Event handler
        #region Event NotableButtonClicked
        /// <summary>FilterOptionsChanged event handler</summary>
        public delegate void FilterOptionsChangedEventHandler(object sender, FilterFlagControlEventArgs e);

        /// <summary>
        /// FilterFlagControl EventArgs
        /// </summary>
        public class FilterFlagControlEventArgs : EventArgs
        {
            /// <summary>
            /// Snapshot of all three show flags taken when a filter menu item is clicked, so a
            /// handler gets the complete filter state and not only the flag that changed.
            /// </summary>
            public FilterFlagControlEventArgs(bool ShowSessions, bool ShowProxyTransactions, bool ShowProxyAuthenticationRequired)
            {
                this.ShowSessions = ShowSessions;
                this.ShowProxyTransactions = ShowProxyTransactions;
                this.ShowProxyAuthenticationRequired = ShowProxyAuthenticationRequired;
            }

            /// <summary>
            /// The setters are private, so a handler can read the snapshot but cannot change it.
            /// </summary>
            public bool ShowSessions { get; private set; }
            public bool ShowProxyTransactions { get; private set; }
            public bool ShowProxyAuthenticationRequired { get; private set; }
        }

        /// <summary>
        /// Occurs when the notable button is clicked
        /// </summary>
        [Category("Action"), Description("Occurs when the notable button is clicked"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler NotableFlagClicked
        {
            // Subscribers go into a private delegate field; the matching click handler invokes
            // that field only when it is not null.
            add { this.m_NotableFlagClicked += value; }
            remove { this.m_NotableFlagClicked -= value; }
        }
        #endregion Event NotableButtonClicked

        #region event GreenButtonClicked
        /// <summary>
        /// Occurs when the green button is clicked
        /// </summary>
        [Category("Action"), Description("Occurs when the green button is clicked"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler GreenFlagClicked
        {
            // Raised from OnButtonFlagGreenClicked with this control as sender, not the inner
            // button. The other color events below follow the same pattern.
            add { this.m_GreenFlagClicked += value; }
            remove { this.m_GreenFlagClicked -= value; }
        }
        #endregion event GreenButtonClicked

        #region event YellowButtonClicked
        /// <summary>
        /// Occurs when the yellow button is clicked
        /// </summary>
        [Category("Action"), Description("Occurs when the yellow button is clicked"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler YellowFlagClicked
        {
            add { this.m_YellowFlagClicked += value; }
            remove { this.m_YellowFlagClicked -= value; }
        }
        #endregion event YellowButtonClicked

        #region event RedButtonClicked
        /// <summary>
        /// Occurs when the red button is clicked
        /// </summary>
        [Category("Action"), Description("Occurs when the red button is clicked"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler RedFlagClicked
        {
            add { this.m_RedFlagClicked += value; }
            remove { this.m_RedFlagClicked -= value; }
        }
        #endregion event RedButtonClicked

        #region event OrangeButtonClicked
        /// <summary>
        /// Occurs when the Orange button is clicked
        /// </summary>
        [Category("Action"), Description("Occurs when the Orange button is clicked"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler OrangeFlagClicked
        {
            add { this.m_OrangeFlagClicked += value; }
            remove { this.m_OrangeFlagClicked -= value; }
        }
        #endregion event OrangeButtonClicked

        #region event PinkButtonClicked
        /// <summary>
        /// Occurs when the Pink button is clicked
        /// </summary>
        [Category("Action"), Description("Occurs when the Pink button is clicked"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler PinkFlagClicked
        {
            add { this.m_PinkFlagClicked += value; }
            remove { this.m_PinkFlagClicked -= value; }
        }
        #endregion event PinkButtonClicked

        #region event PurpleButtonClicked
        /// <summary>
        /// Occurs when the purple button is clicked
        /// </summary>
        [Category("Action"), Description("Occurs when the purple button is clicked"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler PurpleFlagClicked
        {
            add { this.m_PurpleFlagClicked += value; }
            remove { this.m_PurpleFlagClicked -= value; }
        }
        #endregion event PurpleButtonClicked

        #region event BlueButtonClicked
        /// <summary>
        /// Occurs when the blue button is clicked
        /// </summary>
        [Category("Action"), Description("Occurs when the blue button is clicked"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler BlueFlagClicked
        {
            add { this.m_BlueFlagClicked += value; }
            remove { this.m_BlueFlagClicked -= value; }
        }
        #endregion event BlueButtonClicked

        #region event BlackButtonClicked
        /// <summary>
        /// Occurs when the black button is clicked
        /// </summary>
        [Category("Action"), Description("Occurs when the black button is clicked"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler BlackFlagClicked
        {
            add { this.m_BlackFlagClicked += value; }
            remove { this.m_BlackFlagClicked -= value; }
        }
        #endregion event BlackButtonClicked

        #region event FilterChanged
        /// <summary>
        /// Occurs when the filter options changed
        /// </summary>
        [Category("Action"), Description("Occurs when the filter options changed"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event FilterOptionsChangedEventHandler FilterOptionsChanged
        {
            // Raised only from OnButtonFIlterMenuItemClicked. SetFilterOptions, Reset and OnLoad
            // change the flags without raising it.
            add { this.m_FilterOptionsChanged += value; }
            remove { this.m_FilterOptionsChanged -= value; }
        }
        #endregion event  FilterChanged

        #endregion Event handler

        #region Properties
        /// <summary>
        /// A new color only shows up on the next Set...Selected(true) call; buttons that are
        /// already highlighted keep the previous color until they are set again.
        /// </summary>
        [Category("Appearance"), Description("Back color when the button is selected"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackColorSelected { get { return m_BackColorSelected; } set { m_BackColorSelected = value; } }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Set the notable flag is enabled or disabled
        /// </summary>
        /// <param name="Set">true if the flag is enabled</param>
        public void SetNotableFlagSelected(bool Set)
        {
            // Selection exists only as a background color: true paints m_BackColorSelected and
            // false paints the default color captured from the green button in the constructor.
            // Nothing records the state, so callers have to track it themselves.
            ButtonNotable.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }

        /// <summary>
        /// Set the green flag is enabled or disabled
        /// </summary>
        /// <param name="Set">true if the flag is enabled</param>
        public void SetGreenFlagSelected(bool Set)
        {
            // Same rule as the notable button; the deselected color comes from this button itself,
            // because the constructor captured it here.
            ButtonFlagGreen.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }

        /// <summary>
        /// Set the yellow flag is enabled or disabled
        /// </summary>
        /// <param name="Set">true if the flag is enabled</param>
        public void SetYellowFlagSelected(bool Set)
        {
            ButtonFlagYellow.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }

        /// <summary>
        /// Set the red flag is enabled or disabled
        /// </summary>
        /// <param name="Set">true if the flag is enabled</param>
        public void SetRedFlagSelected(bool Set)
        {
            ButtonFlagRed.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }

        /// <summary>
        /// Set the orange flag is enabled or disabled
        /// </summary>
        /// <param name="Set">true if the flag is enabled</param>
        public void SetOrangeFlagSelected(bool Set)
        {
            ButtonFlagOrange.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }

        /// <summary>
        /// Set the pink flag is enabled or disabled
        /// </summary>
        /// <param name="Set">true if the flag is enabled</param>
        public void SetPinkFlagSelected(bool Set)
        {
            ButtonFlagPink.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }

        /// <summary>
        /// Set the purple flag is enabled or disabled
        /// </summary>
        /// <param name="Set">true if the flag is enabled</param>
        public void SetPurpleFlagSelected(bool Set)
        {
            ButtonFlagPurple.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }

        /// <summary>
        /// Set the blue flag is enabled or disabled
        /// </summary>
        /// <param name="Set">true if the flag is enabled</param>
        public void SetBlueFlagSelected(bool Set)
        {
            ButtonFlagBlue.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }

        /// <summary>
        /// Set the black flag is enabled or disabled
        /// </summary>
        /// <param name="Set">true if the flag is enabled</param>
        public void SetBlackFlagSelected(bool Set)
        {
            // The last of the nine per-button setters that Reset calls with false.
            ButtonFlagBlack.BackColor = Set ? m_BackColorSelected : m_BackColorDefault;
        }

        /// <summary>
        /// Decides which categories get an entry in the filter menu and whether the filter button
        /// can be clicked at all. It does not change the show flags.
        /// </summary>
        public void SetButtonFilterEnable(bool EnableSessions, bool EnableProxyTransactions, bool EnableProxyAuthenticationRequired)
        {
            m_EnableSessions = EnableSessions;
            m_EnableProxyTransactions = EnableProxyTransactions;
            m_EnableProxyAuthenticationRequired = EnableProxyAuthenticationRequired;

            // The button is only enabled when proxy transactions are enabled together with at
            // least one of the other two categories. For example, (true, true, false) and (false,
            // true, true) both enable it, while (true, false, true) leaves it disabled.
            ButtonFilter.Enabled = (m_EnableSessions && m_EnableProxyTransactions) || (m_EnableProxyTransactions && m_EnableProxyAuthenticationRequired);
        }

        /// <summary>
        /// Only stores the flags, which control the menu labels and item enablement the next time
        /// the menu is opened; it does not raise FilterOptionsChanged.
        /// </summary>
        public void SetFilterOptions(bool ShowSessions, bool ShowProxyTransactions, bool ShowProxyAuthenticationRequired)
        {
            m_ShowSessions = ShowSessions;
            m_ShowProxyTransactions = ShowProxyTransactions;
            m_ShowProxyAuthenticationRequired = ShowProxyAuthenticationRequired;
        }

        /// <summary>
        /// Restores the state after Load: every button is unhighlighted, the filter button is
        /// disabled and all categories are shown. No events are raised.
        /// </summary>
        public void Reset() 
        {
            SetNotableFlagSelected(false);
            SetGreenFlagSelected(false);
            SetYellowFlagSelected(false);
            SetRedFlagSelected(false);
            SetOrangeFlagSelected(false);
            SetPinkFlagSelected(false);
            SetPurpleFlagSelected(false);
            SetBlueFlagSelected(false);
            SetBlackFlagSelected(false);
            SetButtonFilterEnable(false, false, false);
            SetFilterOptions(true, true, true);
        }
        #endregion Methods

        #region Private Methoden
        /// <summary>
        /// Behandelt the Load event of the FilterFlagControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnLoad(object sender, EventArgs e)
        {
            // Re-runs the resize handling and then applies the same filter defaults as Reset.
            // Because Load fires after construction, any SetButtonFilterEnable or SetFilterOptions
            // call made before the control is first shown gets overwritten here.
            OnResize(sender, e);
            SetButtonFilterEnable(false, false, false);
            SetFilterOptions(true, true, true);
        }

        /// <summary>
        /// Behandelt the Resize event of the FilterFlagControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnResize(object sender, EventArgs e)
        {
        }
        #endregion Private Methoden

        #region Button events
        /// <summary>
        /// Behandelt the Click event of the notable button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonNotableClicked(object sender, EventArgs e)
        {
            // Null check so that a click with no subscribers does nothing. The button's EventArgs
            // is passed on unchanged, and the control replaces the button as sender.
            if (m_NotableFlagClicked != null)
            {
                m_NotableFlagClicked(this, e);
            }
        }

        /// <summary>
        /// Behandelt the Click event of the green flag button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonFlagGreenClicked(object sender, EventArgs e)
        {
            // Same forwarding pattern as the notable handler; the remaining color handlers below
            // repeat it for their own events.
            if (m_GreenFlagClicked != null)
            {
                m_GreenFlagClicked(this, e);
            }
        }

        /// <summary>
        /// Behandelt the Click event of the yellow flag button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonFlagYellowClicked(object sender, EventArgs e)
        {
            if (m_YellowFlagClicked != null)
            {
                m_YellowFlagClicked(this, e);
            }
        }

        /// <summary>
        /// Behandelt the Click event of the red flag button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonFlagRedClicked(object sender, EventArgs e)
        {
            if (m_RedFlagClicked != null)
            {
                m_RedFlagClicked(this, e);
            }
        }

        /// <summary>
        /// Behandelt the Click event of the orange flag button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonFlagOrangeClicked(object sender, EventArgs e)
        {
            if (m_OrangeFlagClicked != null)
            {
                m_OrangeFlagClicked(this, e);
            }
        }

        /// <summary>
        /// Behandelt the Click event of the pink flag button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonFlagPinkClicked(object sender, EventArgs e)
        {
            if (m_PinkFlagClicked != null)
            {
                m_PinkFlagClicked(this, e);
            }
        }

        /// <summary>
        /// Behandelt the Click event of the purple flag button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonFlagPurpleClicked(object sender, EventArgs e)
        {
            if (m_PurpleFlagClicked != null)
            {
                m_PurpleFlagClicked(this, e);
            }
        }

        /// <summary>
        /// Behandelt the Click event of the blue flag button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonFlagBlueClicked(object sender, EventArgs e)
        {
            if (m_BlueFlagClicked != null)
            {
                m_BlueFlagClicked(this, e);
            }
        }

        /// <summary>
        /// Behandelt the Click event of the black flag button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnButtonFlagBlackClicked(object sender, EventArgs e)
        {
            // The last of the nine click forwarders; it raises BlackFlagClicked.
            if (m_BlackFlagClicked != null)
            {
                m_BlackFlagClicked(this, e);
            }
        }

        /// <summary>
        /// A new menu is built on every click, so the labels and enabled states always reflect the
        /// current fields. Only categories whose enable flag is set get an entry.
        /// </summary>
        private void OnButtonFilterClicked(object sender, EventArgs e)
        {
            ContextMenuStrip ContextStrip = new System.Windows.Forms.ContextMenuStrip();
            ToolStripItem MenuEntry;
            if (m_EnableSessions)
            {
                // The label describes the action, not the state: while sessions are shown the item
                // offers to hide them, and the other way round.
                MenuEntry = new System.Windows.Forms.ToolStripMenuItem(m_ShowSessions ? Properties.Resources.ContextMenuFilterHideSessions : Properties.Resources.ContextMenuFilterShowSessions);
                MenuEntry.Tag = m_ContextMenuTagSession;
                // The sessions item can be used only while proxy transactions are shown. Together
                // with the rules for the other two items, this means the last shown category can
                // never be hidden. With sessions shown and the other two hidden, only the proxy
                // transactions item is usable.
                MenuEntry.Enabled = m_ShowProxyTransactions;
                ContextStrip.Items.Add(MenuEntry);
            }

            if (m_EnableProxyTransactions)
            {
                MenuEntry = new System.Windows.Forms.ToolStripMenuItem(m_ShowProxyTransactions ? Properties.Resources.ContextMenuFilterHideProxyTransactions : Properties.Resources.ContextMenuFilterShowProxyTransactions);
                MenuEntry.Tag = m_ContextMenuTagProxyTransaction;
                // The proxy transactions item stays usable while sessions or
                // authentication-required entries are shown. When both are hidden, proxy
                // transactions are the only visible category and their item is disabled.
                MenuEntry.Enabled = m_ShowSessions || m_ShowProxyAuthenticationRequired;
                ContextStrip.Items.Add(MenuEntry);
            }

            if (m_EnableProxyAuthenticationRequired)
            {
                MenuEntry = new System.Windows.Forms.ToolStripMenuItem(m_ShowProxyAuthenticationRequired ? Properties.Resources.ContextMenuFilterHideProxyAuthenticationRequired : Properties.Resources.ContextMenuFilterShowProxyAuthenticationRequired);
                // The tags 0, 1 and 2 are how OnButtonFIlterMenuItemClicked tells the items apart,
                // because the label texts change with the state.
                MenuEntry.Tag = m_ContextMenuTagProxyAuthenticationRequired;
                // Mirrors the sessions item: this item can only be toggled while proxy
                // transactions are shown.
                MenuEntry.Enabled = m_ShowProxyTransactions;
                ContextStrip.Items.Add(MenuEntry);
            }

            // The handler is attached to the new strip only, so each menu instance reports its own
            // click once.
            ContextStrip.ItemClicked += new ToolStripItemClickedEventHandler(OnButtonFIlterMenuItemClicked);
            // The point is in this control's coordinates: the button's left edge, directly below
            // it. With the designer layout that is (233, 25).
            ContextStrip.Show(this, new Point(ButtonFilter.Location.X, ButtonFilter.Location.Y + ButtonFilter.Height));
        }

        /// <summary>
        /// Flips exactly one show flag, picked by the clicked item's tag, and then publishes all
        /// three flags.
        /// </summary>
        void OnButtonFIlterMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Tag holds a boxed int, so Equals compares the values. If no tag matches, no flag
            // changes but the event is still raised.
            if (e.ClickedItem.Tag.Equals(m_ContextMenuTagSession))
            {
                m_ShowSessions = !m_ShowSessions;
            }
            else if (e.ClickedItem.Tag.Equals(m_ContextMenuTagProxyTransaction))
            {
                m_ShowProxyTransactions = !m_ShowProxyTransactions;
            }
            else if (e.ClickedItem.Tag.Equals(m_ContextMenuTagProxyAuthenticationRequired))
            {
                m_ShowProxyAuthenticationRequired = !m_ShowProxyAuthenticationRequired;
            }

            // The event args are built after the toggle, so handlers see the new state. Example:
            // clicking "hide sessions" while all three are shown delivers (false, true, true).
            if (null != m_FilterOptionsChanged)
            {
                m_FilterOptionsChanged(this, new FilterFlagControlEventArgs(m_ShowSessions, m_ShowProxyTransactions, m_ShowProxyAuthenticationRequired));
            }
        }
        #endregion Button events 

        #region System
        /// <summary>
        /// Disposes the designer container when called from Dispose() and then lets the base class
        /// release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion System

        #region Private Attribute
        /// <summary>
        /// Temporary value only; the constructor replaces it with the green button's back color
        /// once the buttons exist.
        /// </summary>
        private Color m_BackColorDefault = new System.Drawing.Color();
        /// <summary>
        /// Highlight color for selected buttons until BackColorSelected is changed.
        /// </summary>
        private Color m_BackColorSelected = System.Drawing.Color.LightBlue;

        /// <summary>
        /// The enable flags start true, but OnLoad sets all three to false, so the owner has to
        /// call SetButtonFilterEnable after Load for the filter menu to have entries.
        /// </summary>
        private bool m_EnableSessions = true;
        private bool m_EnableProxyTransactions = true;
        private bool m_EnableProxyAuthenticationRequired = true;
        /// <summary>
        /// The show flags start true, and OnLoad and Reset set them back to true. Only menu clicks
        /// and SetFilterOptions change them.
        /// </summary>
        private bool m_ShowSessions = true;
        private bool m_ShowProxyTransactions = true;
        private bool m_ShowProxyAuthenticationRequired = true;
        /// <summary>
        /// The three tags have to stay distinct, because the menu click handler picks which flag to
        /// toggle by comparing them.
        /// </summary>
        private int m_ContextMenuTagSession = 0;
        private int m_ContextMenuTagProxyTransaction = 1;
        private int m_ContextMenuTagProxyAuthenticationRequired = 2;
        /// <summary>NotableButtonClicked event</summary>
        private EventHandler m_NotableFlagClicked;
        /// <summary>GreenButtonClicked event</summary>
        private EventHandler m_GreenFlagClicked;
        /// <summary>YellowButtonClicked event</summary>
        private EventHandler m_YellowFlagClicked;
        /// <summary>RedButtonClicked event</summary>
        private EventHandler m_RedFlagClicked;
        /// <summary>OrangeButtonClicked event</summary>
        private EventHandler m_OrangeFlagClicked;
        /// <summary>PinkButtonClicked event</summary>
        private EventHandler m_PinkFlagClicked;
        /// <summary>PurpleButtonClicked event</summary>
        private EventHandler m_PurpleFlagClicked;
        /// <summary>BlueButtonClicked event</summary>
        private EventHandler m_BlueFlagClicked;
        /// <summary>BlackButtonClicked event</summary>
        private EventHandler m_BlackFlagClicked;
        /// <summary>FilterChanged event</summary>
        private FilterOptionsChangedEventHandler m_FilterOptionsChanged;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows.Forms-Controls
        /// <summary>
        /// The designer lays these out left to right in 25-pixel steps: notable at x 0, a separator
        /// at 27, the colored flags from 29 to 204, a second separator at 231 and the filter button
        /// at 233, in a control 260 pixels wide.
        /// </summary>
        private FlatButton ButtonNotable;
        private System.Windows.Forms.GroupBox GroupBoxSeparator;
        private FlatButton ButtonFlagGreen;
        private FlatButton ButtonFlagYellow;
        private FlatButton ButtonFlagRed;
        private FlatButton ButtonFlagOrange;
        private FlatButton ButtonFlagPink;
        private FlatButton ButtonFlagPurple;
        private FlatButton ButtonFlagBlue;
        private FlatButton ButtonFlagBlack;
        private System.Windows.Forms.GroupBox GroupBoxSeparator2;
        /// <summary>
        /// Its Enabled state is set only by SetButtonFilterEnable, which OnLoad and Reset call with
        /// all false.
        /// </summary>
        private FlatButton ButtonFilter;
        #endregion Windows.Forms-Controls
        #endregion Private Attribute

        #region Windows
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterStreamControl));
            this.ButtonFilter = new CustomControls.FlatButton();
            this.GroupBoxSeparator2 = new System.Windows.Forms.GroupBox();
            this.ButtonFlagBlack = new CustomControls.FlatButton();
            this.ButtonFlagBlue = new CustomControls.FlatButton();
            this.ButtonFlagPurple = new CustomControls.FlatButton();
            this.ButtonFlagPink = new CustomControls.FlatButton();
            this.ButtonFlagOrange = new CustomControls.FlatButton();
            this.ButtonFlagRed = new CustomControls.FlatButton();
            this.ButtonFlagYellow = new CustomControls.FlatButton();
            this.ButtonFlagGreen = new CustomControls.FlatButton();
            this.GroupBoxSeparator = new System.Windows.Forms.GroupBox();
            this.ButtonNotable = new CustomControls.FlatButton();
            this.SuspendLayout();
            // 
            // ButtonFilter
            // 
            this.ButtonFilter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonFilter.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonFilter.FlatAppearance.BorderSize = 0;
            this.ButtonFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonFilter.Image = global::ralroRel.Properties.Resources.SessionFilter;
            this.ButtonFilter.Location = new System.Drawing.Point(233, 0);
            this.ButtonFilter.Name = "ButtonFilter";
            this.ButtonFilter.Size = new System.Drawing.Size(25, 25);
            this.ButtonFilter.TabIndex = 12;
            this.ButtonFilter.UseVisualStyleBackColor = true;
            this.ButtonFilter.Click += new System.EventHandler(this.OnButtonFilterClicked);
            // 
            // GroupBoxSeparator2
            // 
            this.GroupBoxSeparator2.Location = new System.Drawing.Point(231, 0);
            this.GroupBoxSeparator2.Margin = new System.Windows.Forms.Padding(0);
            this.GroupBoxSeparator2.Name = "GroupBoxSeparator";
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
            this.ButtonFlagBlack.Location = new System.Drawing.Point(204, 0);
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
            this.ButtonFlagBlue.Location = new System.Drawing.Point(179, 0);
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
            this.ButtonFlagPurple.Location = new System.Drawing.Point(154, 0);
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
            this.ButtonFlagPink.Location = new System.Drawing.Point(129, 0);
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
            this.ButtonFlagOrange.Location = new System.Drawing.Point(104, 0);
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
            this.ButtonFlagRed.Location = new System.Drawing.Point(79, 0);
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
            this.ButtonFlagYellow.Location = new System.Drawing.Point(54, 0);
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
            this.ButtonFlagGreen.Location = new System.Drawing.Point(29, 0);
            this.ButtonFlagGreen.Name = "ButtonFlagGreen";
            this.ButtonFlagGreen.Size = new System.Drawing.Size(25, 25);
            this.ButtonFlagGreen.TabIndex = 5;
            this.ButtonFlagGreen.UseVisualStyleBackColor = true;
            this.ButtonFlagGreen.Click += new System.EventHandler(this.OnButtonFlagGreenClicked);
            // 
            // GroupBoxSeparator
            // 
            this.GroupBoxSeparator.Location = new System.Drawing.Point(27, 0);
            this.GroupBoxSeparator.Margin = new System.Windows.Forms.Padding(0);
            this.GroupBoxSeparator.Name = "GroupBoxSeparator";
            this.GroupBoxSeparator.Size = new System.Drawing.Size(2, 25);
            this.GroupBoxSeparator.TabIndex = 4;
            this.GroupBoxSeparator.TabStop = false;
            this.GroupBoxSeparator.Text = "groupBox1";
            // 
            // ButtonNotable
            // 
            this.ButtonNotable.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ButtonNotable.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ButtonNotable.FlatAppearance.BorderSize = 0;
            this.ButtonNotable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ButtonNotable.Image = ((System.Drawing.Image)(resources.GetObject("ButtonNotable.Image")));
            this.ButtonNotable.Location = new System.Drawing.Point(0, 0);
            this.ButtonNotable.Name = "ButtonNotable";
            this.ButtonNotable.Size = new System.Drawing.Size(25, 25);
            this.ButtonNotable.TabIndex = 2;
            this.ButtonNotable.UseVisualStyleBackColor = true;
            this.ButtonNotable.Click += new System.EventHandler(this.OnButtonNotableClicked);
            // 
            // FilterStreamControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.ButtonFilter);
            this.Controls.Add(this.GroupBoxSeparator2);
            this.Controls.Add(this.ButtonFlagBlack);
            this.Controls.Add(this.ButtonFlagBlue);
            this.Controls.Add(this.ButtonFlagPurple);
            this.Controls.Add(this.ButtonFlagPink);
            this.Controls.Add(this.ButtonFlagOrange);
            this.Controls.Add(this.ButtonFlagRed);
            this.Controls.Add(this.ButtonFlagYellow);
            this.Controls.Add(this.ButtonFlagGreen);
            this.Controls.Add(this.GroupBoxSeparator);
            this.Controls.Add(this.ButtonNotable);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FilterStreamControl";
            this.Size = new System.Drawing.Size(260, 25);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);
        }
        #endregion Windows
    }
}
