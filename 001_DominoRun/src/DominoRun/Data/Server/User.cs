/*
 * Server user account: login and display names, group, email, integer state, last-activity and
 * registration times and IPs (all as strings), and a published-level count.
 */
namespace DominoRun.Data.Server
{
    public class User : BaseEntity
    {
        public User()
        {
        }
        
        public string Username { get; set; }
        public string Name { get; set; }
        public long UserGroupID { get; set; }
        public string Email { get; set; }
        
        public int State { get; set; }
        
        public string LastActivityTimestamp { get; set; }
        public string LastActivityIP { get; set; }
        
        public string RegistrationTimestamp { get; set; }
        public string RegistrationIP { get; set; }
        
        public int PublishedLevels { get; set; }
    }
}
