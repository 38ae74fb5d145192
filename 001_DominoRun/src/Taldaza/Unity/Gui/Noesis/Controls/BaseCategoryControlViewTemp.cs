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
    public abstract class BaseCategoryControlViewTemp<TCategory, TItem> : UserControl
        where TCategory : BaseCategory
        where TItem : BaseCategoryItem
    {
        protected BaseCategoryControlViewTemp()
        {
            Categories = new ObservableCollection<CategoryEntry>();
        }

        public Type CategoryType { get; set; }

        public Type EntryType { get; set; }

        public ObservableCollection<CategoryEntry> Categories { get; private set; }

        public void Refresh()
        {
            var localization = Singleton<ServiceManager>.Instance.Resolve<ILocalizationService>();

            Categories.Clear();
            foreach (var category in GetCategories().OrderBy(c => c.OrderID))
            {
                var items = GetItems(category.ID).OrderBy(i => i.OrderID)
                    .Select(i => new CategoryItemEntry(localization.LocalizeEnum(EntryType, i.Type), GetValue(i)));
                Categories.Add(new CategoryEntry(localization.LocalizeEnum(CategoryType, category.Category), items.ToList()));
            }
        }

        protected abstract IEnumerable<TCategory> GetCategories();

        protected abstract IEnumerable<TItem> GetItems(long categoryID);

        protected abstract string GetValue(TItem item);
    }

    public class CategoryEntry
    {
        public CategoryEntry(string name, IList<CategoryItemEntry> items)
        {
            Name = name;
            Items = items;
        }

        public string Name { get; private set; }

        public IList<CategoryItemEntry> Items { get; private set; }

        public override string ToString()
        {
            return Name + " (" + Items.Count + ")";
        }
    }

    public class CategoryItemEntry
    {
        public CategoryItemEntry(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public override string ToString()
        {
            return Name + ": " + Value;
        }
    }
}
