// Stand-in for the host SDK's Utils assembly: ToolbarHelper registers an add-in's shortcuts with
// the stand-in host's toolbar, and TQLQuery answers a field query from the stand-in's project
// document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TeamplanHost;

namespace Utils
{
    public class ToolbarHelper
    {
        public class ToolbarHelperArguments
        {
            public string AddinsPath { get; set; }
            public string AssemblyFileName { get; set; }
            public string TabName { get; set; }
            public string TabGroupName { get; set; }
            public string ShortcutText { get; set; }
            public string ShortCutTooltip { get; set; }
            public string IconFileName { get; set; }
            public string FunctionName { get; set; }

            internal ToolbarHelperArguments Copy()
            {
                return (ToolbarHelperArguments)MemberwiseClone();
            }
        }

        /// <summary>
        /// The CSharpAddons folder beside the host program; each add-in has a folder of its own in it.
        /// </summary>
        public string GetCSharpAddonsPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CSharpAddons");
        }

        /// <summary>
        /// Adds the shortcut, or replaces the one with the same tab, group and text. The arguments are
        /// copied, since a caller may reuse the same object for its next shortcut.
        /// </summary>
        public void UpdateShortcut(Teamplan.IApplication application, ToolbarHelperArguments arguments)
        {
            var shortcuts = ((HostApplication)application).Shortcuts;
            var index = shortcuts.FindIndex(s => s.TabName == arguments.TabName
                && s.TabGroupName == arguments.TabGroupName && s.ShortcutText == arguments.ShortcutText);
            if (index < 0)
            {
                shortcuts.Add(arguments.Copy());
            }
            else
            {
                shortcuts[index] = arguments.Copy();
            }
        }
    }

    public class TQLQuery
    {
        public List<Dictionary<string, object>> Results { get; private set; } = new List<Dictionary<string, object>>();

        /// <summary>
        /// One row per object of the type, keyed by each comma separated field as written, trimmed.
        /// </summary>
        public void ExecuteQuery(string fields, string objectType, Teamplan.Project project)
        {
            var names = fields.Split(',').Select(f => f.Trim()).ToList();
            Results = ((HostProject)project).ObjectsOfType(objectType)
                .Select(o => names.ToDictionary(n => n, o.Field))
                .ToList();
        }
    }
}
