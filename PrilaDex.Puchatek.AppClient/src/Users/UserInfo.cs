/*
 * Account summary: login, company name and id, pack count, and archive count and size. archiveSize
 * (int) and ArchiveSize (long) are separate properties whose names differ only in case.
 */
using System;

namespace PrilaDex.Puchatek.AppClient.Users
{
    public class UserInfo
    {
        public int? archiveSize { get; set; }
        public string Login { get; set; }
        public int LoginId { get; set; }
        public string CompanyName { get; set; }
        public String CompanyUUID { get; set; }
        public int? PackCount { get; set; }
        public long? ArchiveCount { get; set; }
        public long? ArchiveSize { get; set; }
        
        
    }
}
