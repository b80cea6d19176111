// Part of the Microsoft.Reporting.WinForms stand-in: writes a rendered page as an EMF metafile.
namespace Microsoft.Reporting.WinForms
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;

    /// <summary>
    /// One page as an EMF metafile. Text is written as the outlines of its glyphs in line records
    /// (EMR_MOVETOEX, EMR_LINETO), because libgdiplus plays those but not text records.
    /// </summary>
    internal sealed class EmfPage
    {
        /// <summary>
        /// Logical units (device pixels of the reference device) per inch.
        /// </summary>
        private const int Dpi = 600;

        private const int EmrHeader = 1;
        private const int EmrEof = 14;
        private const int EmrMoveToEx = 27;
        private const int EmrSelectObject = 37;
        private const int EmrCreatePen = 38;
        private const int EmrLineTo = 54;

        private readonly int width;

        private readonly int height;

        private readonly float widthInches;

        private readonly float heightInches;

        private readonly MemoryStream records = new MemoryStream();

        private readonly BinaryWriter writer;

        private int recordCount;

        public EmfPage(float widthInches, float heightInches)
        {
            this.widthInches = widthInches;
            this.heightInches = heightInches;
            this.width = (int)(widthInches * Dpi);
            this.height = (int)(heightInches * Dpi);
            this.writer = new BinaryWriter(this.records);
            // Pen 1: solid black, 1/200 inch wide.
            this.record(EmrCreatePen, 1, 0, Dpi / 200, 0, 0);
            this.record(EmrSelectObject, 1);
        }

        /// <summary>
        /// Draws text with its top left corner at x, y (inches). Leading tabs indent by a quarter
        /// of the font size each.
        /// </summary>
        public void DrawText(string text, string fontFamily, float sizeInches, bool bold, float x, float y)
        {
            var trimmed = text.TrimStart('\t');
            x += (text.Length - trimmed.Length) * sizeInches / 4;
            using (var family = new FontFamily(fontFamily))
            using (var path = new GraphicsPath())
            {
                path.AddString(trimmed, family, (int)(bold ? FontStyle.Bold : FontStyle.Regular), sizeInches * Dpi,
                               new PointF(x * Dpi, y * Dpi), StringFormat.GenericDefault);
                path.Flatten(null, 1);
                var points = path.PathPoints;
                var types = path.PathTypes;
                // Each figure of a glyph outline is closed; Flatten does not keep the close flags
                // on Mono, so every figure is closed by a line back to its start.
                for (var i = 0; i < points.Length; i++)
                {
                    var start = points[i];
                    this.record(EmrMoveToEx, (int)start.X, (int)start.Y);
                    for (i++; i < points.Length && (types[i] & 7) != 0; i++)
                    {
                        this.record(EmrLineTo, (int)points[i].X, (int)points[i].Y);
                    }
                    this.record(EmrLineTo, (int)start.X, (int)start.Y);
                    i--;
                }
            }
        }

        /// <summary>
        /// Writes the metafile: header, the records, end of file.
        /// </summary>
        public void Save(Stream stream)
        {
            this.record(EmrEof, 0, 16, 20);
            var millimetresX = (int)(this.widthInches * 25.4f + 0.5f);
            var millimetresY = (int)(this.heightInches * 25.4f + 0.5f);
            var output = new BinaryWriter(stream);
            output.Write(EmrHeader);
            output.Write(88);
            // Bounds in device units and frame in 0.01 mm, both inclusive. The frame is measured in
            // the device's own millimetres a pixel (below), from which players derive the pixel size.
            output.Write(0);
            output.Write(0);
            output.Write(this.width - 1);
            output.Write(this.height - 1);
            output.Write(0);
            output.Write(0);
            output.Write((this.width - 1) * millimetresX * 100 / this.width);
            output.Write((this.height - 1) * millimetresY * 100 / this.height);
            output.Write(0x464D4520);
            output.Write(0x10000);
            output.Write(88 + (int)this.records.Length);
            output.Write(this.recordCount + 1);
            // Handles (the pen and the reserved 0), reserved, no description, no palette.
            output.Write((short)2);
            output.Write((short)0);
            output.Write(0);
            output.Write(0);
            output.Write(0);
            // The reference device: the page in pixels and in millimetres.
            output.Write(this.width);
            output.Write(this.height);
            output.Write(millimetresX);
            output.Write(millimetresY);
            output.Write(this.records.GetBuffer(), 0, (int)this.records.Length);
            output.Flush();
        }

        private void record(int type, params int[] parameters)
        {
            this.writer.Write(type);
            this.writer.Write(8 + 4 * parameters.Length);
            foreach (var parameter in parameters)
            {
                this.writer.Write(parameter);
            }
            this.recordCount++;
        }
    }
}
