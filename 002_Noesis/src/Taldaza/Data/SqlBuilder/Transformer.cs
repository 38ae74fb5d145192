/*
 * Declares an internal class whose only member is an empty public constructor.
 */
namespace Taldaza.Data.SqlBuilder
{
    class Transformer
    {
        public Transformer()
        {
        }
    }
}
