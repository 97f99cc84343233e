// Part of the stand-in host: the application object the editor creates by ProgID. Every instance
// answers for the running host (Host.Current); its connection points are the host's.
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using QTApplicationObjLib;

namespace QTPHost
{
	[ComVisible(true)]
	[ProgId("Dorvevia.QTApplicationImpl")]
	public class QTApplicationImpl : IQTApplication, IConnectionPointContainer
	{
		public QTApplicationImpl()
		{
		}

		private static Host CurrentHost
		{
			get
			{
				if (Host.Current == null)
				{
					throw new COMException("No test is loaded.", ObjectRack.E_FAIL);
				}
				return Host.Current;
			}
		}

		public int CurrentDocumentType
		{
			get { return CurrentHost.DocumentType; }
		}

		public bool IsTemplate
		{
			get { return CurrentHost.IsTemplate; }
		}

		public object GetAdditionalObject(string name)
		{
			if (name == "QTPluginMgrObject")
			{
				return CurrentHost.FileDatabase;
			}
			throw new COMException("No additional object named '" + name + "'.", ObjectRack.E_FAIL);
		}

		public object GetCurrentTest()
		{
			return CurrentHost.Test;
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			CurrentHost.ApplicationEvents.Find(ref riid, out ppCP);
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotSupportedException();
		}
	}
}
