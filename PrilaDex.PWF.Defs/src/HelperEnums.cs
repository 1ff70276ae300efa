/*
 * IsSDTask is true only for DeleteFile, GetFile and UploadFile; every other TypeTask value gives
 * false.
 */
namespace PrilaDex.PWF.Defs
{
    public static class HelperEnums
    {
        public static bool IsSDTask(this TypeTask enumValue)
        {
            return enumValue == TypeTask.DeleteFile
                   || enumValue == TypeTask.GetFile
                   || enumValue == TypeTask.UploadFile;
        }
    }
}
