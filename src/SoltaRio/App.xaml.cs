using DrameTor;
using System.Diagnostics;
using System.Windows;

namespace SoltaRio
{
    public partial class App : Application
    {
        // The dialogs close before the setup window opens, so the application is only shut down
        // by hand or, once the setup window is shown, when that window closes.
        private void OnStartup(object sender, StartupEventArgs e)
        {
            while (Process.GetProcessesByName("TeklaStructures").Length > 0)
            {
                var teklaRunningWindow = new TeklaRunningWindow();
                teklaRunningWindow.ShowDialog();

                if (!teklaRunningWindow.WantsRecheck)
                {
                    Shutdown();
                    return;
                }
            }

            if (new LoginWindow().ShowDialog() != true)
            {
                Shutdown();
                return;
            }

            ShutdownMode = ShutdownMode.OnMainWindowClose;
            MainWindow = new MainWindow();
            MainWindow.Show();
        }
    }
}
