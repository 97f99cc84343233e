/*
 * Serializable, window-layout settings derived from BaseSettings: the window's size, position and
 * state, plus an assembly-qualified type name. The constructor sets the defaults, a normal 560 by
 * 420 window at 0,0. The properties read and write their fields directly, with no range checks.
 */
using System;
using System.Windows.Forms;

namespace Dorvevia.QTP.QTRepositoryEditor
{
	[Serializable]
	public class SettingsObj : Dorvevia.QTP.RepositoryEditorBase.BaseSettings
	{
		private int m_width;
		private int m_height;
		private int m_xLocation; //Postion
		private int m_yLocation;
		private FormWindowState m_FormWindowState;
		private string m_AssemblyName;

		public SettingsObj() : base()
		{
			m_FormWindowState = FormWindowState.Normal;
			m_xLocation = 0;
			m_yLocation = 0;
			m_width = 560;
			m_height = 420;
			// Defaults to SettingsObj's full assembly-qualified name, which the AssemblyName
			// override returns and which a setter can replace.
			m_AssemblyName = typeof(SettingsObj).AssemblyQualifiedName;
		}

		public FormWindowState FormWindowState
		{
			get { return m_FormWindowState; }
			set { m_FormWindowState = value; }
		}

		/// <summary>
		/// Width and Height accept any int, zero or negative included.
		/// </summary>
		public int Width
		{
			get { return m_width; }
			set { m_width = value; }
		}
		public int Height
		{
			get { return m_height; }
			set { m_height = value; }
		}
		//Positions
		public int xLocation
		{
			get { return m_xLocation; }
			set { m_xLocation = value; }
		}
		public int yLocation
		{
			get { return m_yLocation; }
			set { m_yLocation = value; }
		}

		public override string AssemblyName
		{
			get { return m_AssemblyName; }
			set { m_AssemblyName = value; }
		}
	}
}
