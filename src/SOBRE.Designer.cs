using System.Windows.Forms;

namespace AgroCAD_ABOUT
{
    partial class SOBRE
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbAgroCAD = new System.Windows.Forms.PictureBox();
            this.pbTrimble = new System.Windows.Forms.PictureBox();
            this.lbVersao = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbAgroCAD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrimble)).BeginInit();
            this.SuspendLayout();
            // 
            // pbAgroCAD
            // 
            this.pbAgroCAD.Image = global::Interface_TRIMBLE.Properties.Resources.AGROCAD_ISOLADO_COLOR;
            this.pbAgroCAD.Location = new System.Drawing.Point(12, 12);
            this.pbAgroCAD.Name = "pbAgroCAD";
            this.pbAgroCAD.Size = new System.Drawing.Size(180, 82);
            this.pbAgroCAD.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbAgroCAD.TabIndex = 0;
            this.pbAgroCAD.TabStop = false;
            // 
            // pbTrimble
            // 
            this.pbTrimble.Image = global::Interface_TRIMBLE.Properties.Resources.Trimble_logo;
            this.pbTrimble.Location = new System.Drawing.Point(205, 12);
            this.pbTrimble.Name = "pbTrimble";
            this.pbTrimble.Size = new System.Drawing.Size(180, 82);
            this.pbTrimble.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbTrimble.TabIndex = 1;
            this.pbTrimble.TabStop = false;
            // 
            // lbVersao
            // 
            this.lbVersao.AutoSize = true;
            this.lbVersao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.lbVersao.Location = new System.Drawing.Point(12, 110);
            this.lbVersao.Name = "lbVersao";
            this.lbVersao.Size = new System.Drawing.Size(48, 13);
            this.lbVersao.TabIndex = 2;
            this.lbVersao.Text = "lbVersao";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Location = new System.Drawing.Point(290, 140);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(95, 38);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // SOBRE
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(400, 192);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbVersao);
            this.Controls.Add(this.pbTrimble);
            this.Controls.Add(this.pbAgroCAD);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SOBRE";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sobre";
            ((System.ComponentModel.ISupportInitialize)(this.pbAgroCAD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrimble)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private PictureBox pbAgroCAD;
        private PictureBox pbTrimble;
        private Label lbVersao;
        private Button btnOk;
    }
}
