/*
 * Loads one data-instance file through the host's storage-access service and turns it into a
 * header record and a list of variable records. LoadFile clears earlier state, then runs three
 * stages in order, each only if the one before succeeded: GetFileContent splits the text into
 * header and variable lines, FillHeader parses the "name: value" header columns, and FillVariables
 * reads variables in fixed groups of six lines. All three stages work on the instance's lists and
 * header struct, so they must run in that order. The file only counts as loaded when the parsed
 * variable count equals the header's QVE value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Syritia.ST.AFIntegration;
using Syritia.Utilities;

namespace Syritia.SafetySTUserLibParserImpl
{
	/// <summary>
	/// Stores content of Ditfile
	/// </summary>
	internal class DataInstanceFile
	{
		/// <summary>
		/// Set once by the constructor and never null or empty, so GetFileContent's emptiness check
		/// cannot fail afterwards.
		/// </summary>
		private string fileName;
		/// <summary>
		/// A struct held in a field, so its members are assigned in place (including TryParse out
		/// targets); InitHeader resets it before each load.
		/// </summary>
		private ditHeader fileHeader;
		/// <summary>
		/// Lines up to and including the first line that contains "*)", plus any later lines
		/// containing "*)"; FillHeader reads it.
		/// </summary>
		private List<string> contentHeader;
		/// <summary>
		/// Lines after the first "*)" line that do not themselves contain "*)"; FillVariables
		/// consumes them six at a time.
		/// </summary>
		private List<string> contentVariables;
		/// <summary>
		/// Records that passed FillVariables' checks; the same list instance is handed out by
		/// Variables.
		/// </summary>
		private List<ditVariable> fileVariables;

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="ditFileName"></param>
		public DataInstanceFile(string ditFileName)
		{
			// An empty name also raises ArgumentNullException; nothing is read here, because
			// reading happens only in LoadFile.
			if (!string.IsNullOrEmpty(ditFileName))
			{
				fileName = ditFileName;
				InitHeader();
				contentHeader = new List<string>();
				contentVariables = new List<string>();
				fileVariables = new List<ditVariable>();
			}
			else
				throw new ArgumentNullException("ditFileName");
		}

		/// <summary>
		/// Clear header
		/// </summary>
		private void InitHeader()
		{
			fileHeader.Type = ditType.Unknown;
			fileHeader.FbName = String.Empty;
			fileHeader.IsFirmware = false;
			fileHeader.InstanceNumber = 0;
			fileHeader.SourceLabelCount = 0;
			fileHeader.VariableCount = 0;
			fileHeader.VariableCountLastCompile = 0;
			fileHeader.ParameterCount = 0;
			fileHeader.FunctionBlockInstanceCount = 0;
		}

		/// <summary>
		/// Clear variable
		/// </summary>
		/// <param name="currentVariable"></param>
		private static void InitDitVariable(ref ditVariable currentVariable)
		{
			// Taken by ref so the caller's local record is reset; this stops fields that one
			// record leaves unset from carrying values over from the record before.
			currentVariable.Name = String.Empty;
			currentVariable.Handle = 0;
			currentVariable.Block = VariableBlock.Unknown;
			currentVariable.DataTypeHandle = String.Empty;
			currentVariable.DataType = String.Empty;
			currentVariable.Address = String.Empty;
			currentVariable.Flags = String.Empty;
			currentVariable.InitialValue = String.Empty;
			currentVariable.FirmwareString = String.Empty;
		}

		/// <summary>
		/// Fill contentHeader and contentVariables List<string> with line read in *.dit file
		/// </summary>
		/// <returns></returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private bool GetFileContent()
		{
			// Stays false when the host service is missing, CanAccess refuses read-only access,
			// the handle is not positive, or either section ends up empty.
			bool returnValue = false;

			if (!String.IsNullOrEmpty(fileName))
			{
				// Try to Open file
				IUtilityStorageAccess fileAccess = AFHost.GetService(typeof(IUtilityStorageAccess)) as IUtilityStorageAccess;
				if (fileAccess != null && fileAccess.CanAccess(fileName, AccessMode.ReadOnly))
				{
					// The handle is closed in the finally block below, whatever the read does.
					int hFile = fileAccess.Open(fileName, 0, AccessMode.ReadOnly);
					try
					{
						if (hFile > 0)
						{

							// Read file
							uint length = (uint) fileAccess.GetLength(hFile);
							string content = String.Empty;
							try 
							{
								if (fileAccess.Read(hFile, out content, length + 1) > 0)
								{
									// Split lines
									string[] delimiter = { "\r\n" };
									// Splits only on CRLF and keeps empty entries, so blank lines
									// still take up a slot in FillVariables' six-line groups, and
									// a text ending in CRLF yields a final empty line.
									string[] contentLine = content.Split(delimiter, StringSplitOptions.None);

									// Fill List
									bool isVariableContent = false;
									// Example: rows "T: ...", "(* end *)", "a", "b" give header
									// ["T: ...", "(* end *)"] and variables ["a", "b"].
									foreach (string currentRow in contentLine)
									{
										if (currentRow.IndexOf("*)", StringComparison.Ordinal) == -1)
										{
											if (isVariableContent == false)
												contentHeader.Add(currentRow);
											else
												contentVariables.Add(currentRow);
										}
										else
										{
											isVariableContent = true;
											contentHeader.Add(currentRow);
										}
									}
								}
							}
							catch (Exception) {} // we cannot do anything, stream is empty also return false

							// Both sections are required, so a file with no lines after its first
							// "*)" line fails to load.
							if (contentHeader.Count > 0 && contentVariables.Count > 0)
								returnValue = true;
						}
					}
					finally
					{
						fileAccess.Close(hFile);
					}
				}
			}
			return returnValue;
		}
		
		/// <summary>
		/// Convert dit type to enum type
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private static ditType DitNameToDitType(string type)
		{
			// Matches are case-insensitive through invariant upper-casing, so "function_block"
			// gives FunctionBlock; null, empty or unlisted text gives Unknown, which FillHeader
			// treats as an error.
			ditType returnValue = ditType.Unknown;

			if (!string.IsNullOrEmpty(type))
			{
				switch (type.ToUpper(CultureInfo.InvariantCulture))
				{
					case "PROGRAM":
						returnValue = ditType.Program;
						break;
					case "FUNCTION":
						returnValue = ditType.Function;
						break;
					case "FUNCTION_BLOCK":
						returnValue = ditType.FunctionBlock;
						break;
					case "CONFIGURATION":
						returnValue = ditType.Configuration;
						break;
					case "NETWORK":
						returnValue = ditType.Network;
						break;
					case "RESOURCE":
						returnValue = ditType.Resource;
						break;
					default:
						returnValue = ditType.Unknown;
						break;
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Convert block name to enum type
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private static VariableBlock BlockNameToBlockType(string type)
		{
			// Case-insensitive like DitNameToDitType; Unknown makes FillVariables reject the
			// record.
			VariableBlock returnValue = VariableBlock.Unknown;

			if (!string.IsNullOrEmpty(type))
			{
				switch (type.ToUpper(CultureInfo.InvariantCulture))
				{
					case "VAR":
						returnValue = VariableBlock.Var;
						break;
					case "VAR_EXTERNAL":
						returnValue = VariableBlock.VarExternal;
						break;
					case "VAR_GLOBAL":
						returnValue = VariableBlock.VarGlobal;
						break;
					case "VAR_IN_OUT":
						returnValue = VariableBlock.VarInOut;
						break;
					case "VAR_INPUT":
						returnValue = VariableBlock.VarInput;
						break;
					case "VAR_OUTPUT":
						returnValue = VariableBlock.VarOutput;
						break;
					default:
						returnValue = VariableBlock.Unknown;
						break;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Find data type of variable
		/// </summary>
		/// <param name="dataTypeHandle"></param>
		/// <returns></returns>
		private static string DataTypeHandleToDataType(string dataTypeHandle)
		{
			// Returns "UNDEFINED" when no tag is found or a numeric value does not parse.
			string returnValue = "UNDEFINED";

			// find beginning of data type (value)
			int indexOfDataType = -1;
			bool isStringvalue = false;
			if (!string.IsNullOrEmpty(dataTypeHandle))
			{
				// Tags are tried in order: @TYP: and @FB: carry a number that is looked up in
				// DataType, while @FBBYNAME: and @FUBYNAME: carry a name that is returned as
				// written.
				indexOfDataType = dataTypeHandle.IndexOf("@TYP:", StringComparison.OrdinalIgnoreCase);
				if (indexOfDataType == -1)
				{
					indexOfDataType = dataTypeHandle.IndexOf("@FB:", StringComparison.OrdinalIgnoreCase);
					if (indexOfDataType == -1)
					{
						indexOfDataType = dataTypeHandle.IndexOf("@FBBYNAME:", StringComparison.OrdinalIgnoreCase);
						if (indexOfDataType == -1)
						{
							indexOfDataType = dataTypeHandle.IndexOf("@FUBYNAME:", StringComparison.OrdinalIgnoreCase);
							if (indexOfDataType != -1)
								isStringvalue = true;
						}
						else isStringvalue = true;
					}
				}
				if (indexOfDataType > -1)
				{
					//get data type value
					string dataTypestring = dataTypeHandle.Substring(dataTypeHandle.IndexOf(":", StringComparison.OrdinalIgnoreCase) + 1).Trim();
					int dataType = 0;
					if (isStringvalue == true)
						returnValue = dataTypestring;
					else if (Int32.TryParse(dataTypestring, out dataType))
						returnValue = Enum.GetName(typeof(DataType), dataType);
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Extract column name from current row
		/// </summary>
		/// <param name="currentRow"></param>
		/// <returns></returns>
		private static string GetColumnName(string currentRow)
		{
			// Text before the first colon; empty for null, for a row with no colon, or for a row
			// that starts with a colon.
			string returnValue = String.Empty;
			if (currentRow != null)
			{
				int index = currentRow.IndexOf(":", StringComparison.OrdinalIgnoreCase);
				if (index > 0)
					returnValue = currentRow.Substring(0, index);
			}
			return returnValue;
		}

		/// <summary>
		/// extract column value from current row. 
		/// </summary>
		/// <param name="currentRow"></param>
		/// <param name="columnType"></param>
		/// <returns></returns>
		private static string GetColumnValue(string currentRow, ColumnType columnType)
		{
			string returnValue = String.Empty;
			// currentRow is not checked for null; FillHeader only passes rows taken from the split
			// file text.
			int columnStart = currentRow.IndexOf(":", StringComparison.OrdinalIgnoreCase);
			if (columnStart > 0)
			{
				returnValue = currentRow.Substring(columnStart + 1);

				// Remove datatype section except if the column is 'firware'
				string[] datatype = { " " };
				// Splits on spaces only, so a tab stays inside its token.
				string[] datatypevalue = returnValue.Split(datatype, StringSplitOptions.RemoveEmptyEntries);
				switch (columnType)
				{
					// "T: FUNCTION_BLOCK Pump" gives "Pump" here and "FUNCTION_BLOCK" for Type.
					// With a single token, the whole untrimmed remainder is returned.
					case ColumnType.Name:
						if (datatypevalue.Length > 1)
							returnValue = datatypevalue[1].Trim();
						break;
					// Needs at least two space-separated tokens: "FW: NO\tx y" gives "NO", while
					// "FW: YES" leaves " YES" with its leading space, which FillHeader rejects.
					case ColumnType.Firmware:
						if (datatypevalue.Length > 1)
							returnValue = datatypevalue[0].Trim().Split('\t')[0];
						break;
					// "QVE: 12" gives "12".
					default:
						if (datatypevalue.Length > 0)
							returnValue = datatypevalue[0].Trim();
						break;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// fill Header structure with content previously read
		/// </summary>
		/// <returns></returns>
		private bool FillHeader()
				{
					// Returns false for an empty header, for a T row with an unknown type or no
					// name, for an FW value other than YES or NO, and for a count column that is
					// empty or not an unsigned integer.
					bool returnValue = true;

					if (contentHeader.Count > 0)
					{
						foreach (string currentRow in contentHeader)
						{
							// Lines that contain "(*" but not "*)" are skipped. The first line
							// with "*)" ends parsing, so header lines placed after it are never
							// read.
							if (currentRow.IndexOf("(*", StringComparison.Ordinal) == -1
								&& currentRow.IndexOf("*)", StringComparison.Ordinal) == -1)
							{
								string columnName = GetColumnName(currentRow);
							// Column names the switch does not list are ignored; a repeated column
							// overwrites the earlier value.
							switch (columnName.ToUpper(CultureInfo.InvariantCulture))
								{
									case "T":
										ditType type = DitNameToDitType(GetColumnValue(currentRow, ColumnType.Type));
										if (type != ditType.Unknown)
											fileHeader.Type = type;
										else
											returnValue = false;
										// The name comes from the same T row as the type, as its
										// second space-separated token.
										string name = GetColumnValue(currentRow, ColumnType.Name);
										if (!string.IsNullOrEmpty(name))
											fileHeader.FbName = name;
										else
											returnValue = false;
										break;

									case "FW":
										string fw = GetColumnValue(currentRow, ColumnType.Firmware);
										if (fw.ToUpper(CultureInfo.InvariantCulture) == "YES")
											fileHeader.IsFirmware = true;
										else if (fw.ToUpper(CultureInfo.InvariantCulture) == "NO")
											fileHeader.IsFirmware = false;
										else
											returnValue = false;
										break;

									case "CI#":
										string ciValue = GetColumnValue(currentRow, ColumnType.InstanceNumber);
										if (!string.IsNullOrEmpty(ciValue))
										{
											// TryParse writes straight into the header field and
											// leaves it at 0 when parsing fails.
											if (!UInt32.TryParse(ciValue, out fileHeader.InstanceNumber))
												returnValue = false;
										}
										else
											returnValue = false;
										break;

									case "QSL":
										string qslValue = GetColumnValue(currentRow, ColumnType.SourceLabelCount);
										if (!string.IsNullOrEmpty(qslValue))
										{
											if (!UInt32.TryParse(qslValue, out fileHeader.SourceLabelCount))
												returnValue = false;
										}
										else
											returnValue = false;
										break;

									case "QVE":
										string qveValue = GetColumnValue(currentRow, ColumnType.VariableCount);
										if (!string.IsNullOrEmpty(qveValue))
										{
											// This count is what FillVariables compares its result
											// against.
											if (!UInt32.TryParse(qveValue, out fileHeader.VariableCount))
												returnValue = false;
										}
										else
											returnValue = false;
										break;

									case "QPAR":
										string qparValue = GetColumnValue(currentRow, ColumnType.ParameterCount);
										if (!string.IsNullOrEmpty(qparValue))
										{
											if (!UInt32.TryParse(qparValue, out fileHeader.ParameterCount))
												returnValue = false;
										}
										else
											returnValue = false;
										break;

									case "QFBI":
										string qfbiValue = GetColumnValue(currentRow, ColumnType.FbInstanceCount);
										if (!string.IsNullOrEmpty(qfbiValue))
										{
											if (!UInt32.TryParse(qfbiValue, out fileHeader.FunctionBlockInstanceCount))
												returnValue = false;
										}
										else
											returnValue = false;
										break;
								}
							}
							else if (currentRow.IndexOf("*)", StringComparison.Ordinal) > -1)
								break; // end of file
							// Parsing stops at the first error, so later header fields keep their
							// reset values.
							if (returnValue == false)
								break; //stop process as soon as an error is found
						}
					}
					else
						returnValue = false;
					return returnValue;
				}

		/// <summary>
		/// fill Variables structure with content previously read
		/// </summary>
		/// <returns></returns>
		private bool FillVariables()
		{
					// Reads records as groups of six lines: a skipped line, fields, address,
					// initial value, a skipped line, firmware string. A trailing group shorter
					// than six lines is dropped, and rejected records are left out, so either case
					// breaks the final count match.
					bool returnValue = false;

					// Search in DIT file before variable section
					byte step = 1;
					bool variableState = true;
					// ditVariable is a struct, so Add stores a copy and the later reset does not
					// change stored records.
					ditVariable currentVariable= new ditVariable();
					string currentRow = string.Empty;
					foreach (string content in contentVariables)
					{
						currentRow = content.Trim();
						switch (step)
						{
							// The group's first line is never looked at; this relies on
							// contentVariables starting exactly at a group boundary.
							case 1:
								step += 1;
								break;
	
							case 2:
								if (!string.IsNullOrEmpty(currentRow))
								{
									// decode name and handle
									string[] separator = { "\t" };
									// Empty entries are removed, so fields are counted by their
									// text: "Pump\t\t7\tVAR\t@TYP:1" still gives name, handle,
									// block and type. With fewer than four fields, the missing
									// ones keep their reset values and the record is not rejected.
									string[] variableRow = currentRow.Split(separator, StringSplitOptions.RemoveEmptyEntries);
									byte halfStep = 1;
									string value = string.Empty;
									foreach (string element in variableRow)
									{
										value = element.Trim();
										switch (halfStep)
										{
											case 1:
												if (!string.IsNullOrEmpty(value))
													currentVariable.Name = value;
												else
													variableState = false;
												halfStep += 1;
												break;
	
											case 2:
												if (!string.IsNullOrEmpty(value))
												{
													if (!Int32.TryParse(value, out currentVariable.Handle))
														variableState = false;
												}
												else
													variableState = false;
												halfStep += 1;
												break;

											case 3:
												if (!string.IsNullOrEmpty(value))
												{
													currentVariable.Block = BlockNameToBlockType(value);
													if (currentVariable.Block == VariableBlock.Unknown)
														variableState = false;
												}
												else
													variableState = false;
												halfStep += 1;
												break;

											case 4:
												if (!string.IsNullOrEmpty(value))
												{
													currentVariable.DataTypeHandle = value;
													currentVariable.DataType = DataTypeHandleToDataType(value);
												}
												else
													variableState = false;
												halfStep += 1;
												break;

											// A fifth field only resets the counter, so a sixth
											// field would be read as a name.
											default:
												halfStep = 1;
												break;
										}
									}
								}
								else
									variableState = false;
								step += 1;
								break;
	
							case 3:
								if (!string.IsNullOrEmpty(currentRow))
								{
									// decode address
									string[] separator = { "\t" };
									// Empty entries are kept here, so positions hold: "A\t\tF"
									// gives address "A" and flags "F".
									string[] addressRow = currentRow.Split(separator, StringSplitOptions.None);
									byte halfStep = 1;
									string value = string.Empty;
									foreach (string element in addressRow)
									{
										value = element.Trim();
										switch (halfStep)
										{
											case 1:
												currentVariable.Address = value;
												halfStep += 1;
												break;
	
											case 2: // create diag
												halfStep += 1;
												break;
	
											case 3: // decode flag
												currentVariable.Flags = value;
												halfStep += 1;
												break;

											default:
												halfStep = 1;
												break;
										}
									}
								}
								// An empty address line does not reject the record.
								step += 1;
								break;
	
							case 4:
								if (!string.IsNullOrEmpty(currentRow))
									currentVariable.InitialValue = currentRow; // decode initial value
								step += 1;
								break;
	
							case 5:
								// decode unknown
								step += 1;
								break;
	
							// The sixth line ends the record: it is stored only if no field check
							// failed, then the step counter returns to 1.
							case 6:
								if (!string.IsNullOrEmpty(currentRow))
									currentVariable.FirmwareString = currentRow; // decode firmware writeback string
	
								// enreg variable
								if (variableState)
									fileVariables.Add(currentVariable);
	
								// reset step
								step = 1;
	
								// reset current variable
								InitDitVariable(ref currentVariable);
								// Cleared so that a rejected record does not cause the next one to
								// be dropped too.
								variableState = true;
								break;
						}
					}
	
					// Check variable number
					if (fileHeader.VariableCount == fileVariables.Count)
						returnValue = true;
					
					// return evaluation
					return returnValue;
		}

		#region Access

		/// <summary>
		/// Returns the internal list itself; the next LoadFile clears the same instance that
		/// callers may still hold.
		/// </summary>
		public List<ditVariable> Variables
		{ 
			get 
			{ 
				return fileVariables; 
			}
		}
		
		/// <summary>
		/// Unknown until a header with a valid T row has been parsed.
		/// </summary>
		public ditType FbType
		{ 
			get 
			{ 
				return fileHeader.Type; 
			}
		}

		public string FbName
		{ 
			get 
			{ 
				return fileHeader.FbName; 
			}
		}

		/// <summary>
		/// Can be called again: earlier results are cleared first. Because &amp;&amp;
		/// short-circuits, a failing stage leaves the later stages' data empty while keeping what
		/// earlier stages filled.
		/// </summary>
		public bool LoadFile()
		{
			bool returnValue = false;
			
			// Clean internal reference
			InitHeader();
			// Needed because GetFileContent only appends to these lists.
			contentHeader.Clear();
			contentVariables.Clear();
			fileVariables.Clear();
			
			// read DIT file in internal memory
			if (GetFileContent() && FillHeader() && FillVariables() == true)
				returnValue = true;
			
			// Return evaluation
			return returnValue;
		}

		#endregion

		#region Data structure

		/// <summary>
		/// header part of dit file
		/// </summary>
		private struct ditHeader
		{
			/// <summary>
			/// Filled from the T row and never left at Unknown after a successful FillHeader.
			/// </summary>
			public ditType Type;
			public string FbName;
			public bool IsFirmware;
			public UInt32 InstanceNumber;
			public UInt32 SourceLabelCount;
			/// <summary>
			/// Must equal the number of accepted variables for LoadFile to succeed.
			/// </summary>
			public UInt32 VariableCount;
			public UInt32 VariableCountLastCompile;
			public UInt32 ParameterCount;
			public UInt32 FunctionBlockInstanceCount;
		}

		/// <summary>
		/// variable element of dit file
		/// </summary>
		public struct ditVariable
		{
			/// <summary>
			/// Name, Handle, Block and DataTypeHandle come from the second line of a group, Address
			/// and Flags from the third.
			/// </summary>
			public string Name;
			public int Handle;
			public VariableBlock Block;
			public string DataTypeHandle;
			/// <summary>
			/// Text derived from DataTypeHandle by DataTypeHandleToDataType, so it can be a
			/// DataType name, a raw type name or "UNDEFINED".
			/// </summary>
			public string DataType;
			public string Address;
			public string Flags;
			public string InitialValue;
			public string FirmwareString;
		}
		#endregion
		
		#region Enumeration management

		/// <summary>
		/// ditType enumerator equivalent of dit file type
		/// </summary>
		public enum ditType
		{
			/// <summary>
			/// Unknown is the default (0) value and signals an unrecognised T value.
			/// </summary>
			Unknown,
			Program,
			Function,
			FunctionBlock,
			Configuration,
			Network,
			Resource
		}

		/// <summary>
		/// Variable block type
		/// </summary>
		public enum VariableBlock
		{
			/// <summary>
			/// Unknown is what BlockNameToBlockType returns for unlisted text, and it makes
			/// FillVariables reject the record.
			/// </summary>
			Unknown, 
			Var, 
			VarInput, 
			VarOutput, 
			VarInOut, 
			VarExternal, 
			VarGlobal
		}

		/// <summary>
		/// DIT File Column type
		/// </summary>
		private enum ColumnType
		{
			/// <summary>
			/// Only Name and Firmware change how GetColumnValue extracts a value; every other
			/// member takes the first token.
			/// </summary>
			Unknown,
			Type,
			Name,
			Firmware,
			InstanceNumber,
			SourceLabelCount,
			VariableCount,
			VariableCountLastCompile,
			ParameterCount,
			FbInstanceCount
		}

		/// <summary>
		/// Data Type, equivalent table here below
		/// </summary>
		private enum DataType
		{
			UNDEFINED = 0,
			BOOL = 1,
			SINT = 2, 
			INT = 3, 
			DINT = 4, 
			LINT = 5, 
			USINT = 6, 
			USHORT = 7,
			UDINT = 8, 
			ULINT = 9, 
			REAL = 10, 
			LREAL = 11, 
			TIME = 12, 
			DATE = 13, 
			TIME_OF_DAY = 14, 
			DATE_AND_TIME = 15, 
			STRING = 16, 
			BYTE = 17, 
			WORD = 18, 
			DWORD = 19, 
			LWORD = 20, 
			FB = 21, 
			WEIGHT = 22,
			DEVICE = 23,  
			ANY = 24,  
			ANY_NUM = 25, 
			ANY_REAL = 26, 
			ANY_INT = 27, 
			ANY_BIT = 28, 
			ANY_DATE = 29, 
			ELEMENTARY = 30, 
			BOOL8 = 31, 
			POINTER_TO_STRING = 32, 
			DESCRIPTOR = 33, 
			NUMERAL = 34,
			ANALOG = 40, 
			SAFEBOOL = 43, 
			SAFEBOOL8 = 44, 
			SAFEBYTE = 45, 
			SAFEWORD = 46, 
			SAFEDWORD = 47, 
			SAFEINT = 48, 
			SAFETIME = 49,
			ANY_SAFENUM = 50, 
			ANY_SAFEINT = 51, 
			ANY_SAFE_BIT = 52, 
			SAFEELEMENTARY = 53, 
			SAFENUMERAL = 54, 
			ANY_BOOL = 55, 
			SAFESINT = 56, 
			SAFEUSINT = 57, 
			SAFEUINT = 58, 
			SAFEDINT = 59, 
			SAFEUDINT = 60,
			SAFEANALOG = 61,
			DESCRIPTOR2 = 100,
			ANY_SINT = 101,
			ANY_SINT_OR_ANY_REAL = 102,
			ANY_BIT_OR_ANY_SAFEBIT = 103,
			ELEMENTARY_OR_SAFEELEMENTARY = 104,
		}

		#endregion
	}
}
