using GarneVo.Utils;

namespace GarneVo.Business.Properties
{
    /// <summary>
    /// The settings of the older data classes that open their own connection: the working
    /// database, in the form the analysis service opens it.
    /// </summary>
    internal sealed class Settings
    {
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default { get { return defaultInstance; } }

        public string ELMConnectionString
        {
            get { return "data source= " + RegisterUtils.GetWorkingDBPath() + ";useutf16encoding=True"; }
        }
    }
}
