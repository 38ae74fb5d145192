/*
 * Scrolls a list of items as an endless loop through a fixed column of recycled slots, keeping two
 * more slots than the wheel displays, one parked above the view and one below it. When a slot
 * leaves one end it moves to the other, every slot's order ID rotates, and the slot that arrived
 * gets the neighbouring item, wrapping around the item list. Stepped moves animate all slots and
 * raise AnimationCompleted once the last one reports back. Drags go through MoveSlots and report
 * wraps through SlotWrapped. Slot heights are set only by SetSize.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Noesis;

namespace Taldaza.Unity.Gui.Noesis.Controls
{
    internal class SlotManager
    {
        #region Fields

        /// <summary>
        /// Guards _numberOfAnimatedSlots between the step methods that reset it and the completion
        /// handler that counts it down.
        /// </summary>
        private object _lockObject = new object();
        private Panel _panel;
        private List<Slot> _slots = new List<Slot>();
        private Size _panelSize;
        private Size _itemSize;
        /// <summary>
        /// Distance past the panel edges that a dragged slot must cross before MoveSlots wraps it.
        /// </summary>
        private double _halfItemHeight;
        private int _numberOfAnimatedSlots;

        #endregion

        #region Events

        /// <summary>
        /// Argument is the signed number of slots that wrapped in one MoveSlots call: positive for
        /// a downward drag, negative for an upward one.
        /// </summary>
        public event Action<int> SlotWrapped;
        public event Action AnimationCompleted;
        
        #endregion

        #region Constructors
        
        public SlotManager(ItemSelectionWheelView itemSelectionWheel, Panel itemsHostPanel)
        {
            ItemSelectionWheel = itemSelectionWheel;
            _panel = itemsHostPanel;
            NumberOfSlots = itemSelectionWheel.NumberOfDisplayedItems + 2;
            // Recomputes NumberOfSlots and builds the slots, reading the wheel's ItemTemplate.
            SetNumberOfDisplayedItems(itemSelectionWheel.NumberOfDisplayedItems);
        }

        #endregion

        #region Properties
        
        public ItemSelectionWheelView ItemSelectionWheel { get; private set; }
        public int SelectedIndex { get; private set; }
        public int NumberOfSlots { get; set; }
        public int CenterOrderID { get; private set; }

        #endregion

        #region Methods

        public void SetNumberOfDisplayedItems(int numberOfDisplayedItems)
        {
            NumberOfSlots = numberOfDisplayedItems + 2;
            // Integer division picks the middle row: both 5 and 4 displayed items give 2.
            CenterOrderID = numberOfDisplayedItems / 2;

            CreateSlots();
        }

        public void Assign(int index, object item, int itemIndex)
        {
            // Matches the creation Index, not the current OrderID; an unknown index is ignored.
            Slot slot = _slots.FirstOrDefault(di => di.Index == index);
            if (slot != null)
            {
                slot.Item = item;
                slot.ItemIndex = itemIndex;
            }
        }

        public void SetTemplate(DataTemplate itemTemplate)
        {
            foreach (Slot slot in _slots)
            {
                slot.ContentPresenter.ContentTemplate = itemTemplate;
            }
        }

        public void SetSize(Size size)
        {
            _panelSize = size;
            // A 500-high panel with 5 displayed items gives 100-high slots and a 50 wrap margin.
            _itemSize = new Size(size.Width, size.Height / ItemSelectionWheel.NumberOfDisplayedItems);
            _halfItemHeight = _itemSize.Height / 2f;

            foreach (Slot slot in _slots)
            { 
                slot.ContentPresenter.Width = _itemSize.Width;
                slot.ContentPresenter.Height = _itemSize.Height;
                slot.MoveTo(slot.OrderID);
            }
        }

        /// <summary>
        /// The counter is reset before any slot starts, so AnimationCompleted waits for all
        /// NumberOfSlots slots; the bottom slot is refilled after the rotation, using the new order
        /// IDs.
        /// </summary>
        public void MoveToPreviousItem()
        {
            lock (_lockObject)
            {
                _numberOfAnimatedSlots = NumberOfSlots;
            }
            
            foreach (Slot slot in _slots)
            {
                slot.MoveToPrevious();
            }

            UpdateItemForLastSlot();
        }

        /// <summary>
        /// The slot that wrapped to -1 gets the item before the one now at order ID 0.
        /// </summary>
        public void MoveToNextItem()
        {
            lock (_lockObject)
            {
                _numberOfAnimatedSlots = NumberOfSlots;
            }

            foreach (Slot slot in _slots)
            {
                slot.MoveToNext();
            }

            UpdateItemForFirstSlot();
        }

        /// <summary>
        /// Each wrapped slot moves by the full strip, NumberOfSlots item heights: with 100-high
        /// items, 7 slots and a 500-high panel, a downward drag wraps past 550, so 560 becomes
        /// -140; an upward drag wraps below -150, so -160 becomes 540.
        /// </summary>
        public void MoveSlots(float deltaY)
        {
            int numberOfWrappingSlots = 0;
            foreach (Slot slot in _slots)
            {
                slot.Y += deltaY;

                // Reset the position of the item out of sight.
                if (deltaY > 0 && slot.Y > _panelSize.Height + _halfItemHeight)
                {
                    slot.Y -= _itemSize.Height * NumberOfSlots;

                    numberOfWrappingSlots++;
                }
                else if (deltaY < 0 && slot.Y < -(_itemSize.Height + _halfItemHeight))
                {
                    slot.Y += _itemSize.Height * NumberOfSlots;
                    numberOfWrappingSlots--;
                }
            }
            
            // Order IDs and the refill move by one row for any nonzero count, while SlotWrapped
            // gets the actual count.
            if (numberOfWrappingSlots != 0)    // If at least one slot is wrapping.
            {
                foreach (Slot slot in _slots)
                {
                    if (numberOfWrappingSlots > 0)
                    {
                        slot.IncreaseOrderID();
                    }
                    else if (numberOfWrappingSlots < 0)
                    { 
                        slot.DecreaseOrderID();
                    }
                }

                if (numberOfWrappingSlots > 0)
                {
                    UpdateItemForFirstSlot();
                }
                else if (numberOfWrappingSlots < 0)
                {
                    UpdateItemForLastSlot();
                }

                if (SlotWrapped != null)
                {
                    SlotWrapped(numberOfWrappingSlots);
                }
            }            
        }

        /// <summary>
        /// The completion counter is not reset here, so these animations raise AnimationCompleted
        /// only if a stepped move is still pending.
        /// </summary>
        public void CenterItems()
        {
            foreach (Slot slot in _slots)
            {
                slot.AnimateToCenter();
            }
        }

        /// <summary>
        /// The first match in creation order wins, so a point on a shared edge goes to the earlier
        /// slot.
        /// </summary>
        public Slot GetSlotAtPoint(Point point)
        {
            foreach (Slot slot in _slots)
            {
                if (slot.IsInside(point))
                {
                    return slot;
                }
            }

            return null;
        }

        /// <summary>
        /// Restores the creation order IDs and positions; item contents stay as they are.
        /// </summary>
        public void ResetSlotPositions()
        {
            foreach (Slot slot in _slots)
            {
                slot.ResetPosition();
            }
        }

        private void CreateSlots()
        {
            ClearSlots();

            for (int i = 0; i < NumberOfSlots; i++)
            {
                Slot slot = new Slot(this, i);
                _slots.Add(slot);
                slot.ItemTemplate = ItemSelectionWheel.ItemTemplate;
                slot.OnAnimationCompleted += Slot_OnAnimationCompleted;
                slot.MoveTo(slot.OrderID);

                _panel.Children.Add(slot.ContentPresenter);
            }
        }

        /// <summary>
        /// Unhooks handlers and removes presenters so CreateSlots can rebuild without leaving old
        /// ones behind.
        /// </summary>
        private void ClearSlots()
        {
            foreach (Slot slot in _slots)
            {
                slot.ContentPresenter.ContentTemplate = ItemSelectionWheel.ItemTemplate;
                slot.OnAnimationCompleted -= Slot_OnAnimationCompleted;
                _panel.Children.Remove(slot.ContentPresenter);
            }

            _slots.Clear();
        }

        /// <summary>
        /// With 10 items, a slot at order ID 0 holding item 0 gives the slot above the view item 9;
        /// nothing happens if either slot is missing.
        /// </summary>
        private void UpdateItemForFirstSlot()
        {
            Slot firstSlot = _slots.FirstOrDefault(slot => slot.OrderID == -1);
            Slot secondSlot = _slots.FirstOrDefault(slot => slot.OrderID == 0);
            if (firstSlot != null && secondSlot != null)
            { 
                int itemIndex = secondSlot.ItemIndex - 1;
                if(itemIndex < 0)
                {
                    itemIndex = itemIndex + ItemSelectionWheel.ItemsCount;
                }

                firstSlot.Item = ItemSelectionWheel.GetItemFromIndex(itemIndex);
                firstSlot.ItemIndex = itemIndex;
            }
        }

        /// <summary>
        /// With 10 items, a penultimate slot holding item 9 gives the bottom slot item 0.
        /// </summary>
        private void UpdateItemForLastSlot()
        {
            Slot lastSlot = _slots.FirstOrDefault(slot => slot.OrderID == NumberOfSlots - 2);
            Slot penultimateSlot = _slots.FirstOrDefault(slot => slot.OrderID == NumberOfSlots - 3);
            if (lastSlot != null && penultimateSlot != null)
            { 
                int itemIndex = penultimateSlot.ItemIndex + 1;
                if (itemIndex > ItemSelectionWheel.ItemsCount - 1)
                {
                    itemIndex = itemIndex - ItemSelectionWheel.ItemsCount;
                }

                lastSlot.Item = ItemSelectionWheel.GetItemFromIndex(itemIndex);
                lastSlot.ItemIndex = itemIndex;
            }
        }

        /// <summary>
        /// Raises AnimationCompleted once, when the count reaches zero; completions that arrive
        /// while the count is already zero are ignored.
        /// </summary>
        private void Slot_OnAnimationCompleted(Slot slot)
        {
            lock (_lockObject)
            {
                if (_numberOfAnimatedSlots > 0)
                {
                    _numberOfAnimatedSlots--;
                    if (_numberOfAnimatedSlots == 0 && AnimationCompleted != null)
                    {
                        AnimationCompleted();
                    }
                }
            }
        }

        #endregion
    }
}
