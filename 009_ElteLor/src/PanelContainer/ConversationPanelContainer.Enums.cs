#region ReSharper warnings

// ReSharper disable EmptyGeneralCatchClause
// ReSharper disable ConvertToConstant.Local
// ReSharper disable RedundantDefaultFieldInitializer

#endregion
using System.Timers;
using System.Windows.Forms;

using ElteLor.UserControls;
using ElteLor.ConversationController;

using DevComponents.DotNetBar;
using Microsoft.Office.Interop.Outlook;
using GarneVo.Business;
using GarneVo.AnalyzeMail;

namespace ElteLor.PanelContainer
{
	internal partial class ConversationPanelContainer : UserControl, IConversationView
	{
		#region Enums

		/// <summary>
		/// Private, so usable only inside this partial class; with no explicit values, FromPerson
		/// is 0 through ShowAll at 4, in declared order.
		/// </summary>
		private enum SearchTypes
		{
			FromPerson,
			FromOrganization,
			ToPerson,
			ToOrganization,
			ShowAll
		}

		/// <summary>
		/// Public but nested in an internal class, so code outside this assembly cannot reach it;
		/// members take 0 to 5 in declared order.
		/// </summary>
		public enum RefreshConversationTypes
		{
			SwitchOutlookEmailType,
			NewEmailAnalyzedType,
			ViewMoreContentAndParticipantsType,
			DeletedRelatedEmailType,
			ComplatedCustomModeSetType,
			DeletedCustomModeType
		}

		#endregion
	}
}
