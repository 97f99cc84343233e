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
	public class TestObject : ITestObject, IObjectManagerClient
	{
		public TestObject(ObjectManager owner, string cls, string name, string parentPath)
		{
			Owner = owner;
			Class = cls;
			Name = name;
			ParentPath = parentPath;
			Properties = new List<KeyValuePair<string, string>>();
		}

		/// <summary>The part that holds the object.</summary>
		public ObjectManager Owner { get; private set; }
		public string Class { get; private set; }
		public string Name { get; internal set; }
		public string ParentPath { get; internal set; }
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

		public void SetProperty(string name, object value)
		{
			Owner.CheckWritable();
			int index = Properties.FindIndex(p => p.Key == name);
			List<KeyValuePair<string, string>> before = new List<KeyValuePair<string, string>>(Properties);
			List<KeyValuePair<string, string>> after = new List<KeyValuePair<string, string>>(Properties);
			KeyValuePair<string, string> property = new KeyValuePair<string, string>(name, Convert.ToString(value));
			if (index < 0)
			{
				after.Add(property);
			}
			else
			{
				after[index] = property;
			}
			Owner.Change(() => { Properties.Clear(); Properties.AddRange(after); }, () => { Properties.Clear(); Properties.AddRange(before); });
		}
	}

	/// <summary>One undoable change, or several made in one transaction.</summary>
	public class UndoUnit : OMUndoTransaction
	{
		public UndoUnit(string description)
		{
			Description = description;
			Units = new List<UndoUnit>();
		}

		public string Description { get; private set; }
		public Action Undo;
		public Action Redo;
		/// <summary>The changes made in an open transaction.</summary>
		public List<UndoUnit> Units { get; private set; }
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
					// The top-level objects of a part are its roots: those whose parent is not in the part.
					if (flags == (int)tagEnumItemsFlags.ENUM_ALL_LEVELS || o.ParentPath.Length == 0 || part.Find(o.ParentPath) == null)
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
			transaction = UndoOwner.Open(description);
		}

		/// <summary>True when the object manager holds an object at the given object's full path.</summary>
		public bool Exist2(object testObject, object reserved, int flags)
		{
			IObjectManagerClient client = testObject as IObjectManagerClient;
			return client != null && Item(client.FullPath) != null;
		}

		public void Close(OMUndoTransaction transaction, int fCommit)
		{
			UndoOwner.CloseTransaction((UndoUnit)transaction, fCommit != 0);
		}

		public void UndoTo(object unit)
		{
			UndoOwner.Step(UndoOwner.UndoStack, UndoOwner.RedoStack, unit, true);
		}

		public void RedoTo(object unit)
		{
			UndoOwner.Step(UndoOwner.RedoStack, UndoOwner.UndoStack, unit, false);
		}

		public ITestObject Add(string parentPath, string className, string name, string[] propertyNames, object[] values)
		{
			ObjectManager local = UndoOwner;
			local.CheckWritable();
			CheckName(parentPath, className, name, null);
			TestObject o = new TestObject(local, className, name, parentPath);
			for (int i = 0; i < propertyNames.Length; i++)
			{
				o.Properties.Add(new KeyValuePair<string, string>(propertyNames[i], Convert.ToString(values[i])));
			}
			local.Change(() => local.Objects.Add(o), () => local.Objects.Remove(o));
			return o;
		}

		public void Rename(string fullPath, string newName)
		{
			ObjectManager local = UndoOwner;
			local.CheckWritable();
			TestObject o = local.Find(fullPath);
			if (o == null)
			{
				throw new ArgumentException("'" + fullPath + "' is not a local object.", "fullPath");
			}
			CheckName(o.ParentPath, o.Class, newName, o);
			string oldName = o.Name;
			local.Change(() => local.Rename(o, newName), () => local.Rename(o, oldName));
		}

		/// <summary>
		/// Refuses an empty name and one that a local sibling already has, or a shared sibling of
		/// another class (a shared object of the same class and name is the one a local copy overrides).
		/// </summary>
		private void CheckName(string parentPath, string className, string name, TestObject self)
		{
			if (name == null || name.Trim().Length == 0)
			{
				throw new ArgumentException("The name of a test object cannot be empty.");
			}
			foreach (ObjectManager part in Parts)
			{
				if (part.Objects.Exists(o => o != self && o.ParentPath == parentPath && o.Name == name && (part == UndoOwner || o.Class != className)))
				{
					throw new ArgumentException("Another object under the same parent is already named '" + name + "'.");
				}
			}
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
			TestObject target = path == null ? null : (Find(path) ?? Objects.Find(o => o.Class + "(\"" + o.Name + "\")" == path && Find(o.ParentPath) == null));
			if (target == null)
			{
				throw new ArgumentException("No object at '" + item + "'.", "item");
			}
			path = target.FullPath;
			CheckWritable();
			List<TestObject> before = new List<TestObject>(Objects);
			List<TestObject> after = Objects.FindAll(o => !(o.FullPath == path || o.ParentPath == path || o.ParentPath.StartsWith(path + ".", StringComparison.Ordinal)));
			Change(() => { Objects.Clear(); Objects.AddRange(after); }, () => { Objects.Clear(); Objects.AddRange(before); });
		}

		private UndoUnit m_Transaction;

		internal void CheckWritable()
		{
			if (ReadOnly == 1)
			{
				throw new InvalidOperationException("These test objects are read-only.");
			}
		}

		/// <summary>Makes a change and records it, in the open transaction if there is one.</summary>
		internal void Change(Action redo, Action undo)
		{
			redo();
			UndoUnit unit = new UndoUnit(null);
			unit.Redo = redo;
			unit.Undo = undo;
			if (m_Transaction != null)
			{
				m_Transaction.Units.Add(unit);
				return;
			}
			UndoStack.Push(unit);
			RedoStack.Clear();
			FireStackStates();
		}

		internal UndoUnit Open(string description)
		{
			if (m_Transaction != null)
			{
				throw new InvalidOperationException("An undo transaction is already open.");
			}
			m_Transaction = new UndoUnit(description);
			return m_Transaction;
		}

		/// <summary>Commit records the transaction's changes as one step; abort undoes them.</summary>
		internal void CloseTransaction(UndoUnit transaction, bool commit)
		{
			if (transaction != m_Transaction)
			{
				throw new ArgumentException("Not the open undo transaction.", "transaction");
			}
			m_Transaction = null;
			List<UndoUnit> units = transaction.Units;
			transaction.Redo = () => units.ForEach(u => u.Redo());
			transaction.Undo = () => { for (int i = units.Count - 1; i >= 0; i--) units[i].Undo(); };
			if (!commit)
			{
				transaction.Undo();
			}
			else if (units.Count > 0)
			{
				UndoStack.Push(transaction);
				RedoStack.Clear();
				FireStackStates();
			}
		}

		/// <summary>Undoes (or redoes) from one stack onto the other, the last unit or down to unit.</summary>
		internal void Step(Stack<object> from, Stack<object> to, object unit, bool undo)
		{
			if (from.Count == 0 || (unit != null && !from.Contains(unit)))
			{
				throw new InvalidOperationException("Nothing to " + (undo ? "undo." : "redo."));
			}
			UndoUnit step;
			do
			{
				step = (UndoUnit)from.Pop();
				if (undo)
				{
					step.Undo();
				}
				else
				{
					step.Redo();
				}
				to.Push(step);
			}
			while (unit != null && step != unit);
			FireStackStates();
		}

		private void FireStackStates()
		{
			m_Events.Fire<_IUndoManagerEvents>(sink =>
			{
				sink.OnChangedUndoStackState(UndoStack.Count == 0);
				sink.OnChangedRedoStackState(RedoStack.Count == 0);
			});
		}

		/// <summary>Renames o and moves its descendants' parent paths along.</summary>
		internal void Rename(TestObject o, string name)
		{
			string oldPath = o.FullPath;
			o.Name = name;
			string newPath = o.FullPath;
			foreach (TestObject child in Objects)
			{
				if (child.ParentPath == oldPath || child.ParentPath.StartsWith(oldPath + ".", StringComparison.Ordinal))
				{
					child.ParentPath = newPath + child.ParentPath.Substring(oldPath.Length);
				}
			}
		}

		/// <summary>Writes the objects as a repository file: roots at the top (with Parent when it lies elsewhere), children nested.</summary>
		public void Write(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateElement("Repository"));
			Dictionary<string, XmlElement> elements = new Dictionary<string, XmlElement>();
			foreach (TestObject o in Objects)
			{
				XmlElement element = doc.CreateElement("Object");
				element.SetAttribute("Class", o.Class);
				element.SetAttribute("Name", o.Name);
				XmlElement parent;
				if (!elements.TryGetValue(o.ParentPath, out parent))
				{
					parent = doc.DocumentElement;
					if (o.ParentPath.Length > 0)
					{
						element.SetAttribute("Parent", o.ParentPath);
					}
				}
				foreach (KeyValuePair<string, string> property in o.Properties)
				{
					XmlElement propertyElement = doc.CreateElement("Property");
					propertyElement.SetAttribute("Name", property.Key);
					propertyElement.SetAttribute("Value", property.Value);
					element.AppendChild(propertyElement);
				}
				parent.AppendChild(element);
				elements[o.FullPath] = element;
			}
			doc.Save(file);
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
				TestObject o = new TestObject(this, element.GetAttribute("Class"), element.GetAttribute("Name"), parentPath ?? element.GetAttribute("Parent"));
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
