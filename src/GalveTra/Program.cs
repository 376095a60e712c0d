using System;

namespace GalveTra
{
    /// <summary>
    ///  Entry Point 
    /// </summary>
    static class Program
    {

        /// <summary>
        /// The main entry point for the tuner application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            // Visual styles and text rendering must be set before the first window is created, so
            // these calls come before Run.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new PelveFen.GUI());
           
        }
    }
}
