using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syritia.Components;
using Syritia.UIFramework;

namespace Syritia.ProjectCompare
{
    /// <summary>
    /// Gives the side-by-side views the UI framework that opens their graphic editor frames, and
    /// offers the command View.SyncScrolling, which switches their synchronized scrolling.
    /// </summary>
    public class SideBySideDifferenceViewSupport : SyritiaComponent
    {
        public override void Initialize()
        {
            SideBySideDifferenceView.UIFramework = this.GetService<IUIFramework2>();
        }

        public override IEnumerable Commands
        {
            get
            {
                yield return new GlobalSyritiaCommand(
                    "View.SyncScrolling",
                    () => this.Views.ToList().ForEach(v => v.HasSynchronizedScrolling = !v.HasSynchronizedScrolling),
                    () => this.Views.Any() ? CommandStates.Enabled : CommandStates.Invisible);
            }
        }

        private IEnumerable<ISideBySideDifferenceView> Views
        {
            get { return SideBySideDifferenceView.UIFramework.Editors.Select(f => f.Control).OfType<ISideBySideDifferenceView>(); }
        }
    }
}
