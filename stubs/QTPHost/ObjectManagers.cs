// Part of the stand-in host: test objects and object managers. A part (ObjectManager) holds the
// local objects of one action or the objects of one shared repository file; an action's composite
// (CompositeObjectManager) joins its local part and the parts of its repositories, in order.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using ObjectManagerLib;

namespace QTPHost
{
	/// <summary>One test object: class, logical name, parent full path ("" at the top) and ordered properties.</summary>
	public class TestObject : ITestObject
	{
		public TestObject(string cls, string name, string parentPath)
		{
			Class = cls;
			Name = name;
			ParentPath = parentPath;
			Properties = new List<KeyValuePair<string, string>>();
		}

		public string Class { get; private set; }
		public string Name { get; private set; }
		public string ParentPath { get; private set; }
		public List<KeyValuePair<string, string>> Properties { get; private set; }

		public string FullPath
		{
			get { return (ParentPath.Length == 0 ? "" : ParentPath + ".") + Class + "(\"" + Name + "\")"; }
		}

		public string[] PropertyNames
		{
			get { return Properties.ConvertAll(p => p.Key).ToArray(); }
		}

		public object GetProperty(string name)
		{
			foreach (KeyValuePair<string, string> property in Properties)
			{
				if (property.Key == name)
				{
					return property.Value;
				}
			}
			throw new ArgumentException(FullPath + " has no property '" + name + "'.", "name");
		}
	}

	/// <summary>What a part and a composite have in common: lookup, enumeration, undo manager, events.</summary>
	public abstract class ObjectManagerBase : IObjectManager, IObjectManager2, IObjectManager4, IObjectManager5, IObjectManagerEx, IOleUndoManager, IConnectionPointContainer
	{
		/// <summary>The parts searched and enumerated, in order.</summary>
		public abstract IList<ObjectManager> Parts { get; }
		/// <summary>The part whose undo stacks and undo events serve this object manager.</summary>
		protected abstract ObjectManager UndoOwner { get; }
		public abstract int ReadOnly { get; }
		public abstract string[] ListRepositories();
		public abstract bool IsEmpty();
		public abstract void Remove(object item, object reserved);

