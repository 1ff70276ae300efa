namespace PrilaDex.JPK.ApplicationLayer.Interface
{
    public interface ICanExecuteService
    {
        /// <summary>
        /// True when files can be written in the folder.
        /// </summary>
        bool CanExecute(string folderPath);
    }
}
