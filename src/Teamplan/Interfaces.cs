namespace Teamplan {
    
    // The host's interfaces that the add-in calls, with only the members it uses.
    public interface IDODLDispatch {
    }
    
    public interface IApplication {
        Project ActiveProject { get; }
    }
    
    public interface Project {
        string Name { get; }
        ProjectSummary ProjectSummary { get; }
        User CurrentUser();
        /// <summary>
        /// The object's type depends on the id: a task, a code library entry and so on.
        /// </summary>
        dynamic ObjectFromID(int id);
        void StartTransaction(string name);
        void EndTransaction();
        string ListOfUDFsAsCommaSeparatedString(ppObjectType objectType);
    }
    
    public interface ProjectSummary {
        string ProjectGuid { get; }
    }
    
    public interface User {
        object CurrentProgressPeriod { get; }
        ppLinkableObjectMergeSections ProgressMergeMode { get; }
    }
    
    public interface CodeLibraryEntry {
        Appearance Appearance { get; }
    }
    
    public interface Appearance {
        int ForegroundFillColourRgb { get; }
        int BackgroundFillColourRgb { get; }
        int Pattern { get; }
    }
}
