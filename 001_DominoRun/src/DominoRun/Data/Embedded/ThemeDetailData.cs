/*
 * One detail row of a theme: name, owning theme ID, integer Type and raw Properties text. Theme
 * uses Type to sort these rows into parallax layers or music.
 */
using Taldaza;

namespace DominoRun.Data.Embedded
{
    public class ThemeDetailData : BaseEntity
    {
        public ThemeDetailData()
        {
        }
        
        public string Name { get; set; }
        public long ThemeID { get; set; }
        public int Type { get; set; }
        public string Properties { get; set; }
    }
}
