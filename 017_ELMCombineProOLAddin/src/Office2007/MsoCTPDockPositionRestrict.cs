/*
 * Limits on how a task pane's docking may change, numbered zero through three.
 */
namespace ELMCombineProOLAddin.Office2007
{
	public enum MsoCTPDockPositionRestrict
	{
		msoCTPDockPositionRestrictNone = 0,
		msoCTPDockPositionRestrictNoChange = 1,
		msoCTPDockPositionRestrictNoHorizontal = 2,
		msoCTPDockPositionRestrictNoVertical = 3,
	}
}
