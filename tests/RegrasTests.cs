// The rules, branches and error paths that the jobs rest on.
using System;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Npgsql;
using WindowsFormsCBC;
using Xunit;

namespace WindowsFormsAppIDENTFID.Tests
{
    /// <summary>
    /// Checks the rules under the jobs: status replies becoming rows in Form1.cartoes, repeated
    /// registrations merging, levels turning into text, level and index pairs that send nothing,
    /// where the memory read stops, and the fallbacks when the database row or the database is
    /// missing.
    /// </summary>
    public class RegrasTests
    {
        /// <summary>
        /// Shared with TrabalhosTests; Cartao is the code handed to Cbc as a memory entry, Novo
        /// never is.
        /// </summary>
        private const string Cartao = TrabalhosTests.Cartao;
        private const string Novo = TrabalhosTests.Novo;

        [Fact]
        public void RespostasDeStatus()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc(Cartao + " 27"))
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    // The reply carries nozzle 02 and then the card, and the row stores the nozzle
                    // as "2". Cartao, given to Cbc, gets TEXT027, while Novo further down gets
                    // TEXT038.
                    p.Chamar("TratarRespostaStatus", 1, "(02" + Cartao + ")");
                    Assert.Equal(new[] { "2", Cartao, "TEXT027" }, new[] { Form1.cartoes[0].Bico, Form1.cartoes[0].CodigoCartao, Form1.cartoes[0].Status });

                    // Two cards in one reply: the first is registered.
                    p.Chamar("TratarRespostaStatus", 1, "(01A100000000000002" + "04" + Novo + ")");
                    // Novo at nozzle 04 in the same reply adds no row, so the count only goes from
                    // 1 to 2.
                    Assert.Equal(2, Form1.cartoes.Count);
                    Assert.Equal(new[] { "1", "A100000000000002" }, new[] { Form1.cartoes[1].Bico, Form1.cartoes[1].CodigoCartao });

                    // Card, nozzle, day 25, 13:45, December, read number, status, checksum.
                    p.Chamar("TratarRespostaStatus", 3, "(A" + Novo + "04" + "25134512" + "0007" + "00" + "5E)");
                    // The reply has no year, so the expected date takes the current one, with
                    // seconds at zero.
                    Assert.Equal(new DateTime(DateTime.Today.Year, 12, 25, 13, 45, 0), Form1.cartoes[2].Data);
                    Assert.Equal("TEXT038", Form1.cartoes[2].Status);

