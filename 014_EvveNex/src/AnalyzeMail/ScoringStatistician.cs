using System;
using System.Collections.Generic;

using GarneVo.DataSource;
using GarneVo.Business;
using GarneVo.Utils;
using GarneVo.DataOperator;

namespace EvveNex.AnalyzeMail
{
    public class ScoringStatistician
    {
        public ScoringStatistician(IDataBaseOperator iElmDBOperator, IDataBaseOperator iContentDBOperator)
        {
            _log = log4net.LogManager.GetLogger(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
            _scoringStatisticianBusiness = new ScoringStatisticianBusiness(iElmDBOperator);
            _relatedEmailBusiness = new RelatedEmailBusines(iElmDBOperator, iContentDBOperator);
            _receivedPointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                PointRules.PointRulesTypes.ReceivedEmails);
            _sendPointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                PointRules.PointRulesTypes.SendEmails);
        }

        public void ScoreingEmail(RelatedEmail relatedEmail)
        {
            switch (relatedEmail.relatedEmailType)
            {
                case RelatedEmail.EmailStoreTypes.Inbox:
                    ScoreingEmailInBox(relatedEmail);
                    break;
                case RelatedEmail.EmailStoreTypes.SendBox:
                    ScoreingEmailSendBox(relatedEmail);
                    break;
            }
        }

        /// <summary>
        /// 1、	收到email的邮件地址network score+2。
        /// </summary>
        public void ScoreingEmailInBox(RelatedEmail relatedEmail)
        {
            // 1、  收到email的邮件地址network score+2。
            if (string.IsNullOrEmpty(relatedEmail.SendEmailAddress))
            {
                return;
            }

            _scoringStatisticianBusiness.DoExtraPointsOfEmailAddress(relatedEmail.EmailID,
                relatedEmail.SendEmailAddress,
                _receivedPointRules);
        }

        /// <summary>
        /// 3、	send email前，检查email的发送方和所有收件方,如果存在于调试memory表中，
        /// 则每email的每一个收件方及发送方email address network score+2
        /// </summary>
        public void ScoreingEmailSendBox(RelatedEmail relatedEmail)
        {
            if (relatedEmail.Recipents != null
                && relatedEmail.Recipents.Count > 0)
            {
                foreach (Recipient recipient in relatedEmail.Recipents)
                {
                    if (string.IsNullOrEmpty(recipient.EmailAddress))
                    {
                        continue;
                    }

                    _scoringStatisticianBusiness.DoExtraPointsOfEmailAddress(relatedEmail.EmailID,
                        recipient.EmailAddress,
                        _sendPointRules);
                }
            }
        }

        /// <summary>
        /// 2、也可以查看本地数据库的相关Email中的Conversation Index属性，可以先依据Conversation Index中的string进行查询，查询出来的row然后循环查询Email地址。
        /// </summary>
        public void ScoreingReplyForwardEmail(RelatedEmail relatedEmail)
        {
            if (String.IsNullOrEmpty(relatedEmail.ConversationIndex))
            {
                return;
            }

            switch (relatedEmail.relatedEmailType)
            {
                case RelatedEmail.EmailStoreTypes.Inbox:
                    ScoreingReplyForwardInBox(relatedEmail);
                    break;
                case RelatedEmail.EmailStoreTypes.SendBox:
                    ScoreingReplyForwardSendBox(relatedEmail);
                    break;
            }
        }

