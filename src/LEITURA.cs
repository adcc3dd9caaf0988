/*
 * Lets the user pick a folder of farm data, lists its contents as a checkable tree and writes each
 * checked item to a shapefile in the export folder. Choosing a folder runs InstanciaCartao, which
 * reads the folder through one TMXReader into the shared summaryR. The loaded data is then
 * normalised by CreateMissingCFFInLoggedData, built into a client, farm, field and item tree by
 * PreencheNodes and AddFieldContents, and pruned by LimpaNodesVazios. Each item node carries a Tag
 * object whose runtime type ExtraiDados uses to pick an Extrai* method; these fill the shared list
 * fields and call ToSHP_Default or ToSHP_Coverage, which save through DotSpatial and append each
 * saved path to a control file. The Convert and Import buttons share Importa and differ only in
 * _soConverte, which decides whether the form stays open; _sucess later decides the status written
 * on close.
 */
using AGK_Translation_Loader;
using Ookii.Dialogs.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Tecgraf.Licensing;
using Tecgraf.TRIMBLE;
using Tecgraf.Utils;
using Trimble.Ag.FarmModel;
using Trimble.Ag.FarmModel.Extensions;
using Trimble.Ag.FarmModel.Guidance;
using Trimble.Ag.FarmModel.Spatial;
using Trimble.Ag.FarmModel.TMX;
using DataColumn = System.Data.DataColumn;

using static Tecgraf.FieldData.AdaptiveCurveExtension;

namespace Interface_TRIMBLE
{
    public partial class LEITURA : Form
    {
        /// <summary>
        /// Output folder for shapefiles and the control file. Importa creates it on demand. It is
        /// static and read once by the _arqGra initializer, so changing it later does not move the
        /// control file.
        /// </summary>
        internal static string _pathExport = Utils._DadosPath;
        /// <summary>
        /// Control file listing every shapefile written. Importa deletes it at the start of each
        /// run and GravaNomeSHP appends to it, so it holds only the current run's paths.
        /// </summary>
        internal string _arqGra = _pathExport + @"\ltransfer.TXT";
        /// <summary>
        /// Tag placed in every generated file name as "_(TRB)", after the client, farm and field
        /// part.
        /// </summary>
        internal string _prefixoSHP = "TRB";
        /// <summary>
        /// Folder picked in btnFolder_Click. While it is empty, InstanciaCartao does nothing.
        /// </summary>
        internal string _folder = string.Empty;
        /// <summary>
        /// Set to true when at least one checked item converts in the current Importa run.
        /// LEITURA_FormClosing reads it to choose the status it writes.
        /// </summary>
        internal bool _sucess;
        /// <summary>
        /// True for Convert, which keeps the form open and offers to open the folder. False for
        /// Import, which exits after the run. Also read on close.
        /// </summary>
        internal bool _soConverte;
        /// <summary>
        /// Context for the item being exported. Importa clears all five before each checked node
        /// and ExtraiDados fills client, farm and field, so no value carries over from a previous
        /// item.
        /// </summary>
        private string _CLIENTE = string.Empty;
        private string _FAZENDA = string.Empty;
        private string _TALHAO = string.Empty;
        /// <summary>
        /// Filled only by ExtraiTask, as "(type)" plus the task name when there is one.
        /// </summary>
        private string _OPERACAO = string.Empty;
        private string _PRODUTO = string.Empty;
        /// <summary>
        /// Replacement text for every '.' in generated file names. It is applied before ".shp" is
        /// appended, so the extension is kept.
        /// </summary>
        private static string _charReplace = "";
        /// <summary>
        /// Shared geometry lists rebuilt by each Extrai* method before use. _LPontos and
        /// _LPoligonos are filled only by ExtraiLandmarks.
        /// </summary>
        private List<LINHAS> _LLinhas;
        private List<LINHAS> _LPontos;
        private List<LINHAS> _LPoligonos;
        /// <summary>
        /// Passed into every ExtractAdaptiveGroupNumber call and replaced by the list that call
        /// returns. It therefore carries over between exports for as long as this form lives.
        /// </summary>
        private List<Tecgraf.FieldData.Field> AdaptiveListImportedTemp = new List<Tecgraf.FieldData.Field>();

        /// <summary>
        /// Builds the controls, checks the license, then swaps every visible text for its I18n
        /// translation.
        /// </summary>
        public LEITURA()
        {
            InitializeComponent();

            // The provider must be initialised before ValidateFeature runs. A false result does
            // not block browsing; it only makes Importa throw before any export.
            LicenseProvider.Initialize(secret, "");
            authorized = LicenseProvider.ValidateFeature("TRIMBLE-IMP");

            Text = I18n.TXT("@Trimble_IMP_APPNAME");
            // Shows the running assembly's product version next to the translated label.
            lbVersao.Text = I18n.TXT("@VERSAO") + ": " + Application.ProductVersion;
            gbFolder.Text = I18n.TXT("@Trimble_IMP_FOLDER");
            gbFiltro.Text = I18n.TXT("@Adapt_gb3");
            btnImportStream.Text = I18n.TXT("@Adapt_btnImportStream");
            btnConvert.Text = I18n.TXT("@Adapt_btnConvert");
            btnImport.Text = I18n.TXT("@Adapt_btnImport");
            btnCancel.Text = I18n.TXT("@BT_CANCEL");
            lbStatus.Text = I18n.TXT("@Trimble_IMP_lbStatus_Pasta");
            lbSelect.Text = I18n.TXT("@AUTOSELECT") + ":";
            // Five quick-select entries. SelectNodesbyType matches the chosen entry's text as a
            // prefix of item node texts.
            cbSelect.Items.Add(I18n.TXT("@Trimble_obj_Boundary"));
            cbSelect.Items.Add(I18n.TXT("@Trimble_obj_AdaptiveCurve"));
            cbSelect.Items.Add(I18n.TXT("@Trimble_obj_ABLine"));
            cbSelect.Items.Add(I18n.TXT("@Trimble_obj_ABCurve"));
            cbSelect.Items.Add(I18n.TXT("@Trimble_obj_Obstacles"));
        }

        /// <summary>
        /// A single reader reused for every folder choice. ValidateFolder is called on it before
        /// ReadFiles.
        /// </summary>
        TMXReader reader = new TMXReader();
        /// <summary>
        /// A single Summary that every read fills and every tree build reads. It is disposed only
        /// in LEITURA_FormClosing.
        /// </summary>
        internal Summary summaryR = new Summary();
        public bool authorized { get; private set; }
        private string secret = "LICENSE_SECRET_PLACEHOLDER";

        #region CONSTRUTORES

        /// <summary>
        /// Runs after a folder is picked. It validates the folder with the reader, enables the
        /// listing button and loads the tree at once. Any exception from ValidateFolder is not
        /// caught here.
        /// </summary>
        private void InstanciaCartao()
        {
            if (string.IsNullOrEmpty(_folder)) return;

            reader.ValidateFolder(_folder);
            btnImportStream.Enabled = true;
            ImportaECarregaStream();
        }

