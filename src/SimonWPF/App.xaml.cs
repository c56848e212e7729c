/*
 * Picks the startup window when the application is built, using the multitouch window if the
 * digitizer reports multitouch ready and the plain window otherwise.
 */
using System;
using System.Windows;
using Windows7.Multitouch.Handler;

namespace SimonWPF
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            if (DigitizerCapabilities.IsMultiTouchReady)
                StartupUri = new Uri("MultiTouchWindow1.xaml", UriKind.Relative);
            else StartupUri = new Uri("Window1.xaml", UriKind.Relative);
        }
    }
}
