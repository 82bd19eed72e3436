// Stand-in for the CBC pump controller, which these machines lack. It answers the identifier
// commands of the CBC protocol on 127.0.0.1 (port 1771 unless given), keeps a card memory that
// recording and deleting change, and prints each command and its reply.
// Usage: mono CBC.exe [port] [file of cards, one "CARD CONTROL" a line]
// Its standard input stands for the cards presented at the nozzles:
//   card NN CARD   a card in memory starts a fuelling at nozzle NN, shown by ?V until "end NN";
//                  a card not in memory is queued for ?A with the time of the reading, until ?I
//   end NN         the fuelling at nozzle NN ends
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CBC
{
    internal static class Program
    {
        private const string vazio = "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF";

        // A slot holds card (16) + shift times (16) + control (2); null when free.
        private static readonly List<string> memoria = new List<string>();
        private static readonly SortedDictionary<string, string> abastecendo = new SortedDictionary<string, string>();
        private static readonly Queue<string> lidos = new Queue<string>();
        private static int leituras;
        private static readonly object trava = new object();

        private static void Main(string[] args)
        {
            int porta = args.Length > 0 ? int.Parse(args[0]) : 1771;
            if (args.Length > 1)
                foreach (string linha in File.ReadAllLines(args[1]))
                {
                    string[] campos = linha.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (campos.Length == 2)
                        memoria.Add(campos[0] + new string('0', 16) + campos[1]);
                }

            TcpListener escuta = new TcpListener(IPAddress.Loopback, porta);
            escuta.Start();
            Console.WriteLine("CBC on 127.0.0.1:" + porta + ", " + Ocupados() + " cards in memory");
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient cliente = escuta.AcceptTcpClient();
                    new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();

            string entrada;
            while ((entrada = Console.ReadLine()) != null)
            {
                string[] p = entrada.Trim().ToUpperInvariant().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                lock (trava)
                {
                    if (p.Length == 3 && p[0] == "CARD" && memoria.Exists(s => s != null && s.StartsWith(p[2])))
                        abastecendo[p[1]] = p[2];
                    else if (p.Length == 3 && p[0] == "CARD")
                        lidos.Enqueue(p[2] + p[1] + DateTime.Now.ToString("ddHHmmMM") + (++leituras % 10000).ToString("0000"));
                    else if (p.Length == 2 && p[0] == "END")
                        abastecendo.Remove(p[1]);
                    else if (p.Length > 0)
                        Console.WriteLine("card NN CARD | end NN");
                }
            }
            Thread.Sleep(Timeout.Infinite);
        }

        private static void Atender(TcpClient cliente)
        {
            try
            {
                NetworkStream canal = cliente.GetStream();
                StringBuilder quadro = new StringBuilder();
                int b;
                while ((b = canal.ReadByte()) >= 0)
                {
                    if (b == '(')
                        quadro.Clear();
                    quadro.Append((char)b);
                    if (b != ')')
                        continue;
                    string resposta;
                    lock (trava)
                        resposta = Responder(quadro.ToString());
                    Console.WriteLine(quadro + " -> " + resposta);
                    byte[] dados = Encoding.ASCII.GetBytes(resposta);
                    canal.Write(dados, 0, dados.Length);
                }
            }
            catch (IOException)
            {
            }
            cliente.Close();
        }

        private static string Responder(string quadro)
        {
            if (quadro.Length < 6 || quadro[0] != '(')
                return "(0)";
            string comando = quadro.Substring(1, quadro.Length - 4);
            if (Checksum(comando) != quadro.Substring(quadro.Length - 3, 2))
                return "(0)";

            if (comando == "?V")
            {
                if (abastecendo.Count == 0)
                    return "(0)";
                StringBuilder r = new StringBuilder("(");
                foreach (KeyValuePair<string, string> a in abastecendo)
                    r.Append(a.Key).Append(a.Value);
                return r.Append(')').ToString();
            }
            if (comando == "?A")
                return lidos.Count == 0 ? "(0)" : Quadro("A" + lidos.Peek() + "00");
            if (comando == "?I")
            {
                if (lidos.Count > 0)
                    lidos.Dequeue();
                return "(0)";
            }
            if (comando.StartsWith("?LF") && comando.Length == 9)
                return Quadro("LF" + comando.Substring(3) + Ocupados() + Slot(int.Parse(comando.Substring(3))));
            // ?F + control + G + card + shift times: record at the first free position.
            if (comando.StartsWith("?F") && comando.Length == 37 && comando[4] == 'G')
            {
                int posicao = memoria.IndexOf(null);
                if (posicao < 0)
                {
                    posicao = memoria.Count;
                    memoria.Add(null);
                }
                memoria[posicao] = comando.Substring(5, 32) + comando.Substring(2, 2);
                return Quadro("FG" + posicao.ToString("000000") + Ocupados() + memoria[posicao]);
            }
            // ?F + control + A + card + 00 + position + 00000000: delete when the slot holds the card.
            if (comando.StartsWith("?F") && comando.Length == 37 && comando[4] == 'A')
            {
                string pedida = comando.Substring(23, 6);
                string slot = Slot(int.Parse(pedida));
                string apagada = "000000";
                if (slot.StartsWith(comando.Substring(5, 16)))
                {
                    memoria[int.Parse(pedida)] = null;
                    apagada = pedida;
                }
                return Quadro("FA" + apagada + pedida + slot);
            }
            return "(0)";
        }

        private static string Slot(int posicao)
        {
            return posicao < memoria.Count && memoria[posicao] != null ? memoria[posicao] : vazio;
        }

        private static string Ocupados()
        {
            return memoria.FindAll(s => s != null).Count.ToString("000000");
        }

        private static string Quadro(string conteudo)
        {
            return "(" + conteudo + Checksum(conteudo) + ")";
        }

        private static string Checksum(string conteudo)
        {
            int soma = 0;
            foreach (byte b in Encoding.ASCII.GetBytes(conteudo))
                soma += b;
            return (soma % 256).ToString("X2");
        }
    }
}
