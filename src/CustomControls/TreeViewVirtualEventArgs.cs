/*
 * Carries the node involved in an AfterSelect notification together with how the selection
 * happened. The single-argument constructor records the action as Unknown.
 */
using System;
using System.Windows.Forms;

namespace CustomControls
{
	internal class TreeViewVirtualEventArgs: EventArgs
	{
		#region Public Members

		public TreeViewVirtualEventArgs(TreeNodeVirtual Node)
		{
			this.Node = Node;
			this.Action = TreeViewAction.Unknown;
		}

		public TreeViewVirtualEventArgs(TreeNodeVirtual Node, TreeViewAction Action)
		{
			this.Node = Node;
			this.Action = Action;
		}

		#region Properties

		public TreeViewAction Action { get; private set; }
		public TreeNodeVirtual Node { get; private set; }

		#endregion

		#endregion
	}
}
