using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CeMLib;
using DevComponents.DotNetBar;
using ElteLor.CEMModeManager;
using ElteLor.MessageManager;
using ElteLor.PanelContainer;
using ElteLor.PopupForm;
using Extensibility;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.DataOperator;
using GarneVo.DataSource;
using GarneVo.Utils;
using log4net;
using Redemption;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;
using ServiceManager = ElteLor.AnalyzeServiceManager.AnalyzeServiceManager;

namespace ElteLor
{
    /// <summary>
    /// These delegates are raised through Connect's static events below.
    /// </summary>
    public delegate void DelegateOutlookEmailDeleted(RelatedEmail relatedEmail);
    public delegate void DelegateOutlookEmailDeleteComplated();
    public delegate void DelegateOutlookEmailModified(RelatedEmail relatedEmail);
    public delegate int DelegateMouseHookSendMessage(int nCode, int wParam, int lParam);
    /// <summary>
    /// The keyboard hook returns 1 without calling the next hook when this returns 1, so that key
    /// is swallowed.
    /// </summary>
    public delegate int DelegateKeyboardHookSendMessage(bool isShift, bool isCtrl, int nCode, int wParam, int lParam);

    /// <summary>
    /// The ElteLor add-in as Outlook loads it (RegisterUtils.Key_OlAddin): it opens the working
    /// databases and the managers, docks the conversation panel (XPanelManager), starts the analysis
    /// service, adds its menu and toolbar, and passes Outlook's events on to the panel.
    /// </summary>
    [Guid("5C2F3E8A-7D41-4B6E-9A0C-3E1D2B4F6A71"), ProgId("ElteLor.Connect")]
    public class Connect : IDTExtensibility2
    {
        #region The events 009 hooks
        /// <summary>
        /// These events are static, so their handlers outlive any one Connect. UnInitHandler sets
        /// them all to null.
        /// </summary>
        public static event DelegateOutlookEmailDeleted OnOutlookEmailDeleted;
        public static event DelegateOutlookEmailDeleteComplated OnOutlookEmailDeleteComplated;
        public static event DelegateOutlookEmailModified OnOutlookEmailModified;
        public static event DelegateMouseHookSendMessage OnMouseHookSendMessage;
        public static event DelegateKeyboardHookSendMessage OnKeyboardHookSendMessage;
        /// <summary>Set while the panel opens a mail itself: Outlook's selection then leaves the panel as it is.</summary>
        public static bool StopOutlookSelect;
        #endregion

        private static readonly ILog _log = LogManager.GetLogger(typeof(Connect));

        private Office.COMAddIn addInInstance;
        private Outlook.Application olApplication;
        private Outlook.ExplorerClass olExplorer;
        private Outlook.Inspectors inspectors;
        /// <summary>
        /// These are held in fields so the COM objects whose events are hooked stay referenced. A
        /// collected Items wrapper stops raising its events.
        /// </summary>
        private Outlook.Items currentItems, inboxItems, sentItems;
        /// <summary>
        /// The key is NewInspector.ID. A second inspector with the same ID replaces the first
        /// entry.
        /// </summary>
        private readonly Dictionary<string, NewInspector> newInspectors = new Dictionary<string, NewInspector>();
        /// <summary>The mails selected last (EntryID, StoreID): a removal in the folder is looked for among them.</summary>
        private readonly List<KeyValuePair<string, string>> selectedMails = new List<KeyValuePair<string, string>>();

        private RDOSession rdoSession;
        private SqlLiteDataOperator elmDB, contentDB;
        private RdoMailManager rdoMailManager;
        private CeMLibManager cemLibManager;
        private OutlookContactsManager outlookContactsManager;
        private ConversationBusiness conversationBusiness;
        private XPanelManager xPanelManager;
        private ServiceManager analyzeServiceManager;

        private Office.CommandBarPopup menuXPanel;
        private Office.CommandBar toolBar;
        private Office.CommandBarButton menuBuy, menuActive;
        /// <summary>
        /// This is set once and never reset, so one Connect is released at most once.
        /// </summary>
        private bool runningUnInitHandler;

