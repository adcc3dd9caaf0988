using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace AGK_Translation_Loader
{
	/// <summary>
	/// Translated texts, read from I18n.txt beside the program: one "@key=text" line per key.
	/// </summary>
	internal static class I18n
	{
		internal static Encoding encoding = Encoding.UTF8;
		private static Dictionary<string, string> _textos = new Dictionary<string, string>();

		internal static void Load()
		{
			string arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "I18n.txt");
			_textos = new Dictionary<string, string>();
			foreach (string linha in File.ReadAllLines(arquivo, encoding))
			{
				int i = linha.IndexOf('=');
				if (linha.StartsWith("@") && i > 0) _textos[linha.Substring(0, i)] = linha.Substring(i + 1);
			}
		}

		/// <summary>
		/// The text of the key, or an empty string when the file lacks it.
		/// </summary>
		internal static string TXT(string key)
		{
			return _textos.TryGetValue(key, out string texto) ? texto : "";
		}
	}
}
