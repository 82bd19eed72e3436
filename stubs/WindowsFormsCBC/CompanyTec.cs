// Replacement of WindowsFormsCBC.CompanyTec (the library cannot be had): the connection to the
// CBC, over a serial port or TCP, and the exchange of one command and its reply.
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;

namespace WindowsFormsCBC
{
    public static class CompanyTec
    {
        public static string IpCBC;
        public static int PortCBC;

        private static Stream canal;

        // A serial port, when Controller.porta names one, takes precedence over IpCBC:PortCBC.
        public static bool ConectaAutomacao()
        {
            try
            {
                if (canal != null)
                    canal.Close();
                if (!string.IsNullOrEmpty(Controller.porta))
                {
                    SerialPort serial = new SerialPort(Controller.porta, 9600, Parity.None, 8, StopBits.One);
                    serial.ReadTimeout = 2000;
                    serial.Open();
                    canal = serial.BaseStream;
                }
                else
                {
                    TcpClient tcp = new TcpClient();
                    tcp.Connect(IpCBC, PortCBC);
                    canal = tcp.GetStream();
                    canal.ReadTimeout = 2000;
                }
                return true;
            }
            catch (Exception)
            {
                canal = null;
                return false;
            }
        }

        public static bool CartoesLiberadoBloqueadoAutomacao(ref string resposta, string comando, bool checksum)
        {
            return Trocar(ref resposta, comando, checksum);
        }

        public static bool CartoesLeituraMemoriaAutomacao(ref string resposta, string comando, bool checksum)
        {
            return Trocar(ref resposta, comando, checksum);
        }

        // With checksum the bare command is framed: "(" + command + checksum + ")", the checksum
        // being the sum of the command's ASCII codes modulo 256 in two hex digits.
        private static bool Trocar(ref string resposta, string comando, bool checksum)
        {
            try
            {
                if (checksum)
                {
                    int soma = 0;
                    foreach (byte b in Encoding.ASCII.GetBytes(comando))
                        soma += b;
                    comando = "(" + comando + (soma % 256).ToString("X2") + ")";
                }
                byte[] dados = Encoding.ASCII.GetBytes(comando);
                canal.Write(dados, 0, dados.Length);

                StringBuilder lido = new StringBuilder();
                int c;
                do
                {
                    c = canal.ReadByte();
                    if (c < 0)
                        return false;
                    lido.Append((char)c);
                } while (c != ')');
                resposta = lido.ToString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
