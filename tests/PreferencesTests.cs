/*
 * Tests ZENVAROPreferences reading and writing an INI-style file or string, and the
 * ZENVAROOptionsForm page built over it. Preferences are loaded from a temp file, which
 * Path.GetTempFileName creates empty, and then changed and saved. The page fills its editors from
 * the loaded values and reports Modified only when they differ. GetStateControls writes the
 * editors back to the file. The last test points the plug-in at the local address that
 * SupplierSearchTests serves, and a timer closes any form that opens so that a message box cannot
 * block the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SDKSupplier.ZENVARO;
using Xunit;

namespace Backend.Tests
{
    public class PreferencesTests
    {
        [Fact]
        public void SaveThenLoadReadsBackKeyCountryAndCurrency()
        {
            var file = Path.GetTempFileName();
            var preferences = new ZENVAROPreferences(null);
            // Load ties the object to this file, and the later Save writes to it.
            preferences.Load(file);
            preferences.ApiKey = "KEY-1";
            preferences.Country = "PL";
            preferences.Currency = "PLN";
            preferences.Save();

            var loaded = new ZENVAROPreferences(null);
            loaded.Load(file);
            // Language was never set, but it is expected back as "PL", the same as the country.
            Assert.Equal(new[] { "KEY-1", "PL", "PLN", "PL" }, new[] { loaded.ApiKey, loaded.Country, loaded.Currency, loaded.Language });
        }

        [Fact]
        public void LoadFromStringTakesTheSupplierSectionOrLeavesTheDefaults()
        {
            var preferences = new ZENVAROPreferences(null);
            preferences.LoadFromString("[Other]\r\nApiKey=WRONG\r\n[zenvaro]\r\n Currency = EUR \r\nApiKey=KEY-2\r\nLanguage=FR\r\nCountry=DE\r\n");
            Assert.Equal(new[] { "KEY-2", "DE", "EUR", "FR" }, new[] { preferences.ApiKey, preferences.Country, preferences.Currency, preferences.Language });

            // A string without the supplier section resets the values loaded just before to the
            // defaults (empty key, US, USD), and the Country=DE under [Other] is still not used.
            preferences.LoadFromString("[Other]\r\nApiKey=WRONG\r\nCountry=DE\r\n");
            Assert.Equal(new[] { string.Empty, "US", "USD" }, new[] { preferences.ApiKey, preferences.Country, preferences.Currency });
        }

        [Fact]
        public void PageShowsTheStoredChoiceAndSavesANewOne()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "[ZENVARO]\r\nApiKey=YOUR_APP_KEY\r\nCountry=PL\r\nCurrency=EUR\r\n");
            var preferences = new ZENVAROPreferences(null);
            preferences.Load(file);
            using (var page = new ZENVAROOptionsForm(preferences, null))
            {
                var country = (ComboBoxEdit)page.Controls["comboBoxCountry"];
                var currency = (ComboBoxEdit)page.Controls["comboBoxCurrency"];
                // Twelve countries are offered, and the stored PL is preselected. The currency
                // list holds the country's own currency followed by EUR, and the stored EUR is
                // selected.
                Assert.Equal(12, country.Properties.Items.Count);
                Assert.Equal("PL", country.SelectedItem.ToString());
                Assert.Equal(new object[] { "PLN", "EUR" }, currency.Properties.Items);
                Assert.Equal("EUR", currency.SelectedItem);
                Assert.False(page.Modified);
                var apiKey = page.Controls["buttonEditApiKey"];
                apiKey.Text = "KEY-3";
                Assert.True(page.Modified);
                apiKey.Text = ZENVAROPreferences.DefaultApiKey;
                Assert.False(page.Modified);

                // Choosing GB rebuilds the currency list as GBP, EUR, and index 0 then picks GBP.
                country.SelectedIndex = country.Properties.Items.FindIndex(x => x.ToString() == "GB");
                Assert.Equal(new object[] { "GBP", "EUR" }, currency.Properties.Items);
                currency.SelectedIndex = 0;
                Assert.True(page.Modified);
                apiKey.Text = "KEY-3";
                // GetStateControls saves the editors' state, so the file read after the page is
                // disposed holds KEY-3, GB and GBP.
                page.GetStateControls();
            }

            Assert.Contains("ApiKey=KEY-3", File.ReadAllLines(file));
            Assert.Contains("Country=GB", File.ReadAllLines(file));
            Assert.Contains("Currency=GBP", File.ReadAllLines(file));
        }

        [Fact]
        public void ReadOnlyPageDisablesTheEditors()
        {
            var preferences = new ZENVAROPreferences(null);
            preferences.Load(Path.GetTempFileName());
            using (var page = new ZENVAROOptionsForm(preferences, null))
            {
                // SetReadOnly(true) disables all three editors rather than hiding them.
                page.SetReadOnly(true);
                Assert.All(new[] { "buttonEditApiKey", "comboBoxCountry", "comboBoxCurrency" }, x => Assert.False(page.Controls[x].Enabled));
            }
        }

        [Fact]
        public void GetTokenLinkShowsAnUnreachableServiceInAMessageBox()
        {
            // No server listens on the tests' address outside SupplierSearchTests.
            Environment.SetEnvironmentVariable("ZENVARO_API_URL_MASK", ApiServerFixture.UrlMask);
            var preferences = new ZENVAROPreferences(null);
            preferences.Load(Path.GetTempFileName());
            var shown = new List<string>();
            using (var page = new ZENVAROOptionsForm(preferences, null))
            using (var timer = new Timer { Interval = 300 })
            {
                // The timer ticks every 300 ms while the link's click handler is running. Each
                // tick records the caption of every open form and closes it. The test expects
                // exactly one caption, ZENVARO, so the click must open one message form and return
                // after it is closed.
                timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(x => { shown.Add(x.Text); x.Close(); });
                timer.Start();
                // OnClick is protected, so it is reached through the reflection helper in
                // ExTreeListControlTests.
                ExTreeListControlTests.Invoke(page.Controls["hyperlinkLabelControlGetToken"], "OnClick", EventArgs.Empty);
            }

            Assert.Equal(new[] { "ZENVARO" }, shown);
        }
    }
}
