/*
 * Flattens a tree of EditScript entries into report rows, each indented six tabs per nesting level
 * and linked back to the collection so it can show the shared Header. At each level, childless
 * entries with a repeated description are merged into one row carrying the count.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Syritia.ProjectCompare;
using Syritia.Components;
using System.Collections.Generic;
using System.Globalization;

namespace ProjectComparerTool.Reporting
{
    internal class DiffReportData : Collection<DiffReportDataRow>
    {
        public DiffReportData(EditScript script, string header, ICommonResourceService2 resources) {
            this.Header = header;
            createRows(script.Entries, 0, resources);
        }

        private void createRows(IEnumerable<EditScript> entries, int entryLevel, ICommonResourceService2 resources)
        {
            IEnumerable<EditScript> childlessEntries = entries.Where(e => e.Count == 0);
            // Counts only childless entries and keeps descriptions seen more than once; three
            // childless "X" entries give X mapped to 3.
            var numEntriesMap = childlessEntries.GroupBy(e => e.Description).ToDictionary(g => g.Key,g =>g.Count()).Where(p => p.Value > 1).ToDictionary(p => p.Key, p => p.Value);
            List<string> alreadyDisplayed = new List<string>();
            // Top-level rows get level 1, that is six tabs.
            entryLevel++;
            foreach (var entry in entries) {
                // Once a counted description is shown, later entries with it add no row, but their
                // children are still walked below.
                if (!alreadyDisplayed.Contains(entry.Description)) {
                    var row = createRow(entry.Description, entryLevel, resources);
                    if (numEntriesMap.ContainsKey(entry.Description)) {
                        row.Description += " (" +String.Format(CultureInfo.InvariantCulture, resources.GetString("{0} times",CultureInfo.CurrentUICulture), numEntriesMap[entry.Description]) +")";
                        alreadyDisplayed.Add(entry.Description);
                    }
                    this.Add(row);
                }
                this.createRows(entry.Entries, entryLevel, resources);
            }
        }

        protected override void InsertItem(int index, DiffReportDataRow item)
        {
            // Set for every row added, so Header on the row reads this collection's Header.
            item.parent = this;
            base.InsertItem(index, item);
        }

        private static DiffReportDataRow createRow(string description, int entryLevel, ICommonResourceService2 resources)
        {
            var   row = new DiffReportDataRow() {
                Description = string.Concat(Enumerable.Repeat("\t\t\t\t\t\t", entryLevel).ToArray()) + description
            };
            return row;
        }

        public string Header {
            get;set;
        }
    }
    
    
    internal class DiffReportDataRow
    {
        internal DiffReportData parent;

        public string Description {
            get; set;
        }

        public string Header {
            get {
                // Throws if the row was never added to a DiffReportData, since only InsertItem
                // sets parent.
                return this.parent.Header;
            }
        }
    }
}
