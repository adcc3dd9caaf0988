/*
 * Replaces every character the platform forbids in file names with the replacement string.
 */
using System.IO;

namespace Tecgraf.IO
{
	internal static class IO
	{
		internal static string RemoveInvalidFilenameChars(string name, string replacement)
		{
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				name = name.Replace(c.ToString(), replacement);
			}
			return name;
		}
	}
}
