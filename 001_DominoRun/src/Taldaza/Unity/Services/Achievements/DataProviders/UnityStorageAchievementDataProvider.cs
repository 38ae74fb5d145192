namespace Taldaza.Unity.Services.Achievements.DataProviders
{
    using Unity.Data;
    using Unity.DataProviders;
    using Unity;

    using Taldaza;

    /// <summary>
    /// Represents the <see cref="Unity.DataProviders.IAchievementDataProvider"/> implementation for unity
    /// </summary>
    public class UnityStorageAchievementDataProvider : UnityStorageBaseCategoryItemDataProvider<Achievement>, IAchievementDataProvider
    {
        /// <summary>
        /// Gets the index name.
        /// </summary>
        /// <value>
        /// The index name.
        /// </value>
        public override string IndexName
        {
            get
            {
                return "AchievementIndex";
            }
        }

        /// <summary>
        /// Gets the base key name.
        /// </summary>
        /// <value>
        /// The base key name.
        /// </value>
        public override string BaseKeyName
        {
            get
            {
                return "Achievement";
            }
        }
        
        /// <summary>
        /// Registers the type converter methods.
        /// </summary>
        protected override void OnRegisterTypes()
        {
            base.OnRegisterTypes();

            Register(new TypeConverters.AchievementTypeConverter());
        }
        
        /// <summary>
        /// Called when class is about to be loaded.
        /// </summary>
        protected override void OnLoad()
        {
            LoadIndex();
        }
    }
}
