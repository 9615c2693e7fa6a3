/*
 * Wraps one Outlook inspector window so that its mail item can be sent to the Excel export in
 * export or append mode, either from a temporary command bar or from outside callers. The
 * constructor casts the window and, unless the wrapper serves a single ribbon click, hooks its
 * Close event, which is turned into CloseInspectorEventHandler carrying this wrapper's generated
 * ID. AddToolbar builds the bar only for mail items, and RemoveToolbar finds it again by the same
 * localized caption. Export and Append check that the mail still exists, pick a target folder from
 * where the mail lives, and hand a one-item list to EMEClassLibrary.Export.DoExport together with
 * the store ID set through StoreID.
 */
using System;
using System.Reflection;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using log4net;
using System.Windows.Forms;
using EMEClassLibrary;
using stdole;

namespace EMEOLAddin
{
    internal class NewInspector
    {
        /// <summary>
        /// The constructor's cast to this class throws if the inspector passed in is some other
        /// object, and the Close event is subscribed on this reference.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.InspectorClass olInspector;
        private Microsoft.Office.Core.CommandBar mailToolbar = null;
        /// <summary>
        /// The buttons are kept in fields so that their Click handlers stay attached for as long as
        /// this wrapper is referenced.
        /// </summary>
        private Microsoft.Office.Core.CommandBarButton mailToolbarExportToExcel = null;
        private Microsoft.Office.Core.CommandBarButton mailToolbarAppendToExcel = null;
        private string id;
        /// <summary>
        /// Set only through StoreID and passed unchanged to the folder check and to DoExport; it
        /// stays null until assigned.
        /// </summary>
        private string mStoreID;
        private static ILog mlogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
       /// <summary>
       /// Raised on each Close of a tracked window; never raised for wrappers built with forRibbon
       /// true, because no Close handler is attached for them.
       /// </summary>
       public event EventHandler<CloseInspectorEventArg> CloseInspectorEventHandler;
        public string StoreID
        {
            set { this.mStoreID = value; }
        }
        public string ID
        {
            get { return id; }
        }

        /// <summary>
        /// Wraps the window; forRibbon is true when a ribbon button wraps it for one click only, so
        /// its closing is not followed.
        /// </summary>
        public NewInspector(Microsoft.Office.Interop.Outlook.Inspector inspector, bool forRibbon)
        {
            olInspector = (Microsoft.Office.Interop.Outlook.InspectorClass)inspector;
            // A fresh GUID per wrapper, so two wrappers on the same window still get distinct IDs;
            // the close argument carries it so that listeners can tell which wrapper closed.
            id = Guid.NewGuid().ToString();
            if (!forRibbon)
            {
                olInspector.InspectorEvents_Event_Close += new InspectorEvents_CloseEventHandler(olInspector_InspectorEvents_Event_Close);
            }
        }

        /// <summary>
        /// Adds the export and append buttons to a mail window; false for any other item.
        /// </summary>
        public bool AddToolbar()
        {
            if (!(olInspector.CurrentItem is Microsoft.Office.Interop.Outlook.MailItem))
            {
                return false;
            }
            // Temporary: true keeps Office from saving the bar between sessions; the caption is
            // the "toolBar" resource in the current culture, and RemoveToolbar looks the bar up by
            // that same string.
            mailToolbar = olInspector.CommandBars.Add(PublicFunction.GetMessage("toolBar"), MsoBarPosition.msoBarTop, Temporary: true);
            mailToolbarExportToExcel = Connect.AddButton(mailToolbar.Controls, "menuExportToExcel", EMEOLAddin.Properties.Resources.ExportToExcel,
                EMEOLAddin.Properties.Resources.ExportToExcelMask, mailToolbarExportToExcel_Click);
            mailToolbarAppendToExcel = Connect.AddButton(mailToolbar.Controls, "menuAppendToExcel", EMEOLAddin.Properties.Resources.AppendToExcel,
                EMEOLAddin.Properties.Resources.AppendToExcelMask, mailToolbarAppendToExcel_Click);
            mailToolbar.Visible = true;
            return true;
        }

        private void olInspector_InspectorEvents_Event_Close()
        {
            CloseInspectorEventArg arg = new CloseInspectorEventArg(id);
            OnCloseInspectorRaised(arg);
        }

