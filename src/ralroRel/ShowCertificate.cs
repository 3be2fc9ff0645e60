/*
 * Shows one decoded certificate as a two-column list of labels and values, and keeps its PEM text
 * for copying and saving. The constructor fills the list through the AddListviewItem overloads.
 * These handle plain UTF-8 strings, validity timestamps that turn red when the certificate is not
 * yet or no longer valid, and usage flags where only the first row of a group carries the group
 * label. The buttons then work on that content: Copy writes the list as aligned plain text, while
 * Copy (PEM) and Save (PEM) use the stored PEM text unchanged.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;


namespace ralroRel
{

/// <summary>Show certificate</summary>
public partial class ShowCertificate : Form
{
    /// <summary>PEM text of the certificate</summary>
    private string m_Pem;

    /// <summary>Constructor</summary>
    public ShowCertificate(NativeCode.Wrapper.TraceDecodedCertificate Cert, string Pem)
    {
        InitializeComponent();
        // Kept for OnCopyPem and OnSavePem; the list rows are built only from Cert.
        m_Pem = Pem;

        // Issuer, subject and serial arrive as UTF-8 data and are decoded to strings before
        // display.
        AddListviewItem(Properties.Resources.CertificateIssuer, CustomControls.StringHelper.Utf8ToString(Cert.Issuer), false);
        AddListviewItem(Properties.Resources.CertificateSubject, CustomControls.StringHelper.Utf8ToString(Cert.Subject), false);
        AddListviewItem(Properties.Resources.CertificateSerial, CustomControls.StringHelper.Utf8ToString(Cert.SerialNumber), false);
        // Start is true only for the lower bound: a start date in the future is flagged, while for
        // the end date a time already past is flagged.
        AddListviewItem(Properties.Resources.CertificateValidFromUtc, Cert.UTCValidFrom, true);
        AddListviewItem(Properties.Resources.CertificateValidUntilUtc, Cert.UTCValidUntil, false);

        // Name is passed by ref, and the first usage flag that is set takes the label and clears
        // it. Later flags get empty labels, so the group reads as one block; if no flag is set,
        // neither a row nor the label appears.
        string Name = Properties.Resources.CertificateUsage;
        AddListviewItem(ref Name, Cert.KeyUsage, NativeCode.Wrapper.TraceKeyUsage.DigitalSignature, Properties.Resources.CertificateUsageDigitalSignature);
        AddListviewItem(ref Name, Cert.KeyUsage, NativeCode.Wrapper.TraceKeyUsage.NonRepudiation, Properties.Resources.CertificateUsageNonRepudiation);
        AddListviewItem(ref Name, Cert.KeyUsage, NativeCode.Wrapper.TraceKeyUsage.KeyEncipherment, Properties.Resources.CertificateUsageKeyEncipherment);
        AddListviewItem(ref Name, Cert.KeyUsage, NativeCode.Wrapper.TraceKeyUsage.DataEncipherment, Properties.Resources.CertificateUsageDataEncipherment);
        AddListviewItem(ref Name, Cert.KeyUsage, NativeCode.Wrapper.TraceKeyUsage.KeyAgreement, Properties.Resources.CertificateUsageKeyAgreement);
        AddListviewItem(ref Name, Cert.KeyUsage, NativeCode.Wrapper.TraceKeyUsage.KeyCertSign, Properties.Resources.CertificateUsageKeyCertSign);
        AddListviewItem(ref Name, Cert.KeyUsage, NativeCode.Wrapper.TraceKeyUsage.CrlSign, Properties.Resources.CertificateUsageCrlSign);
        AddListviewItem(ref Name, Cert.KeyUsage, NativeCode.Wrapper.TraceKeyUsage.EncipherOnly,Properties.Resources.CertificateUsageEncipherOnly);
        AddListviewItem(ref Name, Cert.KeyUsage, NativeCode.Wrapper.TraceKeyUsage.DecipherOnly, Properties.Resources.CertificateUsageDecipherOnly);

        // Reset so the extended usage group shows its own label on its first set flag.
        Name = Properties.Resources.CertificateExtUsage;
        AddListviewItem(ref Name, Cert.ExtendedKeyUsage, NativeCode.Wrapper.TraceExtKeyUsage.SslServer, Properties.Resources.CertificateExtUsageSslServer);
        AddListviewItem(ref Name, Cert.ExtendedKeyUsage, NativeCode.Wrapper.TraceExtKeyUsage.SslClient, Properties.Resources.CertificateExtUsageSslClient);
        AddListviewItem(ref Name, Cert.ExtendedKeyUsage, NativeCode.Wrapper.TraceExtKeyUsage.Smime, Properties.Resources.CertificateExtUsageSmime);
        AddListviewItem(ref Name, Cert.ExtendedKeyUsage, NativeCode.Wrapper.TraceExtKeyUsage.CodeSign, Properties.Resources.CertificateExtUsageCodeSign);
        AddListviewItem(ref Name, Cert.ExtendedKeyUsage, NativeCode.Wrapper.TraceExtKeyUsage.OcspSign, Properties.Resources.CertificateExtUsageOcspSign);
        AddListviewItem(ref Name, Cert.ExtendedKeyUsage, NativeCode.Wrapper.TraceExtKeyUsage.Timestamp, Properties.Resources.CertificateExtUsageTimestamp);
        AddListviewItem(ref Name, Cert.ExtendedKeyUsage, NativeCode.Wrapper.TraceExtKeyUsage.Dvcs, Properties.Resources.CertificateExtUsageDvcs);
        AddListviewItem(ref Name, Cert.ExtendedKeyUsage, NativeCode.Wrapper.TraceExtKeyUsage.Anyeku, Properties.Resources.CertificateExtUsageAnyeku);
        AddListviewItem(ref Name, Cert.ExtendedKeyUsage, NativeCode.Wrapper.TraceExtKeyUsage.MsSgc, Properties.Resources.CertificateExtUsageMsSgc);
        AddListviewItem(ref Name, Cert.ExtendedKeyUsage, NativeCode.Wrapper.TraceExtKeyUsage.NsSgc, Properties.Resources.CertificateExtUsageNsSgc);

        // Only the first alternative name carries the group label; the rest have an empty first
        // column.
        for (int i = 0; i < (long)Cert.SansCount; i++)
        {
            AddListviewItem(i == 0 ? Properties.Resources.CertificateSubjectAlternativeNames : "", CustomControls.StringHelper.Utf8ToString(Cert.Sans[i].Name), false);
        }
    }


#region Private methods

    /// <summary>Close dialog</summary>
    private void OnClose(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>Copy everything as PEM to the clipboard</summary>
    private void OnCopyPem(object sender, EventArgs e)
    {
        // The PEM text is copied as stored, independent of what the list shows.
        Clipboard.SetText(m_Pem);
    }

    /// <summary>Copy to clipboard</summary>
    private void OnCopy(object sender, EventArgs e)
    {
        // Get width of text column
        StringBuilder Sb = new StringBuilder(2000);
        // Width of the first column in characters: the longest label plus one space of separation.
        int ColWidth = 0;
        string Str;
        foreach (ListViewItem Item in ListViewDetails.Items)
        {
            if (Item.Text.Length > ColWidth)
            {
                ColWidth = Item.Text.Length;
            }
        }
        ColWidth++;

        // Output lines
        foreach (ListViewItem Item in ListViewDetails.Items)
        {
            // Padding aligns the values: with labels of 6 and 13 characters ColWidth is 14, so the
            // shorter label gets 8 spaces and both values start at character 15.
            Str = Item.Text + new string(' ', ColWidth - Item.Text.Length);
            // Rows without a value subitem are written as a padded label only.
            if ((Item.SubItems != null) && (Item.SubItems.Count > 1))
            {
                Str += Item.SubItems[1].Text;
            }
            Sb.AppendLine(Str);
        }
        Clipboard.SetText(Sb.ToString());
    }

    /// <summary>Save PEM certificate info</summary>
    private void OnSavePem(object sender, EventArgs e)
    {
        // Get save file name
        SaveFileDialog SaveDlg = new SaveFileDialog();
        // The filter string alternates description and pattern separated by |, which gives two
        // choices: PEM files and all files.
        SaveDlg.Filter = Properties.Resources.FileDescriptionPem + "|" + Properties.Resources.FileFilterExtensionPem + "|" +
                         Properties.Resources.FileDescriptionAllFiles + "|" + Properties.Resources.FileFilterExtensionAllFiles;
        SaveDlg.Title = Properties.Resources.PemFileSaveDialogTitle;
        if (SaveDlg.ShowDialog() == DialogResult.OK)
        {
            if (!String.IsNullOrEmpty(SaveDlg.FileName))
            {
                // WriteAllText creates the chosen file or replaces its contents with the PEM text.
                File.WriteAllText(SaveDlg.FileName, m_Pem);
            }
        }
    }

    /// <summary>Handle keypress</summary>
    protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
    {
        // Escape closes the dialog like the Close button.
        if (KeyData == Keys.Escape)
        {
            OnClose(this, EventArgs.Empty);
            return true;
        }
        return base.ProcessCmdKey(ref Msg, KeyData);
    }

    /// <summary>Add generic listview item</summary>
    private void AddListviewItem(string Name, string Value, bool Error)
    {
        ListViewItem Item = new ListViewItem(Name);
        if (!Error)
        {
            Item.SubItems.Add(Value);
        }
        else
        {
            ListViewItem.ListViewSubItem Sub = new ListViewItem.ListViewSubItem();
            // Without this the subitem takes the item's style, and the red color would not show.
            Item.UseItemStyleForSubItems = false;
            Sub.Text = Value;
            Sub.ForeColor = Color.Red;
            Item.SubItems.Add(Sub);
        }
        ListViewDetails.Items.Add(Item);
    }

    /// <summary>Add listview item for a timestamp</summary>
    private void AddListviewItem(string Name, UInt64 Timestamp, bool Start)
    {
        // Get GMT date
        if (Timestamp != 0)
        {
            DateTime GmtTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Timestamp);
            // Shows the time in UTC with a 24-hour clock, matching the comparison with
            // DateTime.UtcNow below.
            string Str = GmtTime.ToShortDateString() + " " + GmtTime.ToString("HH:mm:ss");
            // With Start true the row is red if the date is still ahead; with Start false it is
            // red if the date has passed. For example, an end date one day ago is red, while one
            // next year is shown normally.
            if ((Start && (GmtTime > DateTime.UtcNow)) || (!Start && (DateTime.UtcNow > GmtTime)))
            {
                // Bad
                AddListviewItem(Name, Str, true);
            }
            else
            {
                // Good
                AddListviewItem(Name, Str, false);
            }
        }
        else
        {
            // A zero timestamp is treated as unknown and shown in red with the resource text,
            // instead of as 1970-01-01.
            AddListviewItem(Name, Properties.Resources.CertificateValidUnknown, true);
        }
    }

    /// <summary>Add listview item with key usage</summary>
    private void AddListviewItem(ref string Name, NativeCode.Wrapper.TraceKeyUsage Usage, NativeCode.Wrapper.TraceKeyUsage Flag, string Text)
    {
        // Flags are bit masks, so a usage value may have several bits set, and each set flag
        // produces its own row.
        if ((Usage & Flag) != 0)
        {
            AddListviewItem(Name, Text, false);
            Name = "";
        }
    }

    /// <summary>Add listview item with extended key usage</summary>
    private void AddListviewItem(ref string Name, NativeCode.Wrapper.TraceExtKeyUsage Usage, NativeCode.Wrapper.TraceExtKeyUsage Flag, string Text)
    {
        // Same rule as the key usage overload, applied to the extended usage flags.
        if ((Usage & Flag) != 0)
        {
            AddListviewItem(Name, Text, false);
            Name = "";
        }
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
