using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Syritia.SafetySTUserLibParserImpl
{
    /// <summary>
    /// Class for one safety user library.
    /// </summary>
    internal class UserLibrary
    {
        #region Member Variables

        /// <summary>
        /// Name of this library.
        /// </summary>
        private string libraryName;

        /// <summary>
        /// Path of this library (folder name).
        /// </summary>
        private string libraryPath;

        /// <summary>
        /// List of library entries.
        /// </summary>
        private List<string> fileNameList;

        /// <summary>
        /// List of DataInstanceFile entries.
        /// </summary>
        private List<DataInstanceFile> ditFiles;

        #endregion

        #region Constructors

        public UserLibrary()
        {
            this.fileNameList = new List<string>();
            this.ditFiles = new List<DataInstanceFile>();
        }

        #endregion

        #region Member Functions

        /// <summary>
        /// Copy all library file names from library storage to list of library entries.
        /// </summary>
        /// <returns>True if this has been done.</returns>
        private bool GetAllLibraryFilesFromStorage()
        {
            bool success = false;

            // The storage file name is appended directly, so libraryPath must already end with a
            // path separator, which Load ensures.
            string libraryStorage = this.libraryPath + "tmp.sto";
            LibraryStorage storage = new LibraryStorage();

            // Cleared before opening so a failed open leaves the list empty instead of holding
            // names from the previous library.
            this.fileNameList.Clear();
            // Only entries with the ".DIT" extension are listed.
            if (storage.OpenLibraryStorage(libraryStorage, ".DIT") == true)
            {
                for (int i = 0; i < storage.ElementCount(); i++)
                {
                    this.fileNameList.Add(storage.Element(i));
                }

                success = true;
            }

            return success;
        }

        /// <summary>
        /// Create dit file entry with filename, library var name, and library function info.
        /// </summary>
        /// <returns>True if this has been done.</returns>
        private bool CreateDitFileEntries()
        {
            bool success = false;

            // Cleared so that reusing the instance for another library does not keep the earlier
            // library's files.
            this.ditFiles.Clear();

            foreach (string entry in this.fileNameList)
            {
                DataInstanceFile ditFile = new DataInstanceFile(this.libraryPath + entry);
                // Files that fail to load are skipped silently; the library still loads if at
                // least one file succeeds.
                if (ditFile.LoadFile() == true)
                {
                    this.ditFiles.Add(ditFile);
                }
            }

            if (this.ditFiles.Count > 0)
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Load information from library.lib-file.
        /// </summary>
        /// <param name="nameOfLibrary">Name of user library.</param>
        /// <returns>True, if successfully loaded library.</returns>
        public bool Load(string nameOfLibrary)
        {
            bool success = false;
            if (!string.IsNullOrEmpty(nameOfLibrary))
            {
                this.libraryName = nameOfLibrary;
                // Libraries are resolved relative to the executing assembly's folder, for example
                // "<assembly dir>\plc\FW_LIB\SafeLib\"; the trailing backslash is required by the
                // path concatenations in the helpers.
                this.libraryPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\plc\FW_LIB\" + this.libraryName + @"\";

                // A null or empty name, or a missing folder, returns false without touching the
                // lists, so earlier contents remain until the next successful read.
                if (Directory.Exists(this.libraryPath) == true)
                {
                    if (this.GetAllLibraryFilesFromStorage() == true)
                    {
                        if (this.CreateDitFileEntries() == true)
                        {
                            success = true;
                        }
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Get count of files (dit files) that are stored in the library file.
        /// </summary>
        /// <returns>Count of library files.</returns>
        public int FileCount()
        {
            return this.ditFiles.Count;
        }

        /// <summary>
        /// Get library file at given index.
        /// </summary>
        /// <param name="index">Zero based index.</param>
        /// <returns>DataInstanceFile at given index.</returns>
        public DataInstanceFile LibraryFile(int index)
        {
            DataInstanceFile ditFile = null;
            // An out-of-range index returns null instead of throwing.
            if ((index >= 0) && (index < this.ditFiles.Count))
            {
                ditFile = this.ditFiles[index];
            }

            return ditFile;
        }

        #endregion
    }
}
