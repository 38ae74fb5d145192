/*
 * A wheel showing NumberOfDisplayedItems of its Items at a time, each through ItemTemplate; the
 * SlotManager fills its slots from it by index.
 */
using System.Collections.Generic;
using Noesis;

namespace Taldaza.Unity.Gui.Noesis.Controls
{
    public class ItemSelectionWheelView : UserControl
    {
        public ItemSelectionWheelView()
        {
            Items = new List<object>();
        }

        public int NumberOfDisplayedItems { get; set; }

        public DataTemplate ItemTemplate { get; set; }

        public IList<object> Items { get; private set; }

        public int ItemsCount
        {
            get { return Items.Count; }
        }

        public object GetItemFromIndex(int index)
        {
            return Items[index];
        }
    }
}
