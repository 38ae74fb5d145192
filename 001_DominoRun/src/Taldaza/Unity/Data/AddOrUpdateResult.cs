/*
 * Pairs a success flag with the entity an add-or-update call handled; the empty constructor leaves
 * both at their defaults.
 */
namespace Taldaza.Unity.Data
{
    public class AddOrUpdateResult<TEntity>
    {
        public bool Result { get; set; }
        public TEntity Entity { get; set; }

        public AddOrUpdateResult()
        {
            
        }

        public AddOrUpdateResult(bool result, TEntity entity)
        {
            Result = result;
            Entity = entity;
        }
    }
}
