/*
 * Root container for one schedule: a name, a Guid, and separate lists of bars, tasks, milestones,
 * summaries, code libraries, entries and links.
 */
using System;
using System.Collections.Generic;

namespace PowerprojectData;

/// <summary>
/// Unlike the other data classes, this does not derive from BusinessObject.
/// </summary>
public class Project
{
    public string Name { get; set; } = null!;
    public Guid ProjectGuid { get; set; }

    /// <summary>
    /// Each list starts empty, so callers can add items straight away.
    /// </summary>
    public List<Bar> Bars { get; set; } = new();
    public List<Task> Tasks { get; set; } = new();
    public List<Milestone> Milestones { get; set; } = new();
    public List<SummaryTask> Summaries { get; set; } = new();
    public List<CodeLibrary> CodeLibraries { get; set; } = new();
    public List<CodeLibraryEntry> CodeLibraryEntries { get; set; } = new();
    public List<Link> Links { get; set; } = new();
}
