/*
 * Turns trace and monitor data into tree, list, ribbon and status-bar state on the main form.
 * Resource-monitor callbacks pass CPU and memory figures to the resource and system managers. They
 * hand new disk entries to the UI thread through BeginInvoke, and add message-waiting and
 * in-filter reports to lists guarded by locks. DefaultSystemTreeNode builds the system tree with
 * manager objects as node tags; the find helpers search the tree by tag or by ISystemInfo type,
 * and the insert and update methods use them to place entries. Error and warning flags are rolled
 * up into node icons and ribbon button images. Separate trees group registrations, transaction
 * failures, in-filter failures and message-waiting reports under one top-level node per source
 * node, and the remaining methods report open errors, switch views, set the title and fill the
 * status bar.
 */
#pragma warning disable 1587
#define DIAGNOSTIC
#pragma warning restore 1587
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static ralroRel.AnalyzeInfo;
using NativeCode;
using CustomControls;
using ralroRel.Properties;

namespace ralroRel
{
    /// <summary>
    /// Session-Visualization-Application.
    /// 
    /// Main-Contoller-Instance:
    /// 	presentates the managed sesstions (calls) on a trace-file
    /// 
    /// </summary>
    public partial class MainForm : Form
    {
        #region ResourceConfiguration

        /// <summary>
        /// Image index for ordinary folder nodes in the system, registration and message-waiting
        /// trees, and the icon used when neither the error nor the warning flag applies.
        /// </summary>
        static public int SessionImageListFolder
        {
            get
            {
                return 0;
            }
        }

        static public int SessionImageListSuccess
        {
            get
            {
                return 1;
            }
        }

        static public int SessionImageListErrors
        {
            get
            {
                return 2;
            }
        }

        static public int SessionImageListArrowLeftToRight
        {
            get
            {
                return 3;
            }
        }

