using DevExpress.XtraEditors;
using DXP = Melnotro.DXP.Common.Collections;

namespace SDKSupplier.SupplierPreferences
{
    /// <summary>
    /// Base of a supplier's preferences page. The host drives the page through the public calls;
    /// a page fills in the Impl methods.
    /// </summary>
    public abstract class SupplierOptionsForm : XtraUserControl
    {
        private DXP.IOptionsFormDataManager dataManager;

        public string Caption { get; set; }

        /// <summary>
        /// Created by the page on first use.
        /// </summary>
        public DXP.IOptionsFormDataManager DataManager
        {
            get { return this.dataManager ?? (this.dataManager = this.CreateDataManager()); }
        }

        /// <summary>
        /// True when the controls hold values that differ from the stored ones.
        /// </summary>
        public bool Modified
        {
            get { return this.GetModifiedImpl(); }
        }

        /// <summary>
        /// Shows the stored values in the controls.
        /// </summary>
        public void SetDefaultState()
        {
            this.SetDefaultStateImpl();
        }

        public void SetReadOnly(bool argReadOnly)
        {
            this.SetReadOnlyImpl(argReadOnly);
        }

        /// <summary>
        /// Takes the controls' values into the preferences.
        /// </summary>
        public void GetStateControls()
        {
            this.GetStateControlsImpl();
        }

        protected virtual void SetDefaultStateImpl()
        {
        }

        protected virtual void SetReadOnlyImpl(bool argReadOnly)
        {
        }

        protected virtual void GetStateControlsImpl()
        {
        }

        protected virtual bool GetModifiedImpl()
        {
            return false;
        }

        protected abstract DXP.IOptionsFormDataManager CreateDataManager();
    }
}
