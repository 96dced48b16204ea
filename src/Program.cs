/*
 * Starts the program with visual styles and GDI-based text drawing, then runs FrmMain's message
 * loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace _840HXL_Controller
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
