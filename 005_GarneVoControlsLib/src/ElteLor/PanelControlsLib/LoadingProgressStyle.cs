/*
 * Choice between a line and a circle style of loading progress indicator.
 */
using System.Windows.Forms;
using GarneVo.Utils;
using GarneVo.DataSource;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;



namespace ElteLor.PanelControlsLib
{
	public enum LoadingProgressStyle
	{
		Line,
		Circle
	}
}
