/*
 * Wraps one Outlook inspector window and gives it a GUID string id, relaying the window's Close
 * event to subscribers of CloseInspectorEventHandler as a CloseInspectorEventArg carrying that id.
 * When the window shows a contact, the constructor adds a temporary top toolbar named
 * "ContactSynchronization" with two buttons wired to the click handlers below. RemoveToolbar finds
 * that toolbar by the same name and deletes it. The update handler asks the user to save an
 * unsaved contact before turning it into a Participant through OutlookContactsManager.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;
using GarneVo.ComLib;
using GarneVo.DataSource;
using GarneVo.Utils;
using GarneVo.Business;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using GarneVo.DataOperator;
using Outlook = Microsoft.Office.Interop.Outlook;
using log4net;

namespace ElteLor
{
    class NewInspector
    {

        /// <summary>
        /// Same object as m_inspector, cast to InspectorClass, which exposes the Close event and
        /// CommandBars used here.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.InspectorClass olInspector;
        private Microsoft.Office.Core.CommandBar mailToolbar;
        /// <summary>
        /// These stay null unless the window opened on a contact.
        /// </summary>
        Microsoft.Office.Core.CommandBarButton mailToolbarUpdateToELM, mailToolbarAppendFromELM;
        private string id;

        #region 事件
        public event System.EventHandler<CloseInspectorEventArg> CloseInspectorEventHandler;
        #endregion
        #region 私有变量
        Microsoft.Office.Interop.Outlook.Inspector m_inspector;
        GarneVo.ComLib.CeMLibManager m_CeMLibManager;
        #endregion
        #region 公共属性
        //CeMLib实例访问属性 

        public CeMLibManager CeMLibManager
        {
            set { m_CeMLibManager = value; }
            get { return m_CeMLibManager; }
        }
        public Microsoft.Office.Interop.Outlook.Inspector Inspector
        {
            get
            {
                return m_inspector;
            }
        }
        public string ID
        {
            get { return id; }
        }
        #endregion

        /// <summary>
        /// Wraps one Outlook window and follows its closing; a contact's window gets the
        /// "ContactSynchronization" toolbar with its two buttons.
        /// </summary>
        public NewInspector(Microsoft.Office.Interop.Outlook.Inspector inspector)
        {
            m_inspector = inspector;
            olInspector = (Microsoft.Office.Interop.Outlook.InspectorClass)inspector;
            // A fresh GUID is made for each wrapper, so two windows on the same item still get
            // distinct ids, and a close listener can tell which wrapper closed.
            id = Guid.NewGuid().ToString();
            olInspector.InspectorEvents_Event_Close += new InspectorEvents_CloseEventHandler(olInspector_InspectorEvents_Event_Close);
            // CurrentItem is checked once, here, so a window only gets the toolbar if it showed a
            // contact when it was wrapped.
            if (olInspector.CurrentItem is ContactItem)
            {
                // Temporary: true means the bar is not kept once Outlook closes. Its name is the
                // key RemoveToolbar uses to find it again.
                mailToolbar = olInspector.CommandBars.Add("ContactSynchronization", MsoBarPosition.msoBarTop, Temporary: true);
                mailToolbar.NameLocal = ElteLor.Resources.Resource.Contact_Synchronization;
                mailToolbarUpdateToELM = Connect.AddButton(mailToolbar.Controls, "button_UpdateToELM", mailToolbarUpdateToELM_Click);
                mailToolbarAppendFromELM = Connect.AddButton(mailToolbar.Controls, "button_AppendFromELM", mailToolbarAppendFromELM_Click);
                mailToolbar.Visible = true;
            }
        }

        #region 事件处理
        void olInspector_InspectorEvents_Event_Close()
        {
            CloseInspectorEventArg e = new CloseInspectorEventArg(id);
            OnCloseInspectorRaised(e);
        }
        protected void OnCloseInspectorRaised(CloseInspectorEventArg e)
        {
            try
            {
                // Without this check, raising the event with no subscribers would throw on a null
                // delegate. Exceptions from a handler reach the caller unchanged.
                if (CloseInspectorEventHandler != null)
                    CloseInspectorEventHandler(this, e);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        public void RemoveToolbar()
        {
            try
            {
                // Looking up a bar that was never added, as on a non-contact window, throws, and
                // the empty catch swallows it, so RemoveToolbar can be called on any wrapper.
                olInspector.CommandBars["ContactSynchronization"].Delete();
            }
            catch { }
        }
        /// <summary>
        /// 将Outlook中打开的联系人转换为参与者
        /// </summary>
        /// <param name="Ctrl"></param>
        /// <param name="CancelDefault"></param>
        void mailToolbarUpdateToELM_Click
               (CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                string messageStr;
                ContactItem selectContactItme = (ContactItem)olInspector.CurrentItem;
                // Saved is false for a new or edited contact. Choosing No stops here; Yes saves it
                // so the conversion reads the stored values.
                if (!selectContactItme.Saved) //检查新建打开状态
                {
                    messageStr = ResourceUtils.GetMessage("CheckSaved");
                    DialogResult result = MessageBoxEx.Show(messageStr, ResourceUtils.GetMessage("question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                    else
                        selectContactItme.Save(); //保存当前
                }
                if (selectContactItme != null)
                {
                    Participant updateItem = OutlookContactsManager.TransformContactItemToParticipant(selectContactItme);
                }
                return;
            }
            catch
            {
                throw;
            }
        }

        void mailToolbarAppendFromELM_Click
               (CommandBarButton Ctrl, ref bool CancelDefault)
        {
            string messageStr;
            try
            {
                // The cast throws if the current item is not a ContactItem, which sends control to
                // the catch below.
                ContactItem selectContactItme = (ContactItem)olInspector.CurrentItem;
                if (selectContactItme != null)
                {
                }
            }
            catch
            {
                // On any failure the "TelNoAppend" prompt is shown before the exception is
                // rethrown to the caller.
                messageStr = ResourceUtils.GetMessage("TelNoAppend");
                MessageBoxEx.Show(messageStr, ResourceUtils.GetMessage("prompt"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                throw;

            }
        }


    }
    /// <summary>
    /// Carries only the closing wrapper's id, which is set once in the constructor and never
    /// changes.
    /// </summary>
    class CloseInspectorEventArg : EventArgs
    {
        readonly string id;
        public CloseInspectorEventArg(string itemID)
        {
            this.id = itemID;
        }
        public string ID
        {
            get { return id; }
        }

    }
}
