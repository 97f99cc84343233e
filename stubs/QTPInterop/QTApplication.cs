// Stand-in for the host application's type library (see ActionInterfaces.cs).
using System;
using System.Runtime.InteropServices;

namespace QTApplicationObjLib
{
	/// <summary>The running host application, created by ProgID "Dorvevia.QTApplicationImpl".</summary>
	[Guid("dba52570-8061-4093-93d4-693c8bcf1223")]
	public interface IQTApplication
	{
		/// <summary>"QTPluginMgrObject" gives the file database (IQTFileDB3/IQTFileDB4).</summary>
		object GetAdditionalObject(string name);
		/// <summary>The open test (ActionInterfacesWrapperLib.ITestComponentContainer).</summary>
		object GetCurrentTest();
		/// <summary>0 = test, 1 = business component.</summary>
		int CurrentDocumentType { get; }
		/// <summary>True when the open document is an application area (template).</summary>
		bool IsTemplate { get; }
	}

	[Guid("463a4e65-fcc3-4aeb-b865-03078e631519")]
	public interface _IQTApplicationEvents
	{
		void OnPreOpenTest(string bsTestPath);
		void OnPostOpenTest(string bsTestPath);
		void OnPreExit();
		void OnExit();
		void OnLaunched();
		void OnPostSaveTest(string bsTestPath);
		void OnPreSaveTest(string bsTestPath);
		void OnPreClose(out bool bCancel);
	}

	[Guid("40742d76-9fbd-4590-b060-79717b074e41")]
	public interface _IQTFrameEvents
	{
		void OnApplicationEnabled(bool bEnabled);
	}

	public interface IQTFileDB3
	{
		/// <summary>Converts a vpath to its UI form; throws when it cannot.</summary>
		string GetUIStringFromVPath(string vPath);
		/// <summary>Converts a UI path to a vpath; throws when it cannot.</summary>
		string GetVPathFromUIStringEx(string uiPath, DB_FILE_TYPE type);
	}

	public interface IQTFileDB4 : IQTFileDB3
	{
		void AddFileEx(string vPath, string description, int overwrite, UPLOADED_TYPE type, ref string localPathOut);
	}

	public interface IFileLock
	{
		void GetLockDetails(string vPath, ref EFileLockingStatus status, ref FileLockerDetails details);
		void Lock(string vPath, ref EFileLockingStatus status, ref FileLockerDetails details);
		void Unlock(string vPath);
	}

	public enum EFileLockingStatus
	{
		FL_STATUS_NO_INFO,
		FL_STATUS_NOT_LOCKED,
		FL_STATUS_LOCKED_BY_ME,
		FL_STATUS_LOCKED_BY_OTHER,
		FL_STATUS_READ_ONLY
	}

	public struct FileLockerDetails
	{
		public string sUser;
		public string sMachine;
	}

	public enum UPLOADED_TYPE
	{
		UPLTYPE_REPOSITORY
	}

	public enum DB_FILE_TYPE
	{
		QT_TEST_ACTION_RESOURCE
	}

	public interface IObjectRack
	{
		object GetObject(string name, ref Guid riid);
	}

	public interface IObjectRackClient
	{
		void GetRack(ref IObjectRack rack);
	}
}
