// Stand-in for the host's smaller type libraries (see ActionInterfaces.cs).
using System;
using System.Runtime.InteropServices;

namespace AddinManagerLib
{
	[Guid("af7bb7cb-1b6b-4f34-ad3b-c0642ad4f1a9")]
	public interface IAddInMgrObj
	{
		/// <summary>A bit set of tagAddInStatus for the named add-in.</summary>
		int get_AddInInfo(string addInName);
	}

	[Flags]
	public enum tagAddInStatus
	{
		ADDIN_USED = 1
	}
}

namespace ExposeInterfacesLib
{
	public interface IObjectRack
	{
		object GetObject(string name, ref Guid riid);
	}
}

namespace TestObjectPropsGridLib
{
	/// <summary>The host's object rack: named objects ("ActiveFlow", "FrameRack", ...).</summary>
	[Guid("95cfd2d8-9008-4740-ba86-51adc862e060")]
	public interface IObjectRack
	{
		object GetObject(string name, ref Guid riid);
	}
}

namespace MicSetObjLib
{
	/// <summary>The test options.</summary>
	[Guid("d8973963-7697-4713-a948-8a349fb154da")]
	public interface IScriptSetting
	{
		void SetValueByName(string section, string name, ref object value, int flags, int notify, int reserved, tagPersistTypes persist, int reserved2);
	}

	public enum tagPersistTypes
	{
		persistIfNotDefaultValue
	}
}

namespace RepositorisloaderLib
{
	[Guid("71bc55d2-559d-4b0a-a2ef-ba159a72e6f6")]
	public interface IRepositoriesLoader
	{
		/// <summary>Writes an object manager's objects to a repository file.</summary>
		void Export(object objectManager, string path, int overwrite);
	}

	public interface IMissingSorsHandler
	{
		void ClearMissingSors();
	}
}

namespace TestStorageHelperLib
{
	[Guid("b8787d31-3379-4245-ac04-bfd1cf8f41f7")]
	public interface IFileLocator4
	{
		void Resolve2(string vPath, LookForFileATag flags, ref string localPath, ref string localPathNGetArgs);
	}

	public enum LookForFileATag
	{
		LOOK_FOR_FILE_NORMALIZE_WEB_PATH = 1
	}
}

namespace CS_HelpID
{
	/// <summary>Help topic ids of the host's help file.</summary>
	public class CS_HelpID
	{
		public const int CS_ORM_OR_Window = 1201;
		public const int CS_OR_Associated_Repositories_Administrator = 1202;
		public const int CS_SELECT_OBJECT = 1203;
		public const string DEFAULT_HELP_FILE = "QTRepositoryEditor.chm";
	}
}