        private IntPtr mouseHook, keyboardHook;
        /// <summary>
        /// The hook delegates are kept in fields so they are not collected while Windows still
        /// calls them through the native hook.
        /// </summary>
        private HOOKPROC mouseHookProc, keyboardHookProc;

        /// <summary>
        /// If either argument is not the expected COM type, the add-in stays idle and raises no
        /// error.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {
                // This must run before any form or control is made, or they draw without visual
                // styles.
                System.Windows.Forms.Application.EnableVisualStyles();
                addInInstance = addInInst as Office.COMAddIn;
                olApplication = application as Outlook.Application;
                if (addInInstance == null || olApplication == null)
                    return;
                // Outlook calls OnStartupComplete itself only when it loads the add-in at its start.
                if (connectMode == ext_ConnectMode.ext_cm_AfterStartup)
                    OnStartupComplete(ref custom);
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        /// <summary>
        /// The order matters: the invoker, then the sessions and databases, then the managers built
        /// on them. After that come the event hooks, the menus and finally the input hooks.
        /// </summary>
        public void OnStartupComplete(ref Array custom)
        {
            try
            {
                // The analysis service's answers come on the listener's thread: they are invoked on this one.
                Control invoker = new Control();
                // Creating the handle here binds the control to Outlook's UI thread. Invoke needs
                // a created handle to marshal onto it.
                invoker.CreateControl();
                ProjectUtils.InvokeMethod = invoker;

                olExplorer = (Outlook.ExplorerClass)olApplication.ActiveExplorer();
                rdoSession = new RDOSessionClass();
                // RDO shares Outlook's own MAPI session instead of logging on a second time.
                rdoSession.MAPIOBJECT = olApplication.Session.MAPIOBJECT;

                // The working databases, made when missing, as the analysis service does.
                string elmPath = RegisterUtils.GetWorkingDBPath(), contentPath = RegisterUtils.GetWorkingContentDBPath();
                elmDB = new SqlLiteDataOperator();
                contentDB = new SqlLiteDataOperator();
                // CreateDB gets both paths and runs before either connection is opened.
                elmDB.CreateDB(elmPath, contentPath);
                elmDB.ConnectDB("data source= " + elmPath + ";useutf16encoding=True");
                contentDB.ConnectDB("data source= " + contentPath + ";useutf16encoding=True");

                CCeMApiClass engine = new CCeMApiClass();
                CAddressBookClass contactBook = new CAddressBookClass();
                engine.ContactBook = contactBook;
                // The contact data is read from the same working database file.
                engine.CeMAnysis.Options.DbPath3_2 = engine.CeMAnysis.Options.DbPathContact = elmPath;
                engine.CeMAnysis.Options.DbPathContent = contentPath;
                // The database is opened before the contact book and before parsing starts in the
                // working folder.
                engine.SbmApi_OpenDB();
                contactBook.Open(elmPath);
                engine.CeMAnysis.StartParse(RegisterUtils.GetWorkingFolder(false));

                rdoMailManager = new RdoMailManager(rdoSession, olApplication);
                RdoContactItemManager rdoContactItemManager = new RdoContactItemManager(olApplication, rdoSession);
                outlookContactsManager = new OutlookContactsManager(olApplication, rdoSession);
                cemLibManager = new CeMLibManager(engine, contactBook, new SearchParticipantBusines(elmDB)) { RdoContactItemManager = rdoContactItemManager };
                conversationBusiness = new ConversationBusiness(elmDB, contentDB);
                ConversationMessageManager messageManager = new ConversationMessageManager(rdoMailManager, cemLibManager, conversationBusiness);

                xPanelManager = new XPanelManager(olExplorer, rdoSession, elmDB, contentDB, rdoMailManager, rdoContactItemManager, outlookContactsManager, cemLibManager, messageManager);
                // The panel and the service refer to each other, so the panel gets the service
                // through a property after both exist.
                analyzeServiceManager = new ServiceManager(xPanelManager, rdoMailManager);
                xPanelManager.AnalyzeServiceManager = analyzeServiceManager;
                analyzeServiceManager.StartAnalyzeService(ServiceManager.StartServiceFormTypes.NoForm);

                olExplorer.SelectionChange += olExplorer_SelectionChange;
                olExplorer.FolderSwitch += olExplorer_FolderSwitch;
                // Closing the explorer releases the add-in just as shutdown or unload does.
                olExplorer.ExplorerEvents_Event_Close += UnInitHandler;
                inspectors = olApplication.Inspectors;
                inspectors.NewInspector += inspectors_NewInspector;
                inboxItems = olApplication.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items;
                // Inbox and Sent Items share one handler, so sent mail is queued for analysis too.
                inboxItems.ItemAdd += items_ItemAdd;
                sentItems = olApplication.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail).Items;
                sentItems.ItemAdd += items_ItemAdd;
                // Calling this once hooks the current folder's items. Without it, ItemChange and
                // ItemRemove stay unhooked until the first switch, and UnInitHandler would meet a
                // null currentItems.
                olExplorer_FolderSwitch();

                AddMenus();
                // The hooks come last, after everything their handlers may reach exists.
                InstallHooks();
            }
            catch (Exception ex)
            {
                Errors.Show(ex);
            }
        }