        /// <summary>
        /// Rebuilds the tree from scratch for the current folder: it reads, normalises, builds,
        /// prunes, then shows the tree. It clears the tree first, so a failed read leaves it empty.
        /// </summary>
        private void ImportaECarregaStream()
        {
            tree.Nodes.Clear();
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Only the read is guarded. A failure is reported as an unreadable source together
            // with the exception message.
            try
            {
                reader.ReadFiles(summaryR);
            }
            catch (Exception er)
            {
                // The cursor is reset here because the early return skips the reset at the end of
                // the method.
                Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(I18n.TXT("@CartaoCorrompido") + "\n\n" + er.Message, I18n.TXT("@Trimble_IMP_APPNAME"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            #region NormalizeData

            // Create a proper "unknown" client / farm / field structure if any task is missing a Field.
            // This is important for old fieldware archives in which the field graph was not stored.
            CreateMissingCFFInLoggedData();

            #endregion NormalizeData

            // PreencheNodes must run after CreateMissingCFFInLoggedData. Otherwise tasks without a
            // field would match no field node and would not be listed.
            PreencheNodes(summaryR);
            LimpaNodesVazios(tree);
            // With nothing left after pruning, the method returns without enabling or expanding
            // the tree.
            if (tree.Nodes.Count == 0)
            {
                Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }

            // The tree starts disabled in the designer and is enabled only once there is something
            // to check. Everything is expanded because tree_AfterCheck only cascades into expanded
            // nodes.
            tree.Enabled = true;
            tree.ExpandAll();
            tree.Nodes[0].EnsureVisible();
            btnImportStream.Enabled = false;
            Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Create a proper "unknown" client / farm / field structure if any task is missing a Field.
        /// This is important for old fieldware archives in which the field graph was not stored.
        /// </summary>
        internal void CreateMissingCFFInLoggedData()
        {
            // The query is deferred: Any runs it once and the foreach below runs it again.
            // Assigning Field inside that loop does not change the collection being walked.
            // Returns at once when every task already has a field.
            IEnumerable<Task> tasks = summaryR.Tasks.Where(x => x.Field == null);
            if (!tasks.Any()) return;

            // Default unknown names
            string defaultName = "NoName";
            // All three levels use the same placeholder name, which fixes the keys. For example,
            // "NoName" gives client key "noname", farm key "nonamenoname" and field key
            // "nonamenonamenoname".
            string fieldName = defaultName;
            string clientName = defaultName;
            string farmName = defaultName;

            // Client
            string clientKey = clientName.ToLowerInvariant();
            // Looks the client up by key before creating it. A second listing into the same
            // summaryR then reuses the earlier placeholder instead of adding a duplicate.
            Trimble.Ag.FarmModel.Client client = summaryR.Clients.FirstOrDefault(x => x.Key == clientKey);
            if (client == null)
            {
                // The new client gets the lower-case key, the original name and the current UTC
                // time. It is added to the summary so PreencheNodes lists it like any other
                // client.
                client = new Trimble.Ag.FarmModel.Client(clientKey)
                {
                    Name = clientName,
                    UpdatedUTC = DateTime.UtcNow
                };
                summaryR.Clients.Add(client);
            }

            // Farm
            string farmKey = clientName.ToLowerInvariant() + farmName.ToLowerInvariant();
            // Same reuse rule as the client. The farm links to the client so PreencheNodes can
            // find it by Client.Key.
            Farm farm = summaryR.Farms.FirstOrDefault(x => x.Key == farmKey);
            if (farm == null)
            {
                // A new farm is linked to the client found or created above.
                farm = new Farm(farmKey)
                {
                    Name = farmName,
                    Client = client,
                    UpdatedUTC = DateTime.UtcNow
                };
                summaryR.Farms.Add(farm);
            }

            // Field
            string fieldKey = clientName.ToLowerInvariant() + farmName.ToLowerInvariant() + fieldName.ToLowerInvariant();
            // Same reuse rule at field level. Linking the field to the farm puts it under the farm
            // node rather than in the group for fields without a farm.
            Field field = summaryR.Fields.FirstOrDefault(x => x.Key == fieldKey);
            if (field == null)
            {
                field = new Field(fieldKey)
                {
                    Name = fieldName,
                    Farm = farm,
                    UpdatedUTC = DateTime.UtcNow
                };
                summaryR.Fields.Add(field);
            }

            // Assign unknown field to all tasks in this set
            foreach (Task task in tasks)
            {
                // Every task that had no field ends up on this one placeholder field.
                task.Field = field;
            }
        }

        #endregion CONSTRUTORES

        #region IMPORTACAO

        /// <summary>
        /// Exports every checked item node and then finishes according to _soConverte. Only the
        /// fourth tree level (items) is exported; checks on client, farm and field nodes are
        /// ignored. The control file is deleted before the walk so it lists only this run's output.
        /// Every exception, the license one included, ends in the message box at the bottom.
        /// </summary>
        private void Importa()
        {
            try
            {
                // Throwing inside the try sends the license error to the same message box as any
                // other failure, and nothing is exported.
                if (!authorized)
                {
                    throw LicenseProvider.exception;
                }

                // Each run reports only its own items.
                _sucess = false;

                // ---- Validação de Path de Saída -----
                if (!Directory.Exists(_pathExport))
                {
                    try
                    {
                        // A folder that cannot be created aborts the run before any node is
                        // touched.
                        Directory.CreateDirectory(_pathExport);
                    }
                    catch
                    {
                        // Shows the folder path in the error and returns without converting
                        // anything.
                        MessageBox.Show(I18n.TXT("@Adapt_ERRO_FOLDER") + ":\n\n" + _pathExport, I18n.TXT("@Adapt_ERRO"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // --- Arquivo Extra de Controle ---
                if (File.Exists(_arqGra))
                    File.Delete(_arqGra);
                // --- CONVERSÃO ---
                foreach (TreeNode nodeGroup in tree.Nodes)//CLIENTES
                {
                    // Walks exactly four levels, client, farm, field, item, in the order
                    // PreencheNodes built them.
                    foreach (TreeNode nodeFarm in nodeGroup.Nodes)//FAZENDAS
                    {
                        foreach (TreeNode nodeField in nodeFarm.Nodes)//TALHÕES
                        {
                            foreach (TreeNode node in nodeField.Nodes)
                            {
                                // Unchecking the node by code raises AfterCheck with a non-mouse
                                // action. That skips the cascade but still runs LiberaImport, so
                                // the buttons turn off once nothing is left checked.
                                if (node.Checked)
                                {
                                    // Clears the shared context so a value such as _OPERACAO from
                                    // an earlier task cannot reach this item's file name.
                                    _CLIENTE = _FAZENDA = _TALHAO = _OPERACAO = _PRODUTO = string.Empty;

                                    // Blue marks an item that exported, red one that failed or had
                                    // an unknown tag. Either way it is unchecked, so running again
                                    // skips it unless checked again.
                                    if (ExtraiDados(nodeGroup.Text, nodeFarm.Text, nodeField.Text, node))
                                    {
                                        _sucess = true;
                                        node.Checked = false;
                                        node.ForeColor = System.Drawing.Color.Blue;
                                    }
                                    else
                                    {
                                        node.Checked = false;
                                        node.ForeColor = System.Drawing.Color.Red;
                                    }
                                }
                            }
                        }
                    }
                }

                //FINALIZAÇÂO
                if (_soConverte)
                {
                    // Convert asks to open the export folder only when at least one item
                    // succeeded. When none did, it stays silent and the red nodes show the
                    // failures.
                    if (_sucess)
                    {
                        if (MessageBox.Show(I18n.TXT("@Adapt_lbStatus_Convertidos"), I18n.TXT("@Adapt_SUCESSO"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Passing a folder path to Process.Start opens that folder in the
                            // shell.
                            System.Diagnostics.Process.Start(_pathExport);
                        }
                    }
                }
                else
                {
                    // The Import path always ends by calling Utils.Exit, whatever the outcome of
                    // the items.
                    Utils.Exit();
                }
            }
            catch (Exception e)
            {
                // The message box uses the form's translated title as its caption.
                MessageBox.Show(e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Picks an exporter from the runtime type of the node's Tag, matching the tags
        /// AddFieldContents sets. A MultiPolygon is a boundary. A List of Pattern is caught by
        /// FullName, because a generic list's full name contains its argument type. A lone Curve or
        /// ABLine is a single pattern, a List of Landmark is also caught by FullName, and TASK is a
        /// coverage task. Any other type returns false, which Importa paints red.
        /// </summary>
        private bool ExtraiDados(string CLIENTE, string FAZENDA, string TALHAO, TreeNode node)
        {
            // Group nodes and any item without a tag fail here before the context is set.
            if (node.Tag == null) return false;

            bool converte = false;
            // Stores the node's ancestors' texts as context for the file name and the attribute
            // columns.
            _CLIENTE = CLIENTE;
            _FAZENDA = FAZENDA;
            _TALHAO = TALHAO;

            Type type = node.Tag.GetType();

            // The checks use type names, not casts. A subclass with a different name falls through
            // every branch and returns false.
            if (type.Name == "MultiPolygon")
            {
                converte = ExtraiBoundaries(node.Tag);
            }
            else if (type.FullName.Contains("Trimble.Ag.FarmModel.Guidance.Pattern"))
            {
                // A single Curve's full name does not contain the Pattern type name, so lone
                // patterns reach the next branch instead of this one.
                converte = ExtraiGuidances(node.Tag);
            }
            else if (type.Name == "Curve" | type.Name == "ABLine")
            {
                // The single-operator '|' evaluates both comparisons. The result is the same as
                // with '||'.
                converte = ExtraiGuidance(node.Tag);
            }
            else if (type.FullName.Contains("Trimble.Ag.FarmModel.Landmark"))
            {
                converte = ExtraiLandmarks(node.Tag);
            }
            else if (type.Name == "Task" | type.Name == "TASK")
            {
                // Both spellings are accepted. AddFieldContents tags task nodes with the TASK
                // wrapper.
                converte = ExtraiTask(node.Tag);
            }
            return converte;
        }

        /// <summary>
        /// Exports a field boundary as one polygon shapefile. Only the first line of each polygon
        /// is taken. Each entry is named with the BoundaryExt text, and the file suffix uses the
        /// Boundary text, which GetTypeAndGroupNumber maps to BEX. An empty MultiPolygon writes
        /// nothing and returns false.
        /// </summary>
        private bool ExtraiBoundaries(object item)
        {
            bool converte = false;

            _LLinhas = new List<LINHAS>();

            foreach (Polygon poly in (MultiPolygon)item)
            {
                string sufixo = I18n.TXT("@Adapt_obj_BoundaryExt");
                // Index 0 of the polygon is its first line. Any later lines of the same polygon
                // are not exported.
                Line l = poly[0];
                _LLinhas.Add(new LINHAS(l, null, sufixo));
            }

            if (_LLinhas.Count > 0)
            {
                // Passing Polygon makes ToSHP_Default build closed polygon features from these
                // lines.
                converte = ToSHP_Default(_LLinhas, _CLIENTE, _FAZENDA, _TALHAO, I18n.TXT("@Adapt_obj_Boundary"), DotSpatial.Topology.FeatureType.Polygon);
            }
            return converte;
        }

        /// <summary>
        /// Exports a list of guidance patterns into a single line shapefile. A null entry aborts
        /// the whole item with false. typeNome keeps the kind of the last pattern seen, so a mixed
        /// list is named, and typed by GetTypeAndGroupNumber, after its last entry.
        /// </summary>
        private bool ExtraiGuidances(object guidances)
        {
            bool converte = false;

            _LLinhas = new List<LINHAS>();

            List<Pattern> ps = (List<Pattern>)guidances;
            string typeNome = string.Empty;
            foreach (Pattern p in ps)
            {
                if (p == null) return false;

                if (p.GetType().Name == "ABLine")
                {
                    typeNome = I18n.TXT("@Trimble_obj_ABLine");
                    ABLine abLine = (ABLine)p;
                    // An AB line becomes a two-point line from A to B.
                    List<Point> pontos = new List<Point> { abLine.A, abLine.B };
                    _LLinhas.Add(new LINHAS(pontos, null, abLine.Name));
                }
                if (p.GetType().Name == "Curve")
                {
                    typeNome = I18n.TXT("@Trimble_obj_ABCurve");
                    Curve curve = (Curve)p;
                    // A curve keeps all of its points in their stored order.
                    IList<Point> pontos = curve.Points;
                    _LLinhas.Add(new LINHAS(pontos, null, curve.Name));
                }
            }

            if (_LLinhas.Count > 0)
            {
                converte = ToSHP_Default(_LLinhas, _CLIENTE, _FAZENDA, _TALHAO, typeNome, DotSpatial.Topology.FeatureType.Line);
            }
            return converte;
        }

        /// <summary>
        /// Exports a single AB line or curve as a line shapefile whose suffix carries the pattern's
        /// name. For example, a curve named "Pivot" gives the suffix "(" plus the translated curve
        /// text plus ") Pivot". GetTypeAndGroupNumber finds the translated text in it and returns
        /// CAB.
        /// </summary>
        private bool ExtraiGuidance(object item)
        {
            bool converte = false;

            Pattern pattern = (Pattern)item;

            _LLinhas = new List<LINHAS>();

            string typeNome = string.Empty;

            // Returns false for a null tag. Any pattern type other than ABLine or Curve leaves the
            // list empty and also returns false.
            if (pattern == null) return false;
            if (pattern.GetType().Name == "ABLine")
            {
                // As in ExtraiGuidances, the line runs from point A to point B.
                ABLine abLine = (ABLine)pattern;
                List<Point> pontos = new List<Point> { abLine.A, abLine.B };
                _LLinhas.Add(new LINHAS(pontos, null, abLine.Name));
                typeNome = "(" + I18n.TXT("@Trimble_obj_ABLine") + ") " + abLine.Name;
            }
            if (pattern.GetType().Name == "Curve")
            {
                Curve curve = (Curve)pattern;
                IList<Point> pontos = curve.Points;
                _LLinhas.Add(new LINHAS(pontos, null, curve.Name));
                // The name is added after the bracketed kind, so two patterns with different names
                // write different files.
                typeNome = "(" + I18n.TXT("@Trimble_obj_ABCurve") + ") " + curve.Name;
            }

            if (_LLinhas.Count > 0)
            {
                converte = ToSHP_Default(_LLinhas, _CLIENTE, _FAZENDA, _TALHAO, typeNome, DotSpatial.Topology.FeatureType.Line);
            }

            return converte;
        }

        /// <summary>
        /// Exports a headland's points as one named line. Its suffix holds the translated headlands
        /// text, which GetTypeAndGroupNumber maps to HBE.
        /// </summary>
        private bool ExtraiHeadlands(object item)
        {
            bool converte = false;
            Headland headland = (Headland)item;
            _LLinhas = new List<LINHAS>();
            string typeNome = string.Empty;

            // A null headland returns false before anything is written.
            if (headland == null) return false;

            IList<Point> pontos = headland.Points;
            _LLinhas.Add(new LINHAS(pontos, null, headland.Name));
            typeNome = "(" + I18n.TXT("@HEADLANDS") + ") " + headland.Name;

            if (_LLinhas.Count > 0)
            {
                converte = ToSHP_Default(_LLinhas, _CLIENTE, _FAZENDA, _TALHAO, typeNome, DotSpatial.Topology.FeatureType.Line);
            }

            return converte;
        }

        /// <summary>
        /// Sorts each landmark by type and geometry into lines, points and polygon rings, then
        /// writes up to three shapefiles that share one suffix. Area landmarks with a line are
        /// adaptive curves; with a point they are flags; with a polygon each ring becomes a row
        /// marked "P". Flag landmarks are points. Every other type is an obstacle: lines, polygon
        /// rings marked "NP", and points. typeNome is set by the last landmark, and the result is
        /// that of the last file written, points last.
        /// </summary>
        private bool ExtraiLandmarks(object item)
        {
            bool converte = false;

            _LLinhas = new List<LINHAS>();
            _LPontos = new List<LINHAS>();
            _LPoligonos = new List<LINHAS>();

            List<Landmark> ls = (List<Landmark>)item;
            string typeNome = string.Empty;
            foreach (Landmark l in ls)
            {
                // A single null entry fails the whole node, even if earlier landmarks were already
                // sorted.
                if (l == null) return false;

                if (l.Type == LandmarkType.Area)
                {
                    if (l.Geometry.GetType().Name == "Line")
                    {
                        // Includes the landmark name, so GetTypeAndGroupNumber sees the adaptive
                        // curve text and returns ADA with a group number.
                        typeNome = "(" + I18n.TXT("@Trimble_obj_AdaptiveCurve") + ") " + l.Name;
                        Line line = (Line)l.Geometry;
                        _LLinhas.Add(new LINHAS(line, null, l.Name));
                    }
                    else if (l.Geometry.GetType().Name == "Point")
                    {
                        typeNome = I18n.TXT("@FLAGS").ToUpperInvariant();
                        Point point = (Point)l.Geometry;
                        // A point is wrapped in a one-point Line so it fits LINHAS. ToSHP_Default
                        // reads only the first point of each entry in Point mode.
                        Line line = new Line(new List<Point> { point });
                        _LPontos.Add(new LINHAS(line, null, l.Name));
                    }
                    else if (l.Geometry.GetType().Name == "Polygon")
                    {
                        typeNome = I18n.TXT("@Trimble_obj_Obstacles");
                        // Each line of the polygon becomes its own polygon row.
                        foreach (Line line in (Polygon)l.Geometry)
                        {
                            _LPoligonos.Add(new LINHAS(line, "P", l.Name));
                        }
                    }
                }
                else if (l.Type == LandmarkType.Flag)
                {
                    typeNome = I18n.TXT("@FLAGS").ToUpperInvariant();
                    Point point = (Point)l.Geometry;
                    Line line = new Line(new List<Point> { point });
                    _LPontos.Add(new LINHAS(line, null, l.Name));
                }
                else
                {
                    typeNome = I18n.TXT("@Trimble_obj_Obstacles");
                    // A Line obstacle goes to the line file. The Obstacles suffix with a Line type
                    // then maps to ADA in GetTypeAndGroupNumber.
                    if (l.Geometry.GetType().Name == "Line")
                    {
                        Line line = (Line)l.Geometry;
                        _LLinhas.Add(new LINHAS(line, null, l.Name));
                    }
                    if (l.Geometry.GetType().Name == "Polygon")
                    {
                        foreach (Line line in (Polygon)l.Geometry)
                        {
                            _LPoligonos.Add(new LINHAS(line, "NP", l.Name));
                        }
                    }
                    else if (l.Geometry.GetType().Name == "Point")
                    {
                        Point point = (Point)l.Geometry;
                        Line line = new Line(new List<Point> { point });
                        _LPontos.Add(new LINHAS(line, null, l.Name));
                    }
                }
            }

            // Each call overwrites converte. A failed line or polygon file is hidden when a later
            // file succeeds.
            if (_LLinhas.Count > 0)
            {
                converte = ToSHP_Default(_LLinhas, _CLIENTE, _FAZENDA, _TALHAO, typeNome, DotSpatial.Topology.FeatureType.Line);
            }
            if (_LPoligonos.Count > 0)
            {
                // With the Obstacles suffix, a polygon file maps to BIN in GetTypeAndGroupNumber.
                converte = ToSHP_Default(_LPoligonos, _CLIENTE, _FAZENDA, _TALHAO, typeNome, DotSpatial.Topology.FeatureType.Polygon);
            }
            if (_LPontos.Count > 0)
            {
                // With the Flags suffix or the Obstacles suffix, a point file maps to FLG.
                converte = ToSHP_Default(_LPontos, _CLIENTE, _FAZENDA, _TALHAO, typeNome, DotSpatial.Topology.FeatureType.Point);
            }

            return converte;
        }

        /// <summary>
        /// Flattens every session, data set and sample of the wrapped task into one SpatialValue
        /// per sample. Each carries the product, a ring, sensor attributes, an elevation and a time
        /// stamp. These go into a single coverage shapefile. A task without samples writes nothing
        /// and returns false.
        /// </summary>
        private bool ExtraiTask(object item)
        {
            TASK task = (TASK)item;
            bool converte = false;
            List<Classes.SpatialValue> litens = new List<Classes.SpatialValue>();

            // TAREFA is the task the TASK wrapper was built from in AddFieldContents.
            Task op = task.TAREFA;

            foreach (Session session in op.Sessions)
            {
                foreach (DataSet dataSet in session.DataSets)
                {
                    foreach (Sample sample in dataSet.Samples)
                    {
                        #region COLUNAS

                        List<Classes.MeterValue> atts = new List<Classes.MeterValue>();

                        // Starts from default values, so elevation stays unset unless a "height"
                        // sensor is present.
                        Classes.SpatialValue litem = default(Classes.SpatialValue);
                        litem.product = task.PRODUTO;
                        // The loop overwrites points on each pass, so the sample keeps the last
                        // line of its polygon. The geometry must be a Polygon, or the cast throws
                        // and Importa shows the error.
                        foreach (Line l in (Polygon)sample.Geometry)
                        {
                            litem.points = l;
                        }
                        for (int i = 0; i < sample.SampleValues.Count; i++)
                        {
                            SampleValue s = sample.SampleValues[i];
                            // One attribute is added per sample value. This keeps atts[i] aligned
                            // with SampleValues[i] for the index writes below.
                            Classes.MeterValue colunaValues = new Classes.MeterValue
                            {
                                key = s.SensorUseValue.SensorUse.Sensor.Key,
                                unit = s.SensorUseValue.SensorUse.Sensor.Units.ToString(),
                            };
                            atts.Add(colunaValues);
                            // Values are doubles unless a branch below changes the type.
                            atts[i].type = typeof(double);
                            atts[i].value = s.SensorUseValue.Value;
                            // The sensor-type check comes first, so an AppliedVolume sensor never
                            // reaches the key-based branches below.
                            if (s.SensorUseValue.SensorUse.Sensor.SensorType == SensorType.AppliedVolume)
                            {
                                // Multiplies by 10000; for example, 0.015 is stored as 150.
                                atts[i].value = s.SensorUseValue.Value * 10000; //conversão hardcoded   
                            }
                            else if (atts[i].key == "pos_quality")
                            {
                                atts[i].type = typeof(string);
                                // The numeric fix code is replaced by its GPSQuality name, and the
                                // column type changes to string to match.
                                atts[i].value = GetGPS(s.SensorUseValue.Value);
                            }
                            else if (atts[i].key == "height")
                            {
                                // Height also stays in the attribute list. ToSHP_Coverage uses
                                // this copy as the Z value for every vertex of the ring.
                                litem.elevation = s.SensorUseValue.Value;
                            }
                            else if (atts[i].key == "speed" && atts[i].unit == "m_s")
                            {
                                // Converts metres per second to kilometres per hour; for example,
                                // 2.5 becomes 9.
                                atts[i].value = s.SensorUseValue.Value * 3.6;
                            }
                        }
                        // The sample's creation time becomes the Timestamp attribute.
                        litem.timeStamp = sample.CreatedUTC;
                        litem.atts = atts;
                        #endregion
                        litens.Add(litem);
                    }
                }
            }
            if (litens.Count > 0)
            {
                // The operation text becomes "(type) name", or only "(type)" when the task has no
                // name. It goes into the file name and the OPERACAO column.
                _OPERACAO = task.OPERACAO_TIPO;
                if (!string.IsNullOrEmpty(task.OPERACAO_NOME))
                {
                    _OPERACAO += " " + task.OPERACAO_NOME;
                }
                // Reads UpdatedUTC.Value, so the task needs an update time. It is converted to
                // local time and becomes the date part of the file name.
                DateTime d = op.UpdatedUTC.Value.ToLocalTime();
                converte=ToSHP_Coverage(litens.ToArray(), _CLIENTE, _FAZENDA, _TALHAO, _OPERACAO, d);
            }

            return converte;
        }

        /// <summary>
        /// Rounds the value to the nearest integer, half to even, then adds 1 and looks for a
        /// GPSQuality member with that number. For example, 3.0 becomes 4 and returns member 4's
        /// name when one exists. Otherwise the original number's text is returned. A value outside
        /// the int range throws an OverflowException.
        /// </summary>
        internal string GetGPS(double numero)
        {
            string numero_string = numero.ToString();
            int numero_int = System.Convert.ToInt32(numero) + 1;
            if (Enum.IsDefined(typeof(GPSQuality), numero_int))
            {
                numero_string = ((GPSQuality)numero_int).ToString();
            }
            return numero_string;
        }

        #endregion IMPORTACAO

        #region GRAVACAO DE RESULTADOS

        /// <summary>
        /// Guarda nome/localização dos arquivos exportados até aqui, para ser utilizado por outros módulos AGK
        /// </summary>
        /// <param name="arq"></param>
        private void GravaNomeSHP(string arq)
        {
            // A new file starts with the line "1" and gets one path per line after it. Because
            // Importa deletes the file before each run, a run that writes two files produces "1"
            // followed by both paths.
            bool novoArq = false;

            if (!File.Exists(_arqGra))
            {
                novoArq = true;
            }

            // Opens in Append mode, so every call adds to the end of the file. The stream is
            // closed after each path.
            using (StreamWriter w = new StreamWriter(new FileStream(_arqGra, FileMode.Append, FileAccess.Write), System.Text.Encoding.Default))
            {
                if (novoArq) w.WriteLine("1"); //Version de Saída

                w.WriteLine(arq);
            }
        }

        #endregion GRAVACAO DE RESULTADOS

        #region PROCESSOS SHP

        (string type, string groupNumber) GetTypeAndGroupNumber(List<LINHAS> linhas, string CLIENTE, string FAZENDA, string TALHAO, string sufixo, DotSpatial.Topology.FeatureType tipo)
        {
            // Maps the suffix text to a three-letter kind by checking substrings of translated
            // names in a fixed order; the first match wins. The group number stays "00" except for
            // ADA, where ExtractAdaptiveGroupNumber supplies it. For example, a suffix holding the
            // AB curve text gives ("CAB", "00"). A suffix matching nothing gives an empty kind,
            // which ToSHP_Default treats as a reason to put the product in the file name.
            string adaptiveGroupNumberStr = "00";
            string type = "";
            // Boundary is checked before the other names. ExtraiBoundaries passes exactly this
            // text as its suffix.
            if (sufixo.Contains(I18n.TXT("@Adapt_obj_Boundary")))
            {
                type = "BEX";
            }
            else if (sufixo.Contains(I18n.TXT("@HEADLANDS")))
            {
                type = "HBE";
            }
            else if (sufixo.Contains(I18n.TXT("@Trimble_obj_Obstacles")))
            {
                // Under the Obstacles suffix, the feature type picks the kind: polygons are BIN,
                // lines are ADA, points are FLG.
                if (tipo == DotSpatial.Topology.FeatureType.Polygon)
                {
                    type = "BIN";
                }
                else if (tipo == DotSpatial.Topology.FeatureType.Line)
                {
                    type = "ADA";
                    // Reads the name of the first entry only, so callers must pass a non-empty
                    // list. Every caller checks Count first.
                    var result = Tecgraf.FieldData.AdaptiveCurveExtension.ExtractAdaptiveGroupNumber(AdaptiveListImportedTemp, CLIENTE, FAZENDA, TALHAO, linhas[0].NOME);
                    AdaptiveListImportedTemp = result.Item1;
                    adaptiveGroupNumberStr = result.Item2;
                }
                else if (tipo == DotSpatial.Topology.FeatureType.Point)
                {
                    type = "FLG";
                }

            }
            else if (sufixo.Contains(I18n.TXT("@Trimble_obj_ABLine")))
            {
                type = "LAB";
            }
            else if (sufixo.Contains(I18n.TXT("@Trimble_obj_ABCurve")))
            {
                type = "CAB";
            }
            else if (sufixo.Contains(I18n.TXT("@Trimble_obj_AdaptiveCurve")))
            {
                type = "ADA";
                var result = Tecgraf.FieldData.AdaptiveCurveExtension.ExtractAdaptiveGroupNumber(AdaptiveListImportedTemp, CLIENTE, FAZENDA, TALHAO, linhas[0].NOME);
                AdaptiveListImportedTemp = result.Item1;
                adaptiveGroupNumberStr = result.Item2;
            }
            else if (sufixo.Contains(I18n.TXT("@FLAGS").ToUpperInvariant()))
            {
                type = "FLG";
            }
            return (type, adaptiveGroupNumberStr);
        }

        /* Cria SHP */
        private bool ToSHP_Default(List<LINHAS> linhas, string CLIENTE, string FAZENDA, string TALHAO, string sufixo, DotSpatial.Topology.FeatureType tipo)
        {
            // Writes the entries as one shapefile of the given feature type: it sizes the progress
            // bar, builds the attribute table, composes the file name, adds one feature per usable
            // entry, saves, and logs the path. It returns true only when the save and the log both
            // succeed. Any exception there returns false without changing the status label.
            var result = GetTypeAndGroupNumber(linhas, CLIENTE, FAZENDA, TALHAO, sufixo, tipo);
            string type = result.type;
            string adaptiveGroupNumberStr = result.groupNumber;

            // Invoke runs the update on the control's thread and waits for it. Max is the entry
            // count and the designer sets Step to 1, so one PerformStep per entry fills the bar.
            pbrImport.Invoke(new Action(() =>
            {
                pbrImport.Style = ProgressBarStyle.Blocks;
                pbrImport.Minimum = 0;
                pbrImport.Maximum = linhas.Count;
                pbrImport.Value = 0;
            }));

            /* Dot Spatial */
            DotSpatial.Data.FeatureSet fs = new DotSpatial.Data.FeatureSet(tipo);
            // Coordinates are plain X/Y in geographic WGS 84. Longitude is written as X and
            // latitude as Y below.
            fs.CoordinateType = DotSpatial.Data.CoordinateType.Regular;
            fs.Projection = DotSpatial.Projections.KnownCoordinateSystems.Geographic.World.WGS1984;
            // Attribute columns exist when any item has a name, and always for points. Line and
            // polygon rows are filled only for named items.
            if (tipo == DotSpatial.Topology.FeatureType.Point || linhas.Exists(x => x.NOME != null))
            {
                // AGKID is the identifier column. The client, farm, field and name columns use
                // translated headers, so the same translated keys are needed when rows are
                // written.
                fs.DataTable.Columns.Add(new DataColumn("AGKID", typeof(string)));
                fs.DataTable.Columns.Add(new DataColumn(I18n.TXT("@Adapt_CLIENTE"), typeof(string)));
                fs.DataTable.Columns.Add(new DataColumn(I18n.TXT("@Adapt_FAZENDA"), typeof(string)));
                fs.DataTable.Columns.Add(new DataColumn(I18n.TXT("@Adapt_TALHAO"), typeof(string)));
                fs.DataTable.Columns.Add(new DataColumn(I18n.TXT("@Adapt_NOME"), typeof(string)));
            }
            // The product comes from the first entry and is used only when the kind is empty.
            string produto = linhas[0].PRODUTO;
            // Slashes are swapped for '-' in every part of the name before the name is built.
            produto = produto?.Replace("/", "-");
            CLIENTE = CLIENTE?.Replace("/", "-");
            FAZENDA = FAZENDA?.Replace("/", "-");
            TALHAO = TALHAO?.Replace("/", "-");

            // For example, client A, farm B, field C and suffix S give "[A]-[B]-[C]_(TRB) - S".
            // After that, dots are replaced, ".shp" is added, invalid characters become "-", and
            // the export folder is put in front.
            string filename = string.Empty;

            if (type == "" && !string.IsNullOrEmpty(produto))
                filename += produto + "_";

            filename += "[" + CLIENTE + "]-[" + FAZENDA + "]-[" + TALHAO + "]";

            filename += "_(" + _prefixoSHP + ")";

            filename += " - " + sufixo;

            filename = filename.Replace(".", _charReplace);

            filename += ".shp";
            // Invalid characters are stripped from the bare file name before the folder is added,
            // so the folder's own separators are left alone.
            filename = Tecgraf.IO.IO.RemoveInvalidFilenameChars(filename, "-");
            filename = _pathExport + "\\" + filename;

            // Shows only the file name, not the full path, while the file is being built.
            lbStatus.Invoke(new Action(() =>
            {
                lbStatus.Text = I18n.TXT("@Adapt_GRAVANDO") + ":\n" + new FileInfo(filename).Name;
                lbStatus.Refresh();
            }));

            foreach (LINHAS l in linhas)
            {
                DotSpatial.Topology.CoordinateList lista_pontos = new DotSpatial.Topology.CoordinateList();

                if (tipo == DotSpatial.Topology.FeatureType.Line | tipo == DotSpatial.Topology.FeatureType.Polygon)
                {
                    // Lines and polygons need at least two points. Shorter entries add no feature,
                    // but the progress bar still steps for them.
                    if (l.PONTOS.Count >= 2) //Tratamento de Loop Mínimo do DotSpatial
                    {
                        foreach (Point p in l.PONTOS)
                        {
                            // The Z value is 0 because this file type uses Regular coordinates.
                            lista_pontos.Add(new DotSpatial.Topology.Coordinate(p.Longitude, p.Latitude, 0), false);
                        }

                        if (lista_pontos.Count >= 2) //Tratamento de Loop Mínimo do DotSpatial
                        {
                            DotSpatial.Data.IFeature dsLinha = null;
                            if (tipo == DotSpatial.Topology.FeatureType.Line)
                            {
                                dsLinha = fs.AddFeature(new DotSpatial.Topology.LineString(lista_pontos));
                            }
                            else
                            {
                                // Each entry becomes one polygon whose ring is the entry's points
                                // in their stored order.
                                dsLinha = fs.AddFeature(new DotSpatial.Topology.Polygon(lista_pontos));
                            }

                            // Only named entries get attribute values. Unnamed ones keep empty
                            // cells, or have no columns at all when no entry in the list is named.
                            if (l.NOME != null)
                            {
                                // The identifier is built from the cleaned client, farm and field,
                                // the group number, the kind, the name and the entry's product.
                                string agkId = Tecgraf.Utils.Database.CreateAGKID(
                                    CLIENTE, FAZENDA, TALHAO,
                                    adaptiveGroupNumberStr, type, l.NOME, l.PRODUTO);
                                dsLinha.DataRow["AGKID"] = agkId;
                                dsLinha.DataRow[I18n.TXT("@Adapt_CLIENTE")] = CLIENTE;
                                dsLinha.DataRow[I18n.TXT("@Adapt_FAZENDA")] = FAZENDA;
                                dsLinha.DataRow[I18n.TXT("@Adapt_TALHAO")] = TALHAO;
                                dsLinha.DataRow[I18n.TXT("@Adapt_NOME")] = l.NOME;
                            }
                        }
                    }
                }
                else if (tipo == DotSpatial.Topology.FeatureType.Point)
                {
                    // Only the first point of each entry is used. ExtraiLandmarks wraps each point
                    // in a one-point line, so nothing is lost.
                    Point p = l.PONTOS[0];
                    DotSpatial.Data.IFeature dsLinha = fs.AddFeature(new DotSpatial.Topology.Point(new DotSpatial.Topology.Coordinate(p.Longitude, p.Latitude)));
                    // Points build their id inline. For example, client A, farm B, field C, group
                    // 00, kind FLG and name Rock give "A#B#C#00#FLG#Rock". This branch writes the
                    // attribute columns for every point, named or not.
                    dsLinha.DataRow["AGKID"] = CLIENTE + "#" + FAZENDA + "#" + TALHAO + "#" + adaptiveGroupNumberStr + "#" + type + "#" + l.NOME;
                    dsLinha.DataRow[I18n.TXT("@Adapt_CLIENTE")] = CLIENTE;
                    dsLinha.DataRow[I18n.TXT("@Adapt_FAZENDA")] = FAZENDA;
                    dsLinha.DataRow[I18n.TXT("@Adapt_TALHAO")] = TALHAO;
                    dsLinha.DataRow[I18n.TXT("@Adapt_NOME")] = l.NOME;
                }
                // Steps once per entry, whether or not a feature was added.
                pbrImport.Invoke(new Action(() =>
                {
                    pbrImport.PerformStep(); //Barra de Progresso                        
                }));
            }
            try
            {
                // Saves with overwrite on, so an earlier file with the same name is replaced. The
                // path is logged only after the save succeeds.
                fs.SaveAs(filename, true);
                GravaNomeSHP(filename);

                lbStatus.Invoke(new Action(() =>
                {
                    lbStatus.Text = I18n.TXT("@Adapt_SUCESSO");
                }));
                return true;
            }
            catch (Exception)
            {
                // A failed save or log leaves the file missing from the control file, and Importa
                // marks the node red.
                return false;
            }
        }

        /// <summary>
        /// Cria um arquivo SHP com os poligonos e dados de sensor de cada visita
        /// </summary>
        /// <param name="LITENS"></param>
        /// <param name="CLIENTE"></param>
        /// <param name="FAZENDA"></param>
        /// <param name="TALHAO"></param>
        /// <param name="OPERACAO"></param>
        /// <param name="DATA"></param>
        private bool ToSHP_Coverage(Classes.SpatialValue[] LITENS, string CLIENTE, string FAZENDA, string TALHAO, string OPERACAO, DateTime? DATA)
        {
            // Writes one polygon shapefile with Z values for a task's samples. It adds fixed
            // client, farm, field, operation, product and time-stamp columns, plus one column per
            // distinct sensor. Only rings with at least three points become features. The bar's
            // maximum is the sample count, but it steps only for features, so it can stop short of
            // full.
            pbrImport.Invoke(new Action(() =>
            {
                pbrImport.Style = ProgressBarStyle.Blocks;
                pbrImport.Minimum = 0;
                pbrImport.Maximum = LITENS.Length;
                pbrImport.Value = 0;
            }));

            // Resets the shared line list. This method does not use it further.
            _LLinhas = new List<LINHAS>();

            // Reads the product from the first sample, so the array must not be empty. ExtraiTask
            // checks this before calling.
            string PRODUTO = LITENS[0].product;
            CLIENTE = CLIENTE?.Replace("/", "-");
            FAZENDA = FAZENDA?.Replace("/", "-");
            TALHAO = TALHAO?.Replace("/", "-");
            // Uses the current culture's short date and removes only slashes. Other separators,
            // such as dots, are removed later by the dot replacement.
            string dt = DATA.HasValue ? DATA.Value.ToShortDateString().Replace("/", "") : "";
            string filename = string.Empty;
            // The file name is "_[date]_operation_product_[client]-[farm]-[field]_(TRB) -
            // COVERAGES.shp", with each optional part left out when empty. It begins with "_" when
            // the date is present.
            if (!string.IsNullOrEmpty(dt))
                filename += "_[" + dt + "]";
            if (!string.IsNullOrEmpty(OPERACAO))
                filename += "_" + OPERACAO.Replace("/", "-");
            if (!string.IsNullOrEmpty(PRODUTO))
                filename += "_" + PRODUTO.Replace("/", "-");
            filename += "_[" + CLIENTE + "]-[" + FAZENDA + "]-[" + TALHAO + "]";
            filename += "_(" + _prefixoSHP + ")";
            // Dots are replaced before the fixed ending is added, so the ".shp" extension stays
            // intact.
            filename = filename.Replace(".", _charReplace);
            filename += " - COVERAGES.shp";
            filename = Tecgraf.IO.IO.RemoveInvalidFilenameChars(filename, "-");
            filename = _pathExport + "\\" + filename;

            lbStatus.Invoke(new Action(() =>
            {
                lbStatus.Text = I18n.TXT("@Adapt_GRAVANDO") + ":\n" + new FileInfo(filename).Name;
                lbStatus.Refresh();
            }));

            try
            {
                DotSpatial.Data.FeatureSet fs = new DotSpatial.Data.FeatureSet(DotSpatial.Topology.FeatureType.Polygon);
                // The Z coordinate type lets each vertex carry the sample's elevation.
                fs.CoordinateType = DotSpatial.Data.CoordinateType.Z;
                fs.Projection = DotSpatial.Projections.KnownCoordinateSystems.Geographic.World.WGS1984;

                fs.DataTable.Columns.Add(new DataColumn(I18n.TXT("@Adapt_CLIENTE"), typeof(string)));
                fs.DataTable.Columns.Add(new DataColumn(I18n.TXT("@Adapt_FAZENDA"), typeof(string)));
                fs.DataTable.Columns.Add(new DataColumn(I18n.TXT("@Adapt_TALHAO"), typeof(string)));
                fs.DataTable.Columns.Add(new DataColumn(I18n.TXT("@Adapt_OPERACAO"), typeof(string)));
                fs.DataTable.Columns.Add(new DataColumn(I18n.TXT("@Adapt_PRODUTO"), typeof(string)));
                fs.DataTable.Columns.Add(new DataColumn("Timestamp", typeof(string)));

                /* Adiciona colunas no datatable */
                foreach (ColunasSHP coluna in ColunasSHP.SearchUnique(LITENS.ToList()))
                {
                    // Rows later write sensor values under Utils.NomeAmigavel of each key. A name
                    // with no matching column here makes the DataRow indexer throw, which ends the
                    // method with false.
                    fs.DataTable.Columns.Add(new DataColumn(coluna.nomeNovo, coluna.type));
                }

                foreach (Classes.SpatialValue litem in LITENS)
                {
                    DotSpatial.Topology.CoordinateList lista_pontos = new DotSpatial.Topology.CoordinateList();

                    // Needs at least three points to make a ring. Samples with fewer are skipped
                    // without a progress step.
                    if (litem.points.Count >= 3) //Tratamento de Loop Mínimo do DotSpatial
                    {
                        double elevation = 0;
                        // Uses 0 when the sample had no "height" sensor. Every vertex of the ring
                        // gets the same Z.
                        if (litem.elevation != null) elevation = (double)litem.elevation;

                        foreach (Point p in litem.points)
                        {
                            lista_pontos.Add(new DotSpatial.Topology.Coordinate(p.Longitude, p.Latitude, elevation), false);
                        }

                        DotSpatial.Data.IFeature dscoluna = fs.AddFeature(new DotSpatial.Topology.Polygon(lista_pontos));
                        dscoluna.DataRow[I18n.TXT("@Adapt_CLIENTE")] = CLIENTE;
                        dscoluna.DataRow[I18n.TXT("@Adapt_FAZENDA")] = FAZENDA;
                        dscoluna.DataRow[I18n.TXT("@Adapt_TALHAO")] = TALHAO;
                        dscoluna.DataRow[I18n.TXT("@Adapt_OPERACAO")] = OPERACAO;
                        dscoluna.DataRow[I18n.TXT("@Adapt_PRODUTO")] = PRODUTO;
                        dscoluna.DataRow["Timestamp"] = litem.timeStamp;

                        // Writes the converted values from ExtraiTask, such as km/h speeds and GPS
                        // quality names, into the matching columns.
                        foreach (Classes.MeterValue atts in litem.atts)
                        {
                            string nome = Utils.NomeAmigavel(atts.key);
                            dscoluna.DataRow[nome] = atts.value;
                        }

                        pbrImport.Invoke(new Action(() =>
                        {
                            pbrImport.PerformStep();
                        }));
                    }
                }
                // With no features, nothing is saved or logged, yet the method still returns true
                // and Importa paints the node blue.
                if (fs.Features.Count > 0)
                {
                    try
                    {
                        fs.SaveAs(filename, true);
                        GravaNomeSHP(filename);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Any other failure while building the table or features returns false, and no
                // file is written.
                return false;
            }
        }

        #endregion PROCESSOS SHP

        #region FORM

        //----- DECODIFICAÇÃO DO CARTÃO ------

        private void PreencheNodes(Summary _catalog)
        {
            // Builds the client, farm and field levels of the tree from the summary. Names are
            // sorted at each level, node keys are lower-cased names and node texts are the
            // original names. Each level calls Find before Add so that nodes with the same key are
            // reused. Fields without a farm are collected first and listed at the end, under a
            // client node and a farm node that both use the translated "not defined" name.
            TreeNode nodeCLI = null;
            TreeNode nodeFAZ = null;
            TreeNode nodeTAL = null;
            TreeNode[] nodeS = null;

            // Collected before the loop. These fields would otherwise never be reached, because
            // the loop only walks fields through their farm.
            List<Field> fld_sem_farm = _catalog.Fields.Where(x => x.Farm == null).OrderBy(x => x.Name).ToList();

            List<Trimble.Ag.FarmModel.Client> list_grower = _catalog.Clients.OrderBy(x => x.Name).ToList();
            for (int i = 0; i < list_grower.Count; i++)
            {
                Trimble.Ag.FarmModel.Client grower = list_grower.ElementAt(i);
                nodeS = tree.Nodes.Find(grower.Name, false);
                if (nodeS.Length == 0)
                {
                    // Adds the client with its name lower-cased as the key and the original name
                    // as the text.
                    nodeCLI = tree.Nodes.Add(grower.Name.ToLowerInvariant(), grower.Name);
                }
                else
                {
                    nodeCLI = nodeS[0];
                }


                // Links farms by Client.Key, so every farm needs a client for this query.
                List<Farm> list_farm = _catalog.Farms.Where(x => x.Client.Key == grower.Key).OrderBy(x => x.Name).ToList();
                for (int j = 0; j < list_farm.Count; j++)
                {
                    Farm farm = list_farm[j];
                    // Farm nodes are found and added by lower-case name, so two farms whose names
                    // differ only in case share one node.
                    nodeS = nodeCLI.Nodes.Find(farm.Name.ToLowerInvariant(), false);
                    if (nodeS.Length == 0)
                    {
                        nodeFAZ = nodeCLI.Nodes.Add(farm.Name.ToLowerInvariant(), farm.Name);
                    }
                    else
                    {
                        nodeFAZ = nodeS[0];
                    }

                    //ORGANIZA FIELDS PRIMEIRO
                    List<Field> fld_com_farm = _catalog.Fields.Where(x => x.Farm != null && x.Farm.Key == farm.Key).OrderBy(x => x.Name).ToList();


                    // Fields are matched to the farm by Farm.Key, not by object identity.
                    for (int k = 0; k < fld_com_farm.Count; k++)
                    {
                        Field field = fld_com_farm[k];

                        nodeS = nodeFAZ.Nodes.Find(field.Name.ToLowerInvariant(), false);
                        if (nodeS.Length == 0)
                        {
                            nodeTAL = nodeFAZ.Nodes.Add(field.Name.ToLowerInvariant(), field.Name);
                        }
                        else
                        {
                            nodeTAL = nodeS[0];
                        }

                        // Each field adds its items under its own node, even when that node was
                        // reused for another field with the same name.
                        AddFieldContents(field, nodeTAL);
                    }

                }
            }

            // Unlike the other levels, these two group nodes are added without a Find first.
            if (fld_sem_farm.Count > 0)
            {
                string name_unknown = I18n.TXT("@NotDefinedName");
                nodeCLI = tree.Nodes.Add(name_unknown, name_unknown);
                nodeFAZ = nodeCLI.Nodes.Add(name_unknown, name_unknown);

                foreach (Field field in fld_sem_farm)
                {
                    nodeS = nodeFAZ.Nodes.Find(field.Name.ToLowerInvariant(), false);
                    if (nodeS.Length == 0)
                    {
                        nodeTAL = nodeFAZ.Nodes.Add(field.Name.ToLowerInvariant(), field.Name);
                    }
                    else
                    {
                        nodeTAL = nodeS[0];
                    }

                    AddFieldContents(field, nodeTAL);
                }
            }
        }

        private void AddFieldContents(Field field, TreeNode nodeTal)
        {
            // The boundary item is tagged with the field's Boundary object. ExtraiDados accepts it
            // only when that object's runtime type is named MultiPolygon.
            if (field.Boundary != null)
            {
                string tipo = Utils.NomeAmigavel("Boundary");
                TreeNode nod = nodeTal.Nodes.Add(tipo.ToLowerInvariant(), tipo);
                nod.Tag = field.Boundary;
            }

            // Sorts guidance patterns by runtime type name into curves and AB lines. Pattern kinds
            // with other names are not listed. Each pattern gets its own node tagged with the
            // single pattern; curves come first, then AB lines, each group sorted by name.
            if (field.GuidanceGroups.Count > 0)
            {
                #region REFERENCE LINES

                //CURVES
                List<Pattern> curve = new List<Pattern>();
                //ABLINES
                List<Pattern> abline = new List<Pattern>();

                foreach (PatternGroup patternG in field.GuidanceGroups)
                {
                    foreach (Pattern pattern in patternG.Patterns.ToList())
                    {
                        if (pattern.GetType().Name == "Curve")
                        {
                            curve.Add(pattern);
                        }
                        else if (pattern.GetType().Name == "ABLine")
                        {
                            abline.Add(pattern);
                        }
                    }
                }

                if (curve.Count > 0)
                {
                    foreach (Pattern pattern in curve.OrderBy(x => x.Name).ToList())
                    {
                        // The node text is "(kind) name". The bracketed form is why
                        // SelectNodesbyType also tests "(" plus the chosen text.
                        string tipo = "(" + Utils.NomeAmigavel("Curve") + ") " + pattern.Name;
                        TreeNode nod = nodeTal.Nodes.Add(tipo.ToLowerInvariant(), tipo);
                        nod.Tag = pattern;
                    }
                }
                if (abline.Count > 0)
                {
                    foreach (Pattern pattern in abline.OrderBy(x => x.Name).ToList())
                    {
                        string tipo = "(" + Utils.NomeAmigavel("ABLine") + ") " + pattern.Name;
                        TreeNode nod = nodeTal.Nodes.Add(tipo.ToLowerInvariant(), tipo);
                        nod.Tag = pattern;
                    }
                }

                #endregion REFERENCE LINES
            }

            #region LANDMARKS

            // All landmarks are read once and sorted into three lists that become the adaptive,
            // obstacle and flag nodes.
            List<Landmark> landmarks = field.GetLandmarks(true, false).ToList();
            //ADAPTATIVE
            List<Landmark> landmarks_Ad = new List<Landmark>();
            //OBSTACLES
            List<Landmark> landmarks_OB = new List<Landmark>();
            //FLAGS
            List<Landmark> landmarks_FL = new List<Landmark>();
            if (landmarks.Count > 0)
            {
                foreach (Landmark l in landmarks)
                {
                    if (l.Type == LandmarkType.Area)
                    {
                        // Compares full type names. Geometry of any other type in an Area landmark
                        // is not listed.
                        string geoTip = l.Geometry.GetType().ToString();
                        if (geoTip == "Trimble.Ag.FarmModel.Spatial.Line") //AdaptBorder
                        {
                            landmarks_Ad.Add(l);
                        }
                        else if (geoTip == "Trimble.Ag.FarmModel.Spatial.Point")
                        {
                            landmarks_FL.Add(l);
                        }
                        else if (geoTip == "Trimble.Ag.FarmModel.Spatial.Polygon" | geoTip == "Trimble.Ag.FarmModel.Spatial.MultiPolygon") //Obstacles
                        {
                            // Both Polygon and MultiPolygon area landmarks are grouped as
                            // obstacles.
                            landmarks_OB.Add(l);
                        }
                    }
                    else if (l.Type == LandmarkType.Flag)
                    {
                        landmarks_FL.Add(l);
                    }
                    else
                    {
                        // A crop zone, environmental zone or red flag is left out when the first
                        // point of its first ring equals the first point of any boundary polygon.
                        // For example, a zone starting at the same latitude and longitude as the
                        // boundary's first point is skipped. These types must carry Polygon
                        // geometry because of the cast.
                        if (l.Type == LandmarkType.CropTreatmentZone || l.Type == LandmarkType.EnvironmentalTreatmentZone || l.Type == LandmarkType.RedFlag)
                        {
                            // Reads the first point of the first line of the polygon.
                            Point pl = ((Polygon)l.Geometry)[0][0]; //Primeiro Ponto
                            bool flag = false;
                            if (field.Boundary != null)
                            {
                                foreach (Polygon b in field.Boundary)
                                {
                                    Point pb = b[0][0];
                                    if (pl.Latitude == pb.Latitude && pl.Longitude == pb.Longitude)
                                    {
                                        flag = true;
                                        break;
                                    }
                                }
                            }
                            if (flag)
                            {
                                // Moves to the next landmark without adding this one to the
                                // obstacles.
                                continue;
                            }
                        }
                        // All other landmark types, and zones that did not match the boundary,
                        // become obstacles.
                        landmarks_OB.Add(l);
                    }
                }
                if (landmarks_Ad.Count > 0)
                {
                    // Adaptive landmarks are grouped by name. Each distinct name gets one node
                    // tagged with a List of Landmark, which ExtraiDados recognises by its full
                    // type name.
                    foreach (var group in landmarks_Ad.OrderBy(x => x.Name).GroupBy(x => x.Name).ToList())
                    {
                        string tipo = "(" + Utils.NomeAmigavel("Adaptive") + ") " + group.Key;
                        TreeNode nod = nodeTal.Nodes.Add(tipo.ToLowerInvariant(), tipo);
                        nod.Tag = group.ToList();
                    }
                }
                if (landmarks_OB.Count > 0)
                {
                    // All obstacles share a single node, and all flags another. Each exports as a
                    // whole list.
                    string tipo = Utils.NomeAmigavel("Obstacle");
                    TreeNode nod = nodeTal.Nodes.Add(tipo.ToLowerInvariant(), tipo);
                    nod.Tag = landmarks_OB;
                }
                if (landmarks_FL.Count > 0)
                {
                    string tipo = Utils.NomeAmigavel("Flag");
                    TreeNode nod = nodeTal.Nodes.Add(tipo.ToLowerInvariant(), tipo);
                    nod.Tag = landmarks_FL;
                }

            }

            #endregion LANDMARKS

            #region SENSOR DATA - COVERAGE

            // Lists the tasks of this field, matched by reference, newest first. Tasks without
            // sessions are skipped. Each node text reads "(type) name - crop - product + product
            // [local date]", with empty parts left out. Only the first session's products are
            // used. The TASK wrapper carries the operation type, the name and the product text
            // that ExtraiTask reads.
            List<Trimble.Ag.FarmModel.Task> taskList = summaryR.Tasks.Where(x => x.Field == field).OrderByDescending(x => x.UpdatedUTC).ToList();
            foreach (Trimble.Ag.FarmModel.Task task in taskList)
            {
                if (task.Sessions == null || task.Sessions.Count == 0) continue;
                TASK tk = new TASK(task);
                Session session = task.Sessions[0];
                string tipo = Utils.NomeAmigavel(task.Type.ToString());
                string nomeSHP = "(" + tipo + ")";
                tk.OPERACAO_TIPO = "(" + tipo + ")";
                if (!string.IsNullOrEmpty(task.Name))
                {
                    nomeSHP = nomeSHP + " " + task.Name;
                    tk.OPERACAO_NOME = task.Name;
                }
                if (task.Crop != null)
                {
                    nomeSHP = nomeSHP + " - " + task.Crop.Name;
                    tk.PRODUTO = task.Crop.Name;
                }
                if (session.Products != null && session.Products.Count > 0)
                {
                    nomeSHP = nomeSHP + " - ";
                    foreach (ProductUse p in session.Products)
                    {
                        if (p.Product != null)
                        {
                            nomeSHP = nomeSHP + p.Product.Name + " + ";
                            tk.PRODUTO = tk.PRODUTO + p.Product.Name + " + ";
                        }
                    }
                    // Removes the trailing " + " only when at least one product was added, so the
                    // label and product text end on the last product name.
                    if (nomeSHP.EndsWith(" + "))
                    {
                        nomeSHP = nomeSHP.Substring(0, nomeSHP.Length - 3);
                        tk.PRODUTO = tk.PRODUTO.Substring(0, tk.PRODUTO.Length - 3);
                    }
                }
                // The date in the label is the local short date of the task's last update. It is
                // only shown when the task has one.
                if (task.UpdatedUTC.HasValue)
                {
                    nomeSHP += " [" + task.UpdatedUTC.Value.ToLocalTime().ToShortDateString() + "]";
                }
                //Inclui SHP
                nodeTal.Nodes.Add(tipo.ToLowerInvariant(), nomeSHP).Tag = tk;
            }

            #endregion SENSOR DATA - COVERAGE
        }

        /// <summary>
        /// Removes empty branches in two passes. First it removes farm nodes with no fields, then
        /// client nodes left with no farms. Field nodes without items are kept. Nodes are collected
        /// before removal because removing while walking a Nodes collection would break the
        /// enumeration. For example, a client whose only farm has no fields loses the farm in the
        /// first pass and is removed in the second.
        /// </summary>
        private void LimpaNodesVazios(TreeView tree)
        {
            List<TreeNode> nds = new List<TreeNode>();
            foreach (TreeNode nod in tree.Nodes)
            {
                foreach (TreeNode nod2 in nod.Nodes)
                {
                    if (nod2.Nodes.Count == 0)
                    {
                        nds.Add(nod2);
                    }
                }
            }
            foreach (TreeNode nd in nds)
            {
                nd.Remove();
            }

            nds = new List<TreeNode>();
            foreach (TreeNode nod in tree.Nodes)
            {
                if (nod.Nodes.Count == 0)
                {
                    nds.Add(nod);
                }
            }
            foreach (TreeNode nd in nds)
            {
                nd.Remove();
            }
        }

        #endregion FORM

        #region CONTROLES 

        /// <summary>
        /// Desmarca todos os TreeNodes
        /// </summary>
        private void UncheckNodes()
        {
            // Unchecks every item node, fourth level only, through tree.Invoke. Each change raises
            // AfterCheck, which re-runs LiberaImport.
            foreach (TreeNode nodeGroup in tree.Nodes)//Clients           
            {
                foreach (TreeNode nodeFarm in nodeGroup.Nodes)//Farms
                {
                    foreach (TreeNode nodeField in nodeFarm.Nodes)//Fields
                    {
                        foreach (TreeNode nodeItem in nodeField.Nodes)//Childs
                        {
                            if (nodeItem.Checked == true)
                            {
                                tree.Invoke(new Action(() =>
                                {
                                    nodeItem.Checked = false;
                                }));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cascades a mouse check down from a client, farm or field node, but only into expanded
        /// nodes; collapsed branches keep their state. The assignments made here raise AfterCheck
        /// again with a non-mouse action, so they do not cascade further but each one runs
        /// LiberaImport. Clicks on items only refresh the buttons.
        /// </summary>
        private void tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.ByMouse)
            {
                int lvl = e.Node.Level;
                #region Filhos
                switch (lvl)
                {
                    case 0: //grower
                        // At client level, a farm is followed only if it is expanded, and its
                        // fields likewise, so items change only along fully expanded paths.
                        if (e.Node.IsExpanded)
                        {
                            foreach (TreeNode node1 in e.Node.Nodes) //Farm
                            {
                                if (node1.IsExpanded)
                                {
                                    node1.Checked = e.Node.Checked;
                                    foreach (TreeNode node2 in node1.Nodes) //field
                                    {
                                        if (node2.IsExpanded)
                                        {
                                            node2.Checked = e.Node.Checked;
                                            foreach (TreeNode node3 in node2.Nodes) //Itens
                                            {
                                                node3.Checked = e.Node.Checked;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case 1: // Farm
                        if (e.Node.IsExpanded)
                        {
                            foreach (TreeNode node1 in e.Node.Nodes) //field
                            {
                                if (node1.IsExpanded)
                                {
                                    node1.Checked = e.Node.Checked;
                                    foreach (TreeNode node2 in node1.Nodes) //Itens
                                    {
                                        node2.Checked = e.Node.Checked;
                                    }
                                }
                            }
                        }
                        break;
                    case 2: //field
                        if (e.Node.IsExpanded)
                        {
                            foreach (TreeNode node in e.Node.Nodes)//Itens
                            {
                                node.Checked = e.Node.Checked;
                            }
                        }
                        break;
                }
                #endregion
            }
            // Runs for every check change, whether from the mouse or from code, so the buttons
            // always follow the current selection.
            LiberaImport();
        }

        /// <summary>
        /// Checks every item node whose text starts with the chosen text, with or without a leading
        /// "(". It never unchecks anything, so repeated choices add to the selection.
        /// </summary>
        private void SelectNodesbyType(string selected)
        {
            foreach (TreeNode nodeGroup in tree.Nodes)//Growers            
            {
                foreach (TreeNode nodeFarm in nodeGroup.Nodes)//farms
                {
                    foreach (TreeNode nodeField in nodeFarm.Nodes)//fields
                    {
                        foreach (TreeNode nodeItem in nodeField.Nodes)//childs
                        {

                            if (nodeItem.Text.StartsWith(selected) | nodeItem.Text.StartsWith("(" + selected))
                            {
                                tree.Invoke(new Action(() =>
                                {
                                    nodeItem.Checked = true;
                                }));
                            }
                        }
                    }
                }
            }
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            // Ookii's Vista-style folder picker, with a New Folder button and the translated
            // description as its title.
            VistaFolderBrowserDialog dlg = new VistaFolderBrowserDialog()
            {
                Description = I18n.TXT("@Trimble_IMP_FOLDER"),
                ShowNewFolderButton = true,
                UseDescriptionForTitle = true
            };

            // Cancel keeps the previous folder and the current tree.
            if (dlg.ShowDialog() == DialogResult.Cancel) return;

            // txtPath is disabled in the designer and only shows the path. Each choice, even of
            // the same folder, triggers a full re-read.
            _folder = txtPath.Text = dlg.SelectedPath;
            InstanciaCartao();
        }

        /// <summary>
        /// Enables Convert and Import only when at least one item node is checked. It also shows
        /// the no-selection text in the status label or clears it.
        /// </summary>
        private void LiberaImport()
        {
            bool libera = false;
            bool ok = false;
            foreach (TreeNode node in tree.Nodes)
            {
                foreach (TreeNode node1 in node.Nodes)
                {
                    foreach (TreeNode node2 in node1.Nodes)
                    {
                        foreach (TreeNode node3 in node2.Nodes)
                        {
                            if (node3.Checked)
                            {
                                ok = true;
                                // This break leaves only the innermost loop. The outer loops keep
                                // walking, but ok stays true.
                                break;
                            }
                        }
                    }
                }
            }

            if (!ok)
            {
                lbStatus.Text = I18n.TXT("@Adapt_lbStatus_SemSelecao");
                libera = false;
            }
            else
            {
                lbStatus.Text = string.Empty;
                libera = true;
            }

            btnConvert.Enabled = libera;
            btnImport.Enabled = libera;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Exits without the status write done in LEITURA_FormClosing.
            Utils.Exit();
        }

        private void LEITURA_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the summary before choosing the status written for the caller.
            summaryR.Dispose();
            if (!_soConverte & _sucess)
            {
                // Status "1" is written only when the last run was an Import with at least one
                // success. Convert runs, failed runs and closing without a run write "0".
                Tecgraf.Utils.TecgrafIO.GravaStatus("1");
            }
            else
            {
                Tecgraf.Utils.TecgrafIO.GravaStatus("0");
            }
            Utils.Exit();
        }

        private void btnImportStream_Click(object sender, EventArgs e)
        {
            // Re-reads the same folder into the same summaryR and rebuilds the tree.
            ImportaECarregaStream();
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            // Sets the mode before Importa, which reads it at the end to decide whether to offer
            // the folder or exit.
            _soConverte = true;
            Importa();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            // Import mode makes Importa end by calling Utils.Exit.
            _soConverte = false;
            Importa();
            // Set after the work, as .NET closes a modal form only once the click is handled.
            DialogResult = DialogResult.OK;
        }

        private void cbSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guard skips the second event raised when the index is reset to -1 below.
            if (cbSelect.SelectedIndex != -1)
            {
                SelectNodesbyType(cbSelect.SelectedItem.ToString());
                // Clears the choice so that picking the same entry again still raises the event.
                cbSelect.SelectedIndex = -1;
            }
        }

        #endregion CONTROLES
    }
}
