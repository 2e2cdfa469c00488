/*
 * Provides application-wide startup behaviour and a cached scale factor: startup switches to
 * explicit shutdown and kills any process named GalviVia2DesktopUI, and DPIFactor combines the
 * device transform with the primary screen width.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace ZentaTor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private const string HDEndpointBusName = "HDAUDIO";
        private const string BTEndpointBusName = "ACPI";

        public static double _DPIFactor = 0;
        public static double DPIFactor
        {
            get
            {
                // Zero marks the value as not yet computed, so the work runs on the first read
                // only; e.g. a transform of 1.5 on a 2880-wide screen gives 1.5 * 1920 / 2880 =
                // 1.0.
                if (_DPIFactor == 0)
                {
                    // get the DPI factor
                    using (var source = new System.Windows.Interop.HwndSource(new System.Windows.Interop.HwndSourceParameters()))
                    {
                        _DPIFactor = source.CompositionTarget.TransformToDevice.M11;
                    }

                    //Get the acutual resolution width.
                    double realWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

                    // Because we use 1920 by default, so calculate the scale into it.
                    if (realWidth != 1920)
                    {
                        _DPIFactor = _DPIFactor * 1920 / realWidth;
                    }
                }

                return _DPIFactor;
            }
        }

        public static string MediaItemsPath = AppDomain.CurrentDomain.BaseDirectory;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The application then exits only through an explicit Shutdown call, such as the one
            // FentetiaGateway makes when the API cannot be reached.
            this.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;

            Process[] processlist = Process.GetProcessesByName("GalviVia2DesktopUI");
            foreach (Process process in processlist)
                process.Kill();
        }
    }
}
