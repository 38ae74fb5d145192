namespace Taldaza.Unity.Services.Achievements.TypeConverters
{
    using Unity.Data;
    using Unity;

    using Taldaza;
    using Taldaza.Json;

    /// <summary>
    /// Represents a custom <see cref="Taldaza.Unity.ITypeConverter{TSource, TTarget}"/>.
    /// </summary>
    public class AchievementTypeConverter : BaseStringTypeConverter<Achievement>
    {
        /// <summary>
        /// Converts an <see cref="Achievement"/> to its JSON string.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns>
        ///   The JSON string.
        /// </returns>
        public override string ToSource(Achievement value)
        {
            return JsonManager.SerializeToString(value);
        }

        /// <summary>
        /// Converts a JSON string to an <see cref="Achievement"/>.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns>
        ///   The <see cref="Achievement"/>.
        /// </returns>
        public override Achievement ToTarget(string value)
        {
            return JsonManager.Deserialize<Achievement>(value);
        }
    }
}
