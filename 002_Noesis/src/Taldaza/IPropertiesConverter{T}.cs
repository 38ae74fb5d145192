/*
 * Generic form of the properties converter, constrained to BaseProperties subtypes, though its
 * methods still take BaseProperties rather than T.
 */
using System.Collections.Generic;

namespace Taldaza {
    public interface IPropertiesConverter<T> where T : BaseProperties {

        #region methods

        IEnumerable<KeyValuePair<string, string>> Parse(BaseProperties properties, string text);

        string ToPropertiesString(BaseProperties properties);

        #endregion methods
    }
}
