// One test a job of the program, as a user starts and drives it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WindowsFormsCBC;
using Xunit;

namespace WindowsFormsAppIDENTFID.Tests
{
    /// <summary>
    /// Each test starts the program as a user would, through Programa with a local configuration
    /// string or null, mostly against a Cbc started first. It then drives menus, buttons and
    /// dialogs and asserts the messages, the connection label, the grid rows and the commands Cbc
    /// received.
    /// </summary>
    public class TrabalhosTests
    {
        /// <summary>
        /// Novo is never handed to Cbc, so it is always a card absent from memory.
        /// </summary>
        internal const string Cartao = "B328000000000001";
        internal const string Novo = "C0FFEE0000000042";

        [Fact]
        public void ForaDaPastaDeInstalacaoAvisaESaiComCodigo1()
        {
            // A fresh folder on each run; the "N" format gives the Guid as 32 hex digits without
            // hyphens.
            string pasta = Path.Combine(Path.GetTempPath(), "errada-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            // Every file beside the test assembly is copied, so the program runs with its
            // dependencies but outside its install folder.
            foreach (string arquivo in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                File.Copy(arquivo, Path.Combine(pasta, Path.GetFileName(arquivo)));
            Process programa = Process.Start(new ProcessStartInfo("mono", "WindowsFormsAppIDENTFID.exe") { WorkingDirectory = pasta, UseShellExecute = false });

            // It waits on its message until the user answers it.
            Assert.False(programa.WaitForExit(4000));
            // Return is sent through xdotool up to 20 times, each after a 500 ms wait that does
            // not end the process, which gives the message about 10 more seconds to be answered.
            for (int i = 0; i < 20 && !programa.WaitForExit(500); i++)
                Process.Start("xdotool", "key Return").WaitForExit();
            Assert.True(programa.HasExited);
            Assert.Equal(1, programa.ExitCode);
            Directory.Delete(pasta, true);
        }

        [Fact]
        public void ConfiguracaoLocalDaOCbcEOsBicos()
        {
            Ui.Executar(() =>
            {
                // No entries for Cbc; the string passed to Programa is the local configuration,
                // host and port.
                using (Cbc cbc = new Cbc())
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    Assert.Contains("TEXT009TEXT008", p.mensagens);
                    Assert.Equal("TEXT015127.0.0.1TEXT012", p.Rotulo.Text);
                    Assert.Equal(Color.GreenYellow, p.Rotulo.BackColor);
                    Assert.Equal("127.0.0.1", CompanyTec.IpCBC);
                    Assert.Equal(cbc.Porta, CompanyTec.PortCBC);
                    // Three nozzles from the local configuration, against four when the database
                    // supplies it; index 2 is nozzle 04 here but 03 there, both DIESEL.
                    Assert.Equal(new[] { "01", "02", "04" }, Controller.bicos.Select(b => b.hex));
                    Assert.Equal("DIESEL", Controller.bicos[2].produto);
                }
            });
        }

        [Fact]
        public void SemArquivoLocalOBancoDaOCbcEOsBicos()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc(1771))
                using (Programa p = new Programa(null))
                {
                    // No message at all on this path.
                    Assert.Empty(p.mensagens);
                    Assert.Equal("TEXT015127.0.0.1TEXT012", p.Rotulo.Text);
                    Assert.Equal(1771, CompanyTec.PortCBC);
                    Assert.Equal(new[] { "01", "02", "03", "04" }, Controller.bicos.Select(b => b.hex));
                    Assert.Equal("DIESEL", Controller.bicos[2].produto);
                }
            });
        }

        [Fact]
        public void ConexaoSemRespostaFicaVermelhaComAviso()
        {
            Ui.Executar(() =>
            {
                // The green label is checked with the local configuration.
                using (Programa p = new Programa("127.0.0.1:1"))
                {
                    // Port 1 gets no answer: the label starts with TEXT013 and turns red, where a
                    // working link shows TEXT015 on GreenYellow.
                    Assert.Equal("TEXT013127.0.0.1TEXT012", p.Rotulo.Text);
                    Assert.Equal(Color.Red, p.Rotulo.BackColor);
                    Assert.Contains("TEXT014127.0.0.1TEXT012", p.mensagens);
                }
            });
        }

        [Fact]
        public void LeituraDaMemoriaNaPartida()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc(Cartao + " 27", "A100000000000002 07"))
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    // Entries keep the order of Cbc's strings; each level is the two characters
                    // after the space, and each index is the entry's position in six digits.
                    Assert.Equal(new[] { Cartao, "A100000000000002" }, Form1.cartoesMemoria.Select(c => c.CodigoCartao));
                    Assert.Equal(new[] { "27", "07" }, Form1.cartoesMemoria.Select(c => c.nivel));
                    Assert.Equal(new[] { "000000", "000001" }, Form1.cartoesMemoria.Select(c => c.indice));
                    Assert.Contains("TEXT017?LF000002", p.Log);
                    Assert.Contains("TEXT018(LF000001000002A100000000000002", p.Log);
                    // With two entries the read asks up to ?LF000002 and never sends ?LF000003.
                    Assert.DoesNotContain("?LF000003", p.Log);
                }
            });
        }

        [Fact]
        public void CartoesNosBicosViramLinhasColoridas()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc(Cartao + " 27"))
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    cbc.Digitar("card 02 " + Cartao);
                    cbc.Digitar("card 04 " + Novo);
                    // Two rows and the (?I88) command are both required before anything is
                    // checked.
                    Assert.True(Ui.Esperar(() => Form1.cartoes.Count == 2 && cbc.Recebeu("(?I88)")));

                    // Cartao, in memory with level 27, gets status TEXT027 and its one memory
                    // entry as level and index text.
                    CartoesIdentfid abastecendo = Form1.cartoes.Single(c => c.CodigoCartao == Cartao);
                    Assert.Equal(new[] { "ETANOL", "2", "1", "TEXT027" }, new[] { abastecendo.Produto, abastecendo.Bico, abastecendo.Bomba, abastecendo.Status });
                    Assert.Equal("=2 - TEXT047/7 - TEXT067", abastecendo.nivel);
                    Assert.Equal("=000000", abastecendo.indice);

                    CartoesIdentfid lido = Form1.cartoes.Single(c => c.CodigoCartao == Novo);
                    Assert.Equal(new[] { "DIESEL", "4", "TEXT038" }, new[] { lido.Produto, lido.Bico, lido.Status });
                    // The date of the reading, to the minute.
                    Assert.InRange(lido.Data, DateTime.Now.AddMinutes(-2), DateTime.Now);
                    // The reading date is kept to the minute, so its seconds are zero.
                    Assert.Equal(0, lido.Data.Second);

                    // Column 4 holds the card code, filled once for each card.
                    Assert.Equal(2, p.Grade.Rows.Cast<DataGridViewRow>().Count(r => r.Cells[4].Value != null));
                    // Status TEXT027 turns Aquamarine and TEXT038 Gray; a code cell holding Cartao
                    // turns yellow and bold.
                    Assert.Equal(Color.Aquamarine, Formatar(p, 5, "TEXT027").BackColor);
                    Assert.Equal(Color.Gray, Formatar(p, 5, "TEXT038").BackColor);
                    DataGridViewCellStyle codigo = Formatar(p, 4, Cartao);
                    Assert.Equal(Color.Yellow, codigo.BackColor);
                    Assert.True(codigo.Font.Bold);
                }
            });
        }

        /// <summary>
        /// Builds formatting args for row 0 of the given column with the value to format, starting
        /// from the grid's font. It calls dataGridView1_CellFormatting directly and returns the
        /// style as the handler left it.
        /// </summary>
        private static DataGridViewCellStyle Formatar(Programa p, int coluna, string valor)
        {
            DataGridViewCellFormattingEventArgs e = new DataGridViewCellFormattingEventArgs(coluna, 0, valor, typeof(string), new DataGridViewCellStyle { Font = p.Grade.Font });
            p.Chamar("dataGridView1_CellFormatting", p.Grade, e);
            return e.CellStyle;
        }

        [Fact]
        public void GravarCartaoNovoPeloStatus()
        {
            Ui.Executar(() =>
            {
                // Cbc has no entries, so memory is empty before the write.
                using (Cbc cbc = new Cbc())
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    cbc.Digitar("card 04 " + Novo);
                    Assert.True(Ui.Esperar(() => Form1.cartoes.Count == 1));

                    p.ClicarStatus(Novo, "TEXT083", false);

                    Assert.Contains("TEXT095", p.mensagens);
                    // One ?F command with level 07 and G; the row then shows level 07 as text and
                    // index =000000, the first position of the empty memory.
                    Assert.True(cbc.Recebeu("(?F07G" + Novo + "0000000000000000"));
                    Assert.Contains("TEXT099" + Novo, p.mensagens);
                    DataGridViewRow linha = p.Grade.Rows[0];
                    Assert.Equal("TEXT028", linha.Cells[5].Value);
                    Assert.Equal("=0 - TEXT045/7 - TEXT067", linha.Cells[7].Value);
                    Assert.Equal("=000000", linha.Cells[8].Value);
                }
            });
        }

        [Fact]
        public void MudarNivelApagaCadaPosicaoEGravaDeNovo()
        {
            Ui.Executar(() =>
            {
                // Two entries for the same card: level 27 at 000000 and 07 at 000001.
                using (Cbc cbc = new Cbc(Cartao + " 27", Cartao + " 07"))
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    cbc.Digitar("card 02 " + Cartao);
                    Assert.True(Ui.Esperar(() => Form1.cartoes.Count == 1));

                    p.ClicarStatus(Cartao, "TEXT084", true);

                    Assert.Contains("TEXT105" + Cartao + " TEXT084TEXT106", p.mensagens);
                    // One A command for each existing entry, in memory order and with its level,
                    // then one G command with the new level 2D.
                    Assert.True(cbc.Recebeu("(?F27A" + Cartao + "0000000000000000"));
                    Assert.True(cbc.Recebeu("(?F07A" + Cartao + "0000000100000000"));
                    Assert.True(cbc.Recebeu("(?F2DG" + Cartao));
                    DataGridViewRow linha = p.Grade.Rows[0];
                    // After the rewrite the card has a single entry, 2D at 000000.
                    Assert.Equal("TEXT027", linha.Cells[5].Value);
                    Assert.Equal("=2 - TEXT047/D - TEXT073", linha.Cells[7].Value);
                    Assert.Equal("=000000", linha.Cells[8].Value);
                }
            });
        }

        [Fact]
        public void BotaoLimpaAGrade()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc())
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    cbc.Digitar("card 04 " + Novo);
                    Assert.True(Ui.Esperar(() => Form1.cartoes.Count == 1));

                    p.Controle<Button>("buttonLimpar").PerformClick();

                    // Both the list and the grid's binding are cleared.
                    Assert.Empty(Form1.cartoes);
                    Assert.Null(p.Grade.DataSource);
                }
            });
        }

        [Fact]
        public void MenuGravaOsComandosNumArquivoNovo()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc())
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    // A file with earlier content, so its replacement by a new one can be seen.
                    File.WriteAllText("TEXT020", "antes\n");

                    p.Controle<ToolStripMenuItem>("gravarTodosOsComandosToolStripMenuItem").PerformClick();

                    // Right after the click the old file is gone; the new one appears once a
                    // command and its reply have been written.
                    Assert.False(File.Exists("TEXT020"));
                    Assert.True(Ui.Esperar(() => File.Exists("TEXT020") && File.ReadAllText("TEXT020").Contains("TEXT017(?V95)")));
                    string[] linhas = File.ReadAllLines("TEXT020");
                    Assert.All(linhas, l => Assert.StartsWith("TEXT021", l));
                    Assert.Contains(linhas, l => l.Contains("TEXT018(0)"));
                }
            });
        }

        [Fact]
        public void GravacaoManualDeNivel()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc(Cartao + " 27", Cartao + " 07"))
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    p.Dialogo<GravarNivelCartaoManual>("gravarIdentificadorManualNoBancoToolStripMenuItem", d =>
                    {
                        TextBox codigo = (TextBox)Ui.Campo(d, "txtCodigoCartao");
                        TextBox niveis = (TextBox)Ui.Campo(d, "txtNiveis");
                        Button buscar = (Button)Ui.Campo(d, "btnBuscar");
                        Button gravar = (Button)Ui.Campo(d, "btnGravar");

                        // A code one character short, 15 instead of 16, gives TEXT139.
                        codigo.Text = Cartao.Substring(1);
                        buscar.PerformClick();
                        Assert.Equal("TEXT139", p.mensagens.Last());

                        // A card absent from memory gives TEXT138 and TEXT137 in the levels box.
                        codigo.Text = Novo;
                        buscar.PerformClick();
                        Assert.Equal("TEXT138", p.mensagens.Last());
                        Assert.Equal("TEXT137", niveis.Text);

                        // After two searches the levels box shows both of the card's entries, 07
                        // and 27.
                        codigo.Text = Cartao;
                        buscar.PerformClick();
                        buscar.PerformClick();
                        Assert.Equal("=0 - TEXT045/7 - TEXT067=2 - TEXT047/7 - TEXT067", niveis.Text);

                        // Writing before any level is chosen gives TEXT141.
                        gravar.PerformClick();
                        Assert.Equal("TEXT141", p.mensagens.Last());

                        ((ComboBox)Ui.Campo(d, "cmbNivel")).SelectedIndex = 2;
                        // With the third level chosen, the write sends the same A, A, G sequence
                        // as the status path and leaves 2D as the only entry.
                        gravar.PerformClick();
                        Assert.Contains("TEXT142" + Cartao, p.mensagens);
                        Assert.Equal("=2 - TEXT047/D - TEXT073", niveis.Text);
                    });

                    Assert.True(cbc.Recebeu("(?F27A" + Cartao + "0000000000000000"));
                    Assert.True(cbc.Recebeu("(?F07A" + Cartao + "0000000100000000"));
                    Assert.True(cbc.Recebeu("(?F2DG" + Cartao));
                    Assert.Equal("2D", Form1.cartoesMemoria.Single().nivel);
                    Assert.Contains("TEXT017?F27A" + Cartao, p.Log);
                }
            });
        }

        [Fact]
        public void TelaDaMemoriaOrdenaEFiltra()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc(Cartao + " 27", "A100000000000002 07", "C300000000000003 2D"))
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    p.Dialogo<MemoriaIdentfid>("memoriaCartoesToolStripMenuItem", d =>
                    {
                        DataGridView grade = (DataGridView)Ui.Campo(d, "dgvCartoes");
                        Func<IEnumerable<string>> codigos = () => ((IEnumerable<CartoesIdentfid>)grade.DataSource).Select(c => c.CodigoCartao);
                        // At first the list keeps the memory order.
                        Assert.Equal(new[] { Cartao, "A100000000000002", "C300000000000003" }, codigos());
                        // Column 6 shows the nivelCartao text without the "=" prefix and column 7
                        // the bare index; column 5 is hidden.
                        Assert.Equal("2 - TEXT047/7 - TEXT067", grade.Rows[0].Cells[6].Value);
                        Assert.Equal("000000", grade.Rows[0].Cells[7].Value);
                        Assert.False(grade.Columns[5].Visible);

                        // Row index -1 makes this a click on the header of column 4.
                        DataGridViewCellMouseEventArgs cabecalho = new DataGridViewCellMouseEventArgs(4, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        Ui.Chamar(d, "DataGrid_ColumnHeaderMouseClick", grade, cabecalho);
                        // The first click sorts the codes descending, C3, B3, A1; the second click
                        // turns them ascending.
                        Assert.Equal(new[] { "C300000000000003", Cartao, "A100000000000002" }, codigos());
                        Ui.Chamar(d, "DataGrid_ColumnHeaderMouseClick", grade, cabecalho);
                        Assert.Equal(new[] { "A100000000000002", Cartao, "C300000000000003" }, codigos());

                        ((TextBox)Ui.Campo(d, "txtSearch")).Text = "C3";
                        Assert.Equal(new[] { "C300000000000003" }, codigos());
                    });
                }
            });
        }

        [Fact]
        public void AoFecharComPortaSerialIniciaOsServicos()
        {
            Ui.Executar(() =>
            {
                // Console output is redirected to catch what the program writes as it closes.
                TextWriter console = Console.Out;
                StringWriter saida = new StringWriter();
                Console.SetOut(saida);
                try
                {
                    // A host and port configuration writes nothing on close.
                    using (new Programa("127.0.0.1:1")) { }
                    Assert.Equal("", saida.ToString());
                    // A serial path, even one that does not exist, makes closing write five
                    // startService lines.
                    using (new Programa("/tmp/nenhuma-" + Guid.NewGuid().ToString("N"))) { }
                }
                finally
                {
                    // Restored in finally so a failed assertion does not leave the console
                    // redirected.
                    Console.SetOut(console);
                }
                // Lines are split on '\n' with empties dropped, so the trailing newline adds no
                // entry.
                Assert.Equal(new[] { "TEXT101", "TEXT110", "TEXT111", "TEXT112", "TEXT113" }.Select(s => "startService " + s + " 10000"),
                    saida.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            });
        }

        [Fact]
        public void PortaSerialLigadaPeloSocat()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc(Cartao + " 27"))
                {
                    string porta = "/tmp/ttyCBC-" + Guid.NewGuid().ToString("N");
                    // socat creates a pseudo-terminal linked at porta and bridges it to Cbc's TCP
                    // port, so the program's serial path reaches the same Cbc.
                    Process socat = Process.Start("socat", "pty,link=" + porta + ",raw,echo=0 tcp:127.0.0.1:" + cbc.Porta);
                    try
                    {
                        // The link exists only after socat has set it up, and Programa needs it to
                        // open the port.
                        Assert.True(Ui.Esperar(() => File.Exists(porta)));
                        using (Programa p = new Programa(porta))
                        {
                            // A serial link shows TEXT015 followed by the path, without the
                            // TEXT012 that follows an IP.
                            Assert.Equal("TEXT015" + porta, p.Rotulo.Text);
                            Assert.Equal(Cartao, Form1.cartoesMemoria.Single().CodigoCartao);
                            cbc.Digitar("card 02 " + Cartao);
                            Assert.True(Ui.Esperar(() => Form1.cartoes.Count == 1));
                            Assert.Equal("TEXT027", Form1.cartoes[0].Status);
                        }
                    }
                    finally
                    {
                        // Killed in finally so the bridge does not outlive the test.
                        socat.Kill();
                    }
                }
            });
        }
    }
}
