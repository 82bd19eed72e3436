using System;

namespace WindowsFormsAppIDENTFID
{
    /// <summary>
    /// One card row. Both grids bind these properties and address the columns by index, so
    /// their order is the column order.
    /// </summary>
    public class CartoesIdentfid
    {
        public string Produto { get; set; }
        public string Bico { get; set; }
        public string Bomba { get; set; }
        public DateTime Data { get; set; }
        public string CodigoCartao { get; set; }
        public string Status { get; set; }
        public string nivel { get; set; }
        public string indice { get; set; }
    }
}
