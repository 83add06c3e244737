/*
 * Starts Windows Forms with visual styles and runs the DeviceSimulator window until it closes.
 */
using System;
using System.Windows.Forms;

namespace DeviceProvisioningDesktopApp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new DeviceSimulator());
        }
    }
}
