using System;
using System.IO;
using DXP = Melnotro.DXP.Common.Collections;

namespace SDKSupplier.SupplierPreferences
{
    /// <summary>
    /// Base of a supplier's preferences, stored as INI text with one section named by
    /// GetSupplierName.
    /// </summary>
    public abstract class SupplierPreferences
    {
        /// <param name="client">The host's client.</param>
        /// <param name="preferencesFile">The file Load reads when it is given no path; may be null.</param>
        /// <param name="defaultData">INI text loaded when the file does not exist; may be null.</param>
        protected SupplierPreferences(DXP.IClient client, string preferencesFile, string defaultData)
        {
            this.Client = client;
            this.PreferencesFile = preferencesFile;
            this.DefaultData = defaultData;
        }

        protected DXP.IClient Client { get; private set; }

        /// <summary>
        /// The file last loaded, which Save writes to.
        /// </summary>
        protected string PreferencesFile { get; set; }

        protected string DefaultData { get; private set; }

        /// <summary>
        /// Reads the file at path, or the remembered file when path is null, and remembers it. A
        /// missing file loads DefaultData, or leaves the values as they are when there is none.
        /// </summary>
        public virtual void Load(string path = null)
        {
            this.PreferencesFile = path ?? this.PreferencesFile;
            if (this.PreferencesFile != null && File.Exists(this.PreferencesFile))
            {
                this.LoadFromString(File.ReadAllText(this.PreferencesFile));
            }
            else if (this.DefaultData != null)
            {
                this.LoadFromString(this.DefaultData);
            }
        }

        public abstract void LoadFromString(string data);

        public abstract void Save();

        public abstract string GetSupplierName();

        /// <summary>
        /// Returns the value of key in the [section] of the INI text, or defaultValue when the
        /// section or the key is not there. Names are compared ignoring case.
        /// </summary>
        public string GetPropertyFromIni(string data, string section, string key, string defaultValue)
        {
            var inSection = false;
            foreach (var rawLine in (data ?? string.Empty).Split('\n'))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                var separator = line.IndexOf('=');
                if (inSection && separator > 0 && string.Equals(line.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(separator + 1).Trim();
                }
            }

            return defaultValue;
        }
    }
}
