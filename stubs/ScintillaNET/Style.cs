// Stand-in for ScintillaNET (not served): styles, margins, markers and their enums, which only
// hold the values set (the TextBox-based Scintilla here draws no styling).
using System;
using System.Drawing;

namespace ScintillaNET
{
    public class Style
    {
        public const int Default = 32;

        public static class Python
        {
            public const int Default = 0, CommentLine = 1, Number = 2, String = 3, Character = 4,
                Word = 5, Triple = 6, TripleDouble = 7, ClassName = 8, DefName = 9, Operator = 10,
                CommentBlock = 12, StringEol = 13, Word2 = 14, Decorator = 15;
        }

        public string Font { get; set; }
        public int Size { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool FillLine { get; set; }

        internal Style Copy() { return (Style)MemberwiseClone(); }
    }

    public class Margin
    {
        public MarginType Type { get; set; }
        public uint Mask { get; set; }
        public bool Sensitive { get; set; }
        public int Width { get; set; }
    }

    public class Marker
    {
        public const int FolderEnd = 25, FolderOpenMid = 26, FolderMidTail = 27, FolderTail = 28,
            FolderSub = 29, Folder = 30, FolderOpen = 31;
        public const uint MaskFolders = 0xFE000000;

        public MarkerSymbol Symbol { get; set; }
        public Color ForeColor { get; private set; }
        public Color BackColor { get; private set; }

        public void SetForeColor(Color color) { ForeColor = color; }
        public void SetBackColor(Color color) { BackColor = color; }
    }

    public enum Lexer { Container = 0, Null = 1, Python = 2 }
    public enum MarginType { Symbol = 0, Number = 1 }
    /// <summary>
    /// These members are numbered 0 to 6 here, while ScintillaNET numbers them after Scintilla's
    /// marker symbols (BoxPlus is 12), so only the names match.
    /// </summary>
    public enum MarkerSymbol { BoxPlus, BoxPlusConnected, BoxMinus, BoxMinusConnected, VLine, LCorner, TCorner }

    [Flags]
    public enum AutomaticFold { None = 0, Show = 1, Click = 2, Change = 4 }
}
