using System.IO;

namespace Tecgraf.Utils
{
	internal static class TecgrafIO
	{
		/// <summary>
		/// Tells the calling program the outcome: the code alone in status.TXT in the data folder.
		/// </summary>
		internal static void GravaStatus(string code)
		{
			Directory.CreateDirectory(Interface_TRIMBLE.Utils._DadosPath);
			File.WriteAllText(Path.Combine(Interface_TRIMBLE.Utils._DadosPath, "status.TXT"), code);
		}
	}

	internal static class Database
	{
		/// <summary>
		/// The parts joined with "#"; the product is added only when it is not empty.
		/// </summary>
		internal static string CreateAGKID(string client, string farm, string field, string group, string kind, string name, string product)
		{
			string id = client + "#" + farm + "#" + field + "#" + group + "#" + kind + "#" + name;
			if (!string.IsNullOrEmpty(product)) id += "#" + product;
			return id;
		}
	}
}