        static public int SessionImageListArrorRightToLeft
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Image index given to nodes whose item reports an error; the transaction-failure and
        /// in-filter trees give it to every node they create.
        /// </summary>
        static public int SessionImageListFolderError
        {
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Unlike the fixed indexes around it, this reads a static field, so it returns whatever
        /// was last assigned there. In this file it is the icon for nodes whose item carries a
        /// warning but no error.
        /// </summary>
        static public int SessionImageListFolderContainsError
        {
            get
            {
                return m_SessionImageListFolderContainsError;
            }
        }

        static public int SessionImageListInformation
        {
            get
            {
                return 6;
            }
        }

        static public int SessionImageListWarning
        {
            get
            {
                return 7;
            }
        }

        static public int SessionImageListArrowLeftToRightError
        {
            get
            {
                return 8;
            }
        }

        static public int SessionImageListArrowRightToLeftError
        {
            get
            {
                return 9;
            }
        }                

        /// <summary>
        /// This and the next several properties return static fields rather than literals, so their
        /// values depend on assignments made to those fields, not on this block.
        /// </summary>
        static public int SessionImageListCallTransferred
        {
            get
            {
                return m_SessionImageListCallTransferred;
            }
        }

        static public int SessionImageListCallsReplaced
        {
            get
            {
                return m_SessionImageListCallsReplaced;
            }
        }                

        static public int SessionImageListSuccessSecure
        {
            get
            {
                return m_SessionImageListSuccessSecure;
            }
        }

        static public int SessionImageListErrorSecure
        {
            get
            {
                return m_SessionImageListErrorSecure;
            }
        }

        static public int SessionImageListInformationSecure
        {
            get
            {
                return m_SessionImageListInformationSecure;
            }
        }

        static public int SessionImageListCallTransferredSecure
        {
            get
            {
                return m_SessionImageListCallTransferredSecure;
            }
        }

        static public int SessionImageListCallsReplacedSecure
        {
            get
            {
                return 16;
            }
        }

        static public int SessionImageListSuccessProxy
        {
            get
            {
                return m_SessionImageListSuccessProxy;
            }
        }

        static public int SessionImageListErrorsProxy
        {
            get
            {
                return m_SessionImageListErrorsProxy;
            }
        }                

        static public int SessionImageListSuccessProxySecure
        {
            get
            {
                return m_SessionImageListSuccessProxySecure;
            }
        }

        static public int SessionImageListErrorProxySecure
        {
            get
            {
                return m_SessionImageListErrorProxySecure;
            }
        }
        #endregion

        #region Event handler for resource monitor thread

        /// <summary>
        /// Forwards one CPU and memory sample: the load interval goes to the resource manager, and
        /// the peak, total and minimum figures overwrite the previous values held by the system
        /// manager. Nothing here touches a control, so no UI-thread marshalling is needed.
        /// </summary>
        private void OnRessourceMonitorInfo(ref NativeCode.Wrapper.TraceCpuInfo CpuInfo, ref NativeCode.Wrapper.TraceMemoryInfo MemInfo)
        {
            m_ResourceMgr.AddCPUInterval(CpuInfo.CpuLoad, CpuInfo.StartTimeStamp, CpuInfo.EndTimeStamp);
            m_SystemMgr.PeakCpuLoad = CpuInfo.PeakCpuLoad;
            m_SystemMgr.PeakMemoryLoad = MemInfo.PeakLoad;
            m_SystemMgr.TotalMemory = MemInfo.Total;
            m_SystemMgr.MinimumMemory = MemInfo.MinumumAvailable;
        }

        /// <summary>
        /// Passes the disk report to the system manager. A non-null result is an entry that must
        /// also appear in the system tree under the disk root of the active configuration.
        /// </summary>
        private void OnResourceMonitorDiskInfo(ref NativeCode.Wrapper.TraceDiskInfo Info)
        {
            ISystemInfo Entry = m_SystemMgr.UpdateSystemDisk(Info);
            if (Entry != null)
            {
                // BeginInvoke queues InsertInSystemTree on the thread that owns the form's handle
                // and returns at once, so this callback never edits the tree control itself and
                // does not wait for the insert.
                this.BeginInvoke(new InsertInSystemTreeHandler(this.InsertInSystemTree), new object[] { m_SystemMgr.ActiveConfiguration, SystemInfoType.SystemDiskRoot, Entry });
            }
            // Set on every disk report, whether or not a tree entry was queued above.
            m_SystemViewUpdateRequired = true;
        }

        /// <summary>
        /// Reports whose node name decodes to null or empty are dropped; only named reports become
        /// MessageWaitingInfo objects.
        /// </summary>
        private void OnMessageWaitingInfo(ref NativeCode.Wrapper.TraceMessageWaitingNotify Mwi)
        {
            string NodeName = StringHelper.Utf8ToString(Mwi.NodeName);
            if (!string.IsNullOrEmpty(NodeName))
            {
                MessageWaitingInfo MsgInfo = new MessageWaitingInfo(Mwi.Identifier, NodeName, Mwi.NodeIdentifier, Mwi.DestinationAddress, Mwi.SourceAddress, Mwi.MessagesWaiting, Mwi.ResponseCode, Mwi.IsSuccess, Mwi.StreamIndex, Mwi.StreamTimestamp);
                // The lock serializes the Add with any other code that locks the same list object.
                lock (m_NewMessageWaitingList)
                {
                    m_NewMessageWaitingList.Add(MsgInfo);
                }
            }
        }

        /// <summary>
        /// Every in-filter report is recorded; none is dropped here.
        /// </summary>
        private void OnInFilterFailureInfo(ref NativeCode.Wrapper.TraceInFilterNotify Filter)
        {
            // The stream property index is shifted by one before storing, so a 0 from the trace is
            // stored as 1.
            InFilterFailureInfo InFilterFailure = new InFilterFailureInfo(Filter.LocalAddress, Filter.FilteredAddress, Filter.Tcp, Filter.StreamIndex, Filter.StreamCreateTimestamp, Filter.StreamIdentifier, Filter.StreamPropertyIndex + 1);
            lock (m_InFilterFailureList)
            {
                // Added under a lock on the list, in the same pattern as the message-waiting list.
                m_InFilterFailureList.Add(InFilterFailure);
            }
        }

        #endregion
        #region System-View-Section

        /// <summary>
        /// Clears both system views and rebuilds the fixed skeleton. The configuration root holds
        /// firewall, disk, network-interface and additional-info children, and eight more top-level
        /// nodes follow it. Each node's Tag is the manager object it shows, which is what the
        /// FindTreeViewItem helpers later match when entries are inserted under it.
        /// </summary>
        private void DefaultSystemTreeNode()
        {
            SystemListView.Clear();
            SystemTreeView.Nodes.Clear();

            TreeNode ConfigNode = new TreeNode(m_SystemMgr.Name);
            ConfigNode.Tag = m_SystemMgr;
            SystemTreeView.Nodes.Add(ConfigNode);
            // The configuration root is selected, so the list view starts out showing the system
            // manager's own items.
            SystemTreeView.SelectNode = ConfigNode;

            TreeNode FirewallNode = new TreeNode(m_SystemMgr.SystemFirewalls.Name);
            FirewallNode.Tag = m_SystemMgr.SystemFirewalls;
            ConfigNode.Nodes.Add(FirewallNode);

            TreeNode DiskNode = new TreeNode(m_SystemMgr.SystemDisks.Name);
            DiskNode.Tag = m_SystemMgr.SystemDisks;
            ConfigNode.Nodes.Add(DiskNode);
            ConfigNode.Expand();

            TreeNode NetWorkInterface = new TreeNode(m_SystemMgr.SystemNetworkInterfaces.Name);
            NetWorkInterface.Tag = m_SystemMgr.SystemNetworkInterfaces;
            ConfigNode.Nodes.Add(NetWorkInterface);
            ConfigNode.Expand();            

            TreeNode AdditionalInfo = new TreeNode(m_SystemMgr.SystemAdditionalInfo.Name);
            AdditionalInfo.Tag = m_SystemMgr.SystemAdditionalInfo;
            ConfigNode.Nodes.Add(AdditionalInfo);
            ConfigNode.Expand();

            TreeNode EntryNode = new TreeNode(m_SystemMgr.Nodes.Name);
            EntryNode.Tag = m_SystemMgr.Nodes;
            SystemTreeView.Nodes.Add(EntryNode);

            TreeNode RoutingDomainsNode = new TreeNode(m_SystemMgr.RoutingDomains.Name);
            RoutingDomainsNode.Tag = m_SystemMgr.RoutingDomains;
            SystemTreeView.Nodes.Add(RoutingDomainsNode);

            TreeNode ProxiesNode = new TreeNode(m_SystemMgr.Proxies.Name);
            ProxiesNode.Tag = m_SystemMgr.Proxies;
            SystemTreeView.Nodes.Add(ProxiesNode);
            
            TreeNode LicensesNode = new TreeNode(m_SystemMgr.Licenses.Name);
            LicensesNode.Tag = m_SystemMgr.Licenses;
            SystemTreeView.Nodes.Add(LicensesNode);

            TreeNode CertificatesNode = new TreeNode(m_SystemMgr.Certificates.Name);
            CertificatesNode.Tag = m_SystemMgr.Certificates;
            SystemTreeView.Nodes.Add(CertificatesNode);

            TreeNode LdapConnectionsNode = new TreeNode(m_SystemMgr.LdapConnections.Name);
            LdapConnectionsNode.Tag = m_SystemMgr.LdapConnections;
            SystemTreeView.Nodes.Add(LdapConnectionsNode);

            TreeNode DialStringDirectoriesNode = new TreeNode(m_SystemMgr.DialStringDirectories.Name);
            DialStringDirectoriesNode.Tag = m_SystemMgr.DialStringDirectories;
            SystemTreeView.Nodes.Add(DialStringDirectoriesNode);

            TreeNode RouteSupervisorsNode = new TreeNode(m_SystemMgr.RouteSupervisors.Name);
            RouteSupervisorsNode.Tag = m_SystemMgr.RouteSupervisors;
            SystemTreeView.Nodes.Add(RouteSupervisorsNode);
        }

        /// <summary>
        /// Empties the analyze manager and its control and disables the ribbon analyze button;
        /// InsertAnalyzeMessage enables it again when the first message arrives.
        /// </summary>
        private void DefaultAnalyzeView()
        {
            m_AnalyzeMgr.Clear();
            TraceAnalyzeControl.Clear();
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonAnalyzeButton, false);
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first node whose Tag equals the given
        /// object, or null. Tag.Equals is called on the argument, so Tag must not be null or a
        /// NullReferenceException is thrown. A match on a parent wins over any match in its
        /// children.
        /// </summary>
        private TreeNode FindTreeViewItemByTag(TreeNodeCollection Nodes, object Tag)
        {
            TreeNode TreeNode = null;
            foreach (TreeNode Node in Nodes)
            {
                if (Tag.Equals(Node.Tag))
                {
                    TreeNode = Node;
                    break;
                }
                if (Node.Nodes != null)
                {
                    // A null result from the subtree lets the loop continue with the next sibling;
                    // a hit stops the whole search.
                    TreeNode = FindTreeViewItemByTag(Node.Nodes, Tag);
                    if (TreeNode != null)
                    {
                        break;
                    }
                }
            }
            return TreeNode;
        }

        /// <summary>
        /// Same depth-first walk as FindTreeViewItemByTag, but matches the first node whose Tag is
        /// an ISystemInfo of the given type. Nodes with other tags or no tag are skipped but their
        /// children are still searched.
        /// </summary>
        private TreeNode FindTreeViewItemByType(TreeNodeCollection Nodes, SystemInfoType Type)
        {
            TreeNode TreeNode = null;
            foreach (TreeNode Node in Nodes)
            {
                if ((Node.Tag != null) && (Node.Tag is ISystemInfo) && (((ISystemInfo)Node.Tag).Type == Type))
                {
                    TreeNode = Node;
                    break;
                }
                if (Node.Nodes != null)
                {
                    TreeNode = FindTreeViewItemByType(Node.Nodes, Type);
                    if (TreeNode != null)
                    {
                        break;
                    }
                }
            }
            return TreeNode;
        }        

        /// <summary>
        /// Walks the whole tree recursively, sets each ISystemInfo node's icon from its error and
        /// warning flags, and threads an aggregate state through the recursion. The state only
        /// escalates: Normal becomes Warning, and any error makes it Error, which a later warning
        /// cannot lower. For example, a warning node followed by an error node and then a clean
        /// node returns Error.
        /// </summary>
        private ButtonViewState UpdateTreeNodesState(TreeNodeCollection Nodes, ButtonViewState State)
        {            
            foreach (TreeNode Node in Nodes)
            {
                if (Node.Tag != null && Node.Tag is ISystemInfo)
                {
                    if (((ISystemInfo)Node.Tag).ContainsError)
                    {
                        Node.ImageIndex = Node.SelectedImageIndex = SessionImageListFolderError;
                        State = ButtonViewState.Error;
                    }
                    else if (((ISystemInfo)Node.Tag).ContainsWarning)
                    {
                        Node.ImageIndex = Node.SelectedImageIndex = SessionImageListFolderContainsError;
                        if (State != ButtonViewState.Error)
                        {
                            State = ButtonViewState.Warning;
                        }
                    }
                    else
                    {
                        Node.ImageIndex = Node.SelectedImageIndex = SessionImageListFolder;
                    }
                }
                // Children are visited even when this node has no ISystemInfo tag, and their
                // result is carried forward in State.
                State = UpdateTreeNodesState(Node.Nodes, State);
            }

            return State;
        }
        
        /// <summary>
        /// Finds the first node of the given type below the node tagged RootTag; if RootTag is not
        /// in the tree, the search starts from the top-level nodes. If no node of that type is
        /// found, nothing is inserted.
        /// </summary>
        private void InsertInSystemTree(ISystemInfo RootTag, SystemInfoType Type, ISystemInfo NewTag)
        {            
            TreeNode WalkNode = FindTreeViewItemByTag(this.SystemTreeView.Nodes, RootTag);
            TreeNode FoundNode = null;            
            TreeNodeCollection StartNodes = (WalkNode != null ? WalkNode.Nodes : this.SystemTreeView.Nodes);
            FoundNode = FindTreeViewItemByType(StartNodes, Type);            
             
            if (FoundNode != null)
            {
                // The duplicate check searches the whole subtree under FoundNode, so an entry
                // already shown anywhere beneath it is not added twice.
                if (FindTreeViewItemByTag(FoundNode.Nodes, NewTag) == null)
                {
                    TreeNode EntryNode = new TreeNode(NewTag.Name);
                    EntryNode.Tag = NewTag;
                    if (((ISystemInfo)EntryNode.Tag).ContainsError)
                    {
                        EntryNode.ImageIndex = EntryNode.SelectedImageIndex = SessionImageListFolderError;
                        // An error or warning entry raises the ribbon button image right away; a
                        // clean entry leaves the button as it is, and UpdateSystemView recomputes
                        // the full state later.
                        SetSytemViewRibbonButtonImage(ButtonViewState.Error);
                    }
                    else if (((ISystemInfo)EntryNode.Tag).ContainsWarning)
                    {
                        EntryNode.ImageIndex = EntryNode.SelectedImageIndex = SessionImageListFolderContainsError;
                        SetSytemViewRibbonButtonImage(ButtonViewState.Warning);
                    }
                    else
                    {
                        EntryNode.ImageIndex = EntryNode.SelectedImageIndex = SessionImageListFolder;
                    }                    
                    FoundNode.Nodes.Add(EntryNode);                            
                    FoundNode.ExpandAll();                    
                }
            }
        }

        /// <summary>
        /// Only the children of the first node of this type are removed; the node itself stays, so
        /// later inserts of the same type still find it.
        /// </summary>
        private void RemoveChildsFromSystemTree(SystemInfoType Type)
        {
            TreeNode FoundNode = FindTreeViewItemByType(this.SystemTreeView.Nodes, Type);
            if (FoundNode != null)
            {
                FoundNode.Nodes.Clear();
            }
        }                        

        /// <summary>
        /// Same insertion as InsertInSystemTree, but the parent is located directly by its tag
        /// instead of by root tag and type. If the parent tag is not in the tree, the call does
        /// nothing.
        /// </summary>
        private void InsertInSystemTreeByTag(ISystemInfo ParentTag, ISystemInfo NewTag)
        {
            TreeNode ParentNode = FindTreeViewItemByTag(this.SystemTreeView.Nodes, ParentTag);
            if (ParentNode != null)
            {                
                if (FindTreeViewItemByTag(ParentNode.Nodes, NewTag) == null)
                {                    
                    TreeNode EntryNode = new TreeNode(NewTag.Name);
                    EntryNode.Tag = NewTag;
                    if (((ISystemInfo)EntryNode.Tag).ContainsError)
                    {
                        EntryNode.ImageIndex = EntryNode.SelectedImageIndex = SessionImageListFolderError;
                        SetSytemViewRibbonButtonImage(ButtonViewState.Error);                       
                    }
                    else if (((ISystemInfo)EntryNode.Tag).ContainsWarning)
                    {
                        EntryNode.ImageIndex = EntryNode.SelectedImageIndex = SessionImageListFolderContainsError;
                        SetSytemViewRibbonButtonImage(ButtonViewState.Warning);
                    }
                    else
                    {
                        EntryNode.ImageIndex = EntryNode.SelectedImageIndex = SessionImageListFolder;
                    }                    
                    
                    ParentNode.Nodes.Add(EntryNode);
                    ParentNode.ExpandAll();                                        
                }
            }
        }

        /// <summary>
        /// Runs the selection-changed handler directly, as if the user had reselected the current
        /// node, so the list view is refilled from it.
        /// </summary>
        private void UpdateSystemViewSelection()
        {            
            OnSystemTreeViewSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Refreshes the list rows only for the first selected node and only when its ISystemInfo
        /// reports Modified. Each item i updates row i, with the highlight flag on for an error or
        /// a warning. The tree icons and the ribbon button are then recomputed from the whole tree
        /// whether or not the list changed.
        /// </summary>
        private void UpdateSystemView()
        {            
            List<TreeNode> Nodes = SystemTreeView.SelectedNodes;
            if (Nodes != null && Nodes.Count != 0)
            {
                if (Nodes[0] != null && Nodes[0].Tag != null && Nodes[0].Tag is ISystemInfo && ((ISystemInfo)Nodes[0].Tag).Modified)
                {
                    // SuspendLayout and ResumeLayout bracket the row updates so that layout runs
                    // once after the loop rather than for every row.
                    SystemListView.SuspendLayout();
                    List<ISystemInfoItem> Items = ((ISystemInfo)Nodes[0].Tag).Items;
                    for (int i = 0; i < Items.Count; i++)
                    {
                        SystemListView.Update(i, Items[i].Name, Items[i].Value, Items[i].IsError || Items[i].IsWarning);
                    }                
                    SystemListView.ResumeLayout();
                }
            }

            ButtonViewState State = UpdateTreeNodesState(SystemTreeView.Nodes, ButtonViewState.Normal);
            SetSytemViewRibbonButtonImage(State);
        }
        #endregion
        #region Analyze-Section        

        /// <summary>
        /// Adding any message enables the ribbon analyze button, undoing the disable in
        /// DefaultAnalyzeView.
        /// </summary>
        private void InsertAnalyzeMessage(IAnalyzeMessage Message)
        {
            TraceAnalyzeControl.Add(Message);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonAnalyzeButton, true);
        }

        /// <summary>
        /// Places a registration under a top-level node for its source node and creates that node
        /// on first sight. Only top-level nodes are compared by NodeIdentifier. The icon comes from
        /// the registration: error wins over warning, which wins over the plain folder.
        /// </summary>
        private void UpdateRegistration(TreeViewMultiSelect Control, RegistrationInfo Info, string NodeNamePrefix)
        {
            TreeNode NodeTag = null;            
            foreach (TreeNode oNodeTag in Control.Nodes)
            {
                if (oNodeTag.Tag != null && oNodeTag.Tag is SystemNodeInfo)
                {
                    if (((SystemNodeInfo)oNodeTag.Tag).NodeIdentifier.Equals(Info.NodeIdentifier))
                    {
                        NodeTag = oNodeTag;
                        break;
                    }
                }
            }

            int ImageIndex = SessionImageListFolder;
            if (Info.Error)
            {
                ImageIndex = SessionImageListFolderError;
            }
            else if (Info.Warning)
            {
                ImageIndex = SessionImageListFolderContainsError;
            }

            if (NodeTag == null)
            {
                // The node label is the caller's prefix, a space and the display name; the
                // SystemNodeInfo tag keeps the identifier that later calls match on.
                NodeTag = new TreeNode(NodeNamePrefix + " " + Info.NodeDisplayName);
                NodeTag.Tag = new SystemNodeInfo(Info.NodeIdentifier, Info.NodeDisplayName);
                NodeTag.ImageIndex = ImageIndex;
                NodeTag.SelectedImageIndex = ImageIndex;
                Control.Nodes.Add(NodeTag);                
            } 
            else if ((Info.Error && !((SystemNodeInfo)NodeTag.Tag).Error) || 
                      (Info.Warning && (!((SystemNodeInfo)NodeTag.Tag).Error || ((SystemNodeInfo)NodeTag.Tag).Warning)))                       
            {
                // Outside the two flag combinations tested above, an existing node keeps its
                // current icon.
                NodeTag.ImageIndex = ImageIndex;
                NodeTag.SelectedImageIndex = ImageIndex;
            }

            TreeNode FoundEntry = null;
            foreach (TreeNode oEntry in NodeTag.Nodes)
            {
                if (oEntry.Tag != null && oEntry.Tag is RegistrationInfo)
                {
                    // The loop has no break, so if several children share the registration
                    // identifier, the last one is the one updated.
                    if (((RegistrationInfo)oEntry.Tag).RegistrationIdentifier == Info.RegistrationIdentifier)
                    {
                        FoundEntry = oEntry;
                    }
                }
            }

            if (FoundEntry == null)
            {
                FoundEntry = new TreeNode(Info.RegistrationDisplayName);
                FoundEntry.Tag = Info;
                FoundEntry.ImageIndex = ImageIndex;
                FoundEntry.SelectedImageIndex = ImageIndex;
                NodeTag.Nodes.Add(FoundEntry);
                NodeTag.ExpandAll();
                // While the tree holds only one top-level node, every newly added entry becomes
                // the selection. For example, the first three registrations from one node are each
                // selected in turn.
                if (Control.Nodes.Count == 1)
                {
                    Control.SelectedNode = FoundEntry;
                }
            }
            else
            {
                // An existing entry gets the new Info as its Tag and a fresh icon, but its label
                // keeps the text it was created with.
                FoundEntry.Tag = Info;
                FoundEntry.ImageIndex = ImageIndex;
                FoundEntry.SelectedImageIndex = ImageIndex;
            }
        }

        /// <summary>
        /// Combines the registration flags of every entry two levels deep, across all the given
        /// trees, into one state where Error beats Warning beats Normal.
        /// </summary>
        private void UpdateRegistrationButtonState(List<TreeViewMultiSelect> TreeViewLists)
        {
            ButtonViewState State = ButtonViewState.Normal;
            foreach (TreeViewMultiSelect oTreeViewLists in TreeViewLists)
            {
                foreach (TreeNode oTopNodeTag in oTreeViewLists.Nodes)
                {
                    if (oTopNodeTag.Tag != null && oTopNodeTag.Tag is SystemNodeInfo)
                    {
                        foreach (TreeNode oEntry in oTopNodeTag.Nodes)
                        {
                            if (oEntry.Tag != null && oEntry.Tag is RegistrationInfo)
                            {
                                if (((RegistrationInfo)oEntry.Tag).Error)
                                {
                                    State = ButtonViewState.Error;
                                }
                                else if (((RegistrationInfo)oEntry.Tag).Warning && State != ButtonViewState.Error)
                                {
                                    State = ButtonViewState.Warning;
                                }
                            }
                        }        
                    }
                }
            }

            // The ribbon image is replaced only when the combined state differs from the last one
            // applied, so repeated calls with the same result do not reset the image.
            if (State == ButtonViewState.Error && m_RegistrationViewButtonState != ButtonViewState.Error)
            {
                StartTabRibbon.SetButtonImage(m_StartTabRibbonRegistrationButton, Properties.Resources.ViewRegistrationsError);
            }
            else if (State == ButtonViewState.Warning && m_RegistrationViewButtonState != ButtonViewState.Warning)
            {
                StartTabRibbon.SetButtonImage(m_StartTabRibbonRegistrationButton, Properties.Resources.ViewRegistrationsWarning);
            }
            else if ((State == ButtonViewState.Normal) && (m_RegistrationViewButtonState != ButtonViewState.Normal))
            {
                StartTabRibbon.SetButtonImage(m_StartTabRibbonRegistrationButton, Properties.Resources.ViewRegistrations);
            }
            // Records the state just computed for comparison on the next call.
            m_RegistrationViewButtonState = State;
        }

        /// <summary>
        /// Adds one entry per failure and never merges with existing ones. Node and entry always
        /// get the error icon, and entries under a node are kept in ascending order of their
        /// stream's create time.
        /// </summary>
        private void UpdateTransactionFailure(TransactionFailureInfo Info)
        {
            TreeNode NodeTag = null;
            foreach (TreeNode oNodeTag in TransactionFailureTreeView.Nodes)
            {
                if (oNodeTag.Tag != null && oNodeTag.Tag is SystemNodeInfo)
                {
                    if (((SystemNodeInfo)oNodeTag.Tag).NodeIdentifier.Equals(Info.NodeIdentifier))
                    {
                        NodeTag = oNodeTag;
                        break;
                    }
                }
            }

            if (NodeTag == null)
            {
                NodeTag = new TreeNode("SIP Node: " + Info.NodeDisplayName);
                NodeTag.Tag = new SystemNodeInfo(Info.NodeIdentifier, Info.NodeDisplayName);
                NodeTag.ImageIndex = SessionImageListFolderError;
                NodeTag.SelectedImageIndex = SessionImageListFolderError;
                TransactionFailureTreeView.Nodes.Add(NodeTag);
            }

            TreeNode FoundEntry = new TreeNode(Info.Method + ": " + Info.Contact);
            FoundEntry.Tag = Info;
            FoundEntry.ImageIndex = SessionImageListFolderError;
            FoundEntry.SelectedImageIndex = SessionImageListFolderError;

            int i = 0;
            foreach (TreeNode oEntry in NodeTag.Nodes)
            {
                if (oEntry.Tag != null && oEntry.Tag is TransactionFailureInfo)
                {
                    TransactionFailureInfo OldInfo = (TransactionFailureInfo)oEntry.Tag;
                    // The strict comparison puts a new entry after existing entries with the same
                    // create time. Example: with times 5 and 9 present, a new 7 fails at i=0 and
                    // is inserted at i=1.
                    if (Info.Stream.CreateTime < OldInfo.Stream.CreateTime)
                    {                        
                            NodeTag.Nodes.Insert(i, FoundEntry);
                            break;
                    }
                }
                ++i;
            }
            // After an insert the count has grown past i, so this only fires when the loop found
            // no later entry. Example: with 5 and 9 present, a new 12 leaves i=2, which equals
            // Count, so it is appended.
            if (i >= NodeTag.Nodes.Count)
            {
                NodeTag.Nodes.Add(FoundEntry);
            }
            NodeTag.ExpandAll();
            // Like the other trees, it selects each new entry while there is only one top-level
            // node.
            if (TransactionFailureTreeView.Nodes.Count == 1)
            {
                TransactionFailureTreeView.SelectedNode = FoundEntry;
            }
        }

        /// <summary>
        /// Groups in-filter failures by protocol and local address, so the same address seen over
        /// TCP and UDP gets two separate top-level nodes. Each call appends a new entry without
        /// checking for duplicates, and every node uses the error icon.
        /// </summary>
        private void UpdateInFilterFailure(InFilterFailureInfo Info)
        {
            TreeNode NodeTag = null;
            string NodeIdentifier = (Info.Tcp ? "TCP" : "UDP") + Info.LocalAddress;
            foreach (TreeNode oNodeTag in InFilterFailureTreeView.Nodes)
            {
                if (oNodeTag.Tag != null && oNodeTag.Tag is SystemNodeInfo)
                {
                    if (((SystemNodeInfo)oNodeTag.Tag).NodeIdentifier.Equals(NodeIdentifier))
                    {
                        NodeTag = oNodeTag;
                        break;
                    }
                }
            }

            if (NodeTag == null)
            {
                NodeTag = new TreeNode((Info.Tcp ? Properties.Resources.InFilterFailureTcpChannel : Properties.Resources.InFilterFailureUdpChannel) + Info.LocalAddress);
                // The stored display name is the full node label, including the protocol text from
                // the resources.
                NodeTag.Tag = new SystemNodeInfo(NodeIdentifier, NodeTag.Text);
                NodeTag.ImageIndex = SessionImageListFolderError;
                NodeTag.SelectedImageIndex = SessionImageListFolderError;
                InFilterFailureTreeView.Nodes.Add(NodeTag);
            }

            TreeNode FoundEntry = new TreeNode(Info.FilteredAddress);
            FoundEntry.Tag = Info;
            FoundEntry.ImageIndex = SessionImageListFolderError;
            FoundEntry.SelectedImageIndex = SessionImageListFolderError;
            NodeTag.Nodes.Add(FoundEntry);
            NodeTag.ExpandAll();
            if (InFilterFailureTreeView.Nodes.Count == 1)
            {
                InFilterFailureTreeView.SelectedNode = FoundEntry;
            }
        }

        /// <summary>
        /// Places a message-waiting report under its source node and updates an existing entry with
        /// the same Identifier in place. Only the Success flag drives the icon: an unsuccessful
        /// report shows the error folder.
        /// </summary>
        private void UpdateMessageWaiting(MessageWaitingInfo Info)
        {
            TreeNode NodeTag = null;
            foreach (TreeNode oNodeTag in MessageWaitingTreeView.Nodes)
            {
                if (oNodeTag.Tag != null && oNodeTag.Tag is SystemNodeInfo)
                {
                    if (((SystemNodeInfo)oNodeTag.Tag).NodeIdentifier.Equals(Info.NodeIdentifier))
                    {
                        NodeTag = oNodeTag;
                        break;
                    }
                }
            }

            int ImageIndex = SessionImageListFolder;
            if (!Info.Success)
            {
                ImageIndex = SessionImageListFolderError;
            }

            if (NodeTag == null)
            {
                NodeTag = new TreeNode("SIP Node: " + Info.NodeName);
                NodeTag.Tag = new SystemNodeInfo(Info.NodeIdentifier, Info.NodeName);
                NodeTag.ImageIndex = ImageIndex;
                NodeTag.SelectedImageIndex = ImageIndex;
                MessageWaitingTreeView.Nodes.Add(NodeTag);
            }
            else if (!Info.Success && !((SystemNodeInfo)NodeTag.Tag).Error)
            {
                NodeTag.ImageIndex = ImageIndex;
                NodeTag.SelectedImageIndex = ImageIndex;
            }

            TreeNode FoundEntry = null;
            foreach (TreeNode oEntry in NodeTag.Nodes)
            {
                if (oEntry.Tag != null && oEntry.Tag is MessageWaitingInfo)
                {
                    if (((MessageWaitingInfo)oEntry.Tag).Identifier == Info.Identifier)
                    {
                        FoundEntry = oEntry;
                    }
                }
            }

            if (FoundEntry == null)
            {
                // The label is the destination address followed by the on or off resource text,
                // chosen by MessagesWaiting at creation time.
                FoundEntry = new TreeNode(Info.DestinationAddress + (Info.MessagesWaiting ? Properties.Resources.MessageWaitingOn : Properties.Resources.MessageWaitingOff));
                FoundEntry.Tag = Info;
                FoundEntry.ImageIndex = ImageIndex;
                FoundEntry.SelectedImageIndex = ImageIndex;
                NodeTag.Nodes.Add(FoundEntry);
                NodeTag.ExpandAll();
                if (MessageWaitingTreeView.Nodes.Count == 1)
                {
                    MessageWaitingTreeView.SelectedNode = FoundEntry;
                }
            }
            else
            {
                // An update replaces the Tag and the icon but not the label, so the on or off text
                // shown stays as it was when the entry was first created.
                FoundEntry.Tag = Info;
                FoundEntry.ImageIndex = ImageIndex;
                FoundEntry.SelectedImageIndex = ImageIndex;
            }
        }

        #endregion
        #region Display state

        /// <summary>
        /// Maps an open result to its resource message, with the file name as {0}. The multi-source
        /// and directory messages also receive Environment.NewLine as {1}. Any result not listed
        /// gets the unspecified-failure text.
        /// </summary>
        private void ShowOpenError(NativeCode.Wrapper.TraceResult Result, string File)
        {
            if (Result == NativeCode.Wrapper.TraceResult.OpenFailed)
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrorOpenFile, File), Properties.Resources.MessageCaption);
            }
            else if (Result == NativeCode.Wrapper.TraceResult.ReadFailed)
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrorReadFile, File), Properties.Resources.MessageCaption);
            }
            else if (Result == NativeCode.Wrapper.TraceResult.UnsupportedFormat)
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrorUnsupportedFileFormat, File), Properties.Resources.MessageCaption);
            }
            else if (Result == NativeCode.Wrapper.TraceResult.IllegalFormat)
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrorInvalidFileFormat, File), Properties.Resources.MessageCaption);
            }
            else if (Result == NativeCode.Wrapper.TraceResult.MultiSourceMismatch)
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrorMultiSourceMatch, File, Environment.NewLine), Properties.Resources.MessageCaption);
            }
            else if (Result == NativeCode.Wrapper.TraceResult.ReadDirectoryFailed)
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrorReadZipDirectory, File, Environment.NewLine), Properties.Resources.MessageCaption);
            }
            else
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrorFailedUnspecified, File), Properties.Resources.MessageCaption);
            }
        }

        /// <summary>
        /// Switches to the view for the given mode by calling the same handlers the UI uses.
        /// KeepSelected and any unknown mode leave the current view unchanged.
        /// </summary>
        private void SelectView(Options.ViewModes Mode)
        {
            switch (Mode)
            {
                case Options.ViewModes.Sessions:
                    OnViewSessionInformation(this, EventArgs.Empty);
                    break;
                case Options.ViewModes.DetailsSipMessageFlow:
                    OnViewDetailsInformation(this, EventArgs.Empty);
                    OnResultViewSipMessageFlow(this, EventArgs.Empty);
                    break;
                case Options.ViewModes.DetailsSipMessages:
                    OnViewDetailsInformation(this, EventArgs.Empty);
                    OnResultViewSipMessageDetails(this, EventArgs.Empty);
                    break;
                case Options.ViewModes.StreamListStreamResult:
                    OnViewStreamsInformation(this, EventArgs.Empty);
                    OnResultViewStreams(this, EventArgs.Empty);
                    break;
                // This mode opens the stream view and then applies the three stream filters in
                // sequence.
                case Options.ViewModes.StreamListStreamResultFlags:
                    OnViewStreamsInformation(this, EventArgs.Empty);
                    OnResultViewStreams(this, EventArgs.Empty);
                    OnFilterNotable(this, EventArgs.Empty);
                    OnFilterWasNotable(this, EventArgs.Empty);
                    OnFilterNotClosedStreams(this, EventArgs.Empty);
                    break;
                case Options.ViewModes.KeepSelected:
                default:
                    break;
            }
        }

        /// <summary>
        /// A null or empty file shows only the product title. Otherwise the title is built from the
        /// file name, an optional multi-source marker, a separator and the product title.
        /// </summary>
        private void UpdateTitle(string File, bool MultiSource)
        {
            if (File == null || File.Equals(""))
            {
                this.Text = m_Title;
            }
            else
            {
                // Only backslash is treated as a path separator. For example, C:\traces\a.pcap
                // yields a.pcap, while a path that uses forward slashes is shown whole.
                int i = File.LastIndexOf('\\');
                this.Text = (i == -1 ? File : File.Substring(i + 1));
                if (MultiSource)
                {
                    this.Text += Properties.Resources.TitleMultiSourceMarker;
                }
                this.Text += Properties.Resources.TitleFileProductSeparator;
                this.Text += m_Title;
            }
        }

        /// <summary>
        /// When some streams are hidden by filtering, the bar shows the total and the visible count
        /// together with a tooltip, for example 10 and 4. When nothing is hidden, it shows a single
        /// number without a tooltip.
        /// </summary>
        private void UpdateStatusBarStreamsCount()
        {
            int Total = m_Streams.Total;
            int Count = m_Streams.Count;

            if (Total != Count)
            {
                // The label is the resource prefix, the total, the shared separator resource and
                // the visible count.
                StatusBarStreamsCount.Text = Properties.Resources.StatusBarStreamsCount + Total + Properties.Resources.StatusBarSessionCountSeparator + Count;
                StatusBarStreamsCount.ToolTipText = string.Format(Properties.Resources.StatusBarStreamsCountToolTip, Total, Count);
            }
            else
            {
                StatusBarStreamsCount.Text = Properties.Resources.StatusBarStreamsCount + Count;
                StatusBarStreamsCount.ToolTipText = "";
            }
        }

        /// <summary>
        /// Applies the stream-count scheme to sessions and to proxy transactions: total plus
        /// visible count with a tooltip when filtering hides some, otherwise one number. For
        /// example, 10 sessions with 4 shown produce the prefix, 10, the separator and 4.
        /// </summary>
        private void UpdateStatusBarSessionCount()
        {
            int SessionTotal = m_SessionMgr.SessionTotal;
            int SessionCount = m_SessionMgr.SessionCount;

            int ProxyTransactionTotal = m_SessionMgr.ProxyTransactionTotal;
            int ProxyTransactionCount = m_SessionMgr.ProxyTransactionCount;

            int ProxyAuthenticationRequiredTotal = m_SessionMgr.ProxyAuthenticationRequiredTotal;
            
            if (SessionTotal != SessionCount)
            {
                StatusBarSessionCount.Text = Properties.Resources.StatusBarSessionCount + SessionTotal + Properties.Resources.StatusBarSessionCountSeparator + SessionCount;
                StatusBarSessionCount.ToolTipText = string.Format(Properties.Resources.StatusBarSessionCountToolTip, SessionTotal, SessionCount);
            }
            else
            {
                StatusBarSessionCount.Text = Properties.Resources.StatusBarSessionCount + SessionTotal;
                StatusBarSessionCount.ToolTipText = "";
            }

            if (ProxyTransactionTotal != ProxyTransactionCount)
            {
                StatusBarProxyTransactionCount.Text = Properties.Resources.StatusBarProxyTransactionCount + ProxyTransactionTotal + Properties.Resources.StatusBarSessionCountSeparator + ProxyTransactionCount;
                StatusBarProxyTransactionCount.ToolTipText = string.Format(Properties.Resources.StatusBarProxyTransactionCountToolTip, ProxyTransactionTotal, ProxyTransactionCount);
            }
            else
            {
                StatusBarProxyTransactionCount.Text = Properties.Resources.StatusBarProxyTransactionCount + ProxyTransactionTotal;
                StatusBarProxyTransactionCount.ToolTipText = "";
            }
            // The proxy label is shown only when at least one proxy transaction exists, matching
            // ClearStatusBar, which hides it.
            StatusBarProxyTransactionCount.Visible = (ProxyTransactionTotal != 0);

            // Both filter bars are enabled from the unfiltered totals, so a filter button stays
            // usable even when the current filter hides every item of its kind. The
            // proxy-authentication total is used only here.
            SessionFilterFlags.SetButtonFilterEnable(SessionTotal != 0, ProxyTransactionTotal != 0, ProxyAuthenticationRequiredTotal != 0);
            DetailsFilterFlags.SetButtonFilterEnable(SessionTotal != 0, ProxyTransactionTotal != 0, ProxyAuthenticationRequiredTotal != 0);
        }

        /// <summary>
        /// Resets every status-bar field to its empty or idle state: the proxy label is hidden, the
        /// state text returns to the idle resource in the default colour, and the trace-marked
        /// image is removed.
        /// </summary>
        private void ClearStatusBar()
        {
            StatusBarProductInfo.Text = "";
            StatusBarSessionCount.Text = "";
            StatusBarProxyTransactionCount.Text = "";
            StatusBarProxyTransactionCount.Visible = false;
            StatusBarStreamsCount.Text = "";
            StatusBarStateText.Text = Properties.Resources.StatusIdle;
            StatusBarStateText.ToolTipText = "";                        
            StatusBarStateText.ForeColor = SystemColors.ControlText;
            StatusBarTraceMarkedText.Image = null;
        }
        #endregion
    }
}
