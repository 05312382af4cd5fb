using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Teamplan {
    
    
    /// <summary>
    /// COM interface: the runtime matches it to the host's type by this Guid, and
    /// calls go through the DispIds rather than vtable order, so only the members listed here are
    /// callable and none may be renumbered.
    /// </summary>
    [Guid("A57A0000-0200-1021-B2C5-00C0DF438041")]
    [ComImport()]
    [DefaultMember("Name")]
    public interface ITask : IDODLDispatch {
        
        /// <summary>
        /// The DispId must match the host's dispatch id exactly; the property name is only for C#
        /// and can change without affecting the call.
        /// </summary>
        [DispId(268437157)]
        System.DateTime Start {
            // InternalCall means there is no managed body; the COM interop layer forwards the call
            // to the host object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(268437157)]
            get;
        }
        
        /// <summary>
        /// DispId 0 is the COM default member, matching DefaultMember("Name") on the interface, so
        /// late-bound callers that use the object as a value get the task name.
        /// </summary>
        [DispId(0)]
        string Name {
            // The host returns a BSTR, which the marshaller converts to a managed string and
            // frees.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Name is the only settable member here; the value is passed in as a BSTR, and
            // assigning it renames the task in the host.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Read-only combined bar and task name as the host formats it; nothing in this code builds
        /// it.
        /// </summary>
        [DispId(268635606)]
        string BarAndTaskName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(268635606)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Read-only; progress is changed through MarkOverallPercentComplete, not by assigning this
        /// property.
        /// </summary>
        [DispId(268437442)]
        double OverallPercentComplete {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(268437442)]
            get;
        }
        
        /// <summary>
        /// The two optional parameters are marshalled as VARIANTs; if a caller leaves them out, the
        /// interop layer sends Type.Missing, so the host applies its own defaults for the progress
        /// period and merge mode. The result comes back as an IDispatch and is typed only as
        /// object.
        /// </summary>
        [DispId(268437503)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object MarkOverallPercentComplete([In()] double percent, [MarshalAs(UnmanagedType.Struct)] [In()] [Optional()] object progress_period, [MarshalAs(UnmanagedType.Struct)] [In()] [Optional()] object merge_mode);
        
        /// <summary>
        /// Finish has a DispId from a different numeric range from Start; copy the ids exactly as
        /// they are, not by pattern.
        /// </summary>
        [DispId(277497259)]
        System.DateTime Finish {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(277497259)]
            get;
        }
        
        /// <summary>
        /// Read-only name of the bar that holds the task, as opposed to BarAndTaskName.
        /// </summary>
        [DispId(268635786)]
        string BarName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(268635786)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
    
    /// <summary>
    ///   Values from ppLinkableObjectMergeSections.
    ///   The following constants are defined for this enumeration:
    ///     ppDoNotMerge
    ///     ppMergeTouching
    ///     ppMergeAll
    /// </summary>
    public enum ppLinkableObjectMergeSections {
        
        /// <summary>
        /// These numbers are sent to the host as a merge_mode value and must stay as listed;
        /// reordering or renumbering would change the meaning in the host.
        /// </summary>
        ppDoNotMerge = 0,
        ppMergeTouching = 1,
        ppMergeAll = 2,
    }
    
    /// <summary>
    ///   Values from ppObjectType.
    ///   The following constants are defined for this enumeration:
    ///     ppExtensionData
    ///     ppProjectSummary
    ///     ppMacrosObject
    ///     ppBaselineSummary
    ///     ppCodeLibraryEntry
    ///     ppBar
    ///     ppCodeLibrary
    ///     ppLinkCategory
    ///     ppCalendar
    ///     ppException
    ///     ppWorkPattern
    ///     ppTaskCompletedSection
    ///     ppTask
    ///     ppMilestone
    ///     ppExpandedTask
    ///     ppHammockTask
    ///     ppLink
    ///     ppTimeUnit
    ///     ppPaneSet
    ///     ppNestedPaneSetPaneDefn
    ///     ppViewDefn
    ///     ppProgressPeriod
    ///     ppDateZonePaneDefn
    ///     ppProjectTreePaneDefn
    ///     ppBarchartPaneDefn
    ///     ppHistoDataPaneDefn
    ///     ppHistoGraphPaneDefn
    ///     ppGenericPaneDefn
    ///     ppRavExplorerPaneDefn
    ///     ppTableDefinition
    ///     ppSprDataPaneDefn
    ///     ppSprColumnSelectorPaneDefn
    ///     ppConsumableResource
    ///     ppPermanentResource
    ///     ppPermResourceSkill
    ///     ppConsumableDemandAllocation
    ///     ppConsumableScheduledAllocation
    ///     ppPermanentDemandAllocation
    ///     ppPermanentScheduledAllocation
    ///     ppAllocationCompletedSection
    ///     ppAllocationGroup
    ///     ppConsumableResourceInGroup
    ///     ppPermanentResourceInGroup
    ///     ppCostInGroup
    ///     ppWorkUnit
    ///     ppCostCentre
    ///     ppCostAllocation
    ///     ppCurrencyUnit
    ///     ppTextAnnotation
    ///     ppOleAnnotation
    ///     ppPictureAnnotation
    ///     ppBookedOutSet
    ///     ppBookedObjectStatus
    ///     ppResourceGraphDefinition
    ///     ppHistogramReport
    ///     ppSort
    ///     ppFieldAccessGroup
    ///     ppUser
    ///     ppCostAndIncomeRate
    ///     ppPrintProfile
    ///     ppStandardWork
    ///     ppAnnotationCategory
    ///     ppFilter
    ///     ppFilterCriteria
    ///     ppReport
    ///     ppReportedObject
    ///     ppReportedField
    ///     ppTaskBase
    ///     ppCostOrResAllocation
    ///     ppTabularReport
    ///     ppTabularReportFormatting
    ///     ppPublishedData
    ///     ppCustomTimeUnit
    ///     ppArchiveInformationSummary
    ///     ppEmbeddedBorder
    ///     ppOrphanage
    ///     ppArchivedChart
    ///     ppWbsEntry
    ///     ppHierarchyAppearance
    ///     ppLobDataPaneDefn
    ///     ppLobGraphPaneDefn
    ///     ppViewCategory
    ///     ppSortCategory
    ///     ppFilterCategory
    ///     ppTableDefinitionCategory
    ///     ppFormula
    ///     ppFormulaCategory
    ///     ppUatGridPaneDefn
    ///     ppIFCProductSearch
    ///     ppIFCProductSelection
    ///     ppIFCModel
    ///     ppModelSnapshot
    ///     ppModelSnapshotCategory
    ///     ppTimelineSettings
    ///     ppResourceCurve
    ///     ppRuvPropsPaneDefn
    ///     ppRuvDataPaneDefn
    ///     ppRuvGraphPaneDefn
    ///     ppIFCModelSplitData
    ///     ppIFCModelExtraData
    ///     ppIFCGroupModel
    ///     ppIFCModelFlyPast
    ///     ppSecurityGroup
    ///     ppProjectRights
    ///     ppSiteProgressData
    ///     ppIFCSimulationProfile
    ///     ppIFCObject
    ///     ppIFCSiteObjectData
    ///     ppPortalData
    ///     ppMilestoneAppearance
    ///     ppBookedOutSummary
    ///     ppBookedOutObjectChange
    ///     ppBarchartCalendarPaneDefn
    ///     ppPublishSettings
    ///     ppPbsEntry
    ///     ppViewProjectData
    ///     ppProjectData
    ///     ppUserProjectData
    ///     ppQualityCheck
    ///     ppIFCObjectAction
    ///     ppExtensionObject
    ///     ppTimelineData
    ///     ppMaterial
    ///     ppTaskActivity
    ///     ppTaskActivityTemplate
    ///     ppSummaryTask
    /// </summary>
    public enum ppObjectType {
        /// <summary>
        /// The values are sparse host type codes, not indexes; gaps are deliberate, so new members
        /// must take the host's code and never the next free number.
        /// </summary>
        ppExtensionData = 0,
        ppProjectSummary = 2,
        ppMacrosObject = 3,
        ppBaselineSummary = 4,
        ppCodeLibraryEntry = 6,
        ppBar = 7,
        ppCodeLibrary = 8,
        ppLinkCategory = 10,
        ppCalendar = 11,
        ppException = 12,
        ppWorkPattern = 17,
        ppTaskCompletedSection = 18,
        /// <summary>
        /// Task, milestone, expanded task and hammock task have separate codes, so a check for "is
        /// a task" has to name each kind it accepts.
        /// </summary>
        ppTask = 21,
        ppMilestone = 22,
        ppExpandedTask = 23,
        ppHammockTask = 24,
        ppLink = 25,
        ppTimeUnit = 27,
        ppPaneSet = 28,
        ppNestedPaneSetPaneDefn = 29,
        ppViewDefn = 30,
        /// <summary>
        /// Progress period objects are the kind that can be passed as the progress_period argument
        /// of MarkOverallPercentComplete, as far as the names here show.
        /// </summary>
        ppProgressPeriod = 37,
        ppDateZonePaneDefn = 40,
        ppProjectTreePaneDefn = 42,
        ppBarchartPaneDefn = 45,
        ppHistoDataPaneDefn = 46,
        ppHistoGraphPaneDefn = 47,
        ppGenericPaneDefn = 48,
        ppRavExplorerPaneDefn = 49,
        ppTableDefinition = 58,
        ppSprDataPaneDefn = 59,
        ppSprColumnSelectorPaneDefn = 60,
        ppConsumableResource = 61,
        ppPermanentResource = 62,
        ppPermResourceSkill = 63,
        ppConsumableDemandAllocation = 64,
        ppConsumableScheduledAllocation = 65,
        ppPermanentDemandAllocation = 66,
        ppPermanentScheduledAllocation = 67,
        ppAllocationCompletedSection = 71,
        ppAllocationGroup = 72,
        ppConsumableResourceInGroup = 73,
        ppPermanentResourceInGroup = 74,
        ppCostInGroup = 75,
        ppWorkUnit = 76,
        ppCostCentre = 77,
        ppCostAllocation = 79,
        ppCurrencyUnit = 80,
        ppTextAnnotation = 81,
        ppOleAnnotation = 82,
        ppPictureAnnotation = 83,
        ppBookedOutSet = 84,
        ppBookedObjectStatus = 85,
        ppResourceGraphDefinition = 88,
        ppHistogramReport = 90,
        ppSort = 93,
        ppFieldAccessGroup = 97,
        ppUser = 101,
        ppCostAndIncomeRate = 102,
        ppPrintProfile = 103,
        ppStandardWork = 104,
        ppAnnotationCategory = 106,
        ppFilter = 111,
        ppFilterCriteria = 112,
        ppReport = 136,
        ppReportedObject = 137,
        ppReportedField = 138,
        /// <summary>
        /// TaskBase has a code of its own; comparing an object's type to it does not match Task or
        /// Milestone objects.
        /// </summary>
        ppTaskBase = 149,
        ppCostOrResAllocation = 154,
        ppTabularReport = 160,
        ppTabularReportFormatting = 161,
        ppPublishedData = 167,
        ppCustomTimeUnit = 176,
        ppArchiveInformationSummary = 178,
        ppEmbeddedBorder = 182,
        ppOrphanage = 183,
        ppArchivedChart = 185,
        ppWbsEntry = 190,
        ppHierarchyAppearance = 193,
        ppLobDataPaneDefn = 194,
        ppLobGraphPaneDefn = 195,
        ppViewCategory = 197,
        ppSortCategory = 198,
        ppFilterCategory = 199,
        ppTableDefinitionCategory = 200,
        ppFormula = 201,
        ppFormulaCategory = 203,
        ppUatGridPaneDefn = 207,
        ppIFCProductSearch = 211,
        ppIFCProductSelection = 212,
        ppIFCModel = 215,
        ppModelSnapshot = 218,
        ppModelSnapshotCategory = 219,
        ppTimelineSettings = 221,
        ppResourceCurve = 223,
        ppRuvPropsPaneDefn = 224,
        ppRuvDataPaneDefn = 225,
        ppRuvGraphPaneDefn = 226,
        ppIFCModelSplitData = 227,
        ppIFCModelExtraData = 229,
        ppIFCGroupModel = 231,
        ppIFCModelFlyPast = 235,
        ppSecurityGroup = 236,
        ppProjectRights = 237,
        ppSiteProgressData = 239,
        ppIFCSimulationProfile = 242,
        ppIFCObject = 244,
        ppIFCSiteObjectData = 247,
        ppPortalData = 248,
        ppMilestoneAppearance = 249,
        ppBookedOutSummary = 250,
        ppBookedOutObjectChange = 253,
        ppBarchartCalendarPaneDefn = 260,
        ppPublishSettings = 261,
        ppPbsEntry = 262,
        ppViewProjectData = 264,
        ppProjectData = 265,
        ppUserProjectData = 266,
        ppQualityCheck = 268,
        ppIFCObjectAction = 274,
        ppExtensionObject = 276,
        ppTimelineData = 277,
        ppMaterial = 278,
        ppTaskActivity = 279,
        ppTaskActivityTemplate = 281,
        /// <summary>
        /// This code is far outside the range of the others, so code that sizes arrays or lookup
        /// tables by the largest value would allocate over 15000 entries.
        /// </summary>
        ppSummaryTask = 15000,
    }
}