        /// <summary>
        /// 2、在收email的时候，根据conversation index查询本地已保存的邮件集合中是否有已回复的邮件，并给此邮件发送者email address network score+5.
        /// </summary>
        public void ScoreingReplyForwardInBox(RelatedEmail relatedEmail)
        {
            // 也可以查看本地数据库的相关Email中的Conversation Index属性，
            // 可以先依据Conversation Index中的string进行查询，查询出来的row然后循环查询Email地址。

            if (string.IsNullOrEmpty(relatedEmail.ConversationIndex))
            {
                return;
            }

            // 只处理收到的回复的邮件，OutLook发出的属于已读状态 relatedEmail.Status == RelatedEmail.EmailStatus.Readed
            if (relatedEmail.Status == RelatedEmail.EmailStatus.Readed)
            {
                return;
            }

            PointRules pointRules = new PointRules();
            List<int> replyEmailIDs = _scoringStatisticianBusiness
                .GetRepliedEmailIDWithConversationIndex(relatedEmail.ConversationIndex);

            if (replyEmailIDs == null
                || replyEmailIDs.Count == 0)
                return;

            foreach (int replyEmailID in replyEmailIDs)
            {
                pointRules = new PointRules();
                DateTime replyDateTime = _relatedEmailBusiness.GetRelatedEmailSendOn(replyEmailID);
                if (replyDateTime.Equals(DateTime.MinValue))
                {
                    continue;
                }

                // 说明是回复的邮件
                if (_relatedEmailBusiness.IsRepliedEmail(replyEmailID,
                        relatedEmail.SendEmailAddress,
                        relatedEmail.SendName))
                {
                    // 然后根据上下两封邮件的发送时间差计算
                    DateTime receivedDateTime = relatedEmail.SendOnTime;

                    TimeSpan sendEmailDiffReplyEmailTime =
                        replyDateTime.Subtract(receivedDateTime);

                    //SendEmailDiffReplied < 4 Hours：+5
                    //4 hours<=SendEmailDiffReplied < 8 hours：+4
                    //8 hours<=SendEmailDiffReplied < 24 hours：+3

                    if (sendEmailDiffReplyEmailTime.TotalHours <= 4)
                    {
                        pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                            PointRules.PointRulesTypes.ReplyEmailSendBoxInOneToFourHours);
                    }
                    else if (sendEmailDiffReplyEmailTime.TotalHours <= 8)
                    {
                        pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                            PointRules.PointRulesTypes.ReplyEmailSendBoxInFourToEightHours);
                    }
                    else if (sendEmailDiffReplyEmailTime.TotalHours <= 24)
                    {
                        pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                            PointRules.PointRulesTypes.ReplyEmailSendBoxInEightHoursToADay);
                    }
                }
                else
                {
                    pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                        PointRules.PointRulesTypes.PostReplyEmail);
                }

                if (pointRules.RulesID == 0)
                    continue;

                _scoringStatisticianBusiness.DoExtraPointsOfReplyOrFowarEmail(relatedEmail.SendEmailAddress,
                    relatedEmail.EmailID,
                    replyEmailID,
                    pointRules);
            }
        }

        /// <summary>
        /// 3、	发送回复/转发邮件时，检查发送的邮件是否已有conversation index，若有，则在调试memory的表 中查询与conversation index相同的项，
        /// 若存在这样的项（可能有多个），则检查这些匹配项中的 email发送方是否在于本回复/转发邮件的email接受方中，
        /// 如果存在于接受方中，则将匹配项中发送方email address namenetwork store +5 (也可以检查匹配项的send/receive标识，
        /// 结果一样），否则定位本封邮件处于匹配项中的收/发方的持久化email，并计算发送邮件和匹配项邮件的时间差，分配得分：
        /// </summary>
        public void ScoreingReplyForwardSendBox(RelatedEmail relatedEmail)
        {
            int inboxEmailID = _scoringStatisticianBusiness
                .GetReplyEmailIDWithConversationIndex(relatedEmail.ConversationIndex);

            if (inboxEmailID == -1)
            {
                _log.Info("Find EmailAssociativeDictionary is -1");
                return;
            }

            DateTime repliedEmailSendOn;
            Recipient sender = _relatedEmailBusiness
                .GetRelatedEmailSender(inboxEmailID, out repliedEmailSendOn);

            if (repliedEmailSendOn.Equals(DateTime.MinValue))
            {
                return;
            }

            PointRules pointRules = new PointRules();
            // 说明是回复的邮件
            if (relatedEmail.Recipents != null
                && relatedEmail.Recipents.Contains(sender))
            {
                DateTime currentReplyEmailTime = relatedEmail.SendOnTime;

                TimeSpan sendEmailDiffReplyEmailTime =
                    currentReplyEmailTime.Subtract(repliedEmailSendOn);

                //SendEmailDiffReplied < 4 Hours：+5
                //4 hours<=SendEmailDiffReplied < 8 hours：+4
                //8 hours<=SendEmailDiffReplied < 24 hours：+3

                if (sendEmailDiffReplyEmailTime.TotalHours <= 4)
                {
                    pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                        PointRules.PointRulesTypes.ReplyEmailSendBoxInOneToFourHours);
                }
                else if (sendEmailDiffReplyEmailTime.TotalHours <= 8)
                {
                    pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                        PointRules.PointRulesTypes.ReplyEmailSendBoxInFourToEightHours);
                }
                else if (sendEmailDiffReplyEmailTime.TotalHours <= 24)
                {
                    pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                        PointRules.PointRulesTypes.ReplyEmailSendBoxInEightHoursToADay);
                }
            }
            else
            {
                pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                    PointRules.PointRulesTypes.PostReplyEmail);
            }

            if (pointRules.RulesID == 0)
                return;

            _scoringStatisticianBusiness.DoExtraPointsOfReplyOrFowarEmail(sender.EmailAddress,
                inboxEmailID,
                relatedEmail.EmailID,
                pointRules);
        }

        //==============================================  for EmailAssociation Update!!! begin
        public void ScoreingReplyForwardInBox(RelatedEmail inBoxRelatedEmail, int sendBoxEmailID)
        {
            DateTime repliedEmailSendOn = _relatedEmailBusiness.GetRelatedEmailSendOn(sendBoxEmailID);
            if (repliedEmailSendOn.Equals(DateTime.MinValue))
            {
                return;
            }

            PointRules pointRules = new PointRules();
            // 说明是回复的邮件
            if (_relatedEmailBusiness.IsRepliedEmail(sendBoxEmailID,
                inBoxRelatedEmail.SendEmailAddress,
                inBoxRelatedEmail.SendName))
            {
                // 然后根据上下两封邮件的发送时间差计算
                DateTime currentReplyEmailTime = inBoxRelatedEmail.SendOnTime;

                TimeSpan sendEmailDiffReplyEmailTime =
                    currentReplyEmailTime.Subtract(repliedEmailSendOn);

                //SendEmailDiffReplied < 4 Hours：+5
                //4 hours<=SendEmailDiffReplied < 8 hours：+4
                //8 hours<=SendEmailDiffReplied < 24 hours：+3

                if (sendEmailDiffReplyEmailTime.TotalHours <= 4)
                {
                    pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                        PointRules.PointRulesTypes.ReplyEmailSendBoxInOneToFourHours);
                }
                else if (sendEmailDiffReplyEmailTime.TotalHours <= 8)
                {
                    pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                        PointRules.PointRulesTypes.ReplyEmailSendBoxInFourToEightHours);
                }
                else if (sendEmailDiffReplyEmailTime.TotalHours <= 24)
                {
                    pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                        PointRules.PointRulesTypes.ReplyEmailSendBoxInEightHoursToADay);
                }
            }
            else
            {
                pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                    PointRules.PointRulesTypes.PostReplyEmail);
            }

            if (pointRules.RulesID == 0)
                return;

            _scoringStatisticianBusiness.DoExtraPointsOfReplyOrFowarEmail(inBoxRelatedEmail.SendEmailAddress,
                inBoxRelatedEmail.EmailID,
                sendBoxEmailID,
                pointRules);
        }

        public void ScoreingReplyForwardSendBox(RelatedEmail sendBoxEmail, int inBoxEmailID)
        {
            DateTime repliedEmailSendOn;
            Recipient sender = _relatedEmailBusiness.GetRelatedEmailSender(inBoxEmailID, 
                out repliedEmailSendOn);

            if (repliedEmailSendOn.Equals(DateTime.MinValue))
            {
                return;
            }

            PointRules pointRules = new PointRules();

            // 说明是回复的邮件
            if (sendBoxEmail.Recipents != null
                && sendBoxEmail.Recipents.Contains(sender))
            {
                DateTime currentReplyEmailTime = sendBoxEmail.SendOnTime;

                TimeSpan sendEmailDiffReplyEmailTime =
                    currentReplyEmailTime.Subtract(repliedEmailSendOn);

                //SendEmailDiffReplied < 4 Hours：+5
                //4 hours<=SendEmailDiffReplied < 8 hours：+4
                //8 hours<=SendEmailDiffReplied < 24 hours：+3

                if (sendEmailDiffReplyEmailTime.TotalHours <= 4)
                {
                    pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                        PointRules.PointRulesTypes.ReplyEmailSendBoxInOneToFourHours);
                }
                else if (sendEmailDiffReplyEmailTime.TotalHours <= 8)
                {
                    pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                        PointRules.PointRulesTypes.ReplyEmailSendBoxInFourToEightHours);
                }
                else if (sendEmailDiffReplyEmailTime.TotalHours <= 24)
                {
                    pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                        PointRules.PointRulesTypes.ReplyEmailSendBoxInEightHoursToADay);
                }
            }
            else
            {
                pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                    PointRules.PointRulesTypes.PostReplyEmail);
            }

            if (pointRules.RulesID == 0)
                return;

            _scoringStatisticianBusiness.
                DoExtraPointsOfReplyOrFowarEmail(sender.EmailAddress,
                inBoxEmailID,
                sendBoxEmail.EmailID,
                pointRules);
        }
        //==============================================  for EmailAssociation Update!!! end

        /// <summary>
        /// 4、打开email属性窗口或读email读的人+10 （归便类为查看的行为，可自定义了）
        /// </summary>
        public void ScoreingReadEmail(RelatedEmail relatedEmail)
        {
            // 有些邮件的打开，打开email的人+10，网络质量分+10	 
            if (relatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.Inbox)
            {
                PointRules pointRules = ScoringRulesBusiness.EmailsPointRules.GetPointRules(
                    PointRules.PointRulesTypes.OpenEmailWindows);

                if (pointRules.RulesID == 0)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(relatedEmail.SendEmailAddress))
                {
                    _scoringStatisticianBusiness.DoExtraPointsOfEmailAddress(relatedEmail.EmailID,
                        relatedEmail.SendEmailAddress,
                        pointRules);
                }
            }
        }

        public void ScoringDeleteEmail(RelatedEmail relatedEmail)
        {
        }

        public void ScorigMoveEmail(RelatedEmail relatedEmail)
        {
        }

        private static log4net.ILog _log = null;
        private ScoringStatisticianBusiness _scoringStatisticianBusiness;
        private RelatedEmailBusines _relatedEmailBusiness;
        private PointRules _receivedPointRules;
        private PointRules _sendPointRules;
    }
}
