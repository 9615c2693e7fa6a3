/*
 * Reply request for one email named by entry and store ID, with a flag for replying to all.
 */
namespace GarneVo.ControlsLib.GridControls
{
    public class RequestReplyRelatedEmailEventArgs : AdvTreeGridSingleEmailEventArgs
    {
        #region Properties

        /// <summary>
        /// Defaults to false; the constructor does not set it.
        /// </summary>
        private bool _isReplyAll; 
        public bool IsReplyAll
        {
            get { return _isReplyAll; }
            set { _isReplyAll = value; }
        }

        #endregion

        public RequestReplyRelatedEmailEventArgs(string entryID, string storeID)
            : base(entryID,storeID)
        {
        }
    }
}
