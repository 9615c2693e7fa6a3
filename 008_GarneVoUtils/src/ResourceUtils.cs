using System.Reflection;
using System.Resources;

namespace GarneVo.Utils
{
    /// <summary>
    /// The product's texts (Resources\Resource.resx) in the culture of RegisterUtils.GetCulture().
    /// </summary>
    public static class ResourceUtils
    {
        private static readonly ResourceManager messages = new ResourceManager("GarneVo.Utils.Resources.Resource", typeof(ResourceUtils).Assembly);

        public static string GetMessage(string key)
        {
            return messages.GetString(key, RegisterUtils.GetCulture());
        }

        /// <summary>
        /// A text of another assembly's resources, e.g. "GarneVo.AnalyzeMail.Resources.Resource".
        /// </summary>
        public static string GetMessage(string key, string resourceBaseName, string assemblyName)
        {
            return new ResourceManager(resourceBaseName, Assembly.Load(assemblyName)).GetString(key, RegisterUtils.GetCulture());
        }
    }
}
