/*
 * Shows Form1.cartoesMemoria in a grid with sortable columns and a search by code. On load,
 * carregarDados copies each card with its nivel decoded and binds that copy. Header clicks re-sort
 * the rows bound at that moment, and typing in the search box filters the full copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace WindowsFormsAppIDENTFID
{
    public partial class MemoriaIdentfid : System.Windows.Forms.Form
    {
        private List<CartoesIdentfid> list;
        private int lastColumn;
        private bool reverseSort;

        public MemoriaIdentfid()
        {
            InitializeComponent();
        }

        private void onLoad(object sender, EventArgs e)
        {
            carregarDados();
        }
        /// <summary>
        /// Copies are bound, so decoding nivel never changes Form1.cartoesMemoria.
        /// </summary>
        private void carregarDados()
        {
            List<CartoesIdentfid> lista = Form1.cartoesMemoria;

            list = new List<CartoesIdentfid>();
            foreach (CartoesIdentfid cartao in lista)
            {
                CartoesIdentfid cartaoMemoriaIdentfid = new CartoesIdentfid();
                cartaoMemoriaIdentfid.CodigoCartao = cartao.CodigoCartao;
                cartaoMemoriaIdentfid.nivel = Form1.nivelCartao(cartao.nivel);
                cartaoMemoriaIdentfid.indice = cartao.indice;
                list.Add(cartaoMemoriaIdentfid);
            }

            dgvCartoes.DataSource = null;
            dgvCartoes.DataSource = list;
            dgvCartoes.Update();
            dgvCartoes.Refresh();

            // These column positions follow the order of the grid's generated columns for
            // CartoesIdentfid.
            dgvCartoes.Columns[0].Visible = false;
            dgvCartoes.Columns[1].Visible = false;
            dgvCartoes.Columns[2].Visible = false;
            dgvCartoes.Columns[3].Visible = false;
            dgvCartoes.Columns[5].Visible = false;

            dgvCartoes.Columns[4].Width = 150;
            dgvCartoes.Columns[6].Width = 450;
        }
        private void DataGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicking the same header again flips the order. With lastColumn 0 and reverseSort
            // false, a first click on column 4 sorts it descending, and a second click sorts it
            // ascending.
            if (e.ColumnIndex == lastColumn)
                reverseSort = !reverseSort;

            // The column Name is used as a property name through reflection. The cast works
            // whether the source is a List or the BindingList set by the search.
            dgvCartoes.DataSource = SortData(new List<CartoesIdentfid>((IEnumerable<CartoesIdentfid>)dgvCartoes.DataSource), dgvCartoes.Columns[e.ColumnIndex].Name, reverseSort);
            lastColumn = e.ColumnIndex;
        }

        public List<CartoesIdentfid> SortData(List<CartoesIdentfid> list, string column, bool ascending)
        {
            return ascending
                ? list.OrderBy(x => x.GetType().GetProperty(column).GetValue(x)).ToList()
                : list.OrderByDescending(x => x.GetType().GetProperty(column).GetValue(x)).ToList();
        }
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // The search always filters the full copied list with a case-sensitive substring match
            // on CodigoCartao, so typing drops any sort. An empty search box shows every row.
            var bindingList = new BindingList<CartoesIdentfid>(list.Where(item => item.CodigoCartao.Contains(txtSearch.Text)).ToList());
            dgvCartoes.DataSource = bindingList;
            dgvCartoes.Update();
        }
    }
}
