/*
 * Tests the HTML an ImportReport builds. Rows are numbered in recording order whatever their kind,
 * and each imported percent is classed against the task's current percent once rounded. Either the
 * list table or the no-change block is shown, depending on whether anything was recorded. The last
 * test opens the add-in's sample report window.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GalviRio;
using TeamplanHost;
using Xunit;

namespace GalviRio.Tests
{
    public class ReportTests
    {
        private static HostTask Task(double percent)
        {
            return new HostTask { Name = "Pour", BarName = "Slab", BarAndTaskName = "Slab - Pour", OverallPercentComplete = percent };
        }

        [Fact]
        public void Report_NumbersEveryRowAndClassesItAgainstTheRoundedCurrentValue()
        {
            var report = new ImportReport();
            report.RecordProgressChange(null, Task(40), 50);
            report.RecordProgressChange(null, Task(50.004), 50);
            report.RecordMissingTask(1999);
            report.RecordProgressChange(null, Task(60), 50);

            var html = report.GetHtmlReport();

            Assert.Equal(new[] { "1", "2", "3", "4" }, Regex.Matches(html, @"<tr>\s*<td>(\d+)</td>").Cast<Match>().Select(m => m.Groups[1].Value));
            // The span shows the imported 50. It is classed increased against 40, no-change
            // against 50.004, which rounds to 50, and decreased against 60, while the missing-task
            // row takes number 3.
            Assert.Equal(new[] { "increased", "no-change", "decreased" }, Regex.Matches(html, "<span class=\"([a-z-]+)\">50%").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Contains("<td>Slab (Pour)</td>", html);
            Assert.Contains("<table style=\"display: block\">", html);
            Assert.Contains("<div style=\"display: none\">", html);
        }

        [Fact]
        public void Report_WithNothingRecorded_HidesTheListAndShowsNoChanges()
        {
            var html = new ImportReport().GetHtmlReport();

            Assert.Contains("<table style=\"display: none\">", html);
            Assert.Contains("<div style=\"display: block\">", html);
        }

        [Fact]
        public void ShowSampleImportReport_OpensTheReportWindow()
        {
            new EntryPoint().ShowSampleImportReport();

            var form = JobTests.TakeReportForm();
            Assert.Equal("Mirilio Connect Import Report", form.Text);
            Assert.Contains("The task with ID 1001 could not be found", form.Report.GetHtmlReport());
        }
    }
}