        #region Menu and toolbar
        /// <summary>
        /// Resource text is read in the culture set for the add-in, not the thread's culture.
        /// </summary>
        private static string Text(string key)
        {
            return Resources.Resource.ResourceManager.GetString(key, RegisterUtils.GetCulture());
        }

        internal static Office.CommandBarButton AddButton(Office.CommandBarControls controls, string captionKey, Office._CommandBarButtonEvents_ClickEventHandler click)
        {
            // Temporary controls are not saved with Outlook's command bars, so they do not outlast
            // the session.
            Office.CommandBarButton button = (Office.CommandBarButton)controls.Add(Office.MsoControlType.msoControlButton, Temporary: true);
            button.Style = Office.MsoButtonStyle.msoButtonCaption;
            button.Caption = button.TooltipText = Text(captionKey);
            // The wrapper shows a click's exception itself instead of letting it reach Outlook.
            button.Click += (Office.CommandBarButton ctrl, ref bool cancel) =>
            {
                try { click(ctrl, ref cancel); }
                catch (Exception ex) { Errors.Show(ex); }
            };
            return button;
        }

        private static Office.CommandBarPopup AddPopup(Office.CommandBarControls controls, string captionKey)
        {
            Office.CommandBarPopup popup = (Office.CommandBarPopup)controls.Add(Office.MsoControlType.msoControlPopup, Temporary: true);
            popup.Caption = Text(captionKey);
            return popup;
        }

