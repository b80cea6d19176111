using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syritia.Graphic;
using Syritia.UIFramework;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Shows a worksheet's two models side by side: the reference on the left, the source on the
    /// right, each in a graphic editor frame of the worksheet (opened through the UI framework,
    /// so the editor initializers run on it) with the title as its caption. The objects of the
    /// selected difference are marked on both sides; picking a marked object selects its
    /// difference.
    /// </summary>
    public class SideBySideDifferenceView : UserControl, ISideBySideDifferenceView
    {
        private readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };

        private EditScript differences;

        private EditScript selectedDifference;

        private IEditorFrame2 leftFrame;

        private IEditorFrame2 rightFrame;

        private string leftTitle;

        private string rightTitle;

        private bool scrolling;

        public SideBySideDifferenceView()
        {
            this.HasSynchronizedScrolling = true;
            this.split.SizeChanged += (sender, e) => this.split.SplitterDistance = Math.Max(1, this.split.Width / 2);
            this.Controls.Add(this.split);
        }

        public event EventHandler SelectedDifferenceChanged;

        public event EventHandler DifferencesChanged;

        /// <summary>
        /// Set by SideBySideDifferenceViewSupport when the framework starts.
        /// </summary>
        internal static IUIFramework2 UIFramework { get; set; }

        public EditScript Differences
        {
            get { return this.differences; }
        }

        /// <summary>
        /// Marks the objects of the difference and of the differences below it.
        /// </summary>
        public EditScript SelectedDifference
        {
            get
            {
                return this.selectedDifference;
            }

            set
            {
                this.selectedDifference = value;
                mark(this.LeftView, value, e => e.Location.Reference);
                mark(this.RightView, value, e => e.Location.Source);
            }
        }

        public string LeftTitle
        {
            get
            {
                return this.leftTitle;
            }

            set
            {
                this.leftTitle = value;
                if (this.leftFrame != null)
                {
                    this.leftFrame.Caption = value;
                }
            }
        }

        public string RightTitle
        {
            get
            {
                return this.rightTitle;
            }

            set
            {
                this.rightTitle = value;
                if (this.rightFrame != null)
                {
                    this.rightFrame.Caption = value;
                }
            }
        }

        public bool HasSynchronizedScrolling { get; set; }

        private IIecGraphicEditor LeftView
        {
            get { return this.leftFrame == null ? null : (IIecGraphicEditor)this.leftFrame.Control; }
        }

        private IIecGraphicEditor RightView
        {
            get { return this.rightFrame == null ? null : (IIecGraphicEditor)this.rightFrame.Control; }
        }

        /// <summary>
        /// Replaces both sides with editor frames of the worksheet's reference and source; a side
        /// without a model stays empty.
        /// </summary>
        public void Publish(EditScript script, object sourceData, object refData)
        {
            UIFramework.CloseEditors(new[] { this.leftFrame, this.rightFrame }.Where(f => f != null).ToList());
            this.differences = script;
            this.selectedDifference = null;
            this.leftFrame = this.open(script == null ? null : script.Location.Reference, refData, this.split.Panel1, this.leftTitle);
            this.rightFrame = this.open(script == null ? null : script.Location.Source, sourceData, this.split.Panel2, this.rightTitle);
            this.DifferencesChanged?.Invoke(this, EventArgs.Empty);
        }

        private static void mark(IIecGraphicEditor view, EditScript difference, Func<EditScript, Uri> side)
        {
            if (view != null)
            {
                view.ClearInformationMarks();
                var entries = difference == null ? Enumerable.Empty<EditScript>() : difference.Descendants();
                foreach (var entry in entries.Where(e => side(e) != null && !side(e).IsAbsoluteUri))
                {
                    view.AddInformationMark(entry.EditType.ToString(), entry.Description, side(entry));
                }

                view.ShowInformationMarks();
            }
        }

        /// <summary>
        /// The document type is the worksheet's extension, ".fbd" or ".ld".
        /// </summary>
        private IEditorFrame2 open(Uri worksheet, object data, Control panel, string title)
        {
            if (worksheet == null || data == null)
            {
                return null;
            }

            var frame = UIFramework.OpenEditor(Path.GetExtension(worksheet.AbsolutePath), worksheet);
            var view = (GraphicView)frame.Control;
            view.Data = (IGraphicDataAccess)data;
            view.ReadOnly = true;
            view.SelectedObjectChanged += this.view_SelectedObjectChanged;
            view.ScrollPositionChanged += this.view_ScrollPositionChanged;
            frame.Caption = title;
            panel.Controls.Add((Control)frame);
            return frame;
        }

        /// <summary>
        /// Selects the first difference that holds the picked object on that side.
        /// </summary>
        private void view_SelectedObjectChanged(object sender, SelectionChangedEventArgs e)
        {
            Func<EditScript, Uri> side = sender == this.LeftView ? (Func<EditScript, Uri>)(d => d.Location.Reference) : d => d.Location.Source;
            var entry = e.SelectedObject == null || this.differences == null ? null
                : this.differences.Descendants().FirstOrDefault(d => side(d) != null && side(d).OriginalString == e.SelectedObject.ObjectIdentifier);
            if (entry != null && entry != this.selectedDifference)
            {
                this.SelectedDifference = entry;
                this.SelectedDifferenceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void view_ScrollPositionChanged(object sender, EventArgs e)
        {
            var other = sender == this.LeftView ? this.RightView : this.LeftView;
            if (this.HasSynchronizedScrolling && other != null && !this.scrolling)
            {
                this.scrolling = true;
                other.ScrollPosition = ((IIecGraphicEditor)sender).ScrollPosition;
                this.scrolling = false;
            }
        }
    }
}
