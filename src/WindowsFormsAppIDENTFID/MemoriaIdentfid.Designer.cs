using System;
using Text;

namespace WindowsFormsAppIDENTFID
{
    partial class MemoriaIdentfid
    {
        private System.ComponentModel.IContainer components = null;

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
            dgvCartoes = new System.Windows.Forms.DataGridView();
            lblPesquisa = new System.Windows.Forms.Label();
            txtSearch = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(dgvCartoes)).BeginInit();
            this.SuspendLayout();
            //
            // dgvCartoes
            //
            dgvCartoes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvCartoes.Location = new System.Drawing.Point(13, 13);
            dgvCartoes.Name = TextTable.GetText153();
            dgvCartoes.Size = new System.Drawing.Size(924, 386);
            dgvCartoes.TabIndex = 0;
            dgvCartoes.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGrid_ColumnHeaderMouseClick);
            //
            // lblPesquisa
            //
            lblPesquisa.AutoSize = true;
            lblPesquisa.Location = new System.Drawing.Point(13, 425);
            lblPesquisa.Name = TextTable.GetText000();
            lblPesquisa.Size = new System.Drawing.Size(125, 13);
            lblPesquisa.TabIndex = 1;
            lblPesquisa.Text = TextTable.GetText154();
            //
            // txtSearch
            //
            txtSearch.Location = new System.Drawing.Point(144, 422);
            txtSearch.Name = TextTable.GetText143();
            txtSearch.Size = new System.Drawing.Size(367, 20);
            txtSearch.TabIndex = 2;
            txtSearch.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            //
            // MemoriaIdentfid
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(949, 450);
            Controls.Add(txtSearch);
            Controls.Add(lblPesquisa);
            Controls.Add(dgvCartoes);
            Name = TextTable.GetText155();
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = TextTable.GetText155();
            Load += new System.EventHandler(this.onLoad);
            ((System.ComponentModel.ISupportInitialize)(dgvCartoes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvCartoes;
        private System.Windows.Forms.Label lblPesquisa;
        private System.Windows.Forms.TextBox txtSearch;
    }
}
