// Replacement of WindowsFormsCBC.Controller (the library cannot be had): the CBC's serial port,
// the nozzles, and the local configuration file.
using System.Collections.Generic;
using System.IO;
using WindowsFormsCBC.To;

namespace WindowsFormsCBC
{
    public static class Controller
    {
        public static string porta;
        public static List<Bico> bicos = new List<Bico>();

        // The file whose presence Form1_Load tests (entry 008 of its text table), in the
        // working folder.
        private const string arquivoConfiguracao = "TEXT008";

        // First line: the CBC's address:port, or its serial port. Then one nozzle a line:
        // hex;nozzle;pump;product.
        public static void lerArquivoConfiguracao()
        {
            string[] linhas = File.ReadAllLines(arquivoConfiguracao);
            string[] endereco = linhas[0].Trim().Split(':');
            CompanyTec.IpCBC = null;
            porta = null;
            if (endereco.Length == 2)
            {
                CompanyTec.IpCBC = endereco[0];
                CompanyTec.PortCBC = int.Parse(endereco[1]);
            }
            else
                porta = linhas[0].Trim();

            bicos = new List<Bico>();
            for (int i = 1; i < linhas.Length; i++)
            {
                string[] campos = linhas[i].Split(';');
                if (campos.Length == 4)
                    bicos.Add(new Bico { hex = campos[0].Trim(), bico = campos[1].Trim(), bomba = campos[2].Trim(), produto = campos[3].Trim() });
            }
        }
    }
}
