// Part of the stand-in host: the host itself (one per loaded test folder) and its small services,
// the object racks, the file database, the file locator, the repositories loader, the add-in
// manager and the test options.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using QTApplicationObjLib;

namespace QTPHost
{
	/// <summary>The loaded test and everything the editor reaches through the rack.</summary>
	public class Host
	{
		private static Host s_Current;
		private ConnectionPoints m_ApplicationEvents;

		private Host(string testFolder, FileDatabase fileDatabase)
		{
			TestFolder = Path.GetFullPath(testFolder).TrimEnd(Path.DirectorySeparatorChar);
			TestName = Path.GetFileName(TestFolder);
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(TestFolder, "Test.xml"));
			XmlElement root = doc.DocumentElement;
			DocumentType = ParseInt(root.GetAttribute("DocumentType"));
			IsTemplate = root.GetAttribute("Template") == "1";
			IsReadOnly = root.GetAttribute("ReadOnly") == "1";

			Application = new QTApplicationImpl();
			m_ApplicationEvents = new ConnectionPoints(Application, typeof(_IQTApplicationEvents), typeof(_IQTFrameEvents));
			FileDatabase = fileDatabase ?? new FileDatabase();
			FileDatabase.Open(TestFolder);
			FileLocator = new FileLocator(FileDatabase);
			RepositoriesLoader = new RepositoriesLoader(FileDatabase);
			AddInManager = new AddInManager(root.GetAttribute("AddIns"));
			TestOptions = new TestOptions();

			FrameRack = new ObjectRack(null);
			FrameRack.Add("RepositoriesLoader", RepositoriesLoader);
			FrameRack.Add("AddIn Manager", AddInManager);
			FrameRack.Add("TestOptions", TestOptions);
			ApplicationUnderTest = new ApplicationUnderTest(root["Application"]);
			FrameRack.Add("ApplicationUnderTest", ApplicationUnderTest);
			MainRack = new ObjectRack(FrameRack);
			Test = new TestFlow(this, root);
			MainRack.Add("ActiveFlow", Test);
			MainRack.Add("RACK_FILE_LOCATOR", FileLocator);
			MainRack.Add("FrameRack", FrameRack);
			RackPointer = Marshal.GetIUnknownForObject(MainRack);
		}

		/// <summary>The running host: the one loaded last.</summary>
		public static Host Current
		{
			get { return s_Current; }
		}

		/// <summary>Reads a test folder (its Test.xml) and makes the result the current host; the application's file database, if given, serves it.</summary>
		public static Host Load(string testFolder, FileDatabase fileDatabase = null)
		{
			Host host = new Host(testFolder, fileDatabase);
			s_Current = host;
			return host;
		}

		/// <summary>The test folder, absolute; it is also the resources folder.</summary>
		public string TestFolder { get; private set; }
		public string TestName { get; private set; }
		/// <summary>Test.xml's DocumentType (0 = test, 1 = business component).</summary>
		public int DocumentType { get; private set; }
		/// <summary>Test.xml's Template="1".</summary>
		public bool IsTemplate { get; private set; }
		/// <summary>Test.xml's ReadOnly="1".</summary>
		public bool IsReadOnly { get; private set; }
		/// <summary>The host's own application object; any other instance answers the same.</summary>
		public QTApplicationImpl Application { get; private set; }
		public ObjectRack MainRack { get; private set; }
		public ObjectRack FrameRack { get; private set; }
		public TestFlow Test { get; private set; }
		public FileDatabase FileDatabase { get; private set; }
		public FileLocator FileLocator { get; private set; }
		public RepositoriesLoader RepositoriesLoader { get; private set; }
		public AddInManager AddInManager { get; private set; }
		public TestOptions TestOptions { get; private set; }
		public ApplicationUnderTest ApplicationUnderTest { get; private set; }
		/// <summary>Marshal.GetIUnknownForObject(MainRack), what the editor's SetRack gets.</summary>
		public IntPtr RackPointer { get; private set; }

		/// <summary>The points of _IQTApplicationEvents and _IQTFrameEvents, shared by every QTApplicationImpl.</summary>
		public ConnectionPoints ApplicationEvents
		{
			get { return m_ApplicationEvents; }
		}

