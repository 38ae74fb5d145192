/*
 * Lays out a set of rectangles on a canvas and sizes and places them again whenever the canvas
 * changes size. Rectangles are created only by CreateRays and tracked in the list, so the size
 * handler works only on rectangles created that way.
 */
using Noesis;
using System.Collections.Generic;

namespace DominoRun.Gui.Game
{
    public class StarsDisplayManager
    {
        #region Fields

        private Canvas _canvas;
        private List<Rectangle> _rectangles = new List<Rectangle>();
        
        #endregion

        #region Properties

        /// <summary>
        /// Set to 20 in the constructor. It sets both how many rectangles CreateRays adds and the
        /// divisors used for their width and offset.
        /// </summary>
        public int RayCount
        {
            get; private set;
        }

        #endregion

        #region Ctors

        public StarsDisplayManager(Canvas canvas)
        {
            _canvas = canvas;
            // The handler stays attached for as long as the canvas lives. The class never detaches
            // it.
            _canvas.SizeChanged += Canvas_SizeChanged;

            RayCount = 20;
        }

        #endregion

        #region Update Methods

        public void Update(float deltaTime)
        {
        }
        #endregion

        #region Helpers Methods

        private void CreateRays()
        {
            for (int i = 0; i < RayCount; ++i)
            {
                Rectangle rectangle = new Rectangle();
                rectangle.RenderTransform = new TranslateTransform();
                rectangle.Fill = new SolidColorBrush(new Noesis.Color(255, 169, 4, 63));

                CalculateRaySize(rectangle);
                
                _rectangles.Add(rectangle);
                _canvas.Children.Add(rectangle);
            }
        }

        private void CalculateRaySize(Rectangle rectangle)
        {
            // RayCount / 2 is integer division. With 20 rays on a canvas 1050 wide, each rectangle
            // is 1050 / 11, about 95.5 units wide, and as tall as the canvas.
            rectangle.Width = _canvas.ActualWidth / (RayCount / 2 + 1);
            rectangle.Height = _canvas.ActualHeight;
        }

        private void CalculateRayPosition(Rectangle rectangle, int index)
        {
            TranslateTransform transform = rectangle.RenderTransform as TranslateTransform;
            // Rectangles are spaced by width / (RayCount + 1). With 20 rays and a width of 1050,
            // index 2 is moved to x = 100, so neighbouring rectangles overlap.
            transform.X = (_canvas.ActualWidth / (RayCount + 1)) * index;
        }

        private void CreateStars()
        {
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Sizes come from ActualWidth and ActualHeight, which hold the new size by the time this
        /// event fires. Indexes follow the order in the list.
        /// </summary>
        private void Canvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UnityEngine.Debug.Log("StarsDisplayManager:Canvas_SizeChanged");
            int index = 0;
            foreach (var rect in _rectangles)
            {
                CalculateRaySize(rect);
                CalculateRayPosition(rect, index++);
            }
        }

        #endregion
    }
}
