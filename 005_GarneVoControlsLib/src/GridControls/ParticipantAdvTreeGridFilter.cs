/*
 * Filters a ParticipantAdvTreeGrid by name or address. Each call clears the grid's participants,
 * then reloads all of them for an empty term or loads only the fuzzy matches otherwise.
 */
using GarneVo.DataSource;

namespace GarneVo.ControlsLib.GridControls
{
    /// <summary>
    /// ParticipantAdvTreeGrid的模糊查询管理类
    /// </summary>
    public class ParticipantAdvTreeGridFilter
    {
        /// <summary>
        /// The grid whose participants each FilterWithName call clears and refills.
        /// </summary>
        private ParticipantAdvTreeGrid _participantAdvTreeGrid = null;

        /// <summary>
        /// ParticipantAdvTreeGrid的模糊查询管理类构造函数
        /// </summary>
        /// <param name="participantAdvTreeGrid"></param>
        public ParticipantAdvTreeGridFilter(ParticipantAdvTreeGrid participantAdvTreeGrid)
        {
            _participantAdvTreeGrid = participantAdvTreeGrid;
        }
    
        /// <summary>
        /// 加载所有满足姓名和邮件地址检索条件的与会人信息
        /// </summary>
        /// <param name="nameOrAddress">姓名或邮件地址</param>
        public void FilterWithName(string nameOrAddress)
        {
            // 清空内存中的Adv列表及底层DataNode列表中所有与会人数据
            _participantAdvTreeGrid.ClearParticipants();

            // 如果为空
            if (string.IsNullOrEmpty(nameOrAddress))
            {
                // 重新加载
                _participantAdvTreeGrid.LoadParticipants();
            }
            else
            {
                // 模糊查询
                ParticipantCollection participantCollection = _participantAdvTreeGrid.RealParticipants.FuzzyFindParticipantsWithNameOrAddress(nameOrAddress, nameOrAddress);
                // 加载选中的与会人到AdvTree
                if (_participantAdvTreeGrid.AemSynopsisVisible)
                {
                    // The loader is chosen by the grid's AemSynopsisVisible flag; the same input
                    // string was passed as both arguments of the fuzzy search.
                    _participantAdvTreeGrid.LoadFilterParticipants(participantCollection);
                }
                else
                {
                    _participantAdvTreeGrid.LoadParticipants(participantCollection);
                }

            }
        }
    }
}
