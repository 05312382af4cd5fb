/*
 * Data record for a link, with its type, start and end dates, and a separate lag type and lead/lag
 * time in hours for each end.
 */
using System;

namespace PowerprojectData;

public class Link : BusinessObject
{
    public string LinkType { get; set; } = null!;
    /// <summary>
    /// StartTask and EndTask are plain ints rather than Task references.
    /// </summary>
    public int StartTask { get; set; }
    public int EndTask { get; set; }
    public DateTime Start { get; set; }
    public DateTime End { get; set; }
    public string StartLagType { get; set; } = null!;
    public string EndLagType { get; set; } = null!;
    public double StartLeadLagTimeInHours { get; set; }
    public double EndLeadLagTimeInHours { get; set; }
}
