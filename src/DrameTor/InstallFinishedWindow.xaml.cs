/*
 * Shows the confirmation window after a successful install and fills its texts in French, Italian
 * or English. The language is chosen once, in the constructor, from the UI culture of the thread
 * that creates the window. A culture set through LanguageManager.SetLanguage before the window is
 * built therefore decides its wording. Dragging the header moves the window, and OK only closes
 * it, so a caller using ShowDialog simply waits until it is dismissed.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DrameTor
{
    public partial class InstallFinishedWindow : Window
    {
        public InstallFinishedWindow()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes to the named controls that call
            // creates.
            ApplyTranslations();
        }

        private void ApplyTranslations()
        {
            // Only the two-letter language part is compared, so a regional code such as fr-CH or
            // it-CH maps to its language here. Anything else, including the invariant culture,
            // falls through to English.
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "fr":

                    this.HeaderTitleText.Text =
                        "Daltezo - Installation terminée";

                    this.SuccessTitleText.Text =
                        "Installation terminée";

                    this.SuccessMessageText.Text =
                        "DrameTor a bien été installé.";

                    this.InstructionText.Text =
                        "Ouvrez maintenant la version Tekla Structures sélectionnée, puis lancez Daltezo depuis le ribbon.";

                    this.HintText.Text =
                        "Dans Tekla, ouvrez l’onglet DALTEZO puis cliquez sur le bouton Export.";

                    this.OkButton.Content = "OK";
                    break;

                case "it":

                    this.HeaderTitleText.Text =
                        "Daltezo - Installazione completata";

                    this.SuccessTitleText.Text =
                        "Installazione completata";

                    this.SuccessMessageText.Text =
                        "DrameTor è stato installato correttamente.";

                    this.InstructionText.Text =
                        "Apri ora la versione selezionata di Tekla Structures, quindi avvia Daltezo dalla ribbon.";

                    this.HintText.Text =
                        "In Tekla, apri la scheda DALTEZO e clicca sul pulsante Export.";

                    this.OkButton.Content = "OK";
                    break;

                default:

                    this.HeaderTitleText.Text =
                        "Daltezo - Installation finished";

                    this.SuccessTitleText.Text =
                        "Installation completed";

                    this.SuccessMessageText.Text =
                        "DrameTor has been installed successfully.";

                    this.InstructionText.Text =
                        "Open the selected Tekla Structures version, then launch Daltezo from the ribbon.";

                    this.HintText.Text =
                        "In Tekla, open the DALTEZO tab and click the Export button.";

                    this.OkButton.Content = "OK";
                    break;
            }
        }

        private void Header_MouseLeftButtonDown(
            object sender,
            MouseButtonEventArgs e)
        {
            // DragMove may only be called while the left button is down; this guard keeps it from
            // throwing when the event arrives in any other state.
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        private void OnOkClicked(
            object sender,
            RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
