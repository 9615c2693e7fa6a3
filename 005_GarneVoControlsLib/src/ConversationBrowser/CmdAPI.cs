namespace GarneVo.ControlsLib.ConversationBrowser
{
}
