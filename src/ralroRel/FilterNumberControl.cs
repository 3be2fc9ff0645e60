/*
 * Shows a filter text box under a description label, with a clear button, and marks an active
 * filter by showing that button and switching the control's back color. Edits in the inner box
 * reach OnFilterTextChanged, which updates this styling and then passes the event on to
 * FilterTextChanged subscribers. SetControls places the children for single-line or two-line mode;
 * it runs on Load and whenever SingleLineMode is set. OnResize stretches the label and, when no
 * width limit is set, the text box.
 */
namespace ralroRel
{
	using CustomControls;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public partial class FilterNumberControl : UserControl
	{
		/// <summary>
		/// Backing delegate for FilterTextChanged, combined and removed by the event accessors; it
		/// is null while nobody subscribes.
		/// </summary>
		private EventHandler m_FilterTextChanged;

		private Color m_BackColorSelected = Color.LightBlue;

		/// <summary>
		/// Set in the constructor after InitializeComponent has set BackColor, and restored each
		/// time the filter becomes empty.
		/// </summary>
		private Color m_BackColorDefault;

		private bool m_SingleLineMode;

		/// <summary>
		/// Zero means no limit: OnResize then fills the width with the text box, and SetControls
		/// skips the clamp.
		/// </summary>
		private int m_TextFilterMaxWidth;

		[Category("Appearance"), Description("Back color when the button is selected"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Color BackColorSelected
		{
			get
			{
				return this.m_BackColorSelected;
			}
			set
			{
				this.m_BackColorSelected = value;
			}
		}

		[Category("Appearance"), Description("Descripive text above the filer control"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TextDescription
		{
			get
			{
				return this.LabelDescription.Text;
			}
			set
			{
				this.LabelDescription.Text = value;
			}
		}

		[Category("Appearance"), Description("Text to display when the filter field is empty"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string TextFilterEmpty
		{
			get
			{
				return this.TextBoxFilterNumber.TextEmpty;
			}
			set
			{
				this.TextBoxFilterNumber.TextEmpty = value;
			}
		}

		[Category("Behavior"), Description("Controls whether the desciptive line is show or not"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool SingleLineMode
		{
			get
			{
				return this.m_SingleLineMode;
			}
			set
			{
				this.m_SingleLineMode = value;
				// Lays the children out again at once, so the mode change shows without waiting
				// for Load.
				this.SetControls();
			}
		}

		[Category("Behavior"), Description("Limits the width of the text filter box in single line mode"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int TextFilterWidth
		{
			get
			{
				return this.m_TextFilterMaxWidth;
			}
			set
			{
				// Only stored here; it takes effect the next time SetControls or OnResize runs.
				this.m_TextFilterMaxWidth = value;
			}
		}

		[Category("Property Changed"), Description("Called when the filter text in the control changed"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public event EventHandler FilterTextChanged
		{
			add
			{
				this.m_FilterTextChanged = (EventHandler)Delegate.Combine(this.m_FilterTextChanged, value);
			}
			remove
			{
				this.m_FilterTextChanged = (EventHandler)Delegate.Remove(this.m_FilterTextChanged, value);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FilterText
		{
			get
			{
				return this.TextBoxFilterNumber.FilterText;
			}
			set
			{
				// Null or unchanged values are ignored, so repeated assignments leave the colors
				// and button alone.
				if (value != null && !value.Equals(this.TextBoxFilterNumber.FilterText))
				{
					this.TextBoxFilterNumber.FilterText = value;
					// Same empty/non-empty styling as OnFilterTextChanged.
					if (value.Equals(""))
					{
						this.ButtonClearFilter.Visible = false;
						this.BackColor = this.m_BackColorDefault;
					}
					else
					{
						this.ButtonClearFilter.Visible = true;
						this.ButtonClearFilter.BackColor = this.m_BackColorSelected;
						this.BackColor = this.m_BackColorSelected;
					}
				}
			}
		}

		public FilterNumberControl()
		{
			this.InitializeComponent();
			// Must come after InitializeComponent, otherwise the back color captured here would
			// not be the one the layout code assigns.
			this.m_BackColorDefault = this.BackColor;
		}

		private void OnLoad(object sender, EventArgs e)
		{
			this.SetControls();
			// Load starts with no filter, so the box is reset and the clear button hidden.
			this.TextBoxFilterNumber.Reset();
			this.ButtonClearFilter.Visible = false;
		}

		private void OnResize(object sender, EventArgs e)
		{
			// Only the width follows the control; the label keeps its height.
			this.LabelDescription.Size = new Size(this.Width, this.LabelDescription.Height);
			if (this.m_TextFilterMaxWidth == 0)
			{
				// Example: a control 335 wide with a 19-wide button gives a 316-wide box, and the
				// button moves to x 316.
				this.TextBoxFilterNumber.Size = new Size(this.Width - this.ButtonClearFilter.Width, this.TextBoxFilterNumber.Height);
				this.ButtonClearFilter.Location = new Point(this.TextBoxFilterNumber.Width, this.ButtonClearFilter.Location.Y);
			}
		}

		private void OnFilterTextChanged(object sender, EventArgs e)
		{
			if (this.TextBoxFilterNumber.Text.Equals(""))
			{
				this.ButtonClearFilter.Visible = false;
				this.BackColor = this.m_BackColorDefault;
			}
			else
			{
				this.ButtonClearFilter.Visible = true;
				this.ButtonClearFilter.BackColor = this.m_BackColorSelected;
				this.BackColor = this.m_BackColorSelected;
			}
			// A local copy means the delegate checked for null is the same one invoked. Handlers
			// receive the inner text box as sender.
			EventHandler eventHandler = this.m_FilterTextChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		private void OnButtonClearFilterClicked(object sender, EventArgs e)
		{
			this.TextBoxFilterNumber.Reset();
			this.TextBoxFilterNumber.Focus();
			this.ButtonClearFilter.Visible = false;
			this.BackColor = this.m_BackColorDefault;
			this.ButtonClearFilter.Visible = false;
			// Focus moves to the box and then to the parent, so the control ends up without focus;
			// Parent must not be null here.
			this.Parent.Focus();
		}

		private void SetControls()
		{
			if (!this.m_SingleLineMode)
			{
				this.LabelDescription.Visible = true;
				this.LabelDescription.Location = new Point(-1, -1);
			}
			else
			{
				// Only shrinks the box to the limit, never widens it.
				if (this.m_TextFilterMaxWidth != 0 && this.TextBoxFilterNumber.Width > this.m_TextFilterMaxWidth)
				{
					this.TextBoxFilterNumber.Size = new Size(this.m_TextFilterMaxWidth, this.TextBoxFilterNumber.Height);
				}
				this.LabelDescription.Visible = false;
				// Centers the box vertically, for example height 42 and box height 15 give y = 13.
				this.TextBoxFilterNumber.Location = new Point(0, (this.Height - this.TextBoxFilterNumber.Height) / 2);
				// The clear button sits just right of the box, at the top edge.
				this.ButtonClearFilter.Location = new Point(this.TextBoxFilterNumber.Width, 0);
			}
		}
	}
}
