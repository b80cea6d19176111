/*
 * Contract of the graphical IEC editor control. Clipboard, delete, undo and redo commands each
 * come with a matching Can property, and zoom, scroll position, modification state, selection,
 * position and status text each raise a change event. Host code feeds the editor lists of POUs and
 * local and global variables, attaches a language provider, and adds information marks that point
 * at diagram objects. Printing, print preview and snapshots render the current diagram, and Data
 * exposes it for reading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Syritia.Compiler.Model;

namespace Syritia.Graphic
{
    public interface IIecGraphicEditor
    {
        void Cut();
        bool CanCut { get; }

        void Copy();
        bool CanCopy { get; }

        void Paste();
        bool CanPaste { get; }

        void Delete();
        bool CanDelete { get; }

        void Undo();
        bool CanUndo { get; }

        void Redo();
        bool CanRedo { get; }

        void Clear();

        void ZoomIn();
        bool CanZoomIn { get; }

        void ZoomOut();
        bool CanZoomOut { get; }

        void ZoomToFit();

        void ZoomActualSize();

        void ZoomToWholeDiagram();

        void ZoomToFactor(float factor);

        float ZoomFactor { get; }

        bool AllowZooming { get; set; }

        event EventHandler ZoomFactorChanged;

        /// <summary>
        /// Each change to the scroll position is reported through ScrollPositionChanged below.
        /// </summary>
        Point ScrollPosition { get; set; }

        event EventHandler ScrollPositionChanged;

        bool IsModified { get; }

        void NotifyContentPersistent();

        event EventHandler IsModifiedChanged;

        bool ReadOnly { get; set; }

        void ClearSelection();

        GraphicalObjectDescriptor SelectedObject { get; }

        GraphicalPosition Position { get; }

        /// <summary>
        /// Takes the ObjectIdentifier of a GraphicalObjectDescriptor: a LocalId as text for an
        /// object, or "in#out" built from both ends' LocalIds for a connection.
        /// </summary>
        RectangleF GetBounds(string objectIdentifier);

        event EventHandler<GraphicalPositionEventArgs> PositionChanged;

        event EventHandler<SelectionChangedEventArgs> SelectedObjectChanged;

        string StatusText { get; }
		
		event EventHandler StatusTextChanged;

		IGraphicDataAccess Data { get; }

		/// <summary>
		/// Returns a snapshot of the editor control.
		/// </summary>
		Image GetEditorSnapshot();

        void Print(bool silent, PrinterSettings printerSettings);

        void PrintPreview(PrinterSettings printerSettings);

        /// <summary>
        /// Announces a list of the POUs
        /// </summary>
        void AnnouncePouList(IEnumerable<ProgramOrganizationUnit> pous, ProgramOrganizationUnit currentPou);

        /// <summary>
        /// Announces a list of the current POU's local variables.
        /// </summary>
        void AnnounceLocalVariableList(IEnumerable<Variable> vars);

        /// <summary>
        /// Announces a list of the global (PLC configuration) variables.
        /// </summary>
        void AnnounceGlobalVariableList(IEnumerable<Variable> vars);

        bool DisplayExecutionOrder { get; set; }

        void ClearInformationMarks();

        void ShowInformationMarks();

        void AddInformationMark(string category, string messageText, int objectNumber);

        /// <summary>
        /// The two overloads locate a mark either by an object number or by a Uri.
        /// </summary>
        void AddInformationMark(string category, string messageText, Uri objectLocation);

        /// <summary>
        /// Accepts an IServiceProvider, the same type that ILanguageProvider.CreateLanguageProvider
        /// returns when given this editor.
        /// </summary>
        void AttachLanguageProvider(IServiceProvider languageProvider);

        bool ShowTooltips { get; set; }
    }
}
