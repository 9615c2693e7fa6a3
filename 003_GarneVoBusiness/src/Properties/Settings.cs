using GarneVo.Utils;

namespace GarneVo.Business.Properties
{
    /// <summary>
    /// The settings of the older data classes that open their own connection: the working
    /// databases, in the form the analysis service opens them.
    /// </summary>
    internal sealed class Settings
    {
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default { get { return defaultInstance; } }

        public string ELMConnectionString
        {
            get { return "data source= " + RegisterUtils.GetWorkingDBPath() + ";useutf16encoding=True"; }
        }

        /// <summary>A new connection to the working database (the working databases are made when missing).</summary>
        public GarneVo.DataOperator.IDataBaseOperator ELMDBOperator
        {
            get { return connect(ELMConnectionString); }
        }

        /// <summary>A new connection to the working content database.</summary>
        public GarneVo.DataOperator.IDataBaseOperator ContentDBOperator
        {
            get { return connect("data source= " + RegisterUtils.GetWorkingContentDBPath() + ";useutf16encoding=True"); }
        }

        private static GarneVo.DataOperator.IDataBaseOperator connect(string connectionString)
        {
            GarneVo.DataOperator.SqlLiteDataOperator dbOperator = new GarneVo.DataOperator.SqlLiteDataOperator();
            dbOperator.CreateDB(RegisterUtils.GetWorkingDBPath(), RegisterUtils.GetWorkingContentDBPath());
            dbOperator.ConnectDB(connectionString);
            return dbOperator;
        }
    }
}
