/*
 * Declares an internal Taldaza.Data class holding only an empty public constructor.
 */
namespace Taldaza.Data {

    class TableQuery {
        #region constructors

        public TableQuery() {
        }

        #endregion constructors
    }
}
