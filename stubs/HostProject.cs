// Stand-in for the Teamplan application's object model: the application, the open project and
// its objects, read from a small JSON project document instead of the host's own file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Teamplan;
using Utils;

namespace TeamplanHost
{
    public class HostApplication : IApplication
    {
        public Project ActiveProject { get; set; }

        /// <summary>
        /// What the add-ins registered through ToolbarHelper.UpdateShortcut.
        /// </summary>
        public List<ToolbarHelper.ToolbarHelperArguments> Shortcuts { get; } = new List<ToolbarHelper.ToolbarHelperArguments>();
    }

    /// <summary>
    /// The project document. Its object lists are named as the query's object types, and each
    /// object's fields as the query's field names.
    /// </summary>
    public class HostProject : Project, ProjectSummary
    {
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("projectguid")] public string ProjectGuid { get; set; }
        [JsonProperty("currentuser")] public HostUser User { get; set; } = new HostUser();
        /// <summary>Each bar user defined field's name with its type.</summary>
        [JsonProperty("barudfs")] public Dictionary<string, string> BarUdfs { get; set; } = new Dictionary<string, string>();
        [JsonProperty("bar")] public List<HostBar> Bars { get; set; } = new List<HostBar>();
        [JsonProperty("taskbase")] public List<HostTask> Tasks { get; set; } = new List<HostTask>();
        [JsonProperty("taskcompletedsection")] public List<HostCompletedSection> CompletedSections { get; set; } = new List<HostCompletedSection>();
        [JsonProperty("link")] public List<HostLink> Links { get; set; } = new List<HostLink>();
        [JsonProperty("codelibrary")] public List<HostCodeLibrary> CodeLibraries { get; set; } = new List<HostCodeLibrary>();
        [JsonProperty("codelibraryentry")] public List<HostCodeLibraryEntry> CodeLibraryEntries { get; set; } = new List<HostCodeLibraryEntry>();

        /// <summary>The name of the open transaction, null when there is none.</summary>
        [JsonIgnore] public string Transaction { get; private set; }

        public static HostProject Open(string path)
        {
            return JsonConvert.DeserializeObject<HostProject>(File.ReadAllText(path));
        }

        [OnDeserialized]
        private void FindLinks(StreamingContext context)
        {
            // A link may end on one of a task's completed sections rather than on the task itself.
            foreach (var task in Tasks)
            {
                var ends = CompletedSections.Where(s => s.Task == task.Id).Select(s => s.Id).Concat(new[] { task.Id }).ToList();
                task.LinksIn = Links.Where(l => ends.Contains(l.EndTask)).Select(l => l.Id).ToList();
                task.LinksOut = Links.Where(l => ends.Contains(l.StartTask)).Select(l => l.Id).ToList();
            }
        }

        public ProjectSummary ProjectSummary => this;

        public User CurrentUser()
        {
            return User;
        }

        public dynamic ObjectFromID(int id)
        {
            var all = Bars.Concat<HostObject>(Tasks).Concat(CompletedSections).Concat(Links).Concat(CodeLibraries).Concat(CodeLibraryEntries);
            return all.FirstOrDefault(o => o.Id == id) ?? throw new ArgumentException($"The project has no object with ID {id}");
        }

        public void StartTransaction(string name)
        {
            Transaction = name;
        }

        public void EndTransaction()
        {
            Transaction = null;
        }

        public string ListOfUDFsAsCommaSeparatedString(ppObjectType objectType)
        {
            return objectType == ppObjectType.ppBar ? string.Join(",", BarUdfs.SelectMany(u => new[] { u.Key, u.Value })) : "";
        }

