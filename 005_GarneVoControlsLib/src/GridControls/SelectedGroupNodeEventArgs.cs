/*
 * Event data holding a RelatedEmailAdvTreeGrid group; the property is internal, so only this
 * assembly can read or set it, and no constructor fills it.
 */
using System;

namespace GarneVo.ControlsLib.GridControls
{
    public class SelectedGroupNodeEventArgs : EventArgs
    {
        #region Properties

        private RelatedEmailAdvTreeGrid.RelatedEmailGridGroup _group;
        internal RelatedEmailAdvTreeGrid.RelatedEmailGridGroup Group
        {
            get { return _group; }
            set { _group = value; }
        }

        #endregion
    }
}
