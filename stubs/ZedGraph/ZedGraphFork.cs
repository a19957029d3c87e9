// Stand-in for what the tool's own ZedGraph build adds to ZedGraph 5.2.1 (the served package):
// ZedGraphControl.XAxis_Click / YAxis_Click, raised when a mouse button goes down on an axis, and
// Symbol.FirstSymbolScaleFactor. C# 14 extension members; an extension cannot be an event, so each
// handler is a delegate property, which `+=` combines.
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZedGraph
{
    public static class ZedGraphFork
    {
        private class Extra { public ZedGraphControl.ZedMouseEventHandler X, Y; public float Scale = 1; }
        private static readonly ConditionalWeakTable<object, Extra> extras = new ConditionalWeakTable<object, Extra>();

        private static Extra Of(ZedGraphControl c) => extras.GetValue(c, k => { c.MouseDownEvent += OnMouseDown; return new Extra(); });

        private static bool OnMouseDown(ZedGraphControl sender, MouseEventArgs e)
        {
            GraphPane pane = sender.MasterPane.FindPane(e.Location);
            object axis = null;
            using (Graphics g = sender.CreateGraphics())
                if (pane == null || !pane.FindNearestObject(e.Location, g, out axis, out int index)) return false;
            ZedGraphControl.ZedMouseEventHandler handler = axis is XAxis ? Of(sender).X : axis is YAxis ? Of(sender).Y : null;
            return handler != null && handler(sender, e);
        }

        extension(ZedGraphControl control)
        {
            public ZedGraphControl.ZedMouseEventHandler XAxis_Click { get => Of(control).X; set => Of(control).X = value; }
            public ZedGraphControl.ZedMouseEventHandler YAxis_Click { get => Of(control).Y; set => Of(control).Y = value; }
        }

        extension(Symbol symbol)
        {
            /// <summary>Kept with the symbol; the views set it on curves that draw no symbols.</summary>
            public float FirstSymbolScaleFactor { get => extras.GetOrCreateValue(symbol).Scale; set => extras.GetOrCreateValue(symbol).Scale = value; }
        }
    }
}
