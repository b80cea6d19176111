/*
 * Opens, finds and closes editors by Uri or ContentNode, jumps to a tagged position, and returns
 * factories by document type. One OpenEditor overload takes a resolver from ContentNode to
 * document type.
 */
namespace Syritia.ToolMediatorSupport
{
    using System;
    using System.Collections.Generic;

    using Syritia.Project;
    using Syritia.UIFramework;

    public interface IEditorHelperService
    {
        IEditorFrame2 OpenEditor(Uri uri);

        IEditorFrame2 OpenEditor(Uri uri, Func<ContentNode, string> documentTypeResolver);

        IEditorFrame2 GetOpenEditor(Uri uri);

        void JumpToPosition(Uri uri, object tag);

        bool CloseEditors(IEnumerable<ContentNode> contentNodes);

        IEditorFactory2 GetEditorFactory(string documentType);
    }
}
