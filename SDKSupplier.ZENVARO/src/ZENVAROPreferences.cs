/*
 * Stores the ZENVARO supplier settings (API key, country, language and currency), read from and
 * written to ini-style text, with country and language lists deserialized from a JSON file beside
 * the executing assembly. Getters fill defaults lazily: an empty country or currency falls back to
 * US or USD, and an empty language is looked up by matching the country in the language list, else
 * EN. Changing the country clears the language so it is derived again. A static lock, shared by
 * all instances, serializes loading of string data and of both lists.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using DXP = Melnotro.DXP.Common.Collections;

namespace SDKSupplier.ZENVARO
{
    public class ZENVAROPreferences : SupplierPreferences.SupplierPreferences
    {
        public const string SupplierNumberDivider = " - ";
        public const string DefaultCountry = "US";
        public const string DefaultCurrency = "USD";
        public const string DefaultLanguage = "EN";
        public const string ApiKeyName = "ApiKey";
        public const string CountryKeyName = "Country";
        public const string LanguageKeyName = "Language";
        public const string CurrencyKeyName = "Currency";
        public const string DefaultApiKey = "YOUR_APP_KEY";
        /// <summary>
        /// JSON file beside the assembly holding the country and language lists.
        /// </summary>
        private const string SettingFile = "ZENVARO.jsn";
        /// <summary>
        /// Fallback ini file name used by Load when neither a path nor PreferencesFile is given.
        /// </summary>
        private const string PreferencesFileName = "ZENVARO.ini";

        private readonly DXP.IClient client;
        private string apiKey;
        private Countries countries;
        private string country;
        private string currency;
        private string language;
        private Languages languages;

        public ZENVAROPreferences(DXP.IClient client)
            : base(client, null, null)
        {
            this.client = client;
        }

        public string ZENVAROSettingFile
        {
            get
            {
                // Resolved from the loaded assembly's folder, e.g. an assembly in C:\Tools\Plugins
                // gives C:\Tools\Plugins\ZENVARO.jsn.
                var dllFile = Assembly.GetExecutingAssembly().Location;
                return Path.Combine(Path.GetDirectoryName(dllFile), SettingFile);
            }
        }

        public Countries Countries
        {
            get
            {
                // Loaded on first read; if loading fails the field stays null and null is
                // returned, so a later read tries again.
                if (this.countries == null)
                {
                    this.LoadCountries();
                }

                return this.countries;
            }
            set
            {
                this.countries = value;
            }
        }

        public Languages Languages
        {
            get
            {
                if (this.languages == null)
                {
                    this.LoadLanguages();
                }

                return this.languages;
            }
            set
            {
                this.languages = value;
            }
        }

        public string Country
        {
            get
            {
                // An empty value is replaced by the default and stored, so the getter never
                // returns null or empty.
                if (string.IsNullOrEmpty(this.country))
                {
                    this.country = DefaultCountry;
                }

                return this.country;
            }
            set
            {
                // Re-setting the same country returns early, so a language already chosen
                // survives.
                if (this.country == value)
                {
                    return;
                }
               
                this.country = value;
                // Clearing the language makes its next read derive it again from this country.
                this.Language = string.Empty;
            }
        }

        public string Language
        {
            get
            {
                if (string.IsNullOrEmpty(this.language))
                {
                    try
                    {
                        // Entries are compared with the whole country code: Country "DE" picks
                        // "DE" only if LanguageList holds exactly that string, otherwise the
                        // fallback below gives EN. Errors, such as a null Languages, are only
                        // logged.
                        var lang = this.Languages.LanguageList.FirstOrDefault(x => x.Equals(this.Country));
                        if (lang != null)
                        {
                            this.language = lang;
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex.Message);
                    }

                    if (string.IsNullOrEmpty(this.language))
                    {
                        this.language = DefaultLanguage;
                    }
                }

                return this.language;
            }
            set
            {
                this.language = value;
            }
        }

        public string ApiKey
        {
            get
            {
                // A null key reads as empty, so callers can call Equals on it.
                return this.apiKey ?? string.Empty;
            }
            set
            {
                this.apiKey = value;
            }
        }

        public string Currency
        {
            get
            {
                if (string.IsNullOrEmpty(this.currency))
                {
                    this.currency = DefaultCurrency;
                }

                return this.currency;
            }
            set
            {
                this.currency = value;
            }
        }

        public override void Load(string path = null)
        {
            // Path priority: the argument, then the base class's PreferencesFile, then ZENVARO.ini
            // in the same folder as the JSON settings file.
            base.Load(path ?? this.PreferencesFile ?? Path.Combine(Path.GetDirectoryName(this.ZENVAROSettingFile), PreferencesFileName));
        }

        public override void LoadFromString(string data)
        {
            lock (LockObj)
            {
                // Values are read from the section named by GetSupplierName, with the fourth
                // argument passed as the default.
                this.ApiKey = this.GetPropertyFromIni(data, this.GetSupplierName(), ApiKeyName, string.Empty);
                // Order matters: Country is set before Language, because a Country that differs
                // from the current value clears Language; the stored language then replaces it.
                this.Country = this.GetPropertyFromIni(data, this.GetSupplierName(), CountryKeyName, DefaultCountry);
                this.Language = this.GetPropertyFromIni(data, this.GetSupplierName(), LanguageKeyName, DefaultLanguage);
                this.Currency = this.GetPropertyFromIni(data, this.GetSupplierName(), CurrencyKeyName, DefaultCurrency);
            }
        }

        public override void Save()
        {
            var name = this.GetSupplierName();
            // Overwrites the whole file with one section and four keys; values come through the
            // getters, so unset country, language and currency are written as their defaults, e.g.
            // a [ZENVARO] line followed by Country=US.
            File.WriteAllText(this.PreferencesFile, string.Format("[{0}]\r\n{1}={2}\r\n{3}={4}\r\n{5}={6}\r\n{7}={8}\r\n",
                name, ApiKeyName, this.ApiKey, CountryKeyName, this.Country, LanguageKeyName, this.Language, CurrencyKeyName, this.Currency));
        }

        public override string GetSupplierName()
        {
            return "ZENVARO";
        }

        // ReSharper disable once InconsistentNaming
        private static readonly object LockObj = new object();

        private void LoadCountries()
        {
            lock (LockObj)
            {
                try
                {
                    // Returns early when the list is already loaded and marked Assigned, so
                    // callers queued on the lock do not read the file again.
                    if (this.countries != null && this.countries.Assigned)
                    {
                        return;
                    }

                    var data = File.ReadAllText(this.ZENVAROSettingFile);
                    // The same JSON file is deserialized once as Countries and, in LoadLanguages,
                    // again as Languages.
                    this.countries = JsonConvert.DeserializeObject<Countries>(data);
                }
                catch (Exception ex)
                {
                    // Read or parse failures are only logged; countries keeps its previous value.
                    Debug.WriteLine(ex);
                }
            }
        }

        private void LoadLanguages()
        {
            lock (LockObj)
            {
                try
                {
                    if (this.languages != null && this.languages.Assigned)
                    {
                        return;
                    }

                    var data = File.ReadAllText(this.ZENVAROSettingFile);
                    this.languages = JsonConvert.DeserializeObject<Languages>(data);
                }
                catch (Exception ex)
                {
                    // As with countries, failures leave languages unchanged and the caller may
                    // receive null.
                    Debug.WriteLine(ex.Message);
                }
            }
        }
    }
}
