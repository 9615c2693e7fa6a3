/*
 * When Outlook finishes starting, this code sets the thread culture, passes the application to the
 * class library and hooks the explorer's Close and each new inspector. It then builds a temporary
 * popup on the active explorer's menu bar and a temporary top toolbar. AddButton creates every
 * button, with its caption looked up by key. Export and Append appear in both places and share the
 * same click handlers. Last, the activation state is read and the menu is adjusted to it. A
 * failure is logged and shown, and whatever was built before it stays. OnLoad keeps the ribbon
 * that Office hands over.
 */
namespace EMEOLAddin
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Outlook;
    using Exception = System.Exception;

    /// <summary>
    /// The rest of Connect (its first part stands in Properties/Resources.Designer.cs): the explorer's
    /// "EasyMail Exporter Pro" menu and toolbar, the window events and the ribbon's OnLoad.
    /// </summary>
    public partial class Connect
    {
        private EMEOLAddin.Office2007.IRibbonUI ribbon;

        public void OnStartupComplete(ref System.Array custom)
        {
            try
            {
                // Runs before any caption below is looked up.
                EMEClassLibrary.Utils.SetCurrnetThreadCulture();
                EMEClassLibrary.Utils.OutlookApplication = olApplication;
                // The cast to ExplorerClass exposes the ExplorerEvents_Event_Close event that is
                // hooked next.
                olExplorer = (ExplorerClass)olApplication.ActiveExplorer();
                olExplorer.ExplorerEvents_Event_Close += new ExplorerEvents_CloseEventHandler(olExplorer_ExplorerEvents_Event_Close);
                // The Inspectors collection is kept in a field, not a local, because NewInspector
                // is hooked on it.
                inspectors = olApplication.Inspectors;
                inspectors.NewInspector += new InspectorsEvents_NewInspectorEventHandler(inspectors_NewInspector);

                CommandBars commandBars = olExplorer.CommandBars;
                // Temporary controls are not saved by Office, so the menu is rebuilt at each
                // startup.
                menuEME = (CommandBarPopup)commandBars.ActiveMenuBar.Controls.Add(MsoControlType.msoControlPopup, Temporary: true);
                menuEME.Caption = PublicFunction.GetMessage("menuEME");
                menuExportToExcel = AddButton(menuEME.Controls, "menuExportToExcel", Properties.Resources.ExportToExcel, Properties.Resources.ExportToExcelMask, menuExportToExcel_Click);
                menuAppendToExcel = AddButton(menuEME.Controls, "menuAppendToExcel", Properties.Resources.AppendToExcel, Properties.Resources.AppendToExcelMask, menuAppendToExcel_Click);
                menuOption = AddButton(menuEME.Controls, "menuOption", null, null, menuOption_Click);
                // BeginGroup draws a separator above Options, which sets the two export commands
                // apart; Help starts a third group.
                menuOption.BeginGroup = true;
                menuTellAFriend = AddButton(menuEME.Controls, "menuTellAFriend", null, null, menuTellAFriend_Click);
                menuBuy = AddButton(menuEME.Controls, "menuBuy", null, null, menuBuy_Click);
                menuActive = AddButton(menuEME.Controls, "menuActive", null, null, menuActive_Click);
                menuHelp = AddButton(menuEME.Controls, "menuHelp", null, null, menuHelp_Click);
                menuHelp.BeginGroup = true;
                menuAbout = AddButton(menuEME.Controls, "menuAbout", null, null, menuAbout_Click);

                // The toolbar repeats only the two export commands, reusing the menu's caption
                // keys, icons and handlers.
                toolBar = commandBars.Add(PublicFunction.GetMessage("toolBar"), MsoBarPosition.msoBarTop, Temporary: true);
                toolBarExportToExcel = AddButton(toolBar.Controls, "menuExportToExcel", Properties.Resources.ExportToExcel, Properties.Resources.ExportToExcelMask, menuExportToExcel_Click);
                toolBarAppendToExcel = AddButton(toolBar.Controls, "menuAppendToExcel", Properties.Resources.AppendToExcel, Properties.Resources.AppendToExcelMask, menuAppendToExcel_Click);
                // A new command bar stays hidden until Visible is set.
                toolBar.Visible = true;

                // Runs after every button exists, so EnableMenuByActived has all of them to work
                // on.
                mIsActived = EMEClassLibrary.Utils.CheckIsActived();
                EnableMenuByActived();
            }
            catch (Exception ex)
            {
                // Nothing built before the failure is removed.
                mlogger.Error(ex.Message, ex);
                EMEClassLibrary.Utils.ShowError(ex);
            }
        }

        /// <summary>A button captioned by the string table's key, with its icon where the host can take one.</summary>
        internal static CommandBarButton AddButton(CommandBarControls controls, string captionKey, Icon icon, Icon mask, _CommandBarButtonEvents_ClickEventHandler click)
        {
            CommandBarButton button = (CommandBarButton)controls.Add(MsoControlType.msoControlButton, Temporary: true);
            button.Caption = PublicFunction.GetMessage(captionKey);
            button.TooltipText = button.Caption;
            // A null icon, as for Options and Help, gives a caption-only button.
            button.Style = icon == null ? MsoButtonStyle.msoButtonCaption : MsoButtonStyle.msoButtonIconAndCaption;
            if (icon != null)
            {
                // A failure here is only logged, and the button keeps its caption-only style.
                try
                {
                    button.Picture = PublicFunction.GetImage(icon);
                    button.Mask = PublicFunction.GetImage(mask);
                }
                catch (Exception ex)
                {
                    // Without OLE pictures (Mono has none) the button keeps its caption only.
                    mlogger.Error(ex.Message, ex);
                }
            }
            // The handler is attached after the pictures, so a button whose picture failed still
            // responds to clicks.
            button.Click += click;
            return button;
        }

        /// <summary>The ribbon's onLoad callback: keeps the ribbon to refresh it later.</summary>
        public void OnLoad(EMEOLAddin.Office2007.IRibbonUI ribbonUI)
        {
            // Keeping the ribbon lets later code call Invalidate or InvalidateControl so that
            // Office queries the callbacks again.
            ribbon = ribbonUI;
        }
    }
}
