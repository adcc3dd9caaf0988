/*
 * Shared helpers: a guarded program exit, a routine that empties a folder tree, a data path and
 * display strings, and a mapping from object and attribute type names to translated labels. Exit
 * chooses between closing the forms and ending the process. A static flag keeps it from
 * re-entering while Application.Exit runs.
 */
using AGK_Translation_Loader;
using System;
using System.IO;
using System.Windows.Forms;

namespace Interface_TRIMBLE
{
	internal class Utils
	{
		private static bool _saindo;
		/// <summary>
		/// Inside a running message loop, or while a form is open (Mono reports no loop once a
		/// modal loop inside it, such as a message box's, has ended), this closes the forms
		/// normally. Otherwise it ends the process with exit code 1. A call made while the forms
		/// close (from FormClosing) is ignored, as .NET Framework's Application.Exit does; Mono's
		/// would recurse.
		/// </summary>
		internal static void Exit()
		{
			if (Application.MessageLoop || Application.OpenForms.Count > 0)
			{
				if (_saindo) return;
				_saindo = true;
				// The finally clears the flag even if Application.Exit throws, so a later Exit
				// call is not ignored.
				try { Application.Exit(); } finally { _saindo = false; }
			}
			else
				Environment.Exit(1);
		}
		/// <summary>
		/// Deletes every file and, depth first, every subfolder under folder, but leaves folder
		/// itself in place. The first error, such as a locked file, ends the whole walk silently,
		/// so entries not yet reached remain.
		/// </summary>
		internal static void DeleteFolderRecursively(string folder)
		{
			try
            {
				string[] files = System.IO.Directory.GetFiles(folder);
				foreach (string file in files)
				{
					File.Delete(file);
				}
				string[] folders = System.IO.Directory.GetDirectories(folder);
				foreach (string subfolder in folders)
				{
					DeleteFolderRecursively(subfolder);
					System.IO.Directory.Delete(subfolder);
				}
			}
			catch { }
		}
		/// <summary>
		/// The DADOS_PATH environment variable is used when set; otherwise the fixed default path
		/// applies.
		/// </summary>
		internal static string _DadosPath = Environment.GetEnvironmentVariable("DADOS_PATH") ?? @"C:\Tecgraf\AgroCAD\Data";
		internal static string _DisplaysAgGPS = @"( CFX / FMX / EZ-Guide / FM )";
		internal static string _DisplaysAgData = @"( TMX / MMX / GFX / XCN )";
		/// <summary>
		/// Returns the translated label for a known type or attribute name. It returns tipo itself
		/// when no case matches or the translation comes back empty, and a null tipo returns null.
		/// </summary>
		internal static string NomeAmigavel(string tipo)
		{
			string Tipo = tipo;
			switch(tipo)
			{
				case "Boundary"		: Tipo = I18n.TXT("@Trimble_obj_Boundary"); break;
				case "Curve"		: Tipo = I18n.TXT("@Trimble_obj_ABCurve"); break;
				case "ABLine"		: Tipo = I18n.TXT("@Trimble_obj_ABLine"); break;
				case "Adaptive"		: Tipo = I18n.TXT("@Trimble_obj_AdaptiveCurve"); break;
				case "Obstacle"		: Tipo = I18n.TXT("@OBSTACLES").ToUpperInvariant(); break;
				case "Flag"			: Tipo = I18n.TXT("@FLAGS").ToUpperInvariant(); break;
				case "Headland"		: Tipo = I18n.TXT("@HEADLANDS").ToUpperInvariant(); break;
				case "Planting"		: Tipo = I18n.TXT("@Trimble_obj_Planting"); break;
				case "Harvest"		: Tipo = I18n.TXT("@Trimble_obj_Harvest"); break;
				case "Spraying"		: Tipo = I18n.TXT("@Trimble_obj_Spraying"); break;
				case "Spreading"	: Tipo = I18n.TXT("@Trimble_obj_Spreading"); break;
				case "LandPrep"		: Tipo = I18n.TXT("@Trimble_obj_Tillage"); break;
				case "FarmMaint"	: Tipo = I18n.TXT("@Trimble_obj_FarmMaint"); break;
				case "Transport"	: Tipo = I18n.TXT("@Trimble_obj_Transport"); break;
				case "Unknown"		: Tipo = I18n.TXT("@Trimble_obj_Unknown"); break;
				case "pos_quality"	: Tipo = I18n.TXT("@Trimble_ATT_pos_quality"); break;
				case "height"		: Tipo = I18n.TXT("@Trimble_ATT_height"); break;
				case "speed"		: Tipo = I18n.TXT("@Trimble_ATT_speed"); break;
				case "area"			: Tipo = I18n.TXT("@Trimble_ATT_area"); break;
				case "xte"			: Tipo = I18n.TXT("@Trimble_ATT_xte"); break;
				default:
					// Checked by substring before the exact names below, so any name containing
					// applied_rate gets the applied-rate label.
					if (tipo != null && tipo.Contains("applied_rate")) Tipo = I18n.TXT("@Adapt_ATT_TAXA_APLI");
					else
					switch (tipo)
					{
						case "target_rate"	: Tipo = I18n.TXT("@Adapt_ATT_TAXA_ALVO"); break;
						case "moisture"		: Tipo = I18n.TXT("@Trimble_ATT_moisture"); break;
						case "width"		: Tipo = I18n.TXT("@Trimble_ATT_width"); break;
					}
				break;
			}
			if (string.IsNullOrEmpty(Tipo)) Tipo = tipo;
			return Tipo;
		}
	}
}
