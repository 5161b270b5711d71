namespace SoltaRio {
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SoltaRio.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string Benefit1 {
            get {
                return ResourceManager.GetString("Benefit1", resourceCulture);
            }
        }

        public static string Benefit2 {
            get {
                return ResourceManager.GetString("Benefit2", resourceCulture);
            }
        }

        public static string Benefit3 {
            get {
                return ResourceManager.GetString("Benefit3", resourceCulture);
            }
        }

        public static string BenefitsTitle {
            get {
                return ResourceManager.GetString("BenefitsTitle", resourceCulture);
            }
        }

        public static string EmailLabel {
            get {
                return ResourceManager.GetString("EmailLabel", resourceCulture);
            }
        }

        public static string ForgotPassword {
            get {
                return ResourceManager.GetString("ForgotPassword", resourceCulture);
            }
        }

        public static string HeaderSecurity {
            get {
                return ResourceManager.GetString("HeaderSecurity", resourceCulture);
            }
        }

        public static string HeaderSubtitle {
            get {
                return ResourceManager.GetString("HeaderSubtitle", resourceCulture);
            }
        }

        public static string HeaderTitle {
            get {
                return ResourceManager.GetString("HeaderTitle", resourceCulture);
            }
        }

        public static string IntroBrand {
            get {
                return ResourceManager.GetString("IntroBrand", resourceCulture);
            }
        }

        public static string IntroDescription {
            get {
                return ResourceManager.GetString("IntroDescription", resourceCulture);
            }
        }

        public static string IntroTagline {
            get {
                return ResourceManager.GetString("IntroTagline", resourceCulture);
            }
        }

        public static string LanguageEnglish {
            get {
                return ResourceManager.GetString("LanguageEnglish", resourceCulture);
            }
        }

        public static string LanguageFrench {
            get {
                return ResourceManager.GetString("LanguageFrench", resourceCulture);
            }
        }

        public static string LanguageItalian {
            get {
                return ResourceManager.GetString("LanguageItalian", resourceCulture);
            }
        }

        public static string LoginButton {
            get {
                return ResourceManager.GetString("LoginButton", resourceCulture);
            }
        }

        public static string LoginSubtitle {
            get {
                return ResourceManager.GetString("LoginSubtitle", resourceCulture);
            }
        }

        public static string LoginTitle {
            get {
                return ResourceManager.GetString("LoginTitle", resourceCulture);
            }
        }

        public static string OverlayLoading {
            get {
                return ResourceManager.GetString("OverlayLoading", resourceCulture);
            }
        }

        public static string PasswordLabel {
            get {
                return ResourceManager.GetString("PasswordLabel", resourceCulture);
            }
        }

        public static string RegisterButton {
            get {
                return ResourceManager.GetString("RegisterButton", resourceCulture);
            }
        }

        public static string RegisterHelp {
            get {
                return ResourceManager.GetString("RegisterHelp", resourceCulture);
            }
        }

        public static string RegisterPrompt {
            get {
                return ResourceManager.GetString("RegisterPrompt", resourceCulture);
            }
        }

        public static string RememberMe {
            get {
                return ResourceManager.GetString("RememberMe", resourceCulture);
            }
        }

        public static string SetupDetectedVersion {
            get {
                return ResourceManager.GetString("SetupDetectedVersion", resourceCulture);
            }
        }

        public static string SetupHeaderSubtitle {
            get {
                return ResourceManager.GetString("SetupHeaderSubtitle", resourceCulture);
            }
        }

        public static string SetupHeaderTitle {
            get {
                return ResourceManager.GetString("SetupHeaderTitle", resourceCulture);
            }
        }

        public static string SetupInfoStep1 {
            get {
                return ResourceManager.GetString("SetupInfoStep1", resourceCulture);
            }
        }

        public static string SetupInfoStep2 {
            get {
                return ResourceManager.GetString("SetupInfoStep2", resourceCulture);
            }
        }

        public static string SetupInfoStep3 {
            get {
                return ResourceManager.GetString("SetupInfoStep3", resourceCulture);
            }
        }

        public static string SetupInfoStep4 {
            get {
                return ResourceManager.GetString("SetupInfoStep4", resourceCulture);
            }
        }

        public static string SetupInfoTitle {
            get {
                return ResourceManager.GetString("SetupInfoTitle", resourceCulture);
            }
        }

        public static string SetupInstallButton {
            get {
                return ResourceManager.GetString("SetupInstallButton", resourceCulture);
            }
        }

        public static string SetupInstallRibbon {
            get {
                return ResourceManager.GetString("SetupInstallRibbon", resourceCulture);
            }
        }

        public static string SetupInstallTitle {
            get {
                return ResourceManager.GetString("SetupInstallTitle", resourceCulture);
            }
        }

        public static string SetupLogTitle {
            get {
                return ResourceManager.GetString("SetupLogTitle", resourceCulture);
            }
        }

        public static string SetupOpenExtensions {
            get {
                return ResourceManager.GetString("SetupOpenExtensions", resourceCulture);
            }
        }

        public static string SetupOverlayInstalling {
            get {
                return ResourceManager.GetString("SetupOverlayInstalling", resourceCulture);
            }
        }

        public static string SetupPackageUrlLabel {
            get {
                return ResourceManager.GetString("SetupPackageUrlLabel", resourceCulture);
            }
        }

        public static string SetupScanTekla {
            get {
                return ResourceManager.GetString("SetupScanTekla", resourceCulture);
            }
        }

        public static string SetupTargetDesc1 {
            get {
                return ResourceManager.GetString("SetupTargetDesc1", resourceCulture);
            }
        }

        public static string SetupTargetDesc2 {
            get {
                return ResourceManager.GetString("SetupTargetDesc2", resourceCulture);
            }
        }

        public static string SetupTargetTitle {
            get {
                return ResourceManager.GetString("SetupTargetTitle", resourceCulture);
            }
        }

        public static string SetupUninstallAll {
            get {
                return ResourceManager.GetString("SetupUninstallAll", resourceCulture);
            }
        }

        public static string SetupWindowTitle {
            get {
                return ResourceManager.GetString("SetupWindowTitle", resourceCulture);
            }
        }

        public static string WindowTitle {
            get {
                return ResourceManager.GetString("WindowTitle", resourceCulture);
            }
        }
    }
}
