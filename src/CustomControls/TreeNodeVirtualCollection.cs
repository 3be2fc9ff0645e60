using System;
using System.Collections.Generic;
using System.Linq;

namespace CustomControls
{
	/// <summary>
	/// A collection which holds the children of the ParentNode
	/// and the pointer to its TreeViewVirtual instanse.
	/// Required to do classical collection operations.
	/// </summary>
	internal class TreeNodeVirtualCollection: IList<TreeNodeVirtual>
	{
		private List<TreeNodeVirtual> m_Nodes = new List<TreeNodeVirtual>();

		#region Public Members

		#region Constructor

		public TreeNodeVirtualCollection(TreeNodeVirtual Owner)
		{
			this.Owner = Owner;
			this.TreeView = null;
		}

		public TreeNodeVirtualCollection(TreeViewVirtual TreeView)
		{
			this.Owner = null;
			this.TreeView = TreeView;
		}

		#endregion

		#region Properties

		public TreeNodeVirtual this[int index]
		{
			get
			{
				return m_Nodes[index];
			}
			set
			{
				m_Nodes[index] = value;
			}
		}

		public int Count
		{
			get
			{
				return this.m_Nodes.Count;
			}
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		#endregion

		#region Methods

		public void Add(TreeNodeVirtual Item)
		{
			// Root collections have a null Owner, so nodes added here get a null Parent and Level
			// 0. The indexer does not set Parent.
			Item.Parent = this.Owner;
			this.m_Nodes.Add(Item);
		}

		public void Clear()
		{
			m_Nodes.Clear();
			// Only the root collection clears the tree view's rows. Clearing a child collection
			// leaves stale rows until the next rebuild.
			if (TreeView != null)
				TreeView.Clear();
		}

		public bool Contains(TreeNodeVirtual item)
		{
			return m_Nodes.Contains(item);
		}

		public void CopyTo(TreeNodeVirtual[] array, int arrayIndex)
		{
			foreach (TreeNodeVirtual Node in m_Nodes)
			{
				// Items that do not fit in the array are silently dropped rather than causing an
				// exception.
				if (array.Length > arrayIndex)
				{
					array[arrayIndex++] = Node;
				}
			}
		}

		public IEnumerator<TreeNodeVirtual> GetEnumerator()
		{
			return m_Nodes.GetEnumerator();
		}

		public int IndexOf(TreeNodeVirtual item)
		{
			int Index = 0;
			foreach (TreeNodeVirtual Node in m_Nodes)
			{
				if (Node.Equals(item))
					return Index;
				Index++;
			}
			return -1;
		}

		public void Insert(int index, TreeNodeVirtual item)
		{
			item.Parent = this.Owner;
			m_Nodes.Insert(index, item);
		}

		public bool Remove(TreeNodeVirtual item)
		{
			return m_Nodes.Remove(item);
		}

		public void RemoveAt(int index)
		{
			m_Nodes.RemoveAt(index);
		}

		#endregion

		#endregion

		#region Private Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private TreeNodeVirtual Owner { get; set; }
		private TreeViewVirtual TreeView { get; set; }

		#endregion
	}
}
