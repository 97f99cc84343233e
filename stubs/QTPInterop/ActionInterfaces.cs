// Stand-in for the host's type libraries: the interfaces and enums that the host's COM objects
// expose, declared as plain C# (there is no COM here). The host stand-in (stubs/QTPHost) implements
// them. Each interface that is looked up by IID carries a Guid made for this stand-in.
using System.Runtime.InteropServices;

namespace ActionInterfacesWrapperLib
{
	/// <summary>The test flow: component 0 is the test itself, 1..count-1 its actions.</summary>
	[Guid("d173b051-a5e9-4a4f-a105-2304500449d8")]
	public interface ITestComponentContainer
	{
		void GetComponentCount(ref int count);
		/// <summary>indexOrName is an int index or an action name.</summary>
		void GetComponent(object indexOrName, ref ITestComponent component);
		void GeActiveComponentName(ref string name);
	}

	public interface ITestComponent
	{
		string Name { get; }
		/// <summary>1 for an external (read-only) action.</summary>
		int IsExternal { get; }
	}

	public interface IAction
	{
		/// <summary>The action's composite object manager (ObjectManagerLib.IObjectManager).</summary>
		object ObjectManager { get; }
	}

	public interface IAction3
	{
		/// <summary>The action's repository vpaths, null when it has none.</summary>
		void get_RepositoriesList(ref string[] repositories, ref int count);
		void put_RepositoriesList(string[] repositories, int flags);
	}

	/// <summary>Events of one action.</summary>
	[Guid("575442c4-28de-459e-9f2d-408a6bfe3626")]
	public interface _DTestComponentEvents
	{
		void PreRepositoriesListChanged(string bsActionName);
		void PostRepositoriesListChanged(string bsActionName);
	}

	public enum eActionsErrors
	{
		/// <summary>E_OUTOFMEMORY.</summary>
		TCO_NOT_ENOUGH_MEMORY = unchecked((int)0x8007000E)
	}
}

namespace FlowIfsLib
{
	/// <summary>Events of the test flow about its list of actions.</summary>
	[Guid("04a8e776-4c82-40a5-b8b3-8704e60be1d3")]
	public interface _DActionsEvents
	{
		void ActionAdded(int initiatorId, string bstrNewActionName);
		void ActionRemoved(int initiatorId, string bstrRemovedActionName);
		void ActionRenamed(int initiatorId, string bstrCurActionName, string bstrCurActionNewName);
		void ActionCopied(int initiatorId, string bstrCopiededActionName, string bstrNewActionName);
		void ActiveActionChanged(int initiatorId, string bstrCurActionName);
		void ActionShared(int initiatorId, string bstrSharedActionName, int bSharedUnshared);
		void PreActionRenamed(int initiatorId, string bstrCurActionName, string bstrCurActionNewName);
		void ActionSplited(int initiatorId, string bstrSplitedActionName, string bstrNewActionName, int bNested, int lScriptLine);
		void PreActionRemoved(int initiatorId, string bstrRemovedActionName);
		void MissingActionRemoved(int initiatorId, string bstrRemovedMissingActionName);
	}

	public interface IPersistFileAdv6
	{
		bool IsReadOnly2();
	}
}
