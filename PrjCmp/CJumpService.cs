#region CJumpService Namespace
namespace PrjCmp
{
#region CJumpService Imports
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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

	/// <summary>
	/// The comparer processes started for this engineering program that are still running.
	/// </summary>
	private List<int> comparerProcessIds = new List<int>();

	public override void Initialize()
	{
		ComponentFramework.Terminated += new EventHandler(ComponentFramework_Terminated);
	}

	/// <summary>
	/// Opens the source of a difference: the comparer's
	/// "syritiaproject:///&lt;solution&gt;/&lt;project&gt;/Logical Elements/&lt;Pou&gt;.pou/&lt;worksheet&gt;.fbd#&lt;object id&gt;"
	/// becomes "adeproject:///&lt;project&gt;/POE/&lt;Pou&gt;/&lt;worksheet&gt;.gb#&lt;object id&gt;",
	/// which the engineering program opens.
	/// </summary>
	public void Jump(string destinationUri)
	{
		GetService<IProjectLinkService>().Open(createLink(new Uri(destinationUri)));
	}

	public void RegisterProcessId(int id)
	{
		comparerProcessIds.Add(id);
	}

	public void UnregisterProcessId(int id)
	{
		comparerProcessIds.Remove(id);
	}

	/// <summary>
	/// The solution is left out, as the comparer may have renamed it "(2)"; "Logical Elements" is
	/// the folder POE, a POU folder "X.pou" is the POU X, the last name is the graphical worksheet
	/// (.gb) of the same name. An empty object id names the worksheet itself.
	/// </summary>
	private static string createLink(Uri destination)
	{
		string[] names = Uri.UnescapeDataString(destination.AbsolutePath).Trim('/').Split('/');
		List<string> linkNames = new List<string>();
		for (int i = 1; i < names.Length; i++)
		{
			string name = names[i];
			if (i == names.Length - 1)
				name = Path.GetFileNameWithoutExtension(name) + DOT_GB;
			else if (name == LOGICAL_ELEMENTS)
				name = POE;
			else if (name.EndsWith(DOT_POU, StringComparison.Ordinal))
				name = name.Substring(0, name.Length - DOT_POU.Length);
			linkNames.Add(name);
		}

		string objectId = destination.Fragment.TrimStart('#');
		return ADEPROJECT + string.Join("/", linkNames) + (objectId.Length > 0 ? "#" + objectId : "");
	}

	/// <summary>
	/// Closes the comparers still running when the engineering program ends, since their jumps
	/// would find no one to open them.
	/// </summary>
	private void ComponentFramework_Terminated(object sender, EventArgs e)
	{
		foreach (int id in comparerProcessIds.ToArray())
			Process.GetProcessById(id).CloseMainWindow();
	}

}
#endregion
}
#endregion
