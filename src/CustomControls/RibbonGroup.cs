/*
 * Describes one group of a ribbon: its caption (exposed as Text), width, left or right alignment,
 * designer name, the RibbonItem entries it holds, and a Label that is only set in code.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CustomControls
{
	public class RibbonGroup
	{
		public enum AlignmentType{ Left, Right};

		private int m_Width;
		private RibbonGroup.AlignmentType m_Alignment = AlignmentType.Left;
		private string m_BottomText = "";
		private string m_Name = "";
		private Label m_LabelControl;
		/// <summary>
		/// Starts as an empty array rather than null, so code that loops over Items works before
		/// any are assigned.
		/// </summary>
		private RibbonItem[] m_Items = new RibbonItem[]{};
		

		public RibbonGroup(){}
		
		
		[Category("Appearance")]
		public string Text 
		{
			get{ return m_BottomText;}
			set{ m_BottomText = value;}
		}


		[Category("Appearance")]
		public int Width 
		{
			get{ return m_Width;}
			set{ m_Width = value;}
		}


		[Category("Appearance")]
		public RibbonGroup.AlignmentType Alignment
		{
			get{ return m_Alignment;}
			set{ m_Alignment = value;}
		}


		[Category("Appearance")]
		public RibbonItem[] Items
		{
			get{ return m_Items;}
			set{ m_Items = value;}
		}


		[Category("Design")]
		public string Name 
		{
			get{ return m_Name;}
			set{ m_Name = value;}
		}


		/// <summary>
		/// Hidden from the property grid and not written by the designer, unlike the other group
		/// settings.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Label LabelControl 
		{
			get{ return m_LabelControl;}
			set{ m_LabelControl = value;}
		}
	}
}
