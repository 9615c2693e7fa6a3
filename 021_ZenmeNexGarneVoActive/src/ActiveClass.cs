namespace ZenmeNex.GarneVo.Active
{
    /// <summary>
    /// Entry of the activation component: the add-ins call it from their "Activate" menu.
    /// </summary>
    public class ActiveClass
    {
        /// <summary>
        /// Runs the activation wizard for a product and returns when the user closes it; the
        /// caller then reads the token the wizard wrote under HKCU\activeRegKey, value Code.
        /// </summary>
        /// <param name="productDLL">the product's DLL (full path), whose major version is activated</param>
        /// <param name="productEdition">the edition, e.g. "EMT", "EEM", "ELM"</param>
        /// <param name="activeRegKey">the product's key under HKCU</param>
        public static void ActiveProduct(string productDLL, string productEdition, string activeRegKey)
        {
            Properties.Settings.Default.ProductDLL = productDLL;
            Properties.Settings.Default.ProductEdition = productEdition;
            Properties.Settings.Default.ActiveRegKey = activeRegKey;
            using (frmActiveMain frm = new frmActiveMain())
            {
                frm.ShowDialog();
            }
        }
    }
}
