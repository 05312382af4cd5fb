// Stand-in for the Teamplan application's program and window: opens a project document, loads
// the add-ins in its C# add-ons folder as the host does, and shows their toolbar shortcuts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddIn;
using Utils;

namespace TeamplanHost
{
    public class HostWindow : Form
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var application = new HostApplication { ActiveProject = args.Length > 0 ? HostProject.Open(args[0]) : null };
            var addIns = LoadAddIns(application);
            Application.Run(new HostWindow(application, addIns));
        }

        /// <summary>
        /// Creates every public add-in class in the add-ons folder, then starts and loads it.
        /// </summary>
        public static List<IGarbelioAPPAddIn> LoadAddIns(HostApplication application)
        {
            var addIns = new List<IGarbelioAPPAddIn>();
            var folder = new ToolbarHelper().GetCSharpAddonsPath();
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.dll", SearchOption.AllDirectories) : new string[0];
            foreach (var type in files.SelectMany(f => Assembly.LoadFrom(f).GetExportedTypes()))
            {
                if (typeof(IGarbelioAPPAddIn).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract)
                {
                    var addIn = (IGarbelioAPPAddIn)Activator.CreateInstance(type);
                    addIn.ApplicationStart(application);
                    addIn.Load();
                    addIns.Add(addIn);
                }
            }
            return addIns;
        }

        /// <summary>
        /// The icon file joins the add-in's folder and its icon name, whose separators may be backslashes.
        /// </summary>
        public static string IconPath(ToolbarHelper.ToolbarHelperArguments shortcut)
        {
            return Path.Combine(shortcut.AddinsPath, shortcut.IconFileName.Replace('\\', Path.DirectorySeparatorChar));
        }

        public HostWindow(HostApplication application, List<IGarbelioAPPAddIn> addIns)
        {
            Text = "Teamplan (stand-in) - " + (application.ActiveProject?.Name ?? "no open project");
            Size = new Size(640, 240);
            var tabs = new TabControl { Dock = DockStyle.Fill };
            var tips = new ToolTip();
            foreach (var tab in application.Shortcuts.GroupBy(s => s.TabName))
            {
                var page = new TabPage(tab.Key);
                var groups = new FlowLayoutPanel { Dock = DockStyle.Fill };
                foreach (var group in tab.GroupBy(s => s.TabGroupName))
                {
                    var box = new GroupBox { Text = group.Key, AutoSize = true };
                    var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
                    foreach (var shortcut in group)
                    {
                        var button = new Button { Text = shortcut.ShortcutText, Size = new Size(80, 64), TextImageRelation = TextImageRelation.ImageAboveText };
                        var icon = IconPath(shortcut);
                        if (File.Exists(icon))
                        {
                            button.Image = new Icon(icon).ToBitmap();
                        }
                        tips.SetToolTip(button, shortcut.ShortCutTooltip);
                        var addIn = addIns.First(a => a.GetType().Assembly.GetName().Name == shortcut.AssemblyFileName);
                        button.Click += (s, e) => addIn.Execute(shortcut.FunctionName);
                        buttons.Controls.Add(button);
                    }
                    box.Controls.Add(buttons);
                    groups.Controls.Add(box);
                }
                page.Controls.Add(groups);
                tabs.TabPages.Add(page);
            }
            Controls.Add(tabs);
        }
    }
}
