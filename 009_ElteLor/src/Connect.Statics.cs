using GarneVo.DataSource;

namespace ElteLor
{
    public delegate void DelegateOutlookEmailModified(RelatedEmail relatedEmail);
    public delegate void DelegateOutlookEmailDeleted(RelatedEmail relatedEmail);
    public delegate void DelegateOutlookEmailDeleteComplated();
    public delegate int DelegateMouseHookSendMessage(int nCode, int wParam, int lParam);
    public delegate int DelegateKeyboardHookSendMessage(bool isShift, bool isCtrl, int nCode, int wParam, int lParam);

    /// <summary>
    /// The add-in's static members that its windows use: the Outlook mail events and the mouse and keyboard
    /// hooks the add-in passes on, and the flag that stops it following Outlook's selection while a window
    /// shows a mail. The rest of Connect (the add-in itself) is issue 16's.
    /// </summary>
    public partial class Connect
    {
        public static event DelegateOutlookEmailModified OnOutlookEmailModified;
        public static event DelegateOutlookEmailDeleted OnOutlookEmailDeleted;
        public static event DelegateOutlookEmailDeleteComplated OnOutlookEmailDeleteComplated;
        public static event DelegateMouseHookSendMessage OnMouseHookSendMessage;
        public static event DelegateKeyboardHookSendMessage OnKeyboardHookSendMessage;
        public static bool StopOutlookSelect;
    }
}
