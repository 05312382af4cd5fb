/*
 * Shared shape for schedule items: name, dates, duration, ordering and a list of codes; Task,
 * Milestone and SummaryTask add nothing to it.
 */
using System;
using System.Collections.Generic;

namespace PowerprojectData;

public abstract class TaskBase : BusinessObject
{
    public string Name { get; set; } = null!;
    public DateTime Start { get; set; }
    public DateTime Finish { get; set; }
    public double Duration { get; set; }
    public double OPC { get; set; }
    public int ParentSummaryId { get; set; }
    public double ChartOrder { get; set; }
    /// <summary>
    /// Starts empty and holds plain ints only.
    /// </summary>
    public List<int> Codes { get; set; } = new();

    public int BarId { get; set; }
}

/// <summary>
/// Inside this namespace, Task resolves to this class, not System.Threading.Tasks.Task.
/// </summary>
public class Task : TaskBase
{
}

public class Milestone : TaskBase
{
}

public class SummaryTask : TaskBase
{
}
