/*
 * Abstract base for builders whose ToSql override returns one SQL statement as text.
 */
namespace Taldaza.Data.SqlBuilder {
    public abstract class SqlBuilderBase {
        #region constructors

        protected SqlBuilderBase() {
        }

        #endregion constructors

        #region methods

        public abstract string ToSql();

        #endregion methods
    }
}
