/*
 * Shows the entries of a zip archive as a checkable list and returns the names of the rows the
 * user checked. The list has rows only after LoadDirectory fills it from the native directory
 * call, sorted by creation timestamp; SelectedFiles then reads the checked rows. OK stays disabled
 * until at least one row is checked, and the check handler, Select all and the Return key all
 * follow that state. Escape and Cancel close the form with a Cancel result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace ralroRel
{

/// <summary>This dialog is used to select rolling trace files from a zip file</summary>
public partial class SelectRollingTraceFiles : Form
{
    /// <summary>Internal storage</summary>
    private class ZipFileInfo
    {
        /// <summary>Constructor</summary>
        public ZipFileInfo(string Name, UInt64 CreateTimestamp, int UncompressedSize, int CompressedSize)
        {
            this.Name = Name;
            this.CreateTimestamp = CreateTimestamp;
            this.UncompressedSize = UncompressedSize;
            this.CompressedSize = CompressedSize;
        }
        /// <summary>File name</summary>
        public string Name { get; private set; }
        /// <summary>File creation time</summary>
        public string CreateDateTime
        {
            get
            {
                // The timestamp counts seconds from the Unix epoch in UTC and is not converted to
                // local time, so 86400 shows as 1970-01-02 00:00:00 in the current culture's short
                // date and long time formats.
                DateTime Dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(CreateTimestamp);
                return Dt.ToShortDateString() + " " + Dt.ToLongTimeString();
            }
        }
        /// <summary>UTC creation time in seconds since 1970</summary>
        public UInt64 CreateTimestamp { get; private set; }
        /// <summary>Compressed file size</summary>
        public Int64 CompressedSize { get; private set; }
        /// <summary>Uncompressed file size</summary>
        public Int64 UncompressedSize { get; private set; }
    }


    /// <summary>Constructor</summary>
    public SelectRollingTraceFiles()
    {
        InitializeComponent();
        // OK starts disabled because no row is checked yet; OnListViewFilesItemChecked enables it
        // once a row is checked.
        ButtonOK.Enabled = false;
    }

    /// <summary>Load the directory from this zip file</summary>
    /// <param name="ZipFileName">File name to use</param>
    /// <returns>true if successful, false otherwise</returns>
    public bool LoadDirectory(string ZipFileName)
    {
        // Stays false on any native failure and also when the archive has no entries, so an empty
        // archive counts as failure.
        bool Retval = false;

        // Get the initial zip file director with a guessed entry count
        int GuessedEntries = 10;
        int DesiredEntries;
        NativeCode.Wrapper.TraceUnzipDirectoryEntry DirEntry = new NativeCode.Wrapper.TraceUnzipDirectoryEntry();
        // Unmanaged buffer for an array of native entries, sized as the marshalled struct size
        // times the entry count; the finally block frees whichever buffer Addr holds at the end.
        IntPtr Addr = Marshal.AllocHGlobal(Marshal.SizeOf(DirEntry) * GuessedEntries);

        try
        {
            // The native call fills up to GuessedEntries entries and reports in DesiredEntries how
            // many entries the archive holds.
            NativeCode.Wrapper.TraceResult Result = NativeCode.Wrapper.GetZipDirectory(ZipFileName, Addr, GuessedEntries, out DesiredEntries);
            if (Result == NativeCode.Wrapper.TraceResult.Success)
            {
                // Too small directory list?
                if (DesiredEntries > GuessedEntries)
                {
                    // Free and re-allocate memory
                    GuessedEntries = DesiredEntries;
                    // The first buffer is dropped and a new one is sized for the reported count,
                    // so an archive of 25 entries gets a 25-entry buffer and one retry.
                    Marshal.FreeHGlobal(Addr);
                    Addr = Marshal.AllocHGlobal(Marshal.SizeOf(DirEntry) * GuessedEntries);

                    // Retry
                    Result = NativeCode.Wrapper.GetZipDirectory(ZipFileName, Addr, GuessedEntries, out DesiredEntries);
                }
                if (Result == NativeCode.Wrapper.TraceResult.Success)
                {

                    // Loop through all entries, and create list entries after their creation date
                    List<ZipFileInfo> Entries = new List<ZipFileInfo>();
                    IntPtr Next = Addr;
                    // DesiredEntries from the last call gives the number of valid entries, which
                    // may be fewer than the buffer holds.
                    for (int Entry = 0; Entry < DesiredEntries; Entry++)
                    {
                        // Convert to managed code
                        DirEntry = (NativeCode.Wrapper.TraceUnzipDirectoryEntry)Marshal.PtrToStructure(Next, typeof(NativeCode.Wrapper.TraceUnzipDirectoryEntry));
                        // Steps to the next array element by the marshalled struct size.
                        Next += Marshal.SizeOf(DirEntry);
                        ZipFileInfo Info = new ZipFileInfo(DirEntry.Filename, DirEntry.CreateTimestamp, (int)DirEntry.UncompressedSize, (int)DirEntry.CompressedSize);

                        // Find position to insert
                        int InsertPos = -1;
                        // Insertion sort: the new entry goes before the first entry with a
                        // strictly later timestamp, so equal timestamps keep directory order.
                        // Timestamps 30, 10, 20 give [30], then [10, 30], then [10, 20, 30].
                        for (int ListPos = 0; ListPos < Entries.Count; ListPos++)
                        {
                            if (DirEntry.CreateTimestamp < Entries[ListPos].CreateTimestamp)
                            {
                                InsertPos = ListPos;
                                break;
                            }
                        }
                        if (InsertPos >= 0)
                        {
                            Entries.Insert(InsertPos, Info);
                        }
                        else
                        {
                            Entries.Add(Info);
                        }
                    }

                    // Add entries to listview
                    if (Entries.Count > 0)
                    {
                        foreach (ZipFileInfo Entry in Entries)
                        {
                            // Subitem order matches the designer's columns: name, creation time,
                            // compressed size, uncompressed size.
                            ListViewItem Item = new ListViewItem(Entry.Name);
                            Item.SubItems.Add(Entry.CreateDateTime);
                            Item.SubItems.Add(Entry.CompressedSize.ToString());
                            Item.SubItems.Add(Entry.UncompressedSize.ToString());
                            ListViewFiles.Items.Add(Item);
                        }
                        Retval = true;
                    }
                }
            }
        }
        finally
        {
            Marshal.FreeHGlobal(Addr);
        }
        return Retval;
    }

    /// <summary>Get selected files (comma separated)</summary>
    public string SelectedFiles
    {
        get
        {
            // Joins the checked rows with commas in list order, which is creation order; the
            // result is an empty string when nothing is checked.
            string Retval = "";
            foreach (ListViewItem Item in ListViewFiles.Items)
            {
                if (Item.Checked)
                {
                    if (!String.IsNullOrEmpty(Retval))
                    {
                        Retval += ",";
                    }
                    Retval += Item.Text;
                }
            }
            return Retval;
        }
    }


#region Private methods

    /// <summary>User pressed cancel button</summary>
    private void OnCancel(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>User pressed OK button</summary>
    private void OnOK(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>Handle select all button</summary>
    private void OnSelectAll(object sender, EventArgs e)
    {
        // Each Checked change raises ItemChecked, which re-evaluates OK for every item; OK is then
        // also set directly.
        foreach (ListViewItem Item in ListViewFiles.Items)
        {
            Item.Checked = true;
        }
        ButtonOK.Enabled = true;
    }

    /// <summary>Item checked/unchecked</summary>
    private void OnListViewFilesItemChecked(object sender, ItemCheckedEventArgs e)
    {
        // Rescans all rows rather than looking only at e.Item, so OK is enabled exactly when at
        // least one row is still checked, including after an uncheck.
        bool OkEnable = false;
        foreach (ListViewItem Item in ListViewFiles.Items)
        {
            if (Item.Checked)
            {
                OkEnable = true;
                break;
            }
        }
        ButtonOK.Enabled = OkEnable;
    }

    /// <summary>Handle keypress</summary>
    protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
    {
        if (KeyData == Keys.Escape)
        {
            OnCancel(this, EventArgs.Empty);
            return true;
        }
        else if (KeyData == Keys.Return)
        {
            // Return is consumed even while OK is disabled, so it never reaches the focused
            // control.
            if (ButtonOK.Enabled)
            {
                OnOK(this, EventArgs.Empty);
            }
            return true;
        }
        return base.ProcessCmdKey(ref Msg, KeyData);
    }

    /// <summary>Dispose</summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

#endregion
}
} // Namespace
