using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dorvevia.QTP.NetUtils
{
	public static class LaunchQTHelp
	{
		/// <summary>
		/// Opens a help topic. The help file is looked up in helpFolder, or beside the application
		/// when it is empty. The topic is passed as the topic string, which Mono's help viewer
		/// (MONO_HELP_VIEWER) opens as "file::/topic".
		/// </summary>
		public static void ShowHelp(int topicId, string helpFile, string helpFolder)
		{
			string folder = (helpFolder == null || helpFolder.Length == 0) ? AppDomain.CurrentDomain.BaseDirectory : helpFolder;
			Help.ShowHelp(null, Path.Combine(folder, helpFile), topicId.ToString());
		}
	}

	public static class FileOperations
	{
		/// <summary>
		/// Shows an open (bOpenFile) or save file dialog. Returns false when the user cancels;
		/// otherwise filePath holds the chosen file, or the external resource typed.
		/// </summary>
		public static bool BrowseForFile(string initialDir, string filter, ref string filePath, bool bOpenFile, bool bOverwritePrompt,
			bool bCheckPathExists, string title, string description, string defaultExt, bool bMultiSelect, bool bReadOnlyChecked, ref bool bCanceled)
		{
			FileDialog dlg;
			if (bOpenFile)
			{
				OpenFileDialog openDlg = new OpenFileDialog();
				openDlg.CheckFileExists = false;
				openDlg.Multiselect = bMultiSelect;
				openDlg.ReadOnlyChecked = bReadOnlyChecked;
				dlg = openDlg;
			}
			else
			{
				SaveFileDialog saveDlg = new SaveFileDialog();
				saveDlg.OverwritePrompt = bOverwritePrompt;
				dlg = saveDlg;
			}
			using (dlg)
			{
				dlg.InitialDirectory = initialDir;
				dlg.Filter = filter;
				dlg.FileName = filePath == null ? "" : filePath;
				dlg.CheckPathExists = bCheckPathExists;
				dlg.Title = (title == null || title.Length == 0) ? description : title;
				dlg.DefaultExt = defaultExt;
				bCanceled = dlg.ShowDialog() != DialogResult.OK;
				if (bCanceled)
				{
					return false;
				}
				// A name typed as "[QC-RESOURCE];root;relative part" names a resource of the external
				// store: it is handed back as typed, without the folder the dialog put before it.
				int iERPrefix = dlg.FileName.IndexOf("[QC-RESOURCE];", StringComparison.Ordinal);
				filePath = iERPrefix < 0 ? dlg.FileName : dlg.FileName.Substring(iERPrefix);
				return true;
			}
		}
	}

	/// <summary>Facts about the document open in the host application.</summary>
	public static class QTApplication
	{
		public enum eQTDocumentType
		{
			QT_DOCTYPE_TEST = 0,
			QT_DOCTYPE_BUSINESS_COMP = 1
		}

		public static eQTDocumentType GetCurrentDocumentType()
		{
			QTApplicationObjLib.IQTApplication app = CreateApplication();
			try
			{
				return (eQTDocumentType)app.CurrentDocumentType;
			}
			finally
			{
				if (Marshal.IsComObject(app)) Marshal.ReleaseComObject(app);
			}
		}

		public static bool GetIsTemplate()
		{
			QTApplicationObjLib.IQTApplication app = CreateApplication();
			try
			{
				return app.IsTemplate;
			}
			finally
			{
				if (Marshal.IsComObject(app)) Marshal.ReleaseComObject(app);
			}
		}

		private static QTApplicationObjLib.IQTApplication CreateApplication()
		{
			return (QTApplicationObjLib.IQTApplication)Microsoft.VisualBasic.Interaction.CreateObject("Dorvevia.QTApplicationImpl", "");
		}
	}

	public static class Logger
	{
		public enum LogLevel
		{
			ERROR
		}

		public enum LogCategory
		{
			EXCEPTIONS
		}

		/// <summary>Writes the message to the error output; an ERROR also fails a debug assertion.</summary>
		public static void WriteAndAssert(LogLevel level, LogCategory category, string message)
		{
			Console.Error.WriteLine(level + " " + category + ": " + message);
			System.Diagnostics.Debug.Assert(level != LogLevel.ERROR, message);
		}
	}
}
