/*
 * A Windows Forms window that connects to an automation controller, shows card events in a grid
 * and lets the operator change a card's access level. Form1_Load loads settings from a local file
 * or the database and connects. It then reads the controller's card memory into cartoesMemoria and
 * starts an endless polling loop. Each poll reply goes through TratarRespostaStatus into
 * RegistrarCartao, which merges cards into the static cartoes list and rebinds the grid via
 * CartoesLista. Clicks on the grid's status column build commands, send them, and re-read memory
 * to refresh the row. AppendLog records every command/response pair and relies on textBoxLog1,
 * which the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;
using WindowsFormsCBC;
using WindowsFormsCBC.To;
using WindowsFormsCBC.DAO;
using System.Threading.Tasks;
using System.Drawing;
using System.Linq;
using System.IO;
using Text;


namespace WindowsFormsAppIDENTFID
{
    public class Form1 : Form
    {
        public static int PortCount = 0;

        public static string[] PortNames;
        public static string statusText;

        /// <summary>
        /// Static alias of the instance textBoxLog, so the static AppendLog can write to the
        /// window. It points at the log box of the most recently constructed Form1, so only that
        /// window receives log lines.
        /// </summary>
        public static TextBox textBoxLog1;

        /// <summary>
        /// Line counter shared by AppendLog calls; it goes up once per call, so a command and its
        /// response carry the same number.
        /// </summary>
        public static int contlinha = 0;

        /// <summary>
        /// When true, AppendLog also appends every logged pair to a file. The menu handler that
        /// sets it also deletes the old file first.
        /// </summary>
        public static bool gravarLog = false;

        /// <summary>
        /// Cards shown in the grid, at most one entry per Bico and CodigoCartao pair.
        /// RegistrarCartao adds to it, and the clear button replaces it with an empty list.
        /// </summary>
        public static List<CartoesIdentfid> cartoes = new List<CartoesIdentfid>();

        /// <summary>
        /// Snapshot of the controller's card memory, rebuilt from empty on each
        /// buscaListaIdentificadoresAutomacao call. RegistrarCartao searches it to attach level and
        /// index text to new cards.
        /// </summary>
        public static List<CartoesIdentfid> cartoesMemoria = new List<CartoesIdentfid>();

        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridView1;
        private Button buttonLimpar;
        private System.Windows.Forms.Timer timer1;
        private Label label1;
        private Label label2;
        private Label label3;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem menuToolStripMenuItem;
        private ToolStripMenuItem gravarTodosOsComandosToolStripMenuItem;
        private ToolStripMenuItem gravarIdentificadorManualNoBancoToolStripMenuItem;
        public TextBox textBoxLog;
        private Label label4;
        private ToolStripMenuItem memoriaCartoesToolStripMenuItem;
        private System.Windows.Forms.Timer timer2;

        public Form1()
        {

            // InitializeComponent creates textBoxLog, so it must run before the alias is taken;
            // otherwise textBoxLog1 would stay null and AppendLog would throw.
            InitializeComponent();
            textBoxLog1 = textBoxLog;
        }


        //Evento Load inicial do programa
        private void Form1_Load(object sender, EventArgs e)
        {
            // The install folder check is case-insensitive because of ToUpper. If the base
            // directory contains neither text, a message is shown and the process ends before any
            // connection is tried.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            if (!folder.ToUpper().Contains(TextTable.GetText005()) && !folder.ToUpper().Contains(TextTable.GetText006()))
            {
                MessageBox.Show(TextTable.GetText007()); Application.Exit(); Environment.Exit(1);
            }

            // timer1_Tick closes the program, so the window stays open for at most one interval of
            // 360000 ms (six minutes) after loading.
            timer1.Start();
            timer1.Interval = 360000; //6 munutos
            string fileTxt = TextTable.GetText008();
            // When the local file exists, settings come only from
            // Controller.lerArquivoConfiguracao and the database branch is skipped entirely.
            if (File.Exists(fileTxt))
            {
                MessageBox.Show(TextTable.GetText009() + fileTxt);
                Controller.lerArquivoConfiguracao();
            }
            else
            {
                ConexaoNqgSql.CriarConexao();
                if (ConexaoNqgSql.Ativa_Testar_Conexao())
                {
                    Dados.Configuracao_Automacao();
                    Dados.Configuracao_Atual();
                    // With neither an IP nor a serial port configured, a default IP is used. Any
                    // IP, configured or default, gets port 1771.
                    if (string.IsNullOrEmpty(CompanyTec.IpCBC) && string.IsNullOrEmpty(Controller.porta))
                    {
                        CompanyTec.IpCBC = TextTable.GetText010();
                    }
                    if (!string.IsNullOrEmpty(CompanyTec.IpCBC))
                        CompanyTec.PortCBC = 1771;
                }

            }
            // strPortName is only display text for the label and message boxes. A serial port name
            // takes priority over the IP address.
            string strPortName = TextTable.GetText011();
            if (!string.IsNullOrEmpty(Controller.porta))
                strPortName = Controller.porta;
            else
                if (!string.IsNullOrEmpty(CompanyTec.IpCBC))
                strPortName = CompanyTec.IpCBC + TextTable.GetText012();


            // On failure the label turns red and no polling starts. On success the memory is read
            // first, so cartoesMemoria is filled before the first poll reply reaches
            // RegistrarCartao.
            bool isConn = CompanyTec.ConectaAutomacao();
            if (!isConn)
            {
                label1.Text = TextTable.GetText013() + strPortName;
                label1.BackColor = System.Drawing.Color.Red;
                System.Windows.Forms.MessageBox.Show(TextTable.GetText014() + strPortName);
            }
            else
            {
                label1.Text = TextTable.GetText015() + strPortName;
                label1.BackColor = System.Drawing.Color.GreenYellow;

                buscaListaIdentificadoresAutomacao();
                // The returned Task is not awaited. The loop runs synchronously up to its first
                // await inside Load, then continues on the UI thread through the Windows Forms
                // synchronization context, which lets it touch the grid and log directly.
                StartTimerCartoesProvisorioThread();

            }
        }

        //Metodo para fazer um log de telas dos comandos
        public static void AppendLog(string comando, string str)
        {
            string a = TextTable.GetText016() + contlinha.ToString() + TextTable.GetText017() + comando;
            string b = TextTable.GetText016() + contlinha.ToString() + TextTable.GetText018() + str;
            textBoxLog1.AppendText(a + TextTable.GetText019());
            textBoxLog1.AppendText(b + TextTable.GetText019());
            contlinha++;
            if (gravarLog)
            {
                string path = TextTable.GetText020();
                // Opening with append set to true adds to the existing file. The writer is closed
                // at the end of each call, so the file is not held open between calls.
                using (StreamWriter sw = new StreamWriter(path, true))
                {
                    sw.WriteLine(TextTable.GetText021() + DateTime.Now.ToString() + TextTable.GetText022() + a);
                    sw.WriteLine(TextTable.GetText021() + DateTime.Now.ToString() + TextTable.GetText022() + b);

                }
            }
        }

        /// <summary>
        /// Polling loop with no exit of its own. If a call throws, the loop ends and the exception
        /// stays in the unobserved Task. Each cycle sends a first query, waits 1 s, then sends a
        /// second query. If the second query returns data, it waits 1 s and sends a third command,
        /// then waits 1 s more. A cycle therefore takes roughly two to three seconds plus
        /// controller time.
        /// </summary>
        private async Task StartTimerCartoesProvisorioThread()
        {
            string response = null;
            while (true)
            {

                bool r2 = CompanyTec.CartoesLiberadoBloqueadoAutomacao(ref response, TextTable.GetText156(), false);
                AppendLog(TextTable.GetText156(), response);
                if (r2)
                {
                    // A successful reply containing this text carries no card event and is only
                    // logged; any other successful reply is parsed as a type 1 event.
                    if (!response.Contains(TextTable.GetText024()))
                    {
                        TratarRespostaStatus(1, response);
                    }
                }
                await Task.Delay(1000);
                // response is passed by ref and filled by the call, so it is reset before each
                // query to avoid parsing the previous reply.
                response = TextTable.GetText011();
                r2 = CompanyTec.CartoesLiberadoBloqueadoAutomacao(ref response, TextTable.GetText157(), false);
                AppendLog(TextTable.GetText157(), response);
                if (r2)
                {
                    if (!response.Contains(TextTable.GetText024()))
                    {
                        // A type 3 event is registered before the follow-up command is sent. The
                        // follow-up's result is only logged and does not affect the loop.
                        TratarRespostaStatus(3, response);
                        await Task.Delay(1000);
                        r2 = CompanyTec.CartoesLiberadoBloqueadoAutomacao(ref response, TextTable.GetText158(), false);
                        AppendLog(TextTable.GetText158(), response);
                    }
                    await Task.Delay(1000);
                }
                response = null;
            }
        }

        //Metodo para buscar os identificadores
        public static void buscaListaIdentificadoresAutomacao(DataGridView dataGridViewCartoes = null)
        {
            cartoesMemoria = new List<CartoesIdentfid>();
            int cont1 = 0;
            string response = null;
            while (true)
            {
                String indice = TextTable.GetText023() + cont1.ToString().PadLeft(6, '0');
                bool isOk = CompanyTec.CartoesLeituraMemoriaAutomacao(ref response, indice, true);
                AppendLog(indice, response);
                if (isOk)
                {
                    if (!response.Contains(TextTable.GetText024()))
                    {
                        // The 34 characters from position 15 cover the card code (positions 15–30)
                        // and the level (positions 47–48). The slot index is read from positions
                        // 3–8. A reply shorter than 49 characters throws here, and nothing in this
                        // method catches it.
                        string placa = response.Substring(15, 34);
                        if (placa.Equals(TextTable.GetText025()))
                        {
                            return;
                        }
                        CartoesIdentfid c1 = new CartoesIdentfid();
                        //Codigo Cartao
                        c1.CodigoCartao = response.Substring(15, 16);
                        c1.nivel = response.Substring(47, 2);
                        c1.indice = response.Substring(3, 6);
                        //Caso a tela tenha chamado em automatico.
                        if (dataGridViewCartoes != null)
                        {
                            String cartaoTela = dataGridViewCartoes.CurrentRow.Cells[4].Value.ToString();
                            if (cartaoTela.Equals(c1.CodigoCartao))
                            {
                                if (c1.nivel.Length == 2 && c1.nivel.Substring(0, 1).Equals(TextTable.GetText026()))
                                {
                                    dataGridViewCartoes.CurrentRow.Cells[5].Value = TextTable.GetText027();
                                }
                                else
                                {
                                    dataGridViewCartoes.CurrentRow.Cells[5].Value = TextTable.GetText028();
                                }

                                dataGridViewCartoes.CurrentRow.Cells[7].Value = TextTable.GetText029() + nivelCartao(c1.nivel);
                                dataGridViewCartoes.CurrentRow.Cells[8].Value = TextTable.GetText029() + c1.indice;
                            }
                        }
                        cartoesMemoria.Add(c1);
                    }
                }
                cont1++;

                if (cont1 == 999)
                {
                    return;
                }
            }
        }

        //Metodo que pega a resposta do status e registra os cartões
        private void TratarRespostaStatus(int type, string response)
        {
            try
            {
                if (type == 1)
                {
                    // Type 1 replies are cut between two delimiter texts. When the slice holds at
                    // least 18 characters, the first 2 are the nozzle code and the next 16 the
                    // card code. Only the first card in the slice is registered, since j stays 0.
                    int i = response.IndexOf(TextTable.GetText030());
                    int x = response.IndexOf(TextTable.GetText031());
                    string cards = response.Substring(i + 1, x - 3);
                    //Early Cards
                    int Contcards = (cards.Length / 18);
                    int j = 0;
                    if (Contcards > 0)
                    {
                        String numBico = cards.Substring(j, 2);
                        String codigoCartao = cards.Substring(2 + j, 16);

                        String Status = TextTable.GetText032();
                        DateTime datacartao = DateTime.Now;

                        RegistrarCartao(type, numBico, codigoCartao, Status, datacartao);
                    }
                    else
                    {
                        // For a slice shorter than 18 characters, it is taken again with a
                        // different length. Its first 2 characters are the nozzle code and the
                        // rest is the card code.
                        cards = response.Substring(i + 1, x - 1);

                        String numBico = cards.Substring(j, 2);
                        String codigoCartao = cards.Substring(2 + j, cards.Length - 2);

                        String Status = TextTable.GetText032();
                        DateTime datacartao = DateTime.Now;

                        RegistrarCartao(type, numBico, codigoCartao, Status, datacartao);

                    }
                }
                if (type == 3)
                {

                    // Type 3 replies use fixed positions: card 2–17, nozzle 18–19, day 20–21, hour
                    // 22–23, minute 24–25, month 26–27, and the value at 34–35 passed on as
                    // temptype.
                    string cartaoSemBytes = response.Substring(2, 16);
                    string numeroBico = response.Substring(18, 2);
                    string dia = response.Substring(20, 2);
                    string hora = response.Substring(22, 2);
                    string minuto = response.Substring(24, 2);
                    string mes = response.Substring(26, 2);
                    string temp = response.Substring(34, 2);
                    int i = response.IndexOf(TextTable.GetText030());
                    int x = response.IndexOf(TextTable.GetText031());

                    string tempDate = response.Substring(i, x + 1);

                    DateTime datacartao = DateTime.Now;
                    // The reply's own time is used only when the delimited slice is exactly 37
                    // characters long; otherwise the current time stands. The year always comes
                    // from today, and Convert.ToDateTime parses the text under the current
                    // culture.
                    if (tempDate.Length == 37)
                    {
                        datacartao = Convert.ToDateTime(dia + TextTable.GetText033() + mes + TextTable.GetText033() + DateTime.Today.Year.ToString() + TextTable.GetText022() + hora + TextTable.GetText034() + minuto + TextTable.GetText035());
                    }
                    RegistrarCartao(type, numeroBico, cartaoSemBytes, temp, datacartao);
                }
            }
            catch (Exception e)
            {
                AppendLog(e.Message, TextTable.GetText011());
            }
        }

        //Metodo que verifica o cartão e transforma os bytes em dados reais, e cria um novo registro na lista visual do programa
        private void RegistrarCartao(int type, string NumBico, string codigoCartao, string temptype, DateTime dataHoraAtualizacao)
        {
            // A card code equal to this text is treated as no card: only a log line is written.
            if (codigoCartao == TextTable.GetText036())
            {
                this.textBoxLog.AppendText(TextTable.GetText037());
            }
            else
            {
                try
                {
                    CartoesIdentfid cartao = new CartoesIdentfid();
                    cartao.CodigoCartao = codigoCartao;
                    cartao.Data = dataHoraAtualizacao;
                    // Every entry in Controller.bicos is checked and the last one whose hex
                    // matches wins. With no match, Bico, Bomba and Produto keep their defaults.
                    foreach (Bico b in Controller.bicos)
                    {
                        if (b.hex == NumBico)
                        {
                            cartao.Bico = b.bico;
                            cartao.Bomba = b.bomba;
                            cartao.Produto = b.produto;
                        }
                    }
                    if (type == 1)
                    {
                        cartao.Status = TextTable.GetText027();
                        // Each memory slot holding the same card adds one level entry and one
                        // index entry. A card stored in two slots therefore carries two of each,
                        // which the double-click handler pairs up by position.
                        foreach (CartoesIdentfid cartoesidentfid in cartoesMemoria)
                        {
                            if (cartoesidentfid.CodigoCartao == cartao.CodigoCartao)
                            {
                                cartao.nivel = cartao.nivel + TextTable.GetText029() + nivelCartao(cartoesidentfid.nivel);
                                cartao.indice = cartao.indice + TextTable.GetText029() + cartoesidentfid.indice;
                            }
                        }
                    }
                    if (type == 3)
                    {
                        cartao.Status = TextTable.GetText038();
                    }


                    bool novoregistro = true;
                    // Duplicate check by nozzle plus card code. A repeat event refreshes only Data
                    // and leaves the existing Status, level and index as they were.
                    foreach (CartoesIdentfid c in cartoes)
                    {
                        if (c.Bico == cartao.Bico && c.CodigoCartao == cartao.CodigoCartao)
                        {
                            c.Data = cartao.Data;
                            novoregistro = false;
                            break;
                        }
                    }
                    // CartoesLista runs only when a card is added, not when an existing entry's
                    // Data changes.
                    if (novoregistro)
                    {
                        cartoes.Add(cartao);
                        CartoesLista(cartoes);
                    }
                }
                catch (Exception e)
                {
                    AppendLog(e.Message, TextTable.GetText011());
                }
            }
        }

        // Metodo para verificar o nivel do cartão de acordo com a documentação
        public static string nivelCartao(string codigoNivel)
        {
            string grupoNivel = TextTable.GetText011();
            if (codigoNivel.Length == 2)
            {

                string nivel = codigoNivel.Substring(0, 1);
                switch (nivel)
                {
                    case null: break;

                    case var match when match.Equals(TextTable.GetText039()):

                        grupoNivel += TextTable.GetText045();
                        break;
                    case var match when match.Equals(TextTable.GetText040()):

                        grupoNivel += TextTable.GetText046();
                        break;
                    case var match when match.Equals(TextTable.GetText026()):

                        grupoNivel += TextTable.GetText047();
                        break;
                    case var match when match.Equals(TextTable.GetText041()):

                        grupoNivel += TextTable.GetText048();
                        break;
                    case var match when match.Equals(TextTable.GetText042()):

                        grupoNivel += TextTable.GetText049();
                        break;
                    case var match when match.Equals(TextTable.GetText043()):

                        grupoNivel += TextTable.GetText050();
                        break;
                    case var match when match.Equals(TextTable.GetText044()):

                        grupoNivel += TextTable.GetText051();
                        break;
                    default:
                        break;
                }
                nivel = codigoNivel.Substring(1, 1);
                switch (nivel)
                {
                    case null: break;

                    case var match when match.Equals(TextTable.GetText040()):

                        grupoNivel += TextTable.GetText061();
                        break;
                    case var match when match.Equals(TextTable.GetText026()):

                        grupoNivel += TextTable.GetText062();
                        break;
                    case var match when match.Equals(TextTable.GetText052()):

                        grupoNivel += TextTable.GetText063();
                        break;
                    case var match when match.Equals(TextTable.GetText041()):

                        grupoNivel += TextTable.GetText064();
                        break;
                    case var match when match.Equals(TextTable.GetText053()):

                        grupoNivel += TextTable.GetText065();
                        break;
                    case var match when match.Equals(TextTable.GetText042()):

                        grupoNivel += TextTable.GetText066();
                        break;
                    case var match when match.Equals(TextTable.GetText054()):

                        grupoNivel += TextTable.GetText067();
                        break;
                    case var match when match.Equals(TextTable.GetText043()):

                        grupoNivel += TextTable.GetText068();
                        break;
                    case var match when match.Equals(TextTable.GetText055()):

                        grupoNivel += TextTable.GetText069();
                        break;
                    case var match when match.Equals(TextTable.GetText044()):

                        grupoNivel += TextTable.GetText070();
                        break;
                    case var match when match.Equals(TextTable.GetText056()):

                        grupoNivel += TextTable.GetText071();
                        break;
                    case var match when match.Equals(TextTable.GetText057()):

                        grupoNivel += TextTable.GetText072();
                        break;
                    case var match when match.Equals(TextTable.GetText058()):

                        grupoNivel += TextTable.GetText073();
                        break;
                    case var match when match.Equals(TextTable.GetText059()):

                        grupoNivel += TextTable.GetText074();
                        break;
                    case var match when match.Equals(TextTable.GetText060()):

                        grupoNivel += TextTable.GetText075();
                        break;
                    default:
                        break;
                }
            }
            else
                grupoNivel = codigoNivel + TextTable.GetText076();

            return grupoNivel;
        }

        // Metodo para formatar uma tabela
        private void CartoesLista(List<CartoesIdentfid> lista)
        {
            // Removes the combo column added by the previous call, because a new one is inserted
            // at index 6 below. Without this, a combo column would pile up on every rebind.
            if (dataGridView1.ColumnCount > 6)
            {
                dataGridView1.Columns.RemoveAt(6);
            }
            // Clearing DataSource first forces the grid to re-read lista, which is usually the same
            // list instance as before.
            dataGridView1.DataSource = null;
            dataGridView1.DataSource = lista;
            dataGridView1.Update();
            dataGridView1.Refresh();
            dataGridView1.Columns[0].HeaderText = TextTable.GetText077();
            dataGridView1.Columns[0].Width = 100;
            dataGridView1.Columns[0].ReadOnly = true;
            dataGridView1.Columns[1].HeaderText = TextTable.GetText078();
            dataGridView1.Columns[1].Width = 50;
            dataGridView1.Columns[1].ReadOnly = true;
            dataGridView1.Columns[2].HeaderText = TextTable.GetText079();
            dataGridView1.Columns[2].Width = 50;
            dataGridView1.Columns[2].ReadOnly = true;
            dataGridView1.Columns[3].HeaderText = TextTable.GetText080();
            dataGridView1.Columns[3].Width = 130;
            dataGridView1.Columns[3].ReadOnly = true;
            dataGridView1.Columns[4].HeaderText = TextTable.GetText081();
            dataGridView1.Columns[4].Width = 200;
            dataGridView1.Columns[4].ReadOnly = false;
            dataGridView1.Columns[5].ReadOnly = true;
            // Six choices for the combo. The handlers map the second through sixth to level types,
            // while the first is also the blank value shown when no choice is made.
            List<string> dropdownStatusList = new List<string>();
            dropdownStatusList.Add(TextTable.GetText082());
            dropdownStatusList.Add(TextTable.GetText083());
            dropdownStatusList.Add(TextTable.GetText084());
            dropdownStatusList.Add(TextTable.GetText085());
            dropdownStatusList.Add(TextTable.GetText086());
            dropdownStatusList.Add(TextTable.GetText087());

            // This column has no DataPropertyName, so the choice lives only in the grid. It is
            // lost when CartoesLista rebinds or the clear button unbinds the grid.
            DataGridViewComboBoxColumn dropdownStatusCaixa = new DataGridViewComboBoxColumn();
            dropdownStatusCaixa.HeaderText = TextTable.GetText088();
            dropdownStatusCaixa.Name = TextTable.GetText089();
            dropdownStatusCaixa.DefaultCellStyle.NullValue = TextTable.GetText082(); //Delfault blank value
            dropdownStatusCaixa.DataSource = dropdownStatusList;
            dropdownStatusCaixa.Width = 70;
            // Inserting at index 6 shifts the former columns 6 and 7 to 7 and 8, which hold the
            // level and index text. The bound type must therefore generate at least eight columns
            // for the lines below to work.
            dataGridView1.Columns.Insert(6, dropdownStatusCaixa);
            dataGridView1.Columns[7].HeaderText = TextTable.GetText090();
            dataGridView1.Columns[7].Width = 100;
            dataGridView1.Columns[7].ReadOnly = true;
            dataGridView1.Columns[8].HeaderText = TextTable.GetText091();
            dataGridView1.Columns[8].Width = 100;
            dataGridView1.Columns[8].ReadOnly = true;

        }

        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
        }

        //Metodo que atualiza o grid no form
        private void buttonLimpar_Click(object sender, EventArgs e)
        {
            // Removes the combo column and clears only the displayed cards. cartoesMemoria is left
            // untouched, so later events still find their level and index.
            if (dataGridView1.ColumnCount > 6)
            {
                dataGridView1.Columns.RemoveAt(6);
            }
            cartoes = new List<CartoesIdentfid>();
            dataGridView1.DataSource = null;
        }


        //Metodo para mudar a cor da célula de acordo com o status
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

            // Column 4 holds the card code and is highlighted. In column 5, the two status texts
            // set by RegistrarCartao for type 1 and type 3 events get their own colours.
            if (e.Value != null && e.ColumnIndex == 4)
            {
                e.CellStyle.BackColor = Color.Yellow;

                e.CellStyle.Font = new Font(e.CellStyle.Font, FontStyle.Bold);

            }
            if (e.Value != null && e.ColumnIndex == 5)
            {


                if (e.Value.Equals(TextTable.GetText027())) e.CellStyle.BackColor = Color.Aquamarine;
                if (e.Value.Equals(TextTable.GetText038())) e.CellStyle.BackColor = Color.Gray;

            }


        }

        //Metodo para o evento de clique em um unico elemento da grade, esse evento eh usado para liberar ou bloquear o acesso do usuario na bomba
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            // Acts only on a status cell showing the type 3 status. The level type defaults to one
            // text and is replaced when the row's combo holds the second or third choice; any
            // other choice keeps the default.
            if (dataGridView1.CurrentCell != null && dataGridView1.CurrentCell.ColumnIndex.Equals(5))
                if (dataGridView1.CurrentCell != null && dataGridView1.CurrentCell.Value != null)
                {
                    if (dataGridView1.CurrentCell.Value.ToString().Equals(TextTable.GetText038()))
                    {
                        object selectedItem = dataGridView1.CurrentRow.Cells[6].Value;
                        string levelType = TextTable.GetText092();
                        if (selectedItem != null)
                        {
                            if ((string)selectedItem == TextTable.GetText083())
                                levelType = TextTable.GetText093();
                            if ((string)selectedItem == TextTable.GetText084())
                                levelType = TextTable.GetText094();
                        }

                        if (MessageBox.Show(TextTable.GetText095(), TextTable.GetText096(),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The command is built from a prefix, the level type, the card code in
                            // cell 4 and a suffix. On success, memory is re-read with the grid
                            // passed in, so the current row's status, level and index cells are
                            // refreshed.
                            string comando1 = TextTable.GetText097() + levelType + TextTable.GetText098() + dataGridView1.CurrentRow.Cells[4].Value.ToString() + TextTable.GetText036();
                            string response = null;

                            bool r1 = CompanyTec.CartoesLiberadoBloqueadoAutomacao(ref response, comando1, true);
                            AppendLog(comando1, response);

                            if (r1)
                            {
                                MessageBox.Show(TextTable.GetText099() + dataGridView1.CurrentRow.Cells[4].Value.ToString());
                                buscaListaIdentificadoresAutomacao(dataGridView1);
                            }


                        }
                    }
                }


        }

        //Metodo para gerar a soma de verificação para a checksum
        private static string CalcularChecksum(string value)
        {
            byte[] ba = Encoding.ASCII.GetBytes(value);
            int soma = 0;
            for (int i = 0; i < ba.Length; i++)
                soma += ba[i];
            while (soma >= 256)
                soma -= 256;
            return String.Format(TextTable.GetText100(), soma).ToUpper().PadLeft(2, '0');
        }

        //Metodo do timer que encerra o programa
        private void timer1_Tick(object sender, EventArgs e)
        {
            // When a serial port is configured, startService is called with one name and 10000
            // before exiting. Application.Exit is followed by Environment.Exit, so the process
            // ends even if windows remain open.
            if (Controller.porta != null)
                WindowsFormsCBC.Form1.startService(TextTable.GetText101(), 10000);

            Application.Exit();
            Environment.Exit(1);
        }

        private void dataGridView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void dataGridView1_MouseUp(object sender, MouseEventArgs e)
        {

        }

        //Metodo que permite liberar ou bloquear cartões em massa
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridView1.CurrentCell != null && dataGridView1.CurrentCell.ColumnIndex.Equals(5))
            {
                if (dataGridView1.CurrentCell != null && dataGridView1.CurrentCell.Value != null)
                {
                    if (dataGridView1.CurrentCell.Value.ToString().Equals(TextTable.GetText027()) ||
                        dataGridView1.CurrentCell.Value.ToString().Equals(TextTable.GetText028()))
                    {


                        object selectedItem = dataGridView1.CurrentRow.Cells[6].Value;
                        string nivelItem = (string)dataGridView1.CurrentRow.Cells[7].Value;
                        string indiceItem = (string)dataGridView1.CurrentRow.Cells[8].Value;

                        // indiceList receives the entries of cell 8 (indices) and nivelList the
                        // codes rebuilt from cell 7 (levels). They are sent in pairs by position.
                        List<string> indiceList = new List<string>();
                        List<string> nivelList = new List<string>();


                        // Either text cell being null ends the handler without sending anything.
                        // Empty entries after splitting on '=' are ignored.
                        if (indiceItem != null)
                        {
                            string[] indices = indiceItem.Split('=');
                            foreach (string cont in indices)
                            {
                                if (!cont.Equals(TextTable.GetText011()))
                                {
                                    indiceList.Add(cont.Trim());
                                }
                            }
                        }
                        else
                        {
                            return;
                        }

                        if (nivelItem != null)
                        {
                            string[] niveis = nivelItem.Split('=');
                            foreach (string cont in niveis)
                            {
                                if (!cont.Equals(TextTable.GetText011()))
                                {
                                    // A level entry is split on '/', and each piece that splits on
                                    // '-' into exactly two parts contributes its trimmed first
                                    // part. For example, "A - x / B - y" gives "AB". Only results
                                    // of exactly two characters are kept.
                                    string[] listnivel = cont.Split('/');
                                    String valornivel = TextTable.GetText011();
                                    foreach (string c in listnivel)
                                    {
                                        if (!c.Equals(TextTable.GetText011()))
                                        {
                                            string[] nivelItens = c.Split('-');
                                            if (nivelItens.Length == 2)
                                            {
                                                valornivel += nivelItens[0].Trim();
                                            }
                                        }

                                    }
                                    if (!valornivel.Equals(TextTable.GetText011()) && valornivel.Length == 2)
                                    {
                                        nivelList.Add(valornivel);
                                    }
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                        // Nothing is sent unless both lists are non-empty and equal in length,
                        // because commands pair indiceList[i] with nivelList[i].
                        if (indiceList.Count != 0 && nivelList.Count != 0 && indiceList.Count == nivelList.Count)
                        {
                            String levelType = TextTable.GetText092();
                            string nomeNivel = TextTable.GetText082();
                            // Maps the combo's second through sixth choices to a level type and a
                            // display name. A null or first choice keeps the defaults.
                            switch (selectedItem)
                            {
                                case null: break;

                                case var match when match.Equals(TextTable.GetText083()):

                                    levelType = TextTable.GetText093();
                                    nomeNivel = TextTable.GetText083();
                                    break;
                                case var match when match.Equals(TextTable.GetText084()):

                                    levelType = TextTable.GetText094();
                                    nomeNivel = TextTable.GetText084();
                                    break;
                                case var match when match.Equals(TextTable.GetText085()):

                                    levelType = TextTable.GetText102();
                                    nomeNivel = TextTable.GetText085();
                                    break;
                                case var match when match.Equals(TextTable.GetText086()):

                                    levelType = TextTable.GetText103();
                                    nomeNivel = TextTable.GetText086();
                                    break;
                                case var match when match.Equals(TextTable.GetText087()):

                                    levelType = TextTable.GetText104();
                                    nomeNivel = TextTable.GetText087();
                                    break;
                                default:
                                    break;
                            }

                            String cartao1 = dataGridView1.CurrentRow.Cells[4].Value.ToString();
                            if (MessageBox.Show(TextTable.GetText105() + cartao1 + TextTable.GetText022() + nomeNivel + TextTable.GetText106(), TextTable.GetText096(),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                string response = null;
                                for (int i2 = 0; i2 < nivelList.Count; i2++)
                                {
                                    // Indices are zero-padded to six digits, so "12" becomes
                                    // "000012". Per-pair results are only logged; they do not stop
                                    // the remaining commands.
                                    String indice1 = indiceList[i2].PadLeft(6, '0');
                                    string comando1 = TextTable.GetText097() + nivelList[i2] + TextTable.GetText044() + cartao1 + TextTable.GetText032() + indice1 + TextTable.GetText107();
                                    bool r1 = CompanyTec.CartoesLiberadoBloqueadoAutomacao(ref response, comando1, true);
                                    AppendLog(comando1, response);
                                }
                                // Same command shape as the single-click handler. response still
                                // holds the last pair's reply when passed by ref here.
                                string comando2 = TextTable.GetText097() + levelType + TextTable.GetText098() + dataGridView1.CurrentRow.Cells[4].Value.ToString() + TextTable.GetText036();
                                bool r2 = CompanyTec.CartoesLiberadoBloqueadoAutomacao(ref response, comando2, true);
                                if (r2)
                                {
                                    MessageBox.Show(TextTable.GetText099() + dataGridView1.CurrentRow.Cells[4].Value.ToString());
                                    buscaListaIdentificadoresAutomacao(dataGridView1);
                                }
                            }

                        }

                    }
                }
            }
        }

        //Metodo para gravar todos os comandos enviados e recebidos pelo termina (para debug)
        private void gravarTodosOsComandosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deleting the existing file makes the debug log start empty. AppendLog's append-mode
            // writer creates the file again on its next call.
            gravarLog = true;
            string path = TextTable.GetText020();
            if (File.Exists(path))
            {
                File.Delete(path);
            }


        }

        //Metodo que cria o arquivo de configuração local
        private void criarArquivoConfiguraçãoLocalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fileTxt = AppDomain.CurrentDomain.BaseDirectory + TextTable.GetText108();
            // File.Create returns an open stream; disposing it at once leaves an empty file
            // without holding a handle on it.
            File.Create(fileTxt).Dispose();
            MessageBox.Show(TextTable.GetText109() + fileTxt);

        }

        //Metodo de fim do programa
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // startService is called for five names only when a serial port is set and no IP is
            // configured.
            if (Controller.porta != null && CompanyTec.IpCBC == null)
            {
                WindowsFormsCBC.Form1.startService(TextTable.GetText101(), 10000);
                WindowsFormsCBC.Form1.startService(TextTable.GetText110(), 10000);
                WindowsFormsCBC.Form1.startService(TextTable.GetText111(), 10000);
                WindowsFormsCBC.Form1.startService(TextTable.GetText112(), 10000);
                WindowsFormsCBC.Form1.startService(TextTable.GetText113(), 10000);
            }
        }

        //Metodo que abre a tela de gravação manual de cartões no back office
        private void gravarIdentificadorManualNoBancoToolStripMenuItem_Click(object sender, EventArgs e)
        {



            // Opens the dialog modally; the using block disposes it once ShowDialog returns.
            using (var form = new GravarNivelCartaoManual())
            {
                form.ShowDialog();

            }

        }

        //Metodo que abre a tela de memoria de identificadores cartões no back office
        private void memoriaCartoesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var form = new MemoriaIdentfid())
            {
                form.ShowDialog();

            }

        }

        private void timer2_Tick(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires every handler, including Load, FormClosed, the grid
        /// events, the clear button, both timers and the three menu items. Control names and texts
        /// come from TextTable. timer1 gets its interval in Form1_Load, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.buttonLimpar = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gravarTodosOsComandosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gravarIdentificadorManualNoBancoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.memoriaCartoesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label4 = new System.Windows.Forms.Label();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 45);
            this.dataGridView1.Name = TextTable.GetText114();
            this.dataGridView1.Size = new System.Drawing.Size(878, 232);
            this.dataGridView1.TabIndex = 7;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDoubleClick);
            this.dataGridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseUp);
            // 
            // textBoxLog
            // 
            this.textBoxLog.AcceptsReturn = true;
            this.textBoxLog.AcceptsTab = true;
            this.textBoxLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBoxLog.Location = new System.Drawing.Point(0, 312);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = TextTable.GetText115();
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxLog.Size = new System.Drawing.Size(902, 59);
            this.textBoxLog.TabIndex = 11;
            // 
            // buttonLimpar
            // 
            this.buttonLimpar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.buttonLimpar.Location = new System.Drawing.Point(679, 280);
            this.buttonLimpar.Name = TextTable.GetText116();
            this.buttonLimpar.Size = new System.Drawing.Size(211, 23);
            this.buttonLimpar.TabIndex = 12;
            this.buttonLimpar.Text = TextTable.GetText117();
            this.buttonLimpar.UseVisualStyleBackColor = false;
            this.buttonLimpar.Click += new System.EventHandler(this.buttonLimpar_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font(TextTable.GetText118(), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = TextTable.GetText119();
            this.label1.Size = new System.Drawing.Size(101, 20);
            this.label1.TabIndex = 13;
            this.label1.Text = TextTable.GetText120();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.MediumBlue;
            this.label2.Location = new System.Drawing.Point(395, 14);
            this.label2.Name = TextTable.GetText000();
            this.label2.Size = new System.Drawing.Size(362, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = TextTable.GetText121();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.DarkBlue;
            this.label3.Location = new System.Drawing.Point(13, 280);
            this.label3.Name = TextTable.GetText122();
            this.label3.Size = new System.Drawing.Size(317, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = TextTable.GetText123();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = TextTable.GetText124();
            this.menuStrip1.Size = new System.Drawing.Size(902, 24);
            this.menuStrip1.TabIndex = 16;
            this.menuStrip1.Text = TextTable.GetText124();
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gravarTodosOsComandosToolStripMenuItem,
            this.gravarIdentificadorManualNoBancoToolStripMenuItem,
            this.memoriaCartoesToolStripMenuItem});
            this.menuToolStripMenuItem.Name = TextTable.GetText125();
            this.menuToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.menuToolStripMenuItem.Text = TextTable.GetText126();
            // 
            // gravarTodosOsComandosToolStripMenuItem
            // 
            this.gravarTodosOsComandosToolStripMenuItem.Name = TextTable.GetText127();
            this.gravarTodosOsComandosToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.gravarTodosOsComandosToolStripMenuItem.Text = TextTable.GetText128();
            this.gravarTodosOsComandosToolStripMenuItem.Click += new System.EventHandler(this.gravarTodosOsComandosToolStripMenuItem_Click);
            // 
            // gravarIdentificadorManualNoBancoToolStripMenuItem
            // 
            this.gravarIdentificadorManualNoBancoToolStripMenuItem.Name = TextTable.GetText129();
            this.gravarIdentificadorManualNoBancoToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.gravarIdentificadorManualNoBancoToolStripMenuItem.Text = TextTable.GetText130();
            this.gravarIdentificadorManualNoBancoToolStripMenuItem.Click += new System.EventHandler(this.gravarIdentificadorManualNoBancoToolStripMenuItem_Click);
            // 
            // memoriaCartoesToolStripMenuItem
            // 
            this.memoriaCartoesToolStripMenuItem.Name = TextTable.GetText131();
            this.memoriaCartoesToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
            this.memoriaCartoesToolStripMenuItem.Text = TextTable.GetText132();
            this.memoriaCartoesToolStripMenuItem.Click += new System.EventHandler(this.memoriaCartoesToolStripMenuItem_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.label4.Location = new System.Drawing.Point(13, 296);
            this.label4.Name = TextTable.GetText133();
            this.label4.Size = new System.Drawing.Size(417, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = TextTable.GetText134();
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Coral;
            this.ClientSize = new System.Drawing.Size(902, 371);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonLimpar);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = TextTable.GetText135();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = TextTable.GetText136();
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
