/*
 * Fills the conversation panel's views and custom-mode menus from the conversation held by
 * _conversationModel, and runs mail actions on related emails. Custom-mode events from the mode
 * manager keep menuRelatedEmailMode and menuTopRelatedEmailMode in step by index. They then call
 * RefreshConversation with a refresh type that depends on whether the changed mode is the chosen
 * one. The fill methods push the current conversation's replies, participants, related emails,
 * attachments, text and HTML into their grids and viewers. The mail actions pass entry and store
 * IDs to _rdoMailComManager, and a MAPI not-found error leads to deleting that related email and
 * possibly refreshing the open conversation.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using GarneVo.DataSource;
using GarneVo.Business;
using ElteLor.ConversationController;
using Microsoft.Office.Interop.Outlook;
using ElteLor.Properties;
using GarneVo.Utils;
using GarneVo.Utils.Helper;
using Conversation = GarneVo.DataSource.Conversation;
using Attachment = GarneVo.DataSource.Attachment;
using Recipient = GarneVo.DataSource.Recipient;
using Exception = System.Exception;

using Rd2 = Redemption;

using ElteLor.CEMModeManager;
#endregion

namespace ElteLor.PanelContainer
{
	internal partial class XPanelContainer : System.Windows.Forms.UserControl, IConversationView
	{
		#region Events for controller

		/// <summary>
		/// Renames an edited mode in both menus, then reloads the view; nothing happens when
		/// IsModiSuccess is false. Both menus are read at the same index i, so they must hold the
		/// mode items at the same positions; fillCustomModes and
		/// _customModeManager_SetCEMCustomModeComplated insert into both menus in step to keep that
		/// true. Items whose Tag text is empty are fixed entries and are skipped.
		/// </summary>
		private void _customModeManager_ModiCEMCustomModeComplated(object sender, CustomRelatedModeManage.EventModiCemCustomModeArgs e)
		{
			if (e.IsModiSuccess)
			{
				for (int i = 0; i < this.menuRelatedEmailMode.SubItems.Count; i++)
				{
					if (!string.IsNullOrEmpty(this.menuRelatedEmailMode.SubItems[i].Tag.ToString()))
					{
						int modeID = Convert.ToInt32(this.menuRelatedEmailMode.SubItems[i].Tag);
						if (e.cemCustomMode.CustomModelID == modeID)
						{
							// The chained assignment gives both the top-menu item and the menu
							// item the same new Condition text.
							this.menuTopRelatedEmailMode.SubItems[i].Text = this.menuRelatedEmailMode.SubItems[i].Text = e.cemCustomMode.Condition;
							break;
						}
					}
				}
				// When the edited mode is the chosen one, the new mode object replaces it and the
				// view reloads with ComplatedCustomModeSetType. Any other edit reloads with
				// DeletedCustomModeType.
				if (this._choosedCEMCustomMode.CustomModelID.Equals(e.cemCustomMode.CustomModelID))
				{
					//要求重新载入
					this._choosedCEMCustomMode = e.cemCustomMode;
					this.RefreshConversation(RefreshConversationTypes.ComplatedCustomModeSetType, this._entryID, this._storeID);
				}
				else
				{
					this.RefreshConversation(RefreshConversationTypes.DeletedCustomModeType, this._entryID, this._storeID);
				}
			}
		}

		/// <summary>
		/// Removes a deleted mode from both menus at the same index i, so the two menus stay
		/// aligned for the index-based lookups in the other handlers. If the deleted mode was the
		/// chosen one, the view reloads as SwitchOutlookEmailType instead of with the removed mode.
		/// Otherwise it reloads as DeletedCustomModeType. Nothing happens when IsDelSuccess is
		/// false.
		/// </summary>
		private void _customModeManager_DelCEMCustomModeComplated(object sender, CustomRelatedModeManage.EventDelCemCustomModeArgs e)
		{
			if (e.IsDelSuccess)
			{
				for (int i = 0; i < this.menuRelatedEmailMode.SubItems.Count; i++)
				{
					if (!string.IsNullOrEmpty(this.menuRelatedEmailMode.SubItems[i].Tag.ToString()))
					{
						int modeID = Convert.ToInt32(this.menuRelatedEmailMode.SubItems[i].Tag);
						if (e.ModeID == modeID)
						{
							this.menuTopRelatedEmailMode.SubItems.RemoveAt(i);
							this.menuRelatedEmailMode.SubItems.RemoveAt(i);
							break;
						}
					}
				}

				if (this._choosedCEMCustomMode.CustomModelID.Equals(e.ModeID))
				{
					//要求重新载入
					this.RefreshConversation(RefreshConversationTypes.SwitchOutlookEmailType, this._entryID, this._storeID);
				}
				else
				{
					this.RefreshConversation(RefreshConversationTypes.DeletedCustomModeType, this._entryID, this._storeID);
				}
			}
		}

		/// <summary>
		/// Handles a saved mode, whether new or edited. A menu item whose Tag matches the mode's ID
		/// is renamed in both menus. With no match, a new item is built and inserted into both
		/// menus. In either case the saved mode becomes _choosedCEMCustomMode and the view reloads.
		/// </summary>
		private void _customModeManager_SetCEMCustomModeComplated(object sender, CEMCustomMode newCEMCustomMode)
		{
			bool isAdd = true;
			for (int i = 0; i < this.menuRelatedEmailMode.SubItems.Count; i++)
			{
				if (!string.IsNullOrEmpty(this.menuRelatedEmailMode.SubItems[i].Tag.ToString()))
				{
					int modeID = Convert.ToInt32(this.menuRelatedEmailMode.SubItems[i].Tag);
					if (newCEMCustomMode.CustomModelID == modeID)
					{
						this.menuTopRelatedEmailMode.SubItems[i].Text = this.menuRelatedEmailMode.SubItems[i].Text = newCEMCustomMode.Condition;
						isAdd = false;
						break;
					}
				}
			}
			if (isAdd)
			{
				// The new item gets the same look as the major mode in fillCustomModes: a
				// separator before it, the ViewMode option group, a highlight colour and the
				// redflag image at 16 by 16.
				ButtonItem btnRelatedEmailMode = new ButtonItem();
				btnRelatedEmailMode.Text = newCEMCustomMode.Condition;
				btnRelatedEmailMode.OptionGroup = "ViewMode";
				btnRelatedEmailMode.BeginGroup = true;
				btnRelatedEmailMode.Tag = newCEMCustomMode.CustomModelID;
				btnRelatedEmailMode.ForeColor = Color.LightGoldenrodYellow;
				btnRelatedEmailMode.Image = Properties.Resources.redflag;
				btnRelatedEmailMode.ImageFixedSize = new Size(16, 16);

				// The clone is taken before any handler is attached, and each copy then gets its
				// own handler. The menu copy uses menuCEMCustomMode_CheckedChanged and the top
				// copy uses menuTopCEMCustomMode_CheckedChanged.
				ButtonItem topBtnRelatedEmailMode = btnRelatedEmailMode.Clone() as ButtonItem;

				// Index 3 is the same start position that fillCustomModes uses, so a new mode
				// lands ahead of the mode items already listed there.
				this.menuRelatedEmailMode.SubItems.Insert(3, btnRelatedEmailMode);
				this.menuTopRelatedEmailMode.SubItems.Insert(3, topBtnRelatedEmailMode);

				btnRelatedEmailMode.CheckedChanged += new EventHandler(this.menuCEMCustomMode_CheckedChanged);
				topBtnRelatedEmailMode.CheckedChanged += new EventHandler(this.menuTopCEMCustomMode_CheckedChanged);
			}
			this._choosedCEMCustomMode = newCEMCustomMode;
			this.RefreshConversation(RefreshConversationTypes.ComplatedCustomModeSetType, this._entryID, this._storeID);
		}

		#endregion

		private void analyzeEmail()
		{
		}

		private void _conversationModel_LoadConversationDefeated(object sender, EventArgs e)
		{
			analyzeEmail();
		}

		/// <summary>
		/// Re-applies localized resources to each control by resource key, then reloads the three
		/// panel title strings through ResourceUtils. Several keys differ from the field names,
		/// such as btnContentText reading "btnContentNext" and btnContentHtml reading "btnBack".
		/// Renaming a field therefore does not change which resource it reads. Any exception goes
		/// to Errors.Show and is not rethrown.
		/// </summary>
		public void ReloadResource()
		{
			try
			{
				GarneVo.Utils.ComponentResourceManager resources = new GarneVo.Utils.ComponentResourceManager(typeof(XPanelContainer));

				resources.ApplyResources(this.contextMenuStripContent, "contextMenuStripContent");
				resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
				resources.ApplyResources(this.replyToolStripMenuItem, "replyToolStripMenuItem");
				resources.ApplyResources(this.replyAllToolStripMenuItem, "replyAllToolStripMenuItem");
				resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
				resources.ApplyResources(this.copySelectionToolStripMenuItem, "copySelectionToolStripMenuItem");
				#region 主界面main ui

				resources.ApplyResources(this.ExpandedFacepanelEx, "ExpandedFacepanelEx");

				resources.ApplyResources(this.reflectionImage5, "reflectionImage5");

				resources.ApplyResources(this.reflectionImage4, "reflectionImage4");
				resources.ApplyResources(this.reflectionImage3, "reflectionImage3");
				resources.ApplyResources(this.reflectionImage2, "reflectionImage2");
				resources.ApplyResources(this.reflectionImage1, "reflectionImage1");

				resources.ApplyResources(this.MainexpandablePanel, "MainexpandablePanel");

				//top
				resources.ApplyResources(this.topPanelEx, "ToppanelEx");

				//content
				resources.ApplyResources(this.ContentpanelEx, "ContentpanelEx");
				resources.ApplyResources(this.ContentTitlepanelEx, "ContentTitlepanelEx");
				resources.ApplyResources(this.btnContentText, "btnContentNext");
				resources.ApplyResources(this.imageContentTextTitle, "ContentreflectionImage");

				//participant
				resources.ApplyResources(this.ParticipantexpandableSplitter, "ParticipantexpandableSplitter");

				resources.ApplyResources(this.ParticipantPanelTitle, "ParticipantPanelTitle");
				resources.ApplyResources(this.Participantlabel, "Participantlabel");
				resources.ApplyResources(this.btnParticipantClose, "btnParticipantClose");
				resources.ApplyResources(this.ParticipantreflectionImage, "ParticipantreflectionImage");

				//related email

				resources.ApplyResources(this.RelatedEmailsexpandableSplitter, "RelatedEmailsexpandableSplitter");

				resources.ApplyResources(this.RelatedEmailsPanelTitle, "RelatedEmailsPanelTitle");
				resources.ApplyResources(this.btnRelatedEmailsClose, "btnRelatedEmailsClose");
				resources.ApplyResources(this.RelatedEmailsreflectionImage, "RelatedEmailsreflectionImage");

				//attachment
				resources.ApplyResources(this.AttachmentexpandableSplitter, "AttachmentexpandableSplitter");

				resources.ApplyResources(this.AttachmentsPanelTitle, "AttachmentsTitlepanelEx");
				resources.ApplyResources(this.Attachmentslabel, "Attachmentslabel");
				resources.ApplyResources(this.btnAttachmentClose, "btnAttachmentClose");

				resources.ApplyResources(this.AttachmentsreflectionImage, "AttachmentsreflectionImage");

				resources.ApplyResources(this.TopClosebuttonItem, "TopClosebuttonItem");

				#endregion

				#region 详细信息界面detail ui
				resources.ApplyResources(this.BackContentpanelEx, "BackContentpanelEx");
				resources.ApplyResources(this.BackContentTitlepanelEx, "BackContentTitlepanelEx");

				resources.ApplyResources(this.btnContentHtml, "btnBack");
				resources.ApplyResources(this.imageContentHtmlTitle, "BackTitlereflectionImage");
				#endregion

				#region 快速reply quick reply

				resources.ApplyResources(this.btnSend, "btnSend");
				resources.ApplyResources(this.textBoxQuickReplayContent, "textBoxQuickReplayContent");
				resources.ApplyResources(this.buttonItem_Reply, "buttonItem_Replay");
				resources.ApplyResources(this.buttonItem_ReplyAll, "buttonItem_ReplyAll");
				resources.ApplyResources(this.buttonItem_DisplayView, "buttonItem_DisplayView");
				resources.ApplyResources(this.labelLoading, "labelLoading");
				resources.ApplyResources(this.mainMenuButtons, "mainMenuButtons");

				#endregion

				#region 菜单menu

				//小图
				resources.ApplyResources(this.menuTopConversationSmailMode, "menuSmallMode");
				//中图
				resources.ApplyResources(this.menuTopConversationMediumMode, "menuMediumMode");
				//大图
				resources.ApplyResources(this.menuTopConversationLargeMode, "menuLargeMode");
				//html格式
				resources.ApplyResources(this.menuHtmlMode, "menuHtmlMode");
				//text格式
				resources.ApplyResources(this.menuTextMode, "menuTextMode");


				//push down
				resources.ApplyResources(this.menuAEMOrder, "menuAEMOrder");

				#endregion
                resources.ApplyResources(this.btnCollapsePanel, "btnCollapsePanel");
                resources.ApplyResources(this.btnHidePanel, "btnHidePanel");
				// "$this" is the resource key for the user control itself.
				resources.ApplyResources(this, "$this");
				//标题
				this._participantLabelTitleName = ResourceUtils.GetMessage("ParticipantLabelTitle");
				//过去邮件
				this._relatedEmailLabelTitleName = ResourceUtils.GetMessage("RelatedEmailLabelTitle");
				//附件
				this._AttachmentsLabelTitleName = ResourceUtils.GetMessage("AttachmentsLabelTitle");

				// Only the Initialization display way goes on to build the licensing file path;
				// every other display way returns here.
				if (this._displayWay != ViewDisplayWay.Initialization)
				{
					return;
				}


				string appLocation = ConfigHelper.GetApplicationPath();
				// Licensing.rtf is used by default and Licensed.rtf when ProjectUtils.IsActived()
				// returns true; both are looked up in the application folder.
				string noContentLocation = Path.Combine(appLocation, "Licensing.rtf");

				//如果已经激活，显示激活界面
				if (ProjectUtils.IsActived())
				{
					noContentLocation = Path.Combine(appLocation, "Licensed.rtf");
				}
				if (!File.Exists(noContentLocation))
				{
					return;
				}
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
		}

		#region fill view

		//回复
		private void fillConversationReplyEmail()
		{
			// The sequence is reset filters, assign the list, load it, then mark the active reply.
			// A null or empty reply list leaves the grid holding its previous rows. A null
			// CurrentConversation throws inside the try and ends in Errors.Show.
			try
			{
				if (this._conversationModel.CurrentConversation.ReplyRelatedEmails != null && this._conversationModel.CurrentConversation.ReplyRelatedEmails.Count > 0)
				{
					this.advTreeGridReplyItems.RestFilterConditions();

					this.advTreeGridReplyItems.RealRelatedEmails = this._conversationModel.CurrentConversation.ReplyRelatedEmails;
					this.advTreeGridReplyItems.LoadRelatedEmails();
					this.advTreeGridReplyItems.MarkActiveRelatedEmail(this._conversationModel.CurrentConversation.ActivitesReplyRelatedEmail);
				}
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
		}

		//文本格式
		private void fillConversationText()
		{
			// Three outcomes. The marker texts "NoReplies" and "NotFindReplies" both load
			// NoReplies.rtf from the application folder. Any other text is loaded as the content.
			// A null conversation or null text loads an empty string. The markers match under
			// CurrentCultureIgnoreCase, so "noreplies" also shows the file.
			conversationText.IsConversation = true;
			if (this._conversationModel.CurrentConversation != null && this._conversationModel.CurrentConversation.ConversationTextContent != null)
			{
				//没有回复
				if (_conversationModel.CurrentConversation.ConversationTextContent.Equals("NoReplies", StringComparison.CurrentCultureIgnoreCase))
				{
					string appLocation = ConfigHelper.GetApplicationPath();
					string noContentLocation = Path.Combine(appLocation, "NoReplies.rtf");


					conversationText.LoadFTFFile(noContentLocation);
				}
				else if (_conversationModel.CurrentConversation.ConversationTextContent.Equals("NotFindReplies", StringComparison.CurrentCultureIgnoreCase))
				{
					string appLocation = ConfigHelper.GetApplicationPath();
					string noContentLocation = Path.Combine(appLocation, "NoReplies.rtf");
					conversationText.LoadFTFFile(noContentLocation);
				}
				else
				{
					conversationText.Load(_conversationModel.CurrentConversation.ConversationTextContent);
				}
			}
			else
			{
				conversationText.Load(string.Empty);
			}
		}


		//html格式
		private void fillConversationHtml()
		{
			// Loads the HTML file path of the current conversation into the viewer. There is no
			// null check or try here, so a null conversation throws to the caller.
			conversationHtml.Load(_conversationModel.CurrentConversation.ConversationHtmlFilePath);
		}

		/// <summary>
		/// Same as the overload above, but aemPosition is also passed to the viewer along with the
		/// file path.
		/// </summary>
		private void fillConversationHtml(string aemPosition)
		{
			conversationHtml.Load(this._conversationModel.CurrentConversation.ConversationHtmlFilePath, aemPosition);
		}

		//参与者
		private void fillConversationParticipants()
		{
			try
			{
				// The participants, the AEMs and the active participants are all assigned before
				// LoadParticipants runs. A null or empty participant list leaves the grid as it
				// was.
				if (this._conversationModel.CurrentConversation.Participants != null && this._conversationModel.CurrentConversation.Participants.Count > 0)
				{
					this.advTreeGridParticipant.RealParticipants = this._conversationModel.CurrentConversation.Participants;
					this.advTreeGridParticipant.RealAems = this._conversationModel.CurrentConversation.AEMs;

					this.advTreeGridParticipant.ActiveParticipants = this._conversationModel.CurrentConversation.ActivitesParticipants;
					this.advTreeGridParticipant.LoadParticipants();
				}
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
		}

		//已经回复过邮件
		private void fillConversationRelatedEmails()
		{
			try
			{
				// Follows the same pattern as fillConversationReplyEmail, applied to RelatedEmails
				// and ActivitesRelatedEmail on advTreeGridRelatedEmail.
				if (this._conversationModel.CurrentConversation.RelatedEmails != null && this._conversationModel.CurrentConversation.RelatedEmails.Count > 0)
				{
					this.advTreeGridRelatedEmail.RestFilterConditions();

					this.advTreeGridRelatedEmail.RealRelatedEmails = this._conversationModel.CurrentConversation.RelatedEmails;
					this.advTreeGridRelatedEmail.LoadRelatedEmails();
					this.advTreeGridRelatedEmail.MarkActiveRelatedEmail(this._conversationModel.CurrentConversation.ActivitesRelatedEmail);
				}
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
		}

		//附件
		private void fillConversationAttachments()
		{
			try
			{
				// Builds one list from two sources. The active related email's attachments are
				// added as they are, then a clone of every attachment of each reply-related email
				// is appended. For example, an active email with 2 attachments plus two replies
				// with 1 each gives 4 rows. Only the active email's 2 are passed to
				// MarkActiveAttachment.
				AttachmentCollection attachments = new AttachmentCollection();

				if (this._conversationModel.CurrentConversation.ActivitesRelatedEmail.Attachments != null && this._conversationModel.CurrentConversation.ActivitesRelatedEmail.Attachments.Count > 0)
				{
					//当前激活邮件是回复邮件
					attachments.AddRange(this._conversationModel.CurrentConversation.ActivitesRelatedEmail.Attachments);
				}
				if (this._conversationModel.CurrentConversation.ReplyRelatedEmails != null && this._conversationModel.CurrentConversation.ReplyRelatedEmails.Count > 0)
				{
					foreach (RelatedEmail email in this._conversationModel.CurrentConversation.ReplyRelatedEmails)
					{
						if (email.Attachments != null && email.Attachments.Count > 0)
						{
							foreach (Attachment at in email.Attachments)
							{
								attachments.Add((Attachment)at.Clone());
							}
						}
					}
				}

				// With no attachments at all, the grid is not reassigned and keeps whatever it
				// showed before.
				if (attachments.Count > 0)
				{
					this.advTreeGridAttachment.RealAttachments = attachments;
					this.advTreeGridAttachment.LoadAttachments();
					this.advTreeGridAttachment.MarkActiveAttachment(this._conversationModel.CurrentConversation.ActivitesRelatedEmail.Attachments);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// 显示自定义模式
		/// </summary>
		private void fillCustomModes()
		{
			// Rebuilds the mode items in both menus. The loop walks backwards, so each removal
			// cannot shift an index the loop has yet to visit. It removes every item with a
			// non-empty Tag and keeps the fixed entries, whose Tag text is empty.
			try
			{
				//移除之前的项目
				for (int i = this.menuRelatedEmailMode.SubItems.Count - 1; i >= 0; i--)
				{
					if (!string.IsNullOrEmpty(this.menuRelatedEmailMode.SubItems[i].Tag.ToString()))
					{
						this.menuRelatedEmailMode.SubItems.Remove(this.menuRelatedEmailMode.SubItems[i]);
					}

					if (!string.IsNullOrEmpty(this.menuTopRelatedEmailMode.SubItems[i].Tag.ToString()))
					{
						this.menuTopRelatedEmailMode.SubItems.Remove(this.menuTopRelatedEmailMode.SubItems[i]);
					}
				}

				//加入新项目
				if (this._sharedCEMCustomModes != null)
				{
					// Insertion starts at index 3 and climbs by one per item. Example: a major
					// mode plus two shared modes land at 3, 4 and 5, and both menus get the same
					// positions.
					int position = 3;

					// The major mode is added only when its Condition is non-empty. It is styled
					// like the items added by _customModeManager_SetCEMCustomModeComplated and
					// always starts a group.
					if (!string.IsNullOrEmpty(this._majorCEMCustomMode.Condition))
					{
						ButtonItem btnRelatedEmailMode = new ButtonItem();
						btnRelatedEmailMode.Text = this._majorCEMCustomMode.Condition;
						btnRelatedEmailMode.OptionGroup = "ViewMode";
						btnRelatedEmailMode.BeginGroup = true;
						btnRelatedEmailMode.Tag = this._majorCEMCustomMode.CustomModelID;
						btnRelatedEmailMode.ForeColor = Color.LightGoldenrodYellow;
						btnRelatedEmailMode.Image = Properties.Resources.redflag;
						btnRelatedEmailMode.ImageFixedSize = new Size(16, 16);

						this.menuRelatedEmailMode.SubItems.Insert(position, btnRelatedEmailMode);

						ButtonItem topBtnRelatedEmailMode = btnRelatedEmailMode.Clone() as ButtonItem;

						this.menuTopRelatedEmailMode.SubItems.Insert(position, topBtnRelatedEmailMode);

						btnRelatedEmailMode.CheckedChanged += new EventHandler(this.menuCEMCustomMode_CheckedChanged);
						topBtnRelatedEmailMode.CheckedChanged += new EventHandler(this.menuTopCEMCustomMode_CheckedChanged);

						position++;
					}

					foreach (CEMCustomMode cemMode in this._sharedCEMCustomModes)
					{
						ButtonItem btnRelatedEmailMode = new ButtonItem();
						btnRelatedEmailMode.Text = cemMode.Condition;
						btnRelatedEmailMode.OptionGroup = "ViewMode";
						// A shared mode gets the separator only if it is the first item inserted,
						// that is, when no major mode went in before it. Shared modes get no
						// colour or image.
						if (position == 3)
						{
							btnRelatedEmailMode.BeginGroup = true;
						}
						btnRelatedEmailMode.Tag = cemMode.CustomModelID;

						this.menuRelatedEmailMode.SubItems.Insert(position, btnRelatedEmailMode);


						ButtonItem topBtnRelatedEmailMode = btnRelatedEmailMode.Clone() as ButtonItem;

						this.menuTopRelatedEmailMode.SubItems.Insert(position, topBtnRelatedEmailMode);

						btnRelatedEmailMode.CheckedChanged += new EventHandler(this.menuCEMCustomMode_CheckedChanged);
						topBtnRelatedEmailMode.CheckedChanged += new EventHandler(this.menuTopCEMCustomMode_CheckedChanged);
						position++;
					}
				}
			}
			catch (System.Exception ex)
			{
				Errors.Show(ex);
			}
		}

		#endregion

		//判断参加此次对话中是否包含此邮件地址
		private bool isAddressInCurrentCovnersation(string emailAddress)
		{
			// Reports whether the address appears as the sender or as any recipient of an AEM in
			// the current conversation. Carriage returns and semicolons are stripped first. The
			// comparison lowercases and trims both sides, so "A;\r" matches a recipient stored as
			// " a ". The input must not be null, since Replace would throw. The result is false
			// when the conversation or its AEMs are null.
			bool isIn = false;

			emailAddress = emailAddress.Replace("\r", "").Replace(";", "");

			if (this._conversationModel.CurrentConversation != null && this._conversationModel.CurrentConversation.AEMs != null)
			{
				foreach (AEM email in this._conversationModel.CurrentConversation.AEMs)
				{
					if (!string.IsNullOrEmpty(email.sendEmailAddress))
					{
						if (email.sendEmailAddress.ToLower().Trim().Equals(emailAddress.ToLower().Trim()))
						{
							isIn = true;
							break;
						}
					}

					if (email.Recipients != null && email.Recipients.Count > 0)
					{
						foreach (Recipient recipient in email.Recipients)
						{
							if (string.IsNullOrEmpty(recipient.EmailAddress)) continue;

							if (recipient.EmailAddress.ToLower().Trim().Equals(emailAddress.ToLower().Trim()))
							{
								isIn = true;
								break;
							}
						}

						// The break above only leaves the recipient loop; this check also stops
						// the AEM loop after the first match.
						if (isIn)
						{
							break;
						}
					}
				}
			}


			return isIn;
		}

		/// <summary>
		/// Applies a read-state change on one related email. The grid node is marked read or
		/// unread, then the active email is marked again after the node update. The changed email
		/// replaces the entry with the same EntryID in both the current conversation and
		/// _cacheConversation, so both copies carry the new state. An index of -1 or lower leaves a
		/// list untouched.
		/// </summary>
		private void connect_OutlookEmailModified(RelatedEmail relatedEmail)
		{
			try
			{
				if (relatedEmail.IsUnRead)
				{
					this.advTreeGridRelatedEmail.MarkNodeUnRead("", relatedEmail);
				}
				else
				{
					this.advTreeGridRelatedEmail.MarkNodeRead("", relatedEmail);
				}
				this.advTreeGridRelatedEmail.MarkActiveRelatedEmail(this.advTreeGridRelatedEmail.ActiveRelatedEmail);

				if (this._conversationModel.CurrentConversation != null)
				{
					if (this._conversationModel.CurrentConversation.RelatedEmails != null)
					{
						int relatedEmailIndex = this._conversationModel.CurrentConversation.RelatedEmails.FindRelatedEmailIndex(relatedEmail.EntryID);

						if (relatedEmailIndex > -1)
						{
							this._conversationModel.CurrentConversation.RelatedEmails[relatedEmailIndex] = relatedEmail;
						}
					}
				}

				if (this._cacheConversation != null)
				{
					if (this._cacheConversation.RelatedEmails != null)
					{
						int relatedEmailIndex = this._cacheConversation.RelatedEmails.FindRelatedEmailIndex(relatedEmail.EntryID);

						if (relatedEmailIndex > -1)
						{
							this._cacheConversation.RelatedEmails[relatedEmailIndex] = relatedEmail;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
		}

		/// <summary>
		/// Opens a related email in the panel. Empty entry or store IDs return at once.
		/// </summary>
		private void viewRelatedEmail(string entryID, string storeID)
		{
			try
			{
				if (string.IsNullOrEmpty(entryID) || string.IsNullOrEmpty(storeID))
				{
					return;
				}

				// The current conversation and its data type are cloned into the cache only when
				// leaving another view way. Opening further related emails while already in
				// NormalEmail keeps the first cache.
				if (this._conversationWay != ViewConversationRelatedEmailWay.NormalEmail)
				{
					this._cacheConversation = this._conversationModel.CurrentConversation.Clone() as Conversation;
					this._cacheModeDateType = this._conversationModel.CurrentModelDataType;
				}
				this._conversationWay = ViewConversationRelatedEmailWay.NormalEmail;
				this._conversationControl.RequestLoadReplyEmail(entryID, storeID);

				// Outlook selection handling is paused while the mail is marked read. It is on
				// again once that is over, and the catch below turns it back on if any step fails.
				Connect.StopOutlookSelect = true;
				this._rdoMailComManager.SetOutlookMailUnRead(entryID, storeID, false);
				Connect.StopOutlookSelect = false;
			}
			catch (Exception ex)
			{
				Connect.StopOutlookSelect = false;

				// A missing item is detected only by text in the exception message. In that case
				// the user sees message012 and the entry is deleted. Each remaining related email
				// is then probed with ReadRdoMail, and any that fail with MAPI_E_NOT_FOUND are
				// deleted too; other probe errors are ignored. The open conversation is refreshed
				// only when the missing email is not the one it is opened for. Any other error
				// goes to Errors.Show.
				if (ex.Message.Contains("MAPI_E_NOT_FOUND") || ex.Message.Contains("MAPI_E_FAILONEPROVIDER"))
				{
					MessageBoxEx.Show(GarneVo.Utils.ResourceUtils.GetMessage("message012"), GarneVo.Utils.ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					//删除此不存在得
					try
					{
						this._conversationBusines.EmailBusines.DeleteRelatedEmail(entryID);

						foreach (RelatedEmail email in this._conversationModel.CurrentConversation.RelatedEmails)
						{
							try
							{
								this._rdoMailComManager.ReadRdoMail(email.EntryID, email.StoreID);
							}
							catch (Exception exc)
							{
								if (exc.Message.Contains("MAPI_E_NOT_FOUND"))
								{
									this._conversationBusines.EmailBusines.DeleteRelatedEmail(email.EntryID);
								}
							}
						}

						//如果和此Email相关的邮件的conversation是打开状态
						if (!entryID.Equals(this._entryID))
						{
							this.RefreshConversation(RefreshConversationTypes.SwitchOutlookEmailType, this._entryID, this._storeID); ;
						}
					}
					catch (Exception exc)
					{
						Errors.Show(exc);
					}
				}
				else
				{
					Errors.Show(ex);
				}
			}
		}

		//使用外部程序打开
		private void openRelatedEmailWithOutlook(string mailEntryID, string mailStoreID)
		{
			// Same not-found cleanup as viewRelatedEmail, but without probing the other related
			// emails. Only MAPI_E_NOT_FOUND is handled, and other exceptions end here without a
			// message.
			try
			{
				this._rdoMailComManager.OpenOutlookMail(mailEntryID, mailStoreID);
			}
			catch (Exception ex)
			{
				if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
				{
					MessageBoxEx.Show(GarneVo.Utils.ResourceUtils.GetMessage("message012"), GarneVo.Utils.ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					//删除此不存在得
					try
					{
						this._conversationBusines.EmailBusines.DeleteRelatedEmail(mailEntryID);
						//如果和此Email相关的邮件的conversation是打开状态
						if (!mailEntryID.Equals(this._entryID))
						{
							this.RefreshConversation(RefreshConversationTypes.SwitchOutlookEmailType, this._entryID, this._storeID); ;
						}
					}
					catch (Exception exc)
					{
						Errors.Show(exc);
					}
				}
			}
		}

		//使用外部程序打开
		private void openRelatedEmailWithRdo(string mailEntryID, string mailStoreID)
		{
			// Matches openRelatedEmailWithOutlook, except that the mail is opened through
			// OpenRdoMail.
			try
			{
				this._rdoMailComManager.OpenRdoMail(mailEntryID, mailStoreID);
			}
			catch (Exception ex)
			{
				if (ex.Message.Contains("MAPI_E_NOT_FOUND"))
				{
					MessageBoxEx.Show(GarneVo.Utils.ResourceUtils.GetMessage("message012"), GarneVo.Utils.ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					//删除此不存在得
					try
					{
						this._conversationBusines.EmailBusines.DeleteRelatedEmail(mailEntryID);
						//如果和此Email相关的邮件的conversation是打开状态
						if (!mailEntryID.Equals(this._entryID))
						{
							this.RefreshConversation(RefreshConversationTypes.SwitchOutlookEmailType, this._entryID, this._storeID); ;
						}
					}
					catch (Exception exc)
					{
						Errors.Show(exc);
					}
				}
			}
		}

		//使用Outlook回复
		private void replyOutlookEmail(string mailEntryID, string mailStoreID, bool isReplyAll)
		{
			// Any COMException shows message012, the same message used above for a missing mail,
			// and other exceptions go to Errors.Show. The COMException catch has to come first
			// because C# rejects a specific catch placed after a general one.
			try
			{
				this._rdoMailComManager.ReplyMail(mailEntryID, mailStoreID, isReplyAll);

			}
			catch (System.Runtime.InteropServices.COMException)
			{
				MessageBoxEx.Show(GarneVo.Utils.ResourceUtils.GetMessage("message012"), GarneVo.Utils.ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception ex)
			{
				Errors.Show(ex);
			}
		}

		//使用Outlook转发
		private void fowardEmail(string entryID, string storeID)
		{
			// Does nothing when _rdoMailComManager is null. Every exception, COM ones included,
			// goes to Errors.Show; fowardOutlookEmail below shows message012 for COMException
			// instead.
			if (this._rdoMailComManager != null)
			{
				try
				{
					this._rdoMailComManager.FowareMail(entryID, storeID);
				}
				catch (Exception ex)
				{
					Errors.Show(ex);
				}
			}
		}

		//转发附件
		private void fowardEmailAsAttachment(Dictionary<string, string> emails)
		{
			// The dictionary is passed unchanged. Nothing runs without a manager, and errors go to
			// Errors.Show.
			if (this._rdoMailComManager != null)
			{
				try
				{
					this._rdoMailComManager.FowareMailAsAttachment(emails);
				}
				catch (Exception ex)
				{
					Errors.Show(ex);
				}
			}
		}

		//使用Outlook转发
		private void fowardOutlookEmail(string mailEntryID, string mailStoreID)
		{
			// Unlike fowardEmail, this has no null check on _rdoMailComManager. A COMException
			// shows message012 and any other exception goes to Errors.Show.
			try
			{
				this._rdoMailComManager.FowareMail(mailEntryID, mailStoreID);
			}
			catch (System.Runtime.InteropServices.COMException)
			{
				MessageBoxEx.Show(GarneVo.Utils.ResourceUtils.GetMessage("message012"), GarneVo.Utils.ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception ex)
			{

				Errors.Show(ex);
			}
		}
	}
}
