using System;
using System.Windows.Forms;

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
	}
}
