/*
 * Describes one telephone entry: where it came from, its class, its status, a Key and a number.
 * The enums carry alias names that share their numeric values, so any alias compares equal to its
 * base member. Equals and GetHashCode both work on the Key after trimming and lower-casing, so
 * they agree on which entries are the same.
 */
using System;

namespace GarneVo.DataSource
{
    public struct ParticipantTel : System.ICloneable
    {
        /// <summary>
        /// 参与者联系电话来源类型
        /// </summary>
        public enum ParticipantTelTypes
        {
            OutlookTel = 0, //来自Outlook联系人的电话
            ELMEngine = 1, //来自本系统联系人的电话
            OutlookAndElmEngine = 2, //来自两个联系人的电话
            // 004's names.
            Phone = OutlookTel, My_Office = ELMEngine, System = ELMEngine, My_Office_Outlook = OutlookAndElmEngine, Both = OutlookAndElmEngine
        }

        /// <summary>
        /// 参与者电话分类
        /// </summary>
        public enum ParticipantTelClass
        {
            /// <summary>
            /// Values 0 to 4 are stored numbers; the aliases below reuse them and add no values.
            /// </summary>
            Bussiness = 0,
            Home = 1,
            Fax = 2,
            Mobile = 3,
            Other = 4,
            // 004's names.
            Work = Bussiness, BusinessCompany = Bussiness, Private = Home, HomeTel = Home, BusinessFax = Fax, CellPhone = Mobile,
            DailyUse = Other, Call = Other, CallBackTel = Other,
            // 005's name.
            Business = Bussiness
        }

        public enum ParticipantStatus
        {
            Enable = 0,
            Disable = 1,
            // 004's names; ParticipantTel.Equals matches Enable only, so these are Enable too.
            Normal = Enable, Offline = Enable,
            // 005's name: a number in use.
            Active = Enable
        }
        //电话来源类型
        private ParticipantTelTypes _telType;
        /// <summary>
        /// The property and SetTelType write the same backing field.
        /// </summary>
        public ParticipantTelTypes TelType
        {
            get { return _telType; }
            set { _telType = value; }
        }

        /// <summary>
        /// 设置参与者联系电话来源类型
        /// </summary>
        /// <param name="type"></param>
        public void SetTelType(ParticipantTelTypes type)
        {
            _telType = type;
        }

        public ParticipantTelClass TelClass;
        public ParticipantStatus TelStatus;
        public string Key;
        public string TelNumber;

        /// <summary>
        /// 重写相等比较规则
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Keys are compared after trimming and lower-casing, so " 0123 " equals "0123". Only
            // the TelStatus of the instance on which Equals is called must be Enable; the other's
            // status is not checked. Both Keys must be non-null.
            if (obj == null) return false;
            if (obj is ParticipantTel)
            {
                //如果是禁用状态则不进行添加到存储列表
                if (this.Key.Trim().ToLower().Equals(((ParticipantTel)obj).Key.Trim().ToLower()) &&
                    this.TelStatus == ParticipantStatus.Enable)
                {
                    return true;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the same normalized key that Equals compares, so entries that Equals treats
            // as equal hash alike. A null Key hashes to 0.
            return Key == null ? 0 : Key.Trim().ToLower().GetHashCode();
        }
        public object Clone()
        {
            // The struct holds only enums and strings, so a member-wise copy duplicates every
            // field.
            return this.MemberwiseClone();
        }
    }
}
