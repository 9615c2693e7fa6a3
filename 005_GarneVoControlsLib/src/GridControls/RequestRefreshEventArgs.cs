/*
 * Holds no data; the type alone signals a request to refresh.
 */
using System;

namespace GarneVo.ControlsLib.GridControls
{
    public class RequestRefreshEventArgs : EventArgs
    {
        #region Functions

        public RequestRefreshEventArgs()
        {
        }

        #endregion
    }
}
