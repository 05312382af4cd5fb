/*
 * Connects the host application's open project to a JSON file in both directions, starting from
 * the EntryPoint, which adds Export and Import toolbar shortcuts and dispatches on the function
 * string they carry. Export builds a PowerprojectData.Project, lets TaskBaseExporter, LinkExporter
 * and CodeLibExporter each fill their own lists from TQLQuery results, and writes the result as
 * indented JSON. Import reads that JSON back, refuses it when the open project's GUID differs, and
 * marks each task's overall percent complete inside one transaction. Every change and every task
 * ID that cannot be found becomes an HTML table row in an ImportReport, which is shown in a form
 * once the importers finish.
 */
using System;
using System.IO;
using System.Windows.Forms;

using PowerprojectData;
using Newtonsoft.Json;
using GalviRio.Exporters;
using System.Collections.Generic;
using GalviRio.UI;
using AddIn;
using Utils;
using System.Reflection;
using System.Linq;

namespace GalviRio
{
    /// <summary>
    /// Collects one HTML table row per recorded event in _changes and merges them into an embedded
    /// template on request; progress rows and missing-task rows share one running number, so rows
    /// are numbered in call order.
    /// </summary>
    public class ImportReport : IImportReport
    {
        /// <summary>
        /// The old value is rounded to two places for both the comparison and the display, and the
        /// CSS class follows from that comparison: current 33.333 with new 50 shows 33.33% and 50%
        /// marked "increased". Because of the rounding, a task at 49.996 moved to 50 shows 50%
        /// twice with class "no-change", even though the importer saw a difference.
        /// </summary>
        public void RecordProgressChange(Task task, Teamplan.ITask ppTask, double newOPC)
        {
            var currentPc = Math.Round(ppTask.OverallPercentComplete,2);
            string clazz = "no-change";
            if (newOPC > currentPc)
            {
                clazz = "increased";
            }
            else if (currentPc > newOPC)
            {
                clazz = "decreased";
            }

            var taskName = Helpers.ChooseTaskName(ppTask.Name, ppTask.BarName, ppTask.BarAndTaskName);

            // The number is taken before the Add, so the first row is 1, the second 2, and so on.
            _changes.Add($@"
                <tr>
                    <td>{_changes.Count+1}</td>
                    <td>{taskName}</td>
                    <td>{FormatDateTime(ppTask.Start)}</td>
                    <td>{FormatDateTime(ppTask.Finish)}</td>
                    <td class=""pc""><span>{currentPc}%</span></td>
                    <td class=""pc""><span class=""{clazz}"">{newOPC}%</span></td>
                </tr>
            ");
        }

        /// <summary>
        /// Writes a single cell spanning six columns in place of the task columns, and still takes
        /// the next shared row number.
        /// </summary>
        public void RecordMissingTask(int id)
        {
            _changes.Add($@"
                <tr>
                    <td>{_changes.Count + 1}</td>
                    <td colspan=""6"">The task with ID {id} could not be found in the project. This can happen if the task has been deleted from the project or merged with another task.</td>
                </tr>
            ");
        }

        /// <summary>
        /// Uses the current culture's short date and short time patterns, so the report text
        /// follows the machine's regional settings.
        /// </summary>
        private static String FormatDateTime(DateTime dt)
        {
            return dt.ToShortDateString() + " " + dt.ToShortTimeString();
        }

        /// <summary>
        /// Reads the embedded template again on each call and fills its placeholders; when the
        /// resource name does not match, GetManifestResourceStream returns null and the
        /// StreamReader constructor throws.
        /// </summary>
        public string GetHtmlReport()
        {
            string htmlReport = String.Empty;
            using (Stream htmlStream = Helpers.GetEmbeddedResource("GalviRio.Templates.import-report.html")) {
                using (StreamReader sr = new StreamReader(htmlStream)) {
                    htmlReport = sr.ReadToEnd();

                }
            }

            // With no rows the list is hidden and the no-changes block shown;
            // [progress-list-contents] is then left as it is, but only inside the hidden element.
            if (_changes.Count == 0)
            {
                htmlReport = htmlReport.Replace("[import-list-display]", "none");
                htmlReport = htmlReport.Replace("[no-changes-display]", "block");
                return htmlReport;
            }

            htmlReport = htmlReport.Replace("[import-list-display]", "block");
            htmlReport = htmlReport.Replace("[no-changes-display]", "none");
            // Rows are joined in the order they were recorded. _changes is never cleared, so
            // calling this twice gives the same report.
            string changes = "";
            foreach (var change in _changes)
            {
                changes += change;
            }
            htmlReport = htmlReport.Replace("[progress-list-contents]", changes);
            return htmlReport;
        }

        private List<String> _changes = new List<string>();
    }

    /// <summary>
    /// The sink an importer writes to while it works; DataImport hands the same instance to every
    /// importer and then to the report form.
    /// </summary>
    public interface IImportReport
    {
        void RecordProgressChange(Task task, Teamplan.ITask ppTask, double newOPC);

        void RecordMissingTask(int id);

        string GetHtmlReport();
    }

    public class DataImport
    {
        /// <summary>
        /// Any failure here, from reading or parsing the file or from the GUID check, propagates to
        /// the caller; Import catches it and shows its message.
        /// </summary>
        public void ImportData(string fname, Teamplan.Project tpProject)
        {
             
            string json = File.ReadAllText(fname);
            var connectProject = JsonConvert.DeserializeObject<PowerprojectData.Project>(json);
            // The GUID check only runs when the open project has a non-blank GUID. A file exported
            // from a project without one carries Guid.Empty, so it is rejected once the project
            // gains a GUID, and Guid.Parse throws FormatException if the stored text is malformed.
            if (!String.IsNullOrWhiteSpace(tpProject.ProjectSummary.ProjectGuid))
            {
                Guid tpProjectGuid = Guid.Parse(tpProject.ProjectSummary.ProjectGuid);
                if (tpProjectGuid != connectProject.ProjectGuid)
                {
                    throw new Exception("Import file does not match project");
                }
            }

            ImportReport impRep = new ImportReport();
            // Importers run in list order and share one report, so their rows appear in that
            // order.
            _importers.ForEach(importer => importer.Import(tpProject, connectProject, impRep));
            ImportReportForm f = new ImportReportForm();
            f.Report = impRep;
            // Show is non-modal, so ImportData returns as soon as the form is open and the
            // transaction has already ended.
            f.Show();
        }
             
        private List<IImporter> _importers = new List<IImporter>() { new TaskBaseImporter() };
    }

    public class DataExport
    {
        /// <summary>
        /// A new PowerprojectData.Project is built on each call, so nothing from an earlier export
        /// leaks into the file.
        /// </summary>
        public void ExportData(string fname, Teamplan.Project tpProject)
        {

            PowerprojectData.Project connectProject = new PowerprojectData.Project();
            connectProject.Name = tpProject.Name;
            // A blank GUID in the project is written out as Guid.Empty; DataImport skips its GUID
            // check only when the open project's GUID is blank, so such a file imports back only
            // into a project that still has none.
            if (String.IsNullOrWhiteSpace(tpProject.ProjectSummary.ProjectGuid))
            {
                connectProject.ProjectGuid = Guid.Empty;
            }
            else
            {
                connectProject.ProjectGuid = Guid.Parse(tpProject.ProjectSummary.ProjectGuid);
            }

            // Each exporter queries the project itself and appends only to its own lists, so none
            // of them reads what another wrote.
            _exporters.ForEach(exporter => exporter.Export(tpProject, connectProject));

            var json = JsonConvert.SerializeObject(connectProject, Newtonsoft.Json.Formatting.Indented);
            // WriteAllText replaces any existing file of that name, and the success message only
            // appears after the write has returned.
            File.WriteAllText(fname, json);
            MessageBox.Show("Json file has been exported", "Mirilio Connect AddIn", MessageBoxButtons.OK);
        }

        private List<IExporter> _exporters = new List<IExporter>()
        {
            new TaskBaseExporter(),
            new LinkExporter(),
            new CodeLibExporter()
        };
    }

    public interface IImporter
    {
        void Import(Teamplan.Project tpProject, PowerprojectData.Project connectProject, IImportReport importReport);
    }

    public class TaskBaseImporter : IImporter
    {
        /// <summary>
        /// Only connectProject.Tasks is read; summaries and milestones in the file are left alone.
        /// A failed ID lookup becomes a missing-task row, and a task is marked only when its value
        /// differs from the project's.
        /// </summary>
        public void Import(Teamplan.Project tpProject, PowerprojectData.Project connectProject, IImportReport importReport)
        {
            // All progress marks are applied inside one transaction opened here and closed after
            // the loop, also when a call in between throws.
            tpProject.StartTransaction("Mirilio Connect Import");
            try
            {
                // The user's progress period and merge mode are read once, so every task in this
                // import is marked with the same pair.
                var currentUser = tpProject.CurrentUser();
                var progressPeriod = currentUser.CurrentProgressPeriod;
                var mergeMode = currentUser.ProgressMergeMode;
                foreach (var task in connectProject.Tasks)
                {
                    Teamplan.ITask ppTask = null;
                    try
                    {
                        // Any exception from the lookup is swallowed and leaves ppTask null, so an
                        // unknown ID is reported and skipped instead of aborting the whole import.
                        ppTask = tpProject.ObjectFromID(task.Id);
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                    if (ppTask is null)
                    {
                        importReport.RecordMissingTask(task.Id);
                        continue;
                    }
                    // The comparison is exact and uses the unrounded project value, unlike the
                    // report, which rounds to two places before comparing.
                    if (task.OPC != ppTask.OverallPercentComplete)
                    {
                        if (importReport != null)
                        {
                            // The change is recorded before marking, so the report's current
                            // column still holds the old value.
                            importReport.RecordProgressChange(task, ppTask, task.OPC);
                        }
                        ppTask.MarkOverallPercentComplete(task.OPC, progressPeriod, mergeMode);
                    }
                }
            }
            finally
            {
                // Runs whether the loop finished or threw, so the transaction started above is
                // always closed.
                tpProject.EndTransaction();
            }
        }
    }

    public static class Helpers
    {
        /// <summary>
        /// Returns the first argument that is not null, empty or whitespace, and "" when all are
        /// blank or none are given.
        /// </summary>
        public static string Coalesce(params string[] value)
        {
            foreach (var v in value)
            {
                if (!String.IsNullOrWhiteSpace(v))
                {
                    return v;
                }
            }
            return "";
        }

        /// <summary>
        /// Picks a display label from the three names, using exact string comparisons, so " "
        /// counts as a name; the exporter trims before calling and the import report does not. Both
        /// blank gives barAndTaskName, bar only or both equal gives barName, task only gives
        /// taskName. Bar "Foundations" with task "Dig" gives "Foundations (Dig)".
        /// </summary>
        public static string ChooseTaskName(string taskName, string barName, string barAndTaskName)
        {
            var chosen = "";
            if (barName == "" && taskName == "")
            {
                // no name at all
                chosen = barAndTaskName;
            }
            else if (barName != "" && taskName == "" || barName == taskName)
            {
                // barname only =>use it
                chosen = barName;
            }
            else if (barName == "" && taskName != "")
            {
                // taskname only => use it
                chosen = taskName;
            }
            else if (barName != taskName)
            {
                chosen = barName + " (" + taskName + ")";
            }

            return chosen;
        }

        /// <summary>
        /// Looks the name up in this assembly's manifest; the name must match exactly, and a miss
        /// returns null. The caller owns and disposes the stream.
        /// </summary>
        public static Stream GetEmbeddedResource(string resourceName)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);

        }

        /// <summary>
        /// Returns the exact manifest names that GetEmbeddedResource accepts.
        /// </summary>
        public static string[] GetEmbeddedResources()
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceNames();

        }

