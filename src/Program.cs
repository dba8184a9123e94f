/*
 * Builds the main window, gives it a new Communicator and Detection, and runs it as the
 * application's message loop.
 */
using System;
using System.Windows.Forms;

namespace DetectionApp
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainFrame frame = new MainFrame();
            Communicator comm = new Communicator();
            Detection det = new Detection();
            // Both are assigned before Application.Run shows the form.
            frame.communicator = comm;
            frame.detection = det;
            Application.Run(frame);
        }
    }
}
