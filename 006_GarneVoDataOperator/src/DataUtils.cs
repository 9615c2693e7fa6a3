/*
 * Turns a value read from a database column into a .NET value. DBNull becomes a fixed default for
 * the type: 0, 0, an empty string, false or DateTime.MinValue. Any other value goes to the
 * matching Convert method. The integer, long and string forms are extension methods on object, so
 * they read as row["col"].TransformDBValueToIntger(). The boolean and DateTime forms must be
 * called as plain static methods.
 */
using System;

namespace GarneVo.DataOperator
{
    public static class DataUtils
    {
        /// <summary>
        /// 转换数据库列值到整型
        /// </summary>
        /// <param name="paraValue"></param>
        /// <returns></returns>
        public static int TransformDBValueToIntger(this object paraValue)
        {
            // DBNull.Value is one shared instance, so this reference test catches every NULL
            // column before Convert sees it.
            if (paraValue == DBNull.Value)
            {
                return 0;
            }
            // Convert throws for values that don't fit, such as a non-numeric string or an Int64
            // above Int32.MaxValue.
            return Convert.ToInt32(paraValue);
        }

        /// <summary>
        /// 转换数据库列值到长整
        /// </summary>
        /// <param name="paraValue"></param>
        /// <returns></returns>
        public static Int64 TransformDBValueToLong(this object paraValue)
        {
            if (paraValue == DBNull.Value)
            {
                return 0;
            }

            return Convert.ToInt64(paraValue);
        }

        /// <summary>
        /// 转换数据库列值到string
        /// </summary>
        /// <param name="paraValue"></param>
        /// <returns></returns>
        public static string TransformDBValueToString(this object paraValue)
        {
            if (paraValue == DBNull.Value)
            {
                return string.Empty;
            }
            return Convert.ToString(paraValue);
        }

        /// <summary>
        /// 转换数据库列值到boolean
        /// </summary>
        /// <param name="paraValue"></param>
        /// <returns></returns>
        public static bool TransformDBValueToBoolean(object paraValue)
        {
            if (paraValue == DBNull.Value)
            {
                return false;
            }
            return Convert.ToBoolean(paraValue);
        }

        /// <summary>
        /// 转换数据库列值到DateTime
        /// </summary>
        /// <param name="paraValue"></param>
        /// <returns></returns>
        public static DateTime TransformDBValueToDateTime(object paraValue)
        {
            if (paraValue == DBNull.Value)
            {
                // A NULL date comes back as DateTime.MinValue, so a caller can't tell it apart
                // from a stored minimum date.
                return DateTime.MinValue;
            }
            return Convert.ToDateTime(paraValue);
        }
    }
}
