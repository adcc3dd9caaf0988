/*
 * Lists the shapefiles named in Program.jsonFile and, once the user picks a folder, turns their
 * features into a Trimble Summary and writes it there with TMXWriter. Grava reads each file's
 * AGKID attribute, finds or creates the client, farm and field through Talhao, and adds a
 * boundary, guidance pattern or landmark through AdicionaItem. The Gravar button stays disabled
 * until btnFolder_Click sets _folder, so writing needs a folder first. Success writes status "1"
 * and exits, Cancelar writes "0" and exits, and an error only shows a message and leaves the form
 * open for another try.
 */
using AGK_Translation_Loader;
using Newtonsoft.Json.Linq;
using Ookii.Dialogs.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tecgraf.Utils;
using Trimble.Ag.FarmModel;
using Trimble.Ag.FarmModel.Guidance;
using Trimble.Ag.FarmModel.Spatial;
using Trimble.Ag.FarmModel.TMX;

namespace Interface_TRIMBLE
{
    /// <summary>
    /// Writes the shapefiles listed in Program.jsonFile onto a card folder: the write direction of
    /// LEITURA.
    /// </summary>
    public partial class GRAVACAO : Form
    {
        /// <summary>
        /// Stays empty until a folder is chosen in btnFolder_Click.
        /// </summary>
        internal string _folder = string.Empty;
        /// <summary>
        /// The accepted kinds, which are the fifth AGKID part; features of any other kind are
        /// skipped in Grava.
        /// </summary>
        private static readonly string[] _tipos = { "BEX", "LAB", "CAB", "ADA", "BIN", "FLG" };

        public GRAVACAO()
        {
            InitializeComponent();

            // TXT gives an empty string for a key missing from I18n.txt, or for any key before
            // I18n.Load has run, so such a caption shows blank.
            Text = I18n.TXT("@Trimble_EXP_APPNAME");
            gbArquivos.Text = I18n.TXT("@Trimble_EXP_ARQUIVOS");
            gbFolder.Text = I18n.TXT("@Trimble_EXP_FOLDER");
            btnGravar.Text = I18n.TXT("@Trimble_EXP_btnGravar");
            btnCancel.Text = I18n.TXT("@BT_CANCEL");
            lbStatus.Text = I18n.TXT("@Trimble_EXP_lbStatus_Pasta");
        }

        /// <summary>
        /// The shapefiles named by the "files" member of the JSON file.
        /// </summary>
        private List<string> LeArquivos()
        {
            // Throws if the file is missing, is not valid JSON or has no "files" member, because
            // the indexer then gives null and Select throws; both the load handler and Grava read
            // the file again each time.
            return JObject.Parse(File.ReadAllText(Program.jsonFile))["files"].Select(x => (string)x).ToList();
        }

