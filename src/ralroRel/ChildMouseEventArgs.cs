using System;
using System.Windows.Forms;

namespace ralroRel
{
	/// <summary>
	/// Event data for a mouse action on a child control; all values are fixed at construction and
	/// read-only afterwards, and exactly one Is* flag is true per instance.
	/// </summary>
	public class ChildMouseEventArgs : EventArgs
	{
		public enum MouseAction
		{
			Click,
			DoubleClick,
			Move,
			Select,
			Leave
		}

		private MouseAction m_Action;

		public Control Child { get; private set; }
		public MouseButtons Button { get; private set; }
		public int SelectedSampleIndex { get; private set; }

		/// <summary>
		/// Each flag compares against the stored action, so adding an enum member needs a matching
		/// flag here.
		/// </summary>
		public bool IsClick		 { get { return m_Action == MouseAction.Click;		}}
		public bool IsDoubleClick    { get { return m_Action == MouseAction.DoubleClick;	}}
		public bool IsMove			 { get { return m_Action == MouseAction.Move;		}}
		public bool IsSelection	     { get { return m_Action == MouseAction.Select;		}}
		public bool IsLeave			 { get { return m_Action == MouseAction.Leave;		}}

		public ChildMouseEventArgs(Control ChildControl)
		{
			// Represents the event of mouse leaving a specific child control 

			this.Child = ChildControl;
			this.Button = MouseButtons.None;
			// -1 marks that no sample is selected when the mouse leaves.
			this.SelectedSampleIndex = -1;
			this.m_Action = MouseAction.Leave;
		}

		public ChildMouseEventArgs(Control ChildControl, MouseButtons MouseButton, int SampleIndex)
		{
			// Represents the event of mouse click over a specific child control 
			
			this.Child = ChildControl;
			this.Button = MouseButton;
			this.SelectedSampleIndex = SampleIndex;
			// Constructor without an action always reports a click.
			this.m_Action = MouseAction.Click;
		}

		public ChildMouseEventArgs(Control ChildControl, MouseButtons MouseButton, int SampleIndex, MouseAction Action)
		{
			// Represents the given mouse action over a specific child control 
			
			this.Child = ChildControl;
			this.Button = MouseButton;
			this.SelectedSampleIndex = SampleIndex;
			this.m_Action = Action;
		}
	}
}
