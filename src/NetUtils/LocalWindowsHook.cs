using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dorvevia.QTP.NetUtils
{
	public enum HookType
	{
		WH_GETMESSAGE = 3
	}

	/// <summary>
	/// What a hook callback receives: the hook code, wParam (PM_REMOVE for a message taken off
	/// the queue) and lParam pointing at the message. Setting isDialogMessageProcessed swallows it.
	/// </summary>
	public class HookEventArgs : EventArgs
	{
		public int HookCode;
		public IntPtr wParam;
		public IntPtr lParam;
		public bool isDialogMessageProcessed;
	}

	/// <summary>
	/// A WH_GETMESSAGE hook on the UI thread, made of a message filter: while installed, each
	/// message the thread takes off its queue raises HookInvoked before it is dispatched.
	/// </summary>
	public class LocalWindowsHook : IMessageFilter
	{
		private const int PM_REMOVE = 1;

		public delegate void HookEventHandler(object sender, HookEventArgs e);
		public event HookEventHandler HookInvoked;

		private HookType m_hookType;
		private bool m_bInstalled;

		public LocalWindowsHook(HookType hookType)
		{
			m_hookType = hookType;
		}

		public void Install()
		{
			if (!m_bInstalled)
			{
				Application.AddMessageFilter(this);
				m_bInstalled = true;
			}
		}

		public void Uninstall()
		{
			if (m_bInstalled)
			{
				Application.RemoveMessageFilter(this);
				m_bInstalled = false;
			}
		}

		public bool PreFilterMessage(ref Message m)
		{
			if (HookInvoked == null)
			{
				return false;
			}
			IntPtr pMsg = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Message)));
			try
			{
				Marshal.StructureToPtr(m, pMsg, false);
				HookEventArgs e = new HookEventArgs();
				e.HookCode = 0;
				e.wParam = new IntPtr(PM_REMOVE);
				e.lParam = pMsg;
				HookInvoked(this, e);
				return e.isDialogMessageProcessed;
			}
			finally
			{
				Marshal.FreeHGlobal(pMsg);
			}
		}
	}
}
