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

	/// <summary>The application being tested, as the host's rack gives it ("ApplicationUnderTest").</summary>
	[Guid("5b0e7a52-3d8c-4b6e-9a1f-2c4d6e8f0a13")]
	public interface IApplicationUnderTest
	{
		/// <summary>Lets the user point at one of its objects (an ObjectManagerLib.ITestObject); null when cancelled.</summary>
		object PointAtObject(int hwndParent);
		/// <summary>Shows the object at a full path highlighted; false when the application has none.</summary>
		bool Highlight(string fullPath);
		/// <summary>The object at a full path, null when the application has none.</summary>
		object Find(string fullPath);
		/// <summary>Lets the user choose one of its web services (objects of class WebService); null when cancelled.</summary>
		object ChooseWebService(int hwndParent);
		/// <summary>The object spy: pointing at an object lists its class and property values.</summary>
		void ShowSpy(int hwndParent);
	}

	public class StepObjectSelectionClass : StepObjectSelection
	{
		private IObjectRack m_Rack;

		public void SetRack(IObjectRack rack)
		{
			m_Rack = rack;
		}

		public void SetHelp(int helpId)
		{
		}

		public void SimpleGetPointedObject(int hwndParent, ref object selected)
		{
			Guid iid = typeof(IApplicationUnderTest).GUID;
			selected = ((IApplicationUnderTest)m_Rack.GetObject("ApplicationUnderTest", ref iid)).PointAtObject(hwndParent);
		}
	}
}
