/*
 * Starts the application with visual styles enabled and runs the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace TeltaRex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Lic_Monitor());
        }
    }
}
