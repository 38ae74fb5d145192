/*
 * Shows one recycled item of a vertical wheel by moving a ContentPresenter up and down through its
 * TranslateTransform. Its vertical place comes from OrderID, which runs from -1 to NumberOfSlots -
 * 2 and wraps around at both ends. Each stepped move first changes OrderID and then animates Y
 * toward the new position. When the animation completes, Y is set from OrderID and
 * OnAnimationCompleted is raised.
 */
using System;

using Noesis;

namespace Taldaza.Unity.Gui.Noesis.Controls
{
    /// <summary>
    /// Represent a slot in the <see cref="SlotManager"/>.
    /// A <see cref="Slot"/> wraps a <see cref="ContentPresenter"/>. 
    /// Its contains the logic for updating its <see cref="ContentPresenter"/> contents, position and order.
    /// </summary>
    internal class Slot
    {
        #region Fields

        /// <summary>
        /// Built once in the constructor and reused for every move; each AnimateTo only retargets
        /// the single child animation and restarts it.
        /// </summary>
        private Storyboard _storyboard;
        private DoubleAnimation _doubleAnimation;

        #endregion

        #region Events

        /// <summary>
        /// Raised after the slot has been snapped to its OrderID position; SlotManager counts these
        /// calls to know when a whole step has finished.
        /// </summary>
        public event Action<Slot> OnAnimationCompleted;

        #endregion

        #region Constructors

        public Slot(SlotManager slotManager, int index)
        {
            SlotManager = slotManager;
            Index = index;

            // The first slot is out of sight. So its OrderID must be start at -1.
            OrderID = index - 1;

            ContentPresenter = new ContentPresenter();
            ContentPresenter.RenderTransform = TranslateTransform = new TranslateTransform();

            CreateStoryboard();
        }

        #endregion

        #region Properties

        private SlotManager SlotManager { get; set; }
        // The ID of the slot when instanciating
        public int Index { get; private set; }
        public int ItemIndex { get; set; }
        /// <summary>
        /// Position in the column, from -1 above the visible rows to NumberOfSlots - 2 below them;
        /// with 5 displayed items there are 7 slots and order IDs run from -1 to 5.
        /// </summary>
        public int OrderID { get; set; }
        public ContentPresenter ContentPresenter { get; private set; }
        public TranslateTransform TranslateTransform { get; private set; }

        public DataTemplate ItemTemplate
        {
            get { return ContentPresenter.ContentTemplate; }
            set { ContentPresenter.ContentTemplate = value; }
        }

        public object Item
        {
            get { return ContentPresenter.Content; }
            set
            {
                ContentPresenter.Content = value;
            }
        }

        public float Width
        {
            get { return ContentPresenter.Width; }
        }

        public float Height
        {
            get { return ContentPresenter.Height; }
        }

        public float X
        {
            get { return TranslateTransform.X; }
        }

        public float Y
        {
            get { return TranslateTransform.Y; }
            set { TranslateTransform.Y = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Bounds are inclusive on every side, so a point on the edge between two neighbouring
        /// slots is inside both.
        /// </summary>
        public bool IsInside(Point point)
        {
            return point.X >= X && point.X <= X + Width &&
                   point.Y >= Y && point.Y <= Y + Height;
        }

        /// <summary>
        /// -1 wraps to the last order ID, so the slot above the view reappears below it.
        /// </summary>
        public void DecreaseOrderID()
        {
            if(OrderID > -1)
            {
                OrderID--;
            }
            else
            {
                OrderID = SlotManager.NumberOfSlots - 2;
            }
        }

        /// <summary>
        /// Mirror of DecreaseOrderID: the last order ID wraps to -1.
        /// </summary>
        public void IncreaseOrderID()
        {
            if (OrderID < SlotManager.NumberOfSlots - 2)
            { 
                OrderID++;
            }
            else
            {
                OrderID = -1;
            }
        }

        /// <summary>
        /// When the decrement wrapped to the bottom, the slot first jumps one row past its target,
        /// so it slides up one row like the others instead of crossing the whole column; with 7
        /// slots and height 100, order ID -1 becomes 5, jumps to Y = 600 and animates to 500.
        /// </summary>
        public void MoveToPrevious()
        {
            DecreaseOrderID();

            if(OrderID == SlotManager.NumberOfSlots - 2)
            {
                MoveTo(OrderID + 1);
            }

            AnimateTo(OrderID * Height);
        }

        /// <summary>
        /// A slot that wrapped to -1 jumps to -2 rows and animates down to -1 row.
        /// </summary>
        public void MoveToNext()
        {
            IncreaseOrderID();
            if(OrderID == -1)
            {
                MoveTo(OrderID - 1);
            }

            AnimateTo(OrderID * Height);
        }

        public void MoveTo(int orderID)
        {
            Y = Height * orderID;
        }

        /// <summary>
        /// Rounds Y to the nearest multiple of the height, with halves going away from zero; C#
        /// remainder keeps the sign of Y, so the negative branch mirrors the positive one on the
        /// absolute remainder. With height 100: 160 goes to 200, 130 to 100, -160 to -200, -130 to
        /// -100.
        /// </summary>
        public void AnimateToCenter()
        {
            float newPos = 0;
            float height = ContentPresenter.Height;
            float middleHeight = height / 2;

            var restPos = Math.Abs(Y % height);
            if (Y > 0)
            {
                if (restPos >= middleHeight)
                {
                    newPos = Y + (height - restPos);
                }
                else
                {
                    newPos = Y - restPos;
                }
            }
            else
            {
                if (restPos >= middleHeight)
                {
                    newPos = Y - (height - restPos);
                }
                else
                {
                    newPos = Y + restPos;
                }
            }

            AnimateTo(newPos);
        }

        public void AnimateTo(float y)
        {
            _doubleAnimation.To = y;
            // Started as controllable so the completion handler can stop it.
            _storyboard.Begin(ContentPresenter, true);
        }

        public void ResetPosition()
        {
            OrderID = Index - 1;
            MoveTo(OrderID);
        }

        private void CreateStoryboard()
        {
            _storyboard = new Storyboard();
            _storyboard.SetValue(Storyboard.TargetProperty, ContentPresenter);
            _storyboard.Completed += Storyboard_Completed;

            _doubleAnimation = new DoubleAnimation();
            _doubleAnimation.Duration = TimeSpan.FromSeconds(0.1);
            _doubleAnimation.SetValue(Storyboard.TargetProperty, ContentPresenter);
            // Animates the Y of the transform set in the constructor, over a tenth of a second.
            _doubleAnimation.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath("RenderTransform.Y"));

            _storyboard.Children.Add(_doubleAnimation);
        }
        
        /// <summary>
        /// Stopping the controllable storyboard ends its hold on Y, which is then written from
        /// OrderID, so the resting place follows OrderID whatever target the animation had.
        /// </summary>
        private void Storyboard_Completed(object sender, global::Noesis.EventArgs e)
        {
            _storyboard.Stop(ContentPresenter);

            Y = OrderID * Height;

            if (OnAnimationCompleted != null)
            {
                OnAnimationCompleted(this);
            }
        }
        
        #endregion
    }
}
