/*
 * Empty marker for a delete-all request; unlike its siblings it does not derive from EventArgs.
 */
namespace GarneVo.ControlsLib.GridControls
{
    public class RequestDelAllRelatedEmailEventArgs
    {
        public RequestDelAllRelatedEmailEventArgs()
        {
        }
    }
}
