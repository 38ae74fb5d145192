/*
 * Credential row for a user: Password and PasswordSalt strings, an AppToken with a numeric
 * timestamp, and NewPassword and NewEmail fields.
 */
namespace DominoRun.Data.Server
{
    public class UserCredential : BaseEntity
    {
        public UserCredential()
        {
        }
        
        public long UserID { get; set; }
        public string Password { get; set; }
        public string PasswordSalt { get; set; }
        public string AppToken { get; set; }
        public long AppTokenTimestamp { get; set; }
        public string NewPassword { get; set; }
        public string NewEmail { get; set; }        
    }
}
