/*
 * Filters the rows of an AttachmentAdvTreeGrid by sender, file name or received-date range. Filter
 * dispatches on a FilterTypes value to one of three methods. Each method clears the grid, reloads
 * it in full or with a subset queried from RealAttachments, and then re-marks ActiveAttachments,
 * except for the All date range. Every query starts from RealAttachments, not the rows on screen,
 * so a new filter replaces the previous one instead of narrowing it.
 */
using System;

namespace GarneVo.ControlsLib.GridControls
{
    /// <summary>
    /// 关联邮件列表过滤器
    /// </summary>
    public class AttachmentAdvTreeGridFilter
    {
        /// <summary>
        /// Normal has no case in Filter, so passing it only records the type and leaves the grid
        /// untouched.
        /// </summary>
        public enum FilterTypes
        {
            Normal,
            Sender,
            FileName,
            Received
        }
        /// <summary>
        /// Date windows for FilterWithReceived: All reloads everything, and each other member
        /// selects its own query on RealAttachments.
        /// </summary>
        public enum ReceivedDateTypes
        {
            All,
            LastOneWeek,
            LastTwoWeek,
            LastOneMonth,
            LastThreeMonth,
            LastOneYear
        }

        #region 字段

        /// <summary>
        /// Every filter method uses this grid without a null check, so the constructor must be
        /// given a non-null grid.
        /// </summary>
        private AttachmentAdvTreeGrid _attachmentAdvTreeGrid;

        private FilterTypes _filterType;

        #endregion

        #region 属性

        /// <summary>
        /// 过滤类型
        /// </summary>
        public FilterTypes FilterType
        {
            get { return _filterType; }
            set { _filterType = value; }
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public AttachmentAdvTreeGridFilter(AttachmentAdvTreeGrid attachmentAdvTreeGrid)
        {
            _attachmentAdvTreeGrid = attachmentAdvTreeGrid;
        }
        /// <summary>
        /// 过滤
        /// </summary>
        public void Filter(FilterTypes filterType, object value)
        {
            // The type is stored before dispatch, so FilterType reports the last requested filter,
            // including Normal.
            _filterType = filterType;

            switch (_filterType)
            {
                case FilterTypes.Sender:

                    // Convert.ToString turns a null value into an empty string, which
                    // FilterWithSender treats as no filter, so it reloads everything.
                    string senderName = Convert.ToString(value);
                    this.FilterWithSender(senderName);
                    break;
                case FilterTypes.FileName:
                    string fileName = Convert.ToString(value);
                    this.FilterWithFileName(fileName);
                    break;
                case FilterTypes.Received:
                    // value must box a ReceivedDateTypes or its underlying int; any other type
                    // makes the unboxing cast throw InvalidCastException, and null throws
                    // NullReferenceException.
                    ReceivedDateTypes dateType = (ReceivedDateTypes)value;
                    this.FilterWithReceived(dateType);
                    break;
            }
        }
        /// <summary>
        /// 使用查询邮箱名进行过滤
        /// </summary>
        /// <param name="senderName"></param>
        public void FilterWithSender(string senderName)
        {
            _attachmentAdvTreeGrid.ClearAttachments();
            // A null or empty name means no filter, and LoadAttachments() with no argument reloads
            // the grid in full.
            if (String.IsNullOrEmpty(senderName))
            {
                _attachmentAdvTreeGrid.LoadAttachments();
            }
            else
            {
                GarneVo.DataSource.AttachmentCollection attachs =
                    _attachmentAdvTreeGrid.RealAttachments.FuzzyFindAttachmentsWithSender(senderName);
                _attachmentAdvTreeGrid.LoadAttachments(attachs);
            }
            // Re-marking follows the reload on both branches, so the active attachments are marked
            // again among the newly loaded rows.
            _attachmentAdvTreeGrid.MarkActiveAttachment(_attachmentAdvTreeGrid.ActiveAttachments);
        }

        /// <summary>
        /// 根据文件名进行过滤
        /// </summary>
        /// <param name="fileName"></param>
        public void FilterWithFileName(string fileName)
        {
            _attachmentAdvTreeGrid.ClearAttachments();
            // As in the sender filter, a null or empty name reloads the full set.
            if (String.IsNullOrEmpty(fileName))
            {
                _attachmentAdvTreeGrid.LoadAttachments();
            }
            else
            {

                GarneVo.DataSource.AttachmentCollection attachs =
                    _attachmentAdvTreeGrid.RealAttachments.FuzzyFindAttachmentsWithFileName(fileName);
                _attachmentAdvTreeGrid.LoadAttachments(attachs);
            }
            _attachmentAdvTreeGrid.MarkActiveAttachment(_attachmentAdvTreeGrid.ActiveAttachments);
        }

        /// <summary>
        /// 根据日期对文件进行过滤
        /// </summary>
        /// <param name="dateType"></param>
        public void FilterWithReceived(ReceivedDateTypes dateType)
        {
            // Starts as null; each date case other than All assigns it before the shared load
            // below.
            GarneVo.DataSource.AttachmentCollection attachs = null;

            _attachmentAdvTreeGrid.ClearAttachments();
            switch (dateType)
            {

                // All reloads everything and returns at once, so unlike the other ranges it skips
                // MarkActiveAttachment.
                case ReceivedDateTypes.All:
                    _attachmentAdvTreeGrid.LoadAttachments();
                    return;

                case ReceivedDateTypes.LastOneWeek:
                    attachs =
                        _attachmentAdvTreeGrid.RealAttachments.FindAttachmentsOfLastOneWeek();
                    break;
                case ReceivedDateTypes.LastTwoWeek:
                    attachs =
                        _attachmentAdvTreeGrid.RealAttachments.FindAttachmentsOfLastTwoWeek();
                    break;
                case ReceivedDateTypes.LastOneMonth:
                    attachs =
                       _attachmentAdvTreeGrid.RealAttachments.FindAttachmentOfLastOneMonth();
                    break;
                case ReceivedDateTypes.LastThreeMonth:
                    attachs =
                        _attachmentAdvTreeGrid.RealAttachments.FindAttachmentsOfLastThreeMonth();
                    break;
                case ReceivedDateTypes.LastOneYear:
                    attachs =
                         _attachmentAdvTreeGrid.RealAttachments.FindAttachmentsOfLastYear();
                    break;
            }
            // Shared by every range except All: load the queried subset, then mark the active
            // attachments.
            _attachmentAdvTreeGrid.LoadAttachments(attachs);
            _attachmentAdvTreeGrid.MarkActiveAttachment(_attachmentAdvTreeGrid.ActiveAttachments);
        }
    }
}
