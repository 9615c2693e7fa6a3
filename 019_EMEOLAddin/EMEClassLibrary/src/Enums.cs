namespace EMEClassLibrary
{
    /// <summary>
    /// The add-in calls the engine in two generations of names: Create/Append/AppendCombined from
    /// the explorer menus and emExport/emAppend from an open mail; each old name equals its new one.
    /// </summary>
    public class Enums
    {
        public enum ExportMode
        {
            Create,
            Append,
            AppendCombined,
            emExport = Create,
            emAppend = Append
        }

        /// <summary>ReadEmail takes only the read mails of a folder (the combined conversations).</summary>
        public enum EmailType
        {
            Normal,
            ReadEmail
        }
    }
}
