using System.Runtime.InteropServices;

namespace ELMCombineProOLAddin.Office2007
{
	/// <summary>
	/// The coclass interface that ICTPFactory.CreateCTP hands back: the task pane itself.
	/// </summary>
	[Guid("000C033B-0000-0000-C000-000000000046")]
	[ComImport]
	public interface CustomTaskPane : _CustomTaskPane
	{
	}
}
