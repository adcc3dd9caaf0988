/*
 * Exercises LEITURA on the example card. It covers reading the card into a tree, converting field
 * items through the private ExtraiDados into shapefiles that DotSpatial's FeatureSet reads back,
 * the licence refusal and import by button. It also covers the numbering of adaptive curves,
 * Utils.NomeAmigavel and the status codes that Pre_Import writes. Private members are reached
 * through Apoio by reflection. Each test that writes first calls NovaPastaDados, which points the
 * static data and export folders at a new temporary folder, so one test's files do not appear in
 * another's.
 */
using AGK_Translation_Loader;
using DotSpatial.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Interface_TRIMBLE.Tests
{
    public class LeituraTests
    {
        /// <summary>
        /// Client, farm and field texts along the tree. Apoio.No matches each level by StartsWith,
        /// so only the start of a node text has to agree.
        /// </summary>
        internal static readonly string[] Talhao = { "Silva", "Boa Vista", "Talhao 1" };

        static LeituraTests()
        {
            I18n.Load();
        }

        /// <summary>
        /// Converts every item of the example card's field, behind the licence check, as Importa
        /// does for the checked nodes.
        /// </summary>
        internal static string[] ConverteTalhao(LEITURA leitura)
        {
            foreach (TreeNode no in Apoio.No(leitura, Talhao).Nodes)
            {
                Assert.True((bool)Apoio.Invoca(leitura, "ExtraiDados", Talhao[0], Talhao[1], Talhao[2], no), no.Text);
            }
            // Every .shp in the export folder is returned, including the COVERAGES file that the
            // task node writes and any file written earlier into the same folder.
            return Directory.GetFiles(LEITURA._pathExport, "*.shp");
        }

        private static FeatureSet Abre(string pasta, string nome)
        {
            return FeatureSet.Open(Path.Combine(pasta, nome));
        }

        [Fact]
        public void Arvore_mostra_o_conteudo_do_cartao()
        {
            using LEITURA leitura = Apoio.LeCartao(Apoio.CartaoExemplo);

            TreeView tree = Apoio.Campo<TreeView>(leitura, "tree");
            // Top-level node texts in tree order. The loose field "Talhao Solto" sits two levels
            // below "Não Definido".
            Assert.Equal(new[] { "NoName", "Silva", "Não Definido" }, tree.Nodes.Cast<TreeNode>().Select(x => x.Text));
            Assert.StartsWith("(Colheita)", Apoio.No(leitura, "NoName", "NoName", "NoName").Nodes[0].Text);
            Assert.Equal("Talhao Solto", Apoio.No(leitura, "Não Definido", "Não Definido", "Talhao Solto").Text);
            string[] itens = Apoio.No(leitura, Talhao).Nodes.Cast<TreeNode>().Select(x => x.Text).ToArray();
            Assert.Equal(new[] { "Contorno", "(Curva AB) C 1", "(Linha AB) AB 1", "(Curva Adaptativa) Terraco", "OBSTÁCULOS", "BANDEIRAS" }, itens.Take(6));
            // The seventh item is the task: its type in parentheses, then its name, crop and
            // product, followed by a bracketed part that is not checked here.
            Assert.StartsWith("(Plantio) Plantio - Soja - Semente X [", itens[6]);
        }

        [Fact]
        public void Pasta_sem_cartao_mostra_cartao_corrompido_e_deixa_a_arvore_vazia()
        {
            LEITURA leitura = null;
            // A folder without AgData.json makes ReadFiles throw with the file path in its
            // message. The form shows this as a box, which FechaMensagens closes, and the tree
            // stays empty. The form is disposed by hand because it is assigned inside the lambda.
            List<string> mensagens = Apoio.FechaMensagens(() => leitura = Apoio.LeCartao(Apoio.NovaPasta()));

            Assert.Contains(mensagens, x => x != null && x.StartsWith(I18n.TXT("@CartaoCorrompido")) && x.Contains("AgData.json"));
            Assert.Empty(Apoio.Campo<TreeView>(leitura, "tree").Nodes);
            leitura.Dispose();
        }

        [Fact]
        public void Converter_sem_licenca_mostra_a_mensagem_e_nao_grava()
        {
            string pasta = Apoio.NovaPastaDados();
            using LEITURA leitura = Apoio.LeCartao(Apoio.CartaoExemplo);
            // Only the boundary item is checked. btnConvert_Click takes a null sender and null
            // event args.
            Apoio.No(leitura, "Silva", "Boa Vista", "Talhao 1", "Contorno").Checked = true;

            List<string> mensagens = Apoio.FechaMensagens(() => Apoio.Invoca(leitura, "btnConvert_Click", null, null));

            // The licence provider refuses every feature with a message that contains "licença",
            // and nothing may reach the data folder.
            Assert.Contains(mensagens, x => x != null && x.Contains("licença"));
            Assert.Empty(Directory.GetFiles(pasta));
        }

        [Fact]
        public void Conversao_grava_cada_tipo_com_seu_codigo_e_nome_de_arquivo()
        {
            string pasta = Apoio.NovaPastaDados();
            using LEITURA leitura = Apoio.LeCartao(Apoio.CartaoExemplo);

            // Six item files are expected: CONTORNO, the two AB patterns, Terraco, OBSTÁCULOS and
            // BANDEIRAS. The task's COVERAGES file also carries "(TRB) - ", so it is left out of
            // the count.
            Assert.Equal(6, ConverteTalhao(leitura).Count(x => x.Contains("(TRB) - ") && !x.EndsWith("COVERAGES.shp")));

            // A file name is the bracketed client, farm and field, then "_(TRB) - " and the item.
            // AGKID joins client, farm and field with '#', then a two-digit group, a three-letter
            // code and the name, for example "00#BEX#Contorno Externo".
            string prefixo = "[Silva]-[Boa Vista]-[Talhao 1]_(TRB) - ";
            string id = "Silva#Boa Vista#Talhao 1#";
            FeatureSet contorno = Abre(pasta, prefixo + "CONTORNO.shp");
            Assert.Equal(id + "00#BEX#Contorno Externo", contorno.Features[0].DataRow["AGKID"]);
            Assert.Equal(new[] { "AGKID", "Cliente", "Fazenda", "Talhao", "Nome" }, contorno.DataTable.Columns.Cast<System.Data.DataColumn>().Select(x => x.ColumnName));
            Assert.Equal(-47.1, contorno.Features[0].Coordinates[0].X);
            Assert.Equal(-22.1, contorno.Features[0].Coordinates[0].Y);
            Assert.Equal(DotSpatial.Topology.FeatureType.Polygon, contorno.FeatureType);
            Assert.Contains("WGS", File.ReadAllText(Path.Combine(pasta, prefixo + "CONTORNO.prj")));
            Assert.Equal(id + "00#CAB#C 1", Abre(pasta, prefixo + "(Curva AB) C 1.shp").Features[0].DataRow["AGKID"]);
            Assert.Equal(id + "00#LAB#AB 1", Abre(pasta, prefixo + "(Linha AB) AB 1.shp").Features[0].DataRow["AGKID"]);
            Assert.Equal(id + "01#ADA#Terraco", Abre(pasta, prefixo + "(Curva Adaptativa) Terraco.shp").Features[0].DataRow["AGKID"]);
            // Only the obstacle's AGKID carries an extra "#P" after its name.
            Assert.Equal(id + "00#BIN#Lagoa#P", Abre(pasta, prefixo + "OBSTÁCULOS.shp").Features[0].DataRow["AGKID"]);
            FeatureSet bandeiras = Abre(pasta, prefixo + "BANDEIRAS.shp");
            Assert.Equal(DotSpatial.Topology.FeatureType.Point, bandeiras.FeatureType);
            Assert.Equal(id + "00#FLG#Pedra", bandeiras.Features[0].DataRow["AGKID"]);
            // ltransfer.TXT lists the written files under its version line.
            Assert.Equal("1", File.ReadLines(Path.Combine(pasta, "ltransfer.TXT")).First());
        }

        [Fact]
        public void Bandeira_sem_nome_e_traducao_fora_de_maiusculas_gravam_o_codigo_FLG()
        {
            string pasta = Apoio.NovaPastaDados();
            string cartao = Apoio.NovaPasta();
            // The Replace only has an effect if the example JSON contains exactly this text.
            // Without it the flag keeps its name "Pedra" and the final assertion fails.
            File.WriteAllText(Path.Combine(cartao, "AgData.json"), File.ReadAllText(Path.Combine(Apoio.CartaoExemplo, "AgData.json")).Replace("\"name\": \"Pedra\", ", ""));
            // I18n's private static dictionary is changed so that the @FLAGS text is not upper
            // case. Node 5 is the sixth item, BANDEIRAS in the example.
            var textos = (Dictionary<string, string>)typeof(I18n).GetField("_textos", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            textos["@FLAGS"] = "Bandeiras";
            try
            {
                using LEITURA leitura = Apoio.LeCartao(cartao);
                Assert.True((bool)Apoio.Invoca(leitura, "ExtraiDados", Talhao[0], Talhao[1], Talhao[2], Apoio.No(leitura, Talhao).Nodes[5]));
            }
            finally
            {
                // Reloading restores the texts even when the conversion throws, so later tests see
                // the original translations.
                I18n.Load();
            }

            // The flag with no name still gets the FLG code and an empty last part, and the file
            // name stays upper case.
            Assert.Equal("Silva#Boa Vista#Talhao 1#00#FLG#", Abre(pasta, "[Silva]-[Boa Vista]-[Talhao 1]_(TRB) - BANDEIRAS.shp").Features[0].DataRow["AGKID"]);
        }

        [Fact]
        public void Importar_pelo_botao_converte_o_item_marcado_e_fecha_com_status_1()
        {
            string pasta = Apoio.NovaPastaDados();
            // The reader runs on a thread of its own, so that a reader that never closes fails
            // the test instead of hanging it.
            Thread leitor = new Thread(() =>
            {
                // The form runs modal on the background thread. After Shown it reads the card,
                // sets authorized so that the import passes, checks the boundary item and clicks
                // Import.
                LEITURA leitura = new LEITURA();
                leitura.Shown += (s, e) => leitura.BeginInvoke(new System.Action(() =>
                {
                    leitura._folder = Apoio.CartaoExemplo;
                    Apoio.Invoca(leitura, "InstanciaCartao");
                    typeof(LEITURA).GetProperty("authorized").SetValue(leitura, true);
                    Apoio.No(leitura, Talhao).Nodes[0].Checked = true;
                    Apoio.Campo<Button>(leitura, "btnImport").PerformClick();
                }));
                leitura.ShowDialog();
            }) { IsBackground = true };
            leitor.Start();

            // ShowDialog returns only when LEITURA closes, so the import must close the form with
            // status 1 within 30 seconds.
            Assert.True(leitor.Join(30000), "LEITURA did not close");
            Assert.True(File.Exists(Path.Combine(pasta, "[Silva]-[Boa Vista]-[Talhao 1]_(TRB) - CONTORNO.shp")));
            Assert.Equal("1", Apoio.Status(pasta));
        }

        [Fact]
        public void Curvas_adaptativas_sao_numeradas_por_nome_em_cada_talhao()
        {
            using LEITURA leitura = new LEITURA();
            string Grupo(string talhao, string nome)
            {
                var linhas = new List<LINHAS> { new LINHAS(null, null, nome) };
                // All calls share one LEITURA, so numbers given by earlier calls carry over. The
                // answer is a (type, groupNumber) tuple.
                var result = ((string type, string groupNumber))Apoio.Invoca(leitura, "GetTypeAndGroupNumber", linhas, "C", "F", talhao, "(Curva Adaptativa) " + nome, DotSpatial.Topology.FeatureType.Line);
                Assert.Equal("ADA", result.type);
                return result.groupNumber;
            }

            // The first name in a field gets 01 and the next name gets 02. A repeated name gets
            // its earlier number back, and another field starts again at 01.
            Assert.Equal(new[] { "01", "02", "01", "01" }, new[] { Grupo("T", "A"), Grupo("T", "B"), Grupo("T", "A"), Grupo("U", "B") });
        }

        [Fact]
        public void Cobertura_grava_as_colunas_dos_sensores()
        {
            string pasta = Apoio.NovaPastaDados();
            using LEITURA leitura = Apoio.LeCartao(Apoio.CartaoExemplo);
            // The planting task node, found by the "(Plantio)" prefix of its text.
            TreeNode tarefa = Apoio.No(leitura, "Silva", "Boa Vista", "Talhao 1", "(Plantio)");

            Assert.True((bool)Apoio.Invoca(leitura, "ExtraiDados", Talhao[0], Talhao[1], Talhao[2], tarefa));

            // Exactly one COVERAGES file is expected, and its name carries the task type and name.
            string arquivo = Directory.GetFiles(pasta, "*COVERAGES.shp").Single();
            Assert.Contains("_(Plantio) Plantio_", arquivo);
            FeatureSet fs = FeatureSet.Open(arquivo);
            // The coverage is written with Z, and each vertex's Z equals the row's Altitude of
            // 610.5. The last argument of the double assertions is the number of decimal places
            // compared.
            Assert.Equal(CoordinateType.Z, fs.CoordinateType);
            System.Data.DataRow linha = fs.Features[0].DataRow;
            Assert.Equal(18.0, (double)linha["Velocidade"], 6);
            Assert.Equal(5000.0, (double)linha["TaxaAplic"], 6);
            Assert.Equal("RTK", linha["QualidGPS"]);
            Assert.Equal(610.5, (double)linha["Altitude"], 6);
            Assert.All(fs.Features[0].Coordinates, c => Assert.Equal(610.5, c.Z));

            // A file that cannot be written, here a folder in its place, fails the item.
            File.Delete(Path.ChangeExtension(arquivo, ".dbf"));
            Directory.CreateDirectory(Path.ChangeExtension(arquivo, ".dbf"));
            // ExtraiDados answers false instead of throwing, since Invoca would rethrow an
            // exception and fail the test.
            Assert.False((bool)Apoio.Invoca(leitura, "ExtraiDados", Talhao[0], Talhao[1], Talhao[2], tarefa));
        }

        [Fact]
        public void NomeAmigavel_traduz_applied_rate_e_devolve_chave_desconhecida()
        {
            // A sensor key with a numbered suffix still maps to TaxaAplic, and a key it does not
            // know comes back unchanged.
            Assert.Equal("TaxaAplic", Utils.NomeAmigavel("applied_rate_2"));
            Assert.Equal("rpm", Utils.NomeAmigavel("rpm"));
        }

        [Fact]
        public void Escolha_de_formato_grava_o_status()
        {
            string pasta = Apoio.NovaPastaDados();
            Pre_Import cancela = new Pre_Import();
            // NoLaco returns only when the form closes, so each button click must close
            // Pre_Import. Cancel writes status 0.
            Apoio.NoLaco(cancela, () => Apoio.Campo<Button>(cancela, "btnCancel").PerformClick());
            Assert.Equal("0", Apoio.Status(pasta));

            Pre_Import aggps = new Pre_Import();
            Apoio.NoLaco(aggps, () =>
            {
                Apoio.Campo<RadioButton>(aggps, "rbAgGPS").Checked = true;
                Apoio.Campo<Button>(aggps, "btnOk").PerformClick();
            });
            // Choosing AgGPS and OK writes status 2 to the same status.TXT.
            Assert.Equal("2", Apoio.Status(pasta));
        }
    }
}
