/*
 * Docks a queue panel and a 5-pixel splitter bar inside the Outlook main window, above a native
 * "middle" panel window, and lets the user drag the bar to divide the height between them.
 * ShowQueuePanel reparents both controls into the Outlook window with SetParent, calls
 * ResizePanels to shrink the middle window below them, and then subclasses the Outlook and middle
 * windows so that their size changes and mouse events drive later layout. A drag runs
 * expandableSplitter_MouseDown, then subclassedOutlookWindow_MouseMove, then
 * subclassedOutlookWindow_MouseUp, which stores the new panel height in the registry. The flags
 * _changingSize and isMouseUping keep the layout code from reacting to window moves it makes
 * itself. CloseQueuePanel and HideQueuePanel give the middle window back the navigation pane's
 * full height.
 */
using System.Drawing;
using System.Windows.Forms;
using System;

using Microsoft.Office.Interop.Outlook;
using Application = Microsoft.Office.Interop.Outlook.Application;

using Redemption;

using GarneVo.ComLib;
using GarneVo.Utils;
using GarneVo.Utils.TimeLine;
using ElteLor.ConversationController;
using DevComponents.DotNetBar;

namespace ElteLor.PanelContainer
{
	public class QueuePanelManager
	{
		#region Property And Fields

		public delegate void OnShowQueuePanel();
		/// <summary>
		/// Raised at the end of a successful ShowQueuePanel, after the panel is laid out and the
		/// view flag is stored.
		/// </summary>
		public static OnShowQueuePanel QueuePanelShow;

		public delegate void OnCloseQueuePanel();
		/// <summary>
		/// Raised only by HideQueuePanel, after teardown. CloseQueuePanel does not raise it.
		/// </summary>
		public static OnCloseQueuePanel QueuePanelClose;


        /// <summary>
        /// Created in ShowQueuePanel and set to null by CloseQueuePanel and HideQueuePanel.
        /// ResizePanels reads its Height, so layout requires a live instance.
        /// </summary>
        internal QueuePanelContainer QueuePanelContainer;

        /// <summary>
        /// Registry value name under which MouseUp saves the panel height and from which
        /// ShowQueuePanel reads it back.
        /// </summary>
        private const string Item_Height = "Height";

		private IntPtr _outlookWindow = IntPtr.Zero;
		private IntPtr _navagationWindow = IntPtr.Zero;
        private IntPtr _middleParentPanelWindow;

        private SubclassedWindow subclassedOutlookWindow = null;
        private SubclassedWindow subclassedNavagationParentWindow = null;
        private SubclassedWindow subclassedMiddleWindow = null;


        /// <summary>
        /// Temporary black bar that follows the cursor during a drag. It exists only between
        /// expandableSplitter_MouseDown and MouseUp, which disposes it.
        /// </summary>
        private DevComponents.DotNetBar.ExpandableSplitter _splitter;
        /// <summary>
        /// Persistent 5-pixel bar placed directly under the queue panel and above the middle
        /// window. Pressing it starts a drag.
        /// </summary>
        private DevComponents.DotNetBar.ExpandableSplitter _expandableSplitter;
        public DevComponents.DotNetBar.ExpandableSplitter ExpandableSplitter
        {
            get { return _expandableSplitter; }
            set { _expandableSplitter = value; }
        }        
        /// <summary>
        /// Re-entrancy guard. While it is true, ResizePanels and the size-changed handlers return
        /// at once, so the SetWindowPos calls made during layout do not start another layout.
        /// </summary>
        private bool _changingSize = false;
        /// <summary>
        /// Set by the splitter MouseDown and cleared by MouseUp. MouseMove only moves the drag bar
        /// while it is true.
        /// </summary>
        internal bool _mouseDown;
        private Application _outlookApplication;
        private RDOSession _rdoSession;

		//the height of the conversation panel when the cover flow is showed
		public static int CurrentBoxHeight;
		/// <summary>
		/// Top-left of the middle window in Outlook client coordinates, published together with
		/// CurrentBoxHeight after each layout or drag.
		/// </summary>
		public static Point CurrentBoxLeftPoint;

