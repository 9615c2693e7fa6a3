/*
 * Declares a handler signature that passes only the sender, with no event data.
 */
namespace GarneVo.ControlsLib.ConversationBrowser
{
    #region delegate
    public delegate void EventRequestOpenConversation(object sender);
	#endregion
}
