/*
 * Creates a language provider for a document type from the host services and the editor it will
 * serve.
 */
using System;

namespace Syritia.Graphic
{
    public interface ILanguageProvider
    {
        IServiceProvider CreateLanguageProvider(
            string documentType, 
            IServiceProvider externalServices, 
            IIecGraphicEditor graphicEditor);
    }
}
