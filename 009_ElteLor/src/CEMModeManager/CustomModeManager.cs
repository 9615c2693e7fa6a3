/*
 * Runs the dialogs that create, edit, delete and preview custom related-email modes, and passes
 * their outcomes on through three events. SetCustomMode loads the mode tied to an email's EntryID,
 * shows the set dialog, and then inserts or updates what the user entered. From that dialog the
 * user can open ViewCustomModes, which lists every stored mode and routes modify, delete and try
 * requests back to handlers here. Those handlers write their success flag into the args object
 * they receive and then forward that same object. The three business objects given to the
 * constructor are shared by every dialog opened here.
 */
using System;
using System.Windows.Forms;
using GarneVo.Business;
using GarneVo.DataSource;
using GarneVo.ComLib;
using GarneVo.Utils;

namespace ElteLor.CEMModeManager
{
	/// <summary>
	/// Custom mode manager
	/// </summary>
	public class CustomModeManager
	{
		#region Delegate and event

		// Set custom mode complated
		public delegate void EventSetCEMCustomModeComplated(object sender,CEMCustomMode newCEMCustomMode);
		public event EventSetCEMCustomModeComplated SetCEMCustomModeComplated;
		
		// Modi custom mode complated
		public delegate void EventModiCEMCustomModeComplated(object sender,CustomRelatedModeManage.EventModiCemCustomModeArgs e);
		public event EventModiCEMCustomModeComplated ModiCEMCustomModeComplated;

		// Del custom mode complated
		public delegate void EventDelCEMCustomModeComplated(object sender,CustomRelatedModeManage.EventDelCemCustomModeArgs e);
		public event EventDelCEMCustomModeComplated DelCEMCustomModeComplated;


		#endregion
		
		#region private member
		/// <summary>
		/// Set once in the constructor and handed to each dialog and business call below.
		/// </summary>
		ConversationBusiness _conversationBusines;
		CEMCustomModeBusines _cemCustomModeBusines;
		RdoMailManager _rdoMailManager;

		#endregion

		#region constructor
		public CustomModeManager(RdoMailManager rdoMailManager, CEMCustomModeBusines cemCustomModeBusines,ConversationBusiness conversationBusines)
		{
			_rdoMailManager = rdoMailManager;
			_cemCustomModeBusines = cemCustomModeBusines;
			_conversationBusines = conversationBusines;
		}

		#endregion

