using System;
using System.Collections;
using System.Windows.Forms;
using Dorvevia.QTP.RepositoryEditorBase;

namespace Dorvevia.QTP.ORObjectView
{
	/// <summary>Criteria of a find in the tree; an empty class list matches every class.</summary>
	public class FindData
	{
		public string m_sFindPropName;
		public string m_sFindPropValue;
		public string m_sFindLogicalName;
		public ArrayList m_FindMicClassArr;
		public bool m_bMatchCase;
		public bool m_bMatchWholeWord;
	}

	/// <summary>The modeless find and replace dialog of the editor.</summary>
	public class FindReplace : Form
	{
		public FindReplace(ORBaseForm owner, IntPtr rack)
		{
			throw new NotImplementedException();
		}

		public void EnableButtons(bool bEnable)
		{
			throw new NotImplementedException();
		}

		public void EnableReplace(bool bEnable)
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>The dialog that defines a new test object.</summary>
	public class AddNewObjectForm : Form
	{
		public AddNewObjectForm(ObjectManagerLib.tagParamUsage usage, int nObjects)
		{
			throw new NotImplementedException();
		}

		public void Init(IntPtr rack, ObjectManagerLib.IObjectManager om, object activeObject)
		{
			throw new NotImplementedException();
		}

		public bool ObjectsAdded
		{
			get { throw new NotImplementedException(); }
		}
	}
}
