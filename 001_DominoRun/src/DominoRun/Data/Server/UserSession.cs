/*
 * Session row that links a user ID to a session string and a numeric timestamp.
 */
namespace DominoRun.Data.Server
{
    public class UserSession : BaseEntity
    {
        public UserSession()
        {
        }
        
        public long UserID { get; set; }
        public long TimeStamp { get; set; }
        public string SessionString { get; set; }
    }
}
