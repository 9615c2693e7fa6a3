/*
 * Awards points to email addresses through QueueBusiness, using point rules looked up for each
 * kind of event: the email itself, a reply match within its conversation, or a read. One
 * constructor takes a CSbmApi engine; when it is set, every QueueBusiness call uses the overload
 * that carries the engine, and otherwise the plain overload is used. In ScoreingEmail, a SENDTYPE
 * email scores its sender address and updates queue state for that address and its domain, while a
 * RECEIVEDTYPE email scores each recipient address. ScoreingReplyForwardEmail pairs emails that
 * share a conversation index and picks a rule from the hours between them. ScoreingReadEmail
 * scores the sender of a SENDTYPE email with the READED rule.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SbmLib;

using GarneVo.Utils;
using GarneVo.Business;
using GarneVo.DataSource;
using EvveNex.AnalyzeService;

namespace GarneVo.AnalyzeMail
{
    public class RdoMailPointsStatistics
    {
        private QueueBusiness _queueBusines;
        private ConversationBusiness _conversationBusines;

        /// <summary>
        /// Null when the parameterless constructor was used. Each scoring method checks it to
        /// choose between the QueueBusiness overloads with and without the engine.
        /// </summary>
        private CSbmApiClass _elmEngine;

        /// <summary>
        /// The cast throws InvalidCastException if the object passed in is not a CSbmApiClass.
        /// </summary>
        public RdoMailPointsStatistics(CSbmApi elmEngine)
        {
            _queueBusines = new QueueBusiness();
            // Both constructors turn IsUsedAsync on, and SetQueueBusinessIsAsync is the only
            // member here that changes it afterwards.
            _queueBusines.IsUsedAsync = true;

            _conversationBusines = new ConversationBusiness();
            _elmEngine = (CSbmApiClass)elmEngine;
        }

        public RdoMailPointsStatistics()
        {
            _queueBusines = new QueueBusiness();
            _queueBusines.IsUsedAsync = true;

            _conversationBusines = new ConversationBusiness();
        }
        public void SetQueueBusinessIsAsync(bool value)
        {
            if (_queueBusines != null)
            {
                _queueBusines.IsUsedAsync = value;
            }
        }

        #region Scoreing Email

        /// <summary>
        /// Scoreing Email
        /// </summary>
        /// <param name="relatedEmail"></param>
        public void ScoreingEmail(RelatedEmail relatedEmail)
        {
            try
            {
                switch (relatedEmail.relatedEmailType)
                {
                    case RelatedEmail.EmailStoreTypes.SENDTYPE:
                        // The rule is fetched before the address check and is passed to
                        // ScoreingEmailAddress as it is.
                        PointRules fromRule = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.SENDED_EMAIL);
                        if (!string.IsNullOrEmpty(relatedEmail.SendEmailAddress))
                        {
                            if (_elmEngine == null)
                            {
                                _queueBusines.ScoreingEmailAddress(relatedEmail.EmailID, relatedEmail.SendEmailAddress, fromRule);
                                // The third argument is always 1 and the fourth is the unread flag
                                // as a number: 1 for an unread email, 0 for a read one.
                                _queueBusines.UpdateQueueAndQueueMemberState(relatedEmail.SendEmailAddress, relatedEmail.SendOnTime,
                                    1, relatedEmail.IsUnRead ? 1 : 0);
                            }
                            else
                            {
                                _queueBusines.ScoreingEmailAddress(relatedEmail.EmailID, relatedEmail.SendEmailAddress, fromRule, _elmEngine);
                                _queueBusines.UpdateQueueAndQueueMemberState(relatedEmail.SendEmailAddress, relatedEmail.SendOnTime,
                                    1, relatedEmail.IsUnRead ? 1 : 0, _elmEngine);
                            }

                            // If no domain can be taken from the address, the break skips the
                            // domain update, but the address has already been scored and updated
                            // above.
                            string domain = ProjectUtils.GetEmailAddressDomain(relatedEmail.SendEmailAddress);
                            if (string.IsNullOrEmpty(domain))
                            {
                                break;
                            }

                            if (_elmEngine == null)
                            {
                                // Repeats the queue update with the domain as the key, so one
                                // email counts toward both its address and its domain.
                                _queueBusines.UpdateQueueAndQueueMemberState(domain, relatedEmail.SendOnTime, 1, relatedEmail.IsUnRead ? 1 : 0);
                            }
                            else
                            {
                                _queueBusines.UpdateQueueAndQueueMemberState(domain, relatedEmail.SendOnTime, 1, relatedEmail.IsUnRead ? 1 : 0, _elmEngine);
                            }
                        }
                        if (fromRule.RulesID == 0)
                        {
                            return;
                        }
                        break;
                    case RelatedEmail.EmailStoreTypes.RECEIVEDTYPE:
                        PointRules toRule = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.RECEIVED_EMAIL);
                        // With no recipients nothing is scored. Unlike the SENDTYPE branch, this
                        // branch makes no queue-state update.
                        if (relatedEmail.Recipents != null && relatedEmail.Recipents.Count > 0)
                        {
                            foreach (Recipient recipent in relatedEmail.Recipents)
                            {
                                if (!string.IsNullOrEmpty(recipent.EmailAddress))
                                {
                                    if (_elmEngine == null)
                                    {
                                        _queueBusines.ScoreingEmailAddress(relatedEmail.EmailID, recipent.EmailAddress, toRule);
                                    }
                                    else
                                    {
                                        _queueBusines.ScoreingEmailAddress(relatedEmail.EmailID, recipent.EmailAddress, toRule, _elmEngine);
                                    }
                                }
                            }
                        }
                        if (toRule.RulesID == 0)
                        {
                            return;
                        }
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                // Any failure is reported through Errors.Show and not rethrown, so the caller
                // continues.
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// Scoreing Reply Or Forward Email
        /// </summary>
        /// <param name="relatedEmail"></param>
        public void ScoreingReplyForwardEmail(RelatedEmail relatedEmail)
        {
            // Without a conversation index no email can be paired, so nothing is scored.
            if (string.IsNullOrEmpty(relatedEmail.ConversationIndex))
            {
                return;
            }

            PointRules rules = new PointRules();
            switch (relatedEmail.relatedEmailType)
            {
                case RelatedEmail.EmailStoreTypes.SENDTYPE:
                    try
                    {
                        // The IDs of the later replies to this email (their conversation index
                        // extends this one's). A null or empty list means there is nothing to score.
                        List<int> replyEmailIDs = EmailAssociativeDictionary.GetRepliedEmailIDWithConversationIndex(relatedEmail.ConversationIndex);
                        if (replyEmailIDs == null || replyEmailIDs.Count == 0)
                        {
                            break;
                        }

                        foreach (int replyEmailID in replyEmailIDs)
                        {
                            // This inner try reports a failure for one reply and lets the
                            // loop go on with the next ID.
                            try
                            {
                                // Rules are reset for each reply, so a rule matched for one reply
                                // never carries over to the next.
                                rules = new PointRules();
                                DateTime replyDateTime;
                                // Only the reply's date is used here; the returned sender is
                                // discarded. DateTime.MinValue is treated as "no date found", and
                                // that reply is skipped.
                                _conversationBusines.EmailBusines.GetRelatedEmailSender(replyEmailID, out replyDateTime);
                                if (replyDateTime == DateTime.MinValue)
                                {
                                    continue;
                                }

                                string name = relatedEmail.SendName;
                                string address = relatedEmail.SendEmailAddress;
                                // Builds this email's sender as a Recipient so it can be looked up
                                // among the reply's recipients. The match depends on how
                                // RecipentCollection.Contains compares Recipients.
                                Recipient sender = new Recipient();
                                sender.RpName = name;
                                sender.EmailAddress = address;

                                RecipentCollection replyRecipents = _conversationBusines.EmailBusines.GetRecipents(replyEmailID);
                                if (replyRecipents != null && replyRecipents.Count > 0 && replyRecipents.Contains(sender))
                                {
                                    DateTime receivedDateTime = relatedEmail.SendOnTime;
                                    // The gap runs from this email's SendOnTime to the reply's
                                    // date. For example, sent at 09:00 and replied at 15:00 gives
                                    // 6 hours, which selects REPLY_X_8HOURS. A negative gap is
                                    // also at most 4, so it takes the 4-hour rule. A gap over 24
                                    // hours matches no branch and leaves the fresh PointRules from
                                    // the top of the loop.
                                    TimeSpan timeSpan = replyDateTime.Subtract(receivedDateTime);
                                    if (timeSpan.TotalHours <= 4)
                                    {
                                        rules = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.REPLY_X_4HOURS);
                                    }
                                    else if (timeSpan.TotalHours <= 8)
                                    {
                                        rules = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.REPLY_X_8HOURS);
                                    }
                                    else if (timeSpan.TotalHours <= 24)
                                    {
                                        rules = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.REPLY_X_1DAYS);
                                    }
                                }
                                else
                                {
                                    // If the sender is not among the reply's recipients,
                                    // the 1-hour reply rule is used whatever the time difference.
                                    rules = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.REPLY_1HOURS);
                                }

                                // A RulesID of 0 means no rule applies, so this reply is skipped
                                // without scoring.
                                if (rules.RulesID == 0)
                                {
                                    continue;
                                }

                                if (_elmEngine == null)
                                {
                                    _queueBusines.ScoreingReplyFowarEmail(relatedEmail.EmailID, replyEmailID, rules);
                                }
                                else
                                {
                                    _queueBusines.ScoreingReplyFowarEmail(relatedEmail.EmailID, replyEmailID, rules, _elmEngine);
                                }
                            }
                            catch (Exception ex)
                            {
                                Errors.Show(ex);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Errors.Show(ex);
                    }

                    break;
                case RelatedEmail.EmailStoreTypes.RECEIVEDTYPE:
                    try
                    {
                        // Here the lookup goes the other way: it finds the single earlier email
                        // that this one answers, and -1 means none was found.
                        int receivedEmailID = EmailAssociativeDictionary.GetReplyEmailIDWithConversationIndex(relatedEmail.ConversationIndex);
                        if (receivedEmailID == -1)
                        {
                            break;
                        }

                        DateTime receiveDateTime;
                        Recipient receivedSender = _conversationBusines.EmailBusines.GetRelatedEmailSender(receivedEmailID, out receiveDateTime);
                        if (receiveDateTime == DateTime.MinValue)
                        {
                            break;
                        }

                        // Empty or null fields are set to string.Empty, so the Recipient built for
                        // the Contains check has no null name or address.
                        string name = string.IsNullOrEmpty(receivedSender.RpName) ? string.Empty : receivedSender.RpName;
                        string address = string.IsNullOrEmpty(receivedSender.EmailAddress) ? string.Empty : receivedSender.EmailAddress;
                        Recipient receivedRecipent = new Recipient();
                        receivedRecipent.RpName = name;
                        receivedRecipent.EmailAddress = address;

                        // Checks whether the earlier email's sender is among this email's
                        // recipients, which is the reverse of the SENDTYPE branch.
                        if (relatedEmail.Recipents != null && relatedEmail.Recipents.Contains(receivedRecipent))
                        {
                            DateTime replyDateTime = relatedEmail.SendOnTime;

                            // For example, an earlier email dated 08:00 answered at 10:30 gives
                            // 2.5 hours, which selects REPLY_X_4HOURS.
                            TimeSpan timeSpan = replyDateTime.Subtract(receiveDateTime);
                            if (timeSpan.TotalHours <= 4)
                            {
                                rules = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.REPLY_X_4HOURS);
                            }
                            else if (timeSpan.TotalHours <= 8)
                            {
                                rules = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.REPLY_X_8HOURS);
                            }
                            else if (timeSpan.TotalHours <= 24)
                            {
                                rules = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.REPLY_X_1DAYS);
                            }
                        }
                        else
                        {
                            rules = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.REPLY_1HOURS);
                        }

                        // Only one pair is scored in this branch, so a missing rule simply ends
                        // the method.
                        if (rules.RulesID == 0)
                        {
                            break;
                        }

                        if (_elmEngine == null)
                        {
                            // Records the pair as (this email, earlier email), the same argument
                            // order the SENDTYPE branch uses with the later reply.
                            _queueBusines.ScoreingReplyFowarEmail(relatedEmail.EmailID, receivedEmailID, rules);
                        }
                        else
                        {
                            _queueBusines.ScoreingReplyFowarEmail(relatedEmail.EmailID, receivedEmailID, rules, _elmEngine);
                        }
                    }
                    catch (Exception ex)
                    {
                        Errors.Show(ex);
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Scoreing Read Email
        /// </summary>
        /// <param name="relatedEmail"></param>
        public void ScoreingReadEmail(RelatedEmail relatedEmail)
        {
            // Only SENDTYPE emails are scored here. This method has no try/catch, so any exception
            // from QueueBusiness reaches the caller.
            if (relatedEmail.relatedEmailType == RelatedEmail.EmailStoreTypes.SENDTYPE)
            {
                PointRules fromRule = QueueBusiness.EmailsPointRules.GetPointRules(PointRules.PointRulesTypes.READED);
                if (!string.IsNullOrEmpty(relatedEmail.SendEmailAddress))
                {
                    if (_elmEngine == null)
                        _queueBusines.ScoreingEmailAddress(relatedEmail.EmailID, relatedEmail.SendEmailAddress, fromRule);
                    else
                        _queueBusines.ScoreingEmailAddress(relatedEmail.EmailID, relatedEmail.SendEmailAddress, fromRule, _elmEngine);
                }
            }
        }
        #endregion
    }
}
