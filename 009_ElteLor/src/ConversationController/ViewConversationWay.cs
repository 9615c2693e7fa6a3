namespace ElteLor.ConversationController
{
    /// <summary>
    /// Ways a conversation can be shown: three icon sizes, a custom mode and the normal mail view.
    /// </summary>
    public enum ViewConversationWay
    {
        /// <summary>
        /// Large icons
        /// </summary>
        Largel,

        /// <summary>
        /// Medium icons
        /// </summary>
        Medium,

        /// <summary>
        /// Small icons
        /// </summary>
        Small,

        /// <summary>
        /// Custom Mode
        /// </summary>
        CustomMode,

        /// <summary>
        /// Normal Mode
        /// </summary>
        NormalEmail
    }
}