        private void AddMenus()
        {
            Office.CommandBars commandBars = olExplorer.CommandBars;
            menuXPanel = AddPopup(commandBars.ActiveMenuBar.Controls, "menuXPanel");
            Office.CommandBarControls menu = menuXPanel.Controls;
            AddButton(menu, "menuAnalyzeEmail", (Office.CommandBarButton c, ref bool d) => xPanelManager.RequestShowAnalyzeProgress());
            AddButton(menu, "menuViewSiderBar", (Office.CommandBarButton c, ref bool d) => xPanelManager.SetPanelVisible(true)).BeginGroup = true;
            AddButton(menu, "menuViewQueue", (Office.CommandBarButton c, ref bool d) => xPanelManager.ShowQueuePanel());
            AddButton(menu, "menuShowVIPQueues", menuShowVIPQueues_Click);
            AddButton(menu, "menuShowAllEmails", (Office.CommandBarButton c, ref bool d) => { if (!TrailExpired()) ContactNetworkForm().ShowAll(); });
            Office.CommandBarPopup search = AddPopup(menu, "menuSearchParticipantEmails");
            AddButton(search.Controls, "menuSearchParticipantFromEmails", (Office.CommandBarButton c, ref bool d) => SearchParticipantEmails(SearchParticipant.SearchParticipantTypes.FromPerson));
            AddButton(search.Controls, "menuSearchParticipantToEmails", (Office.CommandBarButton c, ref bool d) => SearchParticipantEmails(SearchParticipant.SearchParticipantTypes.ToPerson));
            AddButton(menu, "menuSetupSubjectMasks", menuSetupSubjectMasks_Click);
            AddButton(menu, "menuOption", menuOption_Click).BeginGroup = true;
            AddButton(menu, "menuTellAFriend", (Office.CommandBarButton c, ref bool d) =>
                rdoMailManager.SendOutlookMail(ResourceUtils.GetMessage("tellFriendSubject"), ResourceUtils.GetMessage("tellAFriend")));
            menuBuy = AddButton(menu, "menuBuy", menuBuy_Click);
            menuBuy.BeginGroup = true;
            menuActive = AddButton(menu, "menuActive", menuActive_Click);
            AddButton(menu, "menuHelp", (Office.CommandBarButton c, ref bool d) => Process.Start(GarneVo.Utils.Helper.ConfigHelper.GetApplicationSetting("helpAddress"))).BeginGroup = true;

            // The toolbar's caption is the same text as the menu's.
            toolBar = commandBars.Add(Text("menuXPanel"), Office.MsoBarPosition.msoBarTop, Temporary: true);
            AddButton(toolBar.Controls, "menuAnalyzeEmail", (Office.CommandBarButton c, ref bool d) => xPanelManager.RequestShowAnalyzeProgress());
            AddButton(toolBar.Controls, "menuViewSiderBar", (Office.CommandBarButton c, ref bool d) => xPanelManager.SetPanelVisible(true));
            toolBar.Visible = true;
            EnableMenuByActived();
        }

        /// <summary>Buy and Activate stay until the product is activated.</summary>
        private void EnableMenuByActived()
        {
            // Buy and Activate are both visible until activation, and both hidden after it.
            menuBuy.Visible = menuActive.Visible = !ProjectUtils.IsActived();
        }

        /// <summary>The panel's rule for its own windows: without activation an expired trial opens nothing.</summary>
        private static bool TrailExpired()
        {
            int remainDays;
            // The remaining days are not used. Opening the expiry window is a side effect of this
            // check.
            if (!ProjectUtils.IsActived() && ProjectUtils.IsTrailExpire(out remainDays))
            {
                ProjectUtils.OpenTrailExpire();
                return true;
            }
            return false;
        }

        private ContactNetwork ContactNetworkForm()
        {
            // An open ContactNetwork is reused, and a new one is built only when none exists.
            return ContactNetwork.Instance ?? new ContactNetwork(rdoMailManager, cemLibManager, outlookContactsManager, conversationBusiness,
                new ParticipantBusiness(elmDB), new SearchEmailBusiness(elmDB, contentDB), new SearchAttachmentBusiness(elmDB, contentDB));
        }

        private void SearchParticipantEmails(SearchParticipant.SearchParticipantTypes type)
        {
            if (TrailExpired())
                return;
            using (SearchParticipant search = new SearchParticipant(cemLibManager, new SearchEmailBusiness(elmDB, contentDB)) { SearchType = type })
            {
                // The dialog closes before the contact window opens. The using block disposes it
                // once ShowDialog returns.
                search.SearchComplated += (participant, searchType) =>
                {
                    search.Close();
                    if (searchType == SearchParticipant.SearchParticipantTypes.FromPerson)
                        ContactNetworkForm().ShowFromPerson(participant);
                    else
                        ContactNetworkForm().ShowToPerson(participant);
                };
                search.ShowDialog();
            }
        }

