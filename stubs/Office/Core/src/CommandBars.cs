// Stand-in for Office's command bars (office.dll, Microsoft.Office.Core), which cannot be had here:
// the bars, popups and buttons of an Outlook explorer as plain objects. Execute raises a button's
// Click as a click on it in Office would; a host draws the bars from Controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

    public enum MsoButtonStyle { msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3 }

    public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4, msoBarPopup = 5, msoBarMenuBar = 6 }

    public enum MsoBarProtection { msoBarNoProtection = 0, msoBarNoCustomize = 1 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBarControl
    {
        public string Caption { get; set; }
        public string Tag { get; set; }
        public string TooltipText { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public MsoControlType Type { get; internal set; }

        public CommandBarControl() { Visible = true; Enabled = true; }

        /// <summary>Runs the control as a click on it does.</summary>
        public virtual void Execute() { }
    }

    public interface _CommandBarButton
    {
        bool Enabled { get; set; }
    }

    public class CommandBarButton : CommandBarControl, _CommandBarButton
    {
        public MsoButtonStyle Style { get; set; }
        public stdole.IPictureDisp Picture { get; set; }
        public stdole.IPictureDisp Mask { get; set; }

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>Takes the face from the clipboard; the stand-in draws no faces.</summary>
        public void PasteFace() { }

        public override void Execute()
        {
            bool cancel = false;
            if (Click != null)
                Click(this, ref cancel);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        readonly CommandBarControls controls = new CommandBarControls();

        public CommandBarControls Controls { get { return controls; } }
    }

    public class CommandBarControls : IEnumerable
    {
        readonly List<CommandBarControl> list = new List<CommandBarControl>();

        public int Count { get { return list.Count; } }

        /// <summary>By position (from 1) or caption; an index that names no control is an error.</summary>
        public CommandBarControl this[object Index]
        {
            get
            {
                CommandBarControl c = Index is int ? ((int)Index >= 1 && (int)Index <= list.Count ? list[(int)Index - 1] : null)
                    : list.FirstOrDefault(x => x.Caption == Convert.ToString(Index));
                if (c == null)
                    throw new ArgumentException("Invalid index.");
                return c;
            }
        }

        /// <summary>A new button or popup, before the control at position Before (from 1) or last.</summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            CommandBarControl c = Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup
                ? (CommandBarControl)new CommandBarPopup { Type = MsoControlType.msoControlPopup }
                : new CommandBarButton { Type = MsoControlType.msoControlButton };
            if (Before is int && (int)Before >= 1 && (int)Before <= list.Count)
                list.Insert((int)Before - 1, c);
            else
                list.Add(c);
            return c;
        }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }

        internal IEnumerable<CommandBarControl> All()
        {
            foreach (CommandBarControl c in list)
            {
                yield return c;
                if (c is CommandBarPopup)
                    foreach (CommandBarControl d in ((CommandBarPopup)c).Controls.All())
                        yield return d;
            }
        }
    }

    public class CommandBar
    {
        readonly CommandBarControls controls = new CommandBarControls();

        public string Name { get; internal set; }
        public CommandBarControls Controls { get { return controls; } }
        public MsoBarProtection Protection { get; set; }
        public MsoBarPosition Position { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int RowIndex { get; set; }
        public bool Visible { get; set; }

        /// <summary>The first control of this type and tag, on the bar or (Recursive) in its popups;
        /// null when there is none.</summary>
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            return (Recursive is bool && (bool)Recursive ? controls.All() : controls.Cast<CommandBarControl>())
                .FirstOrDefault(c => (!(Type is MsoControlType) || c.Type == (MsoControlType)Type)
                    && (!(Tag is string) || c.Tag == (string)Tag) && (!(Visible is bool) || !(bool)Visible || c.Visible));
        }
    }

    public class CommandBars : IEnumerable
    {
        readonly List<CommandBar> bars = new List<CommandBar>();

        public int Count { get { return bars.Count; } }

        /// <summary>By position (from 1) or name; an index that names no bar is an error.</summary>
        public CommandBar this[object Index]
        {
            get
            {
                CommandBar b = Index is int ? ((int)Index >= 1 && (int)Index <= bars.Count ? bars[(int)Index - 1] : null)
                    : bars.FirstOrDefault(x => x.Name == Convert.ToString(Index));
                if (b == null)
                    throw new ArgumentException("Invalid index.");
                return b;
            }
        }

        public CommandBar ActiveMenuBar { get { return bars.FirstOrDefault(b => b.Position == MsoBarPosition.msoBarMenuBar); } }

        /// <summary>A new bar; the names of the bars differ.</summary>
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            string name = Name as string ?? "Custom " + (bars.Count + 1);
            if (bars.Any(b => b.Name == name))
                throw new ArgumentException("A command bar named " + name + " already exists.");
            CommandBar bar = new CommandBar { Name = name, Position = Position is MsoBarPosition ? (MsoBarPosition)Position : MsoBarPosition.msoBarTop };
            bars.Add(bar);
            return bar;
        }

        public IEnumerator GetEnumerator() { return bars.GetEnumerator(); }
    }
}

namespace stdole
{
    /// <summary>Stand-in for the OLE picture type (stdole.dll) that command bar faces take.</summary>
    public interface IPictureDisp
    {
    }
}
