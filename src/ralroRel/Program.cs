using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;

namespace ralroRel
{
	static class Program
	{
		/// <summary>
		/// The main entry point of the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new MainForm(args));
		}

		/// <summary>
		/// The program that opens files with the extension, as the file associations of the user or
		/// of the machine name it; null when none is registered.
		/// </summary>
		public static string GetDefaultAppForExtension(string Extension)
		{
			string command = null;
			foreach (RegistryKey classes in new RegistryKey[] { Registry.CurrentUser.OpenSubKey(@"Software\Classes"), Registry.ClassesRoot })
			{
				if (classes == null)
					continue;
				using (RegistryKey extensionKey = classes.OpenSubKey(Extension))
				{
					string progId = (extensionKey != null) ? extensionKey.GetValue("") as string : null;
					using (RegistryKey commandKey = String.IsNullOrEmpty(progId) ? null : classes.OpenSubKey(progId + @"\shell\open\command"))
					{
						command = (commandKey != null) ? commandKey.GetValue("") as string : null;
					}
				}
				if (!String.IsNullOrEmpty(command))
					break;
			}
			if (String.IsNullOrEmpty(command))
				return null;

			// The command is the program, quoted when its path holds spaces, then its arguments.
			if (command.StartsWith("\""))
			{
				int end = command.IndexOf('"', 1);
				return (end > 1) ? command.Substring(1, end - 1) : null;
			}
			int space = command.IndexOf(' ');
			return (space > 0) ? command.Substring(0, space) : command;
		}

		/// <summary>
		/// Whether this program opens the files with the extension.
		/// </summary>
		public static bool IsDefaultApplication(string Extension)
		{
			string program = GetDefaultAppForExtension(Extension);
			return (program != null) && String.Equals(Path.GetFullPath(program), Path.GetFullPath(Application.ExecutablePath), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Makes this program open the files with the extension, for this user: the extension
		/// names a file type with the description, the program's icon at IconIndex, and the command
		/// that passes the file to the program.
		/// </summary>
		public static void SetAsDefaultApplication(string Extension, string Description, int IconIndex)
		{
			string progId = Application.ProductName + Extension;
			try
			{
				using (RegistryKey extensionKey = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + Extension))
				{
					extensionKey.SetValue("", progId);
				}
				using (RegistryKey typeKey = Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + progId))
				{
					typeKey.SetValue("", Description);
					using (RegistryKey iconKey = typeKey.CreateSubKey("DefaultIcon"))
					{
						iconKey.SetValue("", Application.ExecutablePath + "," + IconIndex);
					}
					using (RegistryKey commandKey = typeKey.CreateSubKey(@"shell\open\command"))
					{
						commandKey.SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");
					}
				}
			}
			catch (Exception)
			{
				// The program works without the association; it is tried again at the next start.
			}
		}

		/// <summary>
		/// The share of the machine's physical memory in use, in percent.
		/// </summary>
		public static int GetMemoryUsage()
		{
			ComputerInfo info = new ComputerInfo();
			return (int)(100 - (info.AvailablePhysicalMemory * 100) / info.TotalPhysicalMemory);
		}
	}
}
