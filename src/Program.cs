/*
 * Starts the Windows Forms application with visual styles and runs MainForm as its main window.
 */
using System;
using System.Windows.Forms;

namespace WarehousePro_1C
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