		public ITestObject Item(string fullPath)
		{
			foreach (ObjectManager part in Parts)
			{
				TestObject found = part.Find(fullPath);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public void EnumItemsInfoEx(int flags, ref IEnumTestObjectInfoEx e)
		{
			if (flags != (int)tagEnumItemsFlags.ENUM_TOP_LEVEL && flags != (int)tagEnumItemsFlags.ENUM_ALL_LEVELS)
			{
				throw new ArgumentException("Unknown enumeration flags " + flags + ".", "flags");
			}
			List<TestObjectSkeletonEx> items = new List<TestObjectSkeletonEx>();
			foreach (ObjectManager part in Parts)
			{
				foreach (TestObject o in part.Objects)
				{
					if (flags == (int)tagEnumItemsFlags.ENUM_ALL_LEVELS || o.ParentPath.Length == 0)
					{
						TestObjectSkeletonEx item = new TestObjectSkeletonEx();
						item.Collection = o.Class;
						item.Name = o.Name;
						item.IsShared = part.Repository.Length == 0 ? 0 : 1;
						item.Parent = o.ParentPath;
						item.Repository = part.Repository;
						items.Add(item);
					}
				}
			}
			e = new TestObjectEnumerator(items);
		}

		public void OpenUndoTransaction(ref OMUndoTransaction transaction, string description)
		{
			throw new NotImplementedException();
		}

		public bool Exist2(object testObject, object reserved, int flags)
		{
			throw new NotImplementedException();
		}

		public void Close(OMUndoTransaction transaction, int fCommit)
		{
			throw new NotImplementedException();
		}

		public int UndoCount
		{
			get { return UndoOwner.UndoStack.Count; }
		}

		public int RedoCount
		{
			get { return UndoOwner.RedoStack.Count; }
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			UndoOwner.Events.Find(ref riid, out ppCP);
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>One part: an action's local objects (Repository "") or one repository file's (Repository = its vpath).</summary>
	public class ObjectManager : ObjectManagerBase
	{
		private readonly bool m_ReadOnly;
		private readonly ConnectionPoints m_Events;

		public ObjectManager(string repository, bool readOnly)
		{
			Repository = repository;
			m_ReadOnly = readOnly;
			Objects = new List<TestObject>();
			UndoStack = new Stack<object>();
			RedoStack = new Stack<object>();
			m_Events = new ConnectionPoints(this, typeof(_IUndoManagerEvents));
		}

		/// <summary>"" for local objects, else the repository file's vpath.</summary>
		public string Repository { get; private set; }
		/// <summary>The objects, parents before children.</summary>
		public List<TestObject> Objects { get; private set; }
		public Stack<object> UndoStack { get; private set; }
		public Stack<object> RedoStack { get; private set; }

		/// <summary>The point of _IUndoManagerEvents.</summary>
		public ConnectionPoints Events
		{
			get { return m_Events; }
		}

		public override IList<ObjectManager> Parts
		{
			get { return new ObjectManager[] { this }; }
		}

		protected override ObjectManager UndoOwner
		{
			get { return this; }
		}

		public override int ReadOnly
		{
			get { return m_ReadOnly || Repository.Length > 0 ? 1 : 0; }
		}

		public TestObject Find(string fullPath)
		{
			return Objects.Find(o => o.FullPath == fullPath);
		}

		public override string[] ListRepositories()
		{
			return Repository.Length == 0 ? new string[] { "" } : new string[] { "", Repository };
		}

		public override bool IsEmpty()
		{
			return Objects.Count == 0;
		}

		/// <summary>Removes the object at a full path (a string) and everything under it.</summary>
		public override void Remove(object item, object reserved)
		{
			string path = item as string;
			if (path == null || Find(path) == null)
			{
				throw new ArgumentException("No object at '" + item + "'.", "item");
			}
			Objects.RemoveAll(o => o.FullPath == path || o.ParentPath == path || o.ParentPath.StartsWith(path + ".", StringComparison.Ordinal));
		}

		/// <summary>Appends the Object elements under a container element, parents first.</summary>
		public void ReadObjects(XmlElement container, string parentPath)
		{
			foreach (XmlNode node in container.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element == null || element.Name != "Object")
				{
					continue;
				}
				TestObject o = new TestObject(element.GetAttribute("Class"), element.GetAttribute("Name"), parentPath ?? element.GetAttribute("Parent"));
				foreach (XmlNode child in element.ChildNodes)
				{
					if (child is XmlElement && child.Name == "Property")
					{
						o.Properties.Add(new KeyValuePair<string, string>(((XmlElement)child).GetAttribute("Name"), ((XmlElement)child).GetAttribute("Value")));
					}
				}
				Objects.Add(o);
				ReadObjects(element, o.FullPath);
			}
		}
	}

	/// <summary>An action's object manager: its local part followed by one part per repository of its list.</summary>
	public class CompositeObjectManager : ObjectManagerBase, ObjectManagersManagerLib.IOMManagerServices
	{
		private readonly ActionComponent m_Action;
		private readonly List<ObjectManager> m_Parts = new List<ObjectManager>();

		public CompositeObjectManager(ActionComponent action)
		{
			m_Action = action;
		}

		public override IList<ObjectManager> Parts
		{
			get { return m_Parts.AsReadOnly(); }
		}

		protected override ObjectManager UndoOwner
		{
			get { return m_Action.LocalObjects; }
		}

		public override int ReadOnly
		{
			get { return m_Action.IsReadOnly || m_Action.IsExternal == 1 ? 1 : 0; }
		}

		/// <summary>Takes the parts anew from the action's local objects and repositories list.</summary>
		public void Rebuild()
		{
			m_Parts.Clear();
			m_Parts.Add(m_Action.LocalObjects);
			foreach (string vPath in m_Action.Repositories)
			{
				m_Parts.Add(m_Action.Loader.GetRepository(vPath));
			}
		}

		public object ObtainContainedOM(int index)
		{
			if (index < 0 || index >= m_Parts.Count)
			{
				throw new ArgumentException("No contained object manager at index " + index + ".", "index");
			}
			return m_Parts[index];
		}

		public override string[] ListRepositories()
		{
			List<string> list = new List<string>();
			list.Add("");
			list.AddRange(m_Action.Repositories);
			return list.ToArray();
		}

		public override bool IsEmpty()
		{
			return m_Action.LocalObjects.IsEmpty();
		}

		/// <summary>Removes a local object (a full-path string); a shared or unknown one throws.</summary>
		public override void Remove(object item, object reserved)
		{
			string path = item as string;
			if (path != null && m_Action.LocalObjects.Find(path) == null && Item(path) != null)
			{
				throw new ArgumentException("'" + path + "' belongs to a shared repository and cannot be removed.", "item");
			}
			m_Action.LocalObjects.Remove(item, reserved);
		}
	}

	/// <summary>Gives the items of a snapshot one per Next call; fetched is 0 at the end.</summary>
	public class TestObjectEnumerator : IEnumTestObjectInfoEx
	{
		private readonly List<TestObjectSkeletonEx> m_Items;
		private int m_Position;

		public TestObjectEnumerator(List<TestObjectSkeletonEx> items)
		{
			m_Items = items;
		}

		public void Next(uint celt, ref TestObjectSkeletonEx item, ref uint fetched)
		{
			if (m_Position >= m_Items.Count)
			{
				fetched = 0;
				return;
			}
			item = m_Items[m_Position++];
			fetched = 1;
		}
	}
}