		/// <summary>Opens another test in the running application: OnPreOpenTest, the new host, OnPostOpenTest.</summary>
		public Host OpenTest(string testFolder)
		{
			FireApplicationEvent<_IQTApplicationEvents>(sink => sink.OnPreOpenTest(testFolder));
			Host next = Load(testFolder, FileDatabase);
			next.Application = Application;
			next.m_ApplicationEvents = m_ApplicationEvents;
			next.FireApplicationEvent<_IQTApplicationEvents>(sink => sink.OnPostOpenTest(testFolder));
			return next;
		}

		/// <summary>The application's window becomes enabled or disabled.</summary>
		public void SetEnabled(bool bEnabled)
		{
			FireApplicationEvent<_IQTFrameEvents>(sink => sink.OnApplicationEnabled(bEnabled));
		}

		/// <summary>The user asks to close the application; false when a sink refuses.</summary>
		public bool RequestClose()
		{
			bool bCancel = false;
			FireApplicationEvent<_IQTApplicationEvents>(sink =>
			{
				bool bSinkCancel;
				sink.OnPreClose(out bSinkCancel);
				bCancel |= bSinkCancel;
			});
			return !bCancel;
		}

		/// <summary>The application exits.</summary>
		public void Exit()
		{
			FireApplicationEvent<_IQTApplicationEvents>(sink => sink.OnPreExit());
			FireApplicationEvent<_IQTApplicationEvents>(sink => sink.OnExit());
		}

		/// <summary>Raises an application event (T is _IQTApplicationEvents or _IQTFrameEvents).</summary>
		public void FireApplicationEvent<T>(Action<T> call) where T : class
		{
			m_ApplicationEvents.Fire(call);
		}

