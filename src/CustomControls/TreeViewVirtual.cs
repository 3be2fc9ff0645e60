/*
 * Displays a hierarchy of nodes as a tree by drawing it through a single-column ListView in
 * virtual mode. The visible rows are held in a flat list, built by walking the root Nodes
 * depth-first and entering only expanded nodes; the ListView asks for rows by index, and each row
 * carries its node in Tag. Clicks, double-clicks and arrow keys toggle Expanded and splice
 * descendant rows into or out of that list in place, while EndUpdate and ExpandAll rebuild it from
 * scratch. Selection changes made by mouse or keyboard are reported through AfterSelect.
 */
namespace CustomControls
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design;

	internal class TreeViewVirtual:
		System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView TreeListView;
		private System.Windows.Forms.ColumnHeader TreeListViewColumn;
		/// <summary>
		/// Pixels per indent level, and also the width of the expand/collapse glyph slot; drawing
		/// and click hit-testing both use it.
		/// </summary>
		private int m_SystemImageWidth = 16;
		/// <summary>
		/// Maps row index to node: entry i is the node shown at row i. VirtualListSize is set to
		/// its Count after each change, because a row request past the end gets a placeholder item.
		/// </summary>
		private List<TreeNodeVirtual> m_NodeMapper;
		/// <summary>
		/// Row index last reported through AfterSelect, or -1 when none. It suppresses repeat
		/// notifications and lets a non-left click restore the selection.
		/// </summary>
		private int m_ListViewSelectedIndex = -1;
		/// <summary>
		/// Set by BeginUpdate and cleared by EndUpdate. Only ExpandAll checks it, so expanding or
		/// collapsing by mouse or key still changes the rows at once.
		/// </summary>
		private bool m_UpdateDisabled = false;
		/// <summary>
		/// Set by ProcessCmdKey just before the ListView handles a key that will move the
		/// selection. The next SelectedIndexChanged then raises AfterSelect once as a keyboard
		/// action and clears it.
		/// </summary>
		private bool m_ProcessSelectedIndexChanged = false;

		public TreeViewVirtual()
		{
			this.TreeListView = new System.Windows.Forms.ListView();
			this.TreeListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.TreeListViewColumn.Width = this.Size.Width;

			// Owner drawing lets DrawSubItem paint the indentation, glyphs and icons. Virtual mode
			// means rows come from RetrieveVirtualItem rather than an Items collection, and there
			// are none at first.
			this.TreeListView.OwnerDraw = true;
			this.TreeListView.View = System.Windows.Forms.View.Details;
			this.TreeListView.Location = new System.Drawing.Point(0, 0);
			this.TreeListView.Size = this.Size;
			this.TreeListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.TreeListView.Columns.Add(this.TreeListViewColumn);
			this.TreeListView.VirtualMode = true;
			this.TreeListView.VirtualListSize = 0;
			this.TreeListView.MultiSelect = false;
			this.TreeListView.FullRowSelect = true;
			this.TreeListView.HideSelection = false;

			this.TreeListView.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(TreeListViewDrawColumnHeader);
			this.TreeListView.DrawItem += new DrawListViewItemEventHandler(TreeListViewDrawItem);
			this.TreeListView.DrawSubItem += new DrawListViewSubItemEventHandler(TreeListViewDrawSubItem);
			this.TreeListView.MouseClick += new MouseEventHandler(TreeListViewMouseClick);
			this.TreeListView.MouseDoubleClick += new MouseEventHandler(TreeListViewMouseDoubleClick);
			this.TreeListView.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(TreeListViewRetrieveVirtualItem);
			this.TreeListView.SelectedIndexChanged += new EventHandler(TreeListViewSelectedIndexChanged);

			this.Controls.Add(this.TreeListView);

			this.Resize += new EventHandler(OnResize);

			// The root collection gets this control, so clearing it also empties the row map
			// through Clear.
			this.Nodes = new TreeNodeVirtualCollection(this);
			this.m_NodeMapper = new List<TreeNodeVirtual>();
		}

		#region Public Members

		#region Properties

		[Category("Appearance")]
		[Description("The image list control used to show an image in front of the text")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ImageList SmallImageList
		{
			get
			{
				return this.TreeListView.SmallImageList;
			}
			set
			{
				this.TreeListView.SmallImageList = value;
			}
		}

		[Category("Appearance")]
		[Description("The image to expand a node")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Image ExpandedImage
		{
			get;
			set;
		}

		[Category("Appearance")]
		[Description("The image to collapse a node")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Image CollapsedImage
		{
			get;
			set;
		}

		public TreeNodeVirtualCollection Nodes
		{
			get;
			private set;
		}

		public TreeNodeVirtual SelectedNode
		{
			get
			{
				// The ListView's first selected row index is turned back into a node through the
				// row map.
				if (this.TreeListView.SelectedIndices.Count != 0)
					return this.m_NodeMapper[this.TreeListView.SelectedIndices[0]];
				else
					return null;
			}
			set
			{
				// Searches the visible rows only. A node hidden under a collapsed ancestor, or not
				// in the tree, leaves the selection as it is. Setting this does not update
				// m_ListViewSelectedIndex.
				for (int Index = 0; Index < this.m_NodeMapper.Count; Index++)
				{
					if (this.m_NodeMapper[Index] == value)
					{
						this.TreeListView.SelectedIndices.Clear();
						this.TreeListView.SelectedIndices.Add(Index);
						break;
					}
				}
			}
		}

		#endregion

		#region Events

		[Category("Behavior")]
		[Description("Occurs when the selection changed")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public EventHandler<TreeViewVirtualEventArgs> AfterSelect;

		#endregion

		#region Methods

		/// <summary>
		/// Disables control updating until the EndUpdate method is called.
		/// </summary>
		public void BeginUpdate()
		{
			this.m_UpdateDisabled = true;
		}

		/// <summary>
		/// Enables the control to be updated. 
		/// </summary>
		public void EndUpdate()
		{
			// Rebuilds the row map from the roots, so nodes added or removed through Nodes since
			// the last rebuild appear only after this call. It rebuilds whether or not BeginUpdate
			// was called.
			this.m_NodeMapper.Clear();
			this.MapNodes(this.Nodes);
			this.TreeListView.VirtualListSize = this.m_NodeMapper.Count;
			this.m_UpdateDisabled = false;
		}

		/// <summary>
		/// Expands all the tree nodes.
		/// </summary>
		public void ExpandAll()
		{
			// Marks every node expanded, recursively, then rebuilds the rows unless an update is
			// pending; in that case EndUpdate does the rebuild.
			this.ExpandAllNodes(this.Nodes);
			if (!this.m_UpdateDisabled)
			{
				this.m_NodeMapper.Clear();
				this.MapNodes(this.Nodes);
				this.TreeListView.VirtualListSize = this.m_NodeMapper.Count;
			}
		}

		#endregion

		#endregion

		#region Internal Members

		#region Methods

		/// <summary>
		/// Called by the root collection's Clear. It empties the rows and shrinks the ListView to
		/// zero items.
		/// </summary>
		internal void Clear()
		{
			this.m_NodeMapper.Clear();
			this.TreeListView.VirtualListSize = this.m_NodeMapper.Count;
		}

		#endregion

		#endregion

		#region Private Members

		#region Events

		private void OnResize(object sender, System.EventArgs e)
		{
			this.TreeListView.Size = this.Size;
			// The column is kept narrower than the control by the margins plus 18 pixels. For
			// example, a width of 200 with margins totalling 6 gives a column of 176.
			this.TreeListViewColumn.Width = this.TreeListView.Size.Width - this.TreeListView.Margin.Horizontal - 18;
		}

		/// <summary>
		/// Left empty because, in Details view, each cell is painted in DrawSubItem.
		/// </summary>
		private void TreeListViewDrawItem(object sender, DrawListViewItemEventArgs e)
		{ }

		/// <summary>
		/// Paints the cell background first. For a column-0 row that has a node, it then lays
		/// content out left to right: the glyph at Level * 16, the node's image one slot further,
		/// then the text. For example, a level 2 node with a 16-pixel icon gets its glyph at x 32,
		/// its icon at 48 and its text from 66 (64 plus a 2-pixel inset). Rows without a node, and
		/// other columns, fall back to default text drawing.
		/// </summary>
		private void TreeListViewDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			if (e.Item.Selected)
				e.Graphics.FillRectangle(new SolidBrush(Color.LightBlue), e.Bounds);
			else
				e.Graphics.FillRectangle(new SolidBrush(e.Item.BackColor), e.Bounds);

			ListView ListView = sender as ListView;

			if (ListView == null)
			{
				e.DrawText();
				return;
			}

			if (e.ColumnIndex == 0)
			{
				TreeNodeVirtual Node = e.Item.Tag as TreeNodeVirtual;
				if (Node != null)
				{
					int ImagePosX = Node.Level * this.m_SystemImageWidth;
					// The glyph is drawn only for nodes with children, and only when both images
					// are set. Its slot is reserved either way, so text stays aligned across
					// levels.
					if ((Node.Nodes.Count != 0) && (this.CollapsedImage != null) && (this.ExpandedImage != null))
					{
						Image Image;
						if (Node.Expanded)
							Image = this.ExpandedImage;
						else
							Image = this.CollapsedImage;

						e.Graphics.DrawImage(Image, e.Bounds.Left + ImagePosX, e.Bounds.Top);
					}

					ImagePosX += m_SystemImageWidth;

					// The image is drawn only when its index falls inside the image list;
					// otherwise the text follows the glyph slot directly.
					if ((ListView.SmallImageList != null) &&
						Node.ImageIndex >= 0 &&
						Node.ImageIndex < ListView.SmallImageList.Images.Count)
					{
						e.Graphics.DrawImage(ListView.SmallImageList.Images[Node.ImageIndex], e.Bounds.Left + ImagePosX, e.Bounds.Top);
						ImagePosX += ListView.SmallImageList.Images[Node.ImageIndex].Width;
					}

					if (e.SubItem.Text != null && !e.SubItem.Text.Equals(""))
					{
						Rectangle Rect = new Rectangle(e.Bounds.X + 2 + ImagePosX, e.Bounds.Y + 2, e.Bounds.Width - 4 - ImagePosX, e.Bounds.Height - 4);
						TextFormatFlags Flags = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
						Flags |= e.Header.TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Default;
						TextRenderer.DrawText(e.Graphics,
											  e.SubItem.Text,
											  e.Item.ListView.Font,
											  Rect,
											  e.SubItem.ForeColor,
											  Flags);
					}
				}
				else
					e.DrawText();
			}
			else
				e.DrawText();
		}

		private void TreeListViewDrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}

		/// <summary>
		/// A non-left click restores the last reported selection, or clears it, so what AfterSelect
		/// last announced stays selected. A left click on a row first toggles the node if it lands
		/// in the glyph slot. It then raises AfterSelect when the selected row differs from the
		/// last reported one.
		/// </summary>
		private void TreeListViewMouseClick(object sender, MouseEventArgs e)
		{
			ListView ListView = sender as ListView;

			if (ListView != null)
			{
				if (e.Button != MouseButtons.Left)
				{
					if (this.m_ListViewSelectedIndex != -1)
					{
						// Check for correctness
						if (this.m_ListViewSelectedIndex < ListView.Items.Count)
						{
							ListView.SelectedIndices.Clear();
							ListView.SelectedIndices.Add(this.m_ListViewSelectedIndex);
						}
					}
					else
						ListView.SelectedIndices.Clear();
				}
				else
				{
					ListViewItem Item = ListView.GetItemAt(e.X, e.Y);
					if (Item != null)
					{
						TreeNodeVirtual Node = Item.Tag as TreeNodeVirtual;
						if (Node != null)
						{
							// This hit test matches the drawing offset. For a level 1 node, the
							// glyph slot spans x 16 to 32, with both ends excluded.
							if ((Node.Nodes.Count != 0) &&
								(e.X > Node.Level * this.m_SystemImageWidth) &&
								(e.X < (Node.Level + 1) * this.m_SystemImageWidth))
							{
								// The mouse hits the expanded/collapsed image
								Node.Expanded = !Node.Expanded;
								this.PrepareNodes(Item.Index, Node.Expanded);
							}

							if (ListView.SelectedIndices.Count != 0)
							{
								int SelectedIndex = ListView.SelectedIndices[0];
								if (this.m_ListViewSelectedIndex != SelectedIndex)
								{
									this.m_ListViewSelectedIndex = SelectedIndex;
									if (this.AfterSelect != null)
										this.AfterSelect(this, new TreeViewVirtualEventArgs(Node, TreeViewAction.ByMouse));
								}
							}
							else
								this.m_ListViewSelectedIndex = -1; // Nothing is selected
						}
					}
				}
			}
		}

		/// <summary>
		/// Double-clicking anywhere on a row with children toggles it. The selection is not
		/// reported here.
		/// </summary>
		private void TreeListViewMouseDoubleClick(object sender, MouseEventArgs e)
		{
			ListView ListView = sender as ListView;

			if (ListView != null)
			{
				ListViewItem Item = ListView.GetItemAt(e.X, e.Y);
				if (Item != null)
				{
					TreeNodeVirtual Node = Item.Tag as TreeNodeVirtual;
					if ((Node != null) &&
						(Node.Nodes.Count != 0))
					{
						Node.Expanded = !Node.Expanded;
						this.PrepareNodes(Item.Index, Node.Expanded);
					}
				}
			}
		}

		/// <summary>
		/// The ListView calls this for each row it needs. The node goes into Tag so drawing, clicks
		/// and key handling can map the row back. An index past the map gets a placeholder item.
		/// </summary>
		private void TreeListViewRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			if (e.ItemIndex < this.m_NodeMapper.Count)
			{
				TreeNodeVirtual Node = this.m_NodeMapper[e.ItemIndex];

				e.Item = new ListViewItem(Node.Text, Node.ImageIndex);
				e.Item.Tag = Node;
			}
			else
				e.Item = new ListViewItem("Internal Error");
		}

		private void TreeListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			ListView ListView = sender as ListView;

			if (ListView != null)
			{
				// Acts only on changes that ProcessCmdKey announced; changes made by mouse are
				// reported from MouseClick instead.
				if (this.m_ProcessSelectedIndexChanged && (ListView.SelectedIndices.Count != 0))
				{
					int Index = this.TreeListView.SelectedIndices[0];
					TreeNodeVirtual Node = this.TreeListView.Items[Index].Tag as TreeNodeVirtual;
					if (Index != this.m_ListViewSelectedIndex)
					{
						this.m_ListViewSelectedIndex = Index;
						if ((Node != null) && (this.AfterSelect != null))
							this.AfterSelect(this, new TreeViewVirtualEventArgs(Node, TreeViewAction.ByKeyboard));
					}

					this.m_ProcessSelectedIndexChanged = false;
				}
			}
		}

		#endregion

		/// <summary>
		/// With nothing selected, the first arrow key selects row 0, reports the first root node
		/// and is consumed. Otherwise the key is always passed on to the ListView. Before that,
		/// keys that will move the selection off the current row arm the keyboard flag: Up, Left,
		/// PageUp and Home when not at the top, and Down, Right, PageDown and End when not at the
		/// bottom. Right on a collapsed parent expands it, and Left on an expanded parent collapses
		/// it, instead of arming the flag.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
		{
			if (this.TreeListView.SelectedIndices.Count == 0)
			{
				if (this.Nodes.Count != 0)
				{
					if ((KeyData == Keys.Down) |
						(KeyData == Keys.Up) |
						(KeyData == Keys.Left) |
						(KeyData == Keys.Right))
					{
						this.m_ListViewSelectedIndex = 0;
						this.TreeListView.SelectedIndices.Add(0);
						if (this.AfterSelect != null)
							this.AfterSelect(this, new TreeViewVirtualEventArgs(this.Nodes[0], TreeViewAction.ByKeyboard));

						return true;
					}
				}
				return base.ProcessCmdKey(ref Msg, KeyData);
			}

			// Check the moves which are served by the event handler
			int SelectedItemIndex = this.TreeListView.SelectedIndices[0];
			// Reading an item in virtual mode raises RetrieveVirtualItem, so this is the node from
			// the row map.
			TreeNodeVirtual SelectedNode = this.TreeListView.Items[SelectedItemIndex].Tag as TreeNodeVirtual;
			bool ArrowUp = KeyData == Keys.Up;
			bool ArrowDown = KeyData == Keys.Down;
			bool ArrowLeft = KeyData == Keys.Left;
			bool ArrowRight = KeyData == Keys.Right;
			bool PageUp = KeyData == Keys.Prior;
			bool PageDown = KeyData == Keys.Next;
			bool HomeKey = KeyData == Keys.Home;
			bool EndKey = KeyData == Keys.End;

			if (ArrowUp)
			{
				if (SelectedItemIndex > 0)
					this.m_ProcessSelectedIndexChanged = true;
			}
			else
				if (ArrowDown)
				{
					if (SelectedItemIndex < this.TreeListView.Items.Count - 1)
						this.m_ProcessSelectedIndexChanged = true;
				}
				else
					if (ArrowRight)
					{
						if ((SelectedNode != null) &&
							(SelectedNode.Nodes.Count != 0) &&
							!SelectedNode.Expanded)
						{
							SelectedNode.Expanded = true;
							this.PrepareNodes(SelectedItemIndex, SelectedNode.Expanded);
						}
						else
						{
							if (SelectedItemIndex < this.TreeListView.Items.Count - 1)
								this.m_ProcessSelectedIndexChanged = true;
						}
					}
					else
						if (ArrowLeft)
						{
							if ((SelectedNode != null) &&
								(SelectedNode.Nodes.Count != 0) &&
								SelectedNode.Expanded)
							{
								SelectedNode.Expanded = false;
								this.PrepareNodes(SelectedItemIndex, SelectedNode.Expanded);
							}
							else
							{
								if (SelectedItemIndex > 0)
									this.m_ProcessSelectedIndexChanged = true;
							}
						}
						else
							if (PageUp || HomeKey)
							{
								if (SelectedItemIndex > 0)
									this.m_ProcessSelectedIndexChanged = true;
							}
							else
								if (PageDown || EndKey)
								{
									if (SelectedItemIndex < this.TreeListView.Items.Count - 1)
										this.m_ProcessSelectedIndexChanged = true;
								}

			return base.ProcessCmdKey(ref Msg, KeyData);
		}

		/// <summary>
		/// Walks depth-first, parent before children, entering only expanded nodes. For example,
		/// roots A (expanded, with children B and C) and D give rows A, B, C, D; with A collapsed
		/// they give A, D.
		/// </summary>
		private void MapNodes(IEnumerable<TreeNodeVirtual> Nodes)
		{
			foreach (TreeNodeVirtual Node in Nodes)
			{
				this.m_NodeMapper.Add(Node);
				if (Node.Expanded)
					this.MapNodes(Node.Nodes);
			}
		}

		private void ExpandAllNodes(IEnumerable<TreeNodeVirtual> Nodes)
		{
			foreach (TreeNodeVirtual Node in Nodes)
			{
				Node.Expanded = true;
				this.ExpandAllNodes(Node.Nodes);
			}
		}

		/// <summary>
		/// Expanding inserts the node's visible descendants right after row Pos; collapsing removes
		/// the block of deeper rows that follows it. For example, with rows A, B, C, D, where A is
		/// at level 0 and B and C are at level 1, collapsing A counts 2 deeper rows and removes
		/// rows 1 to 2, leaving A, D. Expanding again reinserts B at 1 and C at 2. Callers set
		/// Expanded before calling.
		/// </summary>
		private void PrepareNodes(int Pos, bool Add)
		{
			TreeNodeVirtual Node = this.m_NodeMapper[Pos];

			Pos++;

			if (Add)
				this.PopulateDescendantMembers(ref Pos, Node);
			else
			{
				// Collapse the node, removes all the children
				int RemoveCount = this.ObtainExpandedChildrenCount(Pos - 1);
				this.m_NodeMapper.RemoveRange(Pos, RemoveCount);
			}
			this.TreeListView.VirtualListSize = this.m_NodeMapper.Count;
		}

		/// <summary>
		/// Pos moves forward with each insert and is shared across the recursion, so the children
		/// of an expanded child land right after it.
		/// </summary>
		private void PopulateDescendantMembers(ref int Pos, TreeNodeVirtual ParentNode)
		{
			foreach (TreeNodeVirtual Item in ParentNode.Nodes)
			{
				this.m_NodeMapper.Insert(Pos++, Item);
				if (Item.Expanded)
					this.PopulateDescendantMembers(ref Pos, Item);
			}
		}

		/// <summary>
		/// Counts the rows after Pos up to the first one at the same or a shallower level, which is
		/// where the node's visible subtree ends.
		/// </summary>
		private int ObtainExpandedChildrenCount(int Pos)
		{
			int Count = 0;
			int SourceLevel = this.m_NodeMapper[Pos].Level;
			int Index = Pos + 1;

			while (Index < this.m_NodeMapper.Count)
			{
				if (this.m_NodeMapper[Index].Level <= SourceLevel)
					break;
				Index++;
				Count++;
			}
			return Count;
		}
		#endregion
	}
}
