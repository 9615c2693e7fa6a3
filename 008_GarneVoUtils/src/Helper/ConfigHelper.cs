/*
 * Reads and writes named values in an XML config file that sits beside the executing assembly. It
 * handles two layouts: applicationSettings, where setting elements are keyed by a name attribute
 * and hold a value child, and appSettings, where elements carry key and value attributes. Each
 * public overload forwards to a private worker that loads the file fresh, finds the entry and, for
 * setters, writes the file back, so no document is kept between calls. A null or empty file name
 * falls back to the mainconfigname setting, and GetApplicationPath supplies the directory every
 * path is built from.
 */
using System;
using System.Xml;
using System.IO;


namespace GarneVo.Utils.Helper
{
    public class ConfigHelper
    {
        #region applicationSettings中的操作
        /// <summary>  
        /// 取得applicationSettings字节点的Value值  
        /// </summary>  
        /// <param name="astrKey">节点的名称</param>  
        /// <returns>指定的键值</returns>  
        public static string GetApplicationSetting(string astrKey)
        {
            return ApplicationSetting(astrKey, Properties.Settings.Default.mainconfigname);
        }
        /// <summary>  
        /// 取得applicationSettings字节点的Value值  
        /// </summary>  
        /// <param name="astrKey">节点的名称</param>  
        /// <returns>指定的键值</returns>  
        public static string GetApplicationSetting(string astrKey, string configname)
        {
            return ApplicationSetting(astrKey, configname);
        }

        /// <summary>
        /// Worker for both applicationSettings getters. The name is resolved against
        /// GetApplicationPath, so with the assembly in C:\App\ and a name of main.config it loads
        /// C:\App\main.config.
        /// </summary>
        private static string ApplicationSetting(string astrKey, string configname)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, loading the file fetches no external DTDs or entities.
            xmldoc.XmlResolver = null;

            if (string.IsNullOrEmpty(configname))
            { configname = Properties.Settings.Default.mainconfigname; }

            string configpath = Path.Combine(GetApplicationPath(), configname);

            xmldoc.Load(configpath);//加载XML文档
            XmlNode node;
            XmlNodeList nodelist = xmldoc.GetElementsByTagName("applicationSettings");

            // Only the first applicationSettings element is consulted, and it must exist because
            // Item(0) is dereferenced directly. The leading // in the XPath searches the whole
            // document, so the first element anywhere whose name attribute equals astrKey is
            // taken, whatever its tag.
            node = nodelist.Item(0).SelectSingleNode("//*[@name=\"" + astrKey + "\"]");

            if (node != null)
            {
                // Expects the layout <setting name="k"><value>text</value></setting>; an empty
                // value element yields an empty string.
                return node.ChildNodes[0].InnerText;
            }
            // A missing key gives an empty string, which a caller cannot tell apart from a stored
            // empty value.
            return "";
        }
        /// <summary>  
        /// 设置applicationSettings字节点的Value值  
        /// </summary>  
        /// <param name="astrKey">节点的名称</param>  
        /// <param name="astrValue">节点的值</param>  
        /// <returns>始终返回TRUE</returns>  
        public static bool SetApplicationSetting(string astrKey, string astrValue)
        {
            // Here the config name comes first, while the getter overloads take the key first.
            return ApplicationSetting(Properties.Settings.Default.mainconfigname, astrKey, astrValue);
        }
        /// <summary>  
        /// 设置applicationSettings字节点的Value值  
        /// </summary>  
        /// <param name="astrKey">节点的名称</param>  
        /// <param name="astrValue">节点的值</param>  
        /// <returns>始终返回TRUE</returns>  
        public static bool SetApplicationSetting(string configname, string astrKey, string astrValue)
        {
            return ApplicationSetting(configname, astrKey, astrValue);
        }

        /// <summary>
        /// Uses the same lookup as the reader and overwrites the text of the matched node's first
        /// child.
        /// </summary>
        private static bool ApplicationSetting(string configname, string astrKey, string astrValue)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;

            if (string.IsNullOrEmpty(configname))
                configname = Properties.Settings.Default.mainconfigname;

            string configpath = Path.Combine(GetApplicationPath(), configname);

