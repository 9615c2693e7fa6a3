using System;
using System.Drawing;
using System.Windows.Forms;
using ElteLor.MessageManager;
using GarneVo.ComLib;
using GarneVo.DataOperator;
using GarneVo.Utils;
using log4net;
using Redemption;
using Outlook = Microsoft.Office.Interop.Outlook;
using ServiceManager = ElteLor.AnalyzeServiceManager.AnalyzeServiceManager;

namespace ElteLor.PanelContainer
{
    /// <summary>
    /// Makes the conversation panel (XPanelContainer) and docks it at the right of Outlook's main
    /// window, beside the message list, with the add-in's Win32 calls; expands, collapses, hides and
    /// shows it. It joins the panel's analysis buttons to the analysis service and shows the
    /// service's progress in the panel (the service's IDealCommand). Where there is no Outlook
    /// window to dock into (the Outlook stand-in), the panel shows in a window of its own.
    /// </summary>
    internal class XPanelManager : ElteLor.AnalyzeServiceManager.IDealCommand
    {
        /// <summary>Set while a panel moves Outlook's windows itself: their size changes are then not followed.</summary>
        public static bool IsMouseUping;

        private static readonly ILog _log = LogManager.GetLogger(typeof(XPanelManager));
        private const int SWP_NOZORDER = 0x0004;

        private readonly IntPtr _parentWindow, _siblingWindow;
        private readonly Outlook.Application _outlookApp;
        private readonly RDOSession _rdoSession;
        private readonly IDataBaseOperator _iElmDBOperator, _iContentDBOperator;
        private readonly RdoMailManager _rdoMailManager;
        private readonly CeMLibManager _cemLibManager;
        private readonly XPanelContainer _panel;
        private readonly Form _ownWindow;
        private readonly SubclassedWindow _subclassedSiblingWindow;
        private readonly int _expandedWidth;
        /// <summary>How much narrower than Outlook laid it out the message list now is.</summary>
        private int _dockedWidth;
        private string _serviceState;

        public XPanelManager(Outlook.Explorer explorer, RDOSession rdoSession, IDataBaseOperator iElmDBOperator, IDataBaseOperator iContentDBOperator,
            RdoMailManager rdoMailManager, RdoContactItemManager rdoContactManager, OutlookContactsManager outlookContactsManager,
            CeMLibManager cemLibManager, ConversationMessageManager messageManager)
        {
            _outlookApp = explorer.Application;
            _rdoSession = rdoSession;
            _iElmDBOperator = iElmDBOperator;
            _iContentDBOperator = iContentDBOperator;
            _rdoMailManager = rdoMailManager;
            _cemLibManager = cemLibManager;

            // Outlook's main window, and in it the pane of the message list (the AfxWndW after the navigation pane).
            _parentWindow = SafeNativeMethods.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "rctrl_renwnd32", ((Outlook._Explorer)explorer).Caption);
            if (_parentWindow != IntPtr.Zero)
            {
                IntPtr navigation = SafeNativeMethods.FindWindowEx(_parentWindow, IntPtr.Zero, "AfxWndW", "");
                _siblingWindow = SafeNativeMethods.FindWindowEx(_parentWindow, navigation, "AfxWndW", null);
            }
            Rectangle parent = _siblingWindow == IntPtr.Zero ? new Rectangle(0, 0, 0, 600) : SafeNativeMethods.GetWindowRectange(_siblingWindow);

            _panel = new XPanelContainer(iElmDBOperator, iContentDBOperator, rdoMailManager, rdoContactManager, outlookContactsManager,
                cemLibManager, messageManager, parent.Height, parent.Width);
            _panel.ConversationPanelManager = this;
            _panel.RequesSimpleAnalyze += requesSimpleAnalyze;
            _panel.RequesFullAnalyze += RequestShowAnalyzeProgress;
            _panel.RequesShowAnalyzeProgress += RequestShowAnalyzeProgress;
            _expandedWidth = _panel.Width;

