using System.Data;
using System.Data.Common;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using SbmLib;

namespace GarneVo.Business
{
    /// <summary>
    /// Contact scores and queue counts of the older in-process analysis (002's
    /// RdoMailPointsStatistics) on the working database: scores and the reply log through
    /// ScoringStatisticianBusiness, queue and member counts through CustomQueueSatusBusines. The
    /// overloads with the engine are the form the analysis calls when it holds one; the writes go
    /// through the database connection all the same.
    /// </summary>
    public class QueueBusiness
    {
        private IDataBaseOperator _iELMDBOperator;
        private ScoringStatisticianBusiness _scoringStatisticianBusiness;
        private CustomQueueSatusBusines _queueSatusBusines;

        public QueueBusiness()
        {
            _iELMDBOperator = Properties.Settings.Default.ELMDBOperator;
            _scoringStatisticianBusiness = new ScoringStatisticianBusiness(_iELMDBOperator);
            _queueSatusBusines = new CustomQueueSatusBusines(_iELMDBOperator);
            ScoringRulesBusiness.EmailsPointRules = new ScoringRulesBusiness(_iELMDBOperator).GetScoringRules();
        }

        /// <summary>The scoring rules of the working database, read when a QueueBusiness is made.</summary>
        public static PointRulesCollection EmailsPointRules
        {
            get { return ScoringRulesBusiness.EmailsPointRules; }
        }

        /// <summary>Whether the caller lets the writes run in the background; they run at once here.</summary>
        public bool IsUsedAsync { get; set; }

        public void ScoreingEmailAddress(int emailID, string emailAddress, PointRules pointRules)
        {
            _scoringStatisticianBusiness.DoExtraPointsOfEmailAddress(emailID, emailAddress, pointRules);
        }

        public void ScoreingEmailAddress(int emailID, string emailAddress, PointRules pointRules, CSbmApiClass elmEngine)
        {
            ScoreingEmailAddress(emailID, emailAddress, pointRules);
        }

        /// <summary>
        /// Adds a mail (and an unread one) to the counts of the queue members whose text is this
        /// address or domain, and to their queues.
        /// </summary>
        public void UpdateQueueAndQueueMemberState(string memberText, System.DateTime sendOn, int emailsCount, int unreadCount)
        {
            foreach (CustomQueueMember member in _queueSatusBusines.GetQueueMembers(memberText))
            {
                if (string.Equals(member.MemberText, memberText, System.StringComparison.OrdinalIgnoreCase))
                {
                    _queueSatusBusines.UpdateQueueAndQueueMemberState(member.QueueID, member.MemberID, emailsCount, unreadCount);
                }
            }
        }

        public void UpdateQueueAndQueueMemberState(string memberText, System.DateTime sendOn, int emailsCount, int unreadCount, CSbmApiClass elmEngine)
        {
            UpdateQueueAndQueueMemberState(memberText, sendOn, emailsCount, unreadCount);
        }

        /// <summary>
        /// Scores a reply or forward: the two mails are a received mail and the one sent on it, in
        /// either order; the received mail's sender gets the rule's points and the pair is logged.
        /// </summary>
        public void ScoreingReplyFowarEmail(int emailID, int otherEmailID, PointRules pointRules)
        {
            DataTable received = _iELMDBOperator.GetDataTable("SELECT EmailID, FromAddress FROM Email WHERE EmailID IN (@EmailID, @OtherEmailID) AND EmailType = 0",
                new DbParameter[] {
                    SqlLiteDataOperator.MakeSQLiteParameter("@EmailID", DbType.Int32, emailID),
                    SqlLiteDataOperator.MakeSQLiteParameter("@OtherEmailID", DbType.Int32, otherEmailID) });
            if (received == null || received.Rows.Count == 0)
            {
                return;
            }
            int receivedEmailID = received.Rows[0]["EmailID"].TransformDBValueToIntger();
            _scoringStatisticianBusiness.DoExtraPointsOfReplyOrFowarEmail(received.Rows[0]["FromAddress"].TransformDBValueToString(),
                receivedEmailID, receivedEmailID == emailID ? otherEmailID : emailID, pointRules);
        }

        public void ScoreingReplyFowarEmail(int emailID, int otherEmailID, PointRules pointRules, CSbmApiClass elmEngine)
        {
            ScoreingReplyFowarEmail(emailID, otherEmailID, pointRules);
        }
    }
}
