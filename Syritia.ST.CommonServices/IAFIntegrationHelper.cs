using System.IO;

namespace Syritia.ST.CommonServices
{
    /// <summary>
    /// The safety editor's access to the engineering program's services.
    /// </summary>
    public interface IAFIntegrationHelper
    {
        /// <summary>
        /// Null when the program has no solution manager.
        /// </summary>
        ISolutionManager SolutionManager { get; }

        IGraphicDataConverter GraphicDataConverter { get; }
    }

    /// <summary>
    /// The solutions of the engineering program as the safety editor sees them. Nodes are added
    /// as copies of the nodes of the template solution opened under "TemplateSolutionNodes".
    /// </summary>
    public interface ISolutionManager
    {
        /// <summary>
        /// The file of the active solution, or "".
        /// </summary>
        string ActiveSolutionPath { get; }

        /// <summary>
        /// Opens a solution read-only under a key.
        /// </summary>
        bool OpenTemplateSolution(string solutionKey, string fileName);

        bool IsSolutionOpen();

        /// <summary>
        /// Saves and closes the active solution and makes a .plcproj file the active solution; a
        /// read-only file is refused with a message.
        /// </summary>
        bool OpenSolution(string fileName, FileAccess fileAccess);

        bool CloseActiveSolution();

        bool SaveActiveSolution();

        /// <summary>
        /// Copies the active solution to a file; the copy's project takes the file's name.
        /// </summary>
        bool SaveSolutionAs(string fileName, bool reopenSolution);

        /// <summary>
        /// The node at a path below the project, e.g. "/Logical Elements/Main.pou", or null.
        /// </summary>
        IContentNode GetContentNodeByPath(string nodePath);

        /// <summary>
        /// Copies the template's POU of a kind with a code worksheet of a language (".st") below
        /// a node.
        /// </summary>
        IContentNode AddPouContentNode(string pouKind, string pouLanguage, IContentNode parentNode);

        IContentNode AddCodeWorksheetContentNode(string language, IContentNode targetNode);

        IContentNode AddFirmwareLibraryContentNode(string libraryName, IContentNode parentNode);
    }

    /// <summary>
    /// A node of the active solution.
    /// </summary>
    public interface IContentNode
    {
        string Name { get; set; }

        /// <summary>
        /// The stored content as text.
        /// </summary>
        string Content { get; set; }

        string UriPath { get; }

        void Delete();

        void DeleteAllChildren();
    }

    /// <summary>
    /// Converts graphic worksheet files between the formats of the editor generations.
    /// </summary>
    public interface IGraphicDataConverter
    {
        /// <summary>
        /// The FBD body of a version 2 file in the layout of version 1, or "" for a missing file.
        /// </summary>
        string ConvertFbdData(string sourceFileName);
    }
}