            if (_siblingWindow == IntPtr.Zero)
            {
                _ownWindow = new Form();
                _ownWindow.Text = "ElteLor";
                _ownWindow.ClientSize = new Size(_expandedWidth, parent.Height);
                _panel.Dock = DockStyle.Fill;
                _ownWindow.Controls.Add(_panel);
            }
            else
            {
                SafeNativeMethods.SetParent(_panel.Handle, _parentWindow);
                // Outlook lays the message list out again when its window changes size: the panel then takes its place again.
                _subclassedSiblingWindow = new SubclassedWindow();
                _subclassedSiblingWindow.AssignHandle(_siblingWindow);
                _subclassedSiblingWindow.SizeChanged += (s, e) =>
                {
                    if (!IsMouseUping && _panel.Visible)
                    {
                        _dockedWidth = 0;
                        dock();
                    }
                };
            }
            SetPanelVisible(true);
            if (!RegisterUtils.GetXPanelExpanded())
                CollapseXPanel();
            if (RegisterUtils.ViewQueuePanel())
                ShowQueuePanel();
        }

        #region What the panel asks of its manager
        public IntPtr ParentWindow { get { return _parentWindow; } }
        public IntPtr SiblingWindow { get { return _siblingWindow; } }
        public Outlook.Application OutlookApp { get { return _outlookApp; } }
        public RDOSession RdoSession { get { return _rdoSession; } }
        public XPanelContainer ConversationPanelContainer { get { return _panel; } }
        public ServiceManager AnalyzeServiceManager { get; set; }

        public void ExpandXPanel()
        {
            _panel.ExpandedFacepanelEx.Hide();
            _panel.MainexpandablePanel.Show();
            dock();
        }

        /// <summary>Only the narrow face of the panel stays; a click on it expands the panel again.</summary>
        public void CollapseXPanel()
        {
            _panel.MainexpandablePanel.Hide();
            _panel.ExpandedFacepanelEx.Show();
            dock();
        }

        public void SetPanelVisible(bool visible)
        {
            if (_ownWindow != null)
            {
                _ownWindow.Visible = visible;
                return;
            }
            _panel.Visible = visible;
            dock();
        }
        #endregion

        /// <summary>The panel shows the conversation of this mail.</summary>
        public void ShowMail(string entryID, string storeID)
        {
            if (!string.IsNullOrEmpty(entryID))
                _panel.RefreshConversation(XPanelContainer.RefreshConversationTypes.SwitchOutlookEmailType, entryID, storeID);
        }

        /// <summary>The queue strip above the message list (VIPQueuePanelManager), made as the panel's own menu makes it; hidden when shown already.</summary>
        public void ShowQueuePanel()
        {
            VIPQueuePanelManager queuePanelManager = _panel.QueuePanelManager;
            if (queuePanelManager != null && queuePanelManager.QueuePanelContainer != null)
            {
                queuePanelManager.HideQueuePanel(false);
                return;
            }
            if (queuePanelManager == null)
            {
                IntPtr navigation = SafeNativeMethods.FindWindowEx(_parentWindow, IntPtr.Zero, "AfxWndW", "");
                if (navigation == IntPtr.Zero && _parentWindow != IntPtr.Zero)
                    return;
                queuePanelManager = new VIPQueuePanelManager(_outlookApp, _rdoSession, _iElmDBOperator, _iContentDBOperator, _parentWindow, _siblingWindow, navigation);
                _panel.QueuePanelManager = queuePanelManager;
            }
            queuePanelManager.ShowQueuePanel(_rdoMailManager, _cemLibManager);
            if (queuePanelManager.QueuePanelContainer != null)
            {
                queuePanelManager.QueuePanelContainer.ConversationPanelContainer = _panel;
                queuePanelManager.QueuePanelContainer.QueuePanelManager = queuePanelManager;
            }
        }