        public IEnumerable<HostObject> ObjectsOfType(string objectType)
        {
            return HostObject.Find(this, objectType)?.ValueProvider.GetValue(this) as IEnumerable<HostObject>
                ?? throw new ArgumentException($"Unknown object type '{objectType}'");
        }
    }

    public class HostUser : User
    {
        [JsonProperty("currentprogressperiod")] public object CurrentProgressPeriod { get; set; }
        [JsonProperty("progressmergemode")] public ppLinkableObjectMergeSections ProgressMergeMode { get; set; }
    }

    public abstract class HostObject
    {
        private static readonly IContractResolver Contracts = new DefaultContractResolver();

        [JsonProperty("id")] public int Id { get; set; }
        [JsonProperty("guid")] public string Guid { get; set; }

        internal static JsonProperty Find(object target, string name)
        {
            var contract = (JsonObjectContract)Contracts.ResolveContract(target.GetType());
            return contract.Properties.GetProperty(name, StringComparison.Ordinal);
        }

        /// <summary>
        /// The value of a query field. The document keeps times in hours, so attribute('x.hours')
        /// reads x; a list of ids comes back as null when empty, the id alone, or an object[].
        /// </summary>
        public object Field(string name)
        {
            var property = Find(this, Regex.Replace(name, @"^attribute\('(\w+)\.hours'\)$", "$1"));
            if (property == null)
            {
                return OtherField(name);
            }
            var value = property.ValueProvider.GetValue(this);
            if (value is List<int> ids)
            {
                return ids.Count == 0 ? null : ids.Count == 1 ? (object)ids[0] : ids.Cast<object>().ToArray();
            }
            return value;
        }

        protected virtual object OtherField(string name)
        {
            throw new ArgumentException($"A {GetType().Name} has no field '{name}'");
        }
    }

    public class HostBar : HostObject
    {
        [JsonProperty("name")] public string Name { get; set; }

        /// <summary>The values of the bar's user defined fields.</summary>
        [JsonExtensionData] public Dictionary<string, JToken> Udfs { get; set; } = new Dictionary<string, JToken>();

        protected override object OtherField(string name)
        {
            return Udfs.TryGetValue(name, out var value) ? value.ToObject<object>() : base.OtherField(name);
        }
    }

    public class HostTask : HostObject, ITask
    {
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("barname")] public string BarName { get; set; }
        [JsonProperty("barandtaskname")] public string BarAndTaskName { get; set; }
        /// <summary>TASK, HAMMOCKTASK, SUMMARYTASK, EXPANDEDTASK or MILESTONE.</summary>
        [JsonProperty("objecttype")] public string ObjectType { get; set; }
        [JsonProperty("etask")] public int ParentSummary { get; set; }
        [JsonProperty("bar")] public int Bar { get; set; }
        [JsonProperty("codes")] public List<int> Codes { get; set; } = new List<int>();
        [JsonProperty("linksin")] public List<int> LinksIn { get; set; } = new List<int>();
        [JsonProperty("linksout")] public List<int> LinksOut { get; set; } = new List<int>();
        [JsonProperty("start")] public DateTime Start { get; set; }
        [JsonProperty("finish")] public DateTime Finish { get; set; }
        [JsonProperty("duration")] public double Duration { get; set; }
        [JsonProperty("overallpercentcomplete")] public double OverallPercentComplete { get; set; }
        [JsonProperty("chartorder")] public double ChartOrder { get; set; }

        /// <summary>The progress period and merge mode of the last progress mark.</summary>
        [JsonIgnore] public object ProgressPeriod { get; private set; }
        [JsonIgnore] public object MergeMode { get; private set; }

        public object MarkOverallPercentComplete(double percent, object progress_period, object merge_mode)
        {
            OverallPercentComplete = percent;
            ProgressPeriod = progress_period;
            MergeMode = merge_mode;
            return null;
        }
    }

    public class HostCompletedSection : HostObject
    {
        [JsonProperty("task")] public int Task { get; set; }
    }

    public class HostLink : HostObject
    {
        /// <summary>As the host names it, such as "Finish to Start (FS)".</summary>
        [JsonProperty("type")] public string Type { get; set; }
        [JsonProperty("starttask")] public int StartTask { get; set; }
        [JsonProperty("startdate")] public DateTime StartDate { get; set; }
        [JsonProperty("startlagtype")] public string StartLagType { get; set; }
        [JsonProperty("startlagtime")] public double StartLagTime { get; set; }
        [JsonProperty("endtask")] public int EndTask { get; set; }
        [JsonProperty("enddate")] public DateTime EndDate { get; set; }
        [JsonProperty("endlagtype")] public string EndLagType { get; set; }
        [JsonProperty("endlagtime")] public double EndLagTime { get; set; }
    }

    public class HostCodeLibrary : HostObject
    {
        [JsonProperty("name")] public string Name { get; set; }
    }

    public class HostCodeLibraryEntry : HostObject, CodeLibraryEntry, Appearance
    {
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("codelibrary")] public int CodeLibrary { get; set; }
        [JsonProperty("foregroundfillcolourrgb")] public int ForegroundFillColourRgb { get; set; }
        [JsonProperty("backgroundfillcolourrgb")] public int BackgroundFillColourRgb { get; set; }
        [JsonProperty("pattern")] public int Pattern { get; set; }

        public Appearance Appearance => this;
    }
}
