// Stand-in for the Office command bars (Microsoft.Office.Core), which come with Microsoft Office.
// A command bar is a named list of buttons; the host program shows each bar as a toolbar and
// calls Execute when a button is clicked.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4 }

    public enum MsoControlType { msoControlButton = 1 }

    public enum MsoButtonStyle { msoButtonAutomatic = 0, msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars : List<CommandBar>
    {
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            CommandBar bar = new CommandBar { Name = Name as string };
            Add(bar);
            return bar;
        }
    }

    public class CommandBar
    {
        public string Name { get; set; }
        public bool Visible { get; set; }
        public CommandBarControls Controls { get; } = new CommandBarControls();
    }

    public class CommandBarControls : List<CommandBarControl>
    {
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            CommandBarControl control = new CommandBarButton();
            Add(control);
            return control;
        }
    }

    public class CommandBarControl
    {
        public string Caption { get; set; }

        /// <summary>Runs the control's action, as a click on it does.</summary>
        public virtual void Execute() { }
    }

    public class CommandBarButton : CommandBarControl
    {
        public MsoButtonStyle Style { get; set; }
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>The handlers attached to Click.</summary>
        public System.Delegate[] ClickHandlers { get { return Click == null ? new System.Delegate[0] : Click.GetInvocationList(); } }

        public override void Execute()
        {
            bool cancel = false;
            if (Click != null) Click(this, ref cancel);
        }
    }
}
