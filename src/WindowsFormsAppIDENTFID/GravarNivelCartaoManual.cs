/*
 * Looks up a card code in Form1.cartoesMemoria, lists its nivel entries and sends a new level
 * command to CompanyTec. onBuscar checks the code length and calls buscarIdentificador, which sets
 * cartaoSelecionado and fills txtNiveis; only after that are the level combo and the save button
 * shown. onGravar uses cartaoSelecionado: when the card has index data it first sends one command
 * per nivel/indice pair, then the card-level command, and then runs the lookup again. A mouse-move
 * handler on the form shows the text of txtNiveis as a tooltip.
 */
using System;
using Text;

namespace WindowsFormsAppIDENTFID
{
    public partial class GravarNivelCartaoManual : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by buscarIdentificador or by onBuscar, and read by onGravar; it is either an entry
        /// from Form1.cartoesMemoria or a new card built here.
        /// </summary>
        private CartoesIdentfid cartaoSelecionado;
        private System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Keeps the tooltip from being shown again on every mouse move while the pointer stays
        /// over txtNiveis.
        /// </summary>
        private bool toolTipVisivel = false;

        public GravarNivelCartaoManual()
        {
            InitializeComponent();
        }

        private void onBuscar(object sender, EventArgs e)
        {
            // The text box takes at most 16 characters and turns them to upper case, so only a
            // complete code goes on to the lookup.
            if (txtCodigoCartao.TextLength == 16)
            {
                this.buscarIdentificador(txtCodigoCartao.Text);

                // When no entry matched, a card holding only the code is built, so its indice
                // stays null and onGravar takes the single-command branch.
                if (cartaoSelecionado == null)
                {
                    cartaoSelecionado = new CartoesIdentfid();
                    cartaoSelecionado.CodigoCartao = txtCodigoCartao.Text;
                    txtNiveis.Text = TextTable.GetText137();
                    System.Windows.Forms.MessageBox.Show(TextTable.GetText138());
                }

                lblNivel.Visible = true;
                cmbNivel.Visible = true;
                btnGravar.Visible = true;
                btnGravar.Enabled = true;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(TextTable.GetText139());
            }
        }

        private void buscarIdentificador(string codigoCartao)
        {
            cartaoSelecionado = null;
            txtNiveis.Text = TextTable.GetText011();
            // All entries with the same code are merged. Two matches with indice "3" and "7" give
            // one card whose indice is "7", the GetText029 value and then "3", and its nivel is
            // built the same way.
            foreach (CartoesIdentfid cartao in Form1.cartoesMemoria)
            {
                if (cartao.CodigoCartao == codigoCartao)
                {
                    if (cartaoSelecionado != null)
                    {
                        // The slots are joined in a new card, so that Form1.cartoesMemoria stays as read.
                        CartoesIdentfid cartaoUnido = new CartoesIdentfid();
                        cartaoUnido.CodigoCartao = cartao.CodigoCartao;
                        cartaoUnido.nivel = cartao.nivel + TextTable.GetText029() + cartaoSelecionado.nivel;
                        cartaoUnido.indice = cartao.indice + TextTable.GetText029() + cartaoSelecionado.indice;
                        cartaoSelecionado = cartaoUnido;
                    }
                    else
                    {
                        cartaoSelecionado = cartao;
                    }

                    System.Windows.Forms.MessageBox.Show(TextTable.GetText140());
                }
            }

            if (cartaoSelecionado != null)
            {
                // The merged nivel string is split on '='. Each part that is not the GetText011
                // value is decoded by Form1.nivelCartao and appended to txtNiveis.
                string[] nivel = cartaoSelecionado.nivel.Split('=');
                foreach (string n in nivel)
                {
                    if(!n.Trim().Equals(TextTable.GetText011()))
                    {
                        txtNiveis.Text = txtNiveis.Text + TextTable.GetText029() + Form1.nivelCartao(n);
                    }
                }
            }
        }