		internal static int ParseInt(string text)
		{
			return text.Length == 0 ? 0 : int.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	/// <summary>Named objects, with an optional fallback rack asked for the names it lacks.</summary>
	public class ObjectRack : TestObjectPropsGridLib.IObjectRack, QTApplicationObjLib.IObjectRack, ObjectSelectionLib.IObjectRack, ExposeInterfacesLib.IObjectRack
	{
		public const int E_FAIL = unchecked((int)0x80004005);
		private readonly Dictionary<string, object> m_Objects = new Dictionary<string, object>();
		private readonly ObjectRack m_Fallback;

		public ObjectRack(ObjectRack fallback)
		{
			m_Fallback = fallback;
		}

		public void Add(string name, object value)
		{
			m_Objects[name] = value;
		}

		public object GetObject(string name, ref Guid riid)
		{
			object value;
			if (name != null && m_Objects.TryGetValue(name, out value))
			{
				return value;
			}
			if (m_Fallback != null)
			{
				return m_Fallback.GetObject(name, ref riid);
			}
			throw new COMException("The rack holds no object named '" + name + "'.", E_FAIL);
		}
	}

	/// <summary>vpath &lt;-&gt; UI path conversion for the open test; "[Resources]/" is its folder.</summary>
	public class FileDatabase : IQTFileDB4, IFileLock
	{
		public const string ResourcesPrefix = "[Resources]/";
		private string m_Folder;

		/// <summary>Serves the test of a folder: its resource files become the managed ones, with no locks.</summary>
		public void Open(string testFolder)
		{
			m_Folder = testFolder;
			QCStore = Path.Combine(testFolder, "QCResources");
			m_Known.Clear();
			m_Locks.Clear();
			foreach (string file in Directory.GetFiles(testFolder, "*.tsr"))
			{
				m_Known.Add(file);
			}
		}

		/// <summary>The folder standing in for the external resource store: "[QC-RESOURCE];root;relative" is QCStore/root/relative.</summary>
		public string QCStore { get; private set; }

		public string GetUIStringFromVPath(string vPath)
		{
			if (vPath != null && vPath.StartsWith(ResourcesPrefix, StringComparison.OrdinalIgnoreCase))
			{
				return Path.Combine(m_Folder, vPath.Substring(ResourcesPrefix.Length));
			}
			if (vPath != null && Path.IsPathRooted(vPath))
			{
				return vPath;
			}
			if (vPath != null && vPath.StartsWith("[QC-RESOURCE];", StringComparison.Ordinal) && vPath.Split(';').Length == 3)
			{
				return Path.Combine(QCStore, vPath.Split(';')[1], vPath.Split(';')[2]);
			}
			throw new ArgumentException("'" + vPath + "' is neither a vpath nor an absolute path.", "vPath");
		}

		public string GetVPathFromUIStringEx(string uiPath, DB_FILE_TYPE type)
		{
			if (uiPath != null && Path.IsPathRooted(uiPath))
			{
				string full = Path.GetFullPath(uiPath);
				string folder = m_Folder + Path.DirectorySeparatorChar;
				if (full.StartsWith(folder, StringComparison.Ordinal) && full.Length > folder.Length)
				{
					return ResourcesPrefix + full.Substring(folder.Length).Replace(Path.DirectorySeparatorChar, '/');
				}
			}
			throw new ArgumentException("'" + uiPath + "' is not a path inside the test folder.", "uiPath");
		}

		/// <summary>The files the database manages (their local paths): the test's resource files and those added.</summary>
		private readonly HashSet<string> m_Known = new HashSet<string>();
		/// <summary>Who holds the lock of each locked file.</summary>
		private readonly Dictionary<string, FileLockerDetails> m_Locks = new Dictionary<string, FileLockerDetails>();

		/// <summary>This user on this machine.</summary>
		public static FileLockerDetails Me
		{
			get
			{
				FileLockerDetails me = new FileLockerDetails();
				me.sUser = Environment.UserName;
				me.sMachine = Environment.MachineName;
				return me;
			}
		}

		public void AddFileEx(string vPath, string description, int overwrite, UPLOADED_TYPE type, ref string localPathOut)
		{
			localPathOut = GetUIStringFromVPath(vPath);
			m_Known.Add(localPathOut);
		}

		/// <summary>NO_INFO for a file the database does not manage; else READ_ONLY, LOCKED_BY_ME/OTHER or NOT_LOCKED.</summary>
		public void GetLockDetails(string vPath, ref EFileLockingStatus status, ref FileLockerDetails details)
		{
			string file = GetUIStringFromVPath(vPath);
			FileLockerDetails holder;
			if (!m_Known.Contains(file))
			{
				status = EFileLockingStatus.FL_STATUS_NO_INFO;
			}
			else if (m_Locks.TryGetValue(file, out holder))
			{
				details = holder;
				bool mine = holder.sUser == Me.sUser && holder.sMachine == Me.sMachine;
				status = mine ? EFileLockingStatus.FL_STATUS_LOCKED_BY_ME : EFileLockingStatus.FL_STATUS_LOCKED_BY_OTHER;
			}
			else if (File.Exists(file) && (File.GetAttributes(file) & FileAttributes.ReadOnly) != 0)
			{
				status = EFileLockingStatus.FL_STATUS_READ_ONLY;
			}
			else
			{
				status = EFileLockingStatus.FL_STATUS_NOT_LOCKED;
			}
		}

		/// <summary>Locks a managed, unlocked file for this user; the status tells the outcome. A file whose folder is missing cannot be locked.</summary>
		public void Lock(string vPath, ref EFileLockingStatus status, ref FileLockerDetails details)
		{
			string file = GetUIStringFromVPath(vPath);
			if (!Directory.Exists(Path.GetDirectoryName(file)))
			{
				throw new DirectoryNotFoundException("The folder " + Path.GetDirectoryName(file) + " does not exist.");
			}
			GetLockDetails(vPath, ref status, ref details);
			if (status == EFileLockingStatus.FL_STATUS_NOT_LOCKED)
			{
				SetLock(file, Me);
				GetLockDetails(vPath, ref status, ref details);
			}
		}

		/// <summary>Releases this user's lock; a file not locked by this user is left as it is.</summary>
		public void Unlock(string vPath)
		{
			string file = GetUIStringFromVPath(vPath);
			FileLockerDetails holder;
			if (m_Locks.TryGetValue(file, out holder) && holder.sUser == Me.sUser && holder.sMachine == Me.sMachine)
			{
				m_Locks.Remove(file);
			}
		}

		/// <summary>Records that someone holds the lock of a file (the file becomes managed).</summary>
		public void SetLock(string file, FileLockerDetails holder)
		{
			m_Known.Add(file);
			m_Locks[file] = holder;
		}

		public bool IsKnown(string file)
		{
			return m_Known.Contains(file);
		}

		public bool IsLocked(string file)
		{
			return m_Locks.ContainsKey(file);
		}
	}

	/// <summary>Resolves a vpath or an absolute path to the local file, through the file database.</summary>
	public class FileLocator : TestStorageHelperLib.IFileLocator4
	{
		private readonly FileDatabase m_FileDatabase;

		public FileLocator(FileDatabase fileDatabase)
		{
			m_FileDatabase = fileDatabase;
		}

		public void Resolve2(string vPath, TestStorageHelperLib.LookForFileATag flags, ref string localPath, ref string localPathNGetArgs)
		{
			string path = m_FileDatabase.GetUIStringFromVPath(vPath);
			localPath = path;
			localPathNGetArgs = path;
		}
	}

	/// <summary>Loads the shared repository files, each once, and records the missing ones.</summary>
	public class RepositoriesLoader : RepositorisloaderLib.IRepositoriesLoader, RepositorisloaderLib.IMissingSorsHandler
	{
		private readonly FileDatabase m_FileDatabase;
		private readonly Dictionary<string, ObjectManager> m_Parts = new Dictionary<string, ObjectManager>();
		private readonly List<string> m_Missing = new List<string>();

		public RepositoriesLoader(FileDatabase fileDatabase)
		{
			m_FileDatabase = fileDatabase;
		}

		/// <summary>The part of a repository file, loaded on first use; a missing file gives an empty part (not kept).</summary>
		public ObjectManager GetRepository(string vPath)
		{
			ObjectManager part;
			if (m_Parts.TryGetValue(vPath, out part))
			{
				return part;
			}
			part = new ObjectManager(vPath, true);
			string file = null;
			try
			{
				file = m_FileDatabase.GetUIStringFromVPath(vPath);
			}
			catch (ArgumentException)
			{
			}
			if (file == null || !File.Exists(file))
			{
				if (!m_Missing.Contains(vPath))
				{
					m_Missing.Add(vPath);
				}
				return part;
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			part.ReadObjects(doc.DocumentElement, null);
			m_Parts.Add(vPath, part);
			return part;
		}

		public void ClearMissingSors()
		{
			m_Missing.Clear();
		}

		/// <summary>Writes the objects of a part to a repository file; parts loaded from that file, under any path, are read anew; an external resource becomes managed by the file database.</summary>
		public void Export(object objectManager, string path, int overwrite)
		{
			string file = m_FileDatabase.GetUIStringFromVPath(path);
			if (overwrite == 0 && File.Exists(file))
			{
				throw new IOException("The file " + file + " already exists.");
			}
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			((ObjectManager)objectManager).Write(file);
			foreach (string vPath in new List<string>(m_Parts.Keys))
			{
				if (Path.GetFullPath(m_FileDatabase.GetUIStringFromVPath(vPath)) == Path.GetFullPath(file))
				{
					m_Parts.Remove(vPath);
				}
			}
			if (path.StartsWith("[QC-RESOURCE];", StringComparison.Ordinal))
			{
				string local = null;
				m_FileDatabase.AddFileEx(path, "", 1, UPLOADED_TYPE.UPLTYPE_REPOSITORY, ref local);
			}
		}
	}

	/// <summary>Answers which add-ins the test uses (Test.xml's AddIns, comma-separated).</summary>
	public class AddInManager : AddinManagerLib.IAddInMgrObj
	{
		private readonly List<string> m_AddIns = new List<string>();

		public AddInManager(string addIns)
		{
			foreach (string name in addIns.Split(','))
			{
				if (name.Trim().Length > 0)
				{
					m_AddIns.Add(name.Trim());
				}
			}
		}

		public int get_AddInInfo(string addInName)
		{
			bool used = m_AddIns.Exists(a => string.Equals(a, addInName, StringComparison.OrdinalIgnoreCase));
			return used ? (int)AddinManagerLib.tagAddInStatus.ADDIN_USED : 0;
		}
	}

	/// <summary>The test options: a name -&gt; value table; each change is written to the console.</summary>
	public class TestOptions : MicSetObjLib.IScriptSetting
	{
		private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public void SetValueByName(string section, string name, ref object value, int flags, int notify, int reserved, MicSetObjLib.tagPersistTypes persist, int reserved2)
		{
			m_Values[name] = value;
			Console.WriteLine("TestOptions: " + name + " = " + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>The value last set under a name, null when none was set.</summary>
		public object Get(string name)
		{
			object value;
			return m_Values.TryGetValue(name, out value) ? value : null;
		}
	}
}
