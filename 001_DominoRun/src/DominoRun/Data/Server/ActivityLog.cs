/*
 * Server log entry: integer activity code, user ID, IP text, timestamp and free-form extra
 * information.
 */
using System;

namespace DominoRun.Data.Server
{
    public class ActivityLog : BaseEntity
    {
        public ActivityLog()
        {
        }
        
        public int Activity { get; set; }
        public long UserID { get; set; }
        public string IP { get; set; }
        public DateTime Timestamp { get; set; }
        public string AdditionalInformation { get; set; }
    }
}
