/*
 * Dialog that asks which input format to read before an import. OK starts disabled and is enabled
 * once a radio button is checked. AgData hides this dialog, runs the LEITURA form modally and then
 * exits; AgGPS and Cancel write a status code through TecgrafIO and exit without reading anything.
 */
using AGK_Translation_Loader;
using System;
using System.Windows.Forms;
using Tecgraf.Utils;

namespace Interface_TRIMBLE
{
	public class Pre_Import : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Button btnOk;
		private Button btnCancel;
		private GroupBox gbFormato;
		private Label lbAgData;
		private Label lbAgGPS;
		private RadioButton rbAgGPS;
		private RadioButton rbAgData;
		public Pre_Import()
		{
			InitializeComponent();
			this.Text = I18n.TXT("@Trimble_IMP_APPNAME");
			gbFormato.Text = I18n.TXT("@Trimble_IMP_gbFormato");
			lbAgGPS.Text = Utils._DisplaysAgGPS;
			lbAgData.Text = Utils._DisplaysAgData;
			btnOk.Text = I18n.TXT("@BT_OK");
			btnCancel.Text = I18n.TXT("@BT_CANCEL");
		}
		private void btnOk_Click(object sender, EventArgs e)
		{
			if(rbAgData.Checked)
			{
				this.Hide();
				LEITURA leitura = new LEITURA();
				leitura.ShowDialog();
				// The reader ends the program; under Mono, Application.Exit ends only its modal loop.
				Utils.Exit();
			}
			else
			{
				TecgrafIO.GravaStatus("2");
				Utils.Exit();
			}
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			TecgrafIO.GravaStatus("0");
			Utils.Exit();
		}
		private void rbCheckedChanged(object sender, EventArgs e)
		{
			// Both radio buttons sit in one group box and exclude each other, so once either is
			// checked OK stays enabled; the else branch only applies before the first choice.
			if(rbAgData.Checked || rbAgGPS.Checked)
			{
				btnOk.Enabled = true;
			}
			else
			{
				btnOk.Enabled = false;
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.gbFormato = new GroupBox();
			this.rbAgData = new RadioButton();
			this.rbAgGPS = new RadioButton();
			this.lbAgData = new Label();
			this.lbAgGPS = new Label();
			this.gbFormato.SuspendLayout();
			base.SuspendLayout();
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnOk.Enabled = false;
			this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.btnOk.Location = new System.Drawing.Point(93, 125);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(150, 38);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += btnOk_Click;
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.btnCancel.Location = new System.Drawing.Point(249, 125);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(150, 38);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += btnCancel_Click;
			this.gbFormato.Controls.Add(this.rbAgData);
			this.gbFormato.Controls.Add(this.rbAgGPS);
			this.gbFormato.Controls.Add(this.lbAgData);
			this.gbFormato.Controls.Add(this.lbAgGPS);
			this.gbFormato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.gbFormato.Location = new System.Drawing.Point(12, 12);
			this.gbFormato.Name = "gbFormato";
			this.gbFormato.Size = new System.Drawing.Size(470, 96);
			this.gbFormato.TabIndex = 7;
			this.gbFormato.TabStop = false;
			this.gbFormato.Text = "Formato de Entrada";
			this.rbAgData.AutoSize = true;
			this.rbAgData.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.rbAgData.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.rbAgData.Location = new System.Drawing.Point(42, 60);
			this.rbAgData.Name = "rbAgData";
			this.rbAgData.Size = new System.Drawing.Size(92, 24);
			this.rbAgData.TabIndex = 2;
			this.rbAgData.TabStop = true;
			this.rbAgData.Text = "AgData";
			this.rbAgData.UseVisualStyleBackColor = true;
			this.rbAgData.CheckedChanged += rbCheckedChanged;
			this.rbAgGPS.AutoSize = true;
			this.rbAgGPS.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.rbAgGPS.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.rbAgGPS.Location = new System.Drawing.Point(42, 27);
			this.rbAgGPS.Name = "rbAgGPS";
			this.rbAgGPS.Size = new System.Drawing.Size(90, 24);
			this.rbAgGPS.TabIndex = 2;
			this.rbAgGPS.TabStop = true;
			this.rbAgGPS.Text = "AgGPS";
			this.rbAgGPS.UseVisualStyleBackColor = true;
			this.rbAgGPS.CheckedChanged += rbCheckedChanged;
			this.lbAgData.AutoSize = true;
			this.lbAgData.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.lbAgData.Location = new System.Drawing.Point(166, 62);
			this.lbAgData.Name = "lbAgData";
			this.lbAgData.Size = new System.Drawing.Size(244, 20);
			this.lbAgData.TabIndex = 1;
			this.lbAgData.Text = "( TMX / MMX / GFX / XCN )";
			this.lbAgGPS.AutoSize = true;
			this.lbAgGPS.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.lbAgGPS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbAgGPS.Location = new System.Drawing.Point(166, 29);
			this.lbAgGPS.Name = "lbAgGPS";
			this.lbAgGPS.Size = new System.Drawing.Size(267, 20);
			this.lbAgGPS.TabIndex = 1;
			this.lbAgGPS.Text = "( CFX / FMX / EZ-Guide / FM )";
			base.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoSize = true;
			base.ClientSize = new System.Drawing.Size(508, 177);
			base.ControlBox = false;
			base.Controls.Add(this.gbFormato);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOk);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Pre_Import";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Trimble Import";
			this.gbFormato.ResumeLayout(false);
			this.gbFormato.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
