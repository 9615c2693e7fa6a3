using System;
using System.IO;
using log4net.Config;

namespace GarneVo.Utils
{
    public static class LogUtils
    {
        /// <summary>Configures log4net from a config file; a relative name is taken beside the program.</summary>
        public static void log4netConfig(string configFile)
        {
            XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configFile)));
        }
    }
}
