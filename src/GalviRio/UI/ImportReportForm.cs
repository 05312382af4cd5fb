/*
 * Shows an import report as HTML in a browser control that fills the window. The HTML is read
 * once, when the form loads, so Report must be set before then; LoadSample sets a report listing
 * two missing task ids.
 */
using System;
using System.Windows.Forms;

namespace GalviRio.UI
{
    /// <summary>
    /// Shows an import report's HTML.
    /// </summary>
    public class ImportReportForm : Form
    {
        private readonly WebBrowser _browser = new WebBrowser();

        public ImportReportForm()
        {
            Text = "Mirilio Connect Import Report";
            Width = 900;
            Height = 600;
            _browser.Dock = DockStyle.Fill;
            Controls.Add(_browser);
        }

        public IImportReport Report { get; set; }

        public void LoadSample()
        {
            var report = new ImportReport();
            report.RecordMissingTask(1001);
            report.RecordMissingTask(1002);
            Report = report;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _browser.DocumentText = Report.GetHtmlReport();
        }
    }
}
