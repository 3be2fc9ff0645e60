namespace CustomControls
{
	/// <summary>
	/// Represents a node of the TreeViewVirtual. Here the node itself
	/// stores pointer to its parent and collection of children.
	/// </summary>
	internal class TreeNodeVirtual
	{
		#region Public Members

		public TreeNodeVirtual(string Text)
		{
			this.Text = Text;
			ImageIndex = -1;
			this.Nodes = new TreeNodeVirtualCollection(this);
		}

		public TreeNodeVirtual(string Text, int ImageIndex)
		{
			this.Text = Text;
			this.ImageIndex = ImageIndex;
			this.Nodes = new TreeNodeVirtualCollection(this);
		}

		#region Properties

		public string Text { get; set; }
		public int ImageIndex { get; set; }
		public int SelectedImageIndex { get; set; }
		public object Tag { get; set; }

		/// <summary>
		/// Computed by walking up the parent chain, so it costs time proportional to the depth on
		/// each call. Root nodes have no Parent and are at level 0.
		/// </summary>
		public int Level
		{
			get
			{
				if (this.Parent == null)
					return 0;
				else
					return this.Parent.Level + 1;
			}
		}

		public bool Expanded { get; set; }

		/// <summary>
		/// Assigned by TreeNodeVirtualCollection.Add from that collection's owner.
		/// </summary>
		public TreeNodeVirtual Parent { get; internal set;  }

		public TreeNodeVirtualCollection Nodes { get; private set; }

		#endregion

		#endregion
	}
}