        private void Grava()
        {
            try
            {
                // A single Summary gathers every file, so the same client, farm and field found in
                // several files merge into one through Talhao.
                Summary summaryW = new Summary();
                foreach (string arquivo in LeArquivos())
                {
                    DotSpatial.Data.FeatureSet fs = DotSpatial.Data.FeatureSet.Open(arquivo);
                    // A file without an AGKID column is skipped whole.
                    if (!fs.DataTable.Columns.Contains("AGKID")) continue;
                    foreach (DotSpatial.Data.IFeature f in fs.Features)
                    {
                        // AGKID: client#farm#field#group#kind#name, plus #product where one was given.
                        string[] id = f.DataRow["AGKID"].ToString().Split('#');
                        // For example "A#B#T1#G#LAB#Linha1" gives kind LAB and name Linha1; the
                        // group and any product part are not used here.
                        if (id.Length < 6 || !_tipos.Contains(id[4])) continue;
                        // The shapefile's Y (latitude) is passed first and its X (longitude)
                        // second.
                        List<Point> pontos = f.Coordinates.Select(c => new Point(c.Y, c.X)).ToList();
                        AdicionaItem(Talhao(summaryW, id[0], id[1], id[2]), id[4], id[5], pontos);
                    }
                }
                TMXWriter writer = new TMXWriter();
                // The folder is checked before anything is written; any exception up to here ends
                // the export in the catch below.
                writer.ValidateFolder(_folder);
                writer.WriteFiles(summaryW);
            }
            catch (Exception er)
            {
                // No status is written and the form stays open, so the user can choose another
                // folder and press Gravar again.
                MessageBox.Show(er.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            TecgrafIO.GravaStatus("1");
            Utils.Exit();
        }

        private void AdicionaItem(Field field, string tipo, string nome, List<Point> pontos)
        {
            switch (tipo)
            {
                case "BEX":
                    // Created on the first BEX feature; each further BEX feature of the field adds
                    // another polygon to the same boundary.
                    if (field.Boundary == null) field.Boundary = new MultiPolygon();
                    field.Boundary.Add(new Polygon { new Line(pontos) });
                    break;
                case "LAB":
                    // Only the first and last points are kept: with 5 points, A is pontos[0] and B
                    // is pontos[4]; with no points this throws and Grava reports the error.
                    Padroes(field).Add(new ABLine { Name = nome, A = pontos[0], B = pontos[pontos.Count - 1] });
                    break;
                case "CAB":
                    Padroes(field).Add(new Curve { Name = nome, Points = new Line(pontos) });
                    break;
                case "ADA":
                    field.Landmarks.Add(new Landmark { Type = LandmarkType.Area, Name = nome, Geometry = new Line(pontos) });
                    break;
                case "BIN":
                    // ADA and BIN are both Area landmarks, but ADA keeps the points as an open
                    // line, while BIN wraps them as the ring of a polygon.
                    field.Landmarks.Add(new Landmark { Type = LandmarkType.Area, Name = nome, Geometry = new Polygon { new Line(pontos) } });
                    break;
                case "FLG":
                    // Only the first point is used; a feature with no points throws here.
                    field.Landmarks.Add(new Landmark { Type = LandmarkType.Flag, Name = nome, Geometry = pontos[0] });
                    break;
            }
        }

        /// <summary>
        /// AB lines and curves of a field all go into its one pattern group.
        /// </summary>
        private List<Pattern> Padroes(Field field)
        {
            // Creates the group only when the field has none; otherwise whatever group is first
            // receives the patterns.
            if (field.GuidanceGroups.Count == 0) field.GuidanceGroups.Add(new PatternGroup());
            return field.GuidanceGroups[0].Patterns;
        }

        /// <summary>
        /// One client, farm and field per key; keys are the lower-cased names concatenated, as in
        /// LEITURA.CreateMissingCFFInLoggedData.
        /// </summary>
        private Field Talhao(Summary summaryW, string clientName, string farmName, string fieldName)
        {
            // Keys are lower-cased, so "Sul" and "SUL" share one entry while Name keeps the casing
            // seen first; client "Ana", farm "Sul", field "T1" give the keys "ana", "anasul" and
            // "anasult1".
            string clientKey = clientName.ToLowerInvariant();
            Client client = summaryW.Clients.FirstOrDefault(x => x.Key == clientKey);
            if (client == null)
            {
                client = new Client(clientKey) { Name = clientName, UpdatedUTC = DateTime.UtcNow };
                summaryW.Clients.Add(client);
            }
            string farmKey = clientKey + farmName.ToLowerInvariant();
            Farm farm = summaryW.Farms.FirstOrDefault(x => x.Key == farmKey);
            if (farm == null)
            {
                farm = new Farm(farmKey) { Name = farmName, Client = client, UpdatedUTC = DateTime.UtcNow };
                summaryW.Farms.Add(farm);
            }
            string fieldKey = farmKey + fieldName.ToLowerInvariant();
            Field field = summaryW.Fields.FirstOrDefault(x => x.Key == fieldKey);
            if (field == null)
            {
                field = new Field(fieldKey) { Name = fieldName, Farm = farm, UpdatedUTC = DateTime.UtcNow };
                summaryW.Fields.Add(field);
            }
            return field;
        }

        private void GRAVACAO_Load(object sender, EventArgs e)
        {
            try
            {
                // If reading fails, the error is shown and the list stays empty.
                lstArquivos.Items.AddRange(LeArquivos().ToArray());
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            VistaFolderBrowserDialog dlg = new VistaFolderBrowserDialog()
            {
                Description = I18n.TXT("@Trimble_EXP_FOLDER"),
                ShowNewFolderButton = true,
                UseDescriptionForTitle = true
            };

            // Cancelling the dialog keeps the previous folder and button state.
            if (dlg.ShowDialog() == DialogResult.Cancel) return;

            _folder = txtPath.Text = dlg.SelectedPath;
            // Clears the prompt that asked for a folder.
            lbStatus.Text = string.Empty;
            btnGravar.Enabled = true;
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            Grava();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Exits without writing anything to a card folder.
            TecgrafIO.GravaStatus("0");
            Utils.Exit();
        }
    }
}