        private void menuShowVIPQueues_Click(Office.CommandBarButton ctrl, ref bool cancelDefault)
        {
            if (TrailExpired())
                return;
            PriorityQueueManage open = System.Windows.Forms.Application.OpenForms["PriorityQueueManage"] as PriorityQueueManage;
            // Both the stored handle and an open form of that name are needed. Otherwise a new
            // window is made.
            if (PriorityQueueManage.ActiveInstanceHandle != IntPtr.Zero && open != null)
            {
                open.ActiveForm(1, "Auto Queue");
                return;
            }
            PriorityQueueManage manage = new PriorityQueueManage(rdoMailManager, cemLibManager, conversationBusiness, new ParticipantBusiness(elmDB),
                new PriorityQueueBusines(elmDB, contentDB), new CustomQueueSatusBusines(elmDB), new CustomQueueBusines(elmDB), new ScoringRulesBusiness(elmDB), 1);
            // The handle is shared with VIPQueuePanelContainer, so either opener reuses this
            // window.
            PriorityQueueManage.ActiveInstanceHandle = manage.Handle;
            manage.Show();
        }

        /// <summary>The subject masks (custom modes); the panel then shows its mail again under them.</summary>
        private void menuSetupSubjectMasks_Click(Office.CommandBarButton ctrl, ref bool cancelDefault)
        {
            CEMCustomModeBusines modes = new CEMCustomModeBusines(elmDB, contentDB);
            string entryID = xPanelManager.ConversationPanelContainer.CurrentPanelEntryID;
            // With no mail in the panel, the mode is looked up for "", while ShowMail still gets
            // the null.
            new CustomModeManager(rdoMailManager, modes, conversationBusiness).ViewCustomModes(modes.GetCustomRelatedMode(entryID ?? ""));
            // The panel shows the same mail again under the masks as they now stand.
            xPanelManager.ShowMail(entryID, olExplorer.CurrentFolder.StoreID);
        }

        private void menuOption_Click(Office.CommandBarButton ctrl, ref bool cancelDefault)
        {
            // The language is read before the dialog, to tell afterwards whether it changed.
            string language = RegisterUtils.GetCurrentCultureLanguage();
            using (GarneVo.Utils.Form.frmOptions options = new GarneVo.Utils.Form.frmOptions())
                options.ShowDialog();
            if (!RegisterUtils.GetAddinStatus())
            {
                // Switched off in Options: Outlook unloads the add-in.
                addInInstance.Connect = false;
                // The remaining option steps are skipped, since the add-in is being unloaded.
                return;
            }
            xPanelManager.ConversationPanelContainer.SetViewQuickReplyState(RegisterUtils.IsQuickReplyEnabled());
            if (language != RegisterUtils.GetCurrentCultureLanguage())
            {
                xPanelManager.ConversationPanelContainer.ReloadResource();
                // The menus are rebuilt so their captions take the new language.
                RemoveMenus();
                AddMenus();
            }
        }

