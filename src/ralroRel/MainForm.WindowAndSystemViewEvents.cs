/*
 * Handles the main window's life-cycle and input events, plus the System, Registration, Registrar,
 * Message Waiting and Transaction Failure views. Dropping a file or picking a recent file closes
 * the current trace and opens the new one. Closing the form releases the graph window and the
 * native trace instance, shuts the native layer down, and writes window placement, time display
 * choices, history and column widths to application settings. Resize grows each control by how far
 * the form has moved from m_MainFormSize. Shortcuts and mouse side buttons route to file commands,
 * filter focus and stepping through stream filter matches. Tree selections hand a list of streams
 * to ExpertResultTab, and several handlers share m_TraceInstance, m_Streams, m_SessionMgr and
 * m_MainContextMenu.
 */
namespace ralroRel
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            {
                string[] arrFilePaths = (string[])(e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop));
                // Only the first path of a multi-file drop is used, and the drop is ignored unless
                // m_TraceDllLoaded is set, the list is non-null and non-empty, and the first path
                // is not an empty string.
                if (((m_TraceDllLoaded && (arrFilePaths != null)) && (arrFilePaths.Length > 0)) && !arrFilePaths[0].Equals(""))
                {
                    // The second tab is selected and the open trace is closed through
                    // OnStartCloseTrace before OpenFile runs, so the new file is loaded into a
                    // closed, empty state.
                    MainTab.SelectedIndex = 1;
                    OnStartCloseTrace(this, System.EventArgs.Empty);
                    OpenFile(arrFilePaths[0], true, null);
                }
            }
        }

        void OnClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // The graph window is closed and its position and size are kept in settings. Clearing
            // the field stops later code from touching a closed window.
            if ((m_StreamsGraph != null))
            {
                m_StreamsGraph.Close();
                Properties.Settings.Default.GraphWindowLocation = m_StreamsGraph.Location;
                Properties.Settings.Default.GraphWindowSize = m_StreamsGraph.Size;
                m_StreamsGraph = null;
            }

            if ((m_TraceInstance != System.IntPtr.Zero))
            {
                // The file is closed before the instance is released, and the handle is then
                // zeroed. Other handlers test m_TraceInstance against zero before calling into the
                // native wrapper, so they never pass a released handle.
                NativeCode.Wrapper.CloseFile(m_TraceInstance);
                NativeCode.Wrapper.ReleaseInstance(m_TraceInstance);
                m_TraceInstance = System.IntPtr.Zero;
            }

            // Every exception from Shutdown is swallowed so the rest of this method still stores
            // the settings.
            try
            {
                NativeCode.Wrapper.Shutdown();
            }
            catch
            {
            }

            // Per-trace settings are written to the local file only when a trace file identifier
            // is set, which means a trace has been open.
            if (!string.IsNullOrEmpty(m_TraceFileIdentifier))
            {
                StoreUserSettingsToLocalFile(Properties.Settings.Default.SaveOptionsFlagsLocal, Properties.Settings.Default.SaveOptionsTabsLocal);
            }

            ExpertResultTab.Clear();
            // When the window is maximised or minimised, RestoreBounds holds its normal-state
            // bounds. Storing those keeps the size the window returns to, and the two flags record
            // the state. Only in the Normal state are the current Location and Size stored.
            if ((this.WindowState == System.Windows.Forms.FormWindowState.Maximized))
            {
                Properties.Settings.Default.Location = this.RestoreBounds.Location;
                Properties.Settings.Default.Size = this.RestoreBounds.Size;
                Properties.Settings.Default.Maximised = true;
                Properties.Settings.Default.Minimised = false;
            }
            else if ((this.WindowState == System.Windows.Forms.FormWindowState.Normal))
            {
                Properties.Settings.Default.Location = this.Location;
                Properties.Settings.Default.Size = this.Size;
                Properties.Settings.Default.Maximised = false;
                Properties.Settings.Default.Minimised = false;
            }
            else
            {
                Properties.Settings.Default.Location = this.RestoreBounds.Location;
                Properties.Settings.Default.Size = this.RestoreBounds.Size;
                Properties.Settings.Default.Maximised = false;
                Properties.Settings.Default.Minimised = true;
            }

            // The time zone, time type and time format selections are enum values and are stored
            // as ints.
            Properties.Settings.Default.TimezoneSelected = ((int)(m_TimezoneSelected));
            Properties.Settings.Default.TimezoneSelectedId = m_TimezoneId;
            Properties.Settings.Default.TimezoneOffset = m_TimezoneOffset;
            Properties.Settings.Default.TimeType = ((int)(m_TimeTypeSelected));
            Properties.Settings.Default.TimeFormat = ((int)(m_TimeFormatSelected));
            Properties.Settings.Default.RecentFiles = RecentTraceFiles.Get();
            // When the search history is null, the assignment is skipped and the previously saved
            // history stays in settings.
            if ((ExpertResultTab.SearchFilterHistory != null))
            {
                Properties.Settings.Default.SearchFilterHistory = System.Linq.Enumerable.ToList(ExpertResultTab.SearchFilterHistory);
            }

            // One width is stored per session column, in column order, so the array length follows
            // the current column count.
            int[] columnWidths = new int[SessionListView.Columns.Count];
            for (int i = 0; (i < SessionListView.Columns.Count); i++)
            {
                columnWidths[i] = SessionListView.Columns[i].Width;
            }

            Properties.Settings.Default.SessionColumnWidths = columnWidths;
            // External processes are terminated only when the DiffProgramCloseOnClose setting is
            // on. Otherwise they keep running after the window closes.
            if (Properties.Settings.Default.DiffProgramCloseOnClose)
            {
                foreach (ExternalProcessHandler proc in m_ActiveExternalProcesses)
                {
                    proc.Terminate();
                }
            }

            // The splitter position is stored as a percentage of the details container height, so
            // it still fits when the window comes back at another size. For example, a splitter at
            // 240 in a 600-pixel container stores 40. Integer division truncates, and a
            // zero-height container (a minimised window) keeps the percentage stored before.
            if (DetailsSplitContainer.Size.Height > 0)
            {
                int percent = ((DetailsSplitContainer.SplitterDistance * 100) / DetailsSplitContainer.Size.Height);
                Properties.Settings.Default.DetailsViewSplitterPercentage = percent;
            }
            // Any exception from Save is caught and ignored, so closing the window never fails on
            // a settings write. The values of this session are then not persisted.
            try
            {
                Properties.Settings.Default.Save();
            }
            catch (System.Configuration.ConfigurationException)
            {
            }
            catch (System.Exception)
            {
            }
        }

        void OnResize(object sender, System.EventArgs e)
        {
            // Nothing is resized until m_OnLoadExecuted is set, so no control is sized from the
            // m_...Size baseline fields before then.
            if ((!m_OnLoadExecuted))
            {
                return;
            }

            // Sender is taken as the resized control. Every size below is a stored baseline plus
            // the change of its size from m_MainFormSize. For example, a 1000x700 baseline form
            // grown to 1200x800 turns a 980x640 MainTab baseline into 1180x740.
            System.Windows.Forms.Control c = ((System.Windows.Forms.Control)(sender));
            // Layout is suspended so the many size changes below are laid out once, at
            // ResumeLayout.
            this.SuspendLayout();
            // Main Tab
            MainTab.Size = new System.Drawing.Size(m_MainTabSize.Width + (c.Size.Width - m_MainFormSize.Width), m_MainTabSize.Height + (c.Size.Height - m_MainFormSize.Height));
            // The ribbon and top line only follow the width change, while ButtonPanel and
            // RecentTraceFiles only follow the height change.
            StartTabRibbon.Size = new System.Drawing.Size(m_StartTabRibbonSize.Width + (c.Size.Width - m_MainFormSize.Width), m_StartTabRibbonSize.Height);
            GroupBoxTopLine.Size = new System.Drawing.Size(m_FileTopLineSize.Width + (c.Size.Width - m_MainFormSize.Width), m_FileTopLineSize.Height);
            ButtonPanel.Size = new System.Drawing.Size(m_FileButtonPanelSize.Width, m_FileButtonPanelSize.Height + (c.Size.Height - m_MainFormSize.Height));
            RecentTraceFiles.Size = new System.Drawing.Size(RecentTraceFiles.Width, m_FileRecentSize.Height + (c.Size.Height - m_MainFormSize.Height));
            // Resizing the split container can move its splitter, so the distance is read first
            // and put back afterwards. This keeps the left panel's width fixed while the right
            // panel absorbs the change.
            int widthMainSplitter = MainSplitContainer.SplitterDistance;
            MainSplitContainer.Size = new System.Drawing.Size(m_MainSplitterContainerSize.Width + (c.Size.Width - m_MainFormSize.Width), m_MainSplitterContainerSize.Height + (c.Size.Height - m_MainFormSize.Height));
            MainSplitContainer.SplitterDistance = widthMainSplitter;
            // - Sessions
            SessionFilterNumber.Size = new System.Drawing.Size(m_SessionListViewSize.Width + (c.Size.Width - m_MainFormSize.Width) - SessionFilterFlags.Width + 1, SessionFilterNumber.Height);
            SessionListView.Size = new System.Drawing.Size(m_SessionListViewSize.Width + (c.Size.Width - m_MainFormSize.Width), m_SessionListViewSize.Height + (c.Size.Height - m_MainFormSize.Height));
            // - Details
            DetailsSplitContainer.Size = new System.Drawing.Size(DetailsSplitContainer.Width, m_DetailsSplitPanelSize.Height + (c.Size.Height - m_MainFormSize.Height));
            // The session tree fills Panel1 below the flags filter and the number filter.
            SessionTreeView.Size = new System.Drawing.Size(SessionTreeView.Size.Width, (DetailsSplitContainer.Panel1.ClientSize.Height - DetailsFilterFlags.Height - DetailsFilterNumber.Height));
            OperationTreeView.Size = new System.Drawing.Size(OperationTreeView.Size.Width, DetailsSplitContainer.Panel2.ClientSize.Height);
            // - System
            SystemTreeView.Size = new System.Drawing.Size(SystemTreeView.Size.Width, m_SystemTreeViewSize.Height + (c.Size.Height - m_MainFormSize.Height));
            // - Streams
            StreamsListView.Size = new System.Drawing.Size(StreamsListView.Size.Width, m_StreamListViewSize.Height + (c.Size.Height - m_MainFormSize.Height));
            // - Transactions
            TransactionListView.Size = new System.Drawing.Size(TransactionListView.Size.Width, m_TransactionListViewSize.Height + (c.Size.Height - m_MainFormSize.Height));
            // - Config Objects
            ConfigObjectListView.Size = new System.Drawing.Size(ConfigObjectListView.Size.Width, m_ConfigObjectListViewSize.Height + (c.Size.Height - m_MainFormSize.Height));
            // - Registration
            RegistrationTreeView.Size = new System.Drawing.Size(RegistrationTreeView.Width, (MainSplitContainer.Height - LeftTreeDescription.Height - LeftTreeSecondDescription.Height - 2) / 2);
            // The two Registration trees each get half of the height left after both description
            // labels and a 2-pixel gap. For example, a 600-pixel container with 20-pixel labels
            // gives (600-20-20-2)/2 = 279. The second label sits 2 pixels below the first tree.
            LeftTreeSecondDescription.Location = new System.Drawing.Point(LeftTreeSecondDescription.Location.X, RegistrationTreeView.Location.Y + RegistrationTreeView.Height + 2);
            LeftTreeSecondDescription.Size = new System.Drawing.Size(LeftTreeSecondDescription.Width, LeftTreeSecondDescription.Height);
            // The lower tree starts one pixel above the bottom edge of the second label, so the
            // two overlap by a pixel.
            RegistrarTreeView.Location = new System.Drawing.Point(RegistrarTreeView.Location.X, LeftTreeSecondDescription.Location.Y + LeftTreeSecondDescription.Height - 1);
            RegistrarTreeView.Size = new System.Drawing.Size(RegistrarTreeView.Width, (MainSplitContainer.Height - LeftTreeDescription.Height - LeftTreeSecondDescription.Height - 2) / 2);
            // - Message Waiting Indication
            MessageWaitingTreeView.Size = new System.Drawing.Size(MessageWaitingTreeView.Width, MainSplitContainer.Height - LeftTreeDescription.Height);
            // - Transaction Failure
            TransactionFailureTreeView.Size = new System.Drawing.Size(TransactionFailureTreeView.Width, (MainSplitContainer.Height - LeftTreeDescription.Height - LeftTreeSecondDescription.Height - 2) / 2);
            InFilterFailureTreeView.Location = new System.Drawing.Point(InFilterFailureTreeView.Location.X, LeftTreeSecondDescription.Location.Y + LeftTreeSecondDescription.Height - 1);
            InFilterFailureTreeView.Size = new System.Drawing.Size(InFilterFailureTreeView.Width, (MainSplitContainer.Height - LeftTreeDescription.Height - LeftTreeSecondDescription.Height - 2) / 2);
            // SystemTab is sized before SystemTabPage and SystemListView because both read its new
            // size. SystemTabPage subtracts the tab's margins and the page's own top offset.
            SystemTab.Size = new System.Drawing.Size(MainSplitContainer.Panel2.ClientSize.Width, MainSplitContainer.Height);
            SystemTabPage.Size = new System.Drawing.Size(SystemTab.Width - SystemTab.Margin.Horizontal - 2, SystemTab.Height - SystemTabPage.Location.Y - SystemTab.Margin.Bottom - 1);
            // The analyze control scales in both directions from its stored baseline, like
            // MainTab.
            TraceAnalyzeControl.Size = new System.Drawing.Size(m_TraceAnalyzeControlSize.Width + (c.Size.Width - m_MainFormSize.Width), m_TraceAnalyzeControlSize.Height + (c.Size.Height - m_MainFormSize.Height));
            ExpertResultTab.Size = new System.Drawing.Size(MainSplitContainer.Panel2.ClientSize.Width, MainSplitContainer.Height);
            SystemListView.Size = new System.Drawing.Size(SystemTab.Size.Width - SystemTab.Margin.Horizontal, SystemTabPage.Height);
            this.ResumeLayout();
        }

        void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        void OnStatusBarStateTextMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The reconnect menu appears only on a right-click while a trace instance exists and
            // the native layer reports that the capture can be restarted. A new ContextMenuStrip
            // is built on every click.
            if (((e.Button == System.Windows.Forms.MouseButtons.Right) && (m_TraceInstance != System.IntPtr.Zero)))
            {
                if (((NativeCode.Wrapper.CanRestartCapture(m_TraceInstance) == NativeCode.Wrapper.TraceResult.Success)))
                {
                    System.Windows.Forms.ContextMenuStrip contextMenu = new System.Windows.Forms.ContextMenuStrip();
                    string menuText = Properties.Resources.ContextMenuReconnect;
                    // The product name is appended to the menu text only when it is known.
                    if ((!string.IsNullOrEmpty(m_ProductName)))
                    {
                        menuText += m_ProductName;
                    }

                    contextMenu.Items.Add(CreateContextMenuStripItem(menuText, null, CustomControls.ContextMenuTags.StatusBarReconnect, false, false));
                    contextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnStatusBarStateTextMenuItemClicked);
                    // The mouse position is relative to the status item, so the widths of the
                    // visible items before StatusBarStateText are added to place the menu under
                    // the cursor. For example, visible items of 120 and 80 pixels give an offset
                    // of 200.
                    int leftOffset = 0;
                    foreach (System.Windows.Forms.ToolStripItem statusBarItem in MainStatusBar.Items)
                    {
                        if ((statusBarItem == StatusBarStateText))
                        {
                            break;
                        }
                        else
                        {
                            if (statusBarItem.Visible)
                            {
                                leftOffset += statusBarItem.Width;
                            }
                        }
                    }

                    // The Y position is lifted by m_SessionImageListCallTransferred pixels from
                    // the status bar's position plus the mouse Y.
                    contextMenu.Show(this, new System.Drawing.Point(e.Location.X + leftOffset, ((e.Location.Y + MainStatusBar.Location.Y) - m_SessionImageListCallTransferred)));
                }
            }
        }

        /// <summary>
        /// Empties every manager, list, filter, tree and button state of the last trace, so that
        /// the data of a new trace or connection never mixes with it.
        /// </summary>
        private void ResetTraceViews()
        {
            m_SystemMgr.Clear();
            m_SessionMgr.Clear();
            m_Streams.Clear();
            // Setting VirtualListSize to zero empties the virtual list views. Their data managers
            // are cleared separately above.
            SessionListView.VirtualListSize = 0;
            LeftStreamFilter.Reset();
            LeftTransactionFilter.Reset();
            TransactionListView.VirtualListSize = 0;
            LeftConfigObjectFilter.Reset();
            ConfigObjectListView.Nodes.Clear();
            StreamsListView.VirtualListSize = 0;
            SessionTreeView.Nodes.Clear();
            OperationTreeView.Nodes.Clear();
            SessionFilterFlags.Reset();
            SessionFilterNumber.FilterText = "";
            DetailsFilterFlags.Reset();
            DetailsFilterNumber.FilterText = "";
            DefaultSystemTreeNode();
            DefaultAnalyzeView();
            RegistrationTreeView.Clear();
            RegistrarTreeView.Clear();
            MessageWaitingTreeView.Clear();
            TransactionFailureTreeView.Clear();
            InFilterFailureTreeView.Clear();
            ExpertResultTab.Clear();
            ClearStatusBar();
            SaveFileButton.Enabled = false;
            SaveConfigFileButton.Enabled = false;
            ShowConfigFileButton.Enabled = false;
            // The Previous and Next ribbon buttons are disabled. The System and Registration
            // buttons get their default images back, and their state fields are set to Normal so
            // the stored state matches the image shown.
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, false);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, false);
            StartTabRibbon.SetButtonImage(m_StartTabRibbonSystemButton, Properties.Resources.ViewSystem);
            m_SystemViewButtonState = ButtonViewState.Normal;
            StartTabRibbon.SetButtonImage(m_StartTabRibbonRegistrationButton, Properties.Resources.ViewRegistrations);
            m_RegistrationViewButtonState = ButtonViewState.Normal;
        }

        void OnStatusBarStateTextMenuItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            if (((e.ClickedItem != null) && (e.ClickedItem.Tag != null)))
            {
                if ((e.ClickedItem.Tag is CustomControls.ContextMenuTags))
                {
                    if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.StatusBarReconnect))
                    {
                        // The views are emptied before RestartCapture, so they are empty whether
                        // or not the restart succeeds.
                        ResetTraceViews();
                        if (((m_TraceInstance != System.IntPtr.Zero) && (NativeCode.Wrapper.RestartCapture(m_TraceInstance) != NativeCode.Wrapper.TraceResult.Success)))
                        {
                            // When the restart fails, only an error box is shown and the
                            // connection state fields are left unchanged.
                            System.Windows.Forms.MessageBox.Show(Properties.Resources.ErrorFailedToReconnect, Properties.Resources.MessageCaption);
                        }
                        else
                        {
                            // Otherwise the UI enters the connecting state: m_ConnectZalvevanState
                            // becomes Connecting, the status text uses the normal text colour, and
                            // ConnectButton switches to its disconnect image and text.
                            m_ConnectZalvevanState = RemoteState.Connecting;
                            StatusBarStateText.Text = Properties.Resources.StatusConnecting;
                            StatusBarStateText.ForeColor = System.Drawing.SystemColors.ControlText;
                            ConnectButton.Image = Properties.Resources.Disconnect;
                            ConnectButton.Text = Properties.Resources.RemoteDisconnect;
                        }
                    }
                }
            }
        }

        void OnMainTabSelected(object sender, System.Windows.Forms.TabControlEventArgs e)
        {
            if ((e.Action == System.Windows.Forms.TabControlAction.Selected))
            {
                int selectedIndex = e.TabPageIndex;
            }
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message Msg, System.Windows.Forms.Keys KeyData)
        {
            // Ctrl+O opens a trace file. Returning true marks the key as handled so it is not
            // processed further.
            if ((KeyData == (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)))
            {
                OnFileOpenTraceFile(this, System.EventArgs.Empty);
                return true;
            }
            else if ((KeyData == System.Windows.Forms.Keys.F12))
            {
                // F12 saves only while SaveFileButton is enabled, but the key is consumed either
                // way.
                if (SaveFileButton.Enabled)
                {
                    OnFileSave(this, System.EventArgs.Empty);
                }

                return true;
            }
            else if ((KeyData == System.Windows.Forms.Keys.F3))
            {
                // In the SIP message flow result mode, F3 and F4 go to ExpertResultTab. In other
                // modes, F3 steps forward and F4 steps backward through the stream filter matches.
                if ((m_ActiveResultViewMode == ResultViewMode.SIPMessageFlow))
                {
                    return ExpertResultTab.ProcessKey(KeyData);
                }
                else
                {
                    return this.ProcessNextFilterMatch(true);
                }
            }
            else if ((KeyData == System.Windows.Forms.Keys.F4))
            {
                if ((m_ActiveResultViewMode == ResultViewMode.SIPMessageFlow))
                {
                    return ExpertResultTab.ProcessKey(KeyData);
                }
                else
                {
                    return this.ProcessNextFilterMatch(false);
                }
            }
            else if ((KeyData == (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)))
            {
                // Ctrl+F moves focus to the filter of the active view. In any other view mode it
                // falls through to the checks at the end of this method.
                if ((m_ActiveViewMode == ViewMode.Sessions))
                {
                    SessionFilterNumber.Focus();
                    return true;
                }
                else if ((m_ActiveViewMode == ViewMode.Details))
                {
                    DetailsFilterNumber.Focus();
                    return true;
                }
                else if ((m_ActiveViewMode == ViewMode.Streams))
                {
                    LeftStreamFilter.SetFocus();
                    return true;
                }
                else if ((m_ActiveViewMode == ViewMode.Objects))
                {
                    LeftConfigObjectFilter.SetFocus();
                    return true;
                }
                else if ((m_ActiveViewMode == ViewMode.Transactions))
                {
                    LeftTransactionFilter.SetFocus();
                    return true;
                }
            }
            else if ((KeyData == (System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Left)))
            {
                // Alt+Left and Alt+Right navigate back and forward only in Streams view. In other
                // views they fall through.
                if ((m_ActiveViewMode == ViewMode.Streams))
                {
                    this.OnNavigatePrevious(this, System.EventArgs.Empty);
                    return true;
                }
            }
            else if ((KeyData == (System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Right)))
            {
                if ((m_ActiveViewMode == ViewMode.Streams))
                {
                    this.OnNavigateNext(this, System.EventArgs.Empty);
                    return true;
                }
            }

            // Keys not handled above, including Ctrl+F and Alt+arrows in other views, are offered
            // to ExpertResultTab before the base form handling.
            if ((ExpertResultTab.ProcessKey(KeyData)))
            {
                return true;
            }

            return base.ProcessCmdKey(ref Msg, KeyData);
        }

        void OnGlobalMouseXButtonDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // XButton1 steps backward and XButton2 steps forward, like F4 and F3. Unlike those
            // keys, the side buttons ignore the SIP message flow mode.
            if ((e.Button == System.Windows.Forms.MouseButtons.XButton1))
            {
                this.ProcessNextFilterMatch(false);
            }
            else if ((e.Button == System.Windows.Forms.MouseButtons.XButton2))
            {
                this.ProcessNextFilterMatch(true);
            }
        }

        /// <summary>
        /// Steps the stream list selection toward the next row whose filter match ExpertResultTab
        /// reports. It returns true whenever the preconditions hold, even if no row moved, so the
        /// caller treats the key as handled.
        /// </summary>
        bool ProcessNextFilterMatch(bool bForward)
        {
            // Navigation is working in Streams view with stream item flow with text search and with proper mode only
            if (((StreamsListView.Items.Count != 0) && (m_ActiveViewMode == ViewMode.Streams))
                && (!string.IsNullOrEmpty(LeftStreamFilter.FilterText) && (LeftStreamFilter.FilterType != (int)Streams.FilterMode.StreamNames)))
            {
                // With nothing selected, the first row is selected and the search is forced
                // forward from it.
                if ((StreamsListView.SelectedIndices.Count == 0))
                {
                    StreamsListView.SelectedIndices.Add(0);
                    bForward = true;
                }

                // Each time ExpertResultTab.ProcessNextFilterMatch returns true, the selection
                // moves one row in the search direction and the call repeats. The loop ends when
                // the call returns false, or at the last row going forward or the first row going
                // back. For example, in a 10-row list, going forward from row 9 stops at once.
                while (ExpertResultTab.ProcessNextFilterMatch(LeftStreamFilter.FilterText, (Streams.FilterMode)LeftStreamFilter.FilterType, bForward))
                {
                    // The search moves from the last selected row when going forward and from the
                    // first when going backward.
                    int newIndex = StreamsListView.SelectedIndices[bForward ? StreamsListView.SelectedIndices.Count - 1 : 0];
                    if (bForward)
                    {
                        if (newIndex < StreamsListView.Items.Count - 1)
                        {
                            StreamsListView.SelectedIndices.Clear();
                            StreamsListView.SelectedIndices.Add(newIndex + 1);
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (newIndex > 0)
                        {
                            StreamsListView.SelectedIndices.Clear();
                            StreamsListView.SelectedIndices.Add(newIndex - 1);
                        }
                        else
                        {
                            break;
                        }
                    }

                    // When the row before the move is outside the visible area, the list scrolls
                    // so the newly selected row is at the top.
                    if (!StreamsListView.Items[newIndex].Bounds.IntersectsWith(StreamsListView.ClientRectangle))
                    {
                        StreamsListView.TopItem = StreamsListView.Items[StreamsListView.SelectedIndices[0]];
                    }
                }

                return true;
            }

            return false;
        }

        void OnRecentFileSelected(object sender, System.EventArgs e)
        {
            // The trace is closed before the recent file opens, and the second tab is selected
            // only after OpenFile returns. A null or empty selected file does nothing.
            if (((RecentTraceFiles.SelectedFile != null) && !string.Empty.Equals(RecentTraceFiles.SelectedFile)))
            {
                OnStartCloseTrace(sender, e);
                OpenFile(RecentTraceFiles.SelectedFile, true, null);
                MainTab.SelectedIndex = 1;
            }
        }

        void OnSystemTreeViewSelectionChanged(object sender, System.EventArgs e)
        {
            System.Collections.Generic.List<System.Windows.Forms.TreeNode> selectedNodes = SystemTreeView.SelectedNodes;
            // Only the first selected node is shown. Its text becomes the tab page title, and the
            // list is cleared even when the node carries no ISystemInfo.
            if ((selectedNodes.Count > 0))
            {
                SystemTabPage.Text = selectedNodes[0].Text;
                SystemListView.Clear();
                if (((selectedNodes[0].Tag != null) && (selectedNodes[0].Tag is ISystemInfo)))
                {
                    System.Collections.Generic.List<ISystemInfoItem> content = ((ISystemInfo)selectedNodes[0].Tag).Items;
                    if (content != null)
                    {
                        foreach (ISystemInfoItem item in content)
                        {
                            // Each row is flagged when its item is an error or a warning.
                            SystemListView.Add(item.Name, item.Value, item.IsError || item.IsWarning);
                        }
                    }
                }
            }
        }

        void OnSystemTreeViewMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if ((e.Button == System.Windows.Forms.MouseButtons.Right))
            {
                // The hit test finds the node under the right-click, which need not be the
                // selected node.
                System.Windows.Forms.TreeViewHitTestInfo hit = SystemTreeView.HitTest(e.X, e.Y);
                if (((hit != null) && (hit.Node != null)))
                {
                    // Check for system tree node with stream link => show stream CI
                    if (((hit.Node.Tag != null) && ((hit.Node.Tag is ISystemInfo)
                                && ((((ISystemInfo)hit.Node.Tag).BaseStreamIndex != 0) && ((((ISystemInfo)hit.Node.Tag).BaseStreamTimestamp != 0) && !string.IsNullOrEmpty(((ISystemInfo)hit.Node.Tag).BaseStreamName))))))
                    {
                        // The stream link counts only when index and timestamp are non-zero and
                        // the name is non-empty. The stream found is kept in
                        // m_SystemTreeViewSelectedStream for OnSystemTreeViewMenuItemClicked. When
                        // none is found, no menu is shown.
                        m_SystemTreeViewSelectedStream = m_Streams.GetConfigStream(((ISystemInfo)hit.Node.Tag).BaseStreamIndex, (ulong)((ISystemInfo)hit.Node.Tag).BaseStreamTimestamp, ((ISystemInfo)hit.Node.Tag).BaseStreamName);
                        if ((m_SystemTreeViewSelectedStream != null))
                        {
                            this.m_MainContextMenu = CreateCommonContextMenu(CustomControls.ContextMenuItems.ShowStream | CustomControls.ContextMenuItems.ShowStreamNewTab);
                            this.m_MainContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnSystemTreeViewMenuItemClicked);
                            this.m_MainContextMenu.Show((System.Windows.Forms.Control)SystemTreeView, e.Location);
                        }
                    }
                }
            }
        }

        void OnSystemListViewMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (((e.Button == System.Windows.Forms.MouseButtons.Right) && (SystemListView.Items.Count > 0)))
            {
                // Copy all is always offered once the list has rows. Copy line needs a hit row
                // with text. Copy needs a hit on a non-empty sub-item other than the first column.
                CustomControls.ContextMenuItems flags = CustomControls.ContextMenuItems.CopyAll;
                System.Windows.Forms.ListViewHitTestInfo hit = SystemListView.HitTest(e.X, e.Y);
                if (((hit.Item != null) && !hit.Item.Text.Equals("")))
                {
                    flags |= CustomControls.ContextMenuItems.CopyLine;
                }

                if (((hit.SubItem != null) && ((hit.Item.SubItems.Count > 1) && ((hit.Item.SubItems[0] != hit.SubItem) && !hit.SubItem.Text.Equals("")))))
                {
                    flags |= CustomControls.ContextMenuItems.Copy;
                }

                m_MainContextMenu = CreateCommonContextMenu(flags);
                // The menu items shown depend on the hit row, but the click handler acts on the
                // selected row.
                m_MainContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnSystemListViewMenuItemClicked);
                m_MainContextMenu.Show((System.Windows.Forms.Control)SystemListView, e.Location);
            }
        }

        void OnSystemListViewMenuItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            if (((e.ClickedItem != null) && (e.ClickedItem.Tag != null)))
            {
                if ((e.ClickedItem.Tag is CustomControls.ContextMenuTags))
                {
                    // Copy takes the second column of the first selected row, and only when that
                    // row has more than one column.
                    if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.Copy))
                    {
                        // Copy number or subject value to clipboard
                        if (((SystemListView.SelectedIndices.Count > 0)
                                        && (SystemListView.Items[SystemListView.SelectedIndices[0]].SubItems.Count > 1)))
                        {
                            System.Windows.Forms.Clipboard.SetText(SystemListView.Items[SystemListView.SelectedIndices[0]].SubItems[1].Text);
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.CopyLine))
                    {
                        // Copy selected line text to clipboard
                        if ((SystemListView.SelectedIndices.Count > 0)
                                    && ((SystemListView.SelectedIndices.Count > 0) && !SystemListView.Items[SystemListView.SelectedIndices[0]].Text.Equals("")))
                        {
                            // The row index is passed to ToClipboardText so only that line is
                            // copied.
                            System.Windows.Forms.Clipboard.SetText(SystemListView.ToClipboardText(SystemListView.SelectedIndices[0]));
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.CopyAll))
                    {
                        // Copy clipboard text
                        System.Windows.Forms.Clipboard.SetText(SystemListView.ToClipboardText(-1));
                    }
                }
            }
        }

        void OnAnalyzeControlLinkClicked(object sender, AnalyzeControl.AnalyzeControlLinkClickedEventArgs e)
        {
            if ((e.LinkInfo != null))
            {
                AnalyzeInfo.IAnalyzeLinkInfo linkInfo = e.LinkInfo;
                if ((linkInfo != null))
                {
                    // A stream link shows only that stream in ExpertResultTab. The streams views
                    // are switched to, and the tab list is notified of the change. Streams is
                    // assigned first so the switched views show the new stream, and the link's
                    // stream item, when present, is selected last.
                    if (linkInfo.IsStreamLink)
                    {
                        System.Collections.Generic.List<Streams.IStream> newStreams = new System.Collections.Generic.List<Streams.IStream>();
                        newStreams.Add(linkInfo.Stream);
                        ExpertResultTab.Streams = newStreams;
                        OnViewStreamsInformation(StartTabRibbon, System.EventArgs.Empty);
                        OnResultViewStreams(StartTabRibbon, System.EventArgs.Empty);
                        this.OnStreamTabsListChanged(this, new StreamListChangedEventArgs());
                        if (e.LinkInfo.StreamItem != null)
                        {
                            ExpertResultTab.StreamItem = linkInfo.StreamItem;
                        }
                    }
                    else if (linkInfo.IsSessionLink)
                    {
                        // Session link?
                        System.Collections.Generic.List<Streams.IStream> newStreams = new System.Collections.Generic.List<Streams.IStream>();
                        newStreams.Add(linkInfo.Stream);
                        // The link's stream is matched to session nodes. The jump to Details
                        // happens only when the first match is a session; otherwise the stream is
                        // shown as for a stream link.
                        System.Collections.Generic.List<SessionManager.INodeTag> sessions = m_SessionMgr.GetNodes(newStreams);
                        if (((sessions.Count > 0) && sessions[0].IsSession))
                        {
                            // Jump to session in details tab
                            OnViewDetailsInformation(StartTabRibbon, System.EventArgs.Empty);
                            // Only top-level SessionTreeView nodes are searched, and the first
                            // node whose session equals the match is selected and fully expanded.
                            foreach (System.Windows.Forms.TreeNode node in SessionTreeView.Nodes)
                            {
                                if (((node.Tag is SessionManager.INodeTag) && (((SessionManager.INodeTag)node.Tag).IsSession && ((SessionManager.INodeTag)node.Tag).Session.Equals(sessions[0].Session))))
                                {
                                    // Found session node to select
                                    SessionTreeView.SelectNode = node;
                                    node.ExpandAll();
                                    break;
                                }
                            }

                            // The SIP message flow result view is selected after the session, so
                            // it shows the session just chosen.
                            OnResultViewSipMessageFlow(StartTabRibbon, System.EventArgs.Empty);
                        }
                        else
                        {
                            // Show stream
                            System.Collections.Generic.List<Streams.IStream> newStreamList = new System.Collections.Generic.List<Streams.IStream>();
                            newStreamList.Add(linkInfo.Stream);
                            ExpertResultTab.Streams = newStreamList;
                            OnViewStreamsInformation(StartTabRibbon, System.EventArgs.Empty);
                            OnResultViewStreams(StartTabRibbon, System.EventArgs.Empty);
                            this.OnStreamTabsListChanged(this, new StreamListChangedEventArgs());
                        }
                    }
                    else if (((linkInfo.IsCertificateInfo && (linkInfo.CertificateInfo.Length > 0))))
                    {
                        NativeCode.Wrapper.TraceDecodedCertificate cert = new NativeCode.Wrapper.TraceDecodedCertificate();
                        if (((NativeCode.Wrapper.DecodePemCertificate(linkInfo.CertificateInfo[0], out cert) == NativeCode.Wrapper.TraceResult.Success)))
                        {
                            ShowCertificate showCert = new ShowCertificate(cert, linkInfo.CertificateInfo[0]);
                            showCert.ShowDialog();
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(Properties.Resources.ErrorDecodeCertificateFailed, Properties.Resources.MessageCaption);
                        }
                    }
                }
            }
        }

        void OnSystemTreeViewMenuItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            if (((e.ClickedItem != null) && (e.ClickedItem.Tag != null)))
            {
                if ((e.ClickedItem.Tag is CustomControls.ContextMenuTags))
                {
                    if (((e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowStream)
                                    || e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowStreamNewTab))))
                    {
                        // Both menu items open the stream found on right-click at its first item,
                        // so that stream must have at least one item. The last argument is true
                        // only for the new-tab item.
                        OnSelectStreamView(this, new ShowStreamEventArgs(m_SystemTreeViewSelectedStream, m_SystemTreeViewSelectedStream.Items[0], e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowStreamNewTab)));
                    }
                }
            }
        }

        void OnRegistrationTreeViewSelectionChanged(object sender, System.EventArgs e)
        {
            // The list holds zero or one stream and is always assigned to ExpertResultTab. An
            // empty selection or a node without RegistrationInfo therefore clears the result view.
            System.Collections.Generic.List<Streams.IStream> registrationStream = new System.Collections.Generic.List<Streams.IStream>();
            System.Collections.Generic.List<System.Windows.Forms.TreeNode> selected = RegistrationTreeView.SelectedNodes;
            if (((selected.Count > 0) && ((selected[0].Tag != null) && (selected[0].Tag is RegistrationInfo))))
            {
                Streams.IStream stream = m_Streams.GetRegistrationStream(((RegistrationInfo)selected[0].Tag).StreamIndex, false, false);
                if (stream != null)
                {
                    registrationStream.Add(stream);
                }
            }

            ExpertResultTab.Streams = registrationStream;
        }

        void OnRegistrarTreeViewSelectionChanged(object sender, System.EventArgs e)
        {
            System.Collections.Generic.List<Streams.IStream> registrarStream = new System.Collections.Generic.List<Streams.IStream>();
            System.Collections.Generic.List<System.Windows.Forms.TreeNode> selected = RegistrarTreeView.SelectedNodes;
            if (((selected.Count > 0) && ((selected[0].Tag != null) && (selected[0].Tag is RegistrationInfo))))
            {
                // The Registrar view asks for the registration stream with true as its second
                // argument and the node's IsWebRtc flag, where the Registration view passes false
                // for both.
                Streams.IStream stream = m_Streams.GetRegistrationStream(((RegistrationInfo)selected[0].Tag).StreamIndex, true, ((RegistrationInfo)selected[0].Tag).IsWebRtc);
                if (stream != null)
                {
                    registrarStream.Add(stream);
                }
            }

            ExpertResultTab.Streams = registrarStream;
        }

        void OnMessageWaitingTreeViewSelectionChanged(object sender, System.EventArgs e)
        {
            System.Collections.Generic.List<Streams.IStream> curStream = new System.Collections.Generic.List<Streams.IStream>();
            System.Collections.Generic.List<System.Windows.Forms.TreeNode> selected = MessageWaitingTreeView.SelectedNodes;
            if (((selected.Count > 0) && ((selected[0].Tag != null) && (selected[0].Tag is MessageWaitingInfo))))
            {
                // The message waiting stream is looked up by the node's stream index and
                // timestamp. As with the other views, an unmatched selection leaves the list empty
                // and clears the result view.
                Streams.IStream stream = m_Streams.GetMessageWaitingStream(((MessageWaitingInfo)selected[0].Tag).StreamIndex, ((MessageWaitingInfo)selected[0].Tag).StreamTimestamp, true);
                if (stream != null)
                {
                    curStream.Add(stream);
                }
            }

            ExpertResultTab.Streams = curStream;
        }

        void OnTransactionFailureTreeViewSelectionChanged(object sender, System.EventArgs e)
        {
            System.Collections.Generic.List<Streams.IStream> curStream = new System.Collections.Generic.List<Streams.IStream>();
            System.Collections.Generic.List<System.Windows.Forms.TreeNode> selected = TransactionFailureTreeView.SelectedNodes;
            if (selected.Count > 0)
            {
                // This view needs no lookup because the node's TransactionFailureInfo carries its
                // stream. A node with a different tag, or a null stream, clears the result view.
                TransactionFailureInfo failure = selected[0].Tag as TransactionFailureInfo;
                if ((failure != null) && (failure.Stream != null))
                {
                    curStream.Add(failure.Stream);
                }
            }

            ExpertResultTab.Streams = curStream;
        }
    }
}
