/*
 * Runs the lens driver window on a single-threaded apartment thread until it closes.
 */
using System;
using System.Windows.Forms;
using LensDriverController.Forms;

namespace LensDriverController
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new LensDriverForm());
        }
    }
}
