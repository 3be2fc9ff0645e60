/*
 * Handles the main form's reactions to its stream, transaction and config object lists: filter
 * edits, selection changes, right-click menus, and flag changes reported for streams. Each list's
 * selection is turned into a list of streams that becomes ExpertResultTab.Streams, after which the
 * previous and next ribbon buttons follow the tab's PreviousStream and NextStream. The
 * m_StreamListViewIgnoreSelectedIndexChanged and m_TransactionListViewIgnoreSelectedIndexChanged
 * flags let code change a selection without that change feeding back into the result tab. Context
 * menus live in m_MainContextMenu from the mouse-up that builds them until the click handler
 * clears it. The file also drives the stream hierarchy window and a two-step external difference
 * viewer.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using NativeCode;
using ralroRel.Properties;
using CustomControls;

namespace ralroRel
{
	/// <summary>
	/// Main view.
	/// </summary>
	public partial class MainForm : Form
	{
		#region Ribbon menu bar control
		/// <summary>
		/// The filter text of the config object list is changed.
		/// </summary>
		private void OnLeftFilterConfigObjectTextChanged(object sender, EventArgs e)
		{
			// Only a FilterStreamControl sender is handled; the as cast gives null for any other
			// sender, and the handler then does nothing.
			FilterStreamControl filterStreamControl = sender as FilterStreamControl;

			if(filterStreamControl != null)
			{
				// With all object types chosen no type text is passed, so only the filter text applies.
				m_Streams.SetFilterConfigObject(filterStreamControl.FilterText, (filterStreamControl.FilterType == m_ConfigObjectsShowAllTypes) ? "" : filterStreamControl.FilterTypeText);
				// The config object list is rebuilt right after the new filter is stored, so what
				// it shows follows m_Streams at once.
				ReloadConfigObjects();
			}
		}
		#endregion

		#region ConfigObjectListView requests
		/// <summary>
		/// The filter text of the config object list is confirmed.
		/// </summary>
		private void OnLeftFilterConfigObjectTextConfirmed(object sender, EventArgs e)
		{
			// Confirming the filter only moves keyboard focus to the list it filters; the text
			// change has already applied the filter.
			ConfigObjectListView.Focus();
		}
		#endregion

		#region TransactionListView requests
		/// <summary>
		/// The filter text of the transaction list is changed.
		/// </summary>
		private void OnLeftFilterTransactionTextChanged(object sender, EventArgs e)
		{
			FilterStreamControl filterStreamControl = sender as FilterStreamControl;

			if(filterStreamControl != null)
			{
				// The control's FilterType value is cast straight to
				// Streams.TransactionFilterMode, so the filter types the control offers must line
				// up with that enum's values.
				m_Streams.SetFilterTransaction((Streams.TransactionFilterMode)filterStreamControl.FilterType, filterStreamControl.FilterText);
				// TransactionListView is virtual, so its row count is set from the filtered count;
				// the config object list is then reloaded as well, so it follows the transaction
				// filter too.
				TransactionListView.VirtualListSize = m_Streams.TransactionStreamCount;
				ReloadConfigObjects();
			}
		}

		/// <summary>
		/// The filter text of the transaction list is confirmed.
		/// </summary>
		private void OnLeftFilterTransactionTextConfirmed(object sender, EventArgs e)
		{
			// As with the config object filter, confirming only hands focus to the transaction
			// list.
			TransactionListView.Focus();
		}
		#endregion

		#region Common methods for the multiselect blocks.
		/// <summary>
		/// Restore the selection of the stream ListView.
		/// </summary>
		private void StreamListViewRestoreSelectedItems()
		{
			// Reselects, in the stream list, the rows of the streams the result tab currently
			// shows; with no streams in the tab there is nothing to restore and the current
			// selection is kept.
			if ((ExpertResultTab.Streams == null) || (ExpertResultTab.Streams.Count == 0))
				return;

			bool isOneVisible = false;

			foreach (Streams.IStream stream in ExpertResultTab.Streams)
			{
				// GetStreamListViewSelectionIndex gives -1 when the stream has no row in the
				// filtered list, and such streams are skipped.
				int index = GetStreamListViewSelectionIndex(stream);

				if (index != -1)
				{
					// A row counts as visible if its bounds overlap the list's client area; one
					// visible row is enough to leave the scroll position alone.
					if (StreamsListView.Items[index].Bounds.IntersectsWith(StreamsListView.ClientRectangle))
						isOneVisible = true;

					// The flag is set again before every single Add, because
					// OnStreamsListViewSelectedIndexChanged clears it on the first event it
					// swallows; without it the restored selection would be written back to the
					// result tab.
					m_StreamListViewIgnoreSelectedIndexChanged = true;
					StreamsListView.SelectedIndices.Add(index);
				}
			}

			// If none of the reselected rows is on screen, the first selected index is scrolled to
			// the top so the user sees at least one of them.
			if ((!isOneVisible) && (StreamsListView.SelectedIndices.Count != 0))
				StreamsListView.TopItem = StreamsListView.Items[StreamsListView.SelectedIndices[0]];

			StreamsListView.Invalidate();
		}

		/// <summary>
		/// Selection changed event of stream ListView.
		/// </summary>
		private void OnStreamsListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			// A programmatic selection change set this flag; the event is consumed once and the
			// flag reset, so the next change made by the user is handled normally.
			if (m_StreamListViewIgnoreSelectedIndexChanged)
			{
				m_StreamListViewIgnoreSelectedIndexChanged = false;
				return;
			}

			List<Streams.IStream> selectedStreams = new List<Streams.IStream>();

			// Create list of selected streams
			foreach (int index in StreamsListView.SelectedIndices)
			{
				// Rows whose tag is not an IStream are skipped, so they add nothing to the list.
				if (StreamsListView.Items[index].Tag is Streams.IStream)
					selectedStreams.Add((Streams.IStream)StreamsListView.Items[index].Tag);
			}

			// A non-empty list replaces the streams of the result tab; an empty selection, or one
			// whose rows carry no stream, clears the active tab page instead.
			if (selectedStreams.Count != 0)
				ExpertResultTab.Streams = selectedStreams;
			else
				ExpertResultTab.ClearActiveTabPage();

			// Enable/Disable ribbon commands
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
			// Both buttons are refreshed after either branch, so their enable state reflects the
			// result tab as just updated.
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
		}

		/// <summary>
		/// Selection changed event of transaction ListView.
		/// </summary>
		private void OnTransactionListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			// Same one-shot suppression as for the stream list, using the transaction list's own
			// flag.
			if (m_TransactionListViewIgnoreSelectedIndexChanged)
			{
				m_TransactionListViewIgnoreSelectedIndexChanged = false;
				return;
			}

			List<Streams.IStream> selectedStreams = new List<Streams.IStream>();

			// Create list of selected streams
			foreach (int index in TransactionListView.SelectedIndices)
			{
				if (TransactionListView.Items[index].Tag is Streams.ITransaction)
				{
					Streams.ITransaction transaction = (Streams.ITransaction)TransactionListView.Items[index].Tag;

					// Several transactions can belong to one stream; Contains keeps each stream
					// once, so selecting three transactions of the same stream yields a
					// one-element list. Transactions without a stream add nothing.
					if ((transaction.Stream != null) && (!selectedStreams.Contains(transaction.Stream)))
						selectedStreams.Add(transaction.Stream);
				}
			}

			if (selectedStreams.Count != 0)
				ExpertResultTab.Streams = selectedStreams;
			else
				ExpertResultTab.ClearActiveTabPage();

			// Enable/Disable ribbon commands
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
		}

		/// <summary>
		/// Special selection changed event of transaction ListView.
		/// </summary>
		private void OnTransactionListViewVirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
		{
			// Only a range being selected is handled; a range being deselected returns without
			// touching the result tab.
			if (!e.IsSelected)
				return;

			List<Streams.IStream> selectedStreams = new List<Streams.IStream>();

			// Create list of selected streams
			for (int index = e.StartIndex; index <= e.EndIndex; index++)
			{
				// The range is inclusive at both ends: StartIndex 3 and EndIndex 5 read rows 3, 4
				// and 5. The result tab gets the streams of this range alone, not of rows selected
				// outside it.
				Streams.ITransaction transaction = TransactionListView.Items[index].Tag as Streams.ITransaction;

				if ((transaction != null) && (transaction.Stream != null) && (!selectedStreams.Contains(transaction.Stream)))
					selectedStreams.Add(transaction.Stream);
			}

			if (selectedStreams.Count != 0)
				ExpertResultTab.Streams = selectedStreams;
			else
				ExpertResultTab.ClearActiveTabPage();

			// Enable/Disable ribbon commands
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
		}

		/// <summary>
		/// Selection changed event of config object ListView.
		/// </summary>
		private void OnConfigObjectListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedObjects holds the model objects, which may be IConfigObject or
			// IConfigObjectLifeTime; both checks run, and each contributes its stream once. This
			// list has no suppression flag, so every selection event updates the result tab.
			List<Streams.IStream> selectedStreams = new List<Streams.IStream>();

			// Create list of selected streams
			foreach (Object resource in ConfigObjectListView.SelectedObjects)
			{
				if ((resource is Streams.IConfigObject) && (((Streams.IConfigObject)resource).Stream != null)
				    && (!selectedStreams.Contains(((Streams.IConfigObject)resource).Stream)))
					selectedStreams.Add(((Streams.IConfigObject)resource).Stream);

				// The extended ConfigObject meta class is still incefficient due a few cases.
				if ((resource is Streams.IConfigObjectLifeTime) && (((Streams.IConfigObjectLifeTime)resource).Stream != null)
				    && (!selectedStreams.Contains(((Streams.IConfigObjectLifeTime)resource).Stream)))
					selectedStreams.Add(((Streams.IConfigObjectLifeTime)resource).Stream);
			}

			if (selectedStreams.Count != 0)
				ExpertResultTab.Streams = selectedStreams;
			else
				ExpertResultTab.ClearActiveTabPage();

			// Enable/Disable ribbon commands
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
		}

		/// <summary>
		/// Special selection changed event of config object ListView.
		/// </summary>
		private void OnConfigObjectListViewVirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
		{
			if (!e.IsSelected)
				return;

			// Unlike the transaction range handler, the bounds in e are not read; the streams come
			// from the list's whole current selection through SelectedObjects.
			List<Streams.IStream> selectedStreams = new List<Streams.IStream>();

			// Create list of selected streams
			foreach (Object resource in ConfigObjectListView.SelectedObjects)
			{
				if ((resource is Streams.IConfigObject) && (((Streams.IConfigObject)resource).Stream != null)
				    && (!selectedStreams.Contains(((Streams.IConfigObject)resource).Stream)))
					selectedStreams.Add(((Streams.IConfigObject)resource).Stream);

				// The extended ConfigObject meta class is still incefficient due a few cases.
				if ((resource is Streams.IConfigObjectLifeTime) && (((Streams.IConfigObjectLifeTime)resource).Stream != null)
				    && (!selectedStreams.Contains(((Streams.IConfigObjectLifeTime)resource).Stream)))
					selectedStreams.Add(((Streams.IConfigObjectLifeTime)resource).Stream);
			}

			if (selectedStreams.Count != 0)
				ExpertResultTab.Streams = selectedStreams;
			else
				ExpertResultTab.ClearActiveTabPage();

			// Enable/Disable ribbon commands
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
		}
		#endregion

		#region multiselect block context meni
		/// <summary>
		/// Stream context menu.
		/// </summary>
		private void OnStreamsListViewMouseUp(object sender, MouseEventArgs e)
		{
			// The menu opens only for a right-button release with at least one row selected; other
			// mouse-ups do nothing.
			if ((e.Button == MouseButtons.Right) && (StreamsListView.SelectedIndices.Count != 0))
			{
				// color collects the OR of the selected streams' flag values, and unique counts
				// how many of them add a bit not already in color.
				int color = 0;
				int unique = 0;
				ContextMenuItems state = (ContextMenuItems.NewTab | ContextMenuItems.Flags);

				// create list of color flags
				for (int i = 0; i < StreamsListView.SelectedIndices.Count; i++)
				{
					object tag = StreamsListView.Items[StreamsListView.SelectedIndices[i]].Tag;

					if ((tag != null) && (tag is Streams.IStream))
					{
						// Example: flags Green, Green, Red give unique 1, then still 1, then 2, so
						// the menu gets color 0. A flag whose int value is 0 passes this test
						// every time, so two such streams, or one beside a Green stream, also give
						// unique 2.
						if ((color & (int)((Streams.IStream)tag).Flag) == 0)
							unique += 1;

						color |= (int)((Streams.IStream)tag).Flag;
					}
				}

				// The shared flag is passed only when the selected streams agree; mixed flags pass
				// 0.
				if (unique > 1)
					color = 0;

				// Add menu extensions for single selections
				if (StreamsListView.SelectedIndices.Count == 1)
				{
					// Hierarchy and terminate entries exist only for a single selected row; its
					// stream is kept in m_StreamsListViewSelectedStream for the click handler.
					object tag = StreamsListView.Items[StreamsListView.SelectedIndices[0]].Tag;

					if ((tag != null) && (tag is Streams.IStream))
					{
						m_StreamsListViewSelectedStream = (Streams.IStream)tag;
						state |= ContextMenuItems.ShowStreamHierarchy;

						// Terminating needs m_ConnectZalvevanState to be RemoteState.Connected and
						// a non-null TerminateIdentifier on the stream.
						if ((m_ConnectZalvevanState == RemoteState.Connected) && (((Streams.IStream)tag).TerminateIdentifier != null))
							state |= ContextMenuItems.TerminateInstance;
					}
				}

				// Show context menu
				m_MainContextMenu = CreateStreamContextMenu(state, false, color, false);
				// The menu stays in m_MainContextMenu until StreamsListViewMenuItemClicked closes
				// it and sets the field back to null.
				m_MainContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(StreamsListViewMenuItemClicked);
				m_MainContextMenu.Show(StreamsListView, e.Location);
			}
		}

		/// <summary>
		/// The menu item is selected on ListView context menu.
		/// </summary>
		private void StreamsListViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// The menu is closed first, before any action that can show a message box or open a
			// window.
			m_MainContextMenu.Close();

			if ((e.ClickedItem != null) && (e.ClickedItem.Tag != null) && (e.ClickedItem.Tag is ContextMenuTags))
			{
				// The streams are read again from the list's selection at click time, not from the
				// state captured when the menu opened.
				List<Streams.IStream> streams = new List<Streams.IStream>();

				// Create list of selected streams
				for (int i = 0; i < StreamsListView.SelectedIndices.Count; i++)
				{
					object tag = StreamsListView.Items[StreamsListView.SelectedIndices[i]].Tag;

					if ((tag != null) && (tag is Streams.IStream))
						streams.Add((Streams.IStream)tag);
				}

				if (streams.Count > 0)
				{
					if (e.ClickedItem.Tag.Equals(ContextMenuTags.NewTab))
					{
						ExpertResultTab.CreateNewTab(streams);
					}
					else if (e.ClickedItem.Tag.Equals(ContextMenuTags.TerminateInstance))
					{
						// m_StreamsListViewSelectedStream was set by the mouse-up only for a
						// single selection; it is cleared after the attempt whether or not it
						// succeeded.
						if (m_StreamsListViewSelectedStream != null)
						{
							string remoteIdentifier = m_StreamsListViewSelectedStream.TerminateIdentifier;

							// ControlTerminate gets the trace instance and the stream's
							// identifier; a nonzero return shows the terminate error message, a
							// zero return shows nothing.
							if ((remoteIdentifier != null) && (NativeCode.Wrapper.ControlTerminate(m_TraceInstance, remoteIdentifier) != 0))
								MessageBox.Show(Resources.ErrorSessionTerminateFailed, Resources.MessageCaption);

							m_StreamsListViewSelectedStream = null;
						}
					}
					else if (e.ClickedItem.Tag.Equals(ContextMenuTags.ShowStreamHierarchy))
					{
						// check context
						if (m_StreamsGraph == null)
						{
							// The hierarchy window is created once and reused;
							// OnStreamsGraphClosed sets the field back to null, so the next
							// request builds a new window.
							m_StreamsGraph = new StreamsGraph();
							m_StreamsGraph.ClosedHandler += OnStreamsGraphClosed;
							m_StreamsGraph.SelectionChangedHandler += OnStreamsGraphSelectionChanged;

							// Apply preferences
							if ((Settings.Default.GraphWindowSize.Width != 0) && (Settings.Default.GraphWindowSize.Height != 0))
								m_StreamsGraph.Size = Settings.Default.GraphWindowSize;

							// A stored size is applied only when both width and height are
							// nonzero, and a stored location only when both X and Y are nonzero;
							// otherwise the defaults stay.
							if ((Settings.Default.GraphWindowLocation.X != 0) && (Settings.Default.GraphWindowLocation.Y != 0))
							{
								// check, if the stored last position is within one of the visible screens.
								if (Screen.AllScreens.Any(screen => screen.WorkingArea.IntersectsWith(new Rectangle(Settings.Default.GraphWindowLocation, Settings.Default.GraphWindowSize))))
								{
									// The stored rectangle must overlap the working area of some
									// screen, so the window does not reopen where no screen is.
									// StartPosition must be Manual for Location to take effect.
									m_StreamsGraph.StartPosition = FormStartPosition.Manual;
									m_StreamsGraph.Location = Settings.Default.GraphWindowLocation;
								}
							}

							// Options are loaded before Show, so the window first appears with the
							// stored preferences.
							m_StreamsGraph.LoadOptions(Settings.Default);
							// An already open window is only restored from minimized; in every
							// case the hierarchy is then loaded for the stream captured when the
							// menu opened.
							m_StreamsGraph.Show(this);
						}
						else if (m_StreamsGraph.WindowState == FormWindowState.Minimized)
							m_StreamsGraph.WindowState = FormWindowState.Normal;

						// Load data
						m_StreamsGraph.LoadHierarchy(m_Streams, m_StreamsListViewSelectedStream);
					}
					else
					{
						// Preset color flag
						Streams.StreamFlag color = Streams.StreamFlag.None;

						// Detect color of flag
						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Green))
							color = Streams.StreamFlag.Green;

						// The tag checks are separate ifs; since the tag is one value, at most one
						// matches, and a tag matching none leaves color at None.
						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Yellow))
							color = Streams.StreamFlag.Yellow;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Red))
							color = Streams.StreamFlag.Red;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Orange))
							color = Streams.StreamFlag.Orange;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Pink))
							color = Streams.StreamFlag.Pink;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Purple))
							color = Streams.StreamFlag.Purple;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Blue))
							color = Streams.StreamFlag.Blue;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Black))
							color = Streams.StreamFlag.Black;

						// Check for toggle
						foreach (Streams.IStream stream in streams)
						{
							// Toggle rule: if any selected stream already carries the chosen
							// color, color becomes None and every selected stream is cleared.
							// Example: Red and Green streams, pick Red, and both end up None; pick
							// Blue, and both become Blue.
							if (stream.Flag == color)
								color = Streams.StreamFlag.None;
						}

						// Apply flag
						foreach (Streams.IStream stream in streams)
						{
							stream.Flag = color;
						}

						// After the flags change, the stream list is repainted, the config list
						// reloaded and the tab icons refreshed so all views show the new color.
						StreamsListView.Invalidate();
						ReloadConfigObjects();
						ExpertResultTab.UpdateTabImages();
					}
				}
			}

			// Cleared on every path, including clicks on items without a ContextMenuTags tag.
			m_MainContextMenu = null;
		}

		/// <summary>
		/// Conext menu of config object list control.
		/// </summary>
		private void OnConfigObjectListViewMouseUp(object sender, MouseEventArgs e)
		{
			// Right-button release with selected config objects; only objects that resolve to a
			// stream are counted.
			if ((e.Button == MouseButtons.Right) && (ConfigObjectListView.SelectedObjects.Length != 0))
			{
				int color = 0;
				int unique = 0;
				int selection = 0;
				ContextMenuItems state = (ContextMenuItems.NewTab | ContextMenuItems.Flags);

				// create list of color flags
				foreach (object resource in ConfigObjectListView.SelectedObjects)
				{
					Streams.IStream stream = null;

					// An object is read as IConfigObject first; only if it is not one is it tried
					// as IConfigObjectLifeTime.
					if (resource is Streams.IConfigObject)
						stream = ((Streams.IConfigObject)resource).Stream;
					else if (resource is Streams.IConfigObjectLifeTime)
						stream = ((Streams.IConfigObjectLifeTime)resource).Stream;

					if (stream != null)
					{
						if ((color & (int)stream.Flag) == 0)
							unique += 1;

						color |= (int)stream.Flag;
						// selection counts objects with a stream; if none has one, no menu is
						// shown.
						selection += 1;
					}
				}

				if (selection > 0)
				{
					// Same rule as in the stream list: flags that differ give 0.
					if (unique > 1)
						color = 0;

					// Show context menu
					m_MainContextMenu = CreateStreamContextMenu(state, false, color, false);
					// Only new tab and flag entries are offered here; there is no single-selection
					// extension as in the stream list.
					m_MainContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(ConfigObjectListViewMenuItemClicked);
					m_MainContextMenu.Show(ConfigObjectListView, e.Location);
				}
			}
		}

		/// <summary>
		/// The menu item is selected on ListView context menu.
		/// </summary>
		private void ConfigObjectListViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Closed first, as in the stream list handler.
			m_MainContextMenu.Close();

			if ((e.ClickedItem != null) && (e.ClickedItem.Tag != null) && (e.ClickedItem.Tag is ContextMenuTags))
			{
				List<Streams.IStream> streams = new List<Streams.IStream>();

				// Create list of selected streams
				foreach (Object resource in ConfigObjectListView.SelectedObjects)
				{
					// Both interface checks run for every object, with Contains keeping each
					// stream once, whereas the mouse-up tries the second interface only when the
					// first does not match.
					if ((resource is Streams.IConfigObject) && (((Streams.IConfigObject)resource).Stream != null)
					    && (!streams.Contains(((Streams.IConfigObject)resource).Stream)))
						streams.Add(((Streams.IConfigObject)resource).Stream);

					// The extended ConfigObject meta class is still incefficient due a few cases.
					if ((resource is Streams.IConfigObjectLifeTime) && (((Streams.IConfigObjectLifeTime)resource).Stream != null)
					    && (!streams.Contains(((Streams.IConfigObjectLifeTime)resource).Stream)))
						streams.Add(((Streams.IConfigObjectLifeTime)resource).Stream);
				}

				if (streams.Count > 0)
				{
					if (e.ClickedItem.Tag.Equals(ContextMenuTags.NewTab))
					{
						ExpertResultTab.CreateNewTab(streams);
					}
					else
					{
						// Preset color flag
						Streams.StreamFlag color = Streams.StreamFlag.None;

						// Detect color of flag
						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Green))
							color = Streams.StreamFlag.Green;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Yellow))
							color = Streams.StreamFlag.Yellow;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Red))
							color = Streams.StreamFlag.Red;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Orange))
							color = Streams.StreamFlag.Orange;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Pink))
							color = Streams.StreamFlag.Pink;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Purple))
							color = Streams.StreamFlag.Purple;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Blue))
							color = Streams.StreamFlag.Blue;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Black))
							color = Streams.StreamFlag.Black;

						// Check for toggle
						if    (streams[0].Flag == color)
							color = Streams.StreamFlag.None;

						// Apply flag
						foreach (Streams.IStream stream in streams)
						{
							// The toggle check here looks only at the first stream: if streams[0]
							// already has the chosen color, all are set to None, otherwise all get
							// the color. Example: first Red, second Green, pick Red, and both
							// become None.
							stream.Flag = color;
						}

						// The config list is repainted and tab icons refreshed; the config objects
						// are not reloaded here.
						ConfigObjectListView.Invalidate();
						ExpertResultTab.UpdateTabImages();
					}
				}
			}

			// Cleared on every path.
			m_MainContextMenu = null;
		}

		/// <summary>
		/// Stream context menu.
		/// </summary>
		private void OnTransactionListViewMouseUp(object sender, MouseEventArgs e)
		{
			// Each selected row is resolved to its transaction's stream; rows with no transaction
			// tag or no stream are left out of the counts.
			if ((e.Button == MouseButtons.Right) && (TransactionListView.SelectedIndices.Count != 0))
			{
				int color = 0;
				int unique = 0;
				int selection = 0;
				ContextMenuItems state = (ContextMenuItems.NewTab | ContextMenuItems.Flags);

				// create list of color flags
				for (int i = 0; i < TransactionListView.SelectedIndices.Count; i++)
				{
					Streams.ITransaction transaction = TransactionListView.Items[TransactionListView.SelectedIndices[i]].Tag as Streams.ITransaction;

					if ((transaction != null) && (transaction.Stream != null))
					{
						if ((color & (int)transaction.Stream.Flag) == 0)
							unique += 1;

						color |= (int)transaction.Stream.Flag;
						selection += 1;
					}
				}

				if (selection > 0)
				{
					// Same rule: flags that differ give 0.
					if (unique > 1)
						color = 0;

					// Show context menu
					m_MainContextMenu = CreateStreamContextMenu(state, false, color, false);
					// The menu stays in m_MainContextMenu until TransactionListViewMenuItemClicked
					// closes and clears it.
					m_MainContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(TransactionListViewMenuItemClicked);
					m_MainContextMenu.Show(TransactionListView, e.Location);
				}
			}
		}

		/// <summary>
		/// The menu item is selected on ListView context menu.
		/// </summary>
		private void TransactionListViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Closed first, as in the other click handlers.
			m_MainContextMenu.Close();

			if ((e.ClickedItem != null) && (e.ClickedItem.Tag != null) && (e.ClickedItem.Tag is ContextMenuTags))
			{
				List<Streams.IStream> streams = new List<Streams.IStream>();

				// Create list of streams
				for (int i = 0; i < TransactionListView.SelectedIndices.Count; i++)
				{
					// Each selected transaction adds its stream; Contains is not used here, so a
					// stream with several selected transactions appears that many times.
					Streams.ITransaction transaction = TransactionListView.Items[TransactionListView.SelectedIndices[i]].Tag as Streams.ITransaction;

					if ((transaction != null) && (transaction.Stream != null))
						streams.Add(transaction.Stream);
				}

				if (streams.Count > 0)
				{
					if (e.ClickedItem.Tag.Equals(ContextMenuTags.NewTab))
					{
						ExpertResultTab.CreateNewTab(streams);
					}
					else
					{
						// Preset color flag
						Streams.StreamFlag color = Streams.StreamFlag.None;

						// Detect color of flag
						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Green))
							color = Streams.StreamFlag.Green;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Yellow))
							color = Streams.StreamFlag.Yellow;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Red))
							color = Streams.StreamFlag.Red;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Orange))
							color = Streams.StreamFlag.Orange;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Pink))
							color = Streams.StreamFlag.Pink;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Purple))
							color = Streams.StreamFlag.Purple;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Blue))
							color = Streams.StreamFlag.Blue;

						if (e.ClickedItem.Tag.Equals(ContextMenuTags.Black))
							color = Streams.StreamFlag.Black;

						// Check for toggle
						if    (streams[0].Flag == color)
							color = Streams.StreamFlag.None;

						// Apply flag
						foreach (Streams.IStream stream in streams)
						{
							// As for config objects, only streams[0] decided whether this click
							// sets the color or clears it to None.
							stream.Flag = color;
						}

						// The transaction list is repainted, the config list reloaded and the tab
						// icons refreshed.
						TransactionListView.Invalidate();
						ReloadConfigObjects();
						ExpertResultTab.UpdateTabImages();
					}
				}
			}

			// Cleared on every path.
			m_MainContextMenu = null;
		}
		#endregion

		#region Stream hierarchy window
		/// <summary>
		/// Store graph preferences.
		/// </summary>
		private void OnStreamsGraphClosed(object sender, EventArgs e)
		{
			// Preferences and the window's last size and location go into Settings.Default, where
			// the hierarchy menu reads them when it next creates the window.
			m_StreamsGraph.SaveOptions(Settings.Default);
			Settings.Default.GraphWindowSize = m_StreamsGraph.Size;
			Settings.Default.GraphWindowLocation = m_StreamsGraph.Location;

			// Dropping the reference makes the next hierarchy request create and place a new
			// window.
			m_StreamsGraph = null;
		}

		/// <summary>
		/// A selection is changed in the graph view.
		/// </summary>
		private void OnStreamsGraphSelectionChanged(object sender, EventArgs e)
		{
			// The graph's selected tag is used only when it is an IStream; other tags change
			// nothing but still repaint the stream list.
			if ((m_StreamsGraph != null) && (m_StreamsGraph.SelectedTag != null))
			{
				Streams.IStream stream = m_StreamsGraph.SelectedTag as Streams.IStream;

				if (stream != null)
				{
					if (StreamsListView.SelectedIndices.Count != 0)
					{
						// Clearing is suppressed with the flag, but the Add below is not, so
						// OnStreamsListViewSelectedIndexChanged runs for it and updates the result
						// tab and ribbon from the new row.
						m_StreamListViewIgnoreSelectedIndexChanged = true;
						StreamsListView.SelectedIndices.Clear();
					}

					bool isVisible = false;
					int index = GetStreamListViewSelectionIndex(stream);

					if (index != -1)
					{
						if (StreamsListView.Items[index].Bounds.IntersectsWith(StreamsListView.ClientRectangle))
							isVisible = true;

						StreamsListView.SelectedIndices.Add(index);

						if ((!isVisible) && (StreamsListView.SelectedIndices.Count != 0))
							StreamsListView.TopItem = StreamsListView.Items[StreamsListView.SelectedIndices[0]];
					}
					else
					{
						// A stream with no row in the filtered list is sent to the result tab
						// directly, and the ribbon is updated here since no selection event
						// follows.
						List<Streams.IStream> selectedStreams = new List<Streams.IStream> { stream };
						ExpertResultTab.Streams = selectedStreams;

						// Enable/Disable ribbon commands
						StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
						StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
					}
				}

				StreamsListView.Invalidate();
			}
		}

		/// <summary>
		/// Selection changed event of stream ListView.
		/// </summary>
		private void OnStreamsListViewVirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
		{
			// Same as the transaction range handler, but for the stream list: deselection is
			// ignored and only rows StartIndex through EndIndex are read.
			if (!e.IsSelected)
				return;

			List<Streams.IStream> selectedStreams = new List<Streams.IStream>();

			// Create list of selected streams
			for (int index = e.StartIndex; index <= e.EndIndex; index++)
			{
				if (StreamsListView.Items[index].Tag is Streams.IStream)
					selectedStreams.Add((Streams.IStream)StreamsListView.Items[index].Tag);
			}

			if (selectedStreams.Count != 0)
				ExpertResultTab.Streams = selectedStreams;
			else
				ExpertResultTab.ClearActiveTabPage();

			// Enable/Disable ribbon commands
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
		}
		#endregion

		#region Stream status
		/// <summary>
		/// This function is called after a Streammap entry is changed.
		/// </summary>
		private void OnStreamTabsListChanged(object sender, StreamListChangedEventArgs e)
		{
			// Only flag changes need list work; other changes go straight to the ribbon update and
			// selection restore below.
			if ((e.IsFlagSet) || (e.IsFlagCleared))
			{
				// Check UI update
				bool doUpdates = true;

				// When the only flag set or cleared is outside m_Streams.FilterFlags, the filtered
				// lists keep the same rows, so a repaint is enough. Example: if FilterFlags does
				// not include Green and a stream turns Green, the test gives 0 and no reload
				// follows.
				if ((e.IsFlagSet && !e.IsFlagCleared && ((m_Streams.FilterFlags & e.SetFlag) == 0))
				    || (!e.IsFlagSet && e.IsFlagCleared && ((m_Streams.FilterFlags & e.ClearedFlag) == 0)))
				{
					StreamsListView.Invalidate();
					TransactionListView.Invalidate();
					ConfigObjectListView.Invalidate();

					doUpdates = false;
				}

				// Same for a change that sets one flag and clears another when neither is in the
				// filter.
				if (   e.IsFlagSet && e.IsFlagCleared
				       && ((m_Streams.FilterFlags & e.SetFlag) == 0) && ((m_Streams.FilterFlags & e.ClearedFlag) == 0))
				{
					StreamsListView.Invalidate();
					TransactionListView.Invalidate();
					ConfigObjectListView.Invalidate();

					doUpdates = false;
				}

				// Update session list
				UpdateSessionOperationImageIndex(e.Stream);

				// Session image and tree are updated before the early return below, so they change
				// even in a repaint-only case; that return also skips the ribbon update and the
				// selection restore further down.
				if (e.Stream.IsSigSession)
					UpdateSessionTreeViewFlags(SessionTreeView.Nodes, e.Stream);

				// Skip update, if the status isn't changed visually.
				if (!doUpdates)
					return;

				// Update Stream List View
				StreamsListView.VirtualListSize = 0;
				// The stream list size is set to 0 and FilterFlags is reassigned its own value, so
				// the property setter runs again with the current flags.
				m_Streams.FilterFlags = m_Streams.FilterFlags;

				ExpertResultTab.UpdateTabImages();

				// Update other lists
				if (e.Stream.IsSigSession)
				{
					// The session manager's FilterByFlag gets the same self-assignment.
					m_SessionMgr.FilterByFlag = m_SessionMgr.FilterByFlag;

					// Force Redraw
					if (SessionListView.VirtualListSize == m_SessionMgr.Count)
						SessionListView.VirtualListSize = 0;

					// Setting the size to 0 first when it already matches makes this assignment an
					// actual change of VirtualListSize.
					SessionListView.VirtualListSize = m_SessionMgr.Count;
					UpdateStatusBarSessionCount();
					ReloadSessionTreeViews();
				}

				// since the color will be changed from selected, to unselected, we need
				// no redraw here
				if (e.Stream.IsConfigInstance)
					ReloadConfigObjects();
			}

			// Enable/Disable ribbon commands
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
			StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
			// UpdateResultViewButtonState gets the tab's active view mode so those buttons match
			// it as well.
			UpdateResultViewButtonState(ExpertResultTab.ActiveResultViewMode);

			// Restore selection. Rows are deselected one at a time, each with its flag, as Mono
			// raises SelectedIndexChanged for every deselected row.
			while (StreamsListView.SelectedIndices.Count != 0)
			{
				// Each pass removes the current first selected index, until none is left.
				m_StreamListViewIgnoreSelectedIndexChanged = true;
				StreamsListView.SelectedIndices.Remove(StreamsListView.SelectedIndices[0]);
			}

			while (TransactionListView.SelectedIndices.Count != 0)
			{
				m_TransactionListViewIgnoreSelectedIndexChanged = true;
				TransactionListView.SelectedIndices.Remove(TransactionListView.SelectedIndices[0]);
			}

			// Streams shown in the result tab are selected again in both lists; a stream with no
			// row in a list is skipped there, since the index helpers give -1.
			if (ExpertResultTab.Streams != null)
			{
				// Create list of selected streams
				bool isVisibleStream = false;
				bool isVisibleTransaction = false;

				foreach (Streams.IStream stream in ExpertResultTab.Streams)
				{
					int index = GetStreamListViewSelectionIndex(stream);

					if (index != -1)
					{
						if (StreamsListView.Items[index].Bounds.IntersectsWith(StreamsListView.ClientRectangle))
							isVisibleStream = true;

						m_StreamListViewIgnoreSelectedIndexChanged = true;
						StreamsListView.SelectedIndices.Add(index);
					}

					// The same stream is also looked up in the transaction list, which keeps its
					// own visibility flag.
					index = GetTransactionListViewSelectionIndex(stream);

					if (index != -1)
					{
						if (TransactionListView.Items[index].Bounds.IntersectsWith(TransactionListView.ClientRectangle))
							isVisibleTransaction = true;

						m_TransactionListViewIgnoreSelectedIndexChanged = true;
						TransactionListView.SelectedIndices.Add(index);
					}
				}

				// Each list whose restored rows are all off screen scrolls its first selected row
				// to the top.
				if ((!isVisibleStream) && (StreamsListView.SelectedIndices.Count != 0))
					StreamsListView.TopItem = StreamsListView.Items[StreamsListView.SelectedIndices[0]];

				if ((!isVisibleTransaction) && (TransactionListView.SelectedIndices.Count != 0))
					TransactionListView.TopItem = TransactionListView.Items[TransactionListView.SelectedIndices[0]];

				// All three lists are repainted so the restored selection and flag colors show.
				StreamsListView.Invalidate();
				ConfigObjectListView.Invalidate();
				TransactionListView.Invalidate();
			}
		}
		#endregion

		#region Custom handler for remote event viewers
		/// <summary>
		/// Show SIP message details of first match.
		/// </summary>
		private void OnSelectSipDetailsView(object sender, EventArgs e)
		{
			// Forwards to the result view's SIP details handler, passing the form rather than the
			// original sender.
			OnResultViewSipMessageDetails(this, e);
		}
		#endregion

		#region Difference viewer actions

		/// <summary>
		/// Called after "Set mode" or "Run" in diff viewer.
		/// </summary>
		private void OnDifferenceViewerAction(object sender, DifferenceViewerEventArgs e)
		{
			// The diff viewer works in two steps: a first selection is stored as reference, and
			// the next one starts the external diff program with both.
			if (e.FirstSelection)
			{
				// Store first data as reference value for next diff operation.
				m_DiffViewerFirstSelection = e.Data;

				// Refresh tab
				ExpertResultTab.SetDifferenceViewer(true, true);
			}
			else
			{
				// Start external process
				ExternalProcessHandler processHandler
				    = new ExternalProcessHandler(Settings.Default.DiffProgramCommand, Settings.Default.DiffProgramArguments, m_DiffViewerFirstSelection, e.Data);

				// Only a started process is tracked and resets the reference; if starting failed,
				// the first selection stays stored and the tab is not refreshed, so the next
				// selection is compared against the same reference.
				if (processHandler.Started)
				{
					processHandler.ReportEndedHandler += OnExternalProcessEnded;
					// The handler stays in m_ActiveExternalProcesses until its ReportEndedHandler
					// fires.
					m_ActiveExternalProcesses.Add(processHandler);

					// Reset the reference value for the next diff operation.
					m_DiffViewerFirstSelection = null;

					// Refresh tab
					ExpertResultTab.SetDifferenceViewer(true, false);
				}
			}
		}

		/// <summary>
		/// An external process was closed. Remove the dynamic reference.
		/// </summary>
		private void OnExternalProcessEnded(object sender, EventArgs e)
		{
			ExternalProcessHandler processHandler = sender as ExternalProcessHandler;

			// A sender that is not an ExternalProcessHandler is ignored.
			if (processHandler != null)
				m_ActiveExternalProcesses.Remove(processHandler);
		}
		#endregion
	}
}
