/*
 * Pairs a list of points with a product name and an optional name; the two-argument constructor
 * leaves NOME null.
 */
using DotSpatial.Data;
using DotSpatial.Projections;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Interface_TRIMBLE
{
	internal class LINHAS
	{
		public IList<Trimble.Ag.FarmModel.Spatial.Point> PONTOS;
		public string PRODUTO;
		public string NOME;
		public LINHAS(IList<Trimble.Ag.FarmModel.Spatial.Point> pts, string prod)
		{
			PONTOS = pts;
			PRODUTO = prod;
		}
		public LINHAS(IList<Trimble.Ag.FarmModel.Spatial.Point> pts, string prod, string nome)
		{
			PONTOS = pts;
			PRODUTO = prod;
			NOME = nome;
		}
	}
}
