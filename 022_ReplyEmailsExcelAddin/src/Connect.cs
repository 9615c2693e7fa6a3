/*
 * COM entry point for the Excel add-in. On connection it keeps the host application and the add-in
 * instance, then exposes a remoting endpoint whose static event can switch the add-in off. Below
 * Excel 12 it builds a command bar. For later versions, Office calls GetCustomUI for ribbon XML,
 * and ribbon clicks go to the same handlers the command-bar buttons use. Each action first
 * requires the active workbook to carry a marker in its Comments property. It then opens the reply
 * form, or copies the workbook and its attachments folder to a chosen location. Disconnection
 * reverses the setup: it unsubscribes, unregisters the channel, deletes controls and releases COM
 * references.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Extensibility;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.ComponentModel;
using ReplyEmailsExcelAddin.Properties;

using System.Drawing;
using System.Diagnostics;

using EEMRemoteObject;
using RIBBON = ELMCombineProOLAddin.Office2007;
using System.Reflection.Emit;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.InteropServices;

namespace ReplyEmailsExcelAddin
{
    [ProgId("ReplyEmailsExcelAddin.Connect")]
    [Guid("11109E9D-2E0A-489D-8CCF-F23C70183EF9")]
    public partial class Connect : ELMCombineProOLAddin.Office2007.IRibbonExtensibility, IDTExtensibility2
    {
        /// <summary>
        /// These command-bar objects are used only on the pre-ribbon path and stay null under the
        /// ribbon. UnInitHandler deletes whichever of them are non-null.
        /// </summary>
        private Microsoft.Office.Core.CommandBar replyEmailsBar = null;
        private Microsoft.Office.Core.CommandBarPopup tlbReplyEmails = null;
        private Microsoft.Office.Core.CommandBarButton tlbReplyEmailsReplyAll = null;
        private Microsoft.Office.Core.CommandBarButton tlbReplyEmailsReplySelected = null;
        private Microsoft.Office.Core.CommandBarButton tlbSendTo = null;
        /// <summary>
        /// Set only when the host passed to OnConnection is an Excel Application. The workbook
        /// helpers test it for null before reading ActiveWorkbook.
        /// </summary>
        private Excel.Application excelApplication;
        private Microsoft.Office.Core.COMAddIn addInInstance;        
        /// <summary>
        /// Kept so OnDisconnection can unregister the same channel instance that RemoteOnOffAddin
        /// registered.
        /// </summary>
        System.Runtime.Remoting.Channels.Ipc.IpcChannel channel;

        public Connect()
        {
        }

        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            try
            {
                Application.EnableVisualStyles();
                // If addInInst is not a COMAddIn, nothing below is initialized except the remoting
                // setup.
                addInInstance = addInInst as Microsoft.Office.Core.COMAddIn;
                if (addInInstance != null)
                {
                    // Spreadsheet Handling
                    excelApplication = application as Excel.Application;
                    if (excelApplication != null)
                    {
                        // When Excel loads the add-in at startup, Office calls OnStartupComplete
                        // itself. When the add-in is connected later (ext_cm_AfterStartup), that
                        // call does not come, so it is made here instead.
                        if (connectMode == ext_ConnectMode.ext_cm_AfterStartup)
                        {
                            OnStartupComplete(ref custom);
                        }
                    }
                }
                
                // This runs even when the host or the add-in instance could not be obtained. In
                // that case a later disable request fails inside the handler's empty catch.
                RemoteOnOffAddin();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void RemoteOnOffAddin()
        {
            try
            {
                // Registers an IPC server channel and publishes RemoteObject at "Message.rem" in
                // SingleCall mode, which creates a new object for each remote call.
                // DisableEventhandler is accessed on the type, so it is static and every such
                // object reaches this one subscriber. Any failure here is swallowed, so the add-in
                // still loads, only without the remote switch.
                channel = new IpcChannel("localhost:20001");
                ChannelServices.RegisterChannel(channel, false);
                System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteObject), "Message.rem", System.Runtime.Remoting.WellKnownObjectMode.SingleCall);

                RemoteObject.DisableEventhandler += new EventHandler<EventArgs>(RemoteObject_DisableEventhandler);
            }
            catch
            { 
            }
        }

        private void RemoteObject_DisableEventhandler(object sender, EventArgs e)
        {
            try
            {
                // Setting Connect to false makes Office disconnect the add-in, which leads to
                // OnDisconnection and its cleanup.
                addInInstance.Connect = false; 
            }
            catch (Exception)
            { }
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            try
            {
                // A new delegate for the same instance and method compares equal to the one that
                // was added, so this removal works. It also stops the static event from keeping
                // this object reachable.
                RemoteObject.DisableEventhandler -= new EventHandler<EventArgs>(RemoteObject_DisableEventhandler);
                try
                {
                    // Unregister failures are ignored so that UnInitHandler still runs.
                    ChannelServices.UnregisterChannel(channel);
                    channel = null;
                }
                catch { }

                UnInitHandler();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        public void OnAddInsUpdate(ref System.Array custom)
        {
        }

        public void OnStartupComplete(ref System.Array custom)
        {
            try
            {
                // 2 letters version of current language            
                Utils.currentCulture = Utils.GetCurrentCulture(Settings.Default.DefaultCulture);
                // Version is a string such as "11.0" or "12.0". Values of 12 and above rely on the
                // ribbon; below 12 the command bar is built here.
                if (GetExcelMajorVersion(excelApplication.Version) < 12)
                    CreateToolbar();
                // Ribbon initialization occurs in GetCustomUI method
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private int GetExcelMajorVersion(String version)
        {
            try
            {
                int nRetVal = 0;
                if (version != null)
                {
                    try
                    {
                        // Takes the text before the first dot, so "11.0" gives 11 and "14.0" gives
                        // 14. A null version, or a first part that is not a 16-bit number, leaves
                        // 0. Since 0 is below 12, that selects the command-bar path.
                        nRetVal = Convert.ToInt16(version.Split(new Char[] { '.' })[0]);
                    }
                    catch
                    {
                    }
                }
                return nRetVal;
            }
            catch
            {
                throw;
            }
        }

        public void OnBeginShutdown(ref System.Array custom)
        {
        }

        private void tlbSendTo_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // Only workbooks carrying the marker checked by CheckFileIsEEMedExcel can be sent.
                // Any other workbook gets a warning and nothing is copied.
                if (CheckFileIsEEMedExcel())
                {
                    string strDestinationFolder = GetSendToFolderFullName();
                    // An empty string means the folder dialog was cancelled, and then nothing
                    // happens.
                    if (string.IsNullOrEmpty(strDestinationFolder)==false)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        Excel.Workbook currentWorkbook = excelApplication.ActiveWorkbook;
                        // Worked example: take workbook D:\Data\Report.xls with Keywords "Att" and
                        // chosen folder E:\Out. The output folder is E:\Out\Report, created if
                        // absent. The workbook is copied to E:\Out\Report\Report.xls, and
                        // D:\Data\Att is copied recursively to E:\Out\Report\Att.
                        string strOutputFolder = GetExcelAndAttachmentsFolderName(currentWorkbook.Name, strDestinationFolder);
                        string strAttachmentsSourceFolder = GetAttachmentsSourceFolderFullName(currentWorkbook.FullName, currentWorkbook.Keywords);  
                        string strAttachmentsDestinationFolder = GetAttachmentsDestinationFolderFullName(strOutputFolder, currentWorkbook.Keywords);
                        // The saved file on disk is what gets copied, so unsaved edits in the open
                        // workbook are not included.
                        CopyFile(currentWorkbook.FullName, strOutputFolder + @"\" + currentWorkbook.Name);
                        CopyDirectory(strAttachmentsSourceFolder, strAttachmentsDestinationFolder);
                        // Explorer opens on the chosen parent folder, not the new subfolder. The
                        // path is quoted so that spaces survive.
                        System.Diagnostics.Process.Start("explorer.exe", "\"" + strDestinationFolder + "\"");
                    }
                }
                else
                {
                    // only work for excel exported by ELM Export Pro
                    System.Windows.Forms.MessageBox.Show(Utils.GetMessage("Message_0003"), Utils.GetMessage("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                // Runs on every exit, including the warning and cancel paths where the wait cursor
                // was never set.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns true only when both paths are non-empty, the source exists and the copy
        /// completes. An existing destination file is overwritten. Any exception yields false with
        /// no message to the user.
        /// </summary>
        private bool CopyFile(string sourceFullName, string destinationFullName)
        {
            bool bRetVal = false;
            try
            {
                // set default to false
                bRetVal = false;
                if ((!string.IsNullOrEmpty(sourceFullName)) && (!string.IsNullOrEmpty(destinationFullName)))
                {
                    FileInfo excelSource = new FileInfo(sourceFullName);
                    if (excelSource.Exists)
                    {
                        excelSource.CopyTo(destinationFullName,true);
                        bRetVal = true;
                    }
                }
            }
            catch
            {
            }
            return bRetVal;
        }
        /// <summary>
        /// Copies files first, then recurses into each subfolder, creating destination folders as
        /// needed. The result only says whether the top-level source existed and the walk did not
        /// throw. A single file that fails inside CopyFile does not change it.
        /// </summary>
        private bool CopyDirectory(string sourceFullName, string destinationFullName)
        {
            bool bRetVal = false;
            try
            {
                if ((!string.IsNullOrEmpty(sourceFullName)) && (!string.IsNullOrEmpty(destinationFullName)))
                {
                    DirectoryInfo objDirectorySource = new DirectoryInfo(sourceFullName);
                    if (objDirectorySource.Exists)
                    {
                        DirectoryInfo objDirectoryDestination = new DirectoryInfo(destinationFullName);
                        if (!objDirectoryDestination.Exists)
                        {
                            objDirectoryDestination.Create();
                        }
                        foreach (FileInfo file in objDirectorySource.GetFiles())
                        {
                            CopyFile(file.FullName,
                                destinationFullName + @"\" + file.Name);
                        }
                        foreach (DirectoryInfo subDirectory in objDirectorySource.GetDirectories())
                        {
                            CopyDirectory(subDirectory.FullName, destinationFullName + @"\" + subDirectory.Name);
                        }
                        bRetVal = true;
                    }
                }
            }
            catch
            {
            }
            return bRetVal;
        }
        /// <summary>
        /// The attachments are expected in a folder inside the workbook's own directory, named by
        /// the workbook's Keywords value.
        /// </summary>
        private string GetAttachmentsSourceFolderFullName(string spreadsheetFullName, string attachmentFolderName)
        {
            // C:\Documents and Settings\Administrator\My Documents\_TutorialSmart.xls => My Documents
            return Path.GetDirectoryName(spreadsheetFullName) + @"\" + attachmentFolderName;
        }
        private string GetAttachmentsDestinationFolderFullName(string parentFolder, string attachmentFolderName)
        {
            return parentFolder + @"\" + attachmentFolderName;
        }
        /// <summary>
        /// Strips the extension at the last dot ("a.b.xls" gives "a.b") and ensures that folder
        /// exists under the destination. Returns empty when either name is empty or the workbook
        /// name has no dot.
        /// </summary>
        private string GetExcelAndAttachmentsFolderName(string excelName, string sendToFolderName)
        {
            string strRetVal = string.Empty;
            if ((!string.IsNullOrEmpty(excelName)) && (!string.IsNullOrEmpty(sendToFolderName)))
            {
                // _TutorialSmart.xls => _TutorialSmart
                int point=excelName.LastIndexOf(".");
                if(point >= 0)
                {
                    strRetVal = sendToFolderName + @"\" + excelName.Substring(0, point);
                    if (!Directory.Exists(strRetVal))
                    {
                        Directory.CreateDirectory(strRetVal);
                    }
                }
            }
            return strRetVal;
        }

        /// <summary>
        /// Returns the folder picked in the dialog, or an empty string on cancel. A picked folder
        /// is written to the registry, so the dialog starts there next time.
        /// </summary>
        private string GetSendToFolderFullName()
        { 
            string RetVal = "";
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.SelectedPath = GetDefaultSendToFolder();
            folderDlg.ShowNewFolderButton = true;

            folderDlg.Description = Utils.GetMessage("SendToDescription");

            // Show the FolderBrowserDialog.
            DialogResult result = folderDlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                RetVal = folderDlg.SelectedPath;
                SetDefaultSendToFolder(RetVal);
            }
            return RetVal;
        }

        private void SetDefaultSendToFolder(string sendtoFolder)
        {
            Utils.SetRegVal(@"Software\ZenmeNex\ELMExportPro", "SendToFolder", sendtoFolder);            
        }

        private string GetDefaultSendToFolder()
        {
            // The user's Personal (My Documents) folder is passed as the default argument of the
            // registry lookup for SendToFolder.
            string RetVal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            RetVal = Utils.GetRegVal(@"Software\ZenmeNex\ELMExportPro", "SendToFolder", RetVal);            
            return RetVal;
        }

        #region Ribbon Office 2007
        // Return Custom UI part, declare UI modifications. 
        public string GetCustomUI(string ribbonID)
        {
            // 2 letters version of current language            
            Utils.currentCulture = Utils.GetCurrentCulture(Settings.Default.DefaultCulture);

            // The resource XML contains numbered placeholders that are swapped for localized
            // labels by plain text replacement. Utils.currentCulture is set just before this, so
            // GetMessage returns text in the configured language.
            string RibbonXml = Properties.Resources.RibbonX.Replace("{0}", Utils.GetMessage("tlbRibbonReplyAll")).
                Replace("{1}", Utils.GetMessage("tlbRibbonReplySelected")).
                Replace("{3}", Utils.GetMessage("tlbRibbonReply")).
                Replace("{4}", Utils.GetMessage("SaveAsGroup")).
                Replace("{5}", Utils.GetMessage("SendToOffice2007"));
            return RibbonXml;
        }

        //Handlers
        public object OnLoadImages(string imageId)
        {
            // The imageId from the ribbon XML is treated as a file name inside the Resources
            // folder beside the add-in assembly. A missing file makes the Bitmap constructor
            // throw.
            return new Bitmap(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Resources\\" + imageId);
        }

        /// <summary>
        /// The ribbon callbacks reuse the command-bar click handlers, passing a null control and a
        /// throwaway cancel flag. This keeps the checks and behaviour identical in both UIs.
        /// </summary>
        public void OnSendToClick(RIBBON.IRibbonControl control)
        {
            bool bCancel = false;
            tlbSendTo_Click(null,ref bCancel);
        }

        public void OnReplyAllClick(RIBBON.IRibbonControl control)
        {
            bool bCancel = false;
            tlbReplyEmailsReplyAll_Click(null, ref bCancel);
        }
        public void OnReplySelectedClick(RIBBON.IRibbonControl control)
        {
            bool bCancel = false;
            tlbReplyEmailsReplySelected_Click(null, ref bCancel);
        }        
        #endregion

        private void tlbHelp_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                Utils.OpenHelp();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
        
        /// <summary>
        /// The checks run in this order: workbook marker, edit mode, then the selection. Each
        /// failure shows its own warning and stops before the form opens.
        /// </summary>
        private void tlbReplyEmailsReplySelected_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                if (CheckFileIsEEMedExcel())
                {
                    if (!CheckExcelIfEdit())
                    {
                        // check selection
                        if (CheckSelectedRangeIfValid())
                        {
                            // attachmentsFolder does not contain "\"
                            string strFolder = GetApplicationPath() + GetKeywords() + "\\";
                            // Example: SaveExcelFolder "C:\Exports" and Keywords "Att" give
                            // "C:\Exports\Att\", which is the folder passed to the reply form.
                            frmReply frmCreateReply = new frmReply();
                            frmCreateReply.Show(excelApplication, strFolder, Utils.ReplyType.Selected);
                        }
                        else
                        {
                            MessageBox.Show(Utils.GetMessage("Message_0015"), Utils.GetMessage("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show(Utils.GetMessage("Message_0014"), Utils.GetMessage("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show(Utils.GetMessage("Message_0003"), Utils.GetMessage("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Same flow as the selected-rows handler but without the selection check, passing
        /// ReplyType.All to the form.
        /// </summary>
        private void tlbReplyEmailsReplyAll_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                if (CheckFileIsEEMedExcel())
                {
                    if (!CheckExcelIfEdit())
                    {
                        // attachmentsFolder does not contain "\"
                        string strFolder = GetApplicationPath() + GetKeywords() + "\\";
                        frmReply frmCreateReply = new frmReply();
                        frmCreateReply.Show(excelApplication, strFolder, Utils.ReplyType.All);
                    }
                    else
                    {
                        MessageBox.Show(Utils.GetMessage("Message_0014"), Utils.GetMessage("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show(Utils.GetMessage("Message_0003"), Utils.GetMessage("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// The icon goes through an ImageList to become an Image, which ConvertImage turns into the
        /// IPictureDisp that command-bar button pictures require. Conversion errors propagate to
        /// the caller.
        /// </summary>
        private stdole.IPictureDisp GetImage(System.Drawing.Icon icon)
        {
            try
            {
                stdole.IPictureDisp RetVal = null;

                ImageList imageList = new ImageList();
                imageList.Images.Add(icon);

                RetVal = (stdole.IPictureDisp)ConvertImage.Convert(imageList.Images[0]);
                return RetVal;
            }
            catch
            {
                throw;
            }
        }

        private bool CheckExcelIfEdit()
        {
            // Test the call to this function: if try fails the exception is expected and the function
            // returns a null pointer indicating that the workbook is not in edit mode
            Boolean RetVal = false;

            try
            {
                // Only an exception sets the result to true. With no application, no active
                // workbook, or an insert that succeeds, the result stays false.
                if ((excelApplication != null) && (excelApplication.ActiveWorkbook != null))
                {
                    Excel.Worksheet activeSheet = excelApplication.ActiveWorkbook.ActiveSheet as Excel.Worksheet;
                    ((Excel.Range)activeSheet.Rows[activeSheet.Rows.Count, System.Type.Missing]).Insert(System.Type.Missing, System.Type.Missing);
                }
            }
            catch
            {
                RetVal = true;
            }

            return RetVal;
        }

        /// <summary>
        /// Returns false if any selected row, in any area of a multi-area selection, is row 1 or
        /// lies past the used range's row count. Example: with 10 used rows, selecting rows 2-5 and
        /// 8 is valid, but rows 9-11 is not. A selection that is not a Range, or no workbook,
        /// returns true.
        /// </summary>
        private bool CheckSelectedRangeIfValid()
        {
            try
            {
                Boolean RetVal = true;
                if ((excelApplication != null) && (excelApplication.ActiveWorkbook != null))
                {
                    Excel.Worksheet activeSheet = excelApplication.ActiveWorkbook.ActiveSheet as Excel.Worksheet;

                    // used row is a range contains valid rows (created from foundemails.xml)
                    int usedRows = activeSheet.UsedRange.Rows.Count;

                    Excel.Range selection = excelApplication.Selection as Excel.Range;


                    // Excel areas are 1-based, hence the loop from 1 to Count. The loop does not
                    // stop at the first invalid row, but once RetVal is false nothing sets it back
                    // to true.
                    if (selection != null)
                    {                        
                        // can select multiple area
                        for (int i = 1; i <= selection.Areas.Count; i++)
                        {
                            // each area maybe contain multiple rows
                            foreach (Excel.Range oneRow in selection.Areas[i].Rows)
                            {
                                // invalid row (we will not reply for this row)
                                // 1. header row
                                // 2. new row
                                if (oneRow.Row == 1 || (oneRow.Row > usedRows))
                                {
                                    RetVal = false;
                                }
                            } // foreach
                        } // for
                    }
                }

                return RetVal;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Recognizes supported workbooks by text in the workbook's Comments property: containing
        /// "Manual,1" or "Smart,0" anywhere is enough. A missing workbook, null comments or any COM
        /// exception yields false instead of an error.
        /// </summary>
        private bool CheckFileIsEEMedExcel()
        {
            try
            {
                bool bRetVal = false;
                // file format comes from version 1.0.0.4
                if ((excelApplication != null) && (excelApplication.ActiveWorkbook != null))
                {
                    string strComment = excelApplication.ActiveWorkbook.Comments;
                    
                    if (strComment != null)
                    {                        
                        if ((strComment.IndexOf("Manual,1") >= 0) || (strComment.IndexOf("Smart,0") >= 0))
                        {
                            bRetVal = true;
                        }
                    }
                }
                return bRetVal;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the active workbook's Keywords value, which the send and reply paths use as the
        /// attachments folder name. It is empty when there is no workbook.
        /// </summary>
        private string GetKeywords()
        {
            try
            {
                // folder name comes from version 1.0.0.4
                // file format comes from version 1.0.0.2
                string strRetVal = string.Empty;
                if ((excelApplication != null) && (excelApplication.ActiveWorkbook != null))
                {
                    strRetVal = excelApplication.ActiveWorkbook.Keywords;
                }
                return strRetVal;
            }
            catch
            {
                throw;
            }
        }

        private string GetApplicationPath()
        {
            try
            {
                // Examples: "C:\Exports" becomes "C:\Exports\", "C:\Exports\" is kept as is, and
                // an empty value stays empty, leaving only the Keywords part in the reply folder.
                string strRetVal = Utils.GetRegVal(@"Software\ZenmeNex\ELMExportPro", "SaveExcelFolder", "");
                // the exporter's options save the folder without a closing separator
                return strRetVal.Length == 0 || strRetVal.EndsWith("\\") || strRetVal.EndsWith("/") ? strRetVal : strRetVal + "\\";
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes the command-bar controls child first: the two buttons, then the popup, then the
        /// bar. Each delete has its own try, so one failure does not stop the rest, and each field
        /// is cleared only after its delete succeeds.
        /// </summary>
        private void UnInitHandler()
        {
            try
            {
                if (tlbReplyEmailsReplyAll != null)
                {
                    try
                    {
                        tlbReplyEmailsReplyAll.Delete(true);
                        tlbReplyEmailsReplyAll = null;
                    }
                    catch
                    { }
                }
                if (tlbReplyEmailsReplySelected != null)
                {
                    try
                    {
                        tlbReplyEmailsReplySelected.Delete(true);
                        tlbReplyEmailsReplySelected = null;
                    }
                    catch
                    { }
                }
                if (tlbReplyEmails != null)
                {
                    try
                    {
                        tlbReplyEmails.Delete(true);
                        tlbReplyEmails = null;
                    }
                    catch
                    { }
                }
                if (replyEmailsBar != null)
                {
                    try
                    {
                        replyEmailsBar.Delete();
                        replyEmailsBar = null;
                    }
                    catch
                    { }
                }
                
                try
                {                    
                    // The Excel and add-in COM references are released last, after the controls
                    // created through the application are gone.
                    DisposeObject(excelApplication);
                    DisposeObject(addInInstance);
                }
                catch { }
            }
            catch (System.SystemException ex)
            {
                throw ex;
            }
            finally
            {
                //Take this opportunity to do some garbage collection
                GC.Collect();
                // The collect-and-wait pair sits in finally, so wrappers dropped above are
                // finalized even when teardown throws.
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Calls to this method need to be explicitly wrapped in a try, catch block.
        /// </summary>
        /// <param name="obj">The object to be released.</param>
        public static void DisposeObject(object obj)
        {
            // Null returns at once. Otherwise ReleaseComObject is repeated until the count reaches
            // zero, dropping every reference this wrapper holds in one call. After that, the
            // wrapper can no longer be used from managed code. Exceptions propagate, which is why
            // callers wrap it.
            try
            {
                if (obj == null)
                {
                    return;
                }

                //Release the culprit API object by decrementing the reference counter
                while (System.Runtime.InteropServices.Marshal.ReleaseComObject(obj) > 0) { }
            }
            catch
            {
                throw;
            }
            finally
            {
                obj = null;
            }
        }
    }
}
