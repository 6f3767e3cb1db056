using System;
using System.Windows.Forms;
using RSDownloader2.Localization;
using ComponentFactory.Krypton.Toolkit;

namespace RSDownloader2.Forms
{
    /// <summary>
    /// This form will localize itself on the form's first appearance.
    /// </summary>
    public class LocalizingForm : KryptonForm
    {
        #region Fields
        /// <summary>
        /// The localization manager instance.
        /// </summary>
        public static LocalizationManager LocMan;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        public LocalizingForm()
        {
            // Localization waits for Load so that derived forms have created their controls before
            // Localize runs.
            Load += new EventHandler(LocalizingForm_Load);
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Does the actual localizaion once the form has loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalizingForm_Load(object sender, EventArgs e)
        {
            Localize();
            // The handler removes itself, so Localize runs only on the first load even if Load is
            // raised again.
            Load -= LocalizingForm_Load;
        }

        /// <summary>
        /// Must be called to localize this form.
        /// </summary>
        public virtual void Localize()
        {
        }

        #endregion Methods

    }
}