        protected void OnCloseInspectorRaised(CloseInspectorEventArg e)
        {
            try
            {
                // Copying the delegate first means that an unsubscribe between the null check and
                // the call cannot leave a null handler to invoke.
                EventHandler<CloseInspectorEventArg> handler = CloseInspectorEventHandler;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch
            {
                throw;
            }
        }

        public void RemoveToolbar()
        {
            try
            {
                // Any failure here, such as there being no bar with this caption because
                // AddToolbar returned false for a non-mail item, is logged instead of passed on.
                olInspector.CommandBars[PublicFunction.GetMessage("toolBar")].Delete();         
            }
            catch (System.Exception err)
            {
                mlogger.Error(err.Message, err);          
            }
        }

        /// <summary>
        /// Decides whether the mail was deleted by asking its session to fetch it again by EntryID;
        /// any exception from that lookup counts as removed, including the NullReferenceException
        /// that a null item raises inside the inner try.
        /// </summary>
        private bool ItemIsRemoved(Microsoft.Office.Interop.Outlook.MailItem item)
        {
            try
            {
                bool bRemoved = false; 

                try
                {
                    item.Session.GetItemFromID(item.EntryID, "");
                }
                catch
                {
                    bRemoved = true;
                }

                return bRemoved;

            }
            catch
            {
                throw;
            }
        }

        private void mailToolbarAppendToExcel_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {

                // The as cast yields null for a non-mail item; Append then shows the message004
                // box, because ItemIsRemoved treats the null failure as a deletion.
                Microsoft.Office.Interop.Outlook.MailItem mail = olInspector.CurrentItem as Microsoft.Office.Interop.Outlook.MailItem;
                Append(mail);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Wraps the mail in a one-element list and exports it in append mode; Export follows the
        /// same steps but passes emExport.
        /// </summary>
        public void Append(Microsoft.Office.Interop.Outlook.MailItem mail)
        {
            try
            {

                System.Collections.ArrayList mailArrayList = new System.Collections.ArrayList();
                mailArrayList.Add(mail);

                // A missing item stops here with the localized message004 box, and nothing is
                // exported.
                if (ItemIsRemoved(mail))
                {

                    MessageBox.Show(PublicFunction.GetMessage("message004"), PublicFunction.GetMessage("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // When Utils judges the mail's folder path and store to be the combined
                    // conversations folder, output goes to the folder from
                    // GetEasyCombineMailWorkingFolder; otherwise it goes to the one from
                    // GetExcelSaveFolder(false).
                    if (Utils.CurrentFolderIsCombinedConversationsFolder(this.GetFolderFullPathByMail(mail), this.mStoreID))
                    {
                        Microsoft.Office.Interop.Outlook.MAPIFolder saveFolder = Utils.GetEasyCombineMailWorkingFolder();
                        EMEClassLibrary.Export.DoExport(mailArrayList, EMEClassLibrary.Enums.ExportMode.emAppend, saveFolder, mStoreID);
                    }
                    else
                    {
                        Microsoft.Office.Interop.Outlook.MAPIFolder saveFolder = Utils.GetExcelSaveFolder(false);
                        EMEClassLibrary.Export.DoExport(mailArrayList, EMEClassLibrary.Enums.ExportMode.emAppend, saveFolder, mStoreID);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

       
        /// <summary>
        /// Unlike the append click, this handler logs failures and shows them through
        /// Utils.ShowError rather than passing them back to Office.
        /// </summary>
        private void mailToolbarExportToExcel_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                Microsoft.Office.Interop.Outlook.MailItem mail  = olInspector.CurrentItem as Microsoft.Office.Interop.Outlook.MailItem;
                Export(mail);
            }
            catch (System.Exception err)
            {
                mlogger.Error(err.Message, err);          
                Utils.ShowError(err);
            }
        }

        public void Export(Microsoft.Office.Interop.Outlook.MailItem mail)
        {
            try
            {
                System.Collections.ArrayList mailArrayList = new System.Collections.ArrayList();
                mailArrayList.Add(mail);

                if (ItemIsRemoved(mail))
                {

                    MessageBox.Show(PublicFunction.GetMessage("message004"), PublicFunction.GetMessage("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                else
                {
                    // Same folder choice as in Append; only the export mode differs.
                    if (Utils.CurrentFolderIsCombinedConversationsFolder(this.GetFolderFullPathByMail(mail), this.mStoreID))
                    {
                        Microsoft.Office.Interop.Outlook.MAPIFolder saveFolder = Utils.GetEasyCombineMailWorkingFolder();
                        EMEClassLibrary.Export.DoExport(mailArrayList, EMEClassLibrary.Enums.ExportMode.emExport, saveFolder, mStoreID);
                    }
                    else
                    {
                        Microsoft.Office.Interop.Outlook.MAPIFolder saveFolder = Utils.GetExcelSaveFolder(false);
                        EMEClassLibrary.Export.DoExport(mailArrayList, EMEClassLibrary.Enums.ExportMode.emExport, saveFolder, mStoreID);
                    }
                }
            }
            catch 
            {
                throw;
            }
       }

        /// <summary>
        /// Returns the parent folder's FullFolderPath, or an empty string when the mail is null or
        /// its Parent is not a MAPIFolder.
        /// </summary>
        private string  GetFolderFullPathByMail(Microsoft.Office.Interop.Outlook.MailItem mail )
        {
            try
            {
                string itemFolderFullPath = "";
                if (mail != null)
                {
                    Microsoft.Office.Interop.Outlook.MAPIFolder parentFolder = mail.Parent as Microsoft.Office.Interop.Outlook.MAPIFolder;
                    if (parentFolder != null)
                    {
                        itemFolderFullPath = parentFolder.FullFolderPath;
                    }
                }

                return itemFolderFullPath;
            }
            catch
            {
                throw;
            }
        }
    }
}
