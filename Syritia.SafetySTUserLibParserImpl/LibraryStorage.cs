using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Syritia.ST.AFIntegration;
using Syritia.Utilities;

namespace Syritia.SafetySTUserLibParserImpl
{
	/// <summary>
	/// Used by Library project for :
	/// 1: Open library storage file and read content
	/// 2: Fill Ditfile list with dit files available in library
	/// </summary>
	internal class LibraryStorage
	{
		/// <summary>
		/// Holds full paths of matching streams, joined with backslashes from the root storage.
		/// </summary>
		private readonly List<string> storageFileList;

		/// <summary>
		/// Ctor
		/// </summary>
		public LibraryStorage()
		{
			storageFileList = new List<string>();
		}

		/// <summary>
		/// Scan recursively storage to find all Dit file
		/// </summary>
		/// <param name="currentStorage"></param>
		/// <param name="storagePath"></param>
		/// <param name="fileFilter"></param>
		/// <returns></returns>
		private bool ScanSubStorage(IStorage currentStorage, string storagePath, string fileFilter)
		{
			bool returnValue = false;

			if (currentStorage != null && fileFilter != null)
			{
				// Browse information in storage
				System.Runtime.InteropServices.ComTypes.STATSTG[] statStorage = new System.Runtime.InteropServices.ComTypes.STATSTG[1];
				uint fetched = 0;
				IEnumSTATSTG contentEnumerator = null;
				string newStoragePath = string.Empty;
				currentStorage.Stat(out statStorage[0], 0);
				currentStorage.EnumElements(0, IntPtr.Zero, 0, out contentEnumerator);
				try
				{
					// Each call fetches at most one element into statStorage[0]; a result of 1 means
					// no more elements.
					uint nextResult = contentEnumerator.Next(1, statStorage, out fetched);
					if (nextResult == 0)
					{
						// The loop runs only while Next keeps returning 0 or any value other than 1;
						// an error code other than 1 would repeat the last element.
						while (nextResult != 1)
						{
							System.Runtime.InteropServices.ComTypes.STATSTG currentSubStat = statStorage[0];

							// Beginning of next storage path
							if (string.IsNullOrEmpty(storagePath))
								newStoragePath = currentSubStat.pwcsName;
							else
								newStoragePath = storagePath + "\\" + currentSubStat.pwcsName;

							if (currentSubStat.type == 1) // 1 = STGTY_STORAGE, 2 = STGTY_STREAM, 3 = STGTY_LOCKBYTES, 4 = STGTY_PROPERTY
							{
								// This element is a storage, extract storage to exploit it
								IStorage subStorage;
								// Opened by its own name: the call is made on the current storage.
								currentStorage.OpenStorage(currentSubStat.pwcsName, null, (uint)(STGM.READ | STGM.SHARE_EXCLUSIVE), IntPtr.Zero, 0, out subStorage);
								try
								{
									// Recursively scan sub storage
									returnValue = ScanSubStorage(subStorage, newStoragePath, fileFilter);
								}
								finally
								{
									// mandatory to close storage
									Marshal.FinalReleaseComObject(subStorage);
								}
							}

							// This element is not a storage
							else
							{
								// We've got an element with filter applied
								if (!string.IsNullOrEmpty(fileFilter))
								{
									// is our dit file ?
									if (newStoragePath.IndexOf(fileFilter, StringComparison.OrdinalIgnoreCase) > -1)
										storageFileList.Add(newStoragePath);
								}

								// no filter is applied, we add anyway
								else
									storageFileList.Add(newStoragePath);
							}

							// get next one
							nextResult = contentEnumerator.Next(1, statStorage, out fetched);
						}
					}
				}
				finally
				{
					if (contentEnumerator != null) 
						Marshal.FinalReleaseComObject(contentEnumerator);
				}

				// scan result
				if (storageFileList.Count > 0)
					returnValue = true;
			}
			return returnValue;
		}

		/// <summary>
		/// Iitialize library storage file handling with user lib storage
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="fileFilter"></param>
		/// <returns></returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public bool OpenLibraryStorage(string fileName, string fileFilter)
		{
			bool returnValue = false;

			if (!string.IsNullOrEmpty(fileName) && fileFilter != null)
			{
				// Clear storage file list
				storageFileList.Clear();

				// Scan storage file
				IUtilityStorageAccess libraryStorageAccess = AFHost.GetService(typeof(IUtilityStorageAccess)) as IUtilityStorageAccess;
				if (libraryStorageAccess != null)
				{
					try
					{
						// is storage file exists ?
						if (libraryStorageAccess.IsStorageFile(fileName))
						{
							// open storage file
							IStorage libStorage = libraryStorageAccess.OpenStorage(fileName, null, STGM.READ | STGM.SHARE_EXCLUSIVE);

							// is sucess ?
							if (libStorage != null)
							{
								try
								{

									// Scan storage file content
									returnValue = ScanSubStorage(libStorage, "", fileFilter);
								}
								catch (Exception) 
								{
									//it is not possible to parse the library file ==> it is not a library file
								}
								finally
								{
									// do not forget to release storage file
									Marshal.FinalReleaseComObject(libStorage);
								}
							}
						}

					}
					catch (Exception) 
					{
						//it is not possible to open the library file
					}
				}
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// return number of library file in this storage
		/// </summary>
		/// <returns></returns>
		public int ElementCount()
		{
			return storageFileList.Count;
		}

		/// <summary>
		/// return file at giver index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string Element(int index)
		{
			string returnValue = string.Empty;

			// An index out of range returns an empty string, not an exception.
			if (index >= 0 && index < storageFileList.Count)
				returnValue = storageFileList[index];

			return returnValue;
		}
	}
}
