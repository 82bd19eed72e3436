// Replacement of WindowsFormsCBC.To.Bico (the library cannot be had): one nozzle.
namespace WindowsFormsCBC.To
{
    public class Bico
    {
        public string hex;
        public string bico;
        public string bomba;
        public string produto;
    }
}
