/*
 * Docks a resizable queue strip at the top of Outlook's middle panel by reparenting a queue
 * container and a five-pixel splitter into the Outlook window and shrinking the middle panel below
 * them. ShowQueuePanel builds both controls, places them through ResizePanels and subclasses the
 * middle and Outlook windows, so that their size changes and mouse events re-run the layout or
 * drive a splitter drag. With no Outlook window it shows the container in a form of its own
 * instead. A drag starts on the splitter's MouseDown, captures the mouse to the Outlook window,
 * moves a black indicator on MouseMove and applies and saves the new height on MouseUp. The
 * _changingSize and isMouseUping flags stop the window moves made here from re-entering the layout
 * through their own size events, and CloseQueuePanel and HideQueuePanel give the strip's space
 * back to the middle panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using GarneVo.Business;
using GarneVo.ComLib;
using GarneVo.Utils;
using Helper = GarneVo.Utils.Helper;
using Redemption;
using DevComponents.DotNetBar;
using log4net;
using GarneVo.DataOperator;
using System.Data;

namespace ElteLor.PanelContainer
{
    public class VIPQueuePanelManager
    {
        #region MyRegion
         
        /// <summary>
        /// Value name under the user's settings key where the queue height is read on show and
        /// written back after a drag.
        /// </summary>
        private const string Item_Height = "Height";
        /// <summary>
        /// Static, so every manager shares one subscriber; invoked after the panel is shown, on
        /// both the docked and the own-form path.
        /// </summary>
        public static OnShowQueuePanel QueuePanelShow;
        /// <summary>
        /// Raised only by HideQueuePanel; CloseQueuePanel tears down without it.
        /// </summary>
        public static OnCloseQueuePanel QueuePanelClose;
        /// <summary>
        /// Null until ShowQueuePanel and again after CloseQueuePanel or HideQueuePanel; both of
        /// those dereference it, so they need a shown panel, which is why Dispose checks it first.
        /// </summary>
        internal VIPQueuePanelContainer QueuePanelContainer;
        /// <summary>
        /// Zero selects the own-form path in ShowQueuePanel; window rectangles of the three handles
        /// are turned into client coordinates of this window throughout the layout code.
        /// </summary>
        private IntPtr _outlookWindow;
        private IntPtr _navagationWindow;
        private IntPtr _middleParentPanelWindow;
        /// <summary>
        /// These wrappers are created only on the docked path, so they stay null when the panel
        /// lives in its own form; the null checks in the teardown methods rely on that.
        /// </summary>
        private SubclassedWindow subclassedOutlookWindow;
        private SubclassedWindow subclassedNavagationParentWindow;
        private SubclassedWindow subclassedMiddleWindow;
        /// <summary>
        /// Black indicator that follows the pointer during a drag; created on the splitter's
        /// MouseDown and disposed on the Outlook window's MouseUp.
        /// </summary>
        private ExpandableSplitter _splitter;
        private ExpandableSplitter _expandableSplitter;
        /// <summary>
        /// Set only when there is no Outlook window; disposed by either teardown method.
        /// </summary>
        private Form _ownWindow;
        /// <summary>
        /// Re-entrancy guard: true while this class moves windows, so the size events those moves
        /// raise do not call ResizePanels again.
        /// </summary>
        private bool _changingSize;
        /// <summary>
        /// True from the splitter's MouseDown until the Outlook window's MouseUp; MouseMove moves
        /// the indicator only while it is set.
        /// </summary>
        internal bool _mouseDown = false;

        Microsoft.Office.Interop.Outlook.Application _outlookApplication;
        RDOSession _rdoSession;
        IDataBaseOperator _iElmDBOperator;
        IDataBaseOperator _iContentDBOperator;
        /// <summary>
        /// Last height and client top-left of the middle panel, written by ResizePanels and after a
        /// drag; static, so shared across instances.
        /// </summary>
        public static int CurrentBoxHeight;
        public static System.Drawing.Point CurrentBoxLeftPoint;

        public ExpandableSplitter ExpandableSplitter
        {
            get { return _expandableSplitter; }
            set { _expandableSplitter = value; }
        }

        /// <summary>
        /// Relays a view change to ResizePanels, which returns at once while _changingSize is set.
        /// </summary>
        public void OnViewChange()
        {
            ResizePanels();
        }

        #endregion

        #region PanelManager
        /// <summary>
        /// Only stores the arguments; no window is touched until ShowQueuePanel.
        /// </summary>
        public VIPQueuePanelManager(Microsoft.Office.Interop.Outlook.Application outlookApplication, RDOSession rdoSession,
            IDataBaseOperator iElmDBOperator, IDataBaseOperator iContentDBOperator, IntPtr outlookWindow, IntPtr middleParentPanelWindow, IntPtr navagationWindow)
        {

            _outlookApplication = outlookApplication;
            _rdoSession=rdoSession;
            _iElmDBOperator = iElmDBOperator;
            _iContentDBOperator = iContentDBOperator;
            _outlookWindow = outlookWindow;
            _middleParentPanelWindow = middleParentPanelWindow;
            _navagationWindow = navagationWindow;
        }

        public void Dispose()
        {
            // Raised first so any size event fired during teardown skips the layout code.
            _changingSize = true;

            // A strip hidden from the menu is closed already.
            if (this.QueuePanelContainer != null) CloseQueuePanel();

            if (this.QueuePanelContainer != null)
            {
                this.QueuePanelContainer = null;
            }
            if (_expandableSplitter != null) _expandableSplitter = null;
            // Each wrapper is released only if it was created, which happens only on the docked
            // path.
            if (subclassedMiddleWindow != null) subclassedMiddleWindow.ReleaseHandle();
            if (subclassedNavagationParentWindow != null) subclassedNavagationParentWindow.ReleaseHandle();
            if (subclassedOutlookWindow != null) subclassedOutlookWindow.ReleaseHandle();
        }

        public void ShowQueuePanel(RdoMailManager rdoMailManager, CeMLibManager CeMLibManager)
        {

            try
            {

                bool Flag = RegisterUtils.GetXPanelExpanded();
                // Docked at the top and not expandable; apart from its colours, its height and
                // place are set later by ResizePanels.
                _expandableSplitter = new ExpandableSplitter();
                _expandableSplitter.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
                _expandableSplitter.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
                _expandableSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ButtonPressedBorder;
                _expandableSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ButtonPressedBorder;
                _expandableSplitter.Dock = DockStyle.Top;
                _expandableSplitter.Expandable = false;
                _expandableSplitter.Expanded = false;
                _expandableSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
                _expandableSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
                _expandableSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
                _expandableSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
                _expandableSplitter.GripDarkColor = System.Drawing.Color.Transparent;
                _expandableSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ButtonPressedBorder;
                _expandableSplitter.GripLightColor = System.Drawing.Color.Transparent;
                _expandableSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ButtonPressedBorder;
                _expandableSplitter.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
                _expandableSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
                _expandableSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ButtonMouseOverShadow;
                _expandableSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ButtonMouseOverBorder;
                _expandableSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
                _expandableSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
                _expandableSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
                _expandableSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
                _expandableSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
                _expandableSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
                _expandableSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
                _expandableSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
                _expandableSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
                _expandableSplitter.Width = 5;

                // Reparenting makes the splitter a child of the Outlook window, so its Left and
                // Top are in that window's client coordinates, the same space the layout code
                // converts rectangles into.
                SafeNativeMethods.SetParent(_expandableSplitter.Handle, _outlookWindow);
                _expandableSplitter.BringToFront();
                // A press on the splitter starts a drag; the rest of the drag is heard on the
                // Outlook window.
                _expandableSplitter.MouseDown += expandableSplitter_MouseDown;

                this.QueuePanelContainer = new VIPQueuePanelContainer(rdoMailManager, CeMLibManager, _iElmDBOperator, _iContentDBOperator);
                // Hooked before Height is set, so later resizes of the container re-run the layout
                // unless _changingSize is up.
                this.QueuePanelContainer.SizeChanged += queuePanelContainer_SizeChanged;
                this.QueuePanelContainer.Visible = false;
                // Saved height from the user's settings key, 244 when none has been written;
                // MouseUp stores the dragged height under the same name.
                int height = (int)Helper.CurrentUser.GetValue(GarneVo.Utils.Properties.Settings.Default.regrootkey, Item_Height, 244);
                this.QueuePanelContainer.Height = height;
                if (_outlookWindow == IntPtr.Zero)
                {
                    // No Outlook window to dock into (the Outlook stand-in): the strip shows in a window of its own.
                    _ownWindow = new Form { Text = "Queues", ClientSize = new Size(600, height) };
                    this.QueuePanelContainer.Dock = DockStyle.Fill;
                    this.QueuePanelContainer.Visible = true;
                    _ownWindow.Controls.Add(this.QueuePanelContainer);
                    // A user close is cancelled and turned into HideQueuePanel(false), which tears
                    // down and disposes this form; other close reasons pass through.
                    _ownWindow.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; HideQueuePanel(false); } };
                    _ownWindow.Show();
                    RegisterUtils.SetViewQueuePanel(true);
                    if (QueuePanelShow != null) QueuePanelShow();
                    // Returns before any subclassing, so no Outlook-window handler is hooked on
                    // this path.
                    return;
                }
                // Parented before ResizePanels, so the container's Left and Top are set in the
                // Outlook window's client space.
                SafeNativeMethods.SetParent(this.QueuePanelContainer.Handle, _outlookWindow);

                // Layout runs before the container is shown, so it appears already in place above
                // the shrunken middle panel.
                this.ResizePanels();

                this.QueuePanelContainer.Show();
                this.QueuePanelContainer.BringToFront();


                // Subclassing the middle panel lets its own size changes re-run the layout; the
                // Outlook window's subclass feeds the drag and frame resizes.
                this.subclassedMiddleWindow = new SubclassedWindow();
                this.subclassedMiddleWindow.AssignHandle(_middleParentPanelWindow);
                this.subclassedMiddleWindow.SizeChanged += subclassedMiddleWindow_SizeChanged;

                this.subclassedOutlookWindow = new SubclassedWindow();
                this.subclassedOutlookWindow.AssignHandle(_outlookWindow);
                this.subclassedOutlookWindow.MouseMove += subclassedOutlookWindow_MouseMove;
                this.subclassedOutlookWindow.MouseUp += subclassedOutlookWindow_MouseUp;
                this.subclassedOutlookWindow.SizeChanged += subclassedOutlookWindow_SizeChanged;




                // Persists that the panel is visible; HideQueuePanel stores false.
                RegisterUtils.SetViewQueuePanel(true);


                if (QueuePanelShow != null)
                {
                    QueuePanelShow();
                }
            }
            catch (Exception e)
            {
                // Any failure in the setup is passed to Errors.Show instead of being thrown.
                Errors.Show(e);
            }
            finally
            {
                // Cleared on every exit, including after Dispose raised it.
                this._changingSize = false;
            }
        }

        /// <summary>
        /// Takes the layout down without persisting the view flag or raising QueuePanelClose.
        /// </summary>
        public void CloseQueuePanel()
        {
            IntPtr HWND_TOPMOST = new IntPtr(-1);
            IntPtr HWND_NOTOPMOST = new IntPtr(-2);
            IntPtr NULL = new IntPtr(0);
            IntPtr HWND_BOTTOM = new IntPtr(1);

            _expandableSplitter.Visible = false;
            this.QueuePanelContainer.Visible = false;
            this.QueuePanelContainer.RemoveDelegateMethod();
            this.QueuePanelContainer = null;

            _expandableSplitter.Dispose();
            if (_ownWindow != null) { _ownWindow.Dispose(); _ownWindow = null; }

            // Example: navigation at client y 100 with height 600 and middle panel at client x 200
            // puts the middle panel at (200, 100) with height 600, reclaiming the strip and
            // splitter rows.
            Rectangle MiddleParentPanelRect = SafeNativeMethods.GetWindowRectange(_middleParentPanelWindow);
            Rectangle NavagationRect = SafeNativeMethods.GetWindowRectange(_navagationWindow);
            SafeNativeMethods.POINT TmpPoint = new SafeNativeMethods.POINT(MiddleParentPanelRect.Left, MiddleParentPanelRect.Top);
            SafeNativeMethods.ScreenToClient(_outlookWindow, ref TmpPoint);
            SafeNativeMethods.POINT TmpPointNavigation = new SafeNativeMethods.POINT(NavagationRect.Left, NavagationRect.Top);
            SafeNativeMethods.ScreenToClient(_outlookWindow, ref TmpPointNavigation);
            int resizeheight = NavagationRect.Height;
            int remainwidth = TmpPoint.X;
            int remaintop = TmpPointNavigation.Y;

            // Both flags are held only around the move so the size events it raises are ignored,
            // then dropped.
            XPanelManager.IsMouseUping = true;
            _changingSize = true;

            SafeNativeMethods.SetWindowPos(_middleParentPanelWindow, IntPtr.Zero, remainwidth,
                    remaintop, MiddleParentPanelRect.Width, resizeheight, 0x0004);



            // Null on the own-form path, where nothing was subclassed.
            if (this.subclassedMiddleWindow != null)
            {
                this.subclassedMiddleWindow.SizeChanged -= subclassedMiddleWindow_SizeChanged;
            }

            if (this.subclassedOutlookWindow != null)
            {
                this.subclassedOutlookWindow.MouseMove -= subclassedOutlookWindow_MouseMove;
                this.subclassedOutlookWindow.MouseUp -= subclassedOutlookWindow_MouseUp;
                this.subclassedOutlookWindow.SizeChanged -= subclassedOutlookWindow_SizeChanged;
            }

            _changingSize = false;
            XPanelManager.IsMouseUping = false;
        }

        /// <summary>
        /// Same teardown as CloseQueuePanel, plus it stores the hidden state and raises
        /// QueuePanelClose; the argument only sets the two controls' Visible before they are
        /// dropped.
        /// </summary>
        public void HideQueuePanel(bool visible)
        {
            IntPtr HWND_TOPMOST = new IntPtr(-1);
            IntPtr HWND_NOTOPMOST = new IntPtr(-2);
            IntPtr NULL = new IntPtr(0);
            IntPtr HWND_BOTTOM = new IntPtr(1);

            _expandableSplitter.Visible = visible;
            this.QueuePanelContainer.Visible = visible;
            this.QueuePanelContainer.RemoveDelegateMethod();
            this.QueuePanelContainer = null;

            _expandableSplitter.Dispose();
            if (_ownWindow != null) { _ownWindow.Dispose(); _ownWindow = null; }

            Rectangle MiddleParentPanelRect = SafeNativeMethods.GetWindowRectange(_middleParentPanelWindow);
            Rectangle NavagationRect = SafeNativeMethods.GetWindowRectange(_navagationWindow);
            SafeNativeMethods.POINT TmpPoint = new SafeNativeMethods.POINT(MiddleParentPanelRect.Left, MiddleParentPanelRect.Top);
            SafeNativeMethods.ScreenToClient(_outlookWindow, ref TmpPoint);
            SafeNativeMethods.POINT TmpPointNavigation = new SafeNativeMethods.POINT(NavagationRect.Left, NavagationRect.Top);
            SafeNativeMethods.ScreenToClient(_outlookWindow, ref TmpPointNavigation);
            int resizeheight = NavagationRect.Height;
            int remainwidth = TmpPoint.X;
            int remaintop = TmpPointNavigation.Y;

            XPanelManager.IsMouseUping = true;
            _changingSize = true;

            SafeNativeMethods.SetWindowPos(_middleParentPanelWindow, IntPtr.Zero, remainwidth,
                    remaintop, MiddleParentPanelRect.Width, resizeheight, 0x0004);



            if (this.subclassedMiddleWindow != null)
            {
                this.subclassedMiddleWindow.SizeChanged -= subclassedMiddleWindow_SizeChanged;
            }

            if (this.subclassedOutlookWindow != null)
            {
                this.subclassedOutlookWindow.MouseMove -= subclassedOutlookWindow_MouseMove;
                this.subclassedOutlookWindow.MouseUp -= subclassedOutlookWindow_MouseUp;
                this.subclassedOutlookWindow.SizeChanged -= subclassedOutlookWindow_SizeChanged;
            }

            _changingSize = false;
            XPanelManager.IsMouseUping = false;



            // Persisted so the hidden state is remembered; ShowQueuePanel stores true.
            RegisterUtils.SetViewQueuePanel(false);

            if (QueuePanelClose != null)
            {
                QueuePanelClose();
            }
        }
        /// <summary>
        /// A frame resize re-runs the layout with _outlookSizeChanged set, which makes ResizePanels
        /// take the left edge from the navigation area's right edge instead of the middle panel's
        /// current left; ignored while a drag release is being applied.
        /// </summary>
        private void subclassedOutlookWindow_SizeChanged(object sender, EventArgs e)
        {
            if (isMouseUping)
            {
                return;
            }
            _outlookSizeChanged = true;
            this.ResizePanels();
            _outlookSizeChanged = false;
        }
        /// <summary>
        /// True only for the duration of one ResizePanels call started by an Outlook frame resize.
        /// </summary>
        private bool _outlookSizeChanged = false;
        /// <summary>
        /// Skips both during a drag release and while this class moves windows, since those moves
        /// change the middle panel's size themselves.
        /// </summary>
        private void subclassedMiddleWindow_SizeChanged(object sender, EventArgs e)
        {
            if (isMouseUping)
            {
                return;
            }
            if (_changingSize)
            {
                return;
            }
            this.ResizePanels();
        }
        /// <summary>
        /// Starts a drag: captures the mouse to the Outlook window so moves and the release
        /// anywhere arrive through its subclass, then lays a black 5-row indicator over the
        /// splitter.
        /// </summary>
        private void expandableSplitter_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                IntPtr HWND_TOPMOST = new IntPtr(-1);
                IntPtr HWND_TOP = new IntPtr(0);
                SafeNativeMethods.SetCapture((int)_outlookWindow);

                _mouseDown = true;
                _splitter = new ExpandableSplitter();
                _splitter.Dock = System.Windows.Forms.DockStyle.Top;
                _splitter.BackColor = System.Drawing.Color.Black;
                _splitter.BackColor2 = System.Drawing.Color.Black;
                _splitter.Height = 5;
                _splitter.Width = _expandableSplitter.Width;

                SafeNativeMethods.SetParent(_splitter.Handle, _outlookWindow);
                _splitter.Top = _expandableSplitter.Top;
                _splitter.Left = _expandableSplitter.Left;

                // Raised above its sibling windows so the indicator stays visible over the Outlook
                // panes while it moves.
                SafeNativeMethods.SetWindowPos(_splitter.Handle, HWND_TOPMOST, 0, 0, 0, 0, 0x0001 | 0x0002 | 0x0100 | 0x0400);

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// True while MouseUp applies a drag, so the size handlers ignore the moves it makes.
        /// </summary>
        private bool isMouseUping = false;
        /// <summary>
        /// Applies a drag only if one was started; any other release on the Outlook window just
        /// clears the flags.
        /// </summary>
        private void subclassedOutlookWindow_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (_mouseDown)
                {
                    isMouseUping = true;
                    _mouseDown = false;
                    SafeNativeMethods.ReleaseCapture();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;

                    _splitter.Visible = false;
                    _splitter.Dispose();

                    Rectangle MiddleParentPanelRect = SafeNativeMethods.GetWindowRectange(_middleParentPanelWindow);
                    Rectangle OutlookWindowRect = SafeNativeMethods.GetWindowRectange(_outlookWindow);
                    Rectangle NavagationRect = SafeNativeMethods.GetWindowRectange(_navagationWindow);
                    SafeNativeMethods.POINT MiddleTmpPoint = new SafeNativeMethods.POINT(MiddleParentPanelRect.Left, MiddleParentPanelRect.Top);
                    SafeNativeMethods.ScreenToClient(_outlookWindow, ref MiddleTmpPoint);
                    SafeNativeMethods.POINT NaviTmpPoint = new SafeNativeMethods.POINT(NavagationRect.Left, NavagationRect.Top);
                    SafeNativeMethods.ScreenToClient(_outlookWindow, ref NaviTmpPoint);
                    // A release above the queue's top or below the navigation area counts as one
                    // at that edge, so neither the queue nor the middle panel gets a negative height.
                    int releaseY = Math.Max(QueuePanelContainer.Top + _expandableSplitter.Height, Math.Min(e.Y, NaviTmpPoint.Y + NavagationRect.Height));
                    int resizeheight = 0;
                    // Example: queue top 100, height 244, splitter top 344, so splitter bottom
                    // 349; a release at y 300 gives releaseY 300 and a queue height of 244 - 49 =
                    // 195.
                    resizeheight = QueuePanelContainer.Height - (_expandableSplitter.Top + _expandableSplitter.Height - releaseY);
                    // The middle panel gains exactly the rows the queue loses, or loses what it
                    // gains, so its bottom edge stays put; in the example it moves to y 300 and
                    // grows by 49.
                    int resizeBoxHeight = (MiddleParentPanelRect.Height + (_expandableSplitter.Top + _expandableSplitter.Height - releaseY));
                    int remainwidth = MiddleTmpPoint.X;
                    int remaintop = releaseY;

                    IntPtr HWND_TOPMOST = new IntPtr(-1);
                    IntPtr HWND_TOP = new IntPtr(0);

                    XPanelManager.IsMouseUping = true;
                    bool result = SafeNativeMethods.SetWindowPos(_middleParentPanelWindow, IntPtr.Zero, remainwidth,
                        remaintop, MiddleParentPanelRect.Width, resizeBoxHeight, 0x0004);
                    XPanelManager.IsMouseUping = false;

                    QueuePanelContainer.Left = QueuePanelContainer.Left;
                    QueuePanelContainer.Top = QueuePanelContainer.Top;
                    QueuePanelContainer.Width = MiddleParentPanelRect.Width;
                    QueuePanelContainer.Height = resizeheight;
                    _expandableSplitter.Left = _expandableSplitter.Left;
                    // Splitter goes right under the resized queue; in the example 100 + 195 = 295,
                    // five rows above the middle panel at 300.
                    _expandableSplitter.Top = QueuePanelContainer.Top + QueuePanelContainer.Height;
                    _expandableSplitter.Height = 5;
                    _expandableSplitter.Width = MiddleParentPanelRect.Width;

                    SafeNativeMethods.SetWindowPos(_expandableSplitter.Handle, HWND_TOP, 0, 0, 0, 0, 0x0001 | 0x0002 | 0x0100 | 0x0400);

                    _expandableSplitter.Update();

                    // Re-read after the move so the shared static values hold the size Windows
                    // actually applied rather than the one requested.
                    MiddleParentPanelRect = SafeNativeMethods.GetWindowRectange(_middleParentPanelWindow);

                    MiddleTmpPoint = new SafeNativeMethods.POINT(MiddleParentPanelRect.Left, MiddleParentPanelRect.Top);
                    SafeNativeMethods.ScreenToClient(_outlookWindow, ref MiddleTmpPoint);

                    CurrentBoxHeight = MiddleParentPanelRect.Height;

                    CurrentBoxLeftPoint = (System.Drawing.Point)MiddleTmpPoint;


                    // Saved so the next ShowQueuePanel opens at the dragged height.
                    Helper.CurrentUser.SetValue(GarneVo.Utils.Properties.Settings.Default.regrootkey, Item_Height, QueuePanelContainer.Height);

                }
            }
            finally
            {
                // Cleared even if applying the drag throws, so no later move or size event sees a
                // drag in progress.
                _mouseDown = false;
                isMouseUping = false;
            }
        }

        /// <summary>
        /// While dragging, moves only the indicator; the panels change on MouseUp. Pointer
        /// positions outside both bands leave the indicator where it was, and errors are swallowed
        /// so mouse handling goes on.
        /// </summary>
        private void subclassedOutlookWindow_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (_mouseDown)
                {
                    if (_splitter != null)
                    {
                        Rectangle MiddleParentPanelRect = SafeNativeMethods.GetWindowRectange(_middleParentPanelWindow);
                        Rectangle OutlookWindowRect = SafeNativeMethods.GetWindowRectange(_outlookWindow);
                        Rectangle NavagationRect = SafeNativeMethods.GetWindowRectange(_navagationWindow);
                        IntPtr HWND_TOP = new IntPtr(0);
                        int left = _splitter.Location.X;

                        // Inside the queue's band the indicator sits centred just above the
                        // pointer: with height 5, its top is Y - 2.
                        if (e.Y <= QueuePanelContainer.Top + QueuePanelContainer.Height && e.Y >= QueuePanelContainer.Top)
                        {
                            int top = e.Y - _splitter.Height / 2;
                            SafeNativeMethods.SetWindowPos(_splitter.Handle, HWND_TOP, left, top, 0, 0, 0x0001 | 0x0100 | 0x0400);
                        }
                        else if (e.Y >= MiddleParentPanelRect.Top - 32 && e.Y <= MiddleParentPanelRect.Height)
                        {

                            // Below the queue the indicator sits 2 rows below the pointer instead.
                            int top = e.Y + _splitter.Height / 2;

                            SafeNativeMethods.SetWindowPos(_splitter.Handle, HWND_TOP, left, top, 0, 0, 0x0001 | 0x0100 | 0x0400);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// Re-runs the layout when the container is resized from elsewhere; ignored while this
        /// class moves windows.
        /// </summary>
        private void queuePanelContainer_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (!_changingSize)
                {
                    this.ResizePanels();
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Lays the three pieces out from the navigation area: queue at its top, splitter under the
        /// queue, middle panel taking what is left. Example: navigation at client y 100 with height
        /// 600 and a 244-row queue gives splitter top 344, middle panel top 100 + 244 + 5 = 349 and
        /// height 600 - 244 - 5 = 351.
        /// </summary>
        private void ResizePanels()
        {
            // Returns at once when a resize is already running, which stops the size events raised
            // below from recursing.
            if (_changingSize) return;
            this._changingSize = true;

            try
            {
                IntPtr HWND_TOPMOST = new IntPtr(-1);
                IntPtr HWND_NOTOPMOST = new IntPtr(-2);
                IntPtr NULL = new IntPtr(0);
                IntPtr HWND_BOTTOM = new IntPtr(1);

                Rectangle MiddleParentPanelRect = SafeNativeMethods.GetWindowRectange(_middleParentPanelWindow);
                Rectangle NavagationRect = SafeNativeMethods.GetWindowRectange(_navagationWindow);
                SafeNativeMethods.POINT MiddleTmpPoint = new SafeNativeMethods.POINT(MiddleParentPanelRect.Left, MiddleParentPanelRect.Top);
                SafeNativeMethods.ScreenToClient(_outlookWindow, ref MiddleTmpPoint);
                SafeNativeMethods.POINT NaviTmpPoint = new SafeNativeMethods.POINT(NavagationRect.Left, NavagationRect.Top);
                SafeNativeMethods.ScreenToClient(_outlookWindow, ref NaviTmpPoint);
                bool result = false;
                // The 5 is the splitter height set below.
                int resizeheight = NavagationRect.Height - QueuePanelContainer.Height - 5;
                int remainwidth = MiddleTmpPoint.X;

                int remaintop = NaviTmpPoint.Y + QueuePanelContainer.Height + 5;

                // Static flag on XPanelManager held true only around the middle panel move.
                XPanelManager.IsMouseUping = true;

                if (_outlookSizeChanged)
                {
                    remainwidth = NaviTmpPoint.X + NavagationRect.Width;
                }

                result = SafeNativeMethods.SetWindowPos(_middleParentPanelWindow, IntPtr.Zero, remainwidth,
                    remaintop, MiddleParentPanelRect.Width, resizeheight, 0x0004);
                XPanelManager.IsMouseUping = false;
                // Published through the statics as requested, not re-read after the move.
                CurrentBoxHeight = resizeheight;
                CurrentBoxLeftPoint = new System.Drawing.Point(remainwidth, remaintop);

                // The queue and splitter share the middle panel's width and take the computed left
                // edge, so all three line up.
                QueuePanelContainer.Left = remainwidth;
                QueuePanelContainer.Top = NaviTmpPoint.Y;
                QueuePanelContainer.Width = MiddleParentPanelRect.Width;
                _expandableSplitter.Left = remainwidth;
                _expandableSplitter.Top = NaviTmpPoint.Y + QueuePanelContainer.Height;
                _expandableSplitter.Height = 5;
                _expandableSplitter.Width = MiddleParentPanelRect.Width;

                SafeNativeMethods.SetWindowPos(QueuePanelContainer.Handle, NULL, 0, 0, 0, 0, 0x0002 | 0x0001);


            }
            catch (Exception e)
            {
                // Errors are shown, and the finally still clears _changingSize so the next resize
                // is not blocked.
                Errors.Show(e);
            }
            finally
            {
                this._changingSize = false;
            }
        }
        #endregion
        /// <summary>
        /// Parameterless callback type for QueuePanelClose.
        /// </summary>
        public delegate void OnCloseQueuePanel();

        /// <summary>
        /// Parameterless callback type for QueuePanelShow.
        /// </summary>
        public delegate void OnShowQueuePanel();
    }
}
