/*
 * Sender-only handler signature, with no argument object.
 */
namespace GarneVo.ControlsLib.ConversationBrowser
{
	#region delegate
	public delegate void EventRequestDelConversation(object sender);
	#endregion
}
