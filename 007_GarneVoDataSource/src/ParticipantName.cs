/*
 * Holds private name parts. Clone returns a member-wise copy of the struct, boxed as object.
 */
using System;

namespace GarneVo.DataSource
{
    /// <summary>
    /// 参与者名字信息
    /// </summary>
    public struct  ParticipantName : System.ICloneable
    {
        private string FirstName; //名
        private string MiddleName;//中间名
        private string LastName; //姓
        private string FullName; //全名
        private string ByName; //昵称

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
