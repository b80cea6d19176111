/*
 * Manages the solution lifecycle: opening, creating, saving as and closing solutions. It also
 * keeps a recent-file list, a default projects path, registered file extensions, and templates
 * both keyed by string and as a sequence.
 */
namespace Syritia.ToolMediatorSupport
{
    using System.Collections.Generic;

    using Syritia.Project;

    public interface IProjectHelperService
    {
        IList<string> RecentSolutionFileList { get; }

        IDictionary<string, ISolutionTemplate> SolutionTemplates { get; }

        void LoadSolutionTemplates();

        void AddFileExtension(string fileExtension, string storageType, string displayName);

        string DefaultProjectsPath { get; set; }

        /// <summary>
        /// OpenSolution and CreateNewSolution each have a parameterless overload. The Reference
        /// variants need an explicit file name, and CreateNewSolutionReference also needs a
        /// template solution.
        /// </summary>
        bool OpenSolution();

        bool OpenSolution(string fileName);

        bool OpenSolutionReference(string fileName);

        bool CloseActiveSolution();

        bool SaveActiveSolutionAs();

        bool SaveSolutionAs(ISolution sourceSolution, string fileName);

        bool CreateNewSolution();

        bool CreateNewSolution(ISolution templateSolution);

        bool CreateNewSolutionReference(ISolution templateSolution, string fileName);

        /// <summary>
        /// A separate ISolutionTemplate sequence, next to the keyed SolutionTemplates dictionary.
        /// </summary>
        IEnumerable<ISolutionTemplate> NewProjectSolutionTemplates { get; }
    }
}
