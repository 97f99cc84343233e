// Part of the stand-in host: connection points, the event plumbing of the host's objects. A class
// that raises events holds a ConnectionPoints set, answers IConnectionPointContainer from it and
// calls Fire to reach every advised sink.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace QTPHost
{
	/// <summary>One event interface of one container: the advised sinks by cookie.</summary>
	public class ConnectionPoint : IConnectionPoint
	{
		private static int s_LastCookie;
		private readonly Type m_Interface;
		private readonly IConnectionPointContainer m_Container;
		private readonly List<KeyValuePair<int, object>> m_Sinks = new List<KeyValuePair<int, object>>();

		public ConnectionPoint(Type eventInterface, IConnectionPointContainer container)
		{
			m_Interface = eventInterface;
			m_Container = container;
		}

		public int SinkCount
		{
			get { return m_Sinks.Count; }
		}

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			if (pUnkSink == null)
			{
				throw new ArgumentNullException("pUnkSink");
			}
			pdwCookie = System.Threading.Interlocked.Increment(ref s_LastCookie);
			m_Sinks.Add(new KeyValuePair<int, object>(pdwCookie, pUnkSink));
		}

		public void Unadvise(int dwCookie)
		{
			int index = m_Sinks.FindIndex(s => s.Key == dwCookie);
			if (index < 0)
			{
				throw new ArgumentException("No sink is advised with cookie " + dwCookie + ".", "dwCookie");
			}
			m_Sinks.RemoveAt(index);
		}

		public void GetConnectionInterface(out Guid pIID)
		{
			pIID = m_Interface.GUID;
		}

		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
		{
			ppCPC = m_Container;
		}

		public void EnumConnections(out IEnumConnections ppEnum)
		{
			throw new NotSupportedException();
		}

		/// <summary>Calls <paramref name="call"/> on every advised sink that implements T.</summary>
		public void Fire<T>(Action<T> call) where T : class
		{
			foreach (KeyValuePair<int, object> sink in m_Sinks.ToArray())
			{
				T target = sink.Value as T;
				if (target != null)
				{
					call(target);
				}
			}
		}
	}

	/// <summary>The connection points of one container, keyed by the event interface's IID.</summary>
	public class ConnectionPoints
	{
		public const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
		private readonly Dictionary<Guid, ConnectionPoint> m_Points = new Dictionary<Guid, ConnectionPoint>();

		public ConnectionPoints(IConnectionPointContainer container, params Type[] eventInterfaces)
		{
			foreach (Type type in eventInterfaces)
			{
				m_Points.Add(type.GUID, new ConnectionPoint(type, container));
			}
		}

		/// <summary>The point of an event interface (one given to the constructor).</summary>
		public ConnectionPoint this[Type eventInterface]
		{
			get { return m_Points[eventInterface.GUID]; }
		}

		/// <summary>Serves IConnectionPointContainer.FindConnectionPoint.</summary>
		public void Find(ref Guid riid, out IConnectionPoint ppCP)
		{
			ConnectionPoint point;
			if (!m_Points.TryGetValue(riid, out point))
			{
				throw new COMException("No connection point for " + riid + ".", CONNECT_E_NOCONNECTION);
			}
			ppCP = point;
		}

		public void Fire<T>(Action<T> call) where T : class
		{
			this[typeof(T)].Fire(call);
		}
	}
}
