// Stand-in for office.dll (Microsoft.Office.Core): command bars (menus and toolbars of Office 2003
// style windows), their controls and click events, and the COM add-in object. The bars are kept in
// memory by their window; Execute() on a button raises its Click as a user's click would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Keeps each window's command bars as plain in-memory lists. CommandBars owns the bars, each
    /// bar owns a CommandBarControls list, and each popup nests another such list, which All()
    /// flattens for FindControl. Controls are inserted at a clamped 1-based position. Execute on an
    /// enabled button raises its Click with a local cancel flag that is then dropped.
    /// </summary>
    public enum MsoControlType { msoControlCustom = 0, msoControlButton = 1, msoControlEdit = 2, msoControlDropdown = 3, msoControlComboBox = 4, msoControlPopup = 10 }
    public enum MsoButtonStyle { msoButtonAutomatic = 0, msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3, msoButtonIconAndWrapCaption = 7, msoButtonIconAndCaptionBelow = 11, msoButtonWrapCaption = 14, msoButtonIconAndWrapCaptionBelow = 15 }
    public enum MsoButtonState { msoButtonUp = 0, msoButtonDown = -1, msoButtonMixed = 2 }
    public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4, msoBarPopup = 5, msoBarMenuBar = 6 }
    public enum MsoBarProtection { msoBarNoProtection = 0, msoBarNoCustomize = 1, msoBarNoResize = 2, msoBarNoMove = 4, msoBarNoChangeVisible = 8, msoBarNoChangeDock = 16, msoBarNoVerticalDock = 32, msoBarNoHorizontalDock = 64 }
    public enum MsoBarType { msoBarTypeNormal = 0, msoBarTypeMenuBar = 1, msoBarTypePopup = 2 }
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateToggle = -3, msoTriStateMixed = -2 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    /// <summary>The bars of one window (an explorer or an inspector).</summary>
    public class CommandBars : IEnumerable
    {
        readonly List<CommandBar> bars = new List<CommandBar>();

        /// <summary>
        /// Only a menu bar and a Standard bar exist at the start in this stub, whereas Outlook's
        /// windows come with many built-in bars.
        /// </summary>
        public CommandBars()
        {
            ActiveMenuBar = new CommandBar(this, "Menu Bar", MsoBarPosition.msoBarMenuBar, true) { Type = MsoBarType.msoBarTypeMenuBar };
            bars.Add(ActiveMenuBar);
            bars.Add(new CommandBar(this, "Standard", MsoBarPosition.msoBarTop, true));
        }

        public CommandBar ActiveMenuBar { get; }
        public int Count => bars.Count;

        /// <summary>By 1-based index or by name (Name or NameLocal); an unknown name throws, as in Office.</summary>
        public CommandBar this[object Index]
        {
            get
            {
                CommandBar bar = Index is int i ? (i >= 1 && i <= bars.Count ? bars[i - 1] : null)
                    : bars.FirstOrDefault(b => b.Name == Convert.ToString(Index) || b.NameLocal == Convert.ToString(Index));
                if (bar == null) throw new ArgumentException("Invalid index: " + Index);
                return bar;
            }
        }

        public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
        {
            string name = Name as string ?? "Custom " + (bars.Count + 1);
            if (bars.Any(b => b.Name == name)) throw new ArgumentException("A command bar named " + name + " exists already.");
            var bar = new CommandBar(this, name, Position is MsoBarPosition p ? p : MsoBarPosition.msoBarTop, false);
            bars.Add(bar);
            return bar;
        }

        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null) =>
            bars.SelectMany(b => b.Controls.All()).FirstOrDefault(c =>
                (Type == null || Convert.ToInt32(Type) == (int)c.Type) && (Id == null || Convert.ToInt32(Id) == c.Id) &&
                (Tag == null || (string)Tag == c.Tag) && (Visible == null || !(bool)Visible || c.Visible));

        internal void Remove(CommandBar bar) => bars.Remove(bar);
        public IEnumerator GetEnumerator() => bars.ToList().GetEnumerator();
    }

    public class CommandBar
    {
        readonly CommandBars owner;

        internal CommandBar(CommandBars owner, string name, MsoBarPosition position, bool builtIn)
        {
            this.owner = owner;
            Name = NameLocal = name;
            Position = position;
            BuiltIn = builtIn;
            Controls = new CommandBarControls(this);
        }

        public string Name { get; set; }
        public string NameLocal { get; set; }
        public MsoBarPosition Position { get; set; }
        public MsoBarType Type { get; internal set; }
        public MsoBarProtection Protection { get; set; }
        public bool BuiltIn { get; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; } = true;
        public int Left { get; set; }
        public int Top { get; set; }
        public int RowIndex { get; set; }
        public object Parent => owner;
        public CommandBarControls Controls { get; }

        /// <summary>
        /// The Visible and Recursive arguments are ignored here and popups' controls are always
        /// searched, whereas Office searches nested popups only when Recursive is true and skips
        /// hidden controls when Visible is true.
        /// </summary>
        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null) =>
            Controls.All().FirstOrDefault(c => (Type == null || Convert.ToInt32(Type) == (int)c.Type) && (Id == null || Convert.ToInt32(Id) == c.Id) && (Tag == null || (string)Tag == c.Tag));

        public void Delete()
        {
            if (BuiltIn) throw new InvalidOperationException("A built-in command bar cannot be deleted.");
            owner.Remove(this);
        }
    }

    public class CommandBarControls : IEnumerable
    {
        readonly List<CommandBarControl> list = new List<CommandBarControl>();

        internal CommandBarControls(object parent) { Parent = parent; }

        public object Parent { get; }
        public int Count => list.Count;

        /// <summary>By 1-based index or by caption.</summary>
        public CommandBarControl this[object Index]
        {
            get
            {
                CommandBarControl c = Index is int i ? (i >= 1 && i <= list.Count ? list[i - 1] : null) : list.FirstOrDefault(x => x.Caption == Convert.ToString(Index));
                if (c == null) throw new ArgumentException("Invalid index: " + Index);
                return c;
            }
        }

        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            MsoControlType type = Type == null ? MsoControlType.msoControlButton : (MsoControlType)Convert.ToInt32(Type);
            // Every type but a popup, edit and combo box included, becomes a CommandBarButton in
            // this stub; Office returns a CommandBarComboBox for those.
            CommandBarControl c = type == MsoControlType.msoControlPopup ? new CommandBarPopup() : (CommandBarControl)new CommandBarButton();
            c.Type = type;
            c.Id = Id == null ? 1 : Convert.ToInt32(Id);
            c.Parameter = Parameter as string;
            c.Owner = this;
            int before = Before == null ? list.Count + 1 : Convert.ToInt32(Before);
            list.Insert(Math.Max(0, Math.Min(list.Count, before - 1)), c);
            return c;
        }

        internal void Remove(CommandBarControl c) => list.Remove(c);

        /// <summary>These controls and those of their popups.</summary>
        internal IEnumerable<CommandBarControl> All() => list.SelectMany(c => new[] { c }.Concat(c is CommandBarPopup p ? p.Controls.All() : Enumerable.Empty<CommandBarControl>())).ToList();

        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class CommandBarControl
    {
        internal CommandBarControls Owner;

        public MsoControlType Type { get; internal set; }
        public int Id { get; internal set; }
        public string Caption { get; set; } = "";
        public string Tag { get; set; } = "";
        public string TooltipText { get; set; } = "";
        public string DescriptionText { get; set; } = "";
        public string Parameter { get; set; }
        public string OnAction { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool BeginGroup { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public object Parent => Owner?.Parent;
        public int Index => Owner == null ? 0 : Owner.Cast<CommandBarControl>().ToList().IndexOf(this) + 1;

        public void Delete(object Temporary = null) { Owner?.Remove(this); Owner = null; }

        /// <summary>Does what a user's click does.</summary>
        public virtual void Execute() { }
    }

    public class CommandBarButton : CommandBarControl
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public MsoButtonStyle Style { get; set; }
        public MsoButtonState State { get; set; }
        public int FaceId { get; set; }
        public string ShortcutText { get; set; } = "";
        public stdole.IPictureDisp Picture { get; set; }
        public stdole.IPictureDisp Mask { get; set; }

        public override void Execute()
        {
            bool cancel = false;
            if (Enabled) Click?.Invoke(this, ref cancel);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup() { Controls = new CommandBarControls(this); }

        public CommandBarControls Controls { get; }
    }

    /// <summary>The host's object for one COM add-in (handed to OnConnection as AddInInst).</summary>
    public class COMAddIn
    {
        public string Description { get; set; }
        public string ProgId { get; set; }
        public string Guid { get; set; }
        public bool Connect { get; set; }
        public object Object { get; set; }
        public object Parent { get; set; }
    }
}
