/*
 * Theme record holding Logo, Background and Name strings on top of BaseEntity.
 */
namespace DominoRun.Data.Embedded
{
    public class ThemeData : BaseEntity
    {
        public ThemeData()
        {
        }
        
        public string Logo { get; set; }
        public string Background { get; set; }
        public string Name { get; set; }
        
    }
}
