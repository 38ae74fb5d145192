namespace Taldaza.Unity.Services.Achievements.TypeConverters
{
    using Unity.Data;
    using Unity;

    using Taldaza;
    using Taldaza.Json;

    /// <summary>
    /// Represents a custom <see cref="Taldaza.Unity.ITypeConverter{TSource, TTarget}"/>.
    /// </summary>
    public class AchievementCategoryTypeConverter : BaseStringTypeConverter<AchievementCategory>
    {
        /// <summary>
        /// Converts an <see cref="AchievementCategory"/> to its JSON string.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns>
        ///   The JSON string.
        /// </returns>
        public override string ToSource(AchievementCategory value)
        {
            return JsonManager.SerializeToString(value);
        }

        /// <summary>
        /// Converts a JSON string to an <see cref="AchievementCategory"/>.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns>
        ///   The <see cref="AchievementCategory"/>.
        /// </returns>
        public override AchievementCategory ToTarget(string value)
        {
            return JsonManager.Deserialize<AchievementCategory>(value);
        }
    }
}