                    // The log so far is kept so that only what the next call adds is checked.
                    string antes = p.Log;
                    // The same reply cut short after the nozzle, with no date, read number, status
                    // or checksum; no row is added for it.
                    p.Chamar("TratarRespostaStatus", 3, "(A" + Novo + "04)");
                    Assert.Equal(3, Form1.cartoes.Count);
                    // The error is logged as a command with an empty reply.
                    Assert.StartsWith("TEXT016", p.Log.Substring(antes.Length));
                    Assert.EndsWith("TEXT018\r\n", p.Log);
                }
            });
        }

        [Fact]
        public void RegistroDeCartoes()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc(Cartao + " 27", "A100000000000002 07", Cartao + " 2D"))
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    DateTime primeira = new DateTime(2026, 1, 1, 10, 0, 0);
                    DateTime segunda = primeira.AddMinutes(5);
                    p.Chamar("RegistrarCartao", 1, "02", Cartao, "00", primeira);
                    p.Chamar("RegistrarCartao", 1, "02", Cartao, "00", segunda);
                    Assert.Single(Form1.cartoes);
                    // Card and nozzle repeated: one row remains, holding the later of the two
                    // dates.
                    Assert.Equal(segunda, Form1.cartoes[0].Data);
                    // Each memory entry of the card adds "=" with its level text and its position:
                    // 27 at 000000 and 2D at 000002, with the A1 card at 000001 between them.
                    Assert.Equal("=2 - TEXT047/7 - TEXT067=2 - TEXT047/D - TEXT073", Form1.cartoes[0].nivel);
                    Assert.Equal("=000000=000002", Form1.cartoes[0].indice);

                    // The same card at nozzle 04 makes a new row, so merging needs card and nozzle
                    // both to match.
                    p.Chamar("RegistrarCartao", 1, "04", Cartao, "00", primeira);
                    Assert.Equal(2, Form1.cartoes.Count);

                    p.Chamar("RegistrarCartao", 1, "01", "0000000000000000", "00", primeira);
                    Assert.Equal(2, Form1.cartoes.Count);
                    Assert.EndsWith("TEXT037", p.Log);
                }
            });
        }

        [Fact]
        public void NiveisDoCartao()
        {
            // nivelCartao gives each of the two characters its own text and joins them with "/":
            // "27" gives "2 - TEXT047" and "7 - TEXT067". "53" yields only "3 - TEXT063" with no
            // slash, "00" leaves the part after the slash empty, and a three-character level comes
            // back as itself plus TEXT076.
            Assert.Equal("2 - TEXT047/7 - TEXT067", Form1.nivelCartao("27"));
            Assert.Equal("A - TEXT051/F - TEXT075", Form1.nivelCartao("AF"));
            Assert.Equal("3 - TEXT063", Form1.nivelCartao("53"));
            Assert.Equal("0 - TEXT045/", Form1.nivelCartao("00"));
            Assert.Equal("123TEXT076", Form1.nivelCartao("123"));
        }

        [Fact]
        public void NiveisEIndicesQueNaoFormamParesNaoEnviamNada()
        {
            Ui.Executar(() =>
            {
                // Level 00 gives a one-digit code, so two indices meet one level.
                using (Cbc cbc = new Cbc(Cartao + " 27", Cartao + " 00"))
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    cbc.Digitar("card 02 " + Cartao);
                    Assert.True(Ui.Esperar(() => Form1.cartoes.Count == 1));

                    p.ClicarStatus(Cartao, "TEXT084", true);

                    // Where levels 27 and 07 give the TEXT105 message and ?F commands, as in
                    // MudarNivelApagaCadaPosicaoEGravaDeNovo, levels 27 and 00 give neither.
                    Assert.DoesNotContain(p.mensagens, m => m.StartsWith("TEXT105"));
                    Assert.False(cbc.Recebeu("(?F"));
                }
            });
        }

        [Fact]
        public void LeituraDaMemoriaParaNaPrimeiraPosicaoVazia()
        {
            Ui.Executar(() =>
            {
                using (Cbc cbc = new Cbc(Cartao + " 27", "A100000000000002 07", "C300000000000003 2D"))
                using (Programa p = new Programa("127.0.0.1:" + cbc.Porta))
                {
                    Assert.Equal(3, Form1.cartoesMemoria.Count);
                    string resposta = null;
                    // After this call, which carries the A1 card's code, the reread below lists
                    // only the first card and not the C3 card behind it.
                    CompanyTec.CartoesLiberadoBloqueadoAutomacao(ref resposta, "?F07AA1000000000000020000000100000000", true);

                    cbc.Digitar("card 04 " + Novo);
                    Assert.True(Ui.Esperar(() => Form1.cartoes.Count == 1));
                    // buscaListaIdentificadoresAutomacao is given the grid, whose current row here
                    // holds Novo.
                    p.Grade.CurrentCell = p.Grade.Rows[0].Cells[5];
                    Form1.buscaListaIdentificadoresAutomacao(p.Grade);

                    Assert.Equal(new[] { Cartao }, Form1.cartoesMemoria.Select(c => c.CodigoCartao));
                    // The current row's card is not in memory: the row stays as it was.
                    Assert.Equal("TEXT038", p.Grade.Rows[0].Cells[5].Value);
                    Assert.Null(p.Grade.Rows[0].Cells[7].Value);
                }
            });
        }

        [Fact]
        public void BancoSemEnderecoComPortaSerialOuForaDoAr()
        {
            Ui.Executar(() =>
            {
                try
                {
                    // No IP and no serial port in the database row: IpCBC becomes TEXT010 and the
                    // message names it.
                    ConfigurarBanco(null, null);
                    using (Programa p = new Programa(null))
                    {
                        Assert.Equal("TEXT010", CompanyTec.IpCBC);
                        Assert.Contains("TEXT014TEXT010TEXT012", p.mensagens);
                    }
                    // Only a serial port that does not exist: IpCBC stays null and the message
                    // names the path.
                    ConfigurarBanco(null, "/tmp/nenhuma");
                    using (Programa p = new Programa(null))
                    {
                        Assert.Null(CompanyTec.IpCBC);
                        Assert.Contains("TEXT014/tmp/nenhuma", p.mensagens);
                    }
                }
                finally
                {
                    // Puts back the IP that the tests passing null to Programa read from the
                    // database.
                    ConfigurarBanco("127.0.0.1", null);
                }

                ConnectionStringSettings banco = ConfigurationManager.ConnectionStrings["NqgSql"];
                string original = banco.ConnectionString;
                // Connection string settings loaded from the configuration file are read-only;
                // clearing the non-public readOnly field of ConfigurationElement lets the next
                // line change it.
                typeof(ConfigurationElement).GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(banco, false);
                // Port 1 leaves the database unreachable; without an exact "Port=5432" in the
                // string, Replace changes nothing.
                banco.ConnectionString = original.Replace("Port=5432", "Port=1");
                try
                {
                    using (Programa p = new Programa(null))
                    {
                        Assert.Null(CompanyTec.IpCBC);
                        Assert.Empty(WindowsFormsCBC.Controller.bicos);
                        Assert.Equal(Color.Red, p.Rotulo.BackColor);
                        Assert.Contains("TEXT014", p.mensagens);
                    }
                }
                finally
                {
                    banco.ConnectionString = original;
                }
            });
        }

        /// <summary>
        /// The UPDATE has no WHERE, so ip_cbc and porta_serial change on every row of
        /// configuracao_automacao; a null argument stores SQL NULL.
        /// </summary>
        private static void ConfigurarBanco(string ip, string porta)
        {
            using (NpgsqlConnection conexao = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["NqgSql"].ConnectionString))
            using (NpgsqlCommand comando = new NpgsqlCommand("UPDATE configuracao_automacao SET ip_cbc = @ip, porta_serial = @porta", conexao))
            {
                conexao.Open();
                // The cast to object lets ?? choose between the string and DBNull.Value, which
                // share no other type.
                comando.Parameters.AddWithValue("ip", (object)ip ?? DBNull.Value);
                comando.Parameters.AddWithValue("porta", (object)porta ?? DBNull.Value);
                comando.ExecuteNonQuery();
            }
        }
    }
}
