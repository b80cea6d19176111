using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit;

namespace Syritia.Text
{
    /// <summary>
    /// The edit control of the text editors, with background marks: text shown on the background
    /// colour of a format of the language.
    /// </summary>
    public class TextEditorControl : EditControl, ITextEditor, ITextEditorEdit
    {
        public TextEditorControl()
        {
            this.BackgroundMarks = new List<Tuple<string, Point, Point>>();
        }

        /// <summary>
        /// The marks: format, start and end position (X column, Y line), both included.
        /// </summary>
        public IList<Tuple<string, Point, Point>> BackgroundMarks { get; private set; }

        public void MarkBackground(string format, int startLine, int startColumn, int endLine, int endColumn)
        {
            this.BackgroundMarks.Add(Tuple.Create(format, new Point(startColumn, startLine), new Point(endColumn, endLine)));
            this.Invalidate();
        }

        public void ClearBackgroundMarks()
        {
            this.BackgroundMarks.Clear();
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (var mark in this.BackgroundMarks)
            {
                using (var brush = new SolidBrush(this.Language.Formats.First(f => f.Name == mark.Item1).BackColor))
                {
                    for (var line = mark.Item2.Y; line <= mark.Item3.Y; line++)
                    {
                        var endColumn = line == mark.Item3.Y ? mark.Item3.X : this.GetLineText(line).Length;
                        e.Graphics.FillRectangle(brush, this.GetTextRectangle(line, line == mark.Item2.Y ? mark.Item2.X : 1, endColumn));
                    }
                }
            }

            base.OnPaint(e);
        }
    }
}