        /// <summary>
        /// Every character outside the allowed set becomes a space, including non-ASCII letters.
        /// "Plan: Phase 1/2" becomes "Plan  Phase 1 2" and then "Plan Phase 1 2". Leading and
        /// trailing spaces are kept.
        /// </summary>
        public static string GetSafeFilename(string name)
        {
            string allowed = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ_-(),.";

            string safeName = "";
            foreach (var c in name)
            {
                if (allowed.Contains(c))
                {
                    safeName += c;
                }
                else
                {
                    safeName += " ";
                }
            }

            // Each non-overlapping pass halves a run of spaces rounding up, so runs of up to four
            // shrink to one, while a run of five ends as two.
            return safeName.Replace("  ", " ").Replace("  ", " ");
        }
    }

    /// <summary>
    /// ApplicationStart must run before Load, Export or Import, since each of them uses _tpApp.
    /// </summary>
    public class EntryPoint : IGarbelioAPPAddIn
    {
        Teamplan.IApplication _tpApp = null;
        public void ApplicationStart(object application)
        {
            // The as cast leaves _tpApp null for any other object type. Export and Import would
            // then throw on ActiveProject, which their catch blocks turn into an error message.
            _tpApp = application as Teamplan.IApplication;
        }

        /// <summary>
        /// The string must exactly match a FunctionName set in AddToolbarShortCuts; the match is
        /// case-sensitive and any other value does nothing.
        /// </summary>
        public void Execute(string function_data)
        {
            switch (function_data)
            {
                case "Export":
                    Export();
                    break;
                case "Import":
                    Import();
                    break;
            }
        }

