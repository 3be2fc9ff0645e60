/*
 * Holds the settings for one label or text box shown in a ribbon item's form area, together with
 * the live Control once one is assigned. Highlight paints that control light blue and keeps the
 * earlier back color so it can be put back. OnTextBoxChanged passes text changes to the single
 * handler set through TextBoxChangedEvent, but only when the text differs from the last text
 * passed on or set through Text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
	public class RibbonFormItem
	{
		public enum FormControlType { Label, TextBox };

		private FormControlType m_Type = FormControlType.Label;
		private string m_Name = "";
		private string m_Text = "";
		private string m_TextBoxEmptyText = "";
		/// <summary>
		/// Baseline for change detection: the last text either forwarded by OnTextBoxChanged or
		/// assigned through Text.
		/// </summary>
		private string m_LastNotifyText = "";
		private Control m_Control;
		private Point m_Location = new Point(0, 0);
		private Size m_Size = new Size(100, 13);
		private HorizontalAlignment m_TextAlign = HorizontalAlignment.Left;
		private Font m_Font = new Font("Microsoft Sans Serif", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		private bool m_Focus = false;
		private Color m_ForegroundColor;
		private bool m_Enabled = true;
		private bool m_Highlight = false;
		private Color m_SavedBackgroundColor;


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RibbonControl.RibbonTextBoxChangedEvent TextBoxChangedEvent
		{
			// Plain assignment replaces any handler already held, so only one receiver is kept;
			// there is no getter.
			set { m_TextBoxChanged = value; }
		}

		private event RibbonControl.RibbonTextBoxChangedEvent m_TextBoxChanged;


		public RibbonFormItem() { }


		[Category("Design")]
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}


		[Category("Appearance")]
		public string Text
		{
			get { return m_Text; }
			// Also resets the notification baseline, so a later change event carrying this same
			// text is not forwarded.
			set { m_Text = value; m_LastNotifyText = value; }
		}


		[Category("Appearance")]
		public string TextBoxEmptyText
		{
			get { return m_TextBoxEmptyText; }
			set { m_TextBoxEmptyText = value; }
		}


		[Category("Appearance")]
		public FormControlType Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}


		[Category("Appearance")]
		public Font Font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}


		[Category("Appearance")]
		public HorizontalAlignment TextAlign
		{
			get { return m_TextAlign; }
			set { m_TextAlign = value; }
		}


		[Category("Layout")]
		public Point Location
		{
			get { return m_Location; }
			set { m_Location = value; }
		}


		[Category("Layout")]
		public Size Size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control Control
		{
			get { return m_Control; }
			set { m_Control = value; }
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Focus
		{
			get { return m_Focus; }
			set { m_Focus = value; }
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color ForegroundColor
		{
			get { return m_ForegroundColor; }
			set { m_ForegroundColor = value; }
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Highlight
		{
			get { return m_Highlight; }
			set
			{
				// With no control assigned only the flag is stored and no color changes; assigning
				// Control later does not apply it.
				if (m_Control != null)
				{
					// The color is saved only on a false-to-true change, so setting true twice
					// does not overwrite it with light blue. Example: white back color, set true
					// saves white and paints light blue, set true again keeps white saved, set
					// false restores white.
					if (!m_Highlight) // Previously not highlighted
						m_SavedBackgroundColor = Control.BackColor; // Save current backgroundcolor

					Control.BackColor = value ? Color.LightBlue : m_SavedBackgroundColor;
				}
				m_Highlight = value;
			}
		}


		public void OnTextBoxChanged(object sender, RibbonControlTextBoxEventArgs e)
		{
			// Example: Text is "a"; an event with "a" is dropped, one with "ab" is forwarded and
			// "ab" becomes the baseline. Without a handler the baseline still moves on.
			if (!m_LastNotifyText.Equals(e.Text) && m_TextBoxChanged != null)
				m_TextBoxChanged(sender, e);

			m_LastNotifyText = e.Text;
		}
	}
}
