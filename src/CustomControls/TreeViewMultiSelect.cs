/*
 * A TreeView that draws every node itself and keeps its own list of selected nodes, so that with
 * MultiSelect on, Ctrl+click adds nodes to or removes them from the selection. OnBeforeSelect
 * filters each selection attempt, OnAfterSelect updates m_SelectedNodes, and OnDrawNode paints
 * highlight, images, text and expand glyphs from that list rather than from the built-in
 * SelectedNode. A node image index can carry a second image index in its upper 16 bits. In
 * multiselect mode the arrow keys move from the last selected node; other keys go to
 * KeyReceivedHandler.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CustomControls
{
	[ToolboxBitmap(typeof(TreeView))]
	class TreeViewMultiSelect : TreeView
	{
		/// <summary>
		/// Order matters: OnKeyDown moves from the last entry and HasSameRoot compares against the
		/// first.
		/// </summary>
		private List<TreeNode> m_SelectedNodes = new List<TreeNode>();
		private Image m_ImageCollapsed;
		private Image m_ImageExpanded;
		private System.ComponentModel.Container components;
		private Boolean m_Multiselect = false;
		private Boolean m_DeselectChilds = false;
		private Boolean m_DisableChildSelection = false;
		private Boolean m_DisableDifferentRoot = false;
		/// <summary>
		/// One-shot flag that lets the next selection made in code through OnBeforeSelect; it is
		/// cleared there.
		/// </summary>
		private bool m_SelectedNodeChanged;
		private Color m_SelectedBackColor;
        private EventHandler m_SelectionChanged;
		private KeyEventHandler m_KeyReceivedHandler;
		private ImageList m_SecondImageList;

		private const int m_LeftOffsetImage = 19;
		private const int m_LeftOffsetIcon = 17;

		/// <summary>
		/// Also used in OnDrawNode as the 16-pixel width of drawn node images.
		/// </summary>
		private const int m_SecondIndexShift = 16;
		private const int m_FirstIndexMask = 0xFFFF;
		/// <summary>
		/// Example: CreateImageIndex(3, 2) gives 3 | (2 &lt;&lt; 16) = 131075;
		/// GetFirstImageIndex(131075) returns 3 and OnDrawNode gets 2 back by shifting right 16. A
		/// main index of 65536 or more would run into the second index bits.
		/// </summary>
		public static int CreateImageIndex(int MainImageIndex, int SecondImageIndex) { return MainImageIndex | (SecondImageIndex << m_SecondIndexShift); }
		public static int GetFirstImageIndex(int ImageIndex) { return ImageIndex & m_FirstIndexMask; }


		[Category("Appearance"), Description("Image to use for collapsd nodes that have childs"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Image ImageCollapsed
		{
			get{ return m_ImageCollapsed;}
			set{ m_ImageCollapsed = value;}
		}


		[Category("Appearance"), Description("Image to use for expanded nodes"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Image ImageExpanded
		{
			get{ return m_ImageExpanded;}
			set{ m_ImageExpanded = value;}
		}


		[Category("Appearance"), Description("Backcolor for selected nodes"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Color SelectedBackColor
		{
			get{ return m_SelectedBackColor;}
			set{ m_SelectedBackColor = value;}
		}


		[Category("Behavior"), Description("Allows multiple items to be selected"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Boolean MultiSelect
		{
			get{ return m_Multiselect;}
			set{ m_Multiselect = value;}
		}


		[Category("Behavior"), Description("Clear selection for child nodes on select"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Boolean DeselectChildNodes
		{
			get{ return m_DeselectChilds;}
			set{ m_DeselectChilds = value;}
		}


		[Category("Behavior"), Description("Not select if parent is selected"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Boolean DisableChildSelection
		{
			get{ return m_DisableChildSelection;}
			set{ m_DisableChildSelection = value;}
		}


		[Category("Behavior"), Description("Not select child with different root"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Boolean DisableDifferentRoot
		{
			get{ return m_DisableDifferentRoot;}
			set{ m_DisableDifferentRoot = value;}
		}


		[Category("Behavior"), Description("Called when the selected nodes change in multiselect mode"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler SelectionChanged
		{
			add{ m_SelectionChanged += value;}
			remove{ m_SelectionChanged -= value;}
		}


		[Category("Behavior"), Description("The image list control from which second node images are taken."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ImageList SecondImageList
		{
			get{ return m_SecondImageList;}
			set{ m_SecondImageList = value;}
		}


		[Category("Behavior"), Description("Called when the control has received keyboard input not internally needed."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public event KeyEventHandler KeyReceivedHandler
		{
			add{ m_KeyReceivedHandler += value;}
			remove{ m_KeyReceivedHandler -= value;}
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<TreeNode> SelectedNodes
		{ 
			// Returns the live list: changing it changes the selection, but causes no repaint and
			// no SelectionChanged.
			get{ return m_SelectedNodes;}
        }


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeNode SelectNode
		{
			get { return SelectedNode; }
			set
			{
				// The flag must be set before SelectedNode, or OnBeforeSelect would cancel this
				// change made in code.
				m_SelectedNodeChanged = true;
				SelectedNode = value;
			}
		}


		public TreeViewMultiSelect()
		{
			InitializeComponent();

			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// With OwnerDrawAll, OnDrawNode draws every part of each node, including the highlight
			// taken from m_SelectedNodes.
			DrawMode = TreeViewDrawMode.OwnerDrawAll;
			ShowLines = false;
			FullRowSelect = true;
			HideSelection = false;
			TabStop = false;

			BeforeSelect +=new TreeViewCancelEventHandler(OnBeforeSelect);
			AfterSelect +=new TreeViewEventHandler(OnAfterSelect);
			DrawNode +=new DrawTreeNodeEventHandler(OnDrawNode);
		}

		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Only in multiselect mode are the arrow keys handled here; in single-select mode they
			// reach KeyReceivedHandler like any other key.
			if (m_Multiselect && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up || e.KeyCode == Keys.Right || e.KeyCode == Keys.Left))
			{
				if (m_SelectedNodes.Count > 0)
				{
					// Navigation starts from the node most recently added to the selection.
					TreeNode Node = m_SelectedNodes[m_SelectedNodes.Count - 1];
					TreeNode NextNode = null;
					
					if (e.KeyCode == Keys.Down)
					{
						// A collapsed node moves to its next sibling, or else to the next sibling
						// of the nearest ancestor that has one; from the last node in the tree
						// NextNode stays null and nothing moves. An expanded node moves to its
						// first child.
						if (!Node.IsExpanded)
						{
							if (Node.NextNode != null)
								NextNode = Node.NextNode;
							else if (Node.Parent != null)
							{
								for (TreeNode t = Node.Parent; t != null; t = t.Parent)
								{
									if (t.NextNode != null)
									{
										NextNode = t.NextNode;
										break;
									}
								}
							}
						}
						else
							NextNode = Node.Nodes[0];
					}
					else if (e.KeyCode == Keys.Up)
					{	
						// Without a previous sibling the move goes to the parent, which is null
						// for a root node, so nothing moves.
						if (Node.PrevNode != null)
						{
							if (!Node.PrevNode.IsExpanded)
								NextNode = Node.PrevNode;
							else
							{
								TreeNode CurrNode = Node.PrevNode;
								// Walks down through the last child at each expanded level to
								// reach the node shown just above the current one.
								for (; CurrNode.IsExpanded; CurrNode = CurrNode.Nodes[CurrNode.Nodes.Count - 1]);
								NextNode = CurrNode;
							}
						}
						else
							NextNode = Node.Parent;
					}
					else if (e.KeyCode == Keys.Right)
					{	
						// Right and Left only expand or collapse; the selection stays as it is.
						if (!Node.IsExpanded)
							Node.Expand();
					}
					else if (e.KeyCode == Keys.Left && Node.IsExpanded)
						Node.Collapse(); 
					
					if (NextNode != null)
					{
						// The selection is emptied and the flag set before SelectedNode changes,
						// so OnBeforeSelect lets it through and OnAfterSelect leaves NextNode as
						// the only entry when Ctrl is not held.
						m_SelectedNodes.Clear(); 
						m_SelectedNodeChanged = true;
                        SelectedNode = NextNode;
                    }
					// The key is marked handled and is not passed to KeyReceivedHandler.
					e.Handled = true;
					return;
				}
				// With an empty selection the arrow key is neither handled nor passed on.
				return;
			}
			
			if (m_KeyReceivedHandler != null)
				m_KeyReceivedHandler(this, e);
		}


		private void OnBeforeSelect(Object sender, TreeViewCancelEventArgs e)
		{
			// Unknown means the selection was set in code; it is cancelled unless SelectNode or
			// OnKeyDown set the flag, and the flag is reset so it covers just one change.
			if (e.Action == TreeViewAction.Unknown)
			{
				if (!m_SelectedNodeChanged)
				{
					e.Cancel = true;
					return;
				}
				else
					m_SelectedNodeChanged = false;
			}

			if (m_Multiselect)
			{
				// Control alone must be held; Ctrl+Shift does not count as a Ctrl-click.
				bool bCtrlPressed = Control.ModifierKeys == Keys.Control;
				
				if (bCtrlPressed)
				{
					// Ctrl-click on a selected node removes it and cancels the select, so
					// OnAfterSelect does not add it back.
					if (IsSelected(e.Node))
					{
						m_SelectedNodes.Remove(e.Node);
						e.Cancel = true;
						Invalidate();
						if (m_SelectionChanged != null)
							m_SelectionChanged(this, EventArgs.Empty);
					}
					else
					{
						// A node is refused when any ancestor at any depth is already selected.
						if (m_DisableChildSelection && IsParentSelected(e.Node))
						{
							e.Cancel = true;
							return;
						}
						// Only the root of the first selected node is checked; with an empty
						// selection any node is accepted.
						if (m_DisableDifferentRoot && !HasSameRoot(e.Node))
							e.Cancel = true;
					}
				}
			}
		}


		private void OnAfterSelect(Object sender, TreeViewEventArgs e)
		{
			if (m_Multiselect)
			{
				bool bCtrlPressed = Control.ModifierKeys == Keys.Control;
					
				if (bCtrlPressed)
				{
					if (m_DeselectChilds)
						RemoveChildSelection(e.Node); 
					// When DeselectChildNodes is on, any selected descendants are dropped before
					// the node is added, so a parent and its children are not selected together.
					m_SelectedNodes.Add(e.Node);
				}
				else
				{
					m_SelectedNodes.Clear();
					m_SelectedNodes.Add(e.Node);
				}
				
				((TreeView)sender).SelectedNode = null;
				// The line before this empties the built-in SelectedNode, so the selection is
				// shown only through m_SelectedNodes and this repaint.
				Invalidate();
			}
			else
			{
				// In single-select mode the list always holds just the newly selected node, and
				// the built-in SelectedNode keeps it too.
				m_SelectedNodes.Clear();
				m_SelectedNodes.Add(e.Node);
			}
			if (m_SelectionChanged != null)
				m_SelectionChanged(this, EventArgs.Empty);
		}
		
		
		private void OnDrawNode(Object sender, DrawTreeNodeEventArgs e)
		{
			// Any drawing exception is swallowed; for example, if ImageExpanded or ImageCollapsed
			// is unset, DrawImage throws and that glyph is not drawn.
			try
			{
			int XPos;
			int Left = 0;
			bool bSelected = IsSelected(e.Node);
			 
			if (bSelected)
			{
				// The highlight fills the whole row width of the control, whatever the node's
				// indent.
				Rectangle r = new Rectangle(0, e.Node.Bounds.Y, ((TreeView)sender).Width - 1, e.Bounds.Height - 1);
				e.Graphics.FillRectangle(new SolidBrush(m_SelectedBackColor), r); 
			}
			
			Font nodeFont = e.Node.NodeFont;
			if (nodeFont == null) 
				nodeFont = ((TreeView)sender).Font;
			
			// An index of -1 falls back to the tree's ImageIndex; the value is then split into its
			// main part and its upper 16-bit second index.
			int nImageIndex = bSelected ? e.Node.SelectedImageIndex : e.Node.ImageIndex;
			if (nImageIndex == -1)
				nImageIndex = ((TreeView)sender).ImageIndex;
				
			int SecondImageIndex = nImageIndex >> m_SecondIndexShift;
				
			nImageIndex &= m_FirstIndexMask;
				
			// Only nodes whose bounds start right of 36 pixels get a main image, drawn 19 pixels
			// left of the text; that also moves the expand glyph 19 pixels further left.
			if (e.Node.Bounds.X > 36)
			{
				if (((TreeView)sender).ImageList != null && nImageIndex >= 0 && nImageIndex < ((TreeView)sender).ImageList.Images.Count)
				{
					Rectangle n = new Rectangle(e.Node.Bounds.X - m_LeftOffsetImage, e.Node.Bounds.Y, m_SecondIndexShift, e.Node.Bounds.Height);
					e.Graphics.DrawImage( ((TreeView)sender).ImageList.Images[nImageIndex], n);
				}
				Left = m_LeftOffsetImage;
			}
			else
				Left = 0;
			
			
			// A second index of 0 means no second image, so entry 0 of SecondImageList is never
			// drawn; when one is drawn it sits where the text begins and pushes the text 19 pixels
			// right.
			if (SecondImageIndex != 0 && m_SecondImageList != null && SecondImageIndex >= 0 && SecondImageIndex < m_SecondImageList.Images.Count)
			{
				Rectangle n = new Rectangle(e.Node.Bounds.X, e.Node.Bounds.Y, m_SecondIndexShift, e.Node.Bounds.Height);
				e.Graphics.DrawImage( m_SecondImageList.Images[SecondImageIndex], n);
				XPos = m_LeftOffsetImage;
			}
			else
				XPos = 0;
			
			StringFormat drawFormat = new StringFormat();
			drawFormat.FormatFlags = StringFormatFlags.NoWrap;
			Rectangle rect = new Rectangle(e.Node.Bounds.X + XPos, e.Node.Bounds.Y, ((TreeView)sender).Width - e.Node.Bounds.X - XPos, e.Node.Bounds.Y);
			e.Graphics.DrawString(e.Node.Text, nodeFont, Brushes.Black, rect, drawFormat);
			
			// Example: Bounds.X 50 with a main image drawn gives a glyph at 50 - 17 - 19 = 14.
			// Expanded nodes always get the expanded glyph; collapsed nodes get one only when they
			// have children.
			if ( e.Node.IsExpanded )
				e.Graphics.DrawImage(m_ImageExpanded, e.Node.Bounds.X - m_LeftOffsetIcon - Left, e.Node.Bounds.Y);
			else if ( e.Node.Nodes.Count > 0 )
				e.Graphics.DrawImage(m_ImageCollapsed, e.Node.Bounds.X - m_LeftOffsetIcon - Left, e.Node.Bounds.Y);
			}
			catch{}
		}
		
		
		/// <summary>
		/// Recurses through every depth when bCheckSubNodes is true and stops at the first selected
		/// node found.
		/// </summary>
		public bool IsNodeSelected(TreeNode Node, bool bCheckSubNodes)
		{
			if (IsSelected(Node))
				return true;
			
			if (bCheckSubNodes)
			{
				foreach (TreeNode t in Node.Nodes)
				{
					if (IsNodeSelected(t, true))
						return true;
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Empties the tree and the selection together, so no stale node stays selected;
		/// SelectionChanged is not raised.
		/// </summary>
		public void Clear() { Nodes.Clear();  m_SelectedNodes.Clear(); }
		
		/// <summary>
		/// Repaints so the highlights disappear, but raises no SelectionChanged.
		/// </summary>
		public void ClearSelectedNodes() { m_SelectedNodes.Clear(); Invalidate(); }
		

		/// <summary>
		/// A list search, so the cost grows with the number of selected nodes; OnDrawNode calls it
		/// for every node drawn.
		/// </summary>
		private bool IsSelected(TreeNode Node) { return m_SelectedNodes.Contains(Node); }		

		
		private bool IsParentSelected(TreeNode Node)
		{
			for (TreeNode Parent = Node.Parent; Parent != null; Parent = Parent.Parent)
			{
				if (IsSelected(Parent))
					return true;
			}
			return false;
		}


		private bool HasSameRoot(TreeNode Node)
		{
			if (m_SelectedNodes.Count == 0)
				return true;
			return GetRoot(m_SelectedNodes[0]) == GetRoot(Node);
		}
		

		/// <summary>
		/// A top-level node is its own root; otherwise the loop climbs until it reaches a node
		/// without a parent.
		/// </summary>
		private TreeNode GetRoot(TreeNode Node)
		{
			if (Node.Parent == null)
				return Node;

			TreeNode Parent = Node.Parent;

			for (; Parent.Parent != null; Parent = Parent.Parent);
			return Parent;
		}
		
		
		private void RemoveChildSelection(TreeNode Node)
		{
			// Removes selected descendants at every depth; the node itself is left as it is.
			foreach (TreeNode t in Node.Nodes)
			{
				if (IsSelected(t))
					m_SelectedNodes.Remove(t);
				RemoveChildSelection(t);
			}
		}
	}
}