            xmldoc.Load(configpath);//加载XML文档
            XmlNode node; XmlNodeList nodelist = xmldoc.GetElementsByTagName("applicationSettings");
            node = nodelist.Item(0).SelectSingleNode("//*[@name=\"" + astrKey + "\"]");
            if (node != null)
            {
                node.ChildNodes[0].InnerText = astrValue;
                // The file is saved only when the key was found. A missing key leaves the file
                // untouched, yet true is still returned.
                xmldoc.Save(configpath);
            }
            return true;
        }
        #endregion

        #region appSettings中的读写操作
        /// <summary>  
        /// 取得appSettings字节点的value值
        /// </summary>  
        /// <param name="astrKey">节点的Key名称</param>  
        /// <returns>指定节点的value值</returns>  
        public static string GetAppSetting(string astrKey)
        {
            return AppSetting(astrKey, Properties.Settings.Default.mainconfigname);
        }
        /// <summary>  
        /// 取得appSettings字节点的value值
        /// </summary>  
        /// <param name="astrKey">节点的Key名称</param>  
        /// <returns>指定节点的value值</returns>  
        public static string GetAppSetting(string astrKey, string configname)
        {
            return AppSetting(astrKey, configname);
        }

        /// <summary>
        /// Worker for the appSettings getters; it falls back to the default name and resolves the
        /// path the same way as the applicationSettings reader.
        /// </summary>
        private static string AppSetting(string astrKey, string configname)
        {
            XmlDocument xmldoc = new XmlDocument(); 
            xmldoc.XmlResolver = null;
            if(string.IsNullOrEmpty(configname)) {
                configname = Properties.Settings.Default.mainconfigname;
            }

            string astrValue = "";
            string configpath = Path.Combine(GetApplicationPath(), configname);
	
            xmldoc.Load(configpath);//加载XML文档 
            XmlNodeList xnl = xmldoc.GetElementsByTagName("appSettings");

            // Scans only the direct children of the first appSettings element, in document order.
            // It skips nodes with no attributes, such as comments, and elements without a key. The
            // first match wins, so with duplicate keys the earliest value is returned.
            foreach (XmlNode xn in xnl.Item(0).ChildNodes)
            {
                 if (xn.Attributes != null && xn.Attributes["key"] != null &&
                    xn.Attributes["key"].Value == astrKey)
                {
                    astrValue = xn.Attributes["value"].Value;
                    break;
                } 
            }
            // Stays empty when no child matched the key.
            return astrValue;
        }
        /// <summary>  
        /// 更改appSettings字节点的指定value值  
        /// </summary>  
        /// <param name="astrKey">指定节点的Key名称</param>  
        /// <param name="astrValue">欲更改value指定节点的value值</param>  
        /// <returns>始终返回TRUE</returns>  
        public static bool SetAppSetting(string astrKey, string astrValue)
        {
            return AppSetting(Properties.Settings.Default.mainconfigname, astrKey, astrValue);
        }
        /// <summary>  
        /// 更改appSettings字节点的指定value值  
        /// </summary>  
        /// <param name="astrKey">指定节点的Key名称</param>  
        /// <param name="astrValue">欲更改value指定节点的value值</param>  
        /// <returns>始终返回TRUE</returns>  
        public static bool SetAppSetting(string configname, string astrKey, string astrValue)
        {
            return AppSetting(configname, astrKey, astrValue);
        }

        private static bool AppSetting(string configname, string astrKey, string astrValue)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            if(string.IsNullOrEmpty(configname)) {
                configname = Properties.Settings.Default.mainconfigname;
            }

            string configpath = Path.Combine(GetApplicationPath(), configname);
	
            xmldoc.Load(configpath);//加载XML文档 
            XmlNodeList xnl = xmldoc.GetElementsByTagName("appSettings");
            
            // Matches entries by the same rule as the reader, so with duplicate keys only the
            // first one is changed.
            foreach (XmlNode xn in xnl.Item(0).ChildNodes)
            {
                if (xn.Attributes != null && xn.Attributes["key"] != null && 
                    xn.Attributes["key"].Value == astrKey)
                {
                    xn.Attributes["value"].Value = astrValue;
                    break;
                }
            }
            // Unlike the applicationSettings writer, this saves even when no key matched,
            // rewriting the file unchanged. No new entry is ever added for an unknown key.
            xmldoc.Save(configpath);
            return true;
        }
        #endregion
        /// <summary>  
        /// 获取程序目录  
        /// </summary>  
        /// <returns>程序目录</returns>  
        public static string GetApplicationPath()
        {
            try
            {
                // Location is the assembly's file path, and a backslash is appended so the result
                // ends with a separator. For C:\App\Utils.dll this returns C:\App\.
                string s = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)+"\\";

                return s;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>  
        /// 获取用户应用程序数据文件夹  
        /// </summary>  
        /// <returns>用户应用程序数据文件夹</returns>  
        public static string GetApplicationDataFolder()
        {
            try
            {
                // This is the current user's roaming application data folder, returned with no
                // trailing separator, unlike GetApplicationPath.
                string s = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                return s;
            }
            catch
            {
                throw;
            }

        }
    }
}
