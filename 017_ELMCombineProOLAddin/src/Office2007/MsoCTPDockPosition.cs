/*
 * Dock positions for a task pane, numbered zero through four.
 */
namespace ELMCombineProOLAddin.Office2007
{
	public enum MsoCTPDockPosition
	{
		msoCTPDockPositionLeft = 0,
		msoCTPDockPositionTop = 1,
		msoCTPDockPositionRight = 2,
		msoCTPDockPositionBottom = 3,
		msoCTPDockPositionFloating = 4,
	}
}
