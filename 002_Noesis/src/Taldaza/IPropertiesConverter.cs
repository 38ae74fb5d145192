/*
 * Converter contract: Parse turns text into key-value string pairs for a BaseProperties object,
 * ToPropertiesString renders it as text.
 */
using System.Collections.Generic;

namespace Taldaza {
    public interface IPropertiesConverter {

        #region methods

        IEnumerable<KeyValuePair<string, string>> Parse(BaseProperties properties, string text);
        string ToPropertiesString(BaseProperties properties);
        #endregion methods
    }
}