		//indicate that the outlook window has been maximized or not
		private bool _outlookSizeChanged = false;

		//indicate that the mouse is currently up.
		private bool isMouseUping = false;
		#endregion

		#region Private Method

		/// <summary>
		/// Outlook's own resize triggers a layout with _outlookSizeChanged set, so ResizePanels
		/// moves the middle window's left edge to the right edge of the navigation pane. The flag
		/// is cleared right after the call.
		/// </summary>
		private void subclassedOutlookWindow_SizeChanged(object sender, EventArgs e)
		{
            //This is particular case occur when the Outlook is maximizing.
			if (isMouseUping)
			{
				return;
			}
			_outlookSizeChanged = true;
            ResizePanels();
			_outlookSizeChanged = false;
		}

        #region SubClass

        /// <summary>
        /// Drag feedback only: moves the temporary bar vertically and keeps its X and size. When
        /// the cursor is inside the queue panel's vertical span, the bar is centred above the
        /// cursor; for example, with a bar height of 5 and e.Y = 200 it goes to 200 - 2 = 198. When
        /// the cursor is instead between 32 pixels above middle.Top and middle.Height, the bar goes
        /// to 202. Any other Y leaves the bar where it is, and exceptions are swallowed.
        /// </summary>
        private void subclassedOutlookWindow_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (_mouseDown && (_splitter != null))
                {
                    System.Drawing.Rectangle middle = SafeNativeMethods.GetWindowRectange(this._middleParentPanelWindow);
                    System.Drawing.Rectangle outlook = SafeNativeMethods.GetWindowRectange(this._outlookWindow);
                    System.Drawing.Rectangle navagation = SafeNativeMethods.GetWindowRectange(this._navagationWindow);

                    IntPtr hwndZero = IntPtr.Zero;

                    int middleX = this._splitter.Location.X;

                    if ((e.Y <= this.QueuePanelContainer.Top + this.QueuePanelContainer.Height)
                        && (e.Y >= this.QueuePanelContainer.Top))
                    {

                         int MiddleY = e.Y - this._splitter.Height / 2;

                        // A null insert-after handle puts the bar at the top of the z-order.
                        // NOSIZE keeps its width and height, so only the position changes.
                        SafeNativeMethods.SetWindowPos(this._splitter.Handle, hwndZero, middleX, MiddleY, 0, 0, (uint)(SWP.NOSIZE | SWP.SHOWWINDOW));
                        
                    }
                    else if ((e.Y >= middle.Top - 32 ) && (e.Y <= middle.Height))
                    {
                        int MiddleY = e.Y + this._splitter.Height / 2;
                        SafeNativeMethods.SetWindowPos(this._splitter.Handle, hwndZero, middleX, MiddleY, 0, 0, (uint)(SWP.NOSIZE | SWP.SHOWWINDOW));
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds the layout when something else resizes the middle window. Moves made during a
        /// mouse-up or while _changingSize is set are skipped, so the queue layout does not fight
        /// its own SetWindowPos calls.
        /// </summary>
        private void subclassedMiddleWindow_SizeChanged(object sender, EventArgs e)
        {
            //Event many fired when Outlook restore to default size or set up a maximum size.
			if (isMouseUping)
			{
				return;
			}

            if (this._changingSize)
                return;

            ResizePanels();
        }

        /// <summary>
        /// Finishes a drag by turning the drop Y into the new panel and middle heights.
        /// isMouseUping makes both size-changed handlers ignore the window moves made here. The
        /// finally block clears both flags even if a step throws, so a failed drop cannot leave the
        /// drag or the mouse-up state set.
        /// </summary>
        private void subclassedOutlookWindow_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (_mouseDown)
                {
					isMouseUping = true;

                    _mouseDown = false;
                    //OL11 mouseup event workaround
                    SafeNativeMethods.ReleaseCapture();
                    Cursor.Current = Cursors.Default;
                    this._splitter.Visible = false;
                    // The temporary drag bar is disposed here. The next MouseDown creates a new
                    // one.
                    this._splitter.Dispose();
                    System.Drawing.Rectangle middle = SafeNativeMethods.GetWindowRectange(this._middleParentPanelWindow);
                    System.Drawing.Rectangle outlook = SafeNativeMethods.GetWindowRectange(this._outlookWindow);
                    System.Drawing.Rectangle navagation = SafeNativeMethods.GetWindowRectange(this._navagationWindow);

                    SafeNativeMethods.POINT middleP = new SafeNativeMethods.POINT(middle.Left, middle.Top);
                    SafeNativeMethods.ScreenToClient(this._outlookWindow, ref middleP);
                    SafeNativeMethods.POINT navigationP = new SafeNativeMethods.POINT(navagation.Left, navagation.Top);
                    SafeNativeMethods.ScreenToClient(this._outlookWindow, ref navigationP);
					
					// the distant between splitter position and query panel height plus splitter height
					int heightPanel = this.QueuePanelContainer.Height - (this._expandableSplitter.Top + this._expandableSplitter.Height - e.Y);

					// the middle position (conversation panlel) + the distant between splitter position and query panel height plus splitter height
					int middleHeight = middle.Height + (this._expandableSplitter.Top + this._expandableSplitter.Height - e.Y);
					int middleTop = e.Y;

					IntPtr hwndZero = IntPtr.Zero;

					ConversationPanelManager.IsMouseUping = true;
					// The middle window starts at the drop Y with its grown height.
					// ConversationPanelManager.IsMouseUping is held true only around this move.
					SafeNativeMethods.SetWindowPos(this._middleParentPanelWindow, System.IntPtr.Zero, middleP.X, middleTop, middle.Width, middleHeight, (uint)SWP.NOZORDER);
					ConversationPanelManager.IsMouseUping = false;

					this.QueuePanelContainer.Left = this.QueuePanelContainer.Left;
					this.QueuePanelContainer.Top = this.QueuePanelContainer.Top;
					this.QueuePanelContainer.Width = middle.Width;
					this.QueuePanelContainer.Height = heightPanel;

					this._expandableSplitter.Left = this._expandableSplitter.Left;
					// Places the splitter directly under the resized panel so that it keeps
					// sitting between the panel and the middle window.
					this._expandableSplitter.Top = this.QueuePanelContainer.Top + this.QueuePanelContainer.Height;
					this._expandableSplitter.Height = 5;
					this._expandableSplitter.Width = middle.Width;
					// NOMOVE and NOSIZE limit this call to raising the bar to the top of the
					// z-order and showing it. Update then repaints it at once.
					SafeNativeMethods.SetWindowPos(this._expandableSplitter.Handle, hwndZero,0, 0, 0, 0, (uint) (SWP.NOSIZE | SWP.NOMOVE | SWP.SHOWWINDOW));
					this._expandableSplitter.Update();

					// Re-reads the middle window's actual rectangle after the move, so the
					// published height and point reflect where the window really ended up.
					middle = SafeNativeMethods.GetWindowRectange(this._middleParentPanelWindow);


					middleP = new SafeNativeMethods.POINT(middle.Left, middle.Top);
					SafeNativeMethods.ScreenToClient(this._outlookWindow, ref middleP);

					CurrentBoxHeight = middle.Height;
					CurrentBoxLeftPoint = middleP;

					// Persists the new height. ShowQueuePanel reads it back, with a default of
					// 244, the next time the panel is shown.
					Helper.CurrentUser.SetValue(GarneVo.Utils.Properties.Settings.Default.regrootkey,
																	Item_Height, QueuePanelContainer.Height);
                }
            }
            finally
            {
                _mouseDown = false;
				isMouseUping = false;
			}
        }

