/*
 * Builds the session and operation trees, opens traces from files or live sources, and fills the
 * ribbon's time menus. ReloadSessionTreeViews empties both trees and adds one node per session.
 * LoadSessionOperations then fills the operation tree for a single selected node, sorting
 * operations under three fixed group nodes whose expanded state is kept across rebuilds in three
 * form fields. OpenFile and OpenWebsocket share one native trace handle in m_TraceInstance. Each
 * releases the old handle, creates a new one and starts reading through Wrapper with m_Callbacks;
 * on success it resets the status bar, display filters, view and expert tab handle.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using CustomControls;
using NativeCode;
using ralroRel.Options;
using ralroRel.Properties;

namespace ralroRel {
    public partial class MainForm : Form
    {
        #region Session Tree

        /// <summary>
        /// Rebuilds the session tree from m_SessionMgr.Sessions, one root node per session, each
        /// built by the session itself. It also empties the operation tree, because that tree shows
        /// operations of a selected session node that no longer exists after the rebuild.
        /// </summary>
        private void ReloadSessionTreeViews()
        {
            OperationTreeView.Clear();
            // Layout is suspended while nodes are added, so the control lays out once at
            // ResumeLayout instead of once per added session.
            SessionTreeView.SuspendLayout();
            SessionTreeView.Clear();    // we always need to start with a clean sheet when coming in here
            foreach( SessionManager.ISession Session in m_SessionMgr.Sessions )
            {
                TreeNode tn = Session.OnCreateTreeItem();
                SessionTreeView.Nodes.Add( tn );
            }
            SessionTreeView.ResumeLayout();
        }

        /// <summary>
        /// Rebuilds the operation tree for the selected session-tree nodes. It shows content only
        /// when exactly one node is selected; for any other count the tree is left empty after the
        /// clear.
        /// </summary>
        private void LoadSessionOperations( List<SessionManager.INodeTag> Nodes )
        {
            // Each group starts out as expanded. A flag is turned off only when the old group node
            // had children and was collapsed, so an empty group keeps counting as expanded and
            // opens on the next rebuild.
            m_TelephonyNodeExpanded = true;
            m_NetworkConnectionsNodeExpanded = true;
            m_MediaNegotiationsNodeExpanded = true;
            // save expanded/not expanded status
            foreach (TreeNode tN in OperationTreeView.Nodes)
            {
                if (tN.Tag.Equals( OperationsNodeTag.Telephony ) )
                {
                    if (tN.Nodes.Count != 0)
                    {
                        if (!tN.IsExpanded)
                        {
                            m_TelephonyNodeExpanded = false;
                        }
                    }
                }
                else if (tN.Tag.Equals( OperationsNodeTag.NetworkConnection ) )
                {
                    if (tN.Nodes.Count != 0)
                    {
                        if (!tN.IsExpanded)
                        {
                            m_NetworkConnectionsNodeExpanded = false;
                        }
                    }
                }
                else if (tN.Tag.Equals( OperationsNodeTag.MediaNegotiation ) )
                {
                    if (tN.Nodes.Count != 0)
                    {
                        if (!tN.IsExpanded)
                        {
                            m_MediaNegotiationsNodeExpanded = false;
                        }
                    }
                }
            }
            // The old nodes are cleared only after their expanded state has been read into the
            // three flags, because the loop above needs them.
            OperationTreeView.Nodes.Clear();

            if (Nodes.Count == 1)
            {
                // These empty lists are used when the single node is neither a session, a member
                // nor a direction; the three group nodes are then shown with no children.
                List<Streams.IOperationTag> telephonyOperations = new List<Streams.IOperationTag>();
                List<Streams.IOperationTag> networkOperations = new List<Streams.IOperationTag>();
                List<Streams.IOperationTag> mediaOperations = new List<Streams.IOperationTag>();

                TreeNode telephonyNode = new TreeNode( Properties.Resources.NodeProceduresTelephony);
                telephonyNode.Tag = OperationsNodeTag.Telephony;
                TreeNode networkNode = new TreeNode( Properties.Resources.NodeProceduresNetworkConnections);
                networkNode.Tag = OperationsNodeTag.NetworkConnection;
                TreeNode mediaNode = new TreeNode( Properties.Resources.NodeProceduresRtpMediaNegotiation);
                mediaNode.Tag = OperationsNodeTag.MediaNegotiation;
                // All three group nodes are added in this fixed order, even when some of them will
                // stay empty.
                OperationTreeView.Nodes.Add( telephonyNode );
                OperationTreeView.Nodes.Add( networkNode );
                OperationTreeView.Nodes.Add( mediaNode );

                if (Nodes[0].IsSession)
                {
                    telephonyOperations = Nodes[0].Session.TelephonyOperations;
                    networkOperations = Nodes[0].Session.NetworkOperations;
                    mediaOperations = Nodes[0].Session.MediaOperations;
                }
                else if (Nodes[0].IsMember || Nodes[0].IsDirection)
                {
                    telephonyOperations = Nodes[0].Member.TelephonyOperations;
                    networkOperations = Nodes[0].Member.NetworkOperations;
                    mediaOperations = Nodes[0].Member.MediaOperations;
                }
                // Each child node keeps its operation tag, so UpdateSessionOperationImageIndex can
                // later find the node by the tag's stream and refresh its image.
                foreach (Streams.IOperationTag opTag in telephonyOperations)
                {
                    TreeNode child = new TreeNode(opTag.NodeText);
                    child.Tag = opTag;
                    child.ImageIndex = child.SelectedImageIndex = GetSessionOperationImageIndex( opTag.Stream );
                    telephonyNode.Nodes.Add( child );
                }
                foreach (Streams.IOperationTag opTag in networkOperations)
                {
                    TreeNode child = new TreeNode(opTag.NodeText);
                    child.Tag = opTag;
                    child.ImageIndex = child.SelectedImageIndex = GetSessionOperationImageIndex( opTag.Stream );
                    networkNode.Nodes.Add( child );
                }
                foreach (Streams.IOperationTag opTag in mediaOperations)
                {
                    TreeNode child = new TreeNode(opTag.NodeText);
                    child.Tag = opTag;
                    child.ImageIndex = child.SelectedImageIndex = GetSessionOperationImageIndex( opTag.Stream );
                    mediaNode.Nodes.Add( child );
                }
                // Groups are expanded after their children are added; the flags carry the state
                // the user left the old groups in.
                if (m_TelephonyNodeExpanded)
                {
                    telephonyNode.Expand();
                }
                if (m_NetworkConnectionsNodeExpanded)
                {
                    networkNode.Expand();
                }
                if (m_MediaNegotiationsNodeExpanded)
                {
                    mediaNode.Expand();
                }
            }            
        }

        /// <summary>
        /// Builds the image index for an operation node from its stream. The folder error image is
        /// used while the stream is notable, and the folder-with-error image once it was notable. A
        /// non-none flag is merged into that base index through
        /// TreeViewMultiSelect.CreateImageIndex, so both marks can show at once.
        /// </summary>
        private int GetSessionOperationImageIndex( Streams.IStream Stream )
        {
            // Index stays 0 when the stream is neither notable now nor was notable before and has
            // no flag.
            int Index = 0;
            if (Stream.Notable)
            {
                Index = m_SessionImageListFolderError;
            }
            else if (Stream.WasNotable)
            {
                Index = m_SessionImageListFolderContainsError;
            }
            if (Stream.Flag != Streams.StreamFlag.None)
            {
                Index = TreeViewMultiSelect.CreateImageIndex( Index, GetStreamImageIndex( Stream.Flag ) );
            }
            return Index;
        }

        /// <summary>
        /// Refreshes the image of each operation node whose tag refers to this stream instance. The
        /// streams are compared by reference, and all three groups are searched, so a stream listed
        /// under several groups has every one of its nodes updated.
        /// </summary>
        private void UpdateSessionOperationImageIndex( Streams.IStream Stream )
        {
            foreach (TreeNode Node in OperationTreeView.Nodes)
            {
                // Only the second level is searched, because operation nodes are always direct
                // children of the group nodes made in LoadSessionOperations.
                foreach (TreeNode TelephonyNode in Node.Nodes)
                {
                    Streams.IOperationTag sessionTag = TelephonyNode.Tag as Streams.IOperationTag;
                    if (sessionTag != null && sessionTag.Stream == Stream)
                    {
                        TelephonyNode.ImageIndex = TelephonyNode.SelectedImageIndex = GetSessionOperationImageIndex( Stream );
                    }
                }
            }
        }

        #endregion // Session Tree

        #region Trace file handling

        /// <summary>
        /// Replaces the current trace with a new one read from Filename. An IPC connect name starts
        /// a live capture, a zip name reads chosen rolling files, and any other name is opened as a
        /// file. If the new native instance cannot be created, nothing else happens and
        /// m_TraceInstance stays zero.
        /// </summary>
        private void OpenFile( string Filename, bool bStoreInRecentFiles, string OptionalTitle )
        {
            // The previous native instance is released before a new one is made, so only one trace
            // handle is held at a time.
            if (m_TraceInstance != IntPtr.Zero)
            {
                Wrapper.ReleaseInstance( m_TraceInstance );
            }

            m_TraceInstance = Wrapper.CreateInstance();
            if (m_TraceInstance != IntPtr.Zero)
            {
                // The load filters of a filtered open belong to the new instance, before it reads.
                foreach (KeyValuePair<string, string> Filter in m_LoadFileFilters)
                {
                    Wrapper.SetFilter( m_TraceInstance, Filter.Key, Filter.Value );
                }

                if (Filename.EndsWith( Properties.Resources.ApplicationRegisterIpcConnectExtension ))
                {
                    // The live path runs only when the options dialog returns OK. Otherwise the
                    // new instance stays created with no capture started, and the state is left as
                    // it was.
                    int remoteTraceOptions = 0;
                    if (HandleLiveTraceOptions( out remoteTraceOptions, out m_LiveTraceMemoryManagementActive ) == DialogResult.OK)
                    {
                        m_ConnectZalvevanState = RemoteState.Connecting;

                        if (Wrapper.StartCapture( m_TraceInstance, Filename, "", remoteTraceOptions, ref m_Callbacks) == Wrapper.TraceResult.Success)
                        {
                            // The filename is remembered as loaded only when it also goes into the
                            // recent list.
                            if (bStoreInRecentFiles )
                            {
                                AddRecentFile( Filename );
                                m_LoadedTraceFilename = Filename;
                            }
                            
                            ConnectButton.Image = Resources.Disconnect;
                            ConnectButton.Text = Resources.RemoteDisconnect;
                            
                            // A live capture is not a file load, so m_LoadingFile is cleared and
                            // the progress bar is hidden.
                            m_LoadingFile = false;
                            StatusBarStateText.ForeColor = SystemColors.ControlText;
                            StatusBarStateText.Text = Properties.Resources.StatusConnecting;
                            StatusBarProgress.Visible = false;
                            StatusBarProgress.Value = 0;

                            // OptionalTitle replaces the filename in the title only when it is not
                            // null or empty.
                            UpdateTitle( string.IsNullOrEmpty( OptionalTitle ) ? Filename : OptionalTitle, false );

                            // reset options for display filtering
                            m_SystemMgr.FilterResult = "";
                            m_SystemMgr.FilterDate = "";
                            m_SystemMgr.FilterNumber = "";
                            m_SystemMgr.FilterPayload = false;
                            m_SystemMgr.FilterRTP = false;

                            SelectView( ( ViewModes ) Settings.Default.ViewOnLoad );
                            ExpertResultTab.TraceHandle = m_TraceInstance;
                        }
                        else
                        {
                            // When the capture fails to start, the state goes back to Idle without
                            // an error message.
                            m_ConnectZalvevanState = RemoteState.Idle;

                            StatusBarStateText.Text = Properties.Resources.StatusIdle;
                            StatusBarStateText.ForeColor = SystemColors.ControlText;
                        }
                    }
                }
                else
                {
                    Wrapper.TraceResult Result;
                    bool bMultiSource = false;
                    // The first character of the zip filter-extension resource is dropped before
                    // it is matched against the end of the filename.
                    if (Filename.EndsWith( Properties.Resources.FileFilterExtensionZipFiles.Substring( 1 ) ))
                    {
                        SelectRollingTraceFiles SelectionForm = new SelectRollingTraceFiles();
                        // If the archive cannot be listed, the result becomes ReadDirectoryFailed
                        // and is reported through ShowOpenError below.
                        if (SelectionForm.LoadDirectory( Filename ))
                        {
                            SelectionForm.StartPosition = FormStartPosition.CenterParent;
                            if (SelectionForm.ShowDialog() == DialogResult.OK)
                            {
                                string FilesToRead = SelectionForm.SelectedFiles;
                                bMultiSource = true;
                                Result = Wrapper.OpenZipFile( m_TraceInstance, Filename, FilesToRead, ref m_Callbacks );
                            }
                            else
                            {
                                // Cancelled is treated as a quiet result: the else-if below shows
                                // no error for it.
                                Result = Wrapper.TraceResult.Cancelled;
                            }
                        }
                        else
                        {
                            Result = Wrapper.TraceResult.ReadDirectoryFailed;
                        }
                    }
                    else
                    {
                        // A comma in the name makes the open count as multi-source, which
                        // m_Streams is told about on success.
                        if (Filename.IndexOf( ',' ) >= 0)
                        {
                            bMultiSource = true;
                        }
                        Result = Wrapper.OpenFile( m_TraceInstance, Filename, ref m_Callbacks );
                    }
                    if (Result == Wrapper.TraceResult.Success)
                    {
                        if (bStoreInRecentFiles )
                        {
                            AddRecentFile( Filename );
                        }
                        m_Streams.MultiSource           = bMultiSource;
                        SaveFileButton.Enabled          = !bMultiSource;
                        m_LoadedTraceFilename           = Filename;
                        // m_LoadingFile is set here; for a file, the status shows loading with a
                        // visible progress bar starting at 0.
                        m_LoadingFile                   = true;
                        m_ConnectZalvevanState          = RemoteState.Idle;

                        // not connected (static file), so we could save this file
                        SaveFileButton.Enabled = true;

                        StatusBarStateText.Text         = Properties.Resources.StatusLoading;
                        StatusBarStateText.ForeColor    = SystemColors.ControlText;
                        StatusBarProgress.Visible       = true;
                        StatusBarProgress.Value         = 0;

                        UpdateTitle( Filename, false );

                        // reset options for display filtering
                        m_SystemMgr.FilterResult    = "";
                        m_SystemMgr.FilterDate      = "";
                        m_SystemMgr.FilterNumber    = "";
                        m_SystemMgr.FilterPayload   = false;
                        m_SystemMgr.FilterRTP       = false;

                        SelectView( ( ViewModes ) Settings.Default.ViewOnLoad );
                        ExpertResultTab.TraceHandle = m_TraceInstance;
                    }
                    else if (Result != Wrapper.TraceResult.Cancelled)
                    {
                        ShowOpenError(Result, Filename);
                    }
                }
            }
        }

        /// <summary>
        /// Starts a live capture over a websocket and shows it like a remote connection. The scheme
        /// is ws: or wss: depending on Secure, and the address comes from m_OpenFileOrUrlOnLoad.
        /// </summary>
        private void OpenWebsocket( string Url, bool Secure )
        {
            if (m_TraceInstance != IntPtr.Zero)
            {
                Wrapper.ReleaseInstance( m_TraceInstance );
            }

            m_TraceInstance = Wrapper.CreateInstance();
            if (m_TraceInstance != IntPtr.Zero)
            {
                m_ConnectZalvevanState = RemoteState.Connecting;

                if (Wrapper.StartCapture( m_TraceInstance, "", (Secure ? "wss:" : "ws:") + m_OpenFileOrUrlOnLoad, 0, ref m_Callbacks ) == Wrapper.TraceResult.Success)
                {
                    // The title drops any query part. For example, with Secure true,
                    // "host/path?x=1" becomes "Secure host/path"; a name with no '?' keeps its
                    // full text and gets no prefix.
                    string Title = m_OpenFileOrUrlOnLoad;
                    int pos = Title.IndexOf( '?' );
                    if (pos >= 0)
                    {
                        Title = ( Secure ? "Secure " : "" ) + Title.Substring( 0, pos );
                    }
                    ConnectButton.Image = Resources.Disconnect;
                    ConnectButton.Text = Resources.RemoteDisconnect;

                    m_LoadingFile = false;
                    StatusBarStateText.ForeColor = SystemColors.ControlText;
                    StatusBarStateText.Text = Properties.Resources.StatusConnecting;
                    StatusBarProgress.Visible = false;
                    StatusBarProgress.Value = 0;

                    UpdateTitle( Title, false );

                    // reset options for display filtering
                    m_SystemMgr.FilterResult = "";
                    m_SystemMgr.FilterDate = "";
                    m_SystemMgr.FilterNumber = "";
                    m_SystemMgr.FilterPayload = false;
                    m_SystemMgr.FilterRTP = false;

                    SelectView( ( ViewModes ) Settings.Default.ViewOnLoad );
                    ExpertResultTab.TraceHandle = m_TraceInstance;
                }
                else
                {
                    // On failure the state returns to Idle and the status shows idle, with no
                    // error dialog.
                    m_ConnectZalvevanState = RemoteState.Idle;

                    StatusBarStateText.Text = Properties.Resources.StatusIdle;
                    StatusBarStateText.ForeColor = SystemColors.ControlText;
                }
            }
        }

        #endregion // Trace file handling

        #region Menus

        /// <summary>
        /// Rebuilds the time zone menu so that only the current m_TimezoneSelected item shows the
        /// check image. The three items are removed first, so calling this again does not add
        /// duplicates.
        /// </summary>
        private void FillTimeZoneMenu()
        {
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeZone, TimezoneOption.UTC );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeZone, TimezoneOption.Local );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeZone, TimezoneOption.UserSpecified );

            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeZone, Resources.TimeZoneMenuUTC, m_TimezoneSelected == TimezoneOption.UTC ? Resources.MenuItemSelected.ToBitmap() : null, TimezoneOption.UTC );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeZone, Resources.TimeZoneMenuSystemTime, m_TimezoneSelected == TimezoneOption.Local ? Resources.MenuItemSelected.ToBitmap() : null, TimezoneOption.Local );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeZone, Resources.TimeZoneMenuSelectTimezone, m_TimezoneSelected == TimezoneOption.UserSpecified ? Resources.MenuItemSelected.ToBitmap() : null, TimezoneOption.UserSpecified );
        }

        /// <summary>
        /// Removes all eight time type items and then adds them again in a fixed order, so the menu
        /// order is the order of the Add calls and only m_TimeTypeSelected carries the check image.
        /// </summary>
        private void FillTimeTypeMenu()
        {
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeType, TimeTypeOption.Time );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeType, TimeTypeOption.DateTime );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeType, TimeTypeOption.TimeUs );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeType, TimeTypeOption.DateTimeUs );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeType, TimeTypeOption.TimeStamp );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeType, TimeTypeOption.DiffBegin );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeType, TimeTypeOption.DiffRefPoint );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeType, TimeTypeOption.DiffPrevious );

            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeType, Resources.TimeTypeMenuTime, m_TimeTypeSelected == TimeTypeOption.Time ? Resources.MenuItemSelected.ToBitmap() : null, TimeTypeOption.Time );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeType, Resources.TimeTypeMenuDateTime, m_TimeTypeSelected == TimeTypeOption.DateTime ? Resources.MenuItemSelected.ToBitmap() : null, TimeTypeOption.DateTime );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeType, Resources.TimeTypeMenuTimeUs, m_TimeTypeSelected == TimeTypeOption.TimeUs ? Resources.MenuItemSelected.ToBitmap() : null, TimeTypeOption.TimeUs );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeType, Resources.TimeTypeMenuDateTimeUs, m_TimeTypeSelected == TimeTypeOption.DateTimeUs ? Resources.MenuItemSelected.ToBitmap() : null, TimeTypeOption.DateTimeUs );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeType, Resources.TimeTypeMenuTimestamp, m_TimeTypeSelected == TimeTypeOption.TimeStamp ? Resources.MenuItemSelected.ToBitmap() : null, TimeTypeOption.TimeStamp );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeType, Resources.TimeTypeMenuDiffBegin, m_TimeTypeSelected == TimeTypeOption.DiffBegin ? Resources.MenuItemSelected.ToBitmap() : null, TimeTypeOption.DiffBegin );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeType, Resources.TimeTypeMenuDiffRefPoint, m_TimeTypeSelected == TimeTypeOption.DiffRefPoint ? Resources.MenuItemSelected.ToBitmap() : null, TimeTypeOption.DiffRefPoint );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeType, Resources.TimeTypeMenuDiffPrevMessage, m_TimeTypeSelected == TimeTypeOption.DiffPrevious ? Resources.MenuItemSelected.ToBitmap() : null, TimeTypeOption.DiffPrevious );
        }

        /// <summary>
        /// Does the same for the five time formats, with the check image on m_TimeFormatSelected.
        /// </summary>
        private void FillTimeFormatMenu()
        {
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeFormat, TimeFormatOption.Format1 );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeFormat, TimeFormatOption.Format2 );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeFormat, TimeFormatOption.Format3 );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeFormat, TimeFormatOption.Format4 );
            StartTabRibbon.RemoveButtonMenuItem( m_StartTabRibbonTimeFormat, TimeFormatOption.Format5 );

            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeFormat, Resources.TimeFormatMenuFormat1, m_TimeFormatSelected == TimeFormatOption.Format1 ? Resources.MenuItemSelected.ToBitmap() : null, TimeFormatOption.Format1 );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeFormat, Resources.TimeFormatMenuFormat2, m_TimeFormatSelected == TimeFormatOption.Format2 ? Resources.MenuItemSelected.ToBitmap() : null, TimeFormatOption.Format2 );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeFormat, Resources.TimeFormatMenuFormat3, m_TimeFormatSelected == TimeFormatOption.Format3 ? Resources.MenuItemSelected.ToBitmap() : null, TimeFormatOption.Format3 );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeFormat, Resources.TimeFormatMenuFormat4, m_TimeFormatSelected == TimeFormatOption.Format4 ? Resources.MenuItemSelected.ToBitmap() : null, TimeFormatOption.Format4 );
            StartTabRibbon.AddButtonMenuItem( m_StartTabRibbonTimeFormat, Resources.TimeFormatMenuFormat5, m_TimeFormatSelected == TimeFormatOption.Format5 ? Resources.MenuItemSelected.ToBitmap() : null, TimeFormatOption.Format5 );
        }


        #endregion // Menus

        #region Helpers

        /// <summary>
        /// Counts only the direct children of the root nodes, not deeper levels. For example, roots
        /// with 2, 0 and 5 children give 7.
        /// </summary>
        private int GetLevel2SubNodeCount( TreeView Control )
        {
            int SubNodes = 0;
            foreach (TreeNode Node in Control.Nodes)
            {
                SubNodes += Node.Nodes.Count;
            }
            return SubNodes;
        }

        private bool IsProductZalvevan()
        {
            // Compares m_ProductName with a fixed name using an ordinal, case-insensitive
            // comparison, so differences in letter case still match.
            return "anynode".Equals( m_ProductName, StringComparison.OrdinalIgnoreCase);
        }

        private bool DisplayFilterActive
        {
            get
            {
                return false;
            }
        }
        #endregion // Helpers

        #region ContextMenuStrip helpers

        /// <summary>
        /// Makes one checkable context menu item that carries its ContextMenuTags value in Tag. The
        /// casts are valid because the item is always created as a ToolStripMenuItem.
        /// </summary>
        private static ToolStripItem CreateContextMenuStripItem( string Text, Image Icon, ContextMenuTags Tag, bool Checked, bool Disabled = false )
        {
            ToolStripItem Item = new ToolStripMenuItem(Text);
            if (Item != null)
            {
                // With a null Icon the item keeps no image and shows only its text.
                if (Icon != null)
                {
                    Item.Image                  = Icon;
                }
                Item.Tag                        = Tag;
                ( ( ToolStripMenuItem ) Item ).Checked = Checked;

                // Items are enabled by default; they are disabled only when Disabled is passed as
                // true.
                if (Disabled)
                {
                    ( ( ToolStripMenuItem ) Item ).Enabled = false;
                }
            }
            return Item;
        }

        #endregion // ContextMenuStrip helpers

    }
}
