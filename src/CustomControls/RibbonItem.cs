/*
 * Describes one ribbon entry, which can be a button, a button with a drop-down list, an image, or
 * a form made of RibbonFormItem entries, with its text, tool tip, size, font, menu items and
 * assigned Control. Clicks and menu picks come in through OnButtonClick and OnButtonMenuItem and
 * are passed to the single handlers set through ButtonClick and ButtonMenuEvent. Highlight paints
 * the control light blue and keeps its earlier color to restore. Unlike the form item, a highlight
 * set before any control exists is applied as soon as Control is assigned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace CustomControls
{
	public class RibbonItem
	{
		public enum ControlType { Button, ButtonDropDownList, Image, Form };

		private ControlType m_Type = ControlType.Button;
		private Image m_Image;
		private string m_Text = "";
		private string m_ToolTipText = "";
		private Control m_Control;
		private int m_Width = 50;
		/// <summary>
		/// Backing field for Height; with m_Width it gives a default size of 50 by 50.
		/// </summary>
		private int m_Heigth = 50;
		private string m_Name = "";
		private bool m_Highlight = false;
		private Color m_SavedBackgroundColor;
		private bool m_Enabled = true;
		private Font m_Font = new Font("Microsoft Sans Serif", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		/// <summary>
		/// Untyped list offered only through a getter, so callers add and remove entries on this
		/// one instance and cannot replace it.
		/// </summary>
		private ArrayList m_MenuItems = new ArrayList();
		private RibbonFormItem[] m_FormItems = new RibbonFormItem[] { };
		

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RibbonControl.RibbonButtonClickEvent ButtonClick
		{
			// Assignment replaces any earlier handler, so only one click receiver is kept.
			set { m_ButtonClicked = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RibbonControl.RibbonButtonMenuEvent ButtonMenuEvent
		{
			// Same single-handler rule as ButtonClick, for menu entry events.
			set { m_ButtonMenuEvent = value; }
		}
		
		private event RibbonControl.RibbonButtonClickEvent m_ButtonClicked;
		private event RibbonControl.RibbonButtonMenuEvent m_ButtonMenuEvent;


		public RibbonItem() { }


		[Category("Appearance")]
		public string ButtonText
		{
			get { return m_Text; }
			set { m_Text = value; }
		}


		[Category("Appearance")]
		public string ToolTipText
		{
			get { return m_ToolTipText; }
			set { m_ToolTipText = value; }
		}


		[Category("Appearance")]
		public ControlType Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}


		[Category("Appearance")]
		public Image Image
		{
			get { return m_Image; }
			set { m_Image = value; }
		}


		[Category("Appearance")]
		public int Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}


		[Category("Appearance")]
		public int Height
		{
			get { return m_Heigth; }
			set { m_Heigth = value; }
		}
		

		[Category("Appearance")]
		public Font Font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		 
		[Category("Data")]
		public RibbonFormItem[] FormItems
		{
			get { return m_FormItems; }
			set { m_FormItems = value; }
		}


		[Category("Design")]
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control Control
		{
			get { return m_Control; }
			set 
			{
				m_Control = value;
				// A highlight set while no control existed is applied now: the new control's own
				// back color is saved first, so setting Highlight to false later restores it.
				if (m_Highlight)
				{
					m_SavedBackgroundColor = Control.BackColor; // Save current backgroundcolor
					Control.BackColor = Color.LightBlue;
				}
			}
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
				if (m_Control != null)
				{
					// The color is saved only on a false-to-true change, so a repeated true does
					// not store light blue as the color to restore.
					if (!m_Highlight) // Previously not highlighted
						m_SavedBackgroundColor = Control.BackColor; // Save current backgroundcolor

					Control.BackColor = value ? Color.LightBlue : m_SavedBackgroundColor;
				}
				m_Highlight = value;
			}
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList MenuItems
		{
			get { return m_MenuItems; }
		}
		

		public void OnButtonClick(object sender, System.EventArgs e)
		{	
			// With no handler set, the click is ignored.
			if (m_ButtonClicked != null)	
				m_ButtonClicked(sender, e);
		}

		/// <summary>
		/// Forwards the menu event args unchanged to the handler set through ButtonMenuEvent;
		/// without one the event is dropped.
		/// </summary>
		public void OnButtonMenuItem(object sender, RibbonControlButtonMenuEventArgs e)
		{	
			if (m_ButtonMenuEvent != null)	
				m_ButtonMenuEvent(sender, e);
		}
	}
}
