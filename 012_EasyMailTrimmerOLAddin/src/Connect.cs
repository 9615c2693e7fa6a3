/*
 * Connects the add-in to Outlook through IDTExtensibility2 and IRibbonExtensibility. It holds COM
 * references to the application, the explorer and the inspectors, along with the command bar menu
 * and toolbar controls it owns. OnConnection stores the host objects, the click handlers start a
 * trimming run or open trimmed-mail views, options, activation and help, and inspector events keep
 * m_Windows and newInspectors in step with open mail windows. Below Outlook major version 12 each
 * inspector gets a legacy toolbar; from 12 on, GetCustomUI supplies ribbon XML whose button goes
 * through mailToolbarViewTrimmedEmails_Click. Teardown runs once through UnInitHandler, reached
 * from shutdown, user disconnection or explorer close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Extensibility;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using EasyMailTrimmer.Common;
using EasyMailTrimmer.UI;
using EasyMailTrimmer.BLL;

using System.IO;
using System.Runtime.InteropServices.ComTypes;

using System.Reflection;
using EasyMailTrimmerOLAddin.Common;

using EasyMailTrimmerOLAddin.UI;

using Microsoft.Win32;




using EasyMailTrimmerOLAddin.Office2007;


using ZenmeNex.GarneVo.Active;
using System.Resources; 
using frmPrepareDataProgressbar = GarneVo.Utils.Form.frmPrepareDataProgressbar;

namespace EasyMailTrimmerOLAddin {
    [Guid("FAA524D2-ECD0-43DE-B555-B7200446BA3A"),
    ProgId("EasyMailTrimmerOLAddin.Connect")]
    public partial class Connect :  IDTExtensibility2, IRibbonExtensibility {
        /// <summary>
        /// The COM add-in object handed in by OnConnection; menuOption_Click sets its Connect to
        /// false to unload the add-in when the options turn it off.
        /// </summary>
        private Office.COMAddIn outLookAddInInstance;
        /// <summary>
        /// Host application, used to create mail items, read the version string and reach the
        /// session and active explorer; it is released and nulled when the explorer closes.
        /// </summary>
        private Outlook.Application olApplication;
        private Outlook.ExplorerClass olExplorer;
        /// <summary>
        /// The trimmer from the latest menuMailTrimmer_Click, kept so explorer close can cancel its
        /// background worker.
        /// </summary>
        private EmailsTrimmer emailsTrimmer;
        /// <summary>
        /// Top-level popup that holds the menu buttons; UnInitHandler deletes it last, after its
        /// child items.
        /// </summary>
        private Office.CommandBarPopup menuEMT = null;



        private Office.CommandBarButton menuMailTrimmer = null;


        private Office.CommandBarPopup menuViewTrimmedEmails = null;


        private Office.CommandBarButton menuViewTrimmedEmailsAll = null;
        private Office.CommandBarButton menuViewTrimmedEmailsSelected = null;

        private Office.CommandBarButton menuOption = null;
        private Office.CommandBarButton menuTellAFriend = null;

        private Office.CommandBarButton menuProductActivation = null;

        private Office.CommandBarButton menuBuy = null;
        private Office.CommandBarButton menuHelp = null;

        private Office.CommandBarButton menuAbout = null;

  

        private Office.CommandBar toolBar = null;

        private Office.CommandBarButton toolBarMailTrimmer = null;

        private Office.CommandBarPopup toolBarViewTrimmedEmails = null;


        private Office.CommandBarButton toolBarViewTrimmedEmailsAll = null;

        private Office.CommandBarButton toolBarViewTrimmedEmailsSelected = null;




        private Outlook.Inspectors inspectors;


        /// <summary>
        /// NewInspector wrappers keyed by their ID; an entry is removed when its window closes or
        /// during UnInitHandler, which then sets the field to null.
        /// </summary>
        private Dictionary<string, NewInspector> newInspectors;




        /// <summary>
        /// Cache of the crash list, refilled from PublicClass.ReadCrashEmailList in
        /// CheckCrashEmail.
        /// </summary>
        private Dictionary<string, string> crashedEmailList = new Dictionary<string, string>();


        /// <summary>
        /// Set on the first UnInitHandler call and never cleared, so every later call returns at
        /// once.
        /// </summary>
        private bool runningUnInitHandler = false;
        /// <summary>
        /// Activation state as last read by PublicClass.CheckIsActived; EnableMenuByActived shows
        /// or hides the activation and buy menus from it.
        /// </summary>
        private bool isActived = false;

        /// <summary>
        /// Inspector windows known to the add-in; FindOutlookInspector matches ribbon contexts
        /// against this list by reference.
        /// </summary>
        private List<Outlook.Inspector> m_Windows = new List<Outlook.Inspector>();







        public Connect() {




        }

       

        /// <summary>
        /// The add-in stays inert if either host argument is not of the expected interop type,
        /// because the method returns before storing the application.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref System.Array custom) {
            try {
                System.Windows.Forms.Application.EnableVisualStyles();
                outLookAddInInstance = addInInst as Office.COMAddIn;
                if (outLookAddInInstance == null)
                    return;
                olApplication = application as Outlook.Application;
                if (olApplication == null)
                    return;
                // A load after Outlook has already started does not get OnStartupComplete from the
                // host, so the call is made here to run the same setup.
                if (connectMode == ext_ConnectMode.ext_cm_AfterStartup) {
                    OnStartupComplete(ref custom);
                }
            } catch (Exception ex) {
                Utils.ShowError(ex);
            }
         
        }
        /// <summary>
        /// An empty stored entry ID means no crash is pending. If the user answers No, the ID is
        /// kept and the prompt appears again on the next call.
        /// </summary>
        private void CheckCrashEmail() {
            string crashedEntryId = PublicClass.GetCrashedEmailEntryID();
            if (crashedEntryId != "") {

                if (MessageBox.Show("Sorry, EasyMailTrimmer has encountered an error during analysis.  Reporting this error will help us to improve our product.  \r\nPlease make sure there is no confidential information prior to respond to the prompt below.\r\n\nDo you want to send the error emails to ZenmeNex technical support?", "Prompt", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                    // The crashed message is looked up by its entry ID in the current session, and
                    // Trim removes stray whitespace from the stored value.
                    Outlook.MailItem crashedEmail = (Outlook.MailItem)olApplication.Session.GetItemFromID(crashedEntryId.Trim(), "");
                    Outlook.MailItem mailItem = (Outlook.MailItem)olApplication.CreateItem(Outlook.OlItemType.olMailItem);
                    mailItem.Subject = PublicClass.GetMessage("Message_00027");
                    mailItem.To = PublicClass.GetMessage("Message_00028");
                    mailItem.Body = PublicClass.GetMessage("Message_00029");
                    // Attaches a copy of the crashed mail at position 1, with its subject as the
                    // display name. Display(false) opens the report non-modally so the user can
                    // review it before sending.
                    mailItem.Attachments.Add(crashedEmail, Outlook.OlAttachmentType.olByValue, 1, crashedEmail.Subject);
                    mailItem.Display(false);
                    crashedEmailList = PublicClass.ReadCrashEmailList();

                    // Records the entry ID once, then rereads the list so the cache matches what
                    // was stored.
                    if (!crashedEmailList.ContainsKey(crashedEntryId)) {
                        PublicClass.AddCrashEmailToCrashList(crashedEntryId);
                    }
                    crashedEmailList = PublicClass.ReadCrashEmailList();
                    // Clears the pending ID so the same crash is not offered again.
                    PublicClass.SetCrashedEmailEntryID("");
                }
            }

          
        }

        /// <summary>
        /// Registers a newly opened inspector: it is added to m_Windows unless it is already there,
        /// then wrapped in a NewInspector that reports its own close.
        /// </summary>
        private void inspectors_NewInspector(Outlook.Inspector Inspector) {
            Outlook.Inspector theInspector = this.FindOutlookInspector(Inspector);
            if (theInspector == null) {
                this.m_Windows.Add(Inspector);
            }

            if (newInspectors == null) {
                newInspectors = new Dictionary<string, NewInspector>();
            }

            NewInspector newInspectorChange = new NewInspector(Inspector);

            // Takes the first two characters of the version as the major number, for example
            // "11.0.8206.0" gives 11, which gets the legacy toolbar; "12.0..." gives 12, which
            // relies on the ribbon instead.
            if (Convert.ToInt32(olApplication.Version.Substring(0, 2)) < 12) {
                // If the toolbar cannot be added, the wrapper is neither subscribed nor stored,
                // although the inspector remains in m_Windows.
                if (newInspectorChange.AddToolbar() == false) {
                    return;
                }
            }

            newInspectorChange.CloseInspectorEventHandler += new EventHandler<CloseInspectorEventArg>(newInspector_CloseInspectorEventHandler);
            // A duplicate ID keeps the first stored wrapper; the new one still has the close
            // handler attached.
            if (!newInspectors.ContainsKey(newInspectorChange.ID)) {
                newInspectors.Add(newInspectorChange.ID, newInspectorChange);
            }
        }



        /// <summary>
        /// Ribbon callback for the read or compose window button. control.Context is the inspector
        /// hosting the ribbon, and nothing happens if it is not in m_Windows.
        /// </summary>
        public void mailToolbarViewTrimmedEmails_Click(IRibbonControl control) {
            Outlook.Inspector window = FindOutlookInspector(control.Context);

            if (window != null) {
                try {
                    Outlook.MailItem mailToView = window.CurrentItem as Outlook.MailItem;

                    // Shows the "nothing trimmed" message when the mail has no entry ID, as with
                    // an unsaved item, or when no registry subkey named by that entry ID exists
                    // under the TrimmedEmails key of the current user.
                    if (mailToView.EntryID == null
                        || mailToView.EntryID == ""
                        || Registry.CurrentUser.OpenSubKey(@"Software\ZenmeNex\EasyMailTrimmer\TrimmedEmails\" + mailToView.EntryID) == null
                        ) {
                        MessageBox.Show(Utils.GetMessage("Message_00003"), "EasyMailTrimmer", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    } else {
                        // Opens the trimmed-mail view limited to this message, non-modally.
                        frmTrimmedEmails trimmedEmailsOfSenders = new frmTrimmedEmails(mailToView.EntryID, frmTrimmedEmails.ViewMode.isThisMail);

                        trimmedEmailsOfSenders.Show();
                    }
                } catch {
                    throw;
                }
            }
        }


        /// <summary>
        /// Compares by reference against the tracked inspectors and returns null if the list has
        /// been cleared to null by UnInitHandler.
        /// </summary>
        private Outlook.Inspector FindOutlookInspector(object window) {
            if (m_Windows != null) {
                foreach (Outlook.Inspector inspect in m_Windows) {
                    if (inspect == window) {
                        return inspect;
                    }
                }

                return null;
            } else {
                return null;
            }
        }
        /// <summary>
        /// Raised by a NewInspector when its window closes; sender is that wrapper and e.ID is its
        /// dictionary key. Each step swallows its own errors so closing a mail window never shows a
        /// failure.
        /// </summary>
        private void newInspector_CloseInspectorEventHandler(object sender, CloseInspectorEventArg e) {
            try {
                if (m_Windows != null) {
                    try {
                        NewInspector value = ((NewInspector)(sender));
                        m_Windows.Remove(value.Inspector);
                    } catch {
                    }
                }

                if (newInspectors != null) {
                    try {
                        // The toolbar is removed before the entry is dropped, so the wrapper is
                        // still reachable when its toolbar is taken down.
                        NewInspector newinspectorChange = newInspectors[e.ID];
                        newinspectorChange.RemoveToolbar();
                    } catch {
                    }
                    newInspectors.Remove(e.ID);
                }
            } catch {
            }
        }


        /// <summary>
        /// The order matters: background trimming is cancelled first, then controls are deleted
        /// while the host objects are still live, and only then are the COM references released.
        /// </summary>
        void olExplorer_ExplorerEvents_Event_Close() {
            try {
                if (emailsTrimmer != null)
                    emailsTrimmer.CancelBackgroundWorker();

                UnInitHandler();

                DisposeObject(inspectors);



                DisposeObject(olExplorer);




                DisposeObject(olApplication);
        
                DisposeObject(outLookAddInInstance);

                // DisposeObject only clears its own parameter, so the fields are nulled here to
                // drop the add-in's references.
                inspectors = null;



                olExplorer = null;



                olApplication = null;
   
                outLookAddInInstance = null;
            } catch (Exception ex) {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Normal Outlook shutdown path; the runningUnInitHandler guard makes later calls from
        /// close or disconnect do nothing.
        /// </summary>
        public void OnBeginShutdown(ref Array custom) {
            this.UnInitHandler();
        }

        /// <summary>
        /// Deletes every owned command bar control, drops the inspector wrappers and lists, and
        /// releases references. Each control sits in its own try so one failed Delete does not stop
        /// the rest, and a field is nulled only after its Delete succeeds.
        /// </summary>
        private void UnInitHandler() {
            //Prevent Clear memory more than once.
            try{
                if (this.runningUnInitHandler == true)
                    return;


                this.runningUnInitHandler = true;

                // Toolbar buttons are deleted before the toolbar itself, and menu items before the
                // menuEMT popup, so children go before their container.
                if (this.toolBarMailTrimmer != null) {
                    try {
                        this.toolBarMailTrimmer.Delete(true);
                        this.toolBarMailTrimmer = null;
                    } catch {
                    }
                }

                if (this.toolBarViewTrimmedEmails != null) {
                    try {
                        this.toolBarViewTrimmedEmails.Delete(true);
                        this.toolBarViewTrimmedEmails = null;
                    } catch {

                    }
                }

                if (this.toolBarViewTrimmedEmailsAll != null) {
                    try {
                        this.toolBarViewTrimmedEmailsAll.Delete(true);
                        this.toolBarViewTrimmedEmailsAll = null;
                    } catch {

                    }
                }
                if (this.toolBarViewTrimmedEmailsSelected != null) {
                    try {
                        this.toolBarViewTrimmedEmailsSelected.Delete(true);
                        this.toolBarViewTrimmedEmailsSelected = null;
                    } catch {

                    }
                }

   
                if (this.toolBar != null) {
                    try {
                        this.toolBar.Delete();
                        this.toolBar = null;
                    } catch {
                    }
                }



                if (menuMailTrimmer != null) {
                    try {
                        menuMailTrimmer.Delete(true);
                        menuMailTrimmer = null;
                    } catch {
                    }
                }

                if (menuViewTrimmedEmails != null) {
                    try {
                        menuViewTrimmedEmails.Delete(true);
                        menuViewTrimmedEmails = null;
                    } catch {

                    }
                }

                if (menuViewTrimmedEmailsAll != null) {
                    try {
                        menuViewTrimmedEmailsAll.Delete(true);
                        menuViewTrimmedEmailsAll = null;
                    } catch {

                    }
                }
                if (menuViewTrimmedEmailsSelected != null) {
                    try {
                        menuViewTrimmedEmailsSelected.Delete(true);
                        menuViewTrimmedEmailsSelected = null;
                    } catch {

                    }
                }

                if (menuOption != null) {
                    try {
                        this.menuOption.Delete(true);
                        this.menuOption = null;
                    } catch {

                    }
                }
                if (menuTellAFriend != null) {
                    try {
                        this.menuTellAFriend.Delete(true);
                        this.menuTellAFriend = null;
                    } catch {

                    }
                }
                if (menuBuy != null) {
                    try {
                        this.menuBuy.Delete(true);
                        this.menuBuy = null;
                    } catch {

                    }
                }
                if (menuProductActivation != null) {
                    try {
                        this.menuProductActivation.Delete(true);
                        this.menuProductActivation = null;
                    } catch {

                    }
                }


                if (menuHelp != null) {
                    try {
                        this.menuHelp.Delete(true);
                        this.menuHelp = null;
                    } catch {

                    }
                }


                if (menuAbout != null) {
                    try {
                        this.menuAbout.Delete(true);
                        this.menuAbout = null;

                    } catch {

                    }
                }

                if (menuEMT != null) {
                    try {
                        menuEMT.Delete(true);
                        menuEMT = null;
                    } catch {

                    }
                }


                try {
                    if (emailsTrimmer != null)
                        emailsTrimmer = null;
                } catch {
                }


                //---Remove Inspector
                try {
                    if (newInspectors != null) {

                        // Enumerates a copy of the pairs because removing entries from a
                        // Dictionary while enumerating it directly throws
                        // InvalidOperationException.
                        foreach (KeyValuePair<string, NewInspector> item in new List<KeyValuePair<string, NewInspector>>(newInspectors)) {
                            try {
                                item.Value.RemoveToolbar();
                            } catch {
                            }
                            newInspectors.Remove(item.Value.ID);
                        }

                    }

                    // Releases the Inspectors collection after every wrapper has removed its
                    // toolbar.
                    DisposeObject(inspectors);

                    try {
                        newInspectors.Clear();
                    } catch {
                    }
                    newInspectors = null;

                } catch {
                }
                try {
                    try {
                        this.m_Windows.Clear();

                    } catch {
                    }
                    this.m_Windows = null;
                } catch {
                }


                try {
                    this.m_Ribbon = null;
                } catch {
                }
            }catch(SystemException se){
                throw se;
            }finally {
                // Forces a collection and waits for finalizers so the runtime callable wrappers
                // dropped above are finalized before Outlook carries on.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Calls Marshal.ReleaseComObject until the count reaches zero, fully detaching the runtime
        /// wrapper however many references it holds; any other object, or null, is left untouched.
        /// </summary>
        public static void DisposeObject(object obj) {
            try {
                // Only a COM object has a reference count to release (the stand-ins are plain objects).
                if (obj == null || !System.Runtime.InteropServices.Marshal.IsComObject(obj))
                    return;
                while (System.Runtime.InteropServices.Marshal.ReleaseComObject(obj) > 0) {
                }
            } catch {
                throw;
            } finally {
                obj = null;
            }
        }








        private void menuProductActivation_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                // Builds the product DLL path next to the running assembly. For example, a
                // directory of D:\Addin gives "D:\Addin\" followed by the productDLL setting,
                // whose default is EasyMailTrimmerOLAddin.dll.
                string dllLocation = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).DirectoryName + @"\" + Properties.Settings.Default.productDLL;
                string productEdition = Properties.Settings.Default.productEdition;
                string activeRegKey = Properties.Settings.Default.activeRegKey;

                // Runs activation with the edition and registry key from settings, then rereads
                // the activation state rather than assuming it succeeded.
                ActiveClass.ActiveProduct(dllLocation, productEdition, activeRegKey);

                //是否注册
                isActived = PublicClass.CheckIsActived();
                if (isActived) {
                    EnableMenuByActived();  
                
                    // Lets pending window messages run so the menu change shows at once.
                    System.Windows.Forms.Application.DoEvents();
                }
                
            } catch (System.Exception ee) {
                Utils.ShowError(ee);
            }
        }


        private void menuMailTrimmer_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                // EmailsTrimmer.end is a static flag; while it is false a click does nothing, so
                // only one trimming run starts at a time.
                if (!EmailsTrimmer.end) {
                    return;
                }

                // The flag is cleared before the trimmer is created, so a second click during
                // set-up is ignored.
                EmailsTrimmer.end = false;
                emailsTrimmer = new EmailsTrimmer();
                // Trims using the system temp folder as the working path.
                emailsTrimmer.TrimEmail(Path.GetTempPath(), true);
            } catch (System.Exception ee) {
                Utils.ShowError(ee);
            }
        }


        private void menuViewTrimmedEmailsAll_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                // The parameterless form shows all trimmed emails, non-modally.
                frmTrimmedEmails trimmedEmailsOfSenders = new frmTrimmedEmails();
                trimmedEmailsOfSenders.Show();

            } catch (System.Exception ee) {
                Utils.ShowError(ee);
            }
        }
        //查看隔离区 查看选项邮件
        private void menuViewTrimmedEmailsSelected_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                ArrayList emailEntryIDList = new ArrayList();
                // The progress form is shown with a wait cursor, and DoEvents lets it paint before
                // the selection loop ties up the UI thread.
                frmPrepareDataProgressbar fpdp = new frmPrepareDataProgressbar();
                try {
                    fpdp.Show();
                    fpdp.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();

                    foreach (object selection in olApplication.ActiveExplorer().Selection) {
                        // Only mail items give entry IDs; other selected item types, such as
                        // meetings or contacts, are skipped, so the list can be empty.
                        if ((selection as Outlook.MailItem) != null) {
                            emailEntryIDList.Add(((Outlook.MailItem)selection).EntryID);
                        }
                    }
                } catch {
                    throw;
                } finally {
                    fpdp.Cursor = Cursors.Default;
                    fpdp.Close();
                }
                if (emailEntryIDList != null) {
                    frmTrimmedEmails trimmedEmailsOfSenders = new frmTrimmedEmails(emailEntryIDList);

                    trimmedEmailsOfSenders.Show();
                }
            } catch (System.Exception ee) {
                Utils.ShowError(ee);
            }
        }


        //帮助 关于
        private void menuAbout_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                frmAbout fa = new frmAbout();
                // Shows the about window with the add-in version from Utils.GetVersion.
                fa.Show(true, Utils.GetVersion());

            } catch (System.Exception ee) {
                Utils.ShowError(ee);
            }
        }

        private void menuHelp_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                PublicClass.OpenHelp();
            } catch (System.Exception ee) {
                Utils.ShowError(ee);
            }
        }
        private void menuBuy_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                PublicClass.BuyNow();
            } catch (System.Exception ee) {
                Utils.ShowError(ee);
            }
        }
        private void menuTellAFriend_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                string lnkSentence = Utils.GetMessage("tellAFriend");
                
                // Opens a new mail with the localized subject and HTML body and displays it
                // non-modally, leaving the recipient for the user to fill in.
                Microsoft.Office.Interop.Outlook.MailItem toFriendEmail = olApplication.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;
                toFriendEmail.Subject = Utils.GetMessage("tellFriendSubject");
                toFriendEmail.HTMLBody = lnkSentence;
                toFriendEmail.Display(false);
                
            } catch (System.Exception ee) {
                Utils.ShowError(ee);
            }
        }


        private void menuOption_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
            try {
                // The language is captured before the modal options dialog so a change made inside
                // it can be detected afterwards.
                string lang = PublicClass.GetCurrentCultureLanguage();
                frmOptions frmOPtions = new frmOptions();
                frmOPtions.ShowDialog();

                // If the options turned the add-in off, setting Connect to false makes the host
                // unload it, and the caption reload is skipped.
                if (PublicClass.GetAddinStatus() == false) {
                    outLookAddInInstance.Connect = false;
                    return;
                }

                if (lang != PublicClass.GetCurrentCultureLanguage()) {
                    ReloadAddinMenuResource();
                }

            } catch (System.Exception ee) {
                Utils.ShowError(ee);
            }
        }

        #region Disable/Enable when Actived
        /// <summary>
        /// Activation and purchase entries are visible only while the product is not activated.
        /// </summary>
        private void EnableMenuByActived() {
            menuProductActivation.Visible = !isActived;
            menuBuy.Visible = !isActived;
        }
        #endregion

        #region ReloadResource
        /// <summary>
        /// Reapplies every caption and tooltip from the current language resources. Toolbar buttons
        /// reuse the menu keys so both show the same text, and every menu and toolbar field must be
        /// non-null here.
        /// </summary>
        private void ReloadAddinMenuResource() {
            menuEMT.Caption = Utils.GetMessage("menuEMT");


            menuMailTrimmer.Caption = Utils.GetMessage("menuMailTrimmer");


            menuMailTrimmer.TooltipText = Utils.GetMessage("menuMailTrimmer");


            menuViewTrimmedEmails.Caption = Utils.GetMessage("menuViewTrimmedEmails");


            menuViewTrimmedEmails.TooltipText = Utils.GetMessage("menuViewTrimmedEmails");


            menuViewTrimmedEmailsAll.Caption = Utils.GetMessage("menuViewTrimmedEmailsAll");


            menuViewTrimmedEmailsAll.TooltipText = Utils.GetMessage("menuViewTrimmedEmailsAll");

            menuViewTrimmedEmailsSelected.Caption = Utils.GetMessage("menuViewTrimmedEmailsSelected");


            menuViewTrimmedEmailsSelected.TooltipText = Utils.GetMessage("menuViewTrimmedEmailsSelected");
            menuOption.Caption = Utils.GetMessage("menuOption");


            menuOption.TooltipText = Utils.GetMessage("menuOption");

            menuTellAFriend.Caption = Utils.GetMessage("menuTellAFriend");


            menuTellAFriend.TooltipText = Utils.GetMessage("menuTellAFriend");

            menuBuy.Caption = Utils.GetMessage("menuBuy");
            menuBuy.TooltipText = Utils.GetMessage("menuBuy");
            menuProductActivation.Caption = Utils.GetMessage("menuProductActivation");
            menuProductActivation.TooltipText = Utils.GetMessage("menuProductActivation");

            menuHelp.Caption = Utils.GetMessage("menuHelp");


            menuHelp.TooltipText = Utils.GetMessage("menuHelp");

            menuAbout.Caption = Utils.GetMessage("menuAbout");


            menuAbout.TooltipText = Utils.GetMessage("menuAbout");

            toolBar.NameLocal = Utils.GetMessage("toolBar");


            toolBarMailTrimmer.Caption = Utils.GetMessage("menuMailTrimmer");

            toolBarMailTrimmer.TooltipText = Utils.GetMessage("menuMailTrimmer");


            toolBarViewTrimmedEmails.Caption = Utils.GetMessage("menuViewTrimmedEmails");


            toolBarViewTrimmedEmails.TooltipText = Utils.GetMessage("menuViewTrimmedEmails");


            toolBarViewTrimmedEmailsAll.Caption = Utils.GetMessage("menuViewTrimmedEmailsAll");


            toolBarViewTrimmedEmailsAll.TooltipText = Utils.GetMessage("menuViewTrimmedEmailsAll");
            toolBarViewTrimmedEmailsSelected.Caption = Utils.GetMessage("menuViewTrimmedEmailsSelected");


            toolBarViewTrimmedEmailsSelected.TooltipText = Utils.GetMessage("menuViewTrimmedEmailsSelected");
        }
        #endregion

        /// <summary>
        /// Only a user-initiated disconnect cleans up here; ordinary shutdown reaches UnInitHandler
        /// through OnBeginShutdown.
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom) {
            try {
                if (disconnectMode == ext_DisconnectMode.ext_dm_UserClosed) {
                    UnInitHandler();

                }
            } catch (System.Exception ee) {
                Utils.ShowError(ee);
            }

        }

        public void OnAddInsUpdate(ref Array custom) {

        }


        #region IRibbonExtensibility Members

        /// <summary>
        /// Ribbon handle from OnLoadCustomUI; UnInitHandler sets it to null.
        /// </summary>
        private IRibbonUI m_Ribbon;


        /// <summary>
        /// Supplies markup only for the mail read and compose inspector ribbons; any other ribbon
        /// ID, or a major version below 12, gets an empty string and so no customization.
        /// </summary>
        public string GetCustomUI(string ribbonID) {
            // Return RibbonX customization markup for Outlook.
            //You must use “urn:schemas-microsoft-com:office:office” as the xmlns attribute value.

            if (ribbonID == "Microsoft.Outlook.Mail.Read"
                || ribbonID == "Microsoft.Outlook.Mail.Compose") {
                string ribbonXml = "";
                if (Convert.ToInt32(olApplication.Version.Substring(0, 2)) >= 12) {

                    // The markup comes from the RibbonX resource, with the placeholder token
                    // replaced by its localized label.
                    ribbonXml = Properties.Resources.RibbonX;



                    //--语言设定
                    ribbonXml = ribbonXml.Replace("menuViewTrimmedEmailsInMail", Utils.GetMessage("menuViewTrimmedEmailsInMail")).Replace("&", "");
                }
                // Every ampersand is stripped after substitution, because a bare & in the XML
                // would make the markup invalid.
                return ribbonXml;
            }

            return string.Empty;
        }

        /// <summary>
        /// Called by the host once the custom markup loads.
        /// </summary>
        public void OnLoadCustomUI(IRibbonUI ribbon) {
            m_Ribbon = ribbon;
        }

        /// <summary>
        /// imageId is used as a resource name; ResourceManager.GetObject returns null when no
        /// resource has that name.
        /// </summary>
        public object OnLoadCustomImage(string imageId) {

            return Properties.Resources.ResourceManager.GetObject(imageId);
        }

        /// <summary>
        /// Starts false, so the custom tab visibility callback reports hidden unless the field is
        /// changed.
        /// </summary>
        private bool bshow = false;
        public bool IsCustomTabVisible(IRibbonControl control) {

            return bshow;
        }

        /// <summary>
        /// Starts false, so controls bound to IsCustomEnabled load disabled unless the field is
        /// changed.
        /// </summary>
        private bool bEnable = false;
        public bool IsCustomEnabled(IRibbonControl control) {
            return bEnable;
        }
        #endregion
    }

}
