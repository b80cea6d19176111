#region CJumpService Namespace
namespace PrjCmp
{
#region CJumpService Imports
using System.Runtime;
using Syritia.ProjectComparerCom;
using SYRITIA;
using Syritia.Components;
using Utl;
using Utl.Win32;
#endregion


#region CJumpService Implementation
public class CJumpService: SyritiaComponent, IJumpService
{
	public CJumpService()
	{		
	}

	/// <summary>
	/// Prefix of links that open an item in the development project; the three slashes leave the
	/// host part empty.
	/// </summary>
	private static string ADEPROJECT = "adeproject:///";
	private static string DOT_POU	 = ".pou";
	/// <summary>
	/// Folder names and extensions are matched as written, with the spaces and case shown.
	/// </summary>
	private static string LOGICAL_ELEMENTS = "Logical Elements";
	private static string POE = "POE";
	private static string DOT_GB = ".gb";

}
#endregion
}
#endregion
