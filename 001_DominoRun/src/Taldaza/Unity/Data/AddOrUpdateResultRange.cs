/*
 * Reports a batch add-or-update as a count of successes together with the entity list it covered.
 */
using System.Collections.Generic;

namespace Taldaza.Unity.Data
{
    public class AddOrUpdateResultRange<TEntity>
    {
        public bool Result
        {
            get
            {
                // True only when the list exists and its count equals the success count: a null
                // list gives false, and 3 successes out of 4 entities also gives false.
                return EntityRange != null && EntityRange.Count == SuccessfulResults;   
            }
        }

        public int SuccessfulResults { get; private set; }
        public IList<TEntity> EntityRange { get; private set; }

        public AddOrUpdateResultRange(int result, IList<TEntity> entityRange)
        {
            SuccessfulResults = result;
            EntityRange = entityRange;
        }
    }
}