        #endregion


        #endregion

        #region Public Method
        /// <summary>
        /// Entry point for re-laying out the panels when the view changes. It does nothing while
        /// another layout is running.
        /// </summary>
        public void OnViewChange()
        {
            ResizePanels();
        }

        /// <summary>
        /// Stores the window handles only. Nothing is created or subclassed until ShowQueuePanel
        /// runs.
        /// </summary>
        public QueuePanelManager(Microsoft.Office.Interop.Outlook.Application outlookApplication, 
            RDOSession rdoSession, IntPtr outlookWindow,
            IntPtr middleParentPanelWindow, IntPtr navagationWindow)
        {
            _outlookApplication = outlookApplication;
            _rdoSession = rdoSession;

            _outlookWindow = outlookWindow;
            _middleParentPanelWindow = middleParentPanelWindow;
            _navagationWindow = navagationWindow;

        }

        /// <summary>
        /// Setting _changingSize first makes any ResizePanels reached during teardown return at
        /// once, until CloseQueuePanel resets the flag. The subclassed windows then release their
        /// handles and stop receiving the Outlook and middle window messages.
        /// </summary>
        public void Dispose()
        {
            this._changingSize = true;
            this.CloseQueuePanel();

            if (this.QueuePanelContainer != null)
            {
                this.QueuePanelContainer = null;
            }
            if (this._expandableSplitter != null)
            {
                this._expandableSplitter = null;
            }
            if (this.subclassedMiddleWindow != null)
            {
                subclassedMiddleWindow.ReleaseHandle();

            }
            if (this.subclassedNavagationParentWindow != null)
            {
                subclassedNavagationParentWindow.ReleaseHandle();
            }
            if (this.subclassedOutlookWindow != null)
            {
                subclassedOutlookWindow.ReleaseHandle();
            }
        }

