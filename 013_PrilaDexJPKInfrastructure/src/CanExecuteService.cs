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

            try
            {
                // Overwrites any existing test.txt in the folder.
                using (File.Create(Path.Combine(folderPath, "test.txt")))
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
                // Runs even on failure, so the probe file is never left behind; it also removes a
                // test.txt that was already there.
                if (File.Exists(Path.Combine(folderPath, "test.txt")))
                {
                    File.Delete(Path.Combine(folderPath, "test.txt"));
                }
            }

            return result;
        }
    }
}
