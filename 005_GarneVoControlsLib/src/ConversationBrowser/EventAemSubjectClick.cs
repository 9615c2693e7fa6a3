/*
 * Defines the argument object and delegate for an AEM subject click; the clicked AEM and the
 * chosen action ID are readonly, so they are fixed once constructed.
 */
namespace GarneVo.ControlsLib.ConversationBrowser
{
    #region AemSubjectClickEventArgs
    public class AemSubjectClickEventArgs : System.EventArgs
    {
        public readonly GarneVo.DataSource.AEM Aem;
        public readonly CustomBrowser.ActionID ActionId;
        public AemSubjectClickEventArgs(GarneVo.DataSource.AEM aem, CustomBrowser.ActionID actionId)
        {
            this.Aem = aem;
            this.ActionId = actionId;
        }
    }
    #endregion
    public delegate void EventAemSubjectClick(object sender, AemSubjectClickEventArgs e);
}
