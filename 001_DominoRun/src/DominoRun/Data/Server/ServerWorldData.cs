/*
 * Server-side world record with only theme, name, type and order; WorldData's medal, score and
 * leaderboard fields are absent.
 */
namespace DominoRun.Data.Server
{
    public class ServerWorldData : BaseEntity
    {
        public ServerWorldData()
        {
        }
        
        public long ThemeID { get; set; }
        public string Name { get; set; }
        public int WorldType { get; set; }
        
        public long OrderID { get; set; }
    }
}
