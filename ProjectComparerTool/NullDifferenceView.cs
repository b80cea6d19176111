namespace ProjectComparerTool
{
    using System;
    using Syritia.ProjectCompare;

    /// <summary>
    /// Stands in for a worksheet view when no editor can be opened: shows nothing, only keeps
    /// what it is given.
    /// </summary>
    public class NullDifferenceView : ISideBySideDifferenceView
    {
        public event EventHandler SelectedDifferenceChanged;

        public event EventHandler DifferencesChanged;

        public EditScript SelectedDifference { get; set; }

        public EditScript Differences { get; private set; }

        public string LeftTitle { get; set; }

        public string RightTitle { get; set; }

        public bool HasSynchronizedScrolling { get; set; }

        public void Publish(EditScript script, object sourceData, object refData)
        {
            this.Differences = script;
        }
    }
}
