namespace PrilaDex.JPK_SF.Interfaces.DTO
{
    /// <summary>
    /// An attachment chosen for a JPK_SF file (IJPK_SFEditorUIService.SelectAttachments / PreviewAttachment).
    /// </summary>
    public class JPK_SF_Attachment
    {
    }
}
