/*
 * Declares two enums whose members carry explicit values, counting up from zero without gaps.
 */
namespace GarneVo.ControlsLib.ConversationBrowser
{
    /// <summary>
    /// Values run from 0 to 10; casting any other integer to this type still succeeds but matches
    /// no member.
    /// </summary>
    public enum EmailImageTypes
    {
        Send = 0,
        InBox = 1,
        Originality = 2,
        NotAnalyze = 3,
        Conversation = 4,
        Foward = 5,
        Reply = 6,
        // The names 009 sets on the conversation browsers.
        None = 7,
        Read = 8,
        ReadComment = 9,
        Forward = 10
    }

    public enum PanelTitleColorTypes
    {
        Green = 0,
        Grav = 1
    }
}
