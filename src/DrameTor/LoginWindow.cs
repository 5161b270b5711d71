/*
 * Drives a sign-in dialog. The constructor selects the first language, fills every text from
 * SoltaRio.Strings and preloads remembered credentials from a pipe-separated file in the working
 * directory. On the login click, the email and password are posted as JSON, and a returned token
 * is written to that file before DialogResult is set to true. The file holds email|encrypted
 * password|token when remember-me is checked, and otherwise two empty fields before the token.
 * Passwords are protected with Windows DPAPI in current-user scope, so only the same Windows
 * account can read them back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Newtonsoft.Json;

namespace DrameTor
{
    /// <summary>
    /// Fenêtre de connexion pour DrameTor Setup
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Relative path, so the file is resolved against the process's current directory; it holds
        /// up to three fields separated by '|'.
        /// </summary>
        private const string TokenFilePath = "daltezo_token.txt";

        // Classe d'aide pour le Chiffrement DPAPI
        public static class CryptoHelper
        {
            // Entropie optionnelle (un mot de passe supplémentaire que seule votre app connait pour renforcer l'encodage)
            private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("DrameTor_Local_Entropy");

            /// <summary>
            /// Blank or whitespace input yields an empty string rather than ciphertext; otherwise
            /// the UTF-8 bytes are protected and Base64-encoded so they fit in a text file.
            /// </summary>
            public static string Encrypt(string plainText)
            {
                if (string.IsNullOrWhiteSpace(plainText)) return string.Empty;
                var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                var encryptedBytes = ProtectedData.Protect(plainTextBytes, Entropy, DataProtectionScope.CurrentUser);
                return Convert.ToBase64String(encryptedBytes);
            }

            /// <summary>
            /// Reverses Encrypt, and a blank input gives an empty string; malformed Base64 throws
            /// FormatException and foreign ciphertext throws CryptographicException, both caught by
            /// ChargerTokenSiExistant.
            /// </summary>
            public static string Decrypt(string encryptedText)
            {
                if (string.IsNullOrWhiteSpace(encryptedText)) return string.Empty;
                var encryptedBytes = Convert.FromBase64String(encryptedText);
                var plainTextBytes = ProtectedData.Unprotect(encryptedBytes, Entropy, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(plainTextBytes);
            }
        }

        public LoginWindow()
        {
            InitializeComponent();
            // Sélectionner la langue française par défaut
            LanguageComboBox.SelectedIndex = 0; // French is first
            // Setting SelectedIndex above has already raised SelectionChanged after
            // InitializeComponent, so translations are applied once there and once here.
            ApplyTranslations();
            // Must run after InitializeComponent because it writes into EmailBox, PasswordBox and
            // RememberMeCheckBox.
            ChargerTokenSiExistant();
        }

        /// <summary>
        /// Applique les traductions à tous les éléments de l'interface
        /// </summary>
        private void ApplyTranslations()
        {
            Title = SoltaRio.Strings.WindowTitle;
            
            HeaderTitleText.Text = SoltaRio.Strings.HeaderTitle;
            HeaderSubtitleText.Text = SoltaRio.Strings.HeaderSubtitle;
            HeaderSecurityText.Text = SoltaRio.Strings.HeaderSecurity;

            IntroBrandText.Text = SoltaRio.Strings.IntroBrand;
            IntroTaglineText.Text = SoltaRio.Strings.IntroTagline;
            IntroDescriptionText.Text = SoltaRio.Strings.IntroDescription;

            BenefitsTitleText.Text = SoltaRio.Strings.BenefitsTitle;
            Benefit1Text.Text = SoltaRio.Strings.Benefit1;
            Benefit2Text.Text = SoltaRio.Strings.Benefit2;
            Benefit3Text.Text = SoltaRio.Strings.Benefit3;

            RegisterPromptText.Text = SoltaRio.Strings.RegisterPrompt;
            RegisterButton.Content = SoltaRio.Strings.RegisterButton;
            RegisterHelpText.Text = SoltaRio.Strings.RegisterHelp;

            LoginTitleText.Text = SoltaRio.Strings.LoginTitle;
            LoginSubtitleText.Text = SoltaRio.Strings.LoginSubtitle;

            EmailLabelText.Text = SoltaRio.Strings.EmailLabel;
            PasswordLabelText.Text = SoltaRio.Strings.PasswordLabel;
            
            RememberMeCheckBox.Content = SoltaRio.Strings.RememberMe;
            LoginButton.Content = SoltaRio.Strings.LoginButton;
            ForgotPasswordButton.Content = SoltaRio.Strings.ForgotPassword;
            
            OverlayLoadingText.Text = SoltaRio.Strings.OverlayLoading;

            LanguageFrenchText.Text = SoltaRio.Strings.LanguageFrench;
            LanguageEnglishText.Text = SoltaRio.Strings.LanguageEnglish;
            LanguageItalianText.Text = SoltaRio.Strings.LanguageItalian;
        }

        /// <summary>
        /// Unlike CryptoHelper.Encrypt, this passes no entropy and does not special-case blank
        /// input, so its output can only be read by the Decrypt below.
        /// </summary>
        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Counterpart of the Encrypt above with null entropy; the input must be Base64 produced
        /// under the same Windows user.
        /// </summary>
        public static string Decrypt(string encryptedText)
        {
            byte[] encryptedBytes = Convert.FromBase64String(encryptedText);
            byte[] decryptedString = ProtectedData.Unprotect(encryptedBytes, null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(decryptedString);
        }

        /// <summary>
        /// Written as async void because it is a WPF event handler; exceptions from the awaited
        /// call or from the file write are caught here.
        /// </summary>
        private async void SeConnecter_Click(object sender, RoutedEventArgs e)
        {
            string email = EmailBox.Text;
            string password = PasswordBox.Password;

            // This check runs before the overlay is shown, so an empty field never covers the
            // window.
            if (string.IsNullOrWhiteSpace(email) || string.IsNullOrWhiteSpace(password))
            {
                MessageBox.Show("Veuillez remplir les champs email et mot de passe.", "Champs requis", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            try
            {
                // Affiche l'overlay de chargement
                SetLoadingOverlay(true);

                string token = await AuthentifierUtilisateur(email, password);

                // AuthentifierUtilisateur catches its own network errors and returns null, so
                // failures normally arrive here as a null token rather than as an exception.
                SetLoadingOverlay(false); 

                // A null or empty token, whether from a non-2xx status or from a missing token
                // field, is reported as wrong credentials.
                if (!string.IsNullOrEmpty(token))
                {
                    // Sauvegarder mot de passe chiffré local
                    if (RememberMeCheckBox.IsChecked == true)
                    {
                        string encryptedPassword = CryptoHelper.Encrypt(password);
                        File.WriteAllText(TokenFilePath, $"{email}|{encryptedPassword}|{token}");
                    }
                    else
                    {
                        // The two leading empty fields keep the token in the third slot and leave
                        // field zero empty, so the loader skips prefilling the form.
                        File.WriteAllText(TokenFilePath, $"||{token}");
                    }

                    // On a window shown with ShowDialog, setting DialogResult closes it and
                    // reports success to the caller.
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show("❌ Email ou mot de passe incorrect.", "Échec", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("❌ Erreur lors de la connexion : " + ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Returns the token on a 2xx response, and null on any other status or on any exception,
        /// writing progress to the footer text as it goes.
        /// </summary>
        private async Task<string> AuthentifierUtilisateur(string email, string password)
        {
            Log("🔐 Connexion en cours...");

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    // The anonymous type serialises to {"email":...,"password":...}, with its keys
                    // taken from the variable names.
                    var loginData = new { email, password };
                    var json = JsonConvert.SerializeObject(loginData);
                    var content = new StringContent(json, Encoding.UTF8, "application/json");

                    Log("📡 Envoi des identifiants à l'API...");
                    var response = await client.PostAsync("https://app.daltezo.example/api/auth/sign-in", content);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = await response.Content.ReadAsStringAsync();
                        Log("✅ Connexion réussie !");
                        // If the body is JSON null, the deserialised object is null, so reading
                        // .token throws and the catch below returns null.
                        return JsonConvert.DeserializeObject<AuthResponse>(responseContent).token;
                    }
                    else
                    {
                        Log($"❌ Échec de la connexion : {response.StatusCode}");
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    Log("❌ Erreur réseau : " + ex.Message, true);
                    return null;
                }
            }
        }

        /// <summary>
        /// The form is prefilled only when the file has at least two fields and a non-empty email;
        /// any read, Base64 or DPAPI error is swallowed, so the window still opens empty.
        /// </summary>
        private void ChargerTokenSiExistant()
        {
            if (File.Exists(TokenFilePath))
            {
                try
                {
                    var tokenParts = File.ReadAllText(TokenFilePath).Split('|');
                    if (tokenParts.Length >= 2 && !string.IsNullOrEmpty(tokenParts[0]))
                    {
                        EmailBox.Text = tokenParts[0];
                        PasswordBox.Password = CryptoHelper.Decrypt(tokenParts[1]);
                        RememberMeCheckBox.IsChecked = true;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Each call replaces the footer text, so only the most recent message is visible.
        /// </summary>
        private void Log(string message, bool isError = false)
        {
            MessageBoxText.Text = message;
        }

        private void SetLoadingOverlay(bool isVisible)
        {
            // The overlay spans all three grid rows, so while it is visible it covers the whole
            // window.
            OverlayPanel.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OpenRegister_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute lets the shell hand the address to the default browser.
            Process.Start(new ProcessStartInfo("https://app.daltezo.example/auth/register") { UseShellExecute = true });
        }

        private void OpenForgotPassword_Click(object sender, RoutedEventArgs e)
        {
            // Opened through the shell in the same way as the registration link.
            Process.Start(new ProcessStartInfo("https://app.daltezo.example/auth/request-password") { UseShellExecute = true });
        }

        private void LanguageComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Each item's Tag holds the language code ("fr", "en" or "it" in the XAML); a null tag
            // leaves the language unchanged.
            if (LanguageComboBox.SelectedItem is System.Windows.Controls.ComboBoxItem item)
            {
                string languageCode = item.Tag as string;
                if (languageCode != null)
                {
                    LanguageManager.SetLanguage(languageCode);
                    ApplyTranslations();
                }
            }
        }

        /// <summary>
        /// Shape of the sign-in response; the lowercase property names match the JSON keys, and
        /// only token is read.
        /// </summary>
        public class AuthResponse
        {
            public string token { get; set; }
            public string userId { get; set; }
        }
    }
}
