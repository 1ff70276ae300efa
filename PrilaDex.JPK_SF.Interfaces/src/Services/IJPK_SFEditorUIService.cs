/*
 * Declares the editor's user interface actions: creating a document with or without editing,
 * showing its properties, loading or editing an existing one, importing an external document with
 * a description callback, choosing and previewing attachments, and save or open file dialogs that
 * take a filter, a default extension and an optional name, folder and title.
 */
using PrilaDex.JPK_SF.Interfaces.DTO;
using System;
using System.Collections.Generic;

namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IJPK_SFEditorUIService
    {
        JPK_SF_CreationResult CreateNewJPK_SF();
        bool ShowJPK_SFProperties(JPK_SF_CreationParameters cp);
        JPK_SF_CreationResult CreateAndEditNewJPK_SF();
        JPK_SF_EditingResult LoadExistingJPK_SF();
        JPK_SF_EditingResult EditExistingJPK_SF();
        JPK_SF_ImportSFParam ImportExternalJPK_SF(Func<string, string> mainElementsDescription, JPK_SF_CreationParameters creationParameters);
        IList<JPK_SF_Attachment> SelectAttachments(bool multiselect);
        void PreviewAttachment(JPK_SF_Attachment attachment);
        string SaveFile(string filter, string defaultExt, string defaultFileName = null, string title = null);
        string OpenFile(string filter, string defaultExt, string defaultFileName = null, string initialDirectory = null, string title = null);
    }
}
