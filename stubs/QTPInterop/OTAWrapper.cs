// Stand-in for the host's wrapper of the quality-center client (see ActionInterfaces.cs): the
// check-in helper and the virtual path of an external resource.
using System;

namespace Dorvevia.QTP.OTAWrapper.QCExternalResources
{
	/// <summary>
	/// Stand-in for the wrapper of the quality-center client (the external resource store, a
	/// server that is not here): it keeps the check-ins it is given, in memory.
	/// </summary>
	public class ResourcesHelper
	{
		/// <summary>Each check-in as "root|relative part|description".</summary>
		public static readonly System.Collections.Generic.List<string> CheckIns = new System.Collections.Generic.List<string>();

		public void CheckIn(string rootPath, string relativePart, bool keepCheckedOut, string description, ref bool success, ref bool checkedIn)
		{
			if (rootPath == null || rootPath.Length == 0 || relativePart == null || relativePart.Length == 0)
			{
				throw new ArgumentException("'" + rootPath + ";" + relativePart + "' is not a resource of the store.");
			}
			CheckIns.Add(rootPath + "|" + relativePart + "|" + description);
			success = true;
			checkedIn = !keepCheckedOut;
		}
	}
}

namespace Dorvevia.QTP.OTAWrapper.Utils
{
	/// <summary>A virtual path "[QC-RESOURCE];root;relative part", split into its root and relative part ("" for a plain path).</summary>
	public class VPath
	{
		private string[] m_Fields;

		public VPath(string path)
		{
			m_Fields = path.StartsWith("[QC-RESOURCE];", StringComparison.Ordinal) ? path.Split(';') : new string[0];
		}

		public string RootPath
		{
			get { return m_Fields.Length == 3 ? m_Fields[1] : ""; }
		}

		public string RelativePart
		{
			get { return m_Fields.Length == 3 ? m_Fields[2] : ""; }
		}
	}
}
