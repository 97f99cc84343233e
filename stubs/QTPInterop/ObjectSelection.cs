// Stand-in for the host's object selection library (see ActionInterfaces.cs): the class the
// editor creates to let the user point at an object of the application being tested.
using System;
using System.Runtime.InteropServices;

namespace ObjectSelectionLib
{
	public interface IObjectRack
	{
		object GetObject(string name, ref Guid riid);
	}

	public interface IObjectRackClient
	{
		void SetRack(IObjectRack rack);
	}

	public interface IObjectSelection2
	{
		void SetHelp(int helpId);
		/// <summary>Lets the user point at an application object; selected stays null when cancelled.</summary>
		void SimpleGetPointedObject(int hwndParent, ref object selected);
	}

	public interface StepObjectSelection : IObjectRackClient, IObjectSelection2
	{
	}

	public class StepObjectSelectionClass : StepObjectSelection
	{
		private IObjectRack m_Rack;
		private int m_HelpId;

		public void SetRack(IObjectRack rack)
		{
			m_Rack = rack;
		}

		public void SetHelp(int helpId)
		{
			m_HelpId = helpId;
		}

		public void SimpleGetPointedObject(int hwndParent, ref object selected)
		{
			throw new NotImplementedException();
		}
	}
}

namespace Dorvevia.QTP.OTAWrapper.QCExternalResources
{
	/// <summary>Stand-in for the wrapper of the quality-center client (external resources).</summary>
	public class ResourcesHelper
	{
		public void CheckIn(string rootPath, string relativePart, bool keepCheckedOut, string description, ref bool success, ref bool checkedIn)
		{
			throw new NotImplementedException();
		}
	}
}

namespace Dorvevia.QTP.OTAWrapper.Utils
{
	/// <summary>Stand-in: a virtual path split into its root and relative part.</summary>
	public class VPath
	{
		public VPath(string path)
		{
			throw new NotImplementedException();
		}

		public string RootPath { get { throw new NotImplementedException(); } }
		public string RelativePart { get { throw new NotImplementedException(); } }
	}
}
