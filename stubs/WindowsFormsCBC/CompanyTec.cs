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
        private static Stream escrita;

        // A serial port, when Controller.porta names one, takes precedence over IpCBC:PortCBC.
        public static bool ConectaAutomacao()
        {
            try
            {
                if (canal != null)
                {
                    canal.Close();
                    escrita.Close();
                }
                if (!string.IsNullOrEmpty(Controller.porta))
                {
                    SerialPort serial = new SerialPort(Controller.porta, 9600, Parity.None, 8, StopBits.One);
                    serial.ReadTimeout = 2000;
                    try
                    {
                        serial.Open();
                        canal = escrita = serial.BaseStream;
                    }
                    catch (IOException)
                    {
                        // Mono's SerialPort cannot open a pseudo terminal, which has no modem
                        // lines (socat links one to the CBC stand-in): it is used as a file, with
                        // a stream for each way, since Mono's FileStream writes back what a
                        // read-write stream has read.
                        canal = new FileStream(Controller.porta, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        escrita = new FileStream(Controller.porta, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
                    }
                }
                else
                {
                    TcpClient tcp = new TcpClient();
                    tcp.Connect(IpCBC, PortCBC);
                    canal = escrita = tcp.GetStream();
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
                escrita.Write(dados, 0, dados.Length);
                escrita.Flush();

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
