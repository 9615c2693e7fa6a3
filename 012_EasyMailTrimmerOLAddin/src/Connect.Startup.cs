/*
 * Startup half of the add-in's Connect class, run once Outlook has finished starting. It takes the
 * active explorer and the inspectors collection, adds temporary caption-style buttons to the menu
 * bar and to a new top toolbar, and then runs the caption, activation and crash steps in that
 * order. AddButton is the one helper used to add and hook each button.
 */
using System;
using EasyMailTrimmer.Common;
using EasyMailTrimmerOLAddin.Common;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace EasyMailTrimmerOLAddin {
    public partial class Connect {
        /// <summary>
        /// Builds the "EMT" menu and the toolbar of the main window, hooks their clicks and the
        /// window events, captions them in the current language, hides Buy and Activate once the
        /// product is activated, and offers to report a mail that crashed the last trim.
        /// </summary>
        public void OnStartupComplete(ref Array custom) {
            // Any failure is shown in a message box instead of stopping Outlook's startup;
            // controls added before the failure stay in place.
            try {
                olExplorer = (Outlook.ExplorerClass)olApplication.ActiveExplorer();
                inspectors = olApplication.Inspectors;
                inspectors.NewInspector += new Outlook.InspectorsEvents_NewInspectorEventHandler(inspectors_NewInspector);
                olExplorer.ExplorerEvents_Event_Close += new Outlook.ExplorerEvents_CloseEventHandler(olExplorer_ExplorerEvents_Event_Close);

                Office.CommandBars commandBars = olExplorer.CommandBars;
                // Temporary controls are not saved with Outlook's command bars, so the menu is
                // built again on each start.
                menuEMT = (Office.CommandBarPopup)commandBars.ActiveMenuBar.Controls.Add(Office.MsoControlType.msoControlPopup, Temporary: true);
                // Buttons are added with no caption; the caption step below must run afterwards to
                // give them text.
                menuMailTrimmer = AddButton(menuEMT.Controls, menuMailTrimmer_Click);
                menuViewTrimmedEmails = (Office.CommandBarPopup)menuEMT.Controls.Add(Office.MsoControlType.msoControlPopup, Temporary: true);
                menuViewTrimmedEmailsAll = AddButton(menuViewTrimmedEmails.Controls, menuViewTrimmedEmailsAll_Click);
                menuViewTrimmedEmailsSelected = AddButton(menuViewTrimmedEmails.Controls, menuViewTrimmedEmailsSelected_Click);
                menuOption = AddButton(menuEMT.Controls, menuOption_Click);
                menuOption.BeginGroup = true;
                menuTellAFriend = AddButton(menuEMT.Controls, menuTellAFriend_Click);
                menuBuy = AddButton(menuEMT.Controls, menuBuy_Click);
                menuBuy.BeginGroup = true;
                menuProductActivation = AddButton(menuEMT.Controls, menuProductActivation_Click);
                menuHelp = AddButton(menuEMT.Controls, menuHelp_Click);
                menuHelp.BeginGroup = true;
                menuAbout = AddButton(menuEMT.Controls, menuAbout_Click);

                // A new non-menu, temporary bar docked at the top of the explorer window.
                toolBar = commandBars.Add(Utils.GetMessage("toolBar"), Office.MsoBarPosition.msoBarTop, false, true);
                // Toolbar buttons reuse the menu's click handlers, so both routes run the same
                // action.
                toolBarMailTrimmer = AddButton(toolBar.Controls, menuMailTrimmer_Click);
                toolBarViewTrimmedEmails = (Office.CommandBarPopup)toolBar.Controls.Add(Office.MsoControlType.msoControlPopup, Temporary: true);
                toolBarViewTrimmedEmailsAll = AddButton(toolBarViewTrimmedEmails.Controls, menuViewTrimmedEmailsAll_Click);
                toolBarViewTrimmedEmailsSelected = AddButton(toolBarViewTrimmedEmails.Controls, menuViewTrimmedEmailsSelected_Click);
                toolBar.Visible = true;

                ReloadAddinMenuResource();
                // The activation state is stored first, and the menu is then enabled according to
                // it.
                isActived = PublicClass.CheckIsActived();
                EnableMenuByActived();
                CheckCrashEmail();
            } catch (Exception ex) {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Adds one temporary caption-only button to the given controls, hooks its Click, and
        /// returns it so the caller keeps a reference.
        /// </summary>
        private static Office.CommandBarButton AddButton(Office.CommandBarControls controls, Office._CommandBarButtonEvents_ClickEventHandler click) {
            Office.CommandBarButton button = (Office.CommandBarButton)controls.Add(Office.MsoControlType.msoControlButton, Temporary: true);
            button.Style = Office.MsoButtonStyle.msoButtonCaption;
            button.Click += click;
            return button;
        }
    }
}
