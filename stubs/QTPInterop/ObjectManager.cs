// Stand-in for the host's object manager type libraries (see ActionInterfaces.cs). An object
// manager holds test objects; each is addressed by its full path, Class("Name") steps joined by
// dots, e.g. Window("Login").WinEdit("User").
using System.Runtime.InteropServices;

namespace ObjectManagerLib
{
	[Guid("f0084e44-ad30-408b-a2c4-15b24ae9ed35")]
	public interface IObjectManager
	{
		/// <summary>Removes the object at a full path, with its children.</summary>
		void Remove(object item, object reserved);
		/// <summary>The object at a full path, null when there is none.</summary>
		ITestObject Item(string fullPath);
		/// <summary>
		/// Adds a local object under parentPath ("" = the top) and returns it; throws, with the
		/// reason as its message, for an empty name or one a sibling already has.
		/// </summary>
		ITestObject Add(string parentPath, string className, string name, string[] propertyNames, object[] values);
		/// <summary>Renames a local object; throws, with the reason, as Add does.</summary>
		void Rename(string fullPath, string newName);
	}

	public interface ITestObject
	{
		string Class { get; }
		string Name { get; }
		string FullPath { get; }
		string[] PropertyNames { get; }
		object GetProperty(string name);
		/// <summary>Sets a property of a local object (undoable); adds it when missing.</summary>
		void SetProperty(string name, object value);
	}

	public interface IObjectManager2
	{
		bool Exist2(object testObject, object reserved, int flags);
	}

	public interface IObjectManager4
	{
		bool IsEmpty();
	}

	public interface IObjectManager5
	{
		/// <summary>1 when the object manager cannot be changed.</summary>
		int ReadOnly { get; }
	}

	public interface IObjectManagerEx
	{
		/// <summary>"" (the local objects) followed by the repository vpaths.</summary>
		string[] ListRepositories();
		/// <summary>flags: tagEnumItemsFlags.</summary>
		void EnumItemsInfoEx(int flags, ref IEnumTestObjectInfoEx e);
		void OpenUndoTransaction(ref OMUndoTransaction transaction, string description);
	}

	public enum tagEnumItemsFlags
	{
		/// <summary>The top-level objects.</summary>
		ENUM_TOP_LEVEL = 0,
		/// <summary>Every object, parents before children, once per repository that holds it.</summary>
		ENUM_ALL_LEVELS = 1
	}

	public interface IEnumTestObjectInfoEx
	{
		void Next(uint celt, ref TestObjectSkeletonEx item, ref uint fetched);
	}

	public struct TestObjectSkeletonEx
	{
		/// <summary>The object's class.</summary>
		public string Collection;
		/// <summary>The object's logical name.</summary>
		public string Name;
		/// <summary>1 when the object comes from a shared repository.</summary>
		public int IsShared;
		/// <summary>Full path of the parent, "" for a top-level object.</summary>
		public string Parent;
		/// <summary>Vpath of the repository holding the object, "" for a local one.</summary>
		public string Repository;
	}

	public interface IOleUndoManager
	{
		void Close(OMUndoTransaction transaction, int fCommit);
		int UndoCount { get; }
		int RedoCount { get; }
		/// <summary>Undoes the last change (unit null) or the changes down to unit.</summary>
		void UndoTo(object unit);
		/// <summary>Redoes the last undone change (unit null) or the changes up to unit.</summary>
		void RedoTo(object unit);
	}

	/// <summary>An open undo transaction; see IObjectManagerEx.OpenUndoTransaction.</summary>
	public interface OMUndoTransaction
	{
		string Description { get; }
	}

	/// <summary>Raised by an object manager's undo manager when its stacks change.</summary>
	[Guid("e44dd14c-250a-4def-9ed8-7f8f1768d91b")]
	public interface _IUndoManagerEvents
	{
		void OnChangedUndoStackState(bool bStackEmpty);
		void OnChangedRedoStackState(bool bStackEmpty);
	}

	public interface IObjectManagerClient
	{
		string FullPath { get; }
	}

	public enum tagParamUsage
	{
		paramUsageIn
	}
}

namespace ObjectManagersManagerLib
{
	public interface IOMManagerServices
	{
		/// <summary>Contained object manager index: 0 = the local one, then one per repository.</summary>
		object ObtainContainedOM(int index);
	}
}
