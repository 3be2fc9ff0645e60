using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CustomControls
{
	/// <summary>
	/// Two-level tree drawn in a virtual ListViewMultiImage, after TreeViewVirtual: the visible rows
	/// are the flattened list m_Rows, in which a node is followed by its SubNodes while it is
	/// expanded, and row index equals list index. The owner fills each row's cells through
	/// NodeRetrieveVirtualItem and gives the keys that order the top-level nodes through
	/// NodeRetrieveSortItems. The first column holds the expand/collapse box; a click on it, a
	/// double click on the row, or Right/Left on the selected row expands or collapses a node.
	/// </summary>
	[ToolboxBitmap(typeof(ListView))]
	public class TreeViewConfigObject : ListViewMultiImage
	{
		#region Nodes

		/// <summary>
		/// One node: the owner's object in Tag, and its sub-nodes. Only an Expandable node with
		/// sub-nodes gets an expand box; Expanded is its state and is kept while it is in the tree.
		/// </summary>
		public class TreeNodeConfigObject
		{
			public TreeNodeConfigObject(object Tag, bool Expandable, bool Expanded)
			{
				this.Tag = Tag;
				this.Expandable = Expandable;
				this.Expanded = Expanded;
				this.SubNodes = new List<TreeNodeConfigObject>();
			}

			public object Tag { get; private set; }
			public bool Expandable { get; private set; }
			public bool Expanded { get; internal set; }
			public List<TreeNodeConfigObject> SubNodes { get; private set; }

			internal bool HasSubNodes
			{
				get { return Expandable && SubNodes.Count != 0; }
			}
		}

		/// <summary>
		/// The top-level nodes. Adding or clearing rebuilds the rows at once, unless SuspendUpdate is
		/// in effect, in which case ResumeUpdate rebuilds them.
		/// </summary>
		public class TreeNodeConfigObjectCollection : IEnumerable<TreeNodeConfigObject>
		{
			private List<TreeNodeConfigObject> m_Nodes = new List<TreeNodeConfigObject>();
			private TreeViewConfigObject m_TreeView;

			internal TreeNodeConfigObjectCollection(TreeViewConfigObject TreeView)
			{
				m_TreeView = TreeView;
			}

			public int Count
			{
				get { return m_Nodes.Count; }
			}

			public void Add(TreeNodeConfigObject Node)
			{
				m_Nodes.Add(Node);
				m_TreeView.UpdateRows();
			}

			public void Clear()
			{
				m_Nodes.Clear();
				m_TreeView.UpdateRows();
			}

			public IEnumerator<TreeNodeConfigObject> GetEnumerator()
			{
				return m_Nodes.GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		#endregion

		#region Event Args and Handlers

		/// <summary>
		/// Asks the owner for the row of the node holding Tag. NodeExpanded tells whether the node is
		/// expanded and ObjectComment whether the label column shows comments instead of names.
		/// The owner sets Item; without it the row stays empty.
		/// </summary>
		public class NodeRetrieveVirtualItemEventArgs : EventArgs
		{
			public NodeRetrieveVirtualItemEventArgs(object Tag, bool NodeExpanded, bool ObjectComment)
			{
				this.Tag = Tag;
				this.NodeExpanded = NodeExpanded;
				this.ObjectComment = ObjectComment;
			}

			public object Tag { get; private set; }
			public bool NodeExpanded { get; private set; }
			public bool ObjectComment { get; private set; }
			public ListViewItem Item { get; set; }
		}

		/// <summary>
		/// Asks the owner for the keys of a top-level node: Sort, then Name. The label shown (name or
		/// comment, after ObjectComment) belongs in Name, so the order follows what is displayed.
		/// </summary>
		public class NodeRetrieveSortItemsEventArgs : EventArgs
		{
			public NodeRetrieveSortItemsEventArgs(object Tag, bool ObjectComment)
			{
				this.Tag = Tag;
				this.ObjectComment = ObjectComment;
			}

			public object Tag { get; private set; }
			public bool ObjectComment { get; private set; }
			public string Sort { get; set; }
			public string Name { get; set; }
		}

		public delegate void NodeRetrieveVirtualItemEventHandler(object sender, NodeRetrieveVirtualItemEventArgs e);
		public delegate void NodeRetrieveSortItemsEventHandler(object sender, NodeRetrieveSortItemsEventArgs e);

		#endregion

		private const int m_ExpandBoxCellWidth = 16;
		private List<TreeNodeConfigObject> m_Rows = new List<TreeNodeConfigObject>();
		private bool m_UpdateSuspended;
		private bool m_ObjectComment;

		public TreeViewConfigObject()
		{
			this.VirtualMode = true;
			this.VirtualListSize = 0;
			this.Nodes = new TreeNodeConfigObjectCollection(this);
		}

		#region Public Members

		[Category("Behavior")]
		[Description("Occurs when the row of a node is needed")]
		public event NodeRetrieveVirtualItemEventHandler NodeRetrieveVirtualItem;

		[Category("Behavior")]
		[Description("Occurs when the sort keys of a top-level node are needed")]
		public event NodeRetrieveSortItemsEventHandler NodeRetrieveSortItems;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeNodeConfigObjectCollection Nodes { get; private set; }

		/// <summary>
		/// Whether the label column shows the objects' comments instead of their names. Setting it
		/// orders the rows anew.
		/// </summary>
		[Category("Appearance")]
		[Description("Shows the comments instead of the names")]
		[DefaultValue(false)]
		public bool ObjectComment
		{
			get { return m_ObjectComment; }
			set
			{
				m_ObjectComment = value;
				UpdateRows();
				Invalidate();
			}
		}

		/// <summary>
		/// The Tags of the selected rows. Setting it selects the visible rows whose Tag is in the
		/// array and no others; a selection that is already so is left untouched.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object[] SelectedObjects
		{
			get
			{
				List<object> Selected = new List<object>();
				foreach (int Index in SelectedIndices)
				{
					if (Index < m_Rows.Count)
						Selected.Add(m_Rows[Index].Tag);
				}
				return Selected.ToArray();
			}
			set
			{
				List<int> Indices = new List<int>();
				for (int Index = 0; value != null && Index < m_Rows.Count; Index++)
				{
					if (Array.IndexOf(value, m_Rows[Index].Tag) >= 0)
						Indices.Add(Index);
				}
				if (Indices.SequenceEqual(SelectedIndices.Cast<int>().OrderBy(Index => Index)))
					return;
				SelectedIndices.Clear();
				foreach (int Index in Indices)
					SelectedIndices.Add(Index);
			}
		}

		public void ClearSelection()
		{
			SelectedIndices.Clear();
		}

		/// <summary>
		/// Adds the visible row whose Tag is the given object to the selection.
		/// </summary>
		public void Select(object Tag)
		{
			int Index = m_Rows.FindIndex(Node => Node.Tag == Tag);
			if (Index >= 0)
				SelectedIndices.Add(Index);
		}

		/// <summary>
		/// Holds the rows as they are while the nodes are rebuilt.
		/// </summary>
		public void SuspendUpdate()
		{
			m_UpdateSuspended = true;
			BeginUpdate();
		}

		/// <summary>
		/// Rebuilds the rows from the nodes and shows them.
		/// </summary>
		public void ResumeUpdate()
		{
			m_UpdateSuspended = false;
			UpdateRows();
			EndUpdate();
			Invalidate();
		}

		#endregion

		#region Rows

		/// <summary>
		/// Orders the top-level nodes by the owner's keys, Sort and then Name, and lists each
		/// followed by its sub-nodes when it is expanded. Nodes with equal keys keep their order.
		/// </summary>
		private void UpdateRows()
		{
			if (m_UpdateSuspended)
				return;

			IEnumerable<TreeNodeConfigObject> Ordered = Nodes;
			if (NodeRetrieveSortItems != null)
			{
				Ordered = Nodes.Select(Node => new { Node, Keys = GetSortKeys(Node) })
							   .OrderBy(Entry => Entry.Keys.Sort, StringComparer.CurrentCulture)
							   .ThenBy(Entry => Entry.Keys.Name, StringComparer.CurrentCulture)
							   .Select(Entry => Entry.Node)
							   .ToList();
			}

			m_Rows.Clear();
			foreach (TreeNodeConfigObject Node in Ordered)
			{
				m_Rows.Add(Node);
				if (Node.Expanded && Node.HasSubNodes)
					m_Rows.AddRange(Node.SubNodes);
			}
			VirtualListSize = m_Rows.Count;
		}

		private NodeRetrieveSortItemsEventArgs GetSortKeys(TreeNodeConfigObject Node)
		{
			NodeRetrieveSortItemsEventArgs Args = new NodeRetrieveSortItemsEventArgs(Node.Tag, m_ObjectComment);
			NodeRetrieveSortItems(this, Args);
			return Args;
		}

		/// <summary>
		/// Expands or collapses the node in row Row: its sub-nodes' rows are inserted right after it
		/// or removed. The selection stays on the same objects.
		/// </summary>
		private void ToggleNode(int Row)
		{
			if (Row < 0 || Row >= m_Rows.Count || !m_Rows[Row].HasSubNodes)
				return;

			TreeNodeConfigObject Node = m_Rows[Row];
			object[] Selected = SelectedObjects;
			Node.Expanded = !Node.Expanded;
			if (Node.Expanded)
				m_Rows.InsertRange(Row + 1, Node.SubNodes);
			else
				m_Rows.RemoveRange(Row + 1, Node.SubNodes.Count);
			VirtualListSize = m_Rows.Count;
			SelectedObjects = Selected;
			Invalidate();
		}

		#endregion

		#region Overrides

		protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
		{
			ListViewItem Item = null;
			if (e.ItemIndex < m_Rows.Count)
			{
				TreeNodeConfigObject Node = m_Rows[e.ItemIndex];
				NodeRetrieveVirtualItemEventArgs Args = new NodeRetrieveVirtualItemEventArgs(Node.Tag, Node.Expanded, m_ObjectComment);
				if (NodeRetrieveVirtualItem != null)
					NodeRetrieveVirtualItem(this, Args);
				Item = Args.Item != null ? Args.Item : new ListViewItem("");
				// Tag carries the node, so that drawing and clicks can reach it.
				Item.Tag = Node;
			}
			e.Item = Item != null ? Item : new ListViewItem("");
		}

		/// <summary>
		/// The first column shows the expand box of a node with sub-nodes: a plus while collapsed, a
		/// minus while expanded. The item's image and text follow the box's cell.
		/// </summary>
		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			if (e.ColumnIndex != 0)
			{
				base.OnDrawSubItem(e);
				return;
			}

			DrawCellBackground(e);
			TreeNodeConfigObject Node = e.Item.Tag as TreeNodeConfigObject;
			if (Node != null && Node.HasSubNodes)
			{
				Rectangle Box = new Rectangle(e.Bounds.Left + 4, e.Bounds.Top + (e.Bounds.Height - 9) / 2, 8, 8);
				Color LineColor = e.Item.Selected && Focused ? SystemColors.HighlightText : SystemColors.ControlDarkDark;
				using (Pen Pen = new Pen(LineColor))
				{
					e.Graphics.DrawRectangle(Pen, Box);
					e.Graphics.DrawLine(Pen, Box.Left + 2, Box.Top + 4, Box.Right - 2, Box.Top + 4);
					if (!Node.Expanded)
						e.Graphics.DrawLine(Pen, Box.Left + 4, Box.Top + 2, Box.Left + 4, Box.Bottom - 2);
				}
			}
			DrawImageAndText(e, e.Bounds.Left + m_ExpandBoxCellWidth, e.Item.ImageIndex);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && Columns.Count != 0 && e.X < Math.Min(Columns[0].Width, m_ExpandBoxCellWidth))
			{
				ListViewItem Item = GetItemAt(e.X, e.Y);
				if (Item != null)
					ToggleNode(Item.Index);
			}
			base.OnMouseClick(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				ListViewItem Item = GetItemAt(e.X, e.Y);
				if (Item != null)
					ToggleNode(Item.Index);
			}
			base.OnMouseDoubleClick(e);
		}

		/// <summary>
		/// Right expands and Left collapses the single selected node; on any other row the keys keep
		/// their usual meaning.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if ((e.KeyData == Keys.Right || e.KeyData == Keys.Left) && SelectedIndices.Count == 1)
			{
				int Row = SelectedIndices[0];
				if (Row < m_Rows.Count && m_Rows[Row].HasSubNodes && m_Rows[Row].Expanded == (e.KeyData == Keys.Left))
				{
					ToggleNode(Row);
					e.Handled = true;
				}
			}
			base.OnKeyDown(e);
		}

		#endregion
	}
}
