namespace Taldaza.Unity.Data
{
    public class BaseEntity
    {
        // Primary key, 0 until stored
        public virtual long ID { get; set; }
    }
}