        public void Load()
        {
            // Toolbar setup errors are shown to the user and not rethrown, so a failed shortcut
            // update does not stop the add-in from loading.
            try
            {
                ToolbarHelper helper = new ToolbarHelper();
                AddToolbarShortCuts(helper);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mirilio Connect AddIn Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The project check, the dialog and the export all run inside the try, so any exporter or
        /// file error ends as an error message and not an unhandled exception.
        /// </summary>
        public void Export()
        {
            try
            {
                if (_tpApp.ActiveProject == null)
                {
                    MessageBox.Show("Must have an open project to export to Mirilio Connect", "Mirilio Connect AddIn", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                var export = new DataExport();
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "Mirilio Connect Export|*.json";
                sfd.Title = "Export a Json file for Mirilio Connect";
                // The suggested name comes from the project name, so "Site A/B" is offered as
                // "Site A B export.json".
                sfd.FileName = Helpers.GetSafeFilename(_tpApp.ActiveProject.Name) + " export.json";
                if (sfd.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                if (sfd.FileName != "")
                {
                    export.ExportData(sfd.FileName, _tpApp.ActiveProject);
                }
            }
            catch (Exception ex)
            {
               
                MessageBox.Show(ex.Message, "Mirilio Connect AddIn Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The dialog result is not checked; a cancel leaves FileName empty, and the check below is
        /// what stops the import in that case.
        /// </summary>
        public void Import()
        {
            try
            {
                if (_tpApp.ActiveProject == null)
                {
                    MessageBox.Show("Must have an open project to import from Mirilio Connect", "Mirilio Connect", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "Mirilio Connect Export|*.json";
                ofd.Title = "Import a Json file from Mirilio Connect";
                ofd.ShowDialog();

                if (ofd.FileName != "")
                {
                    // A GUID mismatch or a bad file throws out of ImportData and lands in the
                    // catch below.
                    var import = new DataImport();
                    import.ImportData(ofd.FileName, _tpApp.ActiveProject);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Mirilio Connect AddIn Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// One argument object is reused for both shortcuts: the shared location and tab fields are
        /// set once, and the per-shortcut fields are overwritten before the second UpdateShortcut.
        /// Each FunctionName must stay equal to a case in Execute.
        /// </summary>
        private void AddToolbarShortCuts(ToolbarHelper toolbarHelper)
        {
            ToolbarHelper.ToolbarHelperArguments addinSettings = new ToolbarHelper.ToolbarHelperArguments();
            // Shortcuts point at the MirilioConnect folder under the application's C# add-ons
            // path, with icon paths relative to it.
            addinSettings.AddinsPath = Path.Combine(toolbarHelper.GetCSharpAddonsPath(), "MirilioConnect");
            addinSettings.AssemblyFileName = "GalviRio";
            addinSettings.TabGroupName = "Mirilio Connect";
            addinSettings.TabName = "Add-Ins";

            addinSettings.ShortcutText = "Export";
            addinSettings.ShortCutTooltip = "Export a Json file for Mirilio Connect";
            addinSettings.IconFileName = @"Resources\export.ico";
            addinSettings.FunctionName = "Export";

            toolbarHelper.UpdateShortcut(_tpApp, addinSettings);

            addinSettings.ShortcutText = "Import";
            addinSettings.ShortCutTooltip = "Import a Json file from Mirilio Connect";
            addinSettings.IconFileName = @"Resources\import.ico";
            addinSettings.FunctionName = "Import";

            toolbarHelper.UpdateShortcut(_tpApp, addinSettings);

        }

        /// <summary>
        /// Opens the report form filled by LoadSample, without reading a project or file.
        /// </summary>
        public void ShowSampleImportReport()
        {
            ImportReportForm importReportForm = new ImportReportForm();
            importReportForm.LoadSample();
            importReportForm.Show();
        }
    }

    namespace Exporters { 

        /// <summary>
        /// An exporter adds its objects to the lists of the connectProject it is handed and does
        /// not replace that object.
        /// </summary>
        public interface IExporter
        {
            void Export(Teamplan.Project tpProject, PowerprojectData.Project connectProject);
        }

        public class TaskBaseExporter : IExporter
        {
            /// <summary>
            /// Each element goes through Convert.ToInt32, so any value that cannot be converted
            /// throws and stops the export.
            /// </summary>
            private List<int> GetCodes(object[] codes)
            {
                return codes.Select(Convert.ToInt32).ToList();
            }

            /// <summary>
            /// Reads the bar UDF list as alternating name, type entries and keys it by lowercase
            /// name. "Plot_No,Text,Area,Number" gives plot_no→Text and area→Number, and an odd
            /// trailing name gets an empty type. Two names that differ only in case make
            /// Dictionary.Add throw.
            /// </summary>
            private Dictionary<String, String> GetBarUDFs(Teamplan.Project tpProject)
            {
                string[] udfNamesAndTypes = tpProject.ListOfUDFsAsCommaSeparatedString(Teamplan.ppObjectType.ppBar).Split(',');
                var barUdfs = new Dictionary<string, string>();
                for (int i = 0; i < udfNamesAndTypes.Count(); i += 2)
                {
                    if (i + 1 < udfNamesAndTypes.Count())
                    {
                        barUdfs.Add(udfNamesAndTypes[i].ToLower(), udfNamesAndTypes[i + 1]);
                    }
                    else
                    {
                        barUdfs.Add(udfNamesAndTypes[i].ToLower(), "");
                    }
                }

                return barUdfs;
            }

           
            public void Export(Teamplan.Project tpProject, PowerprojectData.Project connectProject)
            {
                var barUdfs = GetBarUDFs(tpProject);
                // Because the keys are lowercased, a bar UDF named Plot_No or PLOT_NO also adds
                // the plot_no column; without it the query does not ask for that column, and
                // Plot_No stays unset.
                bool plotnoExists = barUdfs.ContainsKey("plot_no");
                var barQuery = "id, name" + (plotnoExists ? ", plot_no" : "");
                var barData = new TQLQuery();
                barData.ExecuteQuery(barQuery, "bar", tpProject);
                foreach (var barRow in barData.Results)
                {
                    var bar = new Bar();
                    // These casts unbox, so each column must come back boxed as exactly the cast
                    // type, or an InvalidCastException ends the export.
                    bar.Id = (int)barRow["id"];
                    bar.Name = barRow["name"].ToString();
                    if (plotnoExists)
                    {
                        bar.Plot_No = barRow["plot_no"].ToString();
                    }
                    connectProject.Bars.Add(bar);
                }

                var taskData = new TQLQuery();
                taskData.ExecuteQuery(@"name, barname, barandtaskname, id, guid, etask, objecttype, codes, linksin, 
                linksout, start, finish, attribute('duration.hours'), overallpercentcomplete, chartorder, 
                bar", "taskbase", tpProject);
                foreach (var row in taskData.Results)
                {
                    TaskBase taskBase = null;
                    int taskBaseId = (int)row["id"];
                    if (taskBaseId < 1000) continue; // protects the root project summary task

                    var ot = row["objecttype"];
                    // The switch matches the boxed value against string constants. Hammock tasks
                    // are exported as plain tasks and expanded tasks as summaries, and any other
                    // object type leaves taskBase null and is skipped below.
                    switch (ot)
                    {
                        case "TASK":
                        case "HAMMOCKTASK":
                            taskBase = new Task();
                            taskBase.ObjectType = (int)Teamplan.ppObjectType.ppTask;
                            // The object is added before its fields are filled; the fields set
                            // below still reach the list, since it holds the same reference.
                            connectProject.Tasks.Add(taskBase as Task);
                            break;
                        case "SUMMARYTASK":
                        case "EXPANDEDTASK":
                            taskBase = new SummaryTask();
                            taskBase.ObjectType = (int)Teamplan.ppObjectType.ppExpandedTask;
                            connectProject.Summaries.Add(taskBase as SummaryTask);
                            break;
                        case "MILESTONE":
                            taskBase = new Milestone();
                            taskBase.ObjectType = (int)Teamplan.ppObjectType.ppMilestone;
                            connectProject.Milestones.Add(taskBase as Milestone);
                            break;
                        default:
                            break;
                    }

                    if (taskBase is null)
                    {
                        continue;
                    }
                    // Names are trimmed before ChooseTaskName, so a name of only spaces counts as
                    // empty here.
                    var name = row["name"].ToString().Trim();
                    var barName = row["barname"].ToString().Trim();
                    var barAndTaskName = row["barandtaskname"].ToString().Trim();
                    var chosenName = Helpers.ChooseTaskName(name, barName, barAndTaskName);
                    int taskBarId = (int)row["bar"];


                    taskBase.Name = chosenName;
                    taskBase.Id = taskBaseId;
                    taskBase.UniqueId = Guid.Parse(row["guid"].ToString());
                    taskBase.ParentSummaryId = (int)row["etask"];
                    taskBase.Start = (DateTime)row["start"];
                    taskBase.Finish = (DateTime)row["finish"];
                    // The row key is the attribute expression exactly as written in the query
                    // text, so the two must be kept in step.
                    taskBase.Duration = (Double)row["attribute('duration.hours')"];
                    taskBase.OPC = (Double)row["overallpercentcomplete"];
                    taskBase.ChartOrder = (Double)row["chartorder"];
                    taskBase.BarId = taskBarId;

                    // The codes column can be null, a single boxed int or an object array; the
                    // last two are both turned into a list. For example {3, 7} adds 3 and 7, a
                    // single 3 adds just 3, and null adds nothing.
                    if (row["codes"] != null)
                    {
                        var codes = row["codes"] as Object[];
                        List<int> codeList = new List<int>();
                        if (codes == null)
                        {
                            codeList.Add((int)row["codes"]);
                        }
                        else
                        {
                            codeList = GetCodes(codes);
                        }
                        foreach (var c in codeList)
                        {
                            taskBase.Codes.Add(c);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a map from each task-completed-section ID to its owning task, then rewrites link
        /// ends that point at a section. A link whose starttask is a section of task 1040 is
        /// exported with StartTask 1040, and ends not in the map keep their ID.
        /// </summary>
        public class LinkExporter : IExporter
        {
            public void Export(Teamplan.Project tpProject, PowerprojectData.Project connectProject)
            {
                var taskCompData = new TQLQuery();
                taskCompData.ExecuteQuery("id, task", "taskcompletedsection", tpProject);
                var taskCompMap = new Dictionary<int, int>(); // key = taskcompletedsection Id, value = taskId
                foreach (var row in taskCompData.Results)
                {
                    var taskCompId = (int)row["id"];
                    var taskId = (int)row["task"];
                    // Dictionary.Add throws if the same section ID appears twice.
                    taskCompMap.Add(taskCompId, taskId);
                }

                var linkData = new TQLQuery();
                linkData.ExecuteQuery(
                    @"id, guid, type, starttask, startdate, startlagtype, attribute('startlagtime.hours'), endtask, enddate, endlagtype, attribute('endlagtime.hours')", 
                    "link", tpProject);
                foreach (var row in linkData.Results)
                {
                    var startTask = (int)row["starttask"];
                    var endTask = (int)row["endtask"];
                    if (taskCompMap.ContainsKey(startTask))
                    {
                        startTask = taskCompMap[startTask];
                    }
                    if (taskCompMap.ContainsKey(endTask))
                    {
                        endTask = taskCompMap[endTask];
                    }

                    var link = new Link();
                    link.Id = (int)row["id"];
                    link.UniqueId = Guid.Parse(row["guid"].ToString());
                    // The link type column is reduced to the text inside its last brackets.
                    link.LinkType = FormatLinkType(row["type"].ToString());
                    link.StartTask = startTask;
                    link.Start = (DateTime)row["startdate"];
                    link.StartLagType = row["startlagtype"].ToString();
                    link.StartLeadLagTimeInHours = (double) row["attribute('startlagtime.hours')"];
                    link.EndTask = endTask;
                    link.End = (DateTime)row["enddate"];
                    link.EndLagType = row["endlagtype"].ToString();
                    link.EndLeadLagTimeInHours = (double)row["attribute('endlagtime.hours')"];
                    connectProject.Links.Add(link);
                }
            }

            /// <summary>
            /// Takes the text after the last '(' and removes the ')' and the surrounding spaces, so
            /// "Finish to start (FS)" becomes "FS"; text without '(' comes back whole but trimmed.
            /// </summary>
            private string FormatLinkType(string lt)
            {
                var endOfBrackets = lt.Split('(').LastOrDefault();
                endOfBrackets = endOfBrackets.Replace(')', ' ');
                return endOfBrackets.Trim();
            }
        }

        /// <summary>
        /// Exports code libraries first, then their entries; each entry keeps the ID of its library
        /// in CodeLibrary.
        /// </summary>
        public class CodeLibExporter : IExporter
        {
            public void Export(Teamplan.Project tpProject, PowerprojectData.Project connectProject)
            {

                var codelibData = new TQLQuery();
                codelibData.ExecuteQuery("id, name, guid", "codelibrary", tpProject);
                foreach (var row in codelibData.Results)
                {
                    connectProject.CodeLibraries.Add(new CodeLibrary()
                    {
                        Id = (int)row["id"],
                        Name = row["name"].ToString(),
                        UniqueId = Guid.Parse(row["guid"].ToString())
                    });
                }

                var codelibEntryData = new TQLQuery();
                codelibEntryData.ExecuteQuery("id, name, guid, codelibrary", "codelibraryentry", tpProject);
                foreach (var row in codelibEntryData.Results)
                {
                    var cle = new CodeLibraryEntry()
                    {
                        Id = (int)row["id"],
                        Name = row["name"].ToString(),
                        UniqueId = Guid.Parse(row["guid"].ToString()),
                        CodeLibrary = (int)row["codelibrary"]
                    };
                  
                    // Each entry is fetched again by ID so its appearance can be read; the TQL row
                    // carries only ID, name, GUID and library.
                    Teamplan.CodeLibraryEntry ppCodeLibEntry = tpProject.ObjectFromID(cle.Id);
                    // The colours are copied as the RGB values of the fill, and the pattern is
                    // stored as its integer value.
                    cle.ForegroundColour = ppCodeLibEntry.Appearance.ForegroundFillColourRgb;
                    cle.BackgroundColour = ppCodeLibEntry.Appearance.BackgroundFillColourRgb;
                    cle.Pattern = (int)ppCodeLibEntry.Appearance.Pattern;

                    connectProject.CodeLibraryEntries.Add(cle);
                }



            }
        }
    }
}