        private void menuBuy_Click(Office.CommandBarButton ctrl, ref bool cancelDefault)
        {
            // OpenURL returns false when there is no purchase address, and a message is shown
            // instead.
            if (!new BuyNow.BuyNow("GarneVo", "GarneVo").OpenURL())
                MessageBoxEx.Show(Text("buyURLIsEmpty"), ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void menuActive_Click(Office.CommandBarButton ctrl, ref bool cancelDefault)
        {
            GarneVo.Utils.Properties.Settings settings = GarneVo.Utils.Properties.Settings.Default;
            ZenmeNex.GarneVo.Active.ActiveClass.ActiveProduct(Path.Combine(ProjectUtils.GetProgramRunPath(), settings.productdll), settings.productedition, settings.regrootkey);
            // The menu is re-read after the attempt, which may or may not have activated the
            // product.
            EnableMenuByActived();
        }

        private void RemoveMenus()
        {
            // Each Delete has its own try, so a failure of one never stops the other. Failures are
            // ignored.
            try { menuXPanel.Delete(true); } catch { }
            try { toolBar.Delete(); } catch { }
        }
        #endregion

        #region Outlook's events
        private void olExplorer_FolderSwitch()
        {
            // currentItems is null on the first call, from OnStartupComplete.
            if (currentItems != null)
            {
                currentItems.ItemChange -= items_ItemChange;
                currentItems.ItemRemove -= items_ItemRemove;
            }
            // The new Items object is kept in the field so its events keep firing.
            currentItems = olExplorer.CurrentFolder.Items;
            currentItems.ItemChange += items_ItemChange;
            currentItems.ItemRemove += items_ItemRemove;
        }

        /// <summary>The panel shows the conversation of the (first) selected mail.</summary>
        private void olExplorer_SelectionChange()
        {
            // The panel pauses Outlook's selection while it marks the mail it shows read.
            if (StopOutlookSelect)
                return;
            try
            {
                string storeID = olExplorer.CurrentFolder.StoreID;
                // The list is rebuilt on every change. Items that are not mail are left out, and
                // every entry takes the current folder's StoreID.
                selectedMails.Clear();
                foreach (object item in olExplorer.Selection)
                {
                    Outlook.MailItem mail = item as Outlook.MailItem;
                    if (mail != null)
                        selectedMails.Add(new KeyValuePair<string, string>(mail.EntryID, storeID));
                }
                // An empty selection, or one without mail, leaves the panel as it was.
                if (selectedMails.Count > 0)
                    xPanelManager.ShowMail(selectedMails[0].Key, storeID);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        private void items_ItemChange(object item)
        {
            Outlook.MailItem mail = item as Outlook.MailItem;
            // With no subscriber, no RDO read is made.
            if (mail == null || OnOutlookEmailModified == null)
                return;
            try
            {
                RDOMail rdoMail = rdoMailManager.ReadRdoMail(mail.EntryID, ((Outlook.MAPIFolder)mail.Parent).StoreID);
                OnOutlookEmailModified(RdoMailManager.TransformRdoMailToRelatedEmail(rdoMail));
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>Outlook does not say which item went: the selected mails that are no longer there are the deleted ones.</summary>
        private void items_ItemRemove()
        {
            try
            {
                // ToArray is used because entries are removed inside the loop.
                foreach (KeyValuePair<string, string> selected in selectedMails.ToArray())
                {
                    try
                    {
                        // If the lookup succeeds the mail still exists and is skipped. A
                        // COMException means it is gone.
                        rdoSession.GetMessageFromID(selected.Key, selected.Value);
                        continue;
                    }
                    catch (COMException)
                    {
                    }
                    selectedMails.Remove(selected);
                    RelatedEmail deleted = conversationBusiness.EmailBusines.GetRelatedEmail(selected.Key);
                    // EntryID and StoreID are taken from the selection, since the removed mail can
                    // no longer be read.
                    deleted.EntryID = selected.Key;
                    deleted.StoreID = selected.Value;
                    if (OnOutlookEmailDeleted != null)
                        OnOutlookEmailDeleted(deleted);
                }
                // This is raised once per removal event, even when no selected mail was found
                // deleted.
                if (OnOutlookEmailDeleteComplated != null)
                    OnOutlookEmailDeleteComplated();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>A new mail goes to the analysis service's list of new mails.</summary>
        private void items_ItemAdd(object item)
        {
            Outlook.MailItem mail = item as Outlook.MailItem;
            if (mail != null)
                RegisterUtils.AddNewMail(mail.EntryID, ((Outlook.MAPIFolder)mail.Parent).StoreID);
        }

        private void inspectors_NewInspector(Outlook.Inspector inspector)
        {
            NewInspector newInspector = new NewInspector(inspector) { CeMLibManager = cemLibManager };
            newInspector.CloseInspectorEventHandler += newInspector_CloseInspectorEventHandler;
            newInspectors[newInspector.ID] = newInspector;
        }

        private void newInspector_CloseInspectorEventHandler(object sender, CloseInspectorEventArg e)
        {
            NewInspector newInspector;
            // An ID that is not in the dictionary is ignored.
            if (newInspectors.TryGetValue(e.ID, out newInspector))
            {
                newInspector.RemoveToolbar();
                newInspectors.Remove(e.ID);
            }
        }
        #endregion

        #region Mouse and keyboard hooks of Outlook's thread (Windows only)
        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HOOKPROC lpfn, IntPtr hMod, int dwThreadId);
        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr hhk);
        [DllImport("user32.dll")]
        private static extern int CallNextHookEx(IntPtr hhk, int nCode, int wParam, int lParam);
        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();

        private void InstallHooks()
        {
            // On any platform but Win32NT no hooks are installed, and both handles stay
            // IntPtr.Zero.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            mouseHookProc = (nCode, wParam, lParam) =>
            {
                if (OnMouseHookSendMessage != null)
                    OnMouseHookSendMessage(nCode, wParam, lParam);
                // Mouse input is always passed on, and the subscribers' return values are ignored.
                return CallNextHookEx(mouseHook, nCode, wParam, lParam);
            };
            keyboardHookProc = (nCode, wParam, lParam) =>
            {
                // The modifier state is read at the moment the hook is called.
                Keys modifiers = Control.ModifierKeys;
                // With several subscribers, only the last one's return value decides whether the
                // key is swallowed.
                if (OnKeyboardHookSendMessage != null && OnKeyboardHookSendMessage((modifiers & Keys.Shift) != 0, (modifiers & Keys.Control) != 0, nCode, wParam, lParam) == 1)
                    return 1;
                return CallNextHookEx(keyboardHook, nCode, wParam, lParam);
            };
            // With the current thread's ID and no module, the hooks see only input to Outlook's UI
            // thread.
            mouseHook = SetWindowsHookEx(7, mouseHookProc, IntPtr.Zero, GetCurrentThreadId());        // WH_MOUSE
            keyboardHook = SetWindowsHookEx(2, keyboardHookProc, IntPtr.Zero, GetCurrentThreadId());  // WH_KEYBOARD
        }
        #endregion

        #region Release
        public void OnBeginShutdown(ref Array custom)
        {
            // Shutdown and disconnection both come here, and the guard makes the second call do
            // nothing.
            UnInitHandler();
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            UnInitHandler();
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>Releases what the add-in made, once (explorer close, shutdown or unload).</summary>
        private void UnInitHandler()
        {
            // olExplorer is null when startup never ran, so there is nothing to release.
            if (runningUnInitHandler || olExplorer == null)
                return;
            // The flag is set before any work, so a re-entrant call during the release, such as
            // the explorer's Close, returns at once.
            runningUnInitHandler = true;
            try
            {
                // The hooks are removed first, so no input callback reaches objects that are being
                // released.
                if (mouseHook != IntPtr.Zero) UnhookWindowsHookEx(mouseHook);
                if (keyboardHook != IntPtr.Zero) UnhookWindowsHookEx(keyboardHook);
                olExplorer.SelectionChange -= olExplorer_SelectionChange;
                olExplorer.FolderSwitch -= olExplorer_FolderSwitch;
                olExplorer.ExplorerEvents_Event_Close -= UnInitHandler;
                inspectors.NewInspector -= inspectors_NewInspector;
                inboxItems.ItemAdd -= items_ItemAdd;
                sentItems.ItemAdd -= items_ItemAdd;
                currentItems.ItemChange -= items_ItemChange;
                currentItems.ItemRemove -= items_ItemRemove;
                foreach (NewInspector newInspector in newInspectors.Values)
                    newInspector.RemoveToolbar();
                newInspectors.Clear();
                RemoveMenus();
                // Clearing the static events drops the references to handlers of the disposed
                // panels.
                OnOutlookEmailDeleted = null;
                OnOutlookEmailDeleteComplated = null;
                OnOutlookEmailModified = null;
                OnMouseHookSendMessage = null;
                OnKeyboardHookSendMessage = null;

                // Objects are released in roughly the reverse of their creation: the service, the
                // panel, the databases, the session, then the invoker.
                analyzeServiceManager.StopAnalyzeService();
                xPanelManager.Dispose();
                elmDB.CloseDB();
                contentDB.CloseDB();
                rdoSession.Logoff();
                ProjectUtils.InvokeMethod.Dispose();
            }
            catch (Exception ex)
            {
                // A failure stops the remaining steps. It is only logged, and the flag keeps them
                // from being retried.
                _log.Error(ex);
            }
        }
        #endregion
    }
}
