/*
 * Reads and edits the point value attached to each scoring event in EmailAddrPointDef. It also
 * recomputes each contact's Score in ContactEmail as the sum of the points of the events recorded
 * for that contact in EmailAddrPoint. Rule rows are either returned raw as a DataTable or mapped
 * into PointRules objects whose type is derived from the event id. UpdateContactItemScore reads
 * the totals first and only then resets and rewrites the scores.
 */
using System;
using System.Data;
using System.Data.Common;
using GarneVo.DataOperator;
using GarneVo.DataSource;

namespace GarneVo.Business
{
    public class ScoringRulesBusiness
    {
        private IDataBaseOperator _iELMDBOperator;

        public ScoringRulesBusiness(IDataBaseOperator iELMDBOperator)
        {
            this._iELMDBOperator = iELMDBOperator;
        }

        /// <summary>
        /// Static, so one collection is shared by every instance; nothing in this class assigns it.
        /// </summary>
        public static PointRulesCollection EmailsPointRules;

        /// <summary>
        /// Maps each EmailAddrPointDef row to a PointRules; a null or empty table gives an empty
        /// collection.
        /// </summary>
        public PointRulesCollection GetScoringRules()
        {
            PointRulesCollection pointRulesCollection = new PointRulesCollection();
            string sql = "SELECT EventId, EventName, EventDesc, Point, UpdDate from EmailAddrPointDef";
            DataTable dt = this._iELMDBOperator.GetDataTable(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow item in dt.Rows)
                {
                    PointRules rules = transformDataRowToPointRules(item);
                    pointRulesCollection.Add(rules);
                }

            }
            return pointRulesCollection;
        }

        /// <summary>
        /// Return datatable about  communication credit rule 
        /// EventId, EventName,Score
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetPowerQueueScoringRules()
        {
            string sql = "SELECT * FROM EmailAddrPointDef";
            return this._iELMDBOperator.GetDataTable(sql);
        }

        /// <summary>
        /// update Communication credit
        /// </summary>
        /// <param name="eventID">eventID</param>
        /// <param name="point">point</param>
        /// <returns></returns>
        public bool UpdatePowerQueueScoringRule(int eventID, int point)
        {
            // True means only that ExecuteSql did not throw; the number of rows changed is not
            // checked, so an unknown EventId also returns true. Any exception gives false.
            try
            {
                string sql =
                    "Update EmailAddrPointDef Set point=@Point WHERE (EventId = @EventId)";
                DbParameter[] sqlparas ={
                              SqlLiteDataOperator.MakeSQLiteParameter("@Point",DbType.Int32,point),
                              SqlLiteDataOperator.MakeSQLiteParameter("@EventId",DbType.Int32,eventID)

                };

                this._iELMDBOperator.ExecuteSql(sql, sqlparas);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Totals come from joining each recorded event to its current point value; for example, a
        /// contact with events worth 5 and 10 gets 15. Any exception is caught and discarded, so
        /// the method returns normally either way.
        /// </summary>
        public void UpdateContactItemScore()
        {
            try
            {
                string sql =
                    "select ContactEmailID,sum(B.Point) score from EmailAddrPoint A ,EmailAddrPointDef B on A.EventId = B.EventId group by ContactEmailID";

                DataTable dt = this._iELMDBOperator.GetDataTable(sql);
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    // All scores are zeroed before the totals are written, so contacts with no
                    // recorded events end at 0. The reset runs only when at least one total
                    // exists; otherwise existing scores stay as they are.
                    sql =
                        "update ContactEmail set score=@score";
                    DbParameter[] sqlparas ={
                               SqlLiteDataOperator.MakeSQLiteParameter("@score",DbType.Int32,0)

                };

                    this._iELMDBOperator.ExecuteSql(sql, sqlparas);

                    foreach (DataRow item in dt.Rows)
                    {
                        int ContactEmailID = Convert.ToInt32(item["ContactEmailID"] == DBNull.Value ? 0 : item["ContactEmailID"]);
                        int score = Convert.ToInt32(item["score"] == DBNull.Value ? 0 : item["score"]);

                        // Rows whose ContactEmailID is null or zero are skipped, since the
                        // conversion above turns null into 0.
                        if (ContactEmailID == 0) continue;
                        sql =
                        "update ContactEmail set score= @score where ContactEmailID= @ContactEmailID";
                        DbParameter[] sqlparas1 ={
                               SqlLiteDataOperator.MakeSQLiteParameter("@score",DbType.Int32,score),
                                SqlLiteDataOperator.MakeSQLiteParameter("@ContactEmailID",DbType.Int32,ContactEmailID)

                            };

                        this._iELMDBOperator.ExecuteSql(sql, sqlparas1);
                    }
                    
                }
            }
            catch (Exception)
            {

            }


        }

        public void ModiPoint(int eventID, int point)
        {

        }

        public void   RecalculatedContactItemScore()
        {
         
        }

        private PointRules transformDataRowToPointRules(DataRow row)
        {
            PointRules pointRules = new PointRules();
            pointRules.RulesID = DataUtils.TransformDBValueToIntger(row["EventId"]);
            pointRules.RulesName = DataUtils.TransformDBValueToString(row["EventName"]);
            pointRules.Desc = DataUtils.TransformDBValueToString(row["EventDesc"]);
            pointRules.Scorel = DataUtils.TransformDBValueToIntger(row["Point"]);
            // Enum.Parse on the numeric id string returns the enum value with that number, for
            // example EventId 3 parses to PointRulesTypes value 3, even when no member is defined
            // for it.
            pointRules.PointRulesType = (GarneVo.DataSource.PointRules.PointRulesTypes)Enum.Parse(typeof(GarneVo.DataSource.PointRules.PointRulesTypes), pointRules.RulesID.ToString(), true);

            return pointRules;
        }

      
    }
}
