/*
 * Draws a graphic model on a scrolling, zoomable canvas and turns mouse input into selection,
 * status text, tooltips and help. Positions are kept in diagram coordinates: painting scrolls and
 * then scales, and logical undoes both for mouse points. Every edit first calls save, which writes
 * the model to XML, and then edits that XML. change then pushes the old XML on the undo stack,
 * clears redo and reloads the model, so objects and connections are rebuilt rather than patched.
 * Information marks are only collected until ShowInformationMarks groups them by identifier and
 * paints them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Syritia.Compiler.Model;

namespace Syritia.Graphic
{
    /// <summary>
    /// Shows a graphic model at the objects' positions: blocks as boxes with type, instance and
    /// pins, variables as boxes with their expression and declared type, contacts, coils, rails,
    /// labels, jumps, returns, comments, and connections as lines. Information marks are
    /// highlighted, the selected object is framed; a block type that is no announced POU is red.
    /// The announced variables are listed below the diagram. Edits rewrite the model's XML and keep
    /// the earlier XML for undo.
    /// </summary>
    public class GraphicView : UserControl, IIecGraphicEditor
    {
        /// <summary>
        /// Height of one pin row in a block box; the box height and the connection ends both use
        /// it, so lines meet their pin names.
        /// </summary>
        private const int RowHeight = 16;

        /// <summary>
        /// Space above the first pin row for the type name.
        /// </summary>
        private const int HeaderHeight = 18;

        /// <summary>
        /// Margin after the diagram's right and bottom edges, also kept above and left of a mark
        /// scrolled into view.
        /// </summary>
        private const int Gap = 20;

        /// <summary>
        /// Shared by all views: it writes the model for copy and undo, and it reads edited XML back
        /// into a model.
        /// </summary>
        private static readonly IecGraphicDataFactory factory = new IecGraphicDataFactory();

        private static readonly Color markColor = Color.FromArgb(255, 200, 120);

        private readonly Canvas canvas = new Canvas();

        private readonly ListBox variableList = new ListBox { Dock = DockStyle.Bottom, Height = 60, IntegralHeight = false };

        private readonly ToolTip toolTip = new ToolTip();

        /// <summary>
        /// The model's XML before each edit; Undo pops it after pushing the current XML on the redo
        /// stack.
        /// </summary>
        private readonly Stack<string> undoStack = new Stack<string>();

        private readonly Stack<string> redoStack = new Stack<string>();

        /// <summary>
        /// Marks as they are added, one entry per message, so an identifier may appear several
        /// times until ShowInformationMarks joins them.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> collectedMarks = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// The shown marks by object identifier; painting and the status text read only these.
        /// </summary>
        private Dictionary<string, string> marks = new Dictionary<string, string>();

        private List<ProgramOrganizationUnit> pous = new List<ProgramOrganizationUnit>();

        private List<Variable> localVariables = new List<Variable>();

        private List<Variable> globalVariables = new List<Variable>();

        private IGraphicDataAccess data;

        /// <summary>
        /// Matched to objects and connections by its identifier string, not by reference.
        /// </summary>
        private GraphicalObjectDescriptor selectedObject;

        private GraphicalPosition position = GraphicalPosition.Empty;

        private IGraphicEditorEditProvider editProvider;

        private float zoomFactor = 1;

        private bool modified;

        private bool displayExecutionOrder;

        private string statusText = string.Empty;

        public GraphicView()
        {
            this.AllowZooming = true;
            this.ShowTooltips = true;
            this.canvas.Paint += this.canvas_Paint;
            // A click on empty space hits nothing and so clears the selection.
            this.canvas.MouseDown += (sender, e) => this.select(this.hit(this.logical(e.Location)));
            this.canvas.MouseDoubleClick += this.canvas_MouseDoubleClick;
            this.canvas.MouseMove += this.canvas_MouseMove;
            this.canvas.MouseLeave += (sender, e) => this.toolTip.Hide(this.canvas);
            this.canvas.Scroll += (sender, e) => this.ScrollPositionChanged?.Invoke(this, EventArgs.Empty);
            // The canvas is added before the list, so the fill-docked canvas takes only the room
            // the bottom-docked list leaves.
            this.Controls.Add(this.canvas);
            this.Controls.Add(this.variableList);
        }

        public event EventHandler ZoomFactorChanged;

        public event EventHandler ScrollPositionChanged;

        public event EventHandler IsModifiedChanged;

        public event EventHandler<GraphicalPositionEventArgs> PositionChanged;

        public event EventHandler<SelectionChangedEventArgs> SelectedObjectChanged;

        public event EventHandler StatusTextChanged;

        /// <summary>
        /// The model shown; setting it clears the selection.
        /// </summary>
        public IGraphicDataAccess Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;
                this.selectedObject = null;
                // The scroll area depends on the new model's extent.
                this.updateScrollSize();
            }
        }

        public bool CanCut
        {
            // Cutting deletes, so it needs what deleting needs.
            get { return this.CanDelete; }
        }

        public bool CanCopy
        {
            // Copying works in a read-only view too; only a body object can be copied.
            get { return this.SelectedBodyObject != null; }
        }

        public bool CanPaste
        {
            // Any text on the clipboard enables pasting; Paste parses it as XML.
            get { return !this.ReadOnly && this.data != null && Clipboard.ContainsText(); }
        }

        public bool CanDelete
        {
            get { return !this.ReadOnly && this.SelectedBodyObject != null; }
        }

        public bool CanUndo
        {
            get { return !this.ReadOnly && this.undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return !this.ReadOnly && this.redoStack.Count > 0; }
        }

        public bool CanZoomIn
        {
            // 4 and 0.25 are the same limits that ZoomToFactor keeps.
            get { return this.AllowZooming && this.zoomFactor < 4; }
        }

        public bool CanZoomOut
        {
            get { return this.AllowZooming && this.zoomFactor > 0.25f; }
        }

        public float ZoomFactor
        {
            get { return this.zoomFactor; }
        }

        public bool AllowZooming { get; set; }

        /// <summary>
        /// The scrolled distance of the diagram's top left corner, in pixels.
        /// </summary>
        public Point ScrollPosition
        {
            // WinForms reports AutoScrollPosition as negative offsets but takes positive ones when
            // it is set, so only the getter negates.
            get { return new Point(-this.canvas.AutoScrollPosition.X, -this.canvas.AutoScrollPosition.Y); }
            set { this.canvas.AutoScrollPosition = value; }
        }

        public bool IsModified
        {
            get { return this.modified; }
        }

        public bool ReadOnly { get; set; }

        public GraphicalObjectDescriptor SelectedObject
        {
            get { return this.selectedObject; }
        }

        /// <summary>
        /// The mouse position over the diagram, in diagram coordinates.
        /// </summary>
        public GraphicalPosition Position
        {
            get { return this.position; }
        }

        /// <summary>
        /// What the object under the mouse is, with its marks.
        /// </summary>
        public string StatusText
        {
            get { return this.statusText; }
        }

        public bool DisplayExecutionOrder
        {
            get
            {
                return this.displayExecutionOrder;
            }

            set
            {
                this.displayExecutionOrder = value;
                this.canvas.Invalidate();
            }
        }

        public bool ShowTooltips { get; set; }

        private IEnumerable<GraphicObject> BodyObjects
        {
            // Pins and rail links have a parent and are measured, hit and drawn with their object,
            // so only objects without a parent are listed.
            get { return this.data == null ? Enumerable.Empty<GraphicObject>() : this.data.GraphicObjects.OfType<GraphicObject>().Where(o => o.Parent == null); }
        }

        private IEnumerable<IGraphicConnection> Connections
        {
            get { return this.data == null ? Enumerable.Empty<IGraphicConnection>() : this.data.GraphicConnections; }
        }

        private GraphicObject SelectedBodyObject
        {
            // Null when nothing is selected or when no body object has the selected identifier.
            get { return this.selectedObject == null ? null : this.BodyObjects.FirstOrDefault(o => id(o) == this.selectedObject.ObjectIdentifier); }
        }

        public void Cut()
        {
            this.Copy();
            // Copy goes first, so the clipboard holds the object before it is removed.
            this.Delete();
        }

        public void Copy()
        {
            // Only the selected object is written, without the objects it connects to.
            Clipboard.SetText(factory.Write(new IGraphicObject[] { this.SelectedBodyObject }));
        }

        /// <summary>
        /// Adds the copied objects with new ids after the largest id of the diagram.
        /// </summary>
        public void Paste()
        {
            // The edit is made on this XML, and change records the unedited model before loading
            // the result.
            var body = this.save();
            var pasted = XElement.Parse(Clipboard.GetText());
            // Elements without a localId count as 0, and an empty body gives an offset of 0.
            int offset = body.Elements().Select(e => (int?)e.Attribute("localId") ?? 0).DefaultIfEmpty().Max();
            // Ids and references shift by the same offset, so links among the pasted objects stay
            // intact: with 12 as the largest id, localId 3 and refLocalId 3 both become 15.
            foreach (var attribute in pasted.Descendants().Attributes().Where(a => a.Name == "localId" || a.Name == "refLocalId"))
            {
                attribute.Value = ((int)attribute + offset).ToString(CultureInfo.InvariantCulture);
            }

            // The children of the pasted root are added, not the root itself.
            body.Add(pasted.Elements());
            this.change(body);
        }

        /// <summary>
        /// Removes the selected object and the connections from it.
        /// </summary>
        public void Delete()
        {
            string selected = id(this.SelectedBodyObject);
            var body = this.save();
            // Only top-level elements carry the ids of body objects.
            body.Elements().Where(e => (string)e.Attribute("localId") == selected).Remove();
            // Connections that reference the object go too, including those from a block's pins,
            // since a connection names the block by its localId and the pin by formalParameter.
            body.Descendants("connection").Where(c => (string)c.Attribute("refLocalId") == selected).Remove();
            this.change(body);
        }

        public void Undo()
        {
            // The current state goes to redo before the earlier state is loaded, and load marks
            // the view modified.
            this.redoStack.Push(this.save().ToString());
            this.load(this.undoStack.Pop());
        }

        public void Redo()
        {
            // The mirror of Undo: the current state goes back on the undo stack first.
            this.undoStack.Push(this.save().ToString());
            this.load(this.redoStack.Pop());
        }

        /// <summary>
        /// Removes every object of an editable diagram.
        /// </summary>
        public void Clear()
        {
            if (!this.ReadOnly && this.data != null)
            {
                // An empty element of the same name keeps the language, and going through change
                // makes clearing undoable.
                this.change(new XElement(this.save().Name));
            }
        }

        public void ZoomIn()
        {
            // Each step multiplies by 1.25, so 1 becomes 1.25 and then 1.5625; ZoomToFactor stops
            // at 4.
            this.ZoomToFactor(this.zoomFactor * 1.25f);
        }

        public void ZoomOut()
        {
            this.ZoomToFactor(this.zoomFactor / 1.25f);
        }

        /// <summary>
        /// Fits the diagram's width into the view.
        /// </summary>
        public void ZoomToFit()
        {
            // Width only: a client width of 800 and a diagram 1600 wide give 0.5.
            this.ZoomToFactor(this.canvas.ClientSize.Width / this.extent().Width);
        }

        public void ZoomActualSize()
        {
            this.ZoomToFactor(1);
        }

        public void ZoomToWholeDiagram()
        {
            var extent = this.extent();
            // The smaller of the two ratios, so the diagram fits both ways.
            this.ZoomToFactor(Math.Min(this.canvas.ClientSize.Width / extent.Width, this.canvas.ClientSize.Height / extent.Height));
        }

        /// <summary>
        /// Zooms between 0.25 and 4 while zooming is allowed.
        /// </summary>
        public void ZoomToFactor(float factor)
        {
            if (this.AllowZooming)
            {
                // Values outside the range are clamped, not refused: 5 gives 4 and 0.1 gives 0.25.
                this.zoomFactor = Math.Max(0.25f, Math.Min(4, factor));
                this.updateScrollSize();
                this.ZoomFactorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void NotifyContentPersistent()
        {
            // Clears the modified flag; IsModifiedChanged is raised only if the flag was set.
            this.setModified(false);
        }

        public void ClearSelection()
        {
            this.select(null);
        }

        /// <summary>
        /// The bounds in diagram coordinates of an object (a pin's or link's are its object's) or of
        /// a connection's line; empty for an unknown identifier.
        /// </summary>
        public RectangleF GetBounds(string objectIdentifier)
        {
            // All objects are searched, parts included, and bounds gives a part its parent's box.
            var obj = this.data == null ? null : this.data.GraphicObjects.OfType<GraphicObject>().FirstOrDefault(o => id(o) == objectIdentifier);
            if (obj != null)
            {
                return this.bounds(obj);
            }

            var connection = this.Connections.FirstOrDefault(c => new Descriptor(c).ObjectIdentifier == objectIdentifier);
            if (connection == null)
            {
                return RectangleF.Empty;
            }

            // The connection's box spans the four corner points of its line.
            var points = this.path(connection);
            return RectangleF.FromLTRB(points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X), points.Max(p => p.Y));
        }

        /// <summary>
        /// The diagram at the current zoom.
        /// </summary>
        public Image GetEditorSnapshot()
        {
            var extent = this.extent();
            // Sizes are truncated to whole pixels, so 1 is added; the extent is at least 1 + Gap,
            // so the bitmap is never empty. The caller owns the returned bitmap.
            var bitmap = new Bitmap((int)(extent.Width * this.zoomFactor) + 1, (int)(extent.Height * this.zoomFactor) + 1);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.ScaleTransform(this.zoomFactor, this.zoomFactor);
                this.paint(graphics);
            }

            return bitmap;
        }

        public void Print(bool silent, PrinterSettings printerSettings)
        {
            using (var document = this.createPrintDocument(printerSettings))
            using (var dialog = new PrintDialog { Document = document })
            {
                // When silent, no dialog is shown and the document prints with the settings as
                // given.
                if (silent || dialog.ShowDialog(this) == DialogResult.OK)
                {
                    document.Print();
                }
            }
        }

        public void PrintPreview(PrinterSettings printerSettings)
        {
            using (var document = this.createPrintDocument(printerSettings))
            using (var dialog = new PrintPreviewDialog { Document = document })
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Block types are looked up in the POUs; the current POU is not needed for that.
        /// </summary>
        public void AnnouncePouList(IEnumerable<ProgramOrganizationUnit> pous, ProgramOrganizationUnit currentPou)
        {
            this.pous = pous.ToList();
            // Block type names are coloured by whether a POU of that name is announced, so a new
            // list needs a repaint.
            this.canvas.Invalidate();
        }

        public void AnnounceLocalVariableList(IEnumerable<Variable> vars)
        {
            this.localVariables = vars.ToList();
            this.listVariables();
        }

        public void AnnounceGlobalVariableList(IEnumerable<Variable> vars)
        {
            this.globalVariables = vars.ToList();
            this.listVariables();
        }

        /// <summary>
        /// Clears the collected and the shown marks.
        /// </summary>
        public void ClearInformationMarks()
        {
            this.collectedMarks.Clear();
            this.marks.Clear();
            this.canvas.Invalidate();
        }

        /// <summary>
        /// Highlights the objects of the collected marks and scrolls the first one into view.
        /// </summary>
        public void ShowInformationMarks()
        {
            // Messages for one identifier are joined with "; " in the order they were added, and
            // they replace the marks shown before.
            this.marks = this.collectedMarks.GroupBy(m => m.Key).ToDictionary(g => g.Key, g => string.Join("; ", g.Select(m => m.Value)));
            // Identifiers that name no object or connection give an empty box and are passed over;
            // if none is left, the result is empty and nothing scrolls.
            var first = this.collectedMarks.Select(m => this.GetBounds(m.Key)).FirstOrDefault(r => !r.IsEmpty);
            // The visible area in diagram coordinates: the scroll offset and the client size, each
            // divided by the zoom.
            var visible = new RectangleF(this.ScrollPosition.X / this.zoomFactor, this.ScrollPosition.Y / this.zoomFactor, this.canvas.ClientSize.Width / this.zoomFactor, this.canvas.ClientSize.Height / this.zoomFactor);
            if (!first.IsEmpty && !visible.Contains(first))
            {
                // Puts the marked box Gap units below and right of the view's top left corner,
                // converted back to pixels.
                this.ScrollPosition = new Point((int)((first.X - Gap) * this.zoomFactor), (int)((first.Y - Gap) * this.zoomFactor));
            }

            this.canvas.Invalidate();
        }

        public void AddInformationMark(string category, string messageText, int objectNumber)
        {
            // The object number becomes a relative URI, so 12 is kept as "12".
            this.AddInformationMark(category, messageText, new Uri(objectNumber.ToString(CultureInfo.InvariantCulture), UriKind.Relative));
        }

        /// <summary>
        /// The location is an object identifier as a relative URI, e.g. "12" or "12#7".
        /// </summary>
        public void AddInformationMark(string category, string messageText, Uri objectLocation)
        {
            // The mark is shown only after ShowInformationMarks; OriginalString keeps the
            // identifier as it was written.
            this.collectedMarks.Add(new KeyValuePair<string, string>(objectLocation.OriginalString, category + ": " + messageText));
        }

        /// <summary>
        /// Uses the provider's IGraphicEditorEditProvider for tooltips, help (double click) and the
        /// syntax check after edits.
        /// </summary>
        public void AttachLanguageProvider(IServiceProvider languageProvider)
        {
            // If the provider has no such service, the field is null: tooltips then show the plain
            // text, and double click and edits call nothing.
            this.editProvider = (IGraphicEditorEditProvider)languageProvider.GetService(typeof(IGraphicEditorEditProvider));
        }

        private static string id(IGraphicObject obj)
        {
            // Delete compares these strings with the XML's localId and refLocalId attributes.
            return obj.LocalId.ToString(CultureInfo.InvariantCulture);
        }

        private XElement save()
        {
            var document = new XDocument();
            using (var writer = document.CreateWriter())
            {
                // The writer is disposed before Root is read, so the written XML is complete.
                factory.Write(this.data, writer);
            }

            return document.Root;
        }

        private void load(string text)
        {
            // The current model's language is reused; setting Data clears the selection and
            // resizes the scroll area.
            this.Data = factory.Read(XmlReader.Create(new StringReader(text)), ((GraphicData)this.data).Language);
            this.setModified(true);
        }

        private void change(XElement body)
        {
            // Order matters: record the current XML, drop the redo history because a new edit
            // starts a new branch, then load.
            this.undoStack.Push(this.save().ToString());
            this.redoStack.Clear();
            this.load(body.ToString());
            if (this.editProvider != null)
            {
                // Runs after the new model is in place, so the check sees the edited diagram.
                this.editProvider.PerformSyntaxCheck();
            }
        }

        private void setModified(bool value)
        {
            if (this.modified != value)
            {
                this.modified = value;
                this.IsModifiedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void select(GraphicalObjectDescriptor descriptor)
        {
            this.selectedObject = descriptor;
            this.canvas.Invalidate();
            this.SelectedObjectChanged?.Invoke(this, new SelectionChangedEventArgs(descriptor));
        }

        private void listVariables()
        {
            this.variableList.Items.Clear();
            this.variableList.Items.AddRange(this.localVariables.Concat(this.globalVariables).ToArray<object>());
            this.canvas.Invalidate();
        }

        private Variable variable(string name)
        {
            // Local variables come first, so a local hides a global of the same name; names are
            // compared without case.
            return this.localVariables.Concat(this.globalVariables).FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        private ProgramOrganizationUnit pou(string typeName)
        {
            return this.pous.FirstOrDefault(p => string.Equals(p.Name, typeName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The text in an object's box: a variable's expression and declared type, a label's name,
        /// a jump's target, a block's type.
        /// </summary>
        private string caption(GraphicObject obj)
        {
            var block = obj as IGraphicFunctionBlock;
            // Only inVariable, outVariable and inOutVariable end in "Variable"; a declared one
            // shows its declaration, any other its expression.
            var declared = obj.Kind.EndsWith("Variable", StringComparison.Ordinal) ? this.variable(obj.Text) : null;
            return block != null ? block.TypeName
                : declared != null ? declared.ToString()
                : obj.Kind == "label" ? obj.Text + ":"
                : obj.Kind == "jump" ? ">> " + obj.Text
                : obj.Kind == "return" ? "RETURN"
                : obj.Text;
        }

        /// <summary>
        /// What the status bar and the tooltip say of an object or connection.
        /// </summary>
        private string info(GraphicalObjectDescriptor descriptor)
        {
            if (descriptor == null)
            {
                return string.Empty;
            }

            string mark;
            this.marks.TryGetValue(descriptor.ObjectIdentifier, out mark);
            var obj = this.BodyObjects.FirstOrDefault(o => id(o) == descriptor.ObjectIdentifier);
            var block = obj as IGraphicFunctionBlock;
            // A connection gets a generic label, and an object without a caption shows its kind.
            string text = obj == null ? "Connection " + descriptor.ObjectIdentifier : this.caption(obj) ?? obj.Kind;
            if (block != null)
            {
                var known = this.pou(block.TypeName);
                text = (block.InstanceName == null ? string.Empty : block.InstanceName + " : ") + block.TypeName
                    + (known == null ? " (unknown POU)" : known.Pragmas.ContainsKey("Standard") ? " (standard function block)" : " (user function block)");
            }

            return mark == null ? text : text + " - " + mark;
        }

        private PointF logical(Point point)
        {
            // Undoes the paint transform: with the view scrolled 100 px, zoom 2 and the mouse at x
            // 50, the point is (50 + 100) / 2 = 75.
            return new PointF((point.X - this.canvas.AutoScrollPosition.X) / this.zoomFactor, (point.Y - this.canvas.AutoScrollPosition.Y) / this.zoomFactor);
        }

        /// <summary>
        /// The diagram's area from the origin, with a margin.
        /// </summary>
        private RectangleF extent()
        {
            // The union starts from a 1 by 1 box at the origin, so an empty diagram has an extent
            // of 1 + Gap and the zoom divisions never divide by zero.
            var all = this.BodyObjects.Select(o => this.bounds(o)).Aggregate(new RectangleF(0, 0, 1, 1), RectangleF.Union);
            return new RectangleF(0, 0, all.Right + Gap, all.Bottom + Gap);
        }

        private void updateScrollSize()
        {
            var extent = this.extent();
            // The scroll area is the zoomed extent, so scrollbars appear once the zoomed diagram
            // is larger than the client area.
            this.canvas.AutoScrollMinSize = new Size((int)(extent.Width * this.zoomFactor), (int)(extent.Height * this.zoomFactor));
            this.canvas.Invalidate();
        }

        /// <summary>
        /// An object's box in diagram coordinates; a pin or link has its object's.
        /// </summary>
        private RectangleF bounds(GraphicObject obj)
        {
            // A part is measured as its parent, so all pins of a block share one box.
            obj = (GraphicObject)(obj.Parent ?? obj);
            var size = TextRenderer.MeasureText(this.caption(obj) ?? string.Empty, this.Font);
            var block = obj as IGraphicFunctionBlock;
            if (block != null)
            {
                // In-outs take a row on both sides, so rows is the larger side count: 2 inputs, 1
                // in-out and 1 output give 3 rows and a height of 18 + 48 + 4 = 70.
                int rows = Math.Max(1, Math.Max(block.Parameters.Count(p => p.IOType != IOType.Output), block.Parameters.Count(p => p.IOType != IOType.Input)));
                int pinWidth = obj.Parts.Select(p => TextRenderer.MeasureText(p.Text ?? string.Empty, this.Font).Width).DefaultIfEmpty().Max();
                // The box is wide enough for the type name with padding, or for an input name and
                // an output name side by side.
                return new RectangleF(obj.XPosition, obj.YPosition, Math.Max(size.Width + 16, (2 * pinWidth) + 24), HeaderHeight + (rows * RowHeight) + 4);
            }

            if (obj is IGraphicPowerRail)
            {
                // A rail is 4 wide and as high as its height attribute, else 80.
                return new RectangleF(obj.XPosition, obj.YPosition, 4, (float?)obj.Element.Attribute("height") ?? 80);
            }

            return obj is IGraphicContact ? new RectangleF(obj.XPosition, obj.YPosition, 30, 20) : new RectangleF(obj.XPosition, obj.YPosition, size.Width + 12, size.Height + 6);
        }

        /// <summary>
        /// Where a connection ends at an object: its pin row on the block's left (inputs) or right
        /// (outputs) side, else the middle of the box's side.
        /// </summary>
        private PointF end(IGraphicObject obj, bool input)
        {
            return this.end(obj, input, this.bounds((GraphicObject)obj));
        }

        /// <summary>
        /// The same, in the object's box as already measured.
        /// </summary>
        private PointF end(IGraphicObject obj, bool input, RectangleF box)
        {
            var pin = obj as IGraphicParameter;
            float y = box.Top + (box.Height / 2);
            if (pin != null)
            {
                // The pin's row among the pins on that side: an output's row skips inputs, and an
                // in-out has a row on both sides.
                int row = pin.FunctionBlock.Parameters.Where(p => p.IOType != (input ? IOType.Output : IOType.Input)).ToList().IndexOf(pin);
                // RowHeight / 2 is integer division, so row 0 has its middle at Top + 18 + 8.
                y = box.Top + HeaderHeight + (row * RowHeight) + (RowHeight / 2);
            }

            return new PointF(input ? box.Left : box.Right, y);
        }

        /// <summary>
        /// From the output across to the input, with a vertical step in the middle; a line meets a
        /// power rail at the height of its other end.
        /// </summary>
        private PointF[] path(IGraphicConnection connection)
        {
            var to = this.end(connection.InObject, true);
            var from = this.end(connection.OutObject, false);
            if (connection.InObject is IGraphicPowerRailLink)
            {
                // Links share their rail's box, so their own end would be the rail's middle;
                // taking the other end's height keeps the line straight.
                to.Y = from.Y;
            }

            if (connection.OutObject is IGraphicPowerRailLink)
            {
                from.Y = to.Y;
            }

            // From (100, 40) to (200, 60), the corners are at (150, 40) and (150, 60).
            float middle = (from.X + to.X) / 2;
            return new[] { from, new PointF(middle, from.Y), new PointF(middle, to.Y), to };
        }

        /// <summary>
        /// The top object whose box holds the point, else a connection whose line passes near it.
        /// </summary>
        private GraphicalObjectDescriptor hit(PointF point)
        {
            // Later objects are painted over earlier ones, so the last one that contains the point
            // is the top one.
            var obj = this.BodyObjects.LastOrDefault(o => this.bounds(o).Contains(point));
            if (obj != null)
            {
                return new Descriptor(obj);
            }

            var connection = this.Connections.FirstOrDefault(c =>
            {
                var points = this.path(c);
                // Each segment's box is widened by 3 on every side, so a line is hit within 3
                // diagram units of it.
                return points.Skip(1).Select((p, i) => RectangleF.FromLTRB(Math.Min(p.X, points[i].X) - 3, Math.Min(p.Y, points[i].Y) - 3, Math.Max(p.X, points[i].X) + 3, Math.Max(p.Y, points[i].Y) + 3)).Any(r => r.Contains(point));
            });
            return connection == null ? null : new Descriptor(connection);
        }

        private void paint(Graphics graphics)
        {
            string selected = this.selectedObject == null ? null : this.selectedObject.ObjectIdentifier;
            // Connections are painted first, so boxes cover the line ends.
            foreach (var connection in this.Connections)
            {
                string identifier = new Descriptor(connection).ObjectIdentifier;
                bool marked = this.marks.ContainsKey(identifier);
                // A mark outweighs the selection: a connection that is both marked and selected is
                // orange.
                using (var pen = new Pen(marked ? Color.DarkOrange : identifier == selected ? Color.Blue : Color.Black, marked || identifier == selected ? 3 : 1))
                {
                    graphics.DrawLines(pen, this.path(connection));
                }
            }

            foreach (var obj in this.BodyObjects)
            {
                var box = this.bounds(obj);
                // A mark on a pin, under the pin's own id, also highlights its block.
                if (this.marks.ContainsKey(id(obj)) || obj.Parts.Any(p => this.marks.ContainsKey(id(p))))
                {
                    using (var brush = new SolidBrush(markColor))
                    {
                        graphics.FillRectangle(brush, RectangleF.Inflate(box, 4, 4));
                    }
                }

                this.draw(graphics, obj, box);
                if (id(obj) == selected)
                {
                    using (var pen = new Pen(Color.Blue, 2) { DashStyle = DashStyle.Dash })
                    {
                        graphics.DrawRectangle(pen, box.X - 2, box.Y - 2, box.Width + 4, box.Height + 4);
                    }
                }

                if (this.displayExecutionOrder && obj.ExecutionOrderId > 0)
                {
                    // The number is drawn just above the box's right edge.
                    graphics.DrawString("#" + obj.ExecutionOrderId, this.Font, Brushes.Gray, box.Right + 2, box.Top - 14);
                }
            }
        }

        private void draw(Graphics graphics, GraphicObject obj, RectangleF box)
        {
            var block = obj as IGraphicFunctionBlock;
            var contact = obj as IGraphicContact;
            float middle = box.Top + (box.Height / 2);
            if (obj is IGraphicPowerRail)
            {
                graphics.FillRectangle(Brushes.Black, box);
            }
            else if (contact != null)
            {
                if (contact.ContactType == ContactType.Coil)
                {
                    graphics.DrawArc(Pens.Black, box.Left + 6, box.Top + 2, 8, 16, 90, 180);
                    graphics.DrawArc(Pens.Black, box.Right - 14, box.Top + 2, 8, 16, 270, 180);
                }
                else
                {
                    graphics.DrawLine(Pens.Black, box.Left + 10, box.Top, box.Left + 10, box.Bottom);
                    graphics.DrawLine(Pens.Black, box.Right - 10, box.Top, box.Right - 10, box.Bottom);
                }

                graphics.DrawLine(Pens.Black, box.Left, middle, box.Left + 8, middle);
                graphics.DrawLine(Pens.Black, box.Right - 8, middle, box.Right, middle);
                // Only one modifier shows, checked in this order: "/" for negated, "P" or "N" for
                // an edge, then the first letter of the storage modifier, "S" or "R".
                string modifier = contact.Negated ? "/" : contact.Edge != Edge.None ? (contact.Edge == Edge.Rising ? "P" : "N") : contact.StorageModifier != StorageModifier.None ? contact.StorageModifier.ToString().Substring(0, 1) : string.Empty;
                graphics.DrawString(modifier, this.Font, Brushes.Black, box.Left + 11, box.Top + 3);
                // The variable name sits above the contact.
                graphics.DrawString(obj.Text, this.Font, Brushes.Black, box.Left - 4, box.Top - 16);
            }
            else
            {
                graphics.FillRectangle(obj is IGraphicComment ? Brushes.LightYellow : Brushes.White, box);
                graphics.DrawRectangle(obj is IGraphicComment ? Pens.Gray : Pens.Black, box.X, box.Y, box.Width, box.Height);
                // A block's caption is drawn below together with its pins, so it is skipped here.
                if (block == null)
                {
                    graphics.DrawString(this.caption(obj), this.Font, Brushes.Black, box.Left + 6, box.Top + 3);
                }
            }

            if (block != null)
            {
                // Red when no announced POU has the type name.
                graphics.DrawString(block.TypeName, this.Font, this.pou(block.TypeName) == null ? Brushes.Red : Brushes.DarkBlue, box.Left + 8, box.Top + 2);
                graphics.DrawString(block.InstanceName, this.Font, Brushes.Black, box.Left, box.Top - 16);
                foreach (var pin in block.Parameters)
                {
                    var name = ((GraphicObject)pin).Text;
                    if (pin.IOType != IOType.Output)
                    {
                        // Input and in-out names go inside the left edge, 7 above the row's
                        // middle.
                        graphics.DrawString(name, this.Font, Brushes.Black, box.Left + 4, this.end(pin, true, box).Y - 7);
                    }

                    if (pin.IOType != IOType.Input)
                    {
                        var point = this.end(pin, false, box);
                        // Output and in-out names are right-aligned inside the right edge, using
                        // their measured width.
                        graphics.DrawString(name, this.Font, Brushes.Black, point.X - 4 - TextRenderer.MeasureText(name, this.Font).Width, point.Y - 7);
                    }
                }
            }
        }

        private PrintDocument createPrintDocument(PrinterSettings printerSettings)
        {
            var document = new PrintDocument();
            if (printerSettings != null)
            {
                document.PrinterSettings = printerSettings;
            }

            document.PrintPage += (sender, e) =>
            {
                var extent = this.extent();
                // Shrinks the diagram to the margins but never enlarges it, so a small diagram
                // prints at actual size.
                float scale = Math.Min(1, Math.Min(e.MarginBounds.Width / extent.Width, e.MarginBounds.Height / extent.Height));
                e.Graphics.TranslateTransform(e.MarginBounds.Left, e.MarginBounds.Top);
                e.Graphics.ScaleTransform(scale, scale);
                this.paint(e.Graphics);
            };
            return document;
        }

        private void canvas_Paint(object sender, PaintEventArgs e)
        {
            // Scroll first, then zoom: logical undoes these in reverse.
            e.Graphics.TranslateTransform(this.canvas.AutoScrollPosition.X, this.canvas.AutoScrollPosition.Y);
            e.Graphics.ScaleTransform(this.zoomFactor, this.zoomFactor);
            this.paint(e.Graphics);
        }

        private void canvas_MouseMove(object sender, MouseEventArgs e)
        {
            var point = this.logical(e.Location);
            this.position = new GraphicalPosition(point.X, point.Y);
            this.PositionChanged?.Invoke(this, new GraphicalPositionEventArgs(this.position));
            var descriptor = this.hit(point);
            string text = this.info(descriptor);
            // The status and the tooltip change only when the text does, so the tooltip is not
            // shown again on every move.
            if (text != this.statusText)
            {
                this.statusText = text;
                this.StatusTextChanged?.Invoke(this, EventArgs.Empty);
                this.toolTip.Hide(this.canvas);
                if (this.ShowTooltips && descriptor != null)
                {
                    // Placed 12 px right of and 16 px below the pointer on the canvas.
                    this.toolTip.Show(this.editProvider == null ? text : this.editProvider.GetToolTipText(text, descriptor), this.canvas, e.X + 12, e.Y + 16);
                }
            }
        }

        private void canvas_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var descriptor = this.hit(this.logical(e.Location));
            if (this.editProvider != null && descriptor != null)
            {
                this.editProvider.ShowHelp(descriptor);
            }
        }

        private class Canvas : Panel
        {
            public Canvas()
            {
                // Double buffering paints off screen, so the frequent repaints on selection and
                // zoom don't flicker.
                this.DoubleBuffered = true;
                this.AutoScroll = true;
                this.Dock = DockStyle.Fill;
                this.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Describes an object (kind, text, block type, and the block of a pin) or a connection.
        /// </summary>
        private class Descriptor : GraphicalObjectDescriptor
        {
            public Descriptor(GraphicObject obj)
                : base(obj)
            {
                var block = obj as IGraphicFunctionBlock;
                this.ObjectKind = obj.Kind;
                this.ObjectName = obj.Text;
                this.ObjectType = block == null ? null : block.TypeName;
                // A pin's descriptor carries its block's descriptor as its parent.
                this.Parent = obj.Parent == null ? null : new Descriptor((GraphicObject)obj.Parent);
            }

            public Descriptor(IGraphicConnection connection)
                : base(connection)
            {
                this.ObjectKind = "connection";
            }
        }
    }
}
