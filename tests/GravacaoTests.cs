/*
 * Checks that a card written back by GRAVACAO holds what was read. LEITURA converts the example
 * card's field into shapefiles in a new data folder, and their paths are listed in the JSON file
 * that Program.jsonFile names. The private Grava then writes a new card, and the field content
 * that TMXReader reads from it must equal the example's. The other test gives a path that does not
 * exist and expects one message naming it, an empty card folder and no status.TXT.
 */
using AGK_Translation_Loader;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Trimble.Ag.FarmModel;
using Trimble.Ag.FarmModel.TMX;
using Xunit;

namespace Interface_TRIMBLE.Tests
{
    public class GravacaoTests
    {
        static GravacaoTests()
        {
            I18n.Load();
        }

        private static Summary Le(string pasta)
        {
            Summary summary = new Summary();
            TMXReader reader = new TMXReader();
            reader.ValidateFolder(pasta);
            reader.ReadFiles(summary);
            return summary;
        }

        /// <summary>
        /// The field's boundary, guidance and landmarks, each described as JSON, in name order.
        /// </summary>
        private static string[] Conteudo(Summary summary)
        {
            Field field = summary.Fields.Single(x => x.Name == "Talhao 1");
            // Each item becomes its type name followed by its JSON, for example the farm name
            // gives String"Boa Vista". The strings are sorted, so the order of patterns and
            // landmarks does not matter, but a wrong farm or client link still makes the arrays
            // differ. Single throws unless exactly one field is named "Talhao 1".
            return new object[] { field.Boundary, field.Farm.Name, field.Farm.Client.Name }
                .Concat(field.GuidanceGroups.SelectMany(x => x.Patterns)).Concat(field.Landmarks)
                .Select(x => x.GetType().Name + JsonConvert.SerializeObject(x)).OrderBy(x => x).ToArray();
        }

        private static void GravaJson(string pasta, IEnumerable<string> arquivos)
        {
            Program.jsonFile = Path.Combine(pasta, "gravar.json");
            File.WriteAllText(Program.jsonFile, new JObject { ["files"] = new JArray(arquivos) }.ToString());
        }

        [Fact]
        public void Cartao_convertido_e_gravado_de_volta_le_o_mesmo_conteudo()
        {
            string dados = Apoio.NovaPastaDados();
            string[] arquivos;
            using (LEITURA leitura = Apoio.LeCartao(Apoio.CartaoExemplo))
            {
                arquivos = LeituraTests.ConverteTalhao(leitura);
            }
            GravaJson(dados, arquivos);
            string cartao = Apoio.NovaPasta();

            GRAVACAO gravacao = new GRAVACAO { _folder = cartao };
            // NoLaco returns only when the form closes, so this test finishes only if Grava closes
            // GRAVACAO.
            Apoio.NoLaco(gravacao, () => Apoio.Invoca(gravacao, "Grava"));

            Assert.Equal("1", Apoio.Status(dados));
            Assert.Equal(Conteudo(Le(Apoio.CartaoExemplo)), Conteudo(Le(cartao)));
        }

        [Fact]
        public void Arquivo_inexistente_mostra_erro_e_nao_grava()
        {
            string dados = Apoio.NovaPastaDados();
            GravaJson(dados, new[] { Path.Combine(dados, "nao_existe.shp") });
            string cartao = Apoio.NovaPasta();

            using (GRAVACAO gravacao = new GRAVACAO { _folder = cartao })
            {
                // A modal message box runs its own message loop, so the timer still ticks while
                // Grava waits on it. The timer closes the box and collects its text, and exactly
                // one collected text may name the missing file.
                Assert.Single(Apoio.FechaMensagens(() => Apoio.Invoca(gravacao, "Grava")), x => x != null && x.Contains("nao_existe"));
            }

            Assert.Empty(Directory.GetFiles(cartao));
            Assert.False(File.Exists(Path.Combine(dados, "status.TXT")));
        }
    }
}
