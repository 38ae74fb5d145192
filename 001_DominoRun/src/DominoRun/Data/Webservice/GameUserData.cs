/*
 * User data as returned by the web service: names, email, AccountState, registration time as text
 * and published-level count. It has no ID, and it is not a BaseEntity.
 */
namespace DominoRun.Data.Webservice
{
    public class GameUserData
    {
        public GameUserData()
        {
        }

        public string Username { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public AccountState State { get; set; }
        
        public string RegistrationTimestamp { get; set; }
        public int PublishedLevels { get; set; }
    }
}