		#region public method
		public void SetCustomMode(RelatedEmail currentRelatedEmail)
		{
			try
			{
				// get current related mode
				CEMCustomMode currentCEMCustomMode = _cemCustomModeBusines.GetCustomRelatedMode(currentRelatedEmail.EntryID);
				// The dialog gets this manager and both business objects; its view and delete
				// requests are handled by the two private methods wired next.
				CustomRelatedModeSet frmCustomModeSet = new CustomRelatedModeSet(this,currentCEMCustomMode,currentRelatedEmail, _conversationBusines,_cemCustomModeBusines); 
				frmCustomModeSet.ViewCEMCustomModeManageRequested += new CustomRelatedModeSet.EventViewCEMCustomModeManageRequested(frmCustomModeSet_ViewCEMCustomModeManageRequested);
				frmCustomModeSet.DelCurrentCEMCustomModeRequested += new CustomRelatedModeSet.EventDelCurrentCEMCustomModeRequested(frmCustomModeSet_DelCurrentCEMCustomModeRequested);
				DialogResult result = frmCustomModeSet.ShowDialog();
			
				frmCustomModeSet.Dispose();
				// Lets pending window messages run after the dialog closes, before the save work
				// below.
				Application.DoEvents();
			
				if (result == DialogResult.OK)
				{
					CEMCustomMode newCEMCustomMode = frmCustomModeSet.CustomMode;
					bool succeed = false;
					// A null or empty condition ends the call with nothing saved and no event
					// raised.
					if (String.IsNullOrEmpty(newCEMCustomMode.Condition))
						return;
				
					// An ID of 0 marks a mode that is not stored yet, so it is inserted; any other
					// ID updates the existing record.
					if (newCEMCustomMode.CustomModelID == 0)
					{
						// Insert custom mode
						succeed = _cemCustomModeBusines.InsertCEMCustomMode(newCEMCustomMode);
					}
					else
					{
						// Modi current custom mode
						succeed = _cemCustomModeBusines.UpdateCEMCustomMode(newCEMCustomMode);
					}											
					if (succeed)
					{
						// The mode is reloaded by EntryID, so subscribers receive what
						// GetCustomRelatedMode returns after the save, not the dialog's object.
						currentCEMCustomMode = _cemCustomModeBusines.GetCustomRelatedMode(currentRelatedEmail.EntryID);
						if (this.SetCEMCustomModeComplated!=null)
						{
							SetCEMCustomModeComplated(this,currentCEMCustomMode);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Errors.Show(ex);
			}
		}

		/// <summary>
		/// Deletes the mode with e.ModeID when the set dialog asks. The result goes into
		/// e.IsDelSuccess, so the requesting dialog and DelCEMCustomModeComplated subscribers see
		/// the same args object.
		/// </summary>
		private void frmCustomModeSet_DelCurrentCEMCustomModeRequested(object sender, CustomRelatedModeManage.EventDelCemCustomModeArgs e)
		{
			try
			{
				e.IsDelSuccess = _cemCustomModeBusines.DelCEMCustomMode(e.ModeID);
				if (this.DelCEMCustomModeComplated != null)
				{
					this.DelCEMCustomModeComplated(this,e);
				}
			}
			catch(Exception ex)
			{
				Errors.Show(ex);
			}
		}

		private void frmCustomModeSet_ViewCEMCustomModeManageRequested(object sender, CEMCustomMode currentCEMCustomMode)
		{	
			this.ViewCustomModes(currentCEMCustomMode);
		}

		public void ModiCustomMode()
		{
			try 
			{
			}
			catch(Exception ex)
			{
				Errors.Show(ex);
			}
		}

		public void DelCustomMode()
		{
		}

		/// <summary>
		/// Loads all stored modes and shows them with currentCustomMode in a modal manage dialog.
		/// Its modify, delete and try requests are handled below while it stays open.
		/// </summary>
		public void ViewCustomModes(CEMCustomMode currentCustomMode)
		{
			try
			{
				CEMCustomModeCollection cemCustomModes = _cemCustomModeBusines.GetCustomRelatedModes(); 
				CustomRelatedModeManage frmCustomModeManage = new CustomRelatedModeManage(_rdoMailManager, currentCustomMode, cemCustomModes); 
				frmCustomModeManage.ModiCEMCustomModeRequested += new CustomRelatedModeManage.EventModiCEMCustomModeRequested(frmCustomModeManage_ModiCEMCustomModeRequested);
				frmCustomModeManage.DelCEMCustomModeRequested += new CustomRelatedModeManage.EventDelCEMCustomModeRequested(frmCustomModeManage_DelCEMCustomModeRequested);
				frmCustomModeManage.TryCEMCustomModeRequested += new CustomRelatedModeManage.EventTryCEMCustomModeRequested(frmCustomModeManage_TryCEMCustomModeRequested);
			
				frmCustomModeManage.ShowDialog();
			}
			catch(Exception ex)
			{
				Errors.Show(ex);
			}
		}

		/// <summary>
		/// Builds an unsaved mode that carries only the condition text and loads the emails it
		/// matches. These are shown in a preview dialog; no insert or update is made here.
		/// </summary>
		private void frmCustomModeManage_TryCEMCustomModeRequested(string Condition)
		{
			CEMCustomMode testCustomMode = new CEMCustomMode();
			testCustomMode.Condition = Condition;
            
			RelatedEmailCollection emails = _conversationBusines.LoadCustomRelatedEmails(testCustomMode);
			CustomRelatedModeTry frmCustomModeTry = new CustomRelatedModeTry(_rdoMailManager, emails);
			frmCustomModeTry.ShowDialog();
		}

		/// <summary>
		/// Same delete path as the set dialog's handler, but the request comes from the manage
		/// dialog.
		/// </summary>
		private void frmCustomModeManage_DelCEMCustomModeRequested(object sender, CustomRelatedModeManage.EventDelCemCustomModeArgs e)
		{
			try
			{
				e.IsDelSuccess = _cemCustomModeBusines.DelCEMCustomMode(e.ModeID);
				if (this.DelCEMCustomModeComplated != null)
				{
					this.DelCEMCustomModeComplated(this,e);
				}
			}
			catch(Exception ex)
			{
				Errors.Show(ex);
			}
           
		}

		/// <summary>
		/// The update result goes into e.IsModiSuccess before e is forwarded, so the dialog and the
		/// subscribers both see the outcome.
		/// </summary>
		private void frmCustomModeManage_ModiCEMCustomModeRequested(object sender, CustomRelatedModeManage.EventModiCemCustomModeArgs e)
		{
			try
			{
				e.IsModiSuccess = _cemCustomModeBusines.UpdateCEMCustomMode(e.cemCustomMode);
				if (this.ModiCEMCustomModeComplated != null)
					this.ModiCEMCustomModeComplated(this,e);
			}
			catch(Exception ex)
			{
				Errors.Show(ex);
			}
		}
		#endregion
	}
}
