// Part of the stand-in host: the open test (the flow) and its components, component 0 being the
// test itself and 1..n-1 its actions, as read from Test.xml.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;
using ActionInterfacesWrapperLib;

namespace QTPHost
{
	public class TestFlow : ITestComponentContainer, QTApplicationObjLib.IObjectRackClient, FlowIfsLib.IPersistFileAdv6, IConnectionPointContainer
	{
		private readonly Host m_Host;
		private readonly List<ActionComponent> m_Components = new List<ActionComponent>();
		private readonly ConnectionPoints m_Events;

		public TestFlow(Host host, XmlElement testElement)
		{
			m_Host = host;
			m_Events = new ConnectionPoints(this, typeof(FlowIfsLib._DActionsEvents));
			ActiveActionName = testElement.GetAttribute("ActiveAction");
			m_Components.Add(new ActionComponent(host.TestName, false, false, new List<string>(), host.RepositoriesLoader));
			foreach (XmlNode node in testElement.ChildNodes)
			{
				XmlElement action = node as XmlElement;
				if (action == null || action.Name != "Action")
				{
					continue;
				}
				List<string> repositories = new List<string>();
				foreach (XmlNode child in action.ChildNodes)
				{
					if (child is XmlElement && child.Name == "Repository")
					{
						repositories.Add(((XmlElement)child).GetAttribute("Path"));
					}
				}
				ActionComponent component = new ActionComponent(action.GetAttribute("Name"), action.GetAttribute("External") == "1",
					action.GetAttribute("ReadOnly") == "1", repositories, host.RepositoriesLoader);
				component.LocalObjects.ReadObjects(action, null);
				m_Components.Add(component);
			}
		}

		public string ActiveActionName { get; set; }

		public ConnectionPoints Events
		{
			get { return m_Events; }
		}

		/// <summary>Adds an action (no objects, no repositories) after index (at the end for -1).</summary>
		private ActionComponent NewAction(string name, int index)
		{
			ActionComponent component = new ActionComponent(name, false, false, new List<string>(), m_Host.RepositoriesLoader);
			m_Components.Insert(index < 0 ? m_Components.Count : index + 1, component);
			return component;
		}

		public void AddAction(string name)
		{
			NewAction(name, -1);
			m_Events.Fire<FlowIfsLib._DActionsEvents>(sink => sink.ActionAdded(0, name));
		}

		public void RemoveAction(string name)
		{
			m_Events.Fire<FlowIfsLib._DActionsEvents>(sink => sink.PreActionRemoved(0, name));
			m_Components.Remove(Find(name));
			m_Events.Fire<FlowIfsLib._DActionsEvents>(sink => sink.ActionRemoved(0, name));
		}

		public void RenameAction(string name, string newName)
		{
			m_Events.Fire<FlowIfsLib._DActionsEvents>(sink => sink.PreActionRenamed(0, name, newName));
			Find(name).Name = newName;
			m_Events.Fire<FlowIfsLib._DActionsEvents>(sink => sink.ActionRenamed(0, name, newName));
		}

		/// <summary>Splits an action: the new action follows it.</summary>
		public void SplitAction(string name, string newName)
		{
			NewAction(newName, m_Components.IndexOf(Find(name)));
			m_Events.Fire<FlowIfsLib._DActionsEvents>(sink => sink.ActionSplited(0, name, newName, 0, 0));
		}

		public void GetComponentCount(ref int count)
		{
			count = m_Components.Count;
		}

		public void GetComponent(object indexOrName, ref ITestComponent component)
		{
			component = Find(indexOrName);
		}

		/// <summary>A component by int index or by action name; throws ArgumentException for none.</summary>
		public ActionComponent Find(object indexOrName)
		{
			string name = indexOrName as string;
			if (name != null)
			{
				for (int i = 1; i < m_Components.Count; i++)
				{
					if (m_Components[i].Name == name)
					{
						return m_Components[i];
					}
				}
				throw new ArgumentException("The test has no action named '" + name + "'.", "indexOrName");
			}
			if (indexOrName == null)
			{
				throw new ArgumentNullException("indexOrName");
			}
			int index = Convert.ToInt32(indexOrName);
			if (index < 0 || index >= m_Components.Count)
			{
				throw new ArgumentException("No component at index " + index + ".", "indexOrName");
			}
			return m_Components[index];
		}

		public void GeActiveComponentName(ref string name)
		{
			name = ActiveActionName;
		}

		public void GetRack(ref QTApplicationObjLib.IObjectRack rack)
		{
			rack = m_Host.MainRack;
		}

		public bool IsReadOnly2()
		{
			return m_Host.IsReadOnly;
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			m_Events.Find(ref riid, out ppCP);
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>A component of the test: its name, external flag, repositories list and objects.</summary>
	public class ActionComponent : ITestComponent, IAction, IAction3, IConnectionPointContainer
	{
		private readonly ConnectionPoints m_Events;
		private readonly RepositoriesLoader m_Loader;
		private List<string> m_Repositories;

		public ActionComponent(string name, bool external, bool readOnly, List<string> repositories, RepositoriesLoader loader)
		{
			Name = name;
			IsExternal = external ? 1 : 0;
			IsReadOnly = readOnly;
			m_Repositories = repositories;
			m_Loader = loader;
			m_Events = new ConnectionPoints(this, typeof(_DTestComponentEvents));
			LocalObjects = new QTPHost.ObjectManager("", readOnly);
			Composite = new CompositeObjectManager(this);
			Composite.Rebuild();
		}

		public string Name { get; internal set; }
		public int IsExternal { get; private set; }
		/// <summary>Test.xml's ReadOnly="1" for the action.</summary>
		public bool IsReadOnly { get; private set; }
		/// <summary>The action's local objects (part 0 of the composite).</summary>
		public QTPHost.ObjectManager LocalObjects { get; private set; }
		public CompositeObjectManager Composite { get; private set; }

		/// <summary>The repository vpaths, in order.</summary>
		public IList<string> Repositories
		{
			get { return m_Repositories.AsReadOnly(); }
		}

		public RepositoriesLoader Loader
		{
			get { return m_Loader; }
		}

		public ConnectionPoints Events
		{
			get { return m_Events; }
		}

		public object ObjectManager
		{
			get { return Composite; }
		}

		public void get_RepositoriesList(ref string[] repositories, ref int count)
		{
			repositories = m_Repositories.Count == 0 ? null : m_Repositories.ToArray();
			count = m_Repositories.Count;
		}

		public void put_RepositoriesList(string[] repositories, int flags)
		{
			m_Events.Fire<_DTestComponentEvents>(s => s.PreRepositoriesListChanged(Name));
			m_Repositories = new List<string>(repositories ?? new string[0]);
			Composite.Rebuild();
			m_Events.Fire<_DTestComponentEvents>(s => s.PostRepositoriesListChanged(Name));
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			m_Events.Find(ref riid, out ppCP);
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotSupportedException();
		}
	}
}