        private void onGravar(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 means no item is chosen, so no command is built.
            if (cmbNivel.SelectedIndex.Equals(-1))
            {
                System.Windows.Forms.MessageBox.Show(TextTable.GetText141());
            }
            else
            {
                // This is the default command. It stays in place when the first combo item
                // (GetText082) is chosen, because none of the checks below match that item.
                string cmd = TextTable.GetText092();

                string nivelCombo = (string)cmbNivel.SelectedItem;
                if (nivelCombo != null)
                {
                    if (nivelCombo == TextTable.GetText083())
                    {
                        cmd = TextTable.GetText093();
                    }
                    if (nivelCombo == TextTable.GetText084())
                    {
                        cmd = TextTable.GetText094();
                    }
                    if (nivelCombo == TextTable.GetText085())
                    {
                        cmd = TextTable.GetText102();
                    }
                    if (nivelCombo == TextTable.GetText086())
                    {
                        cmd = TextTable.GetText103();
                    }
                    if (nivelCombo == TextTable.GetText087())
                    {
                        cmd = TextTable.GetText104();
                    }
                }


                if (cartaoSelecionado.indice == null)
                {
                    string comando_cartoes = TextTable.GetText097() + cmd + TextTable.GetText098() + cartaoSelecionado.CodigoCartao + TextTable.GetText036();
                    string ret_cartoes = null;
                    bool cmd_cartoes = WindowsFormsCBC.CompanyTec.CartoesLiberadoBloqueadoAutomacao(ref ret_cartoes, comando_cartoes, true);
                    if (cmd_cartoes)
                    {
                        System.Windows.Forms.MessageBox.Show(TextTable.GetText099() + cartaoSelecionado.CodigoCartao);
                        Form1.buscaListaIdentificadoresAutomacao(null);
                        btnGravar.Enabled = false;
                    }
                }
                else
                {
                    string[] niveis = cartaoSelecionado.nivel.Split('=');
                    string[] indices = cartaoSelecionado.indice.Split('=');
                    string ret_cartoes = null;

                    // nivel and indice are paired by position. niveis[i] goes with indices[i], and
                    // a pair is skipped when either part equals the GetText011 value.
                    for (int i = 0; i < niveis.Length; i++)
                    {
                        if(!niveis[i].Equals(TextTable.GetText011()) && !indices[i].Equals(TextTable.GetText011()))
                        {
                            // The index is padded on the left with zeros to six characters: "12"
                            // becomes "000012". PadLeft never shortens the string, so "1234567"
                            // stays as it is.
                            string indice = indices[i].PadLeft(6, '0');
                            string comando_cartoes_niv = TextTable.GetText097() + niveis[i] + TextTable.GetText044() + cartaoSelecionado.CodigoCartao + TextTable.GetText032() + indice+ TextTable.GetText107();
                            bool cmd_cartoes_niv = WindowsFormsCBC.CompanyTec.CartoesLiberadoBloqueadoAutomacao(ref ret_cartoes, comando_cartoes_niv, true);
                            // Each per-slot command is logged with its reply whatever the result.
                            // ret_cartoes is reused, so the next call overwrites that reply.
                            Form1.AppendLog(comando_cartoes_niv, ret_cartoes);
                        }
                    }

                    string comando_cartoes = TextTable.GetText097() + cmd + TextTable.GetText098() + cartaoSelecionado.CodigoCartao + TextTable.GetText036();
                    bool cmd_cartoes = WindowsFormsCBC.CompanyTec.CartoesLiberadoBloqueadoAutomacao(ref ret_cartoes, comando_cartoes, true);
                    if (cmd_cartoes)
                    {
                        System.Windows.Forms.MessageBox.Show(TextTable.GetText142() + cartaoSelecionado.CodigoCartao);
                        Form1.buscaListaIdentificadoresAutomacao(null);
                        btnGravar.Enabled = false;
                    }
                }

                // The lookup runs again so that cartaoSelecionado and txtNiveis match the current
                // contents of Form1.cartoesMemoria.
                this.buscarIdentificador(cartaoSelecionado.CodigoCartao);
            }
        }

        private void GravarNivelCartao_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // txtNiveis is disabled, so it gets no mouse events of its own. The form receives the
            // moves and checks which child control is under the pointer.
            if (txtNiveis == this.GetChildAtPoint(e.Location))
            {
                if (!toolTipVisivel)
                {
                    toolTip.Show(txtNiveis.Text, this, e.Location);
                    toolTipVisivel = true;
                }
            }
            else
            {
                toolTip.Hide(this);
                toolTipVisivel = false;
            }
        }
    }
}
