// Part of the stand-in host: the start. `QTPHost <testFolder> [initialAction]` loads the test folder
// and opens the repository editor on it, as the host does.
using System;
using System.Windows.Forms;

namespace QTPHost
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("usage: QTPHost <testFolder> [initialAction]");
				Environment.Exit(2);
			}
			Application.Run(OpenEditor(Host.Load(args[0]), args.Length > 1 ? args[1] : null));
		}

		/// <summary>What the host does to open the editor on its test.</summary>
		public static Dorvevia.QTP.QTRepositoryEditor.QTRepositoryForm OpenEditor(Host host, string initialAction)
		{
			object launched = 1;
			host.TestOptions.SetValueByName("", "IsORQTUILaunched", ref launched, 0, 1, 0, MicSetObjLib.tagPersistTypes.persistIfNotDefaultValue, 0);
			var form = new Dorvevia.QTP.QTRepositoryEditor.QTRepositoryForm(0, 0, 0, 0);
			form.SetRack(host.RackPointer);
			form.SetInitActionAndSOR(initialAction, 0);
			return form;
		}
	}
}
