/*
 * Options page for the ZENVARO supplier: it shows the API key, country and currency held by a
 * ZENVAROPreferences instance, and GetStateControlsImpl writes them back and saves. The
 * constructor loads the preferences, then SetDefaultStateImpl copies them into the controls;
 * choosing a country refills the currency list. The key box is read-only: its button prompts for a
 * temporary token, which GetApiKeyFromTempToken exchanges for a key through a nonce and an Init
 * call. The hyperlink fetches a fresh nonce and opens the token page with it, and the nonce field
 * carries that value over to the exchange.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Melnotro.DXP.Client.Preferences.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DXP = Melnotro.DXP.Common.Collections;

namespace SDKSupplier.ZENVARO
{
    public class ZENVAROOptionsForm : SupplierPreferences.SupplierOptionsForm
    {
        /// <summary>
        /// Kept only to hand to the data manager created in CreateDataManager.
        /// </summary>
        private readonly DXP.IClient client;
        private readonly ZENVAROPreferences preferences;
        /// <summary>
        /// Nonce shared by the token link and the token exchange: the link click always fetches a
        /// new one, while GetApiKeyFromTempToken fetches one only if none is held yet.
        /// </summary>
        private string nonce;

        public ZENVAROOptionsForm(ZENVAROPreferences preferences, DXP.IClient client)
        {
            this.components = null;
            this.InitializeComponent();
            this.preferences = preferences;
            if (this.preferences != null)
            {
                this.preferences.Load();
            }

            this.client = client;
            this.SetDefaultStateImpl();
            this.FillCountries();
        }

        protected override void SetDefaultStateImpl()
        {
            base.SetDefaultStateImpl();
            this.buttonEditApiKey.Text = this.preferences.ApiKey;

            this.FillCountries();
            // Clearing the selection before matching means a stored country absent from the list
            // leaves nothing selected; matching is by CountryId, not by display text.
            this.comboBoxCountry.SelectedIndex = -1;
            foreach (var item in this.comboBoxCountry.Properties.Items)
            {
                var country = item as Country;
                if (country == null || country.CountryId != this.preferences.Country)
                {
                    continue;
                }

                // Selecting the item fires SelectedIndexChanged, whose handler rebuilds the
                // currency list for this country and preselects the stored currency.
                this.comboBoxCountry.SelectedItem = item;
                break;
            }
        }

        protected override void SetReadOnlyImpl(bool argReadOnly)
        {
            base.SetReadOnlyImpl(argReadOnly);
            this.buttonEditApiKey.ReadOnly = argReadOnly;
            // Both ReadOnly and Enabled are set so the key's button, which opens the token prompt,
            // is also blocked.
            this.buttonEditApiKey.Enabled = !argReadOnly;
            this.comboBoxCountry.Enabled = !argReadOnly;
            this.comboBoxCurrency.Enabled = !argReadOnly;
        }

        protected override void GetStateControlsImpl()
        {
            base.GetStateControlsImpl();
            this.preferences.ApiKey = this.buttonEditApiKey.Text;

            // Country and currency are written only when a Country with a non-null id is selected;
            // the currency is never saved without a country.
            var country = this.comboBoxCountry.SelectedItem as Country;
            if (country != null)
            {
                var countryId = country.CountryId;
                if (countryId != null)
                {
                    // Setting a different country clears the stored language, so the Save below
                    // writes a language re-derived from this country.
                    this.preferences.Country = countryId;
                    var currency = this.comboBoxCurrency.SelectedItem as string;
                    if (currency != null)
                    {
                        this.preferences.Currency = currency;
                    }
                }
            }

            this.preferences.Save();
        }

        protected override DXP.IOptionsFormDataManager CreateDataManager()
        {
            return new OptionsFormDataManagerSuppliersZENVARO(this.preferences, this.client);
        }

        protected override bool GetModifiedImpl()
        {
            var country = this.comboBoxCountry.SelectedItem as Country;
            string currency = null;
            if (this.comboBoxCurrency.SelectedItem != null)
            {
                currency = this.comboBoxCurrency.SelectedItem.ToString();
            }

            // Reports a change only when a country is selected and the key text differs from both
            // DefaultApiKey and the stored key, or the country id differs, or a non-empty currency
            // differs. For example, a stored key K with the box showing K or DefaultApiKey counts
            // as an unchanged key.
            return country != null
                   && (!(this.buttonEditApiKey.Text.Equals(ZENVAROPreferences.DefaultApiKey)
                         || this.preferences.ApiKey.Equals(this.buttonEditApiKey.Text))
                       || !this.preferences.Country.Equals(country.CountryId)
                       || (!string.IsNullOrEmpty(currency) && !currency.Equals(this.preferences.Currency)));
        }

        private string GetApiKeyFromTempToken(string tempToken)
        {
            var zenvaroApi = new TMEAPI.ZENVAROApi();
            // Reuses the nonce from the last link click, so the token obtained on that page is
            // exchanged under the same nonce.
            if (string.IsNullOrEmpty(this.nonce))
            {
                this.nonce = zenvaroApi.GetNonce(ZENVAROPreferences.DefaultApiKey).Data.Nonce;
            }

            // Country and language are read from the preferences object, not from the combo boxes.
            var initResult = zenvaroApi.Init(ZENVAROPreferences.DefaultApiKey, this.preferences.Country, this.preferences.Language, tempToken, this.nonce);
            // A reply without Data throws here; the click handler catches it and shows the
            // message.
            return initResult.Data.Token;
        }

        private void FillCountries()
        {
            var items = this.comboBoxCountry.Properties.Items;
            // Cleared first so repeated calls, as from the constructor and SetDefaultStateImpl, do
            // not duplicate entries.
            items.Clear();
            var countries = this.preferences.Countries;
            foreach (var country in countries.CountryList)
            {
                this.comboBoxCountry.Properties.Items.Add(country);
            }
        }

        private void OpenLink(string url)
        {
            // An empty url does nothing; a failure to launch it is shown to the user instead of
            // propagating.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void ComboBoxCountrySelectedIndexChanged(object sender, EventArgs e)
        {
            var editor = sender as ComboBoxEdit;
            if (editor == null)
            {
                return;
            }

            var country = editor.SelectedItem as Country;
            if (country == null)
            {
                return;
            }

            this.comboBoxCurrency.Properties.Items.Clear();
            foreach (var currency in country.CurrencyList)
            {
                this.comboBoxCurrency.Properties.Items.Add(currency);
            }

            // IndexOf yields -1 when the stored currency is not offered for this country, leaving
            // no currency selected.
            this.comboBoxCurrency.SelectedIndex = this.comboBoxCurrency.Properties.Items.IndexOf(this.preferences.Currency);
        }

        private void ButtonEditApiKeyButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                using (var prompt = new PromptForm("Temporary token to API key", "Enter the token obtained from ZENVARO website", null))
                {
                    // Cancel or an empty token leaves the current key untouched.
                    if (prompt.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(prompt.Value))
                    {
                        return;
                    }

                    Cursor.Current = Cursors.WaitCursor;
                    // The key box is filled but not saved; it reaches the preferences only through
                    // GetStateControlsImpl.
                    this.buttonEditApiKey.Text = this.GetApiKeyFromTempToken(prompt.Value);
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception argEx)
            {
                XtraMessageBox.Show(argEx.Message, "ZENVARO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void HyperlinkLabelControlGetTokenClick(object sender, EventArgs e)
        {
            try
            {
                var zenvaroApi = new TMEAPI.ZENVAROApi();
                // Each click replaces the shared nonce, so a later exchange uses the nonce
                // embedded in the most recently opened link.
                this.nonce = zenvaroApi.GetNonce(ZENVAROPreferences.DefaultApiKey).Data.Nonce;
                this.OpenLink(string.Format("https://www.supplier.example/en/Profile/Applications/new?nonce={0}", this.nonce));
            }
            catch (Exception argEx)
            {
                XtraMessageBox.Show(argEx.Message, "ZENVARO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private System.ComponentModel.IContainer components;
        private LabelControl labelAPIKey;
        private ComboBoxEdit comboBoxCountry;
        private LabelControl labelCountry;
        private LabelControl labelCurrency;
        private ComboBoxEdit comboBoxCurrency;
        private LabelControl labelAPIKeyDesc;
        private ButtonEdit buttonEditApiKey;
        private HyperlinkLabelControl hyperlinkLabelControlGetToken;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelAPIKey = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxCountry = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelCountry = new DevExpress.XtraEditors.LabelControl();
            this.labelCurrency = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxCurrency = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelAPIKeyDesc = new DevExpress.XtraEditors.LabelControl();
            this.buttonEditApiKey = new DevExpress.XtraEditors.ButtonEdit();
            this.hyperlinkLabelControlGetToken = new DevExpress.XtraEditors.HyperlinkLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditApiKey.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelAPIKey
            // 
            this.labelAPIKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.labelAPIKey.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelAPIKey.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelAPIKey.Location = new System.Drawing.Point(24, 80);
            this.labelAPIKey.Margin = new System.Windows.Forms.Padding(0);
            this.labelAPIKey.Name = "labelAPIKey";
            this.labelAPIKey.Size = new System.Drawing.Size(38, 13);
            this.labelAPIKey.TabIndex = 3;
            this.labelAPIKey.Text = "API Key";
            // 
            // comboBoxCountry
            // 
            this.comboBoxCountry.Location = new System.Drawing.Point(93, 123);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.comboBoxCountry.Properties.Appearance.Options.UseFont = true;
            this.comboBoxCountry.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxCountry.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxCountry.Size = new System.Drawing.Size(256, 20);
            this.comboBoxCountry.TabIndex = 8;
            this.comboBoxCountry.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCountrySelectedIndexChanged);
            // 
            // labelCountry
            // 
            this.labelCountry.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCountry.Location = new System.Drawing.Point(24, 104);
            this.labelCountry.Name = "labelCountry";
            this.labelCountry.Size = new System.Drawing.Size(325, 13);
            this.labelCountry.TabIndex = 9;
            this.labelCountry.Text = "Please select a country (or region) to get products available to you.";
            // 
            // labelCurrency
            // 
            this.labelCurrency.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCurrency.Location = new System.Drawing.Point(24, 149);
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.Size = new System.Drawing.Size(116, 13);
            this.labelCurrency.TabIndex = 11;
            this.labelCurrency.Text = "Please select a currency";
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.Location = new System.Drawing.Point(93, 168);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.comboBoxCurrency.Properties.Appearance.Options.UseFont = true;
            this.comboBoxCurrency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxCurrency.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxCurrency.Size = new System.Drawing.Size(256, 20);
            this.comboBoxCurrency.TabIndex = 10;
            // 
            // labelAPIKeyDesc
            // 
            this.labelAPIKeyDesc.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelAPIKeyDesc.Appearance.ForeColor = System.Drawing.Color.Black;
            this.labelAPIKeyDesc.Location = new System.Drawing.Point(24, 32);
            this.labelAPIKeyDesc.Margin = new System.Windows.Forms.Padding(0);
            this.labelAPIKeyDesc.Name = "labelAPIKeyDesc";
            this.labelAPIKeyDesc.Size = new System.Drawing.Size(318, 39);
            this.labelAPIKeyDesc.TabIndex = 6;
            this.labelAPIKeyDesc.Text = "Enter your temporary ZENVARO token in the text field below using \"...\" \r\nbutton and it" +
    " will be transformed to the API key. If you don\'t have \r\nthe token you can get " +
    "one";
            // 
            // buttonEditApiKey
            // 
            this.buttonEditApiKey.Location = new System.Drawing.Point(93, 77);
            this.buttonEditApiKey.Name = "buttonEditApiKey";
            this.buttonEditApiKey.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditApiKey.Properties.ReadOnly = true;
            this.buttonEditApiKey.Size = new System.Drawing.Size(256, 20);
            this.buttonEditApiKey.TabIndex = 13;
            this.buttonEditApiKey.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ButtonEditApiKeyButtonClick);
            // 
            // hyperlinkLabelControlGetToken
            // 
            this.hyperlinkLabelControlGetToken.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hyperlinkLabelControlGetToken.Location = new System.Drawing.Point(156, 58);
            this.hyperlinkLabelControlGetToken.Name = "hyperlinkLabelControlGetToken";
            this.hyperlinkLabelControlGetToken.Size = new System.Drawing.Size(22, 13);
            this.hyperlinkLabelControlGetToken.TabIndex = 14;
            this.hyperlinkLabelControlGetToken.Text = "here";
            this.hyperlinkLabelControlGetToken.Click += new System.EventHandler(this.HyperlinkLabelControlGetTokenClick);
            // 
            // ZENVAROOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Caption = "ZENVARO Options";
            this.ClientSize = new System.Drawing.Size(400, 233);
            this.Controls.Add(this.hyperlinkLabelControlGetToken);
            this.Controls.Add(this.buttonEditApiKey);
            this.Controls.Add(this.labelCurrency);
            this.Controls.Add(this.comboBoxCurrency);
            this.Controls.Add(this.labelCountry);
            this.Controls.Add(this.comboBoxCountry);
            this.Controls.Add(this.labelAPIKeyDesc);
            this.Controls.Add(this.labelAPIKey);
            this.Name = "ZENVAROOptionsForm";
            this.Text = "ZENVAROOptionsForm";
            this.Controls.SetChildIndex(this.labelAPIKey, 0);
            this.Controls.SetChildIndex(this.labelAPIKeyDesc, 0);
            this.Controls.SetChildIndex(this.comboBoxCountry, 0);
            this.Controls.SetChildIndex(this.labelCountry, 0);
            this.Controls.SetChildIndex(this.comboBoxCurrency, 0);
            this.Controls.SetChildIndex(this.labelCurrency, 0);
            this.Controls.SetChildIndex(this.buttonEditApiKey, 0);
            this.Controls.SetChildIndex(this.hyperlinkLabelControlGetToken, 0);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxCountry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditApiKey.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
