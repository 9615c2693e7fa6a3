using System;

namespace GarneVo.DataSource
{
    /// <summary>
    /// 积分规则
    /// </summary>
    public struct PointRules : System.ICloneable
    {
        public enum PointRulesTypes
        {
            ReceivedRules = 1, //收件规则
            SendRules = 2,//发件规则
            FourHourReplyRules = 3, //四小时回邮规则
            EightHourReplyRules = 4, //八小时回邮规则
            OneDayReplyRules = 5,//一天回邮规则
            ForwardingEmail = 6,//转发邮件
            NormalDeleted = 7,//普通删除
            CompletelyDeleted = 8,//彻底删除
            ReadEmail = 9,//阅读邮件
            /// <summary>
            /// Values are explicit and start at 1. Zero is left for an unset PointRules.
            /// </summary>
            MoveToJunk = 10,//邮件移至
            // Reply and forward scoring: a reply within 4 hours (3) and a forward (6) mark the
            // received mail replied; a forward is logged with Tag 1.
            IsEmailRepliedExtra = FourHourReplyRules,
            IsEmailFowardExtra = ForwardingEmail,
            IsEmailFowardedExtra = ForwardingEmail,
            NonDRTEmailFowardedExtra = ForwardingEmail,
            // 014's names.
            ReceivedEmails = ReceivedRules,
            SendEmails = SendRules,
            ReplyEmailSendBoxInOneToFourHours = FourHourReplyRules,
            ReplyEmailSendBoxInFourToEightHours = EightHourReplyRules,
            ReplyEmailSendBoxInEightHoursToADay = OneDayReplyRules,
            PostReplyEmail = ForwardingEmail,
            OpenEmailWindows = ReadEmail,
            // 002's names (from the contact's side: it sent a mail here, it received one from here).
            SENDED_EMAIL = ReceivedRules,
            RECEIVED_EMAIL = SendRules,
            REPLY_X_4HOURS = FourHourReplyRules,
            REPLY_X_8HOURS = EightHourReplyRules,
            REPLY_X_1DAYS = OneDayReplyRules,
            REPLY_1HOURS = ForwardingEmail,
            READED = ReadEmail,
        }
        public int RulesID; //规则ID
        public string RulesName; //规则名称
        public string Desc;  //规则描述
        public int Scorel; //积分分数
        public PointRulesTypes PointRulesType;
        /// <summary>
        /// 重写相等比较规则
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj is PointRules)
            {
                if (this.RulesID.Equals(((PointRules)obj).RulesID)) return true;
            }
            return false;
        }

        /// <summary>
        /// The hash is computed over all fields rather than RulesID alone, so equal rules may
        /// produce different hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Only reference fields are copied by MemberwiseClone, so the clone shares the same string
        /// instances, which is fine since strings are immutable.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
