/*
 * Dialog that records which of its two buttons closed it: Recheck sets WantsRecheck to true and
 * Quit sets it to false, and a caller can read the flag after ShowDialog returns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DrameTor
{
    public partial class TeklaRunningWindow : Window
    {
        /// <summary>
        /// Stays false when the window is closed any other way, so only an explicit Recheck click
        /// yields true.
        /// </summary>
        public bool WantsRecheck
        {
            get;
            private set;
        }

        public TeklaRunningWindow()
        {
            InitializeComponent();
        }

        private void Header_MouseLeftButtonDown(
            object sender,
            MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void OnRecheckClicked(
            object sender,
            RoutedEventArgs e)
        {
            this.WantsRecheck = true;
            this.Close();
        }

        private void OnQuitClicked(
            object sender,
            RoutedEventArgs e)
        {
            this.WantsRecheck = false;
            this.Close();
        }
    }
}
