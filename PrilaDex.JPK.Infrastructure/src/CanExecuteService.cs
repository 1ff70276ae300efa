using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Interface;
using System;
using System.IO;

namespace PrilaDex.JPK.Infrastructure
{
    public class CanExecuteService : ICanExecuteService
    {
        private IJpkSettingsService settingsService;

        public CanExecuteService()
        {
            this.settingsService = new JpkSettingsService();
        }

        /// <summary>
        /// Probes whether the folder can be written by creating and then removing a file.
        /// </summary>
        public bool CanExecute(string folderPath)
        {
            var result = false;
            var probePath = Path.Combine(folderPath, Path.GetRandomFileName());

            try
            {
                // Uses a unique name so no existing file in the folder is touched.
                using (File.Create(probePath))
                {
                    result = true;
                }
            }
            catch (Exception)
            {
                //do nothing
            }
            finally
            {
                // Runs even on failure, so the probe file is never left behind.
                if (File.Exists(probePath))
                {
                    File.Delete(probePath);
                }
            }

            return result;
        }
    }
}
