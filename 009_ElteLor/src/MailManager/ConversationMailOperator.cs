/*
 * Lets the user pick a target Outlook mail folder through a Redemption session, then hands the
 * move to a BackgroundWorker. The worker opens and closes a progress form on the UI thread by
 * invoking stored delegates through the shared control in ProjectUtils.InvokeMethod.
 * MoveParticipantEmails must create that control's handle on the calling thread before the worker
 * starts, because the worker's Invoke calls marshal onto whichever thread owns that handle. The
 * chosen folder, the mail manager and the business object travel to the worker in a private
 * argument object rather than through shared fields.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Media;
using GarneVo.DataSource;
using GarneVo.ComLib;
using GarneVo.Business;
using GarneVo.Utils;
using Redemption;
using Microsoft.Office.Interop.Outlook;
using GarneVo.Utils.Form;

namespace ElteLor.MailManager
{
    /// <summary>
    /// Parameterless delegate types, so the worker thread can ask the UI thread to show or close
    /// the progress form through Control.Invoke.
    /// </summary>
    delegate void DelegateDisplayProgress();
    delegate void DelegateCloseProgres();

    public class ConversationMailOperator
    {
        RdoMailManager _rdoMailManager;
        ConversationBusiness _conversationBusiness;
        BackgroundWorker bgWorker;
        DelegateDisplayProgress deleagteDisplyProgress;
        DelegateCloseProgres deleagteCloseProgres;
        /// <summary>
        /// Set by displyProgress and read by closeProgress, so opening and closing must go through
        /// the same instance.
        /// </summary>
        frmPrepareDataProgressbar frmProgressbar;
        
        /// <summary>
        /// The delegates are bound once here, so the worker reuses them on every Invoke instead of
        /// building new ones.
        /// </summary>
        public ConversationMailOperator(RdoMailManager rdoMailManager, ConversationBusiness conversationBusiness)
        {
            _rdoMailManager = rdoMailManager;
            _conversationBusiness = conversationBusiness;
            deleagteDisplyProgress = displyProgress;
            deleagteCloseProgres = closeProgress;
        }
        /// <summary>
        /// Runs on the thread that owns ProjectUtils.InvokeMethod, because it creates and shows a
        /// form; a direct call from the worker thread would create the form on a thread without a
        /// message loop.
        /// </summary>
        void displyProgress()
        {
            string progressCaption = ResourceUtils.GetMessage("Message_Progressbar_Text_Copy");
            frmProgressbar = new frmPrepareDataProgressbar(progressCaption);
            frmProgressbar.Show();
        }
        void closeProgress()
        {
            // If closeProgress is invoked before any form was shown, the null check makes it do
            // nothing.
            if (frmProgressbar != null)
            {
                frmProgressbar.Close();
            }
        }
        /// <summary>
        /// The caption depends on isCopy (copy or move text from resources). Any exception from
        /// PickFolder is shown to the user and null is returned, and callers treat null as no
        /// folder chosen.
        /// </summary>
        private RDOFolder getTargetFolder(bool isCopy)
        {
            RDOFolder targetFolder = null;
            try
            {
                string folderCaption = "";
                if (isCopy)
                {
                    folderCaption = ResourceUtils.GetMessage("Message_SelectFolder_Caption_Copy");
                }
                else
                {
                    folderCaption = ResourceUtils.GetMessage("Message_SelectFolder_Caption_Move");
                }
                targetFolder = _rdoMailManager.RdoSession.PickFolder(null, folderCaption, null, 8, rdoItemType.olMailItem);
            }
            catch (System.Exception exception)
            {
                Errors.Show(exception);
            }
            finally
            {
            }
            return targetFolder;
        }
        /// <summary>
        /// The folder is picked on the calling thread before any background work, so a null result
        /// stops the operation before a worker or the invoke control is created.
        /// </summary>
        public void MoveParticipantEmails(Participant participant)
        {
            RDOFolder targetFolder = getTargetFolder(false);

            if (targetFolder == null)
            {
                return;
            }
            // Everything the worker needs is packed here and passed as e.Argument, so the
            // background thread reads the argument rather than this instance's fields.
            MoveMailOperatorArgument arg = new MoveMailOperatorArgument(); 
            arg.SearchType = SearchTypes.FromPerson;
            arg.ConversationBusiness = _conversationBusiness;
            arg.RdoMailManager = _rdoMailManager;
            arg.TargetFolder = targetFolder;
            arg.ParameterValue = participant;
            arg.Resulte = null;

            // The invoke control is shared through ProjectUtils and created only once; later calls
            // reuse the existing control.
            if (ProjectUtils.InvokeMethod == null)
            {
                ProjectUtils.InvokeMethod = new Control();
                // Reading Handle creates the window handle on this thread so Invoke can marshal to it.
                IntPtr invokeHandle = ProjectUtils.InvokeMethod.Handle;
            }
            
            // A new worker is created on each call, and the field then points to the latest one.
            bgWorker = new BackgroundWorker();
            bgWorker.WorkerSupportsCancellation = true;
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            bgWorker.RunWorkerAsync(arg);
        }
        public void MoveDomainOfParticipantEmails(Participant participant)
        {
        }
        public void CopyParticipantEmails(Participant participant)
        {
        }
        public void CopyDomainOfParticipantEmails(Participant participant)
        {
        }
        public void DeleteParticipantEmails(Participant participant)
        {
        }
        public void DeleteDomainOfParticipantEmails(Participant participant)
        {
        }
        public void DeleteEmails(RelatedEmailCollection relatedEmails)
        {
        }

        #region BackgroundWorker events
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
        /// <summary>
        /// Runs on a thread-pool thread, and the sender is the worker that raised the event.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bgWorker = (BackgroundWorker)sender;
            
            moveEmails(bgWorker, e);
        }
        #endregion
        /// <summary>
        /// The outer catch shows any error, so an exception never escapes DoWork into the completed
        /// event.
        /// </summary>
        private void moveEmails(BackgroundWorker bgWorker, DoWorkEventArgs e)
        {
            try
            {

                MoveMailOperatorArgument arg = (MoveMailOperatorArgument)e.Argument;
                
                if (arg == null)
                {
                    return;
                }
                // Invoke waits until displyProgress has finished on the UI thread, so the progress
                // form exists before the work goes on.
                ProjectUtils.InvokeMethod.Invoke(deleagteDisplyProgress);

                RDOFolder targetFolder = arg.TargetFolder;
                // ParameterValue is typed as object, and for the FromPerson search set by
                // MoveParticipantEmails it holds a Participant, so this cast relies on that
                // caller.
                Participant participant = (Participant)arg.ParameterValue;

                RelatedEmailCollection relatedEmails = null;
                if (relatedEmails == null || relatedEmails.Count == 0)
                {
                    ProjectUtils.InvokeMethod.Invoke(deleagteCloseProgres);
                    return;
                }
                Dictionary<string, string> lstEntryIDs = new Dictionary<string, string>();
                foreach (RelatedEmail relatedEmail in relatedEmails)
                {
                    string _entryID = relatedEmail.EntryID;
                    string _storeID = relatedEmail.StoreID;
                    lstEntryIDs.Add(_entryID, _storeID);
                    try
                    {
                        arg.RdoMailManager.MoveMail(_entryID, _storeID, targetFolder);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    catch (System.Exception exception)
                    {
                        if (exception.Message.Contains("MAPI_E_NOT_FOUND"))
                        {
                            arg.ConversationBusiness.EmailBusines.DeleteRelatedEmail(_entryID);
                        }
                        Errors.Show(exception);
                    }
                }
                ProjectUtils.InvokeMethod.Invoke(deleagteCloseProgres);
            }
            catch (System.Exception exception)
            {
                Errors.Show(exception);
            }
        }
        
        /// <summary>
        /// Sealed and private, because only this class builds and reads it to pass data into the
        /// worker.
        /// </summary>
        private sealed class MoveMailOperatorArgument
        {
            public SearchTypes SearchType;
            public RdoMailManager RdoMailManager;
            public ConversationBusiness ConversationBusiness;
            public RDOFolder TargetFolder;
            public object ParameterValue;
            public object Resulte;
        }
        private enum AsynchronousTypes
        {
            Move,
            Copy,
            DeleteParticipant,
            DeleteRecord,
        }
        /// <summary>
        /// MoveParticipantEmails assigns FromPerson, and no other member in this class sets a
        /// SearchType.
        /// </summary>
        private enum SearchTypes
        {
            FromPerson,
            FromOrganization,
            ToPerson,
            ToOrganization,
            ShowAll
        }
        
    }
}
