using System.Windows.Forms;

using GarneVo.Utils;

namespace GarneVo.AnalyzeMail
{
    /// <summary>
    /// manage the resourcefile
    /// </summary>
    internal class AnalyzeMailResourceManage
    {
        #region Private Fields
        /// <summary>
        /// The resource base name
        /// </summary>
        private const string resourceBaseName = "GarneVo.AnalyzeMail.Resources.Resource";
        
        #endregion

        #region Public Fields
        /// <summary>
        /// the assembly name used to load the resources
        /// </summary>
        public static string AssemblyName = typeof(AnalyzeMailResourceManage).Assembly.FullName;
        #endregion

        #region Public Methods
        /// <summary>
        /// Get the message by key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal static string GetMessage(string key)
        {
            // AssemblyName is read on every call, so the value it holds at lookup time decides
            // which assembly's resources are used.
            return ResourceUtils.GetMessage(key, resourceBaseName, AssemblyName);
        }
        #endregion
    }
}