        /// <summary>
        /// Order matters here: QueuePanelContainer must exist and have its height before
        /// ResizePanels reads it. The windows are subclassed only after the first layout, so that
        /// layout's own moves do not reach the handlers. On any exception, the error is shown and
        /// the method returns without raising QueuePanelShow, and the finally block always clears
        /// _changingSize.
        /// </summary>
        public void ShowQueuePanel(RdoMailManager rdoMailManager, SbmLibManager sbmLibManager)
        {
            try
            {
                //get expanded state from registry
                bool expandedState = Convert.ToBoolean(Helper.CurrentUser.GetValue(GarneVo.Utils.Properties.Settings.Default.regrootkey, "Expanded", true));

                _expandableSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
                _expandableSplitter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(227)), ((System.Byte)(239)), ((System.Byte)(255)));
                _expandableSplitter.BackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(101)), ((System.Byte)(147)), ((System.Byte)(207)));
                _expandableSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.CommandBarBackground;
                _expandableSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.CommandBarBackground;
                _expandableSplitter.Dock = System.Windows.Forms.DockStyle.Top;
                _expandableSplitter.Expandable = false;
                _expandableSplitter.Expanded = false;
                _expandableSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(((System.Byte)(101)), ((System.Byte)(147)), ((System.Byte)(207)));
                _expandableSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
                _expandableSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
                _expandableSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ButtonPressedBorder;
                _expandableSplitter.GripDarkColor = System.Drawing.Color.Transparent;
                _expandableSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.CommandBarBackground;
                _expandableSplitter.GripLightColor = System.Drawing.Color.Transparent;
                _expandableSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.CommandBarBackground;
                _expandableSplitter.HotBackColor = System.Drawing.Color.FromArgb(((System.Byte)(252)), ((System.Byte)(151)), ((System.Byte)(61)));
                _expandableSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(184)), ((System.Byte)(94)));
                _expandableSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
                _expandableSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
                _expandableSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(((System.Byte)(101)), ((System.Byte)(147)), ((System.Byte)(207)));
                _expandableSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
                _expandableSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
                _expandableSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ButtonPressedBorder;
                _expandableSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(((System.Byte)(101)), ((System.Byte)(147)), ((System.Byte)(207)));
                _expandableSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
                _expandableSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(((System.Byte)(227)), ((System.Byte)(239)), ((System.Byte)(255)));
                _expandableSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
                _expandableSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
                _expandableSplitter.Width = 5;

                // Reparents the managed splitter into Outlook's native window, so its Top and Left
                // are in Outlook client coordinates, like the ScreenToClient results used in
                // layout.
                SafeNativeMethods.SetParent(this._expandableSplitter.Handle, this._outlookWindow);
                _expandableSplitter.BringToFront();

                // Only the press is handled on the splitter itself. The move and release events
                // come from the subclassed Outlook window, which holds mouse capture during the
                // drag.
                this._expandableSplitter.MouseDown += new MouseEventHandler(this.expandableSplitter_MouseDown);

                QueuePanelContainer = new QueuePanelContainer(rdoMailManager, sbmLibManager);
                QueuePanelContainer.SizeChanged += new EventHandler(queuePanelContainer_SizeChanged);

                // Kept hidden until ResizePanels has positioned it, so the panel is not shown at a
                // stale position first.
                QueuePanelContainer.Visible = false;


                // Falls back to 244 pixels when no height has been saved yet.
                int queuePanelHeight = (int)Helper.CurrentUser.GetValue(GarneVo.Utils.Properties.Settings.Default.regrootkey,
                                            Item_Height, 244);
                    QueuePanelContainer.Height = queuePanelHeight;


                SafeNativeMethods.SetParent(this.QueuePanelContainer.Handle, this._outlookWindow);
                this.ResizePanels();
                QueuePanelContainer.Show();
                QueuePanelContainer.BringToFront();

                subclassedMiddleWindow = new SubclassedWindow();
                subclassedMiddleWindow.AssignHandle(_middleParentPanelWindow);
                subclassedMiddleWindow.SizeChanged += new EventHandler(subclassedMiddleWindow_SizeChanged);

                subclassedOutlookWindow = new SubclassedWindow();
                subclassedOutlookWindow.AssignHandle(_outlookWindow);
                subclassedOutlookWindow.MouseMove += new MouseEventHandler(subclassedOutlookWindow_MouseMove);
                subclassedOutlookWindow.MouseUp += new MouseEventHandler(subclassedOutlookWindow_MouseUp);
                subclassedOutlookWindow.SizeChanged += new EventHandler(subclassedOutlookWindow_SizeChanged);

                RegisterUtils.SetViewQueuePanel(true);

                if (QueuePanelShow != null)
                    QueuePanelShow();
            }
            catch (System.Exception ex)
            {
                Errors.Show(ex);
                return;
            }
            finally
            {
                this._changingSize = false;
            }
        }

        /// <summary>
        /// Hides and releases both controls, then moves the middle window back to the navigation
        /// pane's top and gives it the pane's full height. It also unsubscribes the handlers;
        /// removing a newly created delegate works because delegates for the same target and method
        /// compare equal. The handles stay subclassed until Dispose, and neither the registry flag
        /// nor QueuePanelClose is touched.
        /// </summary>
        public void CloseQueuePanel()
        {
            this._expandableSplitter.Visible = false;
            this.QueuePanelContainer.Visible = false;

            // The container reference is dropped right after RemoveDelegateMethod, so ResizePanels
            // can no longer be used until ShowQueuePanel creates a new container.
            this.QueuePanelContainer.RemoveDelegateMethod();
            this.QueuePanelContainer = null;
            this._expandableSplitter.Dispose();

            System.Drawing.Rectangle middle = SafeNativeMethods.GetWindowRectange(this._middleParentPanelWindow);
            System.Drawing.Rectangle navagation = SafeNativeMethods.GetWindowRectange(this._navagationWindow);

            SafeNativeMethods.POINT middleP = new SafeNativeMethods.POINT(middle.Left, middle.Top);
            SafeNativeMethods.ScreenToClient(this._outlookWindow, ref middleP);
            SafeNativeMethods.POINT navigationP = new SafeNativeMethods.POINT(navagation.Left, navagation.Top);
            SafeNativeMethods.ScreenToClient(this._outlookWindow, ref navigationP);

            int height = navagation.Height;
            int left = middleP.X;
            int top = navigationP.Y;
            ConversationPanelManager.IsMouseUping = true;
            // Set before the move so that the middle window's resize does not start a layout
            // against the container that has just been released.
            this._changingSize = true;
            SafeNativeMethods.SetWindowPos(this._middleParentPanelWindow, System.IntPtr.Zero, left, top, middle.Width, height, (uint)SWP.NOZORDER);
            if (this.subclassedMiddleWindow != null)
            {
                
                subclassedMiddleWindow.SizeChanged -= new EventHandler(subclassedMiddleWindow_SizeChanged);
            }
            if (this.subclassedOutlookWindow != null)
            {
                subclassedOutlookWindow.MouseMove -= new MouseEventHandler(subclassedOutlookWindow_MouseMove);
                subclassedOutlookWindow.MouseUp -= new MouseEventHandler(subclassedOutlookWindow_MouseUp);
                subclassedOutlookWindow.SizeChanged -= new EventHandler(subclassedOutlookWindow_SizeChanged);
            }

            this._changingSize = false;
            ConversationPanelManager.IsMouseUping = false;
        }

        /// <summary>
        /// Does the same teardown as CloseQueuePanel. The visible argument only sets the controls'
        /// Visible before they are released. It also records the panel as not shown and raises
        /// QueuePanelClose.
        /// </summary>
        public void HideQueuePanel(bool visible)
        {
            this._expandableSplitter.Visible = visible;
            this.QueuePanelContainer.Visible = visible;

            this.QueuePanelContainer.RemoveDelegateMethod();
            this.QueuePanelContainer = null;
            this._expandableSplitter.Dispose();

            System.Drawing.Rectangle middle = SafeNativeMethods.GetWindowRectange(this._middleParentPanelWindow);
			System.Drawing.Rectangle navagation = SafeNativeMethods.GetWindowRectange(this._navagationWindow);

            SafeNativeMethods.POINT middleP = new SafeNativeMethods.POINT(middle.Left, middle.Top);
            SafeNativeMethods.ScreenToClient(this._outlookWindow, ref middleP);
			SafeNativeMethods.POINT navigationP = new SafeNativeMethods.POINT(navagation.Left, navagation.Top);
			SafeNativeMethods.ScreenToClient(this._outlookWindow, ref navigationP);

			int height = navagation.Height;
			int left = middleP.X;
			int top = navigationP.Y;
            ConversationPanelManager.IsMouseUping = true;
            this._changingSize = true;
            SafeNativeMethods.SetWindowPos(this._middleParentPanelWindow, System.IntPtr.Zero, left, top, middle.Width, height, (uint)SWP.NOZORDER);
            if (this.subclassedMiddleWindow != null)
            {

                subclassedMiddleWindow.SizeChanged -= new EventHandler(subclassedMiddleWindow_SizeChanged);
            }
            if (this.subclassedOutlookWindow != null)
            {
                subclassedOutlookWindow.MouseMove -= new MouseEventHandler(subclassedOutlookWindow_MouseMove);
                subclassedOutlookWindow.MouseUp -= new MouseEventHandler(subclassedOutlookWindow_MouseUp);
                subclassedOutlookWindow.SizeChanged -= new EventHandler(subclassedOutlookWindow_SizeChanged);
            }

            this._changingSize = false;
            ConversationPanelManager.IsMouseUping = false;
            
            RegisterUtils.SetViewQueuePanel(false);

            if (QueuePanelClose != null)
                QueuePanelClose();
        }

        #region Event

        /// <summary>
        /// Starts a drag. SetCapture sends all mouse input to the Outlook window, so the subclassed
        /// MouseMove and MouseUp handlers receive it even when the cursor is over other child
        /// windows. A black 5-pixel bar the width of the real splitter is created over it and
        /// raised as topmost, using the Win32 HWND_TOPMOST value of -1, to show the drop position.
        /// Exceptions are swallowed.
        /// </summary>
        private void expandableSplitter_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                IntPtr hwndTopMost = new IntPtr(-1);

                SafeNativeMethods.SetCapture((int)_outlookWindow);
                this._mouseDown = true;
                this._splitter = new DevComponents.DotNetBar.ExpandableSplitter();
                this._splitter.Dock = System.Windows.Forms.DockStyle.Top;
                this._splitter.BackColor = System.Drawing.Color.Black;
                this._splitter.BackColor2 = System.Drawing.Color.Black;
                this._splitter.Height = 5;
                this._splitter.Width = this._expandableSplitter.Width;
                SafeNativeMethods.SetParent(this._splitter.Handle, this._outlookWindow);

                this._splitter.Top = this._expandableSplitter.Top;
                this._splitter.Left = this._expandableSplitter.Left;
                SafeNativeMethods.SetWindowPos(this._splitter.Handle, hwndTopMost, 0, 0, 0, 0, (uint)(SWP.NOMOVE | SWP.NOSIZE | SWP.SHOWWINDOW));
            }
            catch { }
        }

		/// <summary>
		/// Re-lays out the panels when the container's size changes, unless the change comes from a
		/// layout already in progress.
		/// </summary>
		private void queuePanelContainer_SizeChanged(object sender, EventArgs e)
		{
			if (!this._changingSize)
			{
				ResizePanels();
			}
		}


		#endregion
		#endregion


		#region Utilities Method

		/// <summary>
		/// Places the queue panel at the navigation pane's top, the splitter just below it, and the
		/// middle window below both. For example, with a navigation height of 800 and a panel
		/// height of 244, the middle window gets 800 - 244 - 5 = 551 pixels and a top 249 pixels
		/// below the pane's top, so together they fill the pane's height. Rectangles come back in
		/// screen coordinates and are converted with ScreenToClient before positioning. The guard
		/// and the finally block keep this method from nesting while its own moves raise size
		/// events.
		/// </summary>
		private void ResizePanels()
		{
            if (this._changingSize)
                return;

            this._changingSize = true;
			try
			{
				System.Drawing.Rectangle middle = SafeNativeMethods.GetWindowRectange(this._middleParentPanelWindow);
				System.Drawing.Rectangle navagation = SafeNativeMethods.GetWindowRectange(this._navagationWindow);
				
				SafeNativeMethods.POINT middleP = new SafeNativeMethods.POINT(middle.Left, middle.Top);
				SafeNativeMethods.ScreenToClient(this._outlookWindow, ref middleP);
				SafeNativeMethods.POINT navigationP = new SafeNativeMethods.POINT(navagation.Left, navagation.Top);
				SafeNativeMethods.ScreenToClient(this._outlookWindow, ref navigationP);

				int height = navagation.Height - this.QueuePanelContainer.Height - 5;
				int left = middleP.X;
				int top = navigationP.Y + this.QueuePanelContainer.Height + 5;

				//When the OUTLOOK window had been maximized, adjust the MiddlePanel left position that has not changed.
				ConversationPanelManager.IsMouseUping = true;
				
				if (this._outlookSizeChanged)
				{
					// After an Outlook resize, the middle window's left edge is taken from the
					// navigation pane's right edge instead of the middle window's previous
					// position.
					left = navigationP.X + navagation.Width;
				}
				
				SafeNativeMethods.SetWindowPos(this._middleParentPanelWindow, System.IntPtr.Zero, left, top, middle.Width, height, (uint)(SWP.NOZORDER));
				ConversationPanelManager.IsMouseUping = false;

                // Publishes the middle window's new geometry in the static fields.
                CurrentBoxHeight = height;
			    CurrentBoxLeftPoint = new Point(left, top);

				this.QueuePanelContainer.Left = left;
				this.QueuePanelContainer.Top = navigationP.Y;
				this.QueuePanelContainer.Width = middle.Width;

				this._expandableSplitter.Left = left;
				this._expandableSplitter.Top = navigationP.Y + QueuePanelContainer.Height;
				this._expandableSplitter.Height = 5;
				this._expandableSplitter.Width = middle.Width;

                // Moves the queue panel to the top of the z-order without moving or resizing it,
                // so it stays above the middle window.
                SafeNativeMethods.SetWindowPos(this.QueuePanelContainer.Handle, System.IntPtr.Zero, 0, 0, 0, 0, (uint)(SWP.NOSIZE | SWP.NOMOVE));
			}
			catch(System.Exception e)
			{
                // Layout errors are shown to the user instead of propagating into the window
                // message handlers.
                GarneVo.Utils.Errors.Show(e);
			}
			finally
			{
                this._changingSize = false;
			}
        }

        #endregion

	}
}
