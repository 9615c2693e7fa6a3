namespace EasyMailTrimmerOLAddin.Common
{
    /// <summary>
    /// Enumerations Class
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Enums()
        {

        }

        /// <summary>
        /// Used for produce mode
        /// </summary>
        public enum ViewCombineMode
        {
            /// <summary>
            /// Explicit values keep stored or compared numbers fixed if members are reordered.
            /// </summary>
            Full = 0,
            Condense = 1
        }
	}
}
