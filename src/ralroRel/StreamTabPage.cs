/*
 * A WinForms tab page that shows one or more streams of timestamped items: a virtual list of items
 * on top, and below it tabs with the properties in effect, a hex dump and a text view of the
 * selected item's buffer. Assigning Streams resets a navigation history and calls
 * CreateStreamItems, which merges the streams' items by OrderId into m_ItemDataList, the list that
 * every item-row handler reads by index. Selecting a row fills the detail tabs from that entry.
 * Double-clicking a link row opens the linked stream as a new history entry, and Navigate moves
 * back and forth through that history. OnResize and OnHorizontalSplitterMoved place and size every
 * child control by hand from the page's size and margins, leaving a fixed allowance for a vertical
 * scrollbar.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ralroRel {
	internal class StreamTabPage : TabPage {

		#region Enumerations

		/// <summary>
		/// Result of GetHistoryRelation: whether a linked stream sits in the history entry just
		/// before or just after the current one. It picks the row image index in
		/// OnItemListViewRetrieveVirtualItem.
		/// </summary>
		private enum HistoryRelation {
			None,
			Previous,
			Next
		}

		#endregion

		#region ItemData

		/// <summary>
		/// One row of the merged item list: a stream item paired with the name of the stream it
		/// came from. The name is needed because rows from several streams are interleaved in one
		/// list.
		/// </summary>
		private class ItemData {
			private string m_StreamName;
			private Streams.IStreamItem m_Item;

			public ItemData(string StreamName, Streams.IStreamItem Item) {
				m_StreamName = StreamName;
				m_Item = Item;
			}
			public string Name {
				get { return m_StreamName; }
			}
			public Streams.IStreamItem Item {
				get { return m_Item; }
			}
		}

		#endregion

		#region Information For User Interface (WinForm Display Related Implementation)

		/// <summary>
		/// Bytes per hex-dump row. OnItemListViewSelectedIndexChanged uses it for the row count and
		/// OnDataListViewRetrieveVirtualItem for each row's offset, so both stay in step when it
		/// changes.
		/// </summary>
		private int m_HexDataBytesPerLine = 16;

		private System.ComponentModel.Container components = null;

		private SplitContainer m_HorizontalSplitter;

		private CustomControls.FlatTabControl m_ItemDetailsTab;
		private TabPage m_ItemPropertiesTabPage;
		private TabPage m_ItemDataTabPage;
		private TabPage m_ItemDataAsciiTabPage;

		private CustomControls.ListViewMultiImage m_ItemListView;
		private ColumnHeader m_ItemListHeaderImageNavigate;
		private ColumnHeader m_ItemListHeaderImageFlag;
		private ColumnHeader m_ItemListHeaderImageItem;
		private ColumnHeader m_ItemListHeaderTime;
		private ColumnHeader m_ItemListHeaderStream;
		private ColumnHeader m_ItemListHeaderMessage;
		/// <summary>
		/// Header captions can be replaced from outside the page. The time column's caption is also
		/// set by UpdateTimeFormat.
		/// </summary>
		public string ItemListHeaderTimeText {
			get { return m_ItemListHeaderTime.Text; }
			set { m_ItemListHeaderTime.Text = value; }
		}
		public string ItemListHeaderMessageText {
			get { return m_ItemListHeaderMessage.Text; }
			set { m_ItemListHeaderMessage.Text = value; }
		}
		public string ItemListHeaderStreamText {
			get { return m_ItemListHeaderStream.Text; }
			set { m_ItemListHeaderStream.Text = value; }
		}
		/// <summary>
		/// Fixed pixel widths for the item list. OnResize gives the message column whatever width
		/// these leave over.
		/// </summary>
		private const int m_ItemListImageColumnWidth = 20;
		private const int m_ItemListTimeColumnWidth = 80;
		private const int m_ItemListStreamColumnWidth = 100;

		private CustomControls.FlatListViewHeader m_PropertyListView;
		private ColumnHeader m_PropertyListHeaderImage;
		private ColumnHeader m_PropertyListHeaderName;
		private ColumnHeader m_PropertyListHeaderAddress;
		private ColumnHeader m_PropertyListHeaderValue;
		private ColumnHeader m_PropertyListHeaderStream;
		public string PropertyListHeaderNameText {
			get { return m_PropertyListHeaderName.Text; }
			set { m_PropertyListHeaderName.Text = value; }
		}
		public string PropertyListHeaderAddressText {
			get { return m_PropertyListHeaderAddress.Text; }
			set { m_PropertyListHeaderAddress.Text = value; }
		}
		public string PropertyListHeaderValueText {
			get { return m_PropertyListHeaderValue.Text; }
			set { m_PropertyListHeaderValue.Text = value; }
		}
		public string PropertyListHeaderStreamText {
			get { return m_PropertyListHeaderStream.Text; }
			set { m_PropertyListHeaderStream.Text = value; }
		}
		/// <summary>
		/// Fixed pixel widths for the property list. OnResize recomputes the name, address and
		/// value columns from the remaining width instead of using the name and address constants.
		/// </summary>
		private const int m_PropertyListImageColumnWidth = 20;
		private const int m_PropertyListNameColumnWidth = 100;
		private const int m_PropertyListAddressColumnWidth = 100;
		private const int m_PropertyListStreamColumnWidth = 100;

		private CustomControls.FlatListViewHeader m_DataListView;
		private ColumnHeader m_DataListHeaderOffset;
		private ColumnHeader m_DataListHeaderDataHex;
		private ColumnHeader m_DataListHeaderDataAscii;
		public string DataListHeaderOffsetText {
			get { return m_DataListHeaderOffset.Text; }
			set { m_DataListHeaderOffset.Text = value; }
		}
		public string DataListHeaderDataHexText {
			get { return m_DataListHeaderDataHex.Text; }
			set { m_DataListHeaderDataHex.Text = value; }
		}
		public string DataListHeaderDataAsciiText {
			get { return m_DataListHeaderDataAscii.Text; }
			set { m_DataListHeaderDataAscii.Text = value; }
		}
		/// <summary>
		/// The ASCII column width is only an initial value. OnResize keeps whatever width it has,
		/// so a user's column drag survives a resize.
		/// </summary>
		private const int m_DataListOffsetColumnWidth = 100;
		private const int m_DataListDataAsciiColumnWidth = 200;

		private Panel m_DataAsciiPanel;
		private RichTextBox m_DataAsciiTextBox;

		#endregion

		#region Construction

		/// <summary>
		/// Builds the whole control tree in code. The horizontal splitter holds the item list in
		/// its top panel and a tab control with Properties, Data(Hex) and Data(Ascii) pages in its
		/// bottom panel.
		/// </summary>
		public StreamTabPage()
			: base() {

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Every child control is created before any property is set, because later setup lines
			// size one control from another, such as the list views from the splitter panels.
			m_HorizontalSplitter = new SplitContainer();

			m_ItemDetailsTab = new CustomControls.FlatTabControl();
			m_ItemPropertiesTabPage = new TabPage();
			m_ItemDataTabPage = new TabPage();
			m_ItemDataAsciiTabPage = new TabPage();

			m_ItemListView = new CustomControls.ListViewMultiImage();
			m_ItemListHeaderImageNavigate = new ColumnHeader();
			m_ItemListHeaderImageFlag = new ColumnHeader();
			m_ItemListHeaderImageItem = new ColumnHeader();
			m_ItemListHeaderTime = new ColumnHeader();
			m_ItemListHeaderStream = new ColumnHeader();
			m_ItemListHeaderMessage = new ColumnHeader();

			m_PropertyListView = new CustomControls.FlatListViewHeader();
			m_PropertyListHeaderImage = new ColumnHeader();
			m_PropertyListHeaderName = new ColumnHeader();
			m_PropertyListHeaderAddress = new ColumnHeader();
			m_PropertyListHeaderValue = new ColumnHeader();
			m_PropertyListHeaderStream = new ColumnHeader();

			m_DataListView = new CustomControls.FlatListViewHeader();
			m_DataListHeaderOffset = new ColumnHeader();
			m_DataListHeaderDataHex = new ColumnHeader();
			m_DataListHeaderDataAscii = new ColumnHeader();

			m_DataAsciiPanel = new Panel();
			m_DataAsciiTextBox = new RichTextBox();

			// Both layout handlers are attached before any streams exist, so a resize during or
			// after construction already repositions the children.
			Resize += new System.EventHandler(OnResize);
			m_HorizontalSplitter.SplitterMoved += new SplitterEventHandler(OnHorizontalSplitterMoved);

			// Layout is suspended for the page and the splitter panels while properties are set,
			// and resumed after the splitter is added, so each change does not trigger its own
			// layout pass.
			SuspendLayout();

			((System.ComponentModel.ISupportInitialize)(m_HorizontalSplitter)).BeginInit();
			m_HorizontalSplitter.Panel1.SuspendLayout();
			m_HorizontalSplitter.Panel2.SuspendLayout();
			m_HorizontalSplitter.SuspendLayout();

			m_HorizontalSplitter.Dock = System.Windows.Forms.DockStyle.None;
			m_HorizontalSplitter.Location = new System.Drawing.Point(3, 3);
			m_HorizontalSplitter.Name = "HorizontalContainer";
			m_HorizontalSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
			m_HorizontalSplitter.Panel1.Controls.Add(m_ItemListView);
			m_HorizontalSplitter.Panel2.Controls.Add(m_ItemDetailsTab);
			m_HorizontalSplitter.Size = Size;
			// The split starts at half of the page's size at construction time. OnResize later
			// changes the splitter's size but never sets SplitterDistance again.
			m_HorizontalSplitter.SplitterDistance = Size.Height / 2;
			m_HorizontalSplitter.TabIndex = 0;
			m_HorizontalSplitter.BackColor = this.BackColor;

			// Column order decides which sub-item lands where: the item's own image goes in the
			// first column, then two image sub-items, time, stream name and message, matching the
			// order used in OnItemListViewRetrieveVirtualItem.
			m_ItemListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { m_ItemListHeaderImageNavigate, m_ItemListHeaderImageFlag, m_ItemListHeaderImageItem, m_ItemListHeaderTime, m_ItemListHeaderStream, m_ItemListHeaderMessage });
			m_ItemListView.FullRowSelect = true;
			m_ItemListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			m_ItemListView.Location = new System.Drawing.Point(0, 0);
			m_ItemListView.Name = "ItemListView";
			m_ItemListView.Size = new System.Drawing.Size(m_HorizontalSplitter.Width, m_HorizontalSplitter.Panel1.Height);
			m_ItemListView.TabIndex = 0;
			m_ItemListView.UseCompatibleStateImageBehavior = false;
			m_ItemListView.View = System.Windows.Forms.View.Details;
			// In virtual mode the list holds no items of its own. Each visible row is requested
			// through RetrieveVirtualItem, and VirtualListSize stays 0 until CreateStreamItems
			// sets it.
			m_ItemListView.VirtualMode = true;
			m_ItemListView.VirtualListSize = 0;
			m_ItemListView.MultiSelect = false;
			m_ItemListView.HideSelection = false;
			m_ItemListView.ShowItemToolTips = true;
			m_ItemListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnItemListViewRetrieveVirtualItem);
			m_ItemListView.SelectedIndexChanged += new EventHandler(this.OnItemListViewSelectedIndexChanged);
			m_ItemListView.DoubleClick += new System.EventHandler(this.OnItemListViewDoubleClick);

			m_ItemListHeaderImageNavigate.Text = "";
			m_ItemListHeaderImageNavigate.Width = m_ItemListImageColumnWidth;
			m_ItemListHeaderImageFlag.Text = "";
			m_ItemListHeaderImageFlag.Width = m_ItemListImageColumnWidth;
			m_ItemListHeaderImageItem.Text = "";
			m_ItemListHeaderImageItem.Width = m_ItemListImageColumnWidth;
			m_ItemListHeaderTime.Width = m_ItemListTimeColumnWidth;
			m_ItemListHeaderTime.Text = "";
			m_ItemListHeaderTime.TextAlign = HorizontalAlignment.Right;
			m_ItemListHeaderMessage.Width = 50;
			m_ItemListHeaderMessage.Text = "";
			// The stream column starts hidden at width 0. OnResize widens it only in multi-stream
			// mode.
			m_ItemListHeaderStream.Width = 0;

			m_ItemDetailsTab.Controls.Add(m_ItemPropertiesTabPage);
			m_ItemDetailsTab.Controls.Add(m_ItemDataTabPage);
			m_ItemDetailsTab.Controls.Add(m_ItemDataAsciiTabPage);
			m_ItemDetailsTab.Location = new System.Drawing.Point(0, 0);
			m_ItemDetailsTab.Name = "ItemDetailsTab";
			m_ItemDetailsTab.SelectedIndex = 0;
			m_ItemDetailsTab.Size = new System.Drawing.Size(m_HorizontalSplitter.Width, m_HorizontalSplitter.Panel2.Height);
			m_ItemDetailsTab.TabIndex = 0;

			m_ItemPropertiesTabPage.Location = new System.Drawing.Point(4, 22);
			m_ItemPropertiesTabPage.Name = "ItemPropertiesTabPage";
			m_ItemPropertiesTabPage.Padding = new System.Windows.Forms.Padding(3);
			m_ItemPropertiesTabPage.Size = new System.Drawing.Size(293, 94);
			m_ItemPropertiesTabPage.TabIndex = 0;
			m_ItemPropertiesTabPage.Text = "Properties";
			m_ItemPropertiesTabPage.UseVisualStyleBackColor = true;
			m_ItemPropertiesTabPage.Controls.Add(m_PropertyListView);

			m_ItemDataTabPage.Location = new System.Drawing.Point(4, 22);
			m_ItemDataTabPage.Name = "ItemDataTabPage";
			m_ItemDataTabPage.Padding = new System.Windows.Forms.Padding(3);
			m_ItemDataTabPage.Size = new System.Drawing.Size(293, 94);
			m_ItemDataTabPage.TabIndex = 1;
			m_ItemDataTabPage.Text = "Data(Hex)";
			m_ItemDataTabPage.UseVisualStyleBackColor = true;
			m_ItemDataTabPage.Controls.Add(m_DataListView);

			m_ItemDataAsciiTabPage.Location = new System.Drawing.Point(4, 22);
			m_ItemDataAsciiTabPage.Name = "ItemDataTabPage";
			m_ItemDataAsciiTabPage.Padding = new System.Windows.Forms.Padding(3);
			m_ItemDataAsciiTabPage.Size = new System.Drawing.Size(293, 94);
			m_ItemDataAsciiTabPage.TabIndex = 1;
			m_ItemDataAsciiTabPage.Text = "Data(Ascii)";
			m_ItemDataAsciiTabPage.UseVisualStyleBackColor = true;
			m_ItemDataAsciiTabPage.Controls.Add(m_DataAsciiPanel);

			// The property list has columns for image, stream, name, address and value.
			// FillPropertyListView adds its sub-items in that same order.
			m_PropertyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { m_PropertyListHeaderImage, m_PropertyListHeaderStream, m_PropertyListHeaderName, m_PropertyListHeaderAddress, m_PropertyListHeaderValue });
			m_PropertyListView.Location = new System.Drawing.Point(0, 0);
			m_PropertyListView.Name = "PropertyListView";
			m_PropertyListView.Size = new System.Drawing.Size(m_HorizontalSplitter.Width, m_HorizontalSplitter.Panel2.Height);
			m_PropertyListView.TabIndex = 0;
			m_PropertyListView.UseCompatibleStateImageBehavior = false;
			m_PropertyListView.View = System.Windows.Forms.View.Details;
			m_PropertyListHeaderImage.Text = "";
			m_PropertyListHeaderImage.Width = m_PropertyListImageColumnWidth;
			m_PropertyListHeaderName.Width = m_PropertyListNameColumnWidth;
			m_PropertyListHeaderAddress.Width = m_PropertyListAddressColumnWidth;
			// Hidden until OnResize finds multi-stream mode.
			m_PropertyListHeaderStream.Width = 0;

			m_DataListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { m_DataListHeaderOffset, m_DataListHeaderDataHex, m_DataListHeaderDataAscii });
			m_DataListView.Location = new System.Drawing.Point(0, 0);
			m_DataListView.Name = "DataListView";
			m_DataListView.Size = new System.Drawing.Size(m_HorizontalSplitter.Width, m_HorizontalSplitter.Panel2.Height);
			m_DataListView.TabIndex = 0;
			m_DataListView.UseCompatibleStateImageBehavior = false;
			m_DataListView.View = System.Windows.Forms.View.Details;
			// The hex dump is also virtual. Its rows are built on demand from the selected item's
			// buffer by OnDataListViewRetrieveVirtualItem.
			m_DataListView.VirtualMode = true;
			m_DataListView.VirtualListSize = 0;
			m_DataListView.MultiSelect = false;
			m_DataListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnDataListViewRetrieveVirtualItem);
			m_DataListHeaderOffset.Width = m_DataListOffsetColumnWidth;
			// The hex column starts at width 0. OnResize gives it the width left over by the
			// offset and ASCII columns.
			m_DataListHeaderDataHex.Width = 0;
			m_DataListHeaderDataAscii.Width = m_DataListDataAsciiColumnWidth;

			m_DataAsciiPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			m_DataAsciiPanel.Location = new System.Drawing.Point(0, 0);
			m_DataAsciiPanel.Name = "DataAsciiPanel";
			m_DataAsciiPanel.Size = new System.Drawing.Size(133, 87);
			m_DataAsciiPanel.TabIndex = 1;
			m_DataAsciiPanel.Controls.Add(m_DataAsciiTextBox);

			// Matches the page's background so the read-only text box does not look like an input
			// field. OnResize sets it again.
			m_DataAsciiTextBox.BackColor = this.BackColor;
			m_DataAsciiTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			m_DataAsciiTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			m_DataAsciiTextBox.Location = new System.Drawing.Point(0, 0);
			m_DataAsciiTextBox.Name = "DataAsciiTextBox";
			m_DataAsciiTextBox.ReadOnly = true;
			m_DataAsciiTextBox.Size = new System.Drawing.Size(133, 87);
			m_DataAsciiTextBox.TabIndex = 2;
			m_DataAsciiTextBox.Text = "";

			// Now really add the controls.
			Controls.Add(m_HorizontalSplitter);

			// The resume calls undo the suspends in reverse nesting order, and EndInit closes the
			// BeginInit on the splitter.
			m_HorizontalSplitter.Panel1.ResumeLayout(false);
			m_HorizontalSplitter.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(m_HorizontalSplitter)).EndInit();
			m_HorizontalSplitter.ResumeLayout(false);


			ResumeLayout(false);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		#region Stream Management

		/// <summary>
		/// Set by CreateStreamItems when more than one stream is shown. It controls whether
		/// OnResize shows the stream columns.
		/// </summary>
		private bool m_MultiStreamMode;

		/// <summary>
		/// Only used to format the time column. It must be set before rows are drawn, because
		/// OnItemListViewRetrieveVirtualItem calls it without a null check.
		/// </summary>
		private Streams m_StreamManager;

		/// <summary>
		/// The streams currently on display. This list's reference is also the current entry in
		/// m_HistoryList, and history lookups compare by reference, not by content.
		/// </summary>
		private List<Streams.IStream> m_Streams;

		/// <summary>
		/// Navigation history: each entry is a list of streams that has been shown. Setting Streams
		/// resets it to one entry, and double-clicking a link appends to its end.
		/// </summary>
		private List<List<Streams.IStream>> m_HistoryList;

		/// <summary>
		/// All displayed rows in display order. The virtual list index is the index into this list.
		/// </summary>
		private List<ItemData> m_ItemDataList;

		/// <summary>
		/// The row whose buffer the hex dump shows, or null after CreateStreamItems resets it.
		/// </summary>
		private ItemData m_SelectedItemData;

		/// <summary>
		/// Rebuilds every view from m_Streams. m_Streams must hold at least one stream, since index
		/// 0 is read without a check. Detail views are cleared and the property list ends up
		/// showing the state after the last item.
		/// </summary>
		private void CreateStreamItems() {

			// The tab caption is always the first stream's name, even when several streams are
			// merged.
			Text = m_Streams[0].Name;
			m_ItemDataList = new List<ItemData>();
			m_SelectedItemData = null;
			m_DataListView.VirtualListSize = 0;
			m_DataListView.Invalidate();
			m_DataAsciiTextBox.Text = "";

			// BeginUpdate suppresses repainting while the virtual size drops to 0 and the list is
			// rebuilt. EndUpdate at the end repaints once.
			m_ItemListView.BeginUpdate();
			m_ItemListView.VirtualListSize = 0;

			foreach (Streams.IStreamItem Item in m_Streams[0].Items) {
				ItemData id = new ItemData(m_Streams[0].Name, Item);
				m_ItemDataList.Add(id);
			}

			// Merges each further stream into the list by OrderId, with ties placed after existing
			// rows. For example, with OrderIds [1,4,7] and a stream holding [3,8]: 3 is inserted
			// before 4 at j=1, then 8 finds nothing larger from j=1 onward and is appended, giving
			// [1,3,4,7,8].
			if (m_Streams.Count > 1) {
				for (int i = 1; i < m_Streams.Count; i++) {
					// j is reset for each stream but not between items of the same stream, so each
					// search resumes where the previous item went. The result is in OrderId order
					// when each stream lists its items in ascending OrderId.
					int j = 0;
					foreach (Streams.IStreamItem Item in m_Streams[i].Items) {
						ItemData id = new ItemData(m_Streams[i].Name, Item);
						for (; j < m_ItemDataList.Count; j++) {
							if (Item.OrderId < m_ItemDataList[j].Item.OrderId) {
								m_ItemDataList.Insert(j, id);
								break;
							}
						}
						// When the loop ran off the end, no existing row has a larger OrderId, so
						// the item is appended.
						if (j >= m_ItemDataList.Count) {
							m_ItemDataList.Add(id);
						}
					}
				}
				// MultiStream is set before the virtual size, and its setter re-runs OnResize, so
				// the stream column appears or disappears as the mode changes.
				MultiStream = true;
				ImageIndex = -1;
			}
			else {
				// A single stream shows an image chosen from its Flag, and an index of 0 is mapped
				// to -1, which shows no image. Merged views always show none.
				int n = MainForm.GetStreamImageIndex(m_Streams[0].Flag);
				ImageIndex = n != 0 ? n : -1;
				MultiStream = false;
			}

			m_ItemListView.VirtualListSize = m_ItemDataList.Count;
			// Passing the last index shows property values as they stand after all items. An empty
			// list gives -1, and the property list is then simply cleared.
			FillPropertyListView(m_ItemDataList.Count - 1);

			m_ItemListView.EndUpdate();
		}

		/// <summary>
		/// Shows the properties in effect at row EndIndex. It scans from EndIndex back to row 0 and
		/// keeps only the latest set entry for each PropertyName. For example, rows [A set, B set,
		/// A set] with EndIndex 2 produce B from row 1 followed by A from row 2; the earlier A is
		/// skipped.
		/// </summary>
		private void FillPropertyListView(int EndIndex) {

			List<ItemData> PropertyList = new List<ItemData>();

			// Get all actual property values
			for (int i = EndIndex; i >= 0; i--) {
				// Only set and extended-set items are considered. Other item kinds, clear entries
				// included, do not take part in this scan.
				if (m_ItemDataList[i].Item.IsPropertySet || m_ItemDataList[i].Item.IsPropertySetExtended) {
					bool found = false;
					foreach (ItemData Item in PropertyList) {
						if (Item.Item.PropertyName.Equals(m_ItemDataList[i].Item.PropertyName)) {
							found = true;
							break;
						}
					}
					// Inserting at the front while scanning backwards leaves the kept entries in
					// ascending row order.
					if (!found) {
						PropertyList.Insert(0, m_ItemDataList[i]);
					}
				}
			}

			// Display all actual property values
			m_PropertyListView.Items.Clear();
			// Each row's sub-items follow the column order: empty image column, stream name,
			// property name, address, value.
			foreach (ItemData Item in PropertyList) {

				if (Item.Item.IsPropertySetExtended) {

					// Extended values are split into one row per comma-separated part. For
					// example, "a=1,b" gives rows with address a and value 1, and with address b
					// and an empty value. A part with two or more '=' signs gets empty address and
					// value.
					string[] strArry = Item.Item.PropertyValue.Split(new char[] { ',' });

					foreach (string str in strArry) {

						ListViewItem lvi = new ListViewItem("");
						lvi.SubItems.Add(Item.Name);
						lvi.SubItems.Add(Item.Item.PropertyName);
						string[] param = str.Split('=');
						if (param.Length == 2) {
							lvi.SubItems.Add(param[0]);
							lvi.SubItems.Add(param[1]);
						}
						else if (param.Length == 1) {
							lvi.SubItems.Add(param[0]);
							lvi.SubItems.Add("");
						}
						else {
							lvi.SubItems.Add("");
							lvi.SubItems.Add("");
						}
						m_PropertyListView.Items.Add(lvi);
					}
				}
				else {
					ListViewItem lvi = new ListViewItem("");
					lvi.SubItems.Add(Item.Name);
					lvi.SubItems.Add(Item.Item.PropertyName);
					lvi.SubItems.Add("");
					lvi.SubItems.Add(Item.Item.PropertyValue);
					m_PropertyListView.Items.Add(lvi);
				}
			}
		}

		/// <summary>
		/// Looks up the current entry in the history by reference and checks its two neighbours for
		/// Link, checking the previous entry first. The result is None when there is no history,
		/// when the current list is not in it, or when neither neighbour contains Link.
		/// </summary>
		private HistoryRelation GetHistoryRelation(Streams.IStream Link) {
			if (m_HistoryList != null) {
				int i = 0;
				foreach (List<Streams.IStream> Streams in m_HistoryList) {
					// Reference comparison: two different lists with the same streams do not
					// match.
					if (Streams == m_Streams) {
						if (i > 0 && m_HistoryList[i - 1].Contains(Link)) {
							return HistoryRelation.Previous;
						}
						if (m_HistoryList.Count > (i + 1) && m_HistoryList[i + 1].Contains(Link)) {
							return HistoryRelation.Next;
						}
					}
					i++;
				}
			}
			return HistoryRelation.None;
		}

		/// <summary>
		/// Raised only after a link row is double-clicked and the page has switched to the linked
		/// stream. The sender is this page.
		/// </summary>
		private event EventHandler m_ListChangedHandler;

		public event EventHandler ListChangedHandler {
			add { m_ListChangedHandler += value; }
			remove { m_ListChangedHandler -= value; }
		}

		/// <summary>
		/// Setting this discards the whole history and starts a new one with the given list as its
		/// only entry, then rebuilds all views. The list must not be empty, because
		/// CreateStreamItems reads element 0.
		/// </summary>
		public List<Streams.IStream> Streams {
			get { return m_Streams; }
			set {
				m_Streams = value;
				if (m_HistoryList != null) {
					m_HistoryList.Clear();
				}
				else {
					m_HistoryList = new List<List<Streams.IStream>>();
				}
				// The history holds the same list reference as m_Streams, which lets Navigate and
				// GetHistoryRelation find the current entry.
				m_HistoryList.Add(m_Streams);
				CreateStreamItems();
			}
		}

		public Streams StreamManager {
			get { return m_StreamManager; }
			set { m_StreamManager = value; }
		}

		public ImageList StreamImageList {
			get { return m_ItemListView.SmallImageList; }
			set { m_ItemListView.SmallImageList = value; }
		}

		/// <summary>
		/// True when the current list is not the first history entry. This does not check that the
		/// current list is in the history at all.
		/// </summary>
		public bool PreviousStream {
			get {
				if ((m_HistoryList == null) || (m_Streams == null)) {
					return false;
				}
				if (m_HistoryList.Count == 0) {
					return false;
				}
				if (m_HistoryList[0] == m_Streams) {
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// True when the current list is not the last history entry. Because double-click always
		/// appends, this can be true after moving back with Navigate.
		/// </summary>
		public bool NextStream {
			get {
				if ((m_HistoryList == null) || (m_Streams == null)) {
					return false;
				}
				if (m_HistoryList.Count == 0) {
					return false;
				}
				if (m_HistoryList[m_HistoryList.Count - 1] == m_Streams) {
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Setting a changed value re-runs OnResize, which widens or hides the stream columns.
		/// Setting the same value does nothing.
		/// </summary>
		public bool MultiStream {
			get { return m_MultiStreamMode; }
			set {
				if (m_MultiStreamMode != value) {
					m_MultiStreamMode = value;
					OnResize(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Moves one history entry forward or back from the current entry, found by reference, and
		/// rebuilds the views. At either end, or when the current list is not in the history,
		/// nothing changes. History entries are never removed here. Unlike a double-click, this
		/// does not raise ListChangedHandler.
		/// </summary>
		public void Navigate(bool bForward) {
			int index = 0;
			int oldindex = -1;
			// m_HistoryList is read without a null check, so Streams must have been set or a link
			// double-clicked first.
			foreach (List<Streams.IStream> Streams in m_HistoryList) {
				if (Streams == m_Streams) {
					oldindex = index;
					break;
				}
				index++;
			}
			if (oldindex == -1) {
				return;
			}
			if (bForward) {
				if ((oldindex + 1) < m_HistoryList.Count) {
					m_Streams = m_HistoryList[oldindex + 1];
					CreateStreamItems();
				}
			}
			else {
				if (oldindex > 0) {
					m_Streams = m_HistoryList[oldindex - 1];
					CreateStreamItems();
				}
			}
		}

		/// <summary>
		/// Only changes the time column caption. The times themselves come from
		/// m_StreamManager.GetTime whenever a row is drawn, so callers use InvalidateTimeFormat to
		/// redraw them. Enum values not listed here keep the old caption.
		/// </summary>
		public void UpdateTimeFormat(TimeTypeOption Type) {
			switch (Type) {
				case TimeTypeOption.DateTime:
					m_ItemListHeaderTime.Text = "Date / Time";
					break;
				case TimeTypeOption.DiffBegin:
					m_ItemListHeaderTime.Text = "Diff Start";
					break;
				case TimeTypeOption.DiffPrevious:
					m_ItemListHeaderTime.Text = "Diff Prev.";
					break;
				case TimeTypeOption.DiffRefPoint:
					m_ItemListHeaderTime.Text = "Diff Ref.";
					break;
				case TimeTypeOption.TimeStamp:
					m_ItemListHeaderTime.Text = "Timestamp";
					break;
			}
		}

		/// <summary>
		/// Invalidating the virtual list makes every visible row be requested again, so the time
		/// column is re-formatted.
		/// </summary>
		public void InvalidateTimeFormat() {
			m_ItemListView.Invalidate();
		}

		/// <summary>
		/// Empties all views and the row list. m_Streams and the history are kept, so
		/// PreviousStream, NextStream and Navigate still act on the old history.
		/// </summary>
		public void Clear() {
			Text = "";
			if (m_ItemDataList != null) {
				m_ItemDataList.Clear();
			}
			m_ItemListView.VirtualListSize = 0;
			m_ItemListView.Invalidate();
			m_DataListView.VirtualListSize = 0;
			m_DataListView.Invalidate();
			m_PropertyListView.Items.Clear();
			m_DataAsciiTextBox.Text = "";
		}
		#endregion

		#region Events

		/// <summary>
		/// Builds one item-list row on demand. The item's kind decides the message, text colour and
		/// image indexes; the first matching test in the chain wins. Indexes beyond the row list
		/// get a blank row.
		/// </summary>
		private void OnItemListViewRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
			e.Item = new ListViewItem("");
			e.Item.UseItemStyleForSubItems = false;
			// The count check guards against the list view asking for a row after m_ItemDataList
			// was cleared while VirtualListSize was still larger.
			if (e.ItemIndex < m_ItemDataList.Count) {

				Streams.IStreamItem Item = m_ItemDataList[e.ItemIndex].Item;
				int nImages = 0;
				int nParentStreamFlag = 0;
				int nNavigateImage = 0;
				string strMessage;
				Color textcolor = e.Item.ForeColor;

				// The row's main image index: 0 by default and 1 for notable items. Link rows
				// override it with 2 or 3 when the linked stream is in the previous history entry
				// and 4 or 5 when it is in the next, taking the higher number when the item is
				// notable.
				if (Item.Notable) {
					nImages = 1;
				}

				// Start and end items show the stream name with a marker, because they have no
				// message of their own.
				if (Item.IsStart) {
					strMessage = strMessage = m_ItemDataList[e.ItemIndex].Name + "<begin>";
				}

				else if (Item.IsLinkSource) {
					// Link rows show the linked stream's name in blue. The navigate image index
					// depends on the linked stream, with WasNotable taking precedence over
					// Notable.
					HistoryRelation Relation = GetHistoryRelation(Item.LinkedStream);
					if (Relation == HistoryRelation.Previous) {
						nImages = Item.Notable ? 3 : 2;
					}
					else if (Relation == HistoryRelation.Next) {
						nImages = Item.Notable ? 5 : 4;
					}
					// Link sources use indexes 16 to 18, and link sinks use 19 to 21 in the same
					// pattern.
					nNavigateImage = 16;
					if (Item.LinkedStream.WasNotable) {
						nNavigateImage = 18;
					}
					else if (Item.LinkedStream.Notable) {
						nNavigateImage = 17;
					}
					strMessage = Item.LinkedStream.Name;
					textcolor = Color.Blue;
					nParentStreamFlag = MainForm.GetStreamImageIndex(Item.LinkedStream.Flag);
				}

				else if (Item.IsLinkSink) {
					HistoryRelation Relation = GetHistoryRelation(Item.LinkedStream);
					if (Relation == HistoryRelation.Previous) {
						nImages = Item.Notable ? 3 : 2;
					}
					else if (Relation == HistoryRelation.Next) {
						nImages = Item.Notable ? 5 : 4;
					}
					nNavigateImage = 19;
					if (Item.LinkedStream.WasNotable) {
						nNavigateImage = 21;
					}
					else if (Item.LinkedStream.Notable) {
						nNavigateImage = 20;
					}
					strMessage = Item.LinkedStream.Name;
					textcolor = Color.Blue;
					nParentStreamFlag = MainForm.GetStreamImageIndex(Item.LinkedStream.Flag);
				}

				else if (Item.IsMessage) {
					// Message rows that carry a buffer get a separate image so rows with data for
					// the hex and ASCII tabs stand out.
					if (Item.Buffer != null) {
						nNavigateImage = 22;
					}
					strMessage = Item.Message;
				}

				else if (Item.IsPropertySet) {
					// A set entry with a null value shows "<set>" in place of the value.
					strMessage = Item.PropertyName + ": " + (Item.PropertyValue != null ? Item.PropertyValue : "<set>");
					textcolor = Color.DarkGray;
				}

				else if (Item.IsPropertySetExtended) {
					strMessage = Item.PropertyName + ": <set>";
					textcolor = Color.DarkGray;
				}

				else if (Item.IsPropertyClear) {
					strMessage = Item.PropertyName + ": <deleted>";
					textcolor = Color.DarkGray;
				}

				else if (Item.IsEnd) {
					strMessage = m_ItemDataList[e.ItemIndex].Name + "<end>";
				}

				else {
					// Shown when an item matches none of the known kinds.
					strMessage = "Internal ERROR";
				}

				// The sub-items follow the column order: the linked stream's flag image, the
				// navigate image, time, stream name and message.
				e.Item.ImageIndex = nImages;

				// nParentStreamFlag stays 0 unless the row is a link, in which case MainForm picks
				// the index from the linked stream's Flag.
				var stream_item = new CustomControls.ListViewMultiImage.ImageSubItem(nParentStreamFlag);
				e.Item.SubItems.Add(stream_item);

				var navigate_images = new CustomControls.ListViewMultiImage.ImageSubItem(nNavigateImage);
				e.Item.SubItems.Add(navigate_images);

				// GetTime receives this row's timestamp and the previous row's timestamp, or 0 for
				// the first row. This lets the difference formats be computed per row without
				// keeping any state here.
				e.Item.SubItems.Add(m_StreamManager.GetTime(Item.Timestamp, (e.ItemIndex != 0) ? m_ItemDataList[e.ItemIndex - 1].Item.Timestamp : 0));
				e.Item.SubItems.Add(m_ItemDataList[e.ItemIndex].Name);
				ListViewItem.ListViewSubItem lviSub = new ListViewItem.ListViewSubItem();
				lviSub.Text = strMessage;
				lviSub.ForeColor = textcolor;

				e.Item.SubItems.Add(lviSub);
			}
			else {
				// Rows past the end of the list get empty sub-items so the list view still has
				// something to draw.
				e.Item.SubItems.Add("");
				e.Item.SubItems.Add("");
				e.Item.SubItems.Add("");
			}
		}

		/// <summary>
		/// Acts only on a single valid selection. It clears both data views, then for a message
		/// item with a non-empty buffer sizes the hex dump and fills the text view, and finally
		/// rebuilds the property list as of the selected row.
		/// </summary>
		private void OnItemListViewSelectedIndexChanged(object sender, EventArgs e) {
			if ((m_ItemListView.SelectedIndices.Count == 1) && (m_ItemListView.SelectedIndices[0] < m_ItemDataList.Count)) {
				m_DataAsciiTextBox.Text = "";
				// Resetting to 0 first means a non-message row, or a message without data, leaves
				// the hex tab empty.
				m_DataListView.VirtualListSize = 0;
				m_SelectedItemData = m_ItemDataList[m_ItemListView.SelectedIndices[0]];
				if (m_SelectedItemData.Item.IsMessage) {
					byte[] Data = m_SelectedItemData.Item.Buffer;
					if ((Data != null) && (Data.Length > 0)) {
						// Row count is the buffer length divided by bytes per line, rounded up.
						// For example, 40 bytes gives 40/16 = 2 with remainder 8, so 3 rows.
						m_DataListView.VirtualListSize = Data.Length / m_HexDataBytesPerLine;
						if ((Data.Length % m_HexDataBytesPerLine) != 0) {
							m_DataListView.VirtualListSize += 1;
							m_DataListView.Invalidate();
						}
						// The whole buffer is decoded as UTF-8 for the ASCII tab. The hex tab
						// instead shows bytes outside 0x20 to 0x7f as spaces.
						m_DataAsciiTextBox.Text = System.Text.Encoding.UTF8.GetString(Data);
					}
				}
				// With this index the property tab shows the property values in effect at the
				// moment of the selected item.
				FillPropertyListView(m_ItemListView.SelectedIndices[0]);
			}
		}

		/// <summary>
		/// Double-clicking a link row shows only its linked stream. The new one-element list is
		/// appended to the end of the history even when the current entry is an earlier one,
		/// becomes current, and ListChangedHandler is raised.
		/// </summary>
		private void OnItemListViewDoubleClick(object sender, EventArgs e) {
			if ((m_ItemListView.SelectedIndices.Count == 1) && (m_ItemListView.SelectedIndices[0] < m_ItemDataList.Count)) {
				if (m_ItemDataList[m_ItemListView.SelectedIndices[0]].Item.IsLinkSink || m_ItemDataList[m_ItemListView.SelectedIndices[0]].Item.IsLinkSource) {
					// The local list shadows the Streams property within this block. Its type is
					// still the nested type of the Streams class.
					List<Streams.IStream> Streams = new List<Streams.IStream>();
					Streams.Add(m_ItemDataList[m_ItemListView.SelectedIndices[0]].Item.LinkedStream);
					if (m_HistoryList == null) {
						m_HistoryList = new List<List<Streams.IStream>>();
					}
					// Appending the same reference that becomes m_Streams lets GetHistoryRelation
					// and Navigate find it later.
					m_HistoryList.Add(Streams);
					m_Streams = Streams;
					CreateStreamItems();
					if (m_ListChangedHandler != null) {
						m_ListChangedHandler(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Builds one hex-dump row from m_SelectedItemData's buffer: offset, hex bytes and a
		/// printable-character column. When nothing is selected, or the selection has no buffer, a
		/// blank row is produced.
		/// </summary>
		private void OnDataListViewRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
			if ((m_SelectedItemData != null) && (m_SelectedItemData.Item.Buffer != null)) {
				// i is the byte offset of this row, and l is the number of bytes it shows: a full
				// line or whatever remains. For example, a 40-byte buffer at row 2 gives i = 32
				// and l = 8.
				int i = e.ItemIndex * m_HexDataBytesPerLine;
				int l = m_SelectedItemData.Item.Buffer.Length > (i + m_HexDataBytesPerLine) ? m_HexDataBytesPerLine : m_SelectedItemData.Item.Buffer.Length - i;
				System.Text.StringBuilder sb = new System.Text.StringBuilder(l * 4);
				System.Text.StringBuilder sc = new System.Text.StringBuilder(l * 2);
				for (int j = 0; j < l; j++) {
					byte b = m_SelectedItemData.Item.Buffer[j + i];
					// Each byte is written as a space followed by two uppercase hex digits.
					sb.AppendFormat(" {0:X2}", b);
					// An extra space after every eighth byte splits a 16-byte row into two groups
					// of eight.
					if (((j + 1) & 0x07) == 0x00) {
						sb.Append(" ");
					}
					// Bytes from 0x20 to 0x7f appear as characters. All others become spaces so
					// the column keeps one character per byte.
					if ((b >= 0x20) && (b <= 0x7f)) {
						sc.Append(Convert.ToChar(b));
					}
					else {
						sc.Append(" ");
					}
				}
				// The offset column shows the byte offset in decimal.
				e.Item = new ListViewItem(i.ToString());
				// A monospaced font keeps the hex and character columns aligned from row to row. A
				// new Font object is created for every row requested.
				e.Item.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
				e.Item.SubItems.Add(sb.ToString());
				e.Item.SubItems.Add(sc.ToString());
			}
			else {
				// The blank row still gets two sub-items so it matches the three columns.
				e.Item = new ListViewItem();
				e.Item.SubItems.Add("");
				e.Item.SubItems.Add("");
			}
		}

		/// <summary>
		/// Lays out every child from the page size and margins. The message, hex and property value
		/// columns get whatever width the fixed columns and SCROLLBAR_WIDTH leave. It also runs
		/// when MultiStream changes.
		/// </summary>
		private void OnResize(object sender, EventArgs e) {
			SuspendLayout();

			m_HorizontalSplitter.BackColor = BackColor;
			m_HorizontalSplitter.Location = new Point(Margin.Left, Margin.Top);
			// The splitter fills the page minus its margins, so the item list and the detail tabs
			// follow the page size.
			m_HorizontalSplitter.Size = new Size(Width - Margin.Horizontal, Height - Margin.Vertical);

			m_ItemListView.Location = new Point(m_HorizontalSplitter.Margin.Left, m_HorizontalSplitter.Panel1.Margin.Top);
			m_ItemListView.Size = new Size(m_HorizontalSplitter.Width - m_HorizontalSplitter.Margin.Horizontal, m_HorizontalSplitter.Panel1.Height - m_HorizontalSplitter.Panel1.Margin.Vertical);
			m_ItemListHeaderImageNavigate.Width = m_ItemListImageColumnWidth;
			m_ItemListHeaderImageFlag.Width = m_ItemListImageColumnWidth;
			m_ItemListHeaderImageItem.Width = m_ItemListImageColumnWidth;
			m_ItemListHeaderTime.Width = m_ItemListTimeColumnWidth;
			// The stream column is shown only in multi-stream mode, and its width is taken out of
			// the message column below.
			m_ItemListHeaderStream.Width = m_MultiStreamMode ? m_ItemListStreamColumnWidth : 0;
			// For example, a 600-pixel list with Margin.Horizontal 6 in single-stream mode gives
			// 600-6-60-80-0-18 = 436 for the message column, and 336 in multi-stream mode.
			m_ItemListHeaderMessage.Width = m_ItemListView.Width
				- (m_ItemListView.Margin.Horizontal)
				- (m_ItemListHeaderImageNavigate.Width)
				- (m_ItemListHeaderImageFlag.Width)
				- (m_ItemListHeaderImageItem.Width)
				- (m_ItemListHeaderTime.Width)
				- (m_ItemListHeaderStream.Width)
				- SCROLLBAR_WIDTH;

			m_ItemDetailsTab.Location = new Point(m_HorizontalSplitter.Margin.Left, m_HorizontalSplitter.Panel2.Margin.Top);
			m_ItemDetailsTab.Size = new Size(m_HorizontalSplitter.Width - m_HorizontalSplitter.Margin.Horizontal, m_HorizontalSplitter.Panel2.Height - m_HorizontalSplitter.Panel1.Margin.Vertical);
			// All tab pages are given the selected page's size, so switching tabs shows pages
			// already sized. The later list and panel sizes read the page sizes set here.
			if (m_ItemDetailsTab.SelectedIndex != -1) {
				Size tabsize = m_ItemDetailsTab.TabPages[m_ItemDetailsTab.SelectedIndex].Size;
				foreach (TabPage tp in m_ItemDetailsTab.TabPages) {
					tp.Size = tabsize;
				}
			}
			m_PropertyListView.Location = new Point(m_ItemPropertiesTabPage.Margin.Left, m_ItemPropertiesTabPage.Margin.Top);
			m_PropertyListView.Size = new Size(m_ItemPropertiesTabPage.Width - m_ItemPropertiesTabPage.Margin.Horizontal, m_ItemPropertiesTabPage.Height - m_ItemPropertiesTabPage.Margin.Vertical);

			// The stream column is zeroed first and then restored at the end.
			m_PropertyListHeaderStream.Width = 0;
			// Name and address each get a quarter of the width that remains after the image
			// column, and the stream column in multi-stream mode. Value gets half minus
			// SCROLLBAR_WIDTH. For example, 474 pixels gives 118, 118 and 219.
			int width = m_PropertyListView.Width - m_PropertyListView.Margin.Horizontal - m_PropertyListHeaderImage.Width;
			if (m_MultiStreamMode) {
				width -= m_PropertyListStreamColumnWidth;
			}
			m_PropertyListHeaderName.Width = width / 4;
			m_PropertyListHeaderAddress.Width = width / 4;
			m_PropertyListHeaderValue.Width = width / 2 - SCROLLBAR_WIDTH;
			m_PropertyListHeaderStream.Width = m_MultiStreamMode ? m_PropertyListStreamColumnWidth : 0;

			m_DataListView.Location = new Point(m_ItemDataTabPage.Margin.Left, m_ItemDataTabPage.Margin.Top);
			// The ASCII width is saved before resizing the list and written back afterwards, so
			// only the hex column absorbs the change.
			int w = m_DataListHeaderDataAscii.Width; // preserve user adjustments
			m_DataListView.Size = new Size(m_ItemDataTabPage.Width - m_ItemDataTabPage.Margin.Horizontal, m_ItemDataTabPage.Height - m_ItemDataTabPage.Margin.Vertical);
			// The hex column takes the list width minus margins, offset column, ASCII column and
			// scrollbar allowance.
			m_DataListHeaderDataHex.Width = m_DataListView.Width - m_DataListView.Margin.Horizontal - m_DataListHeaderOffset.Width - w - SCROLLBAR_WIDTH;
			m_DataListHeaderDataAscii.Width = w;

			m_DataAsciiTextBox.BackColor = this.BackColor;
			m_DataAsciiPanel.Location = new Point(m_ItemDataAsciiTabPage.Margin.Left, m_ItemDataAsciiTabPage.Margin.Top);
			m_DataAsciiPanel.Size = new Size(m_ItemDataAsciiTabPage.Width - m_ItemDataAsciiTabPage.Margin.Horizontal, m_ItemDataAsciiTabPage.Height - m_ItemDataAsciiTabPage.Margin.Vertical);

			ResumeLayout();
		}

		/// <summary>
		/// Dragging the splitter changes only heights. Widths are kept, and the tab pages are again
		/// given the selected page's size before the lists inside them are sized from it.
		/// </summary>
		private void OnHorizontalSplitterMoved(object sender, SplitterEventArgs e) {
			// The item list and detail tab take their new panel heights minus Panel1's vertical
			// margin.
			m_ItemListView.Size = new Size(m_ItemListView.Width, m_HorizontalSplitter.Panel1.Height - m_HorizontalSplitter.Panel1.Margin.Vertical);
			m_ItemDetailsTab.Size = new Size(m_ItemDetailsTab.Width, m_HorizontalSplitter.Panel2.Height - m_HorizontalSplitter.Panel1.Margin.Vertical);
			if (m_ItemDetailsTab.SelectedIndex != -1) {
				Size tabsize = m_ItemDetailsTab.TabPages[m_ItemDetailsTab.SelectedIndex].Size;
				foreach (TabPage tp in m_ItemDetailsTab.TabPages) {
					tp.Size = tabsize;
				}
			}
			m_PropertyListView.Size = new Size(m_PropertyListView.Width, m_ItemPropertiesTabPage.Height - m_ItemPropertiesTabPage.Margin.Vertical);
			m_DataListView.Size = new Size(m_DataListView.Width, m_ItemDataTabPage.Height - m_ItemDataTabPage.Margin.Vertical);
			m_DataAsciiPanel.Size = new Size(m_DataAsciiPanel.Width, m_ItemDataTabPage.Height - m_ItemDataTabPage.Margin.Vertical);
		}

		#endregion

		#region Scrollbar Detection

		/// <summary>
		/// Fixed pixel allowance for a vertical scrollbar, subtracted from the widest column in
		/// OnResize so that column does not force a horizontal scrollbar.
		/// </summary>
		private const int SCROLLBAR_WIDTH = 18;
		/// <summary>
		/// Win32 values: GWL_STYLE selects a window's style bits for GetWindowLong, and WS_VSCROLL
		/// is the style bit of a vertical scrollbar.
		/// </summary>
		private const int WS_VSCROLL = 0x00200000;
		private const int GWL_STYLE = -16;

		[DllImport("user32.dll")]
		private static extern int GetWindowLong(IntPtr hWnd, int Index);

		/// <summary>
		/// Returns true when the window's style bits include WS_VSCROLL. hWnd must be a valid
		/// window handle, such as a control's Handle.
		/// </summary>
		public static bool IsHScrollbarVisible(System.IntPtr hWnd) {
			int VSCROLL = WS_VSCROLL;
			return (GetWindowLong(hWnd, GWL_STYLE) & VSCROLL) != 0;
		}
		#endregion
	}
}
