/*
 * Enables visual styles, then runs Form1 as the application's main window.
 */
using System;
using System.Windows.Forms;

namespace Wave_Remaker
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
