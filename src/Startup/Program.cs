/*
 * Starts the Windows Forms app: it turns on visual styles, sets the text rendering default before
 * any window exists, and then runs Form1 as the main form until that form closes.
 */
using System;

namespace Startup
{
    internal static class Program
    {
        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new WindowsFormsAppIDENTFID.Form1());
        }
    }
}
