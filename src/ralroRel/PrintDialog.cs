/*
 * Collects a printer, an orientation and which parts to print, then prints on a worker thread that
 * calls the caller's page function once per page. OnLoad fills the printer and orientation lists,
 * and pressing Print swaps the options panel for the progress panel before the thread starts. The
 * PrintDocument's page handler runs on that thread but hands each page to the UI thread with
 * Invoke, so the label update and the page function run there, drawing on the print job's
 * Graphics. One PrintPageArgs object carries the options and the requested and done flags from
 * page to page. Pages continue until every requested part is done, and the worker closes the form
 * at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Printing;
using ralroRel.Properties;

namespace ralroRel
{
    public partial class PrintDialog : Form
    {
        /// <summary>
        /// The page function is called once per printed page with the shared PrintPageArgs. It must
        /// set the done flag of each requested part, or pages keep coming until the user cancels.
        /// </summary>
        public PrintDialog(Action<PrintPageArgs> PrintPageFunc)
        {
            InitializeComponent();

            m_PrintPageFunc = PrintPageFunc;
        }

        /// <summary>
        /// These two are plain properties the caller can preset. OnLoad uses them for the initial
        /// selection, and OnButtonPrint overwrites them with the chosen values.
        /// </summary>
        public string PrinterName { get; set; }
        public bool PrintOptionLandscape { get; set; }
        /// <summary>
        /// The other options are backed by the checkboxes themselves. Setting them before showing
        /// the dialog presets the UI, and reading them afterwards gives the user's choice.
        /// </summary>
        public bool PrintOptionSignaling
        {
            get => CheckboxSignaling.Checked;
            set => CheckboxSignaling.Checked = value;
        }
        public bool PrintOptionMessageDetails
        {
            get => CheckBoxMessageDetails.Checked;
            set => CheckBoxMessageDetails.Checked = value;
        }
        public bool PrintOptionIncludeTime
        {
            get => CheckboxIncludeTimestamp.Checked;
            set => CheckboxIncludeTimestamp.Checked = value;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            PanelPrinting.Visible = false;
            PanelPrintOptions.Visible = true;

            // Stays -1 when the preset name is not among the installed printers, and the combo
            // then falls back to the first entry.
            int SelectedPrinter = -1;

            // With no preset, the default printer name from a new PrinterSettings picks the
            // initial entry.
            if (string.IsNullOrEmpty(PrinterName))
            {
                PrinterSettings p = new PrinterSettings();

                PrinterName = p.PrinterName;
            }
            for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
            {
                string Printer = PrinterSettings.InstalledPrinters[i];

                ComboBoxPrinter.Items.Add(Printer);
                // The match is exact and case-sensitive. If the name repeats, the last matching
                // index wins.
                if (Printer.Equals(PrinterName))
                {
                    SelectedPrinter = i;
                }
            }

            // With no printers installed the list stays empty, so SelectedItem is null and
            // PrinterName becomes null when Print is pressed.
            if (ComboBoxPrinter.Items.Count > 0)
            {
                ComboBoxPrinter.SelectedIndex = SelectedPrinter >= 0 ? SelectedPrinter : 0;
            }

            ComboBoxOrientation.Items.Add(Resources.PrinterOrientationPortrait);
            ComboBoxOrientation.Items.Add(Resources.PrinterOrientationLandscape);
            // Index 0 is portrait and 1 is landscape, which is the same mapping OnButtonPrint
            // checks.
            ComboBoxOrientation.SelectedIndex = PrintOptionLandscape ? 1 : 0;

            // Calling the handler once makes the time checkbox's visibility and the Print button's
            // state match the preset options.
            OnCheckboxChanged(this, EventArgs.Empty);

            // The label's designer text is kept as the prefix for page counts, and the label shows
            // "Waiting" until the first page. For example, on page 3 it reads the prefix, a space,
            // then 3.
            m_ProcessingBaseText = LabelPrintProgress.Text;
            LabelPrintProgress.Text = "Waiting";
        }

        private void OnCheckboxChanged(object sender, EventArgs e)
        {
            // The time column only belongs to the signaling flow, so it is hidden when that option
            // is off. Print needs at least one part checked.
            CheckboxIncludeTimestamp.Visible = CheckboxSignaling.Checked;
            ButtonPrint.Enabled = CheckboxSignaling.Checked || CheckBoxMessageDetails.Checked;
        }

        private void OnButtonPrint(object sender, EventArgs e)
        {
            // Which panel is visible decides what Escape and Enter do in ProcessCmdKey.
            PanelPrintOptions.Visible = false;
            PanelPrinting.Visible = true;

            // PrintThread reads these two properties when it sets up the PrintDocument.
            PrinterName = ComboBoxPrinter.SelectedItem as string;
            PrintOptionLandscape = ComboBoxOrientation.SelectedIndex == 1;
            PrintOptionSignaling = CheckboxSignaling.Checked;
            PrintOptionMessageDetails = CheckBoxMessageDetails.Checked;

            m_Pages = 0;

            // Printing runs on its own thread so the UI thread stays free to handle Cancel and the
            // Invoke calls for each page.
            m_PrintThread = new Thread(PrintThread);
            m_PrintThread.Start();
        }

        private void OnButtonCancel(object sender, EventArgs e)
        {
            // OnPrintThreadPage checks this flag at the start of the next page and cancels the
            // job; the page being drawn finishes first. While printing, the worker closes the dialog.
            m_Canceled = true;
            if (m_PrintThread != null && m_PrintThread.IsAlive)
            {
                return;
            }
            // Before Print has started there is no thread, so the dialog closes here with Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Escape and Enter are always consumed. Before printing, Escape closes and Enter prints
        /// while Print is enabled; while printing, both cancel.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
        {
            if (KeyData == Keys.Escape)
            {
                if (PanelPrintOptions.Visible)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }
                else if (PanelPrinting.Visible)
                {
                    OnButtonCancel(buttonCancel, EventArgs.Empty);
                }
                return true;
            }
            else if (KeyData == Keys.Return)
            {
                if (PanelPrintOptions.Visible)
                {
                    if (ButtonPrint.Enabled)
                    {
                        OnButtonPrint(ButtonPrint, EventArgs.Empty);
                    }
                }
                else if (PanelPrinting.Visible)
                {
                    OnButtonCancel(buttonCancel, EventArgs.Empty);
                }
                return true;
            }
            return base.ProcessCmdKey(ref Msg, KeyData);
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. The counter goes up before the page function
        /// draws, so the first page shows 1.
        /// </summary>
        private void OnPrintPage()
        {
            m_Pages++;

            LabelPrintProgress.Text = m_ProcessingBaseText + " " + m_Pages;

            m_PrintPageFunc(m_Args);
        }

        private void PrintThread()
        {
            m_PrintDocument = new PrintDocument();
            m_PrintDocument.PrintPage += OnPrintThreadPage;

            m_PrintDocument.PrinterSettings.PrinterName = PrinterName;
            m_PrintDocument.DefaultPageSettings.Landscape = PrintOptionLandscape;
            // StandardPrintController prints without the framework's own progress window.
            PrintController c = new StandardPrintController();
            m_PrintDocument.PrintController = c;

            // One args object is reused for every page, so whatever the page function stores in
            // it, such as the done flags, carries over to the next page.
            m_Args = new PrintPageArgs(PrintOptionSignaling, PrintOptionMessageDetails, PrintOptionIncludeTime);

            // Print blocks this thread until the job ends, either after the last page or after a
            // cancel.
            m_PrintDocument.Print();

            // The form is closed on its own thread. A cancelled run reports Cancel; otherwise
            // DialogResult keeps what the last page set.
            BeginInvoke(new OnPrintPageHandler(() =>
            {
                if (m_Canceled)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                Close();
            }));
        }

        /// <summary>
        /// A parameterless delegate used to pass calls to the UI thread with Invoke and
        /// BeginInvoke.
        /// </summary>
        private delegate void OnPrintPageHandler();

        private void OnPrintThreadPage(object sender, PrintPageEventArgs e)
        {
            if (m_Canceled)
            {
                e.Cancel = true;
                return;
            }

            // Mono's printer graphics draws text and line caps in points whatever the page unit,
            // so the page is drawn in points, its bounds turned from 1/100 inch into points.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            // For example, a bound of 100 hundredths of an inch becomes 72 points. Integer
            // division truncates, so 85 becomes 61.
            Func<Rectangle, Rectangle> InPoints = Bounds => new Rectangle(Bounds.X * 72 / 100, Bounds.Y * 72 / 100, Bounds.Width * 72 / 100, Bounds.Height * 72 / 100);
            m_Args.Graphics = e.Graphics;
            m_Args.MarginBounds = InPoints(e.MarginBounds);
            m_Args.PageBounds = InPoints(e.PageBounds);

            // Invoke blocks the print thread until the UI thread has drawn the page, so the page's
            // Graphics is used only while this event is active.
            Invoke(new OnPrintPageHandler(OnPrintPage));

            // Another page is requested while any requested part is unfinished. Once all are done,
            // the result is OK.
            if ((m_Args.SignalingRequested && !m_Args.SignalingDone) ||
                (m_Args.MessageDetailsRequested && !m_Args.MessageDetailsDone))
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
                this.DialogResult = DialogResult.OK;
            }
        }

        private Action<PrintPageArgs> m_PrintPageFunc { get; set; }
        private string m_ProcessingBaseText;

        private PrintDocument m_PrintDocument;

        /// <summary>
        /// Set on the UI thread and read by the print thread at the start of each page.
        /// </summary>
        private bool m_Canceled;
        private Thread m_PrintThread;
        private int m_Pages;
        private PrintPageArgs m_Args;
    }
}