        /// <summary>
        /// Gives the panel its width at the right of the message list, which is made narrower by as
        /// much (the full width again when the panel is hidden).
        /// </summary>
        private void dock()
        {
            int width = !_panel.Visible ? 0 : _panel.MainexpandablePanel.Visible ? _expandedWidth : _panel.ExpandedFacepanelEx.Width;
            if (_ownWindow != null)
            {
                _ownWindow.ClientSize = new Size(width, _ownWindow.ClientSize.Height);
                return;
            }
            Rectangle sibling = SafeNativeMethods.GetWindowRectange(_siblingWindow);
            SafeNativeMethods.POINT topLeft = new SafeNativeMethods.POINT(sibling.Left, sibling.Top);
            SafeNativeMethods.ScreenToClient(_parentWindow, ref topLeft);
            int listWidth = sibling.Width + _dockedWidth - width;
            IsMouseUping = true;
            SafeNativeMethods.SetWindowPos(_siblingWindow, IntPtr.Zero, topLeft.X, topLeft.Y, listWidth, sibling.Height, SWP_NOZORDER);
            IsMouseUping = false;
            _panel.SetBounds(topLeft.X + listWidth, topLeft.Y, width, sibling.Height);
            _dockedWidth = width;
        }

        #region Analysis: the panel's buttons, and the service's answers (IDealCommand)
        private void requesSimpleAnalyze()
        {
            // The first-run page's start button: the panel leaves it for its working view.
            if (RegisterUtils.GetFirstRunStatus())
            {
                RegisterUtils.SetFirstRunStatus(false);
                _panel.StartUse();
            }
            AnalyzeServiceManager.RequestRunAnalyze(ServiceManager.AnalyzeTypes.SimapleAnalyze, null);
        }

        /// <summary>The analysis status window, from which the analysis of every folder is run.</summary>
        public void RequestShowAnalyzeProgress()
        {
            AnalyzeServiceManager.RequestDisplyAnalyzeProgress();
        }

        public void DealServiceStateChanged(string state)
        {
            switch (state)
            {
                case "Analyzing":
                    if (_serviceState == "Pasue")
                        _panel.SetAnalyzingContinue();
                    else
                        _panel.SetAnalyzing();
                    break;
                case "Pasue":
                    _panel.SetAnalyzingPause();
                    break;
                case "Free":
                    _panel.SetAnalyzeComplated();
                    break;
            }
            _serviceState = state;
        }

        public void DealAnalyzeEmailsCount(int count)
        {
            _panel.SetPbStateMaxCount(count);
        }

        public void DealAnalyzeSerialnumber(int value)
        {
            _panel.SetPbStateValue(value);
        }

        /// <summary>The shown conversation is read again: it may hold mails analysed just now.</summary>
        public void DealAnalyzeComplated(string analyzeType, int totalTimeConsuming, int totalEmails, double analysisSpeed)
        {
            _panel.SetPbStateComplated();
            if (!string.IsNullOrEmpty(_panel.CurrentPanelEntryID))
                _panel.RefreshConversation(XPanelContainer.RefreshConversationTypes.NewEmailAnalyzedType, _panel.CurrentPanelEntryID, null);
        }

        public void DealAnalyzeBlocked()
        {
            _panel.SetAnalyzeComplated();
        }

        public void DealErrorInformation(string errorText)
        {
            _log.Error(errorText);
        }

        public void DealDebugInformation(string debugText)
        {
            _log.Debug(debugText);
        }

        public void DealPromptMessage(string message)
        {
            _log.Info(message);
        }

        public void DealEmailSubject(string subject)
        {
        }

        public void DealOneEmailAnalyzeComplated(int emailID)
        {
        }

        public void DealOneEmailToDBComplated(int emailID, string entryID)
        {
        }
        #endregion

        /// <summary>The message list gets its width back; the panel and its window go.</summary>
        public void Dispose()
        {
            if (_subclassedSiblingWindow != null)
            {
                _panel.Visible = false;
                dock();
                _subclassedSiblingWindow.ReleaseHandle();
            }
            if (_panel.QueuePanelManager != null)
                _panel.QueuePanelManager.Dispose();
            _panel.OnDispose();
            _panel.Dispose();
            if (_ownWindow != null)
                _ownWindow.Dispose();
        }
    }
}
