using System.Windows.Forms;

namespace Interface_TRIMBLE
{
    partial class GRAVACAO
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
            this.gbArquivos = new System.Windows.Forms.GroupBox();
            this.lstArquivos = new System.Windows.Forms.ListBox();
            this.gbFolder = new System.Windows.Forms.GroupBox();
            this.btnFolder = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnGravar = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.gbArquivos.SuspendLayout();
            this.gbFolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbArquivos
            // 
            this.gbArquivos.Controls.Add(this.lstArquivos);
            this.gbArquivos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbArquivos.Location = new System.Drawing.Point(12, 12);
            this.gbArquivos.Name = "gbArquivos";
            this.gbArquivos.Size = new System.Drawing.Size(560, 200);
            this.gbArquivos.TabIndex = 0;
            this.gbArquivos.TabStop = false;
            this.gbArquivos.Text = "Arquivos";
            // 
            // lstArquivos
            // 
            this.lstArquivos.HorizontalScrollbar = true;
            this.lstArquivos.Location = new System.Drawing.Point(10, 25);
            this.lstArquivos.Name = "lstArquivos";
            this.lstArquivos.Size = new System.Drawing.Size(540, 160);
            this.lstArquivos.TabIndex = 1;
            // 
            // gbFolder
            // 
            this.gbFolder.Controls.Add(this.btnFolder);
            this.gbFolder.Controls.Add(this.txtPath);
            this.gbFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbFolder.Location = new System.Drawing.Point(12, 220);
            this.gbFolder.Name = "gbFolder";
            this.gbFolder.Size = new System.Drawing.Size(560, 75);
            this.gbFolder.TabIndex = 2;
            this.gbFolder.TabStop = false;
            this.gbFolder.Text = "Pasta";
            // 
            // btnFolder
            // 
            this.btnFolder.Location = new System.Drawing.Point(497, 30);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(47, 30);
            this.btnFolder.TabIndex = 3;
            this.btnFolder.Text = "...";
            this.btnFolder.UseVisualStyleBackColor = true;
            this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // txtPath
            // 
            this.txtPath.Enabled = false;
            this.txtPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPath.Location = new System.Drawing.Point(10, 34);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(481, 22);
            this.txtPath.TabIndex = 2;
            // 
            // btnGravar
            // 
            this.btnGravar.Enabled = false;
            this.btnGravar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGravar.Location = new System.Drawing.Point(12, 330);
            this.btnGravar.Name = "btnGravar";
            this.btnGravar.Size = new System.Drawing.Size(135, 61);
            this.btnGravar.TabIndex = 4;
            this.btnGravar.Text = "Gravar";
            this.btnGravar.UseVisualStyleBackColor = true;
            this.btnGravar.Click += new System.EventHandler(this.btnGravar_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(151, 330);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 61);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbStatus.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lbStatus.Location = new System.Drawing.Point(12, 305);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(47, 15);
            this.lbStatus.TabIndex = 6;
            this.lbStatus.Text = "Status";
            // 
            // GRAVACAO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(584, 405);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnGravar);
            this.Controls.Add(this.gbFolder);
            this.Controls.Add(this.gbArquivos);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GRAVACAO";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export";
            this.Load += new System.EventHandler(this.GRAVACAO_Load);
            this.gbArquivos.ResumeLayout(false);
            this.gbFolder.ResumeLayout(false);
            this.gbFolder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private GroupBox gbArquivos;
        private ListBox lstArquivos;
        private GroupBox gbFolder;
        private Button btnFolder;
        private TextBox txtPath;
        private Button btnGravar;
        private Button btnCancel;
        private Label lbStatus;
    }
}
