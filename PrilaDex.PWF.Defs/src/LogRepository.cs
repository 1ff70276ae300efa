/*
 * Implements ILogRepository by writing to the console: an exception's Message only, without stack
 * trace, or the plain message.
 */
using PrilaDex.SDrive.Defs;
using System;

namespace PrilaDex.PWF.Defs
{
    public class LogRepository : ILogRepository
    {
        public void SaveException(Exception ex)
        {
            Console.WriteLine(ex.Message);
        }

        public void SaveMessage(string message)
        {
            Console.WriteLine(message);
        }
    }
}
