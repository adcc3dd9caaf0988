using Interface_TRIMBLE.Classes;
using System;
using System.Collections.Generic;

namespace Tecgraf.TRIMBLE
{
	/// <summary>
	/// A task of the card with the labels and product that the tree shows for it.
	/// </summary>
	internal class TASK
	{
		internal Trimble.Ag.FarmModel.Task TAREFA;
		internal string PRODUTO;
		internal string OPERACAO_TIPO;
		internal string OPERACAO_NOME;

		internal TASK(Trimble.Ag.FarmModel.Task task)
		{
			TAREFA = task;
		}
	}

	/// <summary>
	/// A sensor column of a coverage file: its translated name and type.
	/// </summary>
	internal class ColunasSHP
	{
		internal string nomeNovo;
		internal Type type;

		/// <summary>
		/// One column per distinct translated attribute name over all samples, first seen first.
		/// </summary>
		internal static List<ColunasSHP> SearchUnique(List<SpatialValue> itens)
		{
			List<ColunasSHP> colunas = new List<ColunasSHP>();
			foreach (SpatialValue item in itens)
			{
				foreach (MeterValue att in item.atts)
				{
					string nome = Interface_TRIMBLE.Utils.NomeAmigavel(att.key);
					if (!colunas.Exists(x => x.nomeNovo == nome)) colunas.Add(new ColunasSHP { nomeNovo = nome, type = att.type });
				}
			}
			return colunas;
		}
	}
}
