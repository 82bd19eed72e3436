// Stand-in for WindowsFormsCBC.Form1.startService: this machine has no Windows service manager,
// so it only says which service it was asked to start and the timeout.
using System;

namespace WindowsFormsCBC
{
    public class Form1
    {
        public static void startService(string servico, int timeout)
        {
            Console.WriteLine("startService " + servico + " " + timeout);
        }
    }
}
