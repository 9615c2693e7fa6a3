/*
 * Routes conversation requests from a view to a model and then updates the view to match the
 * model's loaded data. Each load request asks the view which viewing way is selected, calls the
 * model's load method for that way, and then calls SetViewState. SetViewState reads the model's
 * current conversation and data type to turn quick reply and the "has more" function on or off and
 * to choose the view's display way. The model and view can be replaced after construction through
 * the setters. Load requests return without effect when the model is null, but they assume the
 * view is set.
 */
using System.Windows.Forms;
using log4net;
using GarneVo.Utils;
using DevComponents.DotNetBar;
using GarneVo.DataSource;
using GarneVo.Business;
using GarneVo.ControlsLib;
using GarneVo.ComLib;
using GarneVo.DataOperator;

namespace ElteLor.ConversationController
{
    public class ConversationControl : IConversationControl
    {
        /// <summary>
        /// Supplies the loaded conversation and its data type; every request is null-checked
        /// against this field before any work is done.
        /// </summary>
        private IConversationModel _conversationModel;
        /// <summary>
        /// Gives the selected viewing way and custom mode, and receives enable, disable and
        /// display-way calls; the request methods call it without a null check.
        /// </summary>
        private IConversationView _conversationView;
        
        public ConversationControl(IConversationModel conversationModel, IConversationView conversationView)
        {
            _conversationModel = conversationModel;
            _conversationView = conversationView;
        }

        #region IConversationControl 成员
        /// <summary>
        /// Replacing the model does not refresh the view; call SetViewState or a load request
        /// afterwards so the view reflects the new model.
        /// </summary>
        public void SetModel(IConversationModel paramModel)
        {
            _conversationModel = paramModel;
        }
        public void SetView(IConversationView paramView)
        {
            _conversationView = paramView;
        }
        public void RequestSwitchContentTextWayToContenHtmlWay()
        {
            _conversationView.ContentTextWayToContentHtmlWay();
        }
        public void RequestSwitchContentHtmlWayToContentTextWay()
        {
            _conversationView.ContentHtmlWayToContentTextWay();
        }
        public void RequestLoadConversation(string entryID, string storeID)
        {
            if (_conversationModel != null)
            {
                // The way is read from the view at the moment of the request. A value with no
                // matching case reaches default, loads nothing, and SetViewState then shows the
                // state of whatever conversation was loaded before.
                switch (_conversationView.GetViewConversationWay())
                {
                    case ViewConversationRelatedEmailWay.Largel:
                        _conversationModel.LoadLargeConversation(entryID, storeID);
                        break;
                    case ViewConversationRelatedEmailWay.Medium:
                        _conversationModel.LoadMediumConversation(entryID, storeID);
                        break;
                    case ViewConversationRelatedEmailWay.Small:
                        _conversationModel.LoadSmailConversation(entryID, storeID);
                        break;
                    case ViewConversationRelatedEmailWay.NormalEmail:
                        _conversationModel.LoadNormalEmailConversation(entryID, storeID, true, 
                            Conversation.ConversationTypes.COMMON);
                        break;
                    case ViewConversationRelatedEmailWay.CustomMode:
                        // Custom mode is the only case that passes a second value from the view,
                        // the chosen custom mode, on to the model.
                        _conversationModel.LoadCustomModeConversation(entryID, storeID, _conversationView.GetChoosedCEMCustomMode());
                        break;
                    default:
                        break;
                }

                // Runs after every matched or unmatched case, so the view's state always follows
                // the model's state after this request.
                SetViewState();
            }
        }

        public void RequestLoadReplyEmail(string entryID, string storeID)
        {
            if (_conversationModel != null)
            {
                 switch (_conversationView.GetViewConversationWay())
                {
                    case ViewConversationRelatedEmailWay.Largel:
                        _conversationModel.LoadLargeSendReplyContent(entryID, storeID);
                        break;
                    case ViewConversationRelatedEmailWay.Medium:
                        _conversationModel.LoadMediumSendReplyContent(entryID, storeID);
                        break;
                    case ViewConversationRelatedEmailWay.Small:
                        _conversationModel.LoadSmailSendReplyContent(entryID, storeID);
                        break;
                    case ViewConversationRelatedEmailWay.NormalEmail:
                        // In NormalEmail mode a reply request loads the same normal-email
                        // conversation, with the same arguments, as RequestLoadConversation.
                        _conversationModel.LoadNormalEmailConversation(entryID, storeID, true, 
                            Conversation.ConversationTypes.COMMON);
                        break;
                    case ViewConversationRelatedEmailWay.CustomMode:
                        _conversationModel.LoadCustomModeSendReplyContent(entryID, storeID, _conversationView.GetChoosedCEMCustomMode());
                        break;
                    default:
                        break;
                }

                SetViewState();
            }
        }

        public void RequestLoadLastEmailOfConversation(RelatedEmail relatedEmail)
        {
            if (_conversationModel != null)
            {
                SetViewState();
            }
        }

        public void RequestRefreshCoversationContainerText()
        {
            if (_conversationModel != null)
            {
                _conversationModel.RefreshCoversationContainerText();

                // Only the "has more" state is updated here. Quick reply and display way are left
                // as they were, unlike in SetViewState.
                if (_conversationModel.CurrentConversation.HasMoreAEM)
                    _conversationView.EnableHasMoreAEM();
                else
                    _conversationView.DisableHasMoreAEM();
            }
        }

        public void RequestQuickReply(QuickReplayMethods replayMethod, string replyContent, bool isDisplayReplyEmail)
        {
            
        }

        public void RequestCreateMessage(bool isReplyAll)
        {
            
        }

        /// <summary>
        /// Needs both the model and the view to be set. It then reads CurrentConversation and its
        /// NeedQuickReplyRelatedEmail without a null check, so a conversation must already be
        /// loaded. For example, an EntryID of null or "" disables quick reply.
        /// </summary>
        public void SetViewState()
        {
            if (_conversationView != null && _conversationModel != null)
            {
                //State 4 - Check if needQuickReply the email whether has EntryID ,then enable or disable QuickReply Function
                if (!string.IsNullOrEmpty(_conversationModel.CurrentConversation.NeedQuickReplyRelatedEmail.EntryID))
                    _conversationView.EnableQuickReply();
                else
                    _conversationView.DisableQuickReply();

                //State 5 - Check if HasMoreAEM filed to enable or disable ViewMoreAEM Function
                if (_conversationModel.CurrentConversation.HasMoreAEM)
                    _conversationView.EnableHasMoreAEM();
                else
                    _conversationView.DisableHasMoreAEM();

                //State 6 - Set relate control's display way
                switch (_conversationModel.CurrentModelDataType)
                {
                    // Only these four data types change the display way. Any other
                    // CurrentModelDataType leaves the view in the display way it already had.
                    case ConversationModeDataTypes.CustomModeNormalEmail:
                        _conversationView.SwitchDisplayWay(ViewDisplayWay.CustomModeNormal);
                        break;
                    case ConversationModeDataTypes.NormalEmail:
                        _conversationView.SwitchDisplayWay(ViewDisplayWay.Normal);
                        break;
                    case ConversationModeDataTypes.Conversation:
                        _conversationView.SwitchDisplayWay(ViewDisplayWay.Conversation);
                        break;
                    case ConversationModeDataTypes.LastEmailOfConversation:
                        _conversationView.SwitchDisplayWay(ViewDisplayWay.RelatedEmailsSelected);
                        break;
                }
            }
        }

        #endregion
    }
}
