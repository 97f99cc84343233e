using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;

namespace Dorvevia.QTP.RepositoryEditorBase
{
	/// <summary>
	/// Base of the editor's saved settings. The settings are written with SoapFormatter, so every
	/// instance field of a derived class must be serializable.
	/// </summary>
	[Serializable]
	public abstract class BaseSettings
	{
		protected BaseSettings()
		{
		}

		/// <summary>Assembly-qualified name of the settings type that wrote the file.</summary>
		public abstract string AssemblyName { get; set; }

		/// <summary>
		/// The per-user folder holding the settings files of the assembly at assemblyLocation,
		/// created when missing, ending with a directory separator.
		/// </summary>
		public static string GetSettingsContaingDirectory(string assemblyLocation)
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
				Path.GetFileNameWithoutExtension(assemblyLocation));
			Directory.CreateDirectory(dir);
			return dir + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// When the settings file was not written by settingsType (another type, another version,
		/// or unreadable), moves each user file to a ".bak" copy, so that the editor starts from
		/// its defaults and the user's files are kept.
		/// </summary>
		public static void BackupUserFilesIfNeeded(string settingsDir, string settingsFileName, Type settingsType, string[] userFiles)
		{
			string settingsPath = settingsDir + settingsFileName;
			if (!File.Exists(settingsPath))
			{
				return;
			}
			try
			{
				using (Stream stream = File.OpenRead(settingsPath))
				{
					BaseSettings settings = new SoapFormatter().Deserialize(stream) as BaseSettings;
					if (settings != null && settings.AssemblyName == settingsType.AssemblyQualifiedName)
					{
						return;
					}
				}
			}
			catch (Exception)
			{
			}
			foreach (string userFile in userFiles)
			{
				string path = settingsDir + userFile;
				if (File.Exists(path))
				{
					File.Copy(path, path + ".bak", true);
					File.Delete(path);
				}
			}
		}
	}
}
