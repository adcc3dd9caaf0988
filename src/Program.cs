/*
 * Entry point that sets up assembly resolution and translations, then picks a form from the
 * command line: GRAVACAO for /W, Pre_Import for /R, and SOBRE in every other case.
 */
using AGK_Translation_Loader;
using AgroCAD_ABOUT;
using System;
using System.Text;
using System.Windows.Forms;

namespace Interface_TRIMBLE
{
	internal static class Program
	{
		internal static string produto = "";
		internal static string jsonFile = "";

		[STAThread]
		private static void Main()
		{
			AppDomain.CurrentDomain.AssemblyResolve += External_DLLs.MyResolveEventHandler;
			I18n.encoding = Encoding.UTF8;
			I18n.Load();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(defaultValue: false);
			// Index 0 is the executable, so "app /r data.json /4agri" has length 4 and gives mode
			// /r, jsonFile data.json and produto /4AGRI; without the fourth argument produto stays
			// empty and SOBRE is shown.
			string[] args = Environment.GetCommandLineArgs();
			if (args.Length == 3 || args.Length == 4)
			{
				jsonFile = args[2];
				if (args.Length == 4) produto = args[3].ToUpperInvariant();
				if (produto != "/AGROCAD" && produto != "/4AGRI")
					Application.Run(new SOBRE());
				else
				if (args[1].ToUpperInvariant() == "/W")
					Application.Run(new GRAVACAO());
				else
				if (args[1].ToUpperInvariant() == "/R")
					Application.Run(new Pre_Import());
				else
					Application.Run(new SOBRE());
			}
			else
				Application.Run(new SOBRE());
		}
	}
}
