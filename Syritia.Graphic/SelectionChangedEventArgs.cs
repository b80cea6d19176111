/*
 * Event data for the editor's SelectedObjectChanged event, holding the descriptor of the newly
 * selected object.
 */
using System;

namespace Syritia.Graphic
{
    [Serializable]
    public sealed class SelectionChangedEventArgs : EventArgs
    {
        private readonly GraphicalObjectDescriptor selectedObject;

        public SelectionChangedEventArgs(GraphicalObjectDescriptor selectedObject)
        {
            this.selectedObject = selectedObject;
        }

        public GraphicalObjectDescriptor SelectedObject
        {
            get { return selectedObject; }
        }
    }
}
