/*
 * Checks, for French, English and Italian, that LanguageManager.SetLanguage makes
 * Strings.LoginButton return that culture's login button text.
 */
using DrameTor;
using SoltaRio;
using Xunit;

namespace SoltaRio.Tests
{
    public class LanguageTests
    {
        [Theory]
        [InlineData("fr", "Se connecter")]
        [InlineData("en", "Sign in")]
        [InlineData("it", "Accedi")]
        public void SetLanguage_ChangesTheTextsReadFromStrings(string cultureCode, string loginButton)
        {
            // Runs before the property is read, because the assertion expects the chosen culture's
            // text.
            LanguageManager.SetLanguage(cultureCode);

            Assert.Equal(loginButton, Strings.LoginButton);
        }
    }
}
