/*
 * Lists category items from the database grouped by their categories, both in their stored order.
 * Names come from the localization dictionary under the enum names of CategoryType and EntryType
 * (for example "StatisticType.Moves"). Refresh reads the data again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Noesis;
using Taldaza.Unity.Data;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace Taldaza.Unity.Gui.Noesis.Controls
{
    /// <summary>
    /// Subclasses supply the data through the three abstract methods. Refresh turns that data into
    /// a flat list of entries, and each entry repeats its category's localized name.
    /// </summary>
    public abstract class BaseCategoryControlViewTemp<TCategory, TItem> : UserControl
        where TCategory : BaseCategory
        where TItem : BaseCategoryItem
    {
        protected BaseCategoryControlViewTemp()
        {
            Entries = new ObservableCollection<CategoryItemEntry>();
        }

        /// <summary>
        /// Set this before Refresh: it is the enum type that LocalizeEnum uses to name each
        /// category's Category value.
        /// </summary>
        public Type CategoryType { get; set; }

        /// <summary>
        /// This is the enum type used in the same way for each item's Type value.
        /// </summary>
        public Type EntryType { get; set; }

        public ObservableCollection<CategoryItemEntry> Entries { get; private set; }

        protected ILocalizationService Localization
        {
            get { return Singleton<ServiceManager>.Instance.Resolve<ILocalizationService>(); }
        }

        public void Refresh()
        {
            // The service is resolved once here rather than per entry, because the property asks
            // the service manager on each read.
            var localization = Localization;

            // Clearing first makes repeated Refresh calls replace the list instead of appending
            // duplicates.
            Entries.Clear();
            foreach (var category in GetCategories().OrderBy(c => c.OrderID))
            {
                var categoryName = localization.LocalizeEnum(CategoryType, category.Category);
                // Items are looked up by each category's ID, so a category with no items adds no
                // entry and its name does not appear.
                foreach (var item in GetItems(category.ID).OrderBy(i => i.OrderID))
                    Entries.Add(new CategoryItemEntry(categoryName, localization.LocalizeEnum(EntryType, item.Type), GetValue(item)));
            }
        }

        protected abstract IEnumerable<TCategory> GetCategories();

        protected abstract IEnumerable<TItem> GetItems(long categoryID);

        protected abstract string GetValue(TItem item);
    }

    public class CategoryItemEntry
    {
        public CategoryItemEntry(string category, string name, string value)
        {
            Category = category;
            Name = name;
            Value = value;
        }

        public string Category { get; private set; }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }
}
