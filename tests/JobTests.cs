using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalviRio;
using GalviRio.UI;
using Newtonsoft.Json;
using TeamplanHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalviRio.Tests
{
    /// <summary>
    /// The jobs through the add-in's own classes, with the stand-in host's sample project.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test reads the sample file afresh
        /// and may change the project freely.
        /// </summary>
        private readonly HostProject _project = HostProject.Open("sample-project.json");

        /// <summary>
        /// Runs an action, closing each modal window it shows; returns their titles.
        /// </summary>
        internal static List<string> ClosingDialogs(Action action)
        {
            var titles = new List<string>();
            // A Windows Forms timer ticks through the thread's message loop, which a modal window
            // keeps running. So every 100 ms it fires while action is blocked inside that window,
            // and it closes the window so the action can go on.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // The forms are copied to a list first, because closing one removes it from
                    // OpenForms during the loop.
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        titles.Add(form.Text);
                        form.Close();
                    }
                };
                timer.Start();
                // An action that shows no modal window returns with no titles; leaving the using
                // block disposes the timer, so it stops ticking.
                action();
            }
            return titles;
        }

        internal static ImportReportForm TakeReportForm()
        {
            // An import shows its report window without blocking, so the window stays open until
            // it is taken here. Single fails unless exactly one such window is open, and the
            // closed form's Report can still be read.
            var form = Application.OpenForms.OfType<ImportReportForm>().Single();
            form.Close();
            return form;
        }

        private PowerprojectData.Project Export()
        {
            var file = Path.GetTempFileName();
            // Export shows exactly one modal window. Once carriage returns are stripped, a Bars
            // key two spaces in shows the file is indented JSON with Bars at the top level.
            var titles = ClosingDialogs(() => new DataExport().ExportData(file, _project));
            Assert.Equal(new[] { "Mirilio Connect AddIn" }, titles);
            var json = File.ReadAllText(file);
            Assert.Contains("\n  \"Bars\"", json.Replace("\r", ""));
            return JsonConvert.DeserializeObject<PowerprojectData.Project>(json);
        }

        private string ImportFile(Guid projectGuid, params PowerprojectData.Task[] tasks)
        {
            var file = Path.GetTempFileName();
            // Only the guid, which the import checks against the open project's guid, and the
            // given tasks are set.
            var connectProject = new PowerprojectData.Project { ProjectGuid = projectGuid };
            connectProject.Tasks.AddRange(tasks);
            File.WriteAllText(file, JsonConvert.SerializeObject(connectProject));
            return file;
        }

        [Fact]
        public void Load_RegistersExportAndImportShortcutsWithTheirIcons()
        {
            var application = new HostApplication { ActiveProject = _project };
            var addIn = new EntryPoint();
            addIn.ApplicationStart(application);
            addIn.Load();

            Assert.Equal(new[] { "Export", "Import" }, application.Shortcuts.Select(s => s.ShortcutText));
            Assert.Equal(new[] { "Export", "Import" }, application.Shortcuts.Select(s => s.FunctionName));
            Assert.Equal(new[] { "Export a Json file for Mirilio Connect", "Import a Json file from Mirilio Connect" },
                application.Shortcuts.Select(s => s.ShortCutTooltip));
            Assert.All(application.Shortcuts, s =>
            {
                Assert.Equal("Add-Ins", s.TabName);
                Assert.Equal("Mirilio Connect", s.TabGroupName);
                Assert.Equal("GalviRio", s.AssemblyFileName);
                Assert.True(File.Exists(HostWindow.IconPath(s)), HostWindow.IconPath(s));
            });
        }

        [Fact]
        public void Export_WritesTheProjectAsPowerprojectData()
        {
            var exported = Export();

            Assert.Equal("Riverside / Phase 2: North block", exported.Name);
            Assert.Equal(Guid.Parse("6f1c2a4e-8b3d-4c6f-9a1e-2d7b5c8e0f13"), exported.ProjectGuid);
            Assert.Equal(new[] { "Groundworks P-01", "Superstructure P-02" }, exported.Bars.Select(b => b.Name + " " + b.Plot_No));
            // The root summary (id 1) is left out; the hammock task is a task, the expanded task a summary.
            Assert.Equal(new[] { 1003, 1004, 1005, 1006 }, exported.Tasks.Select(t => t.Id));
            Assert.Equal(new[] { 1001, 1002 }, exported.Summaries.Select(t => t.Id));
            Assert.Equal(new[] { 1007 }, exported.Milestones.Select(t => t.Id));
            Assert.Equal(new[] { 21, 23, 22 }, new PowerprojectData.TaskBase[] { exported.Tasks[0], exported.Summaries[0], exported.Milestones[0] }.Select(t => t.ObjectType));
            Assert.Equal(new[] { "Groundworks (Excavate)", "Groundworks", "Pour slab" }, exported.Tasks.Take(3).Select(t => t.Name));
            // Field gives a code list as null, one id or an object[], and these three tasks cover
            // no codes, one code and two codes.
            Assert.Equal(new[] { "", "1702", "1702,1703" }, exported.Tasks.Take(3).Select(t => string.Join(",", t.Codes)));

            var task = exported.Tasks[1];
            Assert.Equal(Guid.Parse("0a000000-0000-0000-0000-000000001004"), task.UniqueId);
            Assert.Equal(new object[] { 1001, 1501, 80.0, 12.5, 4.0, new DateTime(2027, 1, 18, 8, 0, 0), new DateTime(2027, 1, 29, 17, 0, 0) },
                new object[] { task.ParentSummaryId, task.BarId, task.Duration, task.OPC, task.ChartOrder, task.Start, task.Finish });

            // Link 1201 starts on task 1003's completed section 1101.
            Assert.Equal(new[] { "FS 1003-1004 0/8", "SS 1004-1005 24/0" },
                exported.Links.Select(l => $"{l.LinkType} {l.StartTask}-{l.EndTask} {l.StartLeadLagTimeInHours}/{l.EndLeadLagTimeInHours}"));

            Assert.Equal("Trade", exported.CodeLibraries.Single().Name);
            Assert.Equal(new[] { "Civils 1701 16711680 16777215 1", "Concrete 1701 8421504 0 3" },
                exported.CodeLibraryEntries.Select(e => $"{e.Name} {e.CodeLibrary} {e.ForegroundColour} {e.BackgroundColour} {e.Pattern}"));
        }

        [Fact]
        public void Export_OfAProjectWithoutGuidOrPlotNo_WritesAnEmptyGuidAndNoPlotNo()
        {
            // An empty guid string exports as Guid.Empty. With no bar UDFs listed, the stub's UDF
            // list is empty, so no bar gets a Plot_No.
            _project.ProjectGuid = "";
            _project.BarUdfs.Clear();

            var exported = Export();

            Assert.Equal(Guid.Empty, exported.ProjectGuid);
            Assert.All(exported.Bars, b => Assert.Null(b.Plot_No));
        }

        [Fact]
        public void Import_AppliesChangedProgressAndReportsMissingTasks()
        {
            // Task 1003 goes from its sample 50 to 75, task 1004 is sent the value it already has,
            // and 1999 is not in the project.
            var file = ImportFile(Guid.Parse(_project.ProjectGuid),
                new PowerprojectData.Task { Id = 1003, OPC = 75 },
                new PowerprojectData.Task { Id = 1004, OPC = 12.5 },
                new PowerprojectData.Task { Id = 1999, OPC = 10 });

            new DataImport().ImportData(file, _project);

            var changed = _project.Tasks.Single(t => t.Id == 1003);
            var unchanged = _project.Tasks.Single(t => t.Id == 1004);
            // The changed task is marked with the sample user's progress period and merge mode.
            // The unchanged task is never marked, so its period stays null.
            Assert.Equal(new object[] { 75.0, "Week 12", Teamplan.ppLinkableObjectMergeSections.ppMergeTouching },
                new object[] { changed.OverallPercentComplete, changed.ProgressPeriod, changed.MergeMode });
            Assert.Null(unchanged.ProgressPeriod);
            // A null Transaction shows that any transaction the import opened was ended.
            Assert.Null(_project.Transaction);
            var html = TakeReportForm().Report.GetHtmlReport();
            Assert.Contains("<span class=\"increased\">75%</span>", html);
            Assert.Contains("The task with ID 1999 could not be found", html);
            // A new export reads 75 back, so the change is in the project itself.
            Assert.Equal(75.0, Export().Tasks[0].OPC);

            // A failing import still ends its transaction.
            File.WriteAllText(file, $"{{\"ProjectGuid\": \"{_project.ProjectGuid}\", \"Tasks\": null}}");
            // With Tasks null, the guid check passes and the import then throws.
            Assert.Throws<NullReferenceException>(() => new DataImport().ImportData(file, _project));
            Assert.Null(_project.Transaction);
        }

        [Fact]
        public void Import_OfAnotherProjectsFile_IsRefusedUnlessTheProjectHasNoGuid()
        {
            // A new random guid does not match the sample's, so the import throws and task 1003
            // keeps its 50.
            var file = ImportFile(Guid.NewGuid(), new PowerprojectData.Task { Id = 1003, OPC = 75 });

            var error = Assert.Throws<Exception>(() => new DataImport().ImportData(file, _project));
            Assert.Equal("Import file does not match project", error.Message);
            Assert.Equal(50, _project.Tasks.Single(t => t.Id == 1003).OverallPercentComplete);

            _project.ProjectGuid = " ";
            // A guid of only whitespace counts as none, so the same file is accepted and its
            // report window has to be closed.
            new DataImport().ImportData(file, _project);
            TakeReportForm();
            Assert.Equal(75, _project.Tasks.Single(t => t.Id == 1003).OverallPercentComplete);
        }

        [Fact]
        public void ExportAndImport_WithNoOpenProject_ShowTheirMessage()
        {
            var addIn = new EntryPoint();
            addIn.ApplicationStart(new HostApplication());

            Assert.Equal(new[] { "Mirilio Connect AddIn", "Mirilio Connect" },
                ClosingDialogs(() => { addIn.Execute("Export"); addIn.Execute("Import"); }));
        }
    }
}
