// Stand-in for ScintillaNET (not served): the Scintilla control on a multiline Windows Forms
// TextBox, with only the members this tree calls. Text, caret and selection are the text box's
// own; lexer, styles, margins, markers, keywords and properties only hold the values set.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ScintillaNET
{
    public class Scintilla : TextBox
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();
        private readonly Dictionary<int, string> keywords = new Dictionary<int, string>();

        public Scintilla()
        {
            Multiline = true;
            AcceptsTab = true;
            AcceptsReturn = true;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
            MaxLength = int.MaxValue;
            Font = new Font(FontFamily.GenericMonospace, 10F);
            Styles = new Items<Style>(() => cleared == null ? new Style() : cleared.Copy());
        }

        private Style cleared;

        public Items<Style> Styles { get; }
        public Items<Margin> Margins { get; } = new Items<Margin>(() => new Margin());
        public Items<Marker> Markers { get; } = new Items<Marker>(() => new Marker());
        public Lexer Lexer { get; set; }
        public AutomaticFold AutomaticFold { get; set; }
        public int ScrollWidth { get; set; }

        public int CurrentPosition
        {
            get { return SelectionStart + SelectionLength; }
            set { GotoPosition(value); }
        }

        public void GotoPosition(int position)
        {
            Select(position, 0);
            ScrollToCaret();
        }

        public int PointXFromPosition(int pos) { return GetPositionFromCharIndex(pos).X; }
        public int PointYFromPosition(int pos) { return GetPositionFromCharIndex(pos).Y; }

        public void StyleResetDefault() { Styles.Set(Style.Default, new Style()); }

        /// <summary>Copies the Default style into every other style, now and when first asked for.</summary>
        public void StyleClearAll()
        {
            cleared = Styles[Style.Default].Copy();
            foreach (int i in Styles.Keys)
                if (i != Style.Default) Styles.Set(i, cleared.Copy());
        }

        public void SetProperty(string name, string value) { properties[name] = value; }
        public void SetKeywords(int set, string words) { keywords[set] = words; }

        public void UsePopup(bool enablePopup) { ContextMenu = enablePopup ? null : new ContextMenu(); }
    }

    /// <summary>Styles, Margins and Markers: an item per index, made when first asked for.</summary>
    public class Items<T>
    {
        private readonly Dictionary<int, T> items = new Dictionary<int, T>();
        private readonly Func<T> make;

        internal Items(Func<T> make) { this.make = make; }

        public T this[int index]
        {
            get
            {
                if (!items.ContainsKey(index)) items[index] = make();
                return items[index];
            }
        }

        internal List<int> Keys { get { return new List<int>(items.Keys); } }
        internal void Set(int index, T item) { items[index] = item; }
    }
}
