using System.Collections.Generic;

namespace Tecgraf.FieldData
{
	/// <summary>
	/// A client / farm / field and the adaptive curve names met there, in numbering order.
	/// </summary>
	internal class Field
	{
		internal string Client;
		internal string Farm;
		internal string Name;
		internal List<string> AdaptiveCurves = new List<string>();
	}

	internal static class AdaptiveCurveExtension
	{
		/// <summary>
		/// Numbers adaptive curves per client, farm and field: "01" for the first name met there,
		/// "02" for the next; a name met again gets its number again.
		/// </summary>
		internal static (List<Field>, string) ExtractAdaptiveGroupNumber(this List<Field> list, string client, string farm, string field, string name)
		{
			Field talhao = list.Find(x => x.Client == client && x.Farm == farm && x.Name == field);
			if (talhao == null)
			{
				talhao = new Field { Client = client, Farm = farm, Name = field };
				list.Add(talhao);
			}
			if (!talhao.AdaptiveCurves.Contains(name)) talhao.AdaptiveCurves.Add(name);
			return (list, (talhao.AdaptiveCurves.IndexOf(name) + 1).ToString("00"));
		}
	}
}
