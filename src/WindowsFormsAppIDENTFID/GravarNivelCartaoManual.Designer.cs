using System;
using Text;

namespace WindowsFormsAppIDENTFID
{
    partial class GravarNivelCartaoManual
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
            txtCodigoCartao = new System.Windows.Forms.TextBox();
            btnBuscar = new System.Windows.Forms.Button();
            cmbNivel = new System.Windows.Forms.ComboBox();
            lblCodigoCartao = new System.Windows.Forms.Label();
            txtNiveis = new System.Windows.Forms.TextBox();
            lblNiveis = new System.Windows.Forms.Label();
            lblNivel = new System.Windows.Forms.Label();
            btnGravar = new System.Windows.Forms.Button();
            this.SuspendLayout();

            txtCodigoCartao.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            txtCodigoCartao.Location = new System.Drawing.Point(12, 30);
            txtCodigoCartao.MaxLength = 16;
            txtCodigoCartao.Name = TextTable.GetText143();
            txtCodigoCartao.Size = new System.Drawing.Size(262, 20);
            txtCodigoCartao.TabIndex = 0;

            btnBuscar.Location = new System.Drawing.Point(309, 56);
            btnBuscar.Name = TextTable.GetText116();
            btnBuscar.Size = new System.Drawing.Size(121, 23);
            btnBuscar.TabIndex = 1;
            btnBuscar.Text = TextTable.GetText144();
            btnBuscar.UseVisualStyleBackColor = true;
            btnBuscar.Click += new System.EventHandler(this.onBuscar);

            cmbNivel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbNivel.FormattingEnabled = true;
            cmbNivel.Items.AddRange(new object[] {
            TextTable.GetText082(),
            TextTable.GetText083(),
            TextTable.GetText084(),
            TextTable.GetText085(),
            TextTable.GetText086(),
            TextTable.GetText087()});
            cmbNivel.Location = new System.Drawing.Point(309, 86);
            cmbNivel.Name = TextTable.GetText145();
            cmbNivel.Size = new System.Drawing.Size(121, 21);
            cmbNivel.TabIndex = 2;
            cmbNivel.Visible = false;

            lblCodigoCartao.AutoSize = true;
            lblCodigoCartao.Location = new System.Drawing.Point(12, 9);
            lblCodigoCartao.Name = TextTable.GetText000();
            lblCodigoCartao.Size = new System.Drawing.Size(206, 13);
            lblCodigoCartao.TabIndex = 3;
            lblCodigoCartao.Text = TextTable.GetText146();

            txtNiveis.Enabled = false;
            txtNiveis.Location = new System.Drawing.Point(309, 30);
            txtNiveis.Name = TextTable.GetText147();
            txtNiveis.Size = new System.Drawing.Size(309, 20);
            txtNiveis.TabIndex = 4;

            lblNiveis.AutoSize = true;
            lblNiveis.Location = new System.Drawing.Point(306, 9);
            lblNiveis.Name = TextTable.GetText122();
            lblNiveis.Size = new System.Drawing.Size(60, 13);
            lblNiveis.TabIndex = 5;
            lblNiveis.Text = TextTable.GetText148();

            lblNivel.AutoSize = true;
            lblNivel.Font = new System.Drawing.Font(TextTable.GetText118(), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblNivel.Location = new System.Drawing.Point(82, 86);
            lblNivel.Name = TextTable.GetText133();
            lblNivel.Size = new System.Drawing.Size(221, 13);
            lblNivel.TabIndex = 6;
            lblNivel.Text = TextTable.GetText149();
            lblNivel.Visible = false;

            btnGravar.Location = new System.Drawing.Point(309, 115);
            btnGravar.Name = TextTable.GetText150();
            btnGravar.Size = new System.Drawing.Size(121, 23);
            btnGravar.TabIndex = 7;
            btnGravar.Text = TextTable.GetText151();
            btnGravar.UseVisualStyleBackColor = true;
            btnGravar.Visible = false;
            btnGravar.Click += new System.EventHandler(this.onGravar);

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(635, 150);
            this.Controls.Add(btnGravar);
            this.Controls.Add(lblNivel);
            this.Controls.Add(lblNiveis);
            this.Controls.Add(txtNiveis);
            this.Controls.Add(lblCodigoCartao);
            this.Controls.Add(cmbNivel);
            this.Controls.Add(btnBuscar);
            this.Controls.Add(txtCodigoCartao);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = TextTable.GetText152();
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = TextTable.GetText152();
            MouseMove += new System.Windows.Forms.MouseEventHandler(this.GravarNivelCartao_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtCodigoCartao;
        private System.Windows.Forms.Button btnBuscar;
        private System.Windows.Forms.ComboBox cmbNivel;
        private System.Windows.Forms.Label lblCodigoCartao;
        private System.Windows.Forms.TextBox txtNiveis;
        private System.Windows.Forms.Label lblNiveis;
        private System.Windows.Forms.Label lblNivel;
        private System.Windows.Forms.Button btnGravar;
    }
}
