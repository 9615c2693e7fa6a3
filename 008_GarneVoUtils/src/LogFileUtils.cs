/*
 * Offers static logging entry points that take a caller's assembly name plus text or an exception,
 * and a level selector. As written, every method body is empty, so each call returns without
 * effect.
 */
using System;
using log4net;
using System.Reflection;
using System.Windows.Forms;
using GarneVo.Utils.Helper;


namespace GarneVo.Utils
{
    public class LogFileUtils
    {
        private static ILog _log = null;

        public static void InitLogFile()
        {

        }

        public static void SetLogLeave(LogLeaveTypes leaveType)
        {
        }

        public static void Info(string AssemblyName, string infoText)
        {

        }

        public static void Debug(string AssemblyName, string debugText)
        {
        }

        public static void Error(string AssemblyName, Exception ex)
        {
        }

        /// <summary>
        /// Levels are ordered by value, from Info at 0 up to Error at 2.
        /// </summary>
        public enum LogLeaveTypes
        {
            Info = 0,
            Debug = 1,
            Error = 2
        }
    }
}
