// The command that travels over the channel between the add-in (015) and the service (016, 018).
namespace EvveNex.Command
{
    public enum CommondTypes { Request, Response }

    /// <summary>One parsed command: its code (RQ.. / RP..), kind, description and parameters.</summary>
    public class CommondStructure
    {
        public string Code { get; set; }
        public CommondTypes CommondType { get; set; }
        public string Description { get; set; }
        public object CommondParas { get; set; }
    }
}
