/*
 * Installs, locates and removes the DrameTor extension in one Tekla version folder under a fixed
 * base path. Scanning lists the base folder's subfolders, and every later action builds its paths
 * from the selected name. Install reads a saved token from a local file and asks a server whether
 * that token may download. It then saves the zip to the temp folder and replaces the extension
 * folder with the archive's contents. If the ribbon box is checked, it also writes a ribbon XML, a
 * macro and an icon. Uninstall deletes those same places, and the language list switches the
 * culture for all labels and for the finish dialog.
 */
using DrameTor;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRio
{
    public partial class MainWindow : Window
    {
        private string email;
        private string password;
        /// <summary>
        /// Bearer token taken from the third field of the token file. It is replaced only when the
        /// file parses, so a missing or malformed file leaves any earlier value in place.
        /// </summary>
        private string token;
        /// <summary>
        /// Every version folder lives directly under this root. Each install, uninstall and open
        /// path is built as root, then version folder name, then a relative path.
        /// </summary>
        private string teklaBase = "C:\\ProgramData\\Trimble\\Tekla Structures";

        public MainWindow()
        {
            InitializeComponent();
            // Selects the first language entry, which can raise SelectionChanged and switch the
            // culture. ApplyTranslations runs regardless, so labels are set even if no event
            // fires.
            LanguageComboBox.SelectedIndex = 0;
            ApplyTranslations();
        }

        // =========================================================
        // BUTTON CLICKS
        // =========================================================

        private void ScanTekla_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first so that repeated scans do not list the same folders twice. If the base
            // folder is missing, the list stays empty and install stays blocked.
            this.cmbVersions.Items.Clear();
            if (!Directory.Exists(this.teklaBase))
            {
                Log("Tekla folder not found");
                return;
            }
            foreach (string directory in Directory.GetDirectories(this.teklaBase))
            {
                // Only the last path segment is stored, e.g. a folder ...\Tekla Structures\MyEnv
                // becomes MyEnv, and later code combines it with teklaBase again.
                this.cmbVersions.Items.Add(Path.GetFileName(directory));
            }
            if (this.cmbVersions.Items.Count > 0)
            {
                this.cmbVersions.SelectedIndex = 0;
            }

            Log("Tekla scan complete");
        }

        private async void Install_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is selected before a scan, so this check also covers an empty version
                // list.
                if (this.cmbVersions.SelectedItem == null)
                {
                    System.Windows.MessageBox.Show("Select Tekla version");
                    return;
                }

                string version = this.cmbVersions.SelectedItem.ToString();

                string extensionsPath = Path.Combine(
                    this.teklaBase,
                    version,
                    "Environments\\common\\extensions\\DrameTor");

                // Fixed file name in the user's temp folder; each download overwrites the previous
                // zip.
                string tempZip = Path.Combine(Path.GetTempPath(), "DrameTor.zip");

                // The overlay is hidden again in finally, so the early returns below do not leave
                // it showing.
                SetLoadingOverlay(true);
                Log("Reading saved token...");
                // Fills this.token from the token file, which is looked up relative to the
                // process's current directory.
                LireTokenDepuisFichier();

                // Stops when the token file never parsed or gave an empty or whitespace-only
                // token.
                if (string.IsNullOrWhiteSpace(this.token))
                {
                    System.Windows.MessageBox.Show("No token found. Please log in again.");
                    return;
                }

                Log("Checking download access...");
                // A network failure here throws and is reported by the catch below. A non-2xx
                // answer returns false and stops the install before anything is deleted.
                if (!(await this.VerifierAccesDownload(this.token)))
                {
                    System.Windows.MessageBox.Show("Access denied. Please log in with an authorized account.");
                    return;
                }
                Log("Downloading package...");

                // Returns tempZip on success or null when the server refuses; the next check turns
                // null into the Download failed message.
                string tempPath = await TelechargerPackage(this.token, tempZip);

                if (string.IsNullOrWhiteSpace(tempPath) || !File.Exists(tempPath))
                {
                    System.Windows.MessageBox.Show("Download failed.");
                    return;
                }
                Log("Extracting package...");
                string extensionsFolder = Path.Combine(this.teklaBase, version, "Environments\\common\\extensions");
                // The old extension folder is removed first because ExtractToDirectory throws when
                // a file it would write already exists. Deleting it lets a reinstall replace the
                // previous files.
                if (Directory.Exists(extensionsPath))
                {
                    Directory.Delete(extensionsPath, true);
                }
                // Extraction targets the parent extensions folder. extensionsPath, the icon folder
                // and the exe path written into the macro therefore assume the archive carries a
                // top-level DrameTor folder.
                ZipFile.ExtractToDirectory(tempPath, extensionsFolder);

                Log("Installed in:");
                Log(extensionsPath);

                // IsChecked is a nullable bool, so comparing with true treats an indeterminate
                // state as unchecked.
                if (this.chkInstallRibbon.IsChecked == true)
                {
                    Log("Installing Daltezo ribbon...");
                    // The ribbon XML stores the icon path only as text, so writing it before the
                    // icon file exists works. Both steps run only when the box is checked.
                    InstallRibbonForTekla(version);
                    CopyResourceIconToTekla(version);
                }

                // Hidden before the modal finish dialog so that it does not stay over the main
                // window while the dialog waits.
                SetLoadingOverlay(false);
                var finishedWindow = new InstallFinishedWindow();

                finishedWindow.ShowDialog();
            }
            catch (Exception exception)
            {
                // Catches failures from any step, including ones InstallRibbonForTekla has already
                // logged and rethrown.
                LogTimestamped("❌ Installation error: " + exception.Message, isError: true);
                System.Windows.MessageBox.Show(
                    "Installation failed:\n" + exception.Message);
            }
            finally
            {
                // Runs on every exit, including the early returns and after a caught error.
                SetLoadingOverlay(false);
            }
        }

        private void SetLoadingOverlay(bool isVisible)
        {
            LoadingOverlay.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }
        private void CopyResourceIconToTekla(string version)
        {
            // The same folder the extracted package is expected to contain. CreateDirectory does
            // nothing if it already exists and creates any missing parents.
            string iconsPath = System.IO.Path.Combine(this.teklaBase, version, "Environments\\common\\extensions\\DrameTor\\Icons");

            System.IO.Directory.CreateDirectory(iconsPath);

            string outputPath =
                System.IO.Path.Combine(iconsPath, "daltezo_32x32.png");

            // Reads the PNG embedded in this application under a relative pack path, so the icon
            // comes from the installer itself.
            var resourceInfo =
                System.Windows.Application.GetResourceStream(
                    new Uri("Icons/daltezo_32x32.png", UriKind.Relative));

            // Turns a missing resource into an exception, which stops the install and is reported
            // by Install_Click's catch.
            if (resourceInfo == null || resourceInfo.Stream == null)
                throw new Exception("WPF resource not found: Icons/daltezo_32x32.png");

            // FileMode.Create overwrites an existing icon, and both streams are disposed even if
            // the copy throws.
            using (resourceInfo.Stream)
            using (var fileStream =
                new System.IO.FileStream(
                    outputPath,
                    System.IO.FileMode.Create,
                    System.IO.FileAccess.Write))
            {
                resourceInfo.Stream.CopyTo(fileStream);
            }

            Log("Icon copied to:");
            Log(outputPath);
        }
        private void LireTokenDepuisFichier()
        {
            string tokenFile = "daltezo_token.txt";

            if (File.Exists(tokenFile))
            {
                // Expects three fields split on '|', e.g. a|b|tok gives the token tok. Text after
                // the last '|', including a trailing newline from the file, stays in the token;
                // the HTTP methods trim it.
                string[] tokenParts = File.ReadAllText(tokenFile).Split('|');
                // Any other field count, such as a token that itself contains '|', is ignored and
                // leaves the fields unchanged.
                if (tokenParts.Length == 3)
                {
                    this.email = tokenParts[0];
                    this.password = tokenParts[1];
                    this.token = tokenParts[2];
                }
            }
        }
        /// <summary>
        /// Creates a new HttpClient for each call and sends the token as a Bearer Authorization
        /// header.
        /// </summary>
        private async Task<bool> VerifierAccesDownload(string token)
        {
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", token.Trim());

                HttpResponseMessage response =
                    await client.GetAsync(
                        "https://app.daltezo.example/api/downloads/me/access");

                // Logs the numeric and named status, e.g. 403 Forbidden, followed by the response
                // body, whatever the outcome.
                Log($"me/access => {(int)response.StatusCode} {response.StatusCode}");

                string content = await response.Content.ReadAsStringAsync();

                Log(content);

                // True only for a 2xx status; the body is logged but not parsed.
                return response.IsSuccessStatusCode;
            }
        }

        private async Task<string> TelechargerPackage(
            string token,
            string tempZip)
        {
            string url =
                "https://app.daltezo.example/api/downloads/drametor";

            // Shows the download address in the window's URL field before the request starts.
            txtUrl.Text = url;
            Log("Downloading package...");

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue(
                        "Bearer",
                        token.Trim());

                HttpResponseMessage response =
                    await client.GetAsync(url);

                Log($"download => {(int)response.StatusCode} {response.StatusCode}");

                // On a refused download, the server's body is logged and null is returned, so no
                // file is written.
                if (!response.IsSuccessStatusCode)
                {
                    Log(await response.Content.ReadAsStringAsync());
                    return null;
                }

                // The whole package is buffered in memory and written in one call, replacing any
                // zip already at tempZip.
                byte[] data =
                    await response.Content.ReadAsByteArrayAsync();

                // WriteAllBytes creates or truncates the file, so a shorter package fully replaces
                // a longer earlier one.
                File.WriteAllBytes(tempZip, data);

                return tempZip;
            }
        }
        private void Log(string msg)
        {
            // Appends without a dispatcher, so it must run on the UI thread. The awaits in the
            // install path resume there, which keeps these calls valid.
            txtLog.AppendText(msg + Environment.NewLine);
        }
        private void LogTimestamped(string message, bool isError = false)
        {
            // Prefixes the local time as hours, minutes and seconds, e.g. 14:05:09 - message.
            string line =
                $"{DateTime.Now:HH:mm:ss} - {message}";

            // txtLog is null only before InitializeComponent has created it; the check keeps an
            // early call from throwing.
            if (this.txtLog != null)
            {
                // Dispatcher.Invoke runs the append synchronously on the UI thread. It also
                // scrolls to the newest line, which Log does not do.
                this.txtLog.Dispatcher.Invoke(() =>
                {
                    this.txtLog.AppendText(
                        line + Environment.NewLine);

                    this.txtLog.ScrollToEnd();
                });
            }
        }
        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void OpenExtensionsFolder_Click(object sender, RoutedEventArgs e)
        {
            // Same selection rule as install. The folder opened is the shared extensions parent,
            // not the DrameTor subfolder.
            if (cmbVersions.SelectedItem == null)
            {
                System.Windows.MessageBox.Show("Select Tekla version");
                return;
            }

            try
            {
                string version = cmbVersions.SelectedItem.ToString();

                string path = Path.Combine(teklaBase, version, "Environments\\common\\extensions");

                // Checked first so that a missing folder is reported with its full path instead of
                // being passed to Explorer.
                if (!Directory.Exists(path))
                {
                    System.Windows.MessageBox.Show(
                        "Extensions folder not found:\n"
                        + path);

                    return;
                }

                Process.Start(
                    "explorer.exe",
                    path);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(
                    "Error opening folder:\n"
                    + ex.Message);
            }
        }

        /// <summary>
        /// Writes two text files into the version's environment folders: a ribbon tab definition
        /// and a macro source file that the tab's button refers to.
        /// </summary>
        private void InstallRibbonForTekla(string version)
        {
            try
            {
                // Custom modeling tabs go here. Uninstall_Click deletes Daltezo_ribbon.xml from
                // this same folder, so the two paths must stay aligned.
                string ribbonFolder = System.IO.Path.Combine(
                    this.teklaBase,
                    version,
                    "Environments\\common\\system\\Ribbons\\CustomTabs\\Modeling");

                // The macro file name DaltezoExport.cs matches the DaltezoExport name in the
                // ribbon button's Command, so the two names have to change together.
                string macroFolder = System.IO.Path.Combine(
                    this.teklaBase,
                    version,
                    "Environments\\common\\macros\\modeling");

                // Absolute paths into the extracted package are written into the files as text, so
                // nothing here checks that they exist.
                string iconPath = System.IO.Path.Combine(
                    this.teklaBase,
                    version,
                    "Environments\\common\\extensions\\DrameTor\\Icons\\daltezo_32x32.png");

                // Inserted into a verbatim @"..." literal in the macro, so its backslashes need no
                // escaping.
                string exePath = System.IO.Path.Combine(
                    this.teklaBase,
                    version,
                    "Environments\\common\\extensions\\DrameTor\\DrameTor.exe");

                // CreateDirectory does nothing for existing folders and creates missing parents,
                // so a version that has no custom tabs yet still works.
                System.IO.Directory.CreateDirectory(ribbonFolder);
                System.IO.Directory.CreateDirectory(macroFolder);

                // Lines are joined with CRLF. The Icon attribute receives the absolute icon path,
                // and the Command names the DaltezoExport macro written below.
                string xml = string.Join("\r\n", new[]
                {
                    "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>",
                    "<Tab Header=\"Daltezo\" IsCollapsed=\"false\" IsUserDefined=\"false\">",
                    "  <SimpleButton X=\"0\" Y=\"0\"",
                    "                Width=\"7\"",
                    "                Height=\"4\"",
                    "                Command=\"Macro.CatalogMacroModelingItem?DaltezoExport?GLOBAL\"",
                    "                Text=\"Export app.daltezo.example\"",
                    "                Icon=\"" + iconPath + "\"",
                    "                ShowText=\"true\"",
                    "                ShowIcon=\"true\" />",
                    "</Tab>"
                });

                // Tekla macro that starts the installed executable unless it is already running.
                string macroText = string.Join("\r\n", new[]
                {
                    "using System.Diagnostics;",
                    "using System.IO;",
                    "using System.Windows.Forms;",
                    "",
                    "namespace Tekla.Technology.Akit.UserScript",
                    "{",
                    "    public class Script",
                    "    {",
                    "        public static void Run(Tekla.Technology.Akit.IScript akit)",
                    "        {",
                    "            var filePath = @\"" + exePath + "\";",
                    "",
                    "            if (!File.Exists(filePath))",
                    "            {",
                    "                MessageBox.Show(\"Daltezo executable not found:\\n\" + filePath, \"Daltezo\");",
                    "                return;",
                    "            }",
                    "",
                    "            var fileName = Path.GetFileNameWithoutExtension(filePath);",
                    "",
                    "            foreach (var process in Process.GetProcesses())",
                    "            {",
                    "                try",
                    "                {",
                    "                    if (process.ProcessName.Equals(fileName, System.StringComparison.OrdinalIgnoreCase))",
                    "                    {",
                    "                        MessageBox.Show(\"Daltezo is already running\", \"Daltezo\");",
                    "                        return;",
                    "                    }",
                    "                }",
                    "                catch",
                    "                {",
                    "                }",
                    "            }",
                    "",
                    "            var proc = new Process();",
                    "            proc.StartInfo.FileName = filePath;",
                    "            proc.StartInfo.Arguments = \"\";",
                    "            proc.StartInfo.UseShellExecute = true;",
                    "            proc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;",
                    "            proc.Start();",
                    "            proc.Close();",
                    "        }",
                    "    }",
                    "}"
                });

                var ribbonFile =
                    System.IO.Path.Combine(
                        ribbonFolder,
                        "Daltezo_ribbon.xml");

                string macroFile =
                    System.IO.Path.Combine(
                        macroFolder,
                        "DaltezoExport.cs");

                // Encoding.UTF8 writes a byte order mark before the text, and both files are
                // overwritten if they already exist.
                System.IO.File.WriteAllText(
                    ribbonFile,
                    xml,
                    Encoding.UTF8);

                System.IO.File.WriteAllText(
                    macroFile,
                    macroText,
                    System.Text.Encoding.UTF8);

                // These lines record where both files went and which icon path the XML references.
                Log("Ribbon XML written:");
                Log(ribbonFile);
                Log("Macro written:");
                Log(macroFile);
                Log("Icon path:");
                Log(iconPath);
            }
            catch (Exception ex)
            {
                // Logs with a timestamp and rethrows, so Install_Click still stops and shows its
                // failure message, and the icon copy is skipped.
                LogTimestamped("Ribbon installation error: " + ex.Message, isError: true);
                throw;
            }
        }

        private void Uninstall_Click(object sender, RoutedEventArgs e)
        {
            if (cmbVersions.SelectedItem == null)
            {
                System.Windows.MessageBox.Show("Select Tekla version");
                return;
            }

            // The folder name shown in the combo box, used both in the confirmation text and as
            // the path segment below.
            string selectedItem = cmbVersions.SelectedItem.ToString();

            var confirmation =
                System.Windows.MessageBox.Show(
                    "This will remove DrameTor from Tekla " + selectedItem + ".\n\nContinue?",
                    "DrameTor Setup",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning);

            // Only an explicit Yes goes on; No leaves all files in place.
            if (confirmation != MessageBoxResult.Yes)
            {
                return;
            }

            try
            {
                // These three paths mirror what Install_Click and InstallRibbonForTekla create.
                // The icon needs no separate removal because it lives inside the DrameTor folder.
                string extensionsPath =
                    System.IO.Path.Combine(
                        this.teklaBase,
                        selectedItem,
                        "Environments",
                        "common",
                        "extensions",
                        "DrameTor");

                string ribbonPath =
                    System.IO.Path.Combine(
                        this.teklaBase,
                        selectedItem,
                        "Environments",
                        "common",
                        "system",
                        "Ribbons",
                        "CustomTabs",
                        "Modeling",
                        "Daltezo_ribbon.xml");

                string macroPath =
                    System.IO.Path.Combine(
                        this.teklaBase,
                        selectedItem,
                        "Environments",
                        "common",
                        "macros",
                        "modeling",
                        "DaltezoExport.cs");

                // Each item is removed independently, and a missing one is only logged, so
                // uninstall can be run again or after a partial install without failing.
                if (System.IO.Directory.Exists(extensionsPath))
                {
                    System.IO.Directory.Delete(
                        extensionsPath,
                        true);

                    Log("Removed plugin folder:");
                    Log(extensionsPath);
                }
                else
                {
                    Log("Plugin folder not found:");
                    Log(extensionsPath);
                }

                if (System.IO.File.Exists(ribbonPath))
                {
                    System.IO.File.Delete(ribbonPath);

                    Log("Removed ribbon file:");
                    Log(ribbonPath);
                }
                else
                {
                    Log("Ribbon file not found:");
                    Log(ribbonPath);
                }

                if (System.IO.File.Exists(macroPath))
                {
                    System.IO.File.Delete(macroPath);

                    Log("Removed macro file:");
                    Log(macroPath);
                }
                else
                {
                    Log("Macro file not found:");
                    Log(macroPath);
                }

                // Shown whenever no exception occurred, even if none of the three items existed.
                System.Windows.MessageBox.Show(
                    "DrameTor has been removed.\nRestart Tekla Structures.",
                    "DrameTor Setup",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                // An exception from any delete, e.g. a file locked by a running process, stops the
                // remaining steps; earlier deletions are not undone.
                LogTimestamped(
                    "Uninstall error: " + ex.Message,
                    isError: true);

                System.Windows.MessageBox.Show(
                    "Uninstallation failed:\n"
                    + ex.Message,
                    "DrameTor Setup",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        private void ApplyTranslations()
        {
            // Re-reads every Strings property, so it is called at startup and again after each
            // language change to relabel the window.
            Title = Strings.SetupWindowTitle;
            HeaderTitleText.Text = Strings.SetupHeaderTitle;
            HeaderSubtitleText.Text = Strings.SetupHeaderSubtitle;
            ScanTeklaButtonText.Text = Strings.SetupScanTekla;
            DetectedVersionLabelText.Text = Strings.SetupDetectedVersion;
            chkInstallRibbon.Content = Strings.SetupInstallRibbon;
            InfoTitleText.Text = Strings.SetupInfoTitle;
            InfoStep1Text.Text = Strings.SetupInfoStep1;
            InfoStep2Text.Text = Strings.SetupInfoStep2;
            InfoStep3Text.Text = Strings.SetupInfoStep3;
            InfoStep4Text.Text = Strings.SetupInfoStep4;
            InstallTitleText.Text = Strings.SetupInstallTitle;
            PackageUrlLabelText.Text = Strings.SetupPackageUrlLabel;
            InstallTargetTitleText.Text = Strings.SetupTargetTitle;
            InstallTargetDesc1Text.Text = Strings.SetupTargetDesc1;
            InstallTargetDesc2Text.Text = Strings.SetupTargetDesc2;
            InstallButtonText.Text = Strings.SetupInstallButton;
            OpenExtensionsButton.Content = Strings.SetupOpenExtensions;
            UninstallButton.Content = Strings.SetupUninstallAll;
            InstallLogTitleText.Text = Strings.SetupLogTitle;
            LoadingOverlayText.Text = Strings.SetupOverlayInstalling;
            LanguageFrenchText.Text = Strings.LanguageFrench;
            LanguageEnglishText.Text = Strings.LanguageEnglish;
            LanguageItalianText.Text = Strings.LanguageItalian;
        }

        private void LanguageComboBox_SelectionChanged(
            object sender,
            SelectionChangedEventArgs e)
        {
            // Items without a string Tag are ignored. The tag is the culture code passed on, and
            // an unknown code makes new CultureInfo throw here.
            if (LanguageComboBox.SelectedItem is ComboBoxItem item &&
                item.Tag is string cultureCode)
            {
                // Sets the thread and default cultures, which InstallFinishedWindow later reads
                // for its wording. Strings is then pointed at the same culture before the window
                // is relabeled.
                LanguageManager.SetLanguage(cultureCode);
                Strings.Culture = new CultureInfo(cultureCode);
                ApplyTranslations();
            }
        }

        public class UserMe
        {
            public string status { get; set; }

            public string userId { get; set; }

            public string message { get; set; }
        }
    }
}
