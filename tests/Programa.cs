// Test helpers: the program's Form1 run as Program runs it, on one UI thread, its message boxes
// answered as a user answers them; the CBC stand-in run as a process whose standard input
// presents the cards.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsCBC;
using WindowsFormsCBC.To;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsAppIDENTFID.Tests
{
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> fila = new BlockingCollection<Action>();

        static Ui()
        {
            // Form1's polling loop resumes through the WindowsFormsSynchronizationContext, which
            // Mono binds to the first thread that uses it: every test runs on this one thread.
            Thread thread = new Thread(() =>
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                while (true)
                {
                    Action acao;
                    if (fila.TryTake(out acao, 10))
                        acao();
                    Application.DoEvents();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Executar(Action teste)
        {
            ExceptionDispatchInfo erro = null;
            ManualResetEventSlim feito = new ManualResetEventSlim();
            fila.Add(() =>
            {
                try { teste(); }
                catch (Exception e) { erro = ExceptionDispatchInfo.Capture(e is TargetInvocationException ? e.InnerException : e); }
                feito.Set();
            });
            if (!feito.Wait(120000))
                throw new TimeoutException("the UI thread did not finish the test");
            erro?.Throw();
        }

        // Runs the UI thread's messages until the condition holds or the time is out.
        public static bool Esperar(Func<bool> condicao, int ms = 10000)
        {
            Stopwatch relogio = Stopwatch.StartNew();
            while (!condicao())
            {
                if (relogio.ElapsedMilliseconds > ms)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static object Campo(object objeto, string nome)
        {
            return objeto.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objeto);
        }

        public static object Chamar(object objeto, string metodo, params object[] argumentos)
        {
            return objeto.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objeto, argumentos);
        }
    }

    internal sealed class Cbc : IDisposable
    {
        public readonly int Porta;
        private readonly Process processo;
        private readonly List<string> saida = new List<string>();

        public Cbc(params string[] cartoes) : this(PortaLivre(), cartoes) { }

        // cartoes: the memory it starts with, "CARD CONTROL" each.
        public Cbc(int porta, params string[] cartoes)
        {
            Porta = porta;
            string arquivo = Path.GetTempFileName();
            File.WriteAllLines(arquivo, cartoes);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CBC.exe");
            processo = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + porta + " \"" + arquivo + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            processo.OutputDataReceived += (s, e) => { if (e.Data != null) lock (saida) saida.Add(e.Data); };
            processo.BeginOutputReadLine();
            if (!Ui.Esperar(() => { lock (saida) return saida.Count > 0; }))
                throw new TimeoutException("CBC stand-in");
        }

        // A line typed into the stand-in: "card NN CARD" or "end NN".
        public void Digitar(string linha)
        {
            processo.StandardInput.WriteLine(linha);
            processo.StandardInput.Flush();
        }

        // Whether a command that starts so reached the stand-in.
        public bool Recebeu(string comando)
        {
            lock (saida)
                return saida.Any(l => l.StartsWith(comando));
        }

        private static int PortaLivre()
        {
            TcpListener escuta = new TcpListener(IPAddress.Loopback, 0);
            escuta.Start();
            int porta = ((IPEndPoint)escuta.LocalEndpoint).Port;
            escuta.Stop();
            return porta;
        }

        public void Dispose()
        {
            processo.Kill();
            processo.WaitForExit();
        }
    }

    internal sealed class Programa : IDisposable
    {
        public readonly Form1 form;
        public readonly List<string> mensagens = new List<string>();
        private readonly System.Windows.Forms.Timer respondedor = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly System.Windows.Forms.Timer usuario = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly HashSet<Form> respondidas = new HashSet<Form>();
        private readonly string pasta;
        private Type tipoDialogo;
        private Action<Form> passosDialogo;
        private Exception erroDialogo;

        // configuracao: the first line of the TEXT008 file (the CBC's address:port or serial
        // port), followed by nozzles 01, 02 and 04; null for no file.
        public Programa(string configuracao)
        {
            pasta = Path.Combine(Path.GetTempPath(), "identfid-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            Directory.SetCurrentDirectory(pasta);
            if (configuracao != null)
                File.WriteAllText("TEXT008", configuracao + "\n01;1;1;GASOLINA\n02;2;1;ETANOL\n04;4;2;DIESEL\n");

            // What a new process of the program starts with.
            CompanyTec.IpCBC = null;
            CompanyTec.PortCBC = 0;
            Controller.porta = null;
            Controller.bicos = new List<Bico>();
            Form1.cartoes = new List<CartoesIdentfid>();
            Form1.cartoesMemoria = new List<CartoesIdentfid>();
            Form1.gravarLog = false;

            // Two timers: a tick does not come again while its handler runs, and the steps taken
            // in a dialog show messages of their own.
            respondedor.Tick += Responder;
            respondedor.Start();
            usuario.Tick += UsarDialogo;
            usuario.Start();
            form = new Form1();
            form.Show();
        }

        public T Controle<T>(string nome)
        {
            return (T)Ui.Campo(form, nome);
        }

        public DataGridView Grade { get { return Controle<DataGridView>("dataGridView1"); } }

        public Label Rotulo { get { return Controle<Label>("label1"); } }

        public string Log { get { return form.textBoxLog.Text; } }

        public object Chamar(string metodo, params object[] argumentos)
        {
            return Ui.Chamar(form, metodo, argumentos);
        }

        // Chooses a level in column 6 of the card's row, then clicks or double-clicks its status.
        public void ClicarStatus(string cartao, string nivel, bool duplo)
        {
            DataGridViewRow linha = Grade.Rows.Cast<DataGridViewRow>().First(r => cartao.Equals(r.Cells[4].Value));
            linha.Cells[6].Value = nivel;
            Grade.CurrentCell = linha.Cells[5];
            Chamar(duplo ? "dataGridView1_CellDoubleClick" : "dataGridView1_CellClick", Grade, new DataGridViewCellEventArgs(5, linha.Index));
        }

        // Chooses a menu item that opens a dialog, takes the user's steps in it and closes it.
        public void Dialogo<T>(string item, Action<T> passos) where T : Form
        {
            tipoDialogo = typeof(T);
            passosDialogo = f => passos((T)f);
            Controle<ToolStripMenuItem>(item).PerformClick();
            if (passosDialogo != null)
                throw new InvalidOperationException("the dialog did not open");
            if (erroDialogo != null)
                ExceptionDispatchInfo.Capture(erroDialogo).Throw();
        }

        private void Responder(object sender, EventArgs e)
        {
            foreach (Form aberta in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!aberta.Visible)
                    continue;
                if (aberta.GetType().Name == "MessageBoxForm" && respondidas.Add(aberta))
                {
                    mensagens.Add((string)Ui.Campo(aberta, "msgbox_text"));
                    Button[] botoes = ((Button[])Ui.Campo(aberta, "buttons")).Where(b => b != null).ToArray();
                    (botoes.FirstOrDefault(b => b.DialogResult == DialogResult.Yes) ?? botoes[0]).PerformClick();
                }
            }
        }

        private void UsarDialogo(object sender, EventArgs e)
        {
            foreach (Form aberta in Application.OpenForms.Cast<Form>().ToList())
            {
                if (aberta.Visible && passosDialogo != null && tipoDialogo.IsInstanceOfType(aberta))
                {
                    Action<Form> passos = passosDialogo;
                    passosDialogo = null;
                    try { passos(aberta); }
                    catch (Exception x) { erroDialogo = x is TargetInvocationException ? x.InnerException : x; }
                    aberta.Close();
                }
            }
        }

        public void Dispose()
        {
            bool conectado = Rotulo.BackColor == Color.GreenYellow;
            form.Close();
            form.Dispose();
            // Form1's polling loop would go on into the next test: without a log box its next
            // log line throws, which ends it.
            Form1.textBoxLog1 = null;
            if (conectado)
                Ui.Esperar(() => false, 2500);
            respondedor.Dispose();
            usuario.Dispose();
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Directory.Delete(pasta, true);
        }
    }
}
