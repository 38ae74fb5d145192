/*
 * Keeps the 2D camera within zoom-dependent limits around the level, and drives it from touch
 * input and block dragging. Init derives an inner rectangle (level plus padding) and an outer,
 * aspect-fitted rectangle, and turns them into a near and far camera depth. Pinching maps the
 * current depth to an alpha between those limits and blends the two rectangles into the active
 * ProCamera2D numeric boundaries, so the allowed area grows as the camera zooms out. Swipes pan by
 * pixel deltas scaled to world units. While a block is dragged, the camera scrolls whenever that
 * block nears a screen edge. Start and Stop attach and detach the input handlers and switch the
 * boundaries on and off.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DominoRun.Data;
using DominoRun.GameObjects;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Parallax;
using Taldaza.Unity.Gui.Noesis;
using System;
using UnityEngine;
using Time = UnityEngine.Time;
using Index = DominoRun.Data.Index;
using Zoom = Com.LuisPedroFonseca.ProCamera2D.ProCamera2DZoomToFitTargets;

namespace DominoRun {
    public class GameFieldCameraInteraction : BaseGameFieldExtension {
        #region Fields

        /// <summary>
        /// Screen position from the previous swipe event, not only the start; each swipe moves it
        /// forward so every pan applies just the newest movement.
        /// </summary>
        private Vector3 _dragStartPositionCamera;

        /// <summary>
        /// World units per second that edge scrolling reaches when the dragged block sits right on
        /// the screen edge.
        /// </summary>
        private float _cameraSpeed = 2f;

        /// <summary>
        /// The block being dragged; while it is set, the camera follows it near the edges and pinch
        /// zoom is ignored.
        /// </summary>
        private GameObject _followedObject;

        /// <summary>
        /// Cleared only by PinchEnd; while set, swipe start and swipe events are ignored.
        /// </summary>
        private bool _isPinching;
        private bool _isSwiping;

        private Camera _camera;

        /// <summary>
        /// Fraction of the screen size used as the edge margin; the four pixel limits below are
        /// derived from it.
        /// </summary>
        private float _requiredScreenBorderDistance;
        private float _screenBorderDistanceLeft;
        private float _screenBorderDistanceRight;
        private float _screenBorderDistanceBottom;
        private float _screenBorderDistanceTop;

        /// <summary>
        /// World units per screen pixel along x, used to turn swipe pixel deltas into pan
        /// distances; recomputed after each zoom change.
        /// </summary>
        private float _screenFactor;

        private ProCamera2DNumericBoundaries _numericBoundaries;
        private ProCamera2DPanAndZoomManual _panAndZoom;

        private Vector3 _minInnerBoundaries;
        private Vector3 _maxInnerBoundaries;
        private Vector3 _minOuterBoundaries;
        private Vector3 _maxOuterBoundaries;

        /// <summary>
        /// Inner is the padded level area and outer is the aspect-fitted area; current is the blend
        /// between them that was last handed to the numeric boundaries.
        /// </summary>
        private Rect _innerBoundaries;
        private Rect _outerBoundaries;
        private Rect _currentBoundaries;

        /// <summary>
        /// Camera half-height at full zoom-in; it sets MinCameraDistance.
        /// </summary>
        private float _minCameraSize;
        /// <summary>
        /// Half-heights needed to fit a rectangle: x covers its width at the camera aspect and y
        /// covers its height.
        /// </summary>
        private Vector2 _innerMaxCameraSize;
        private Vector2 _outerMaxCameraSize;

        /// <summary>
        /// Kept so that SetGameFieldSize can rebuild the boundaries at the same zoom blend.
        /// </summary>
        private float _previousDistanceAlpha;

        #endregion

        public GameFieldCameraInteraction(GameField gameField)
            : base(gameField) {
            // Makes the edge-scroll margin 10% of each screen dimension, using the screen size at
            // construction.
            UpdateScreenBorderDistance(.1f);
            _numericBoundaries = ProCamera2D.Instance.gameObject.GetComponent<ProCamera2DNumericBoundaries>();
            _panAndZoom = ProCamera2D.Instance.gameObject.GetComponent<ProCamera2DPanAndZoomManual>();
            _camera = Camera.main;
        }

        #region Properties

        /// <summary>
        /// Both depths are negative (camera behind the plane), so MaxCameraDistance is the farther,
        /// more negative value.
        /// </summary>
        public float MinCameraDistance { get; private set; }
        public float MaxCameraDistance { get; private set; }

        /// <summary>
        /// Gives 0 at MinCameraDistance (zoomed in) and 1 at MaxCameraDistance; e.g. min -8.66, max
        /// -17.32, depth -13 gives 0.5. It can fall outside 0 to 1, and SetBoundaries clamps it.
        /// </summary>
        public float ZoomAlpha {
            get { return (_panAndZoom.ProCamera2D.CameraDepthPos - MinCameraDistance) / (MaxCameraDistance - MinCameraDistance); }
        }
        #endregion

        #region Input

        protected override void OnUpdate(float deltaTime) {
            base.OnUpdate(deltaTime);
            MoveCameraIfDraggedBlockIsCloseToBorder(deltaTime);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Boundaries must come before DetermineDepth, which reads the outer camera size they
        /// produce. The screen factor is computed after the camera has been zoomed.
        /// </summary>
        public void Init(LevelContent levelContent) {
            DetermineBoundaries();
            DetermineDepth();
            SetBoundaries(1);
            CenterAndZoomCamera();

            _screenFactor = CalculateScreenFactor();

            // Parallax range covers the farthest camera depth plus the parallax root's own depth,
            // with 10% extra; e.g. max -20 and root z 5 give 27.5.
            SingletonBehaviour<ParallaxManager>.Instance.MaxDistance =
                (Mathf.Abs(MaxCameraDistance) + Mathf.Abs(SingletonBehaviour<ParallaxManager>.Instance.transform.position.z)) * 1.1f;

            Debug.Log("MaxCameraDistance " + 
                SingletonBehaviour<ParallaxManager>.Instance.MaxDistance);

            SingletonBehaviour<ParallaxManager>.Instance.ResetPositions();
        }



        /// <summary>
        /// Input handlers are attached only between Start and Stop, so the camera does not react to
        /// gestures outside that window.
        /// </summary>
        public void Start() {
            SubscribeToEvents();
            _numericBoundaries.UseNumericBoundaries = true;
        }

        public void Stop() {
            UnsubscribeFromEvents();
            _numericBoundaries.UseNumericBoundaries = false;
        }

        public void Reset() {
            ProCamera2D.Instance.Reset(false);
            Debug.Log("CameraInteraction Reset");
        }

        /// <summary>
        /// The level spans from the origin to the tile count times the tile size. Depth is
        /// recomputed, and the boundaries are re-blended at the last zoom alpha.
        /// </summary>
        public void SetGameFieldSize(Index gameFieldSize) {
            Vector2 levelMin = Vector2.zero;
            Vector2 levelMax = new Vector2(gameFieldSize.X * Singleton<GameConfig>.Instance.TileSize.Width,
                gameFieldSize.Y * Singleton<GameConfig>.Instance.TileSize.Height);

            DetermineBoundaries(levelMin, levelMax);
            DetermineDepth();
            SetBoundaries(_previousDistanceAlpha);
        }

        public void CenterAndZoomCamera() {
            // Starts 85% of the way from the nearest to the farthest allowed depth.
            float distanceAlpha = .85f;

            Rect boundaries = DetermineBoundaries(distanceAlpha);
            SetBoundaries(boundaries);
            Vector2 center = boundaries.CalculateCenter();
            float distance = (MaxCameraDistance - MinCameraDistance) * distanceAlpha + MinCameraDistance;
            // Distance is negative, so the negation gives a positive half-height; e.g. a 60° field
            // of view with distance -8.66 gives 8.66 × tan 30° ≈ 5.
            float cameraSize = -distance * Mathf.Tan(_camera.fieldOfView * 0.5f * Mathf.Deg2Rad);

            Debug.Log("Boundaries: " + boundaries.ToString() + ", CameraCenter: " + center.ToString());

            // Follow is turned off so the instant move is not pulled back toward a target; the
            // coroutine turns it on again 0.25 s later.
            _panAndZoom.ProCamera2D.DisableFollow();  // Temporarily disable follow
            // Zero duration applies the size at once.
            _panAndZoom.ProCamera2D.UpdateScreenSize(cameraSize, 0f, EaseType.Linear);
            _panAndZoom.PanTo(center);
            _panAndZoom.ProCamera2D.MoveCameraInstantlyToPosition(center);

            SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine(Coroutines.WaitThenExecute(.25f, () => {
                _panAndZoom.ProCamera2D.EnableFollow();
            }));
        }

        #endregion

        private void SubscribeToEvents() {
            EasyTouch.On_SwipeStart += EasyTouch_On_SwipeStart;
            EasyTouch.On_Swipe += EasyTouch_On_Swipe;
            EasyTouch.On_Pinch += EasyTouch_On_Pinch;
            EasyTouch.On_PinchEnd += EasyTouch_On_PinchEnd;

            GameField.Interaction.BlockDragStart += Interaction_BlockDragStart;
            GameField.Interaction.BlockDragEnd += Interaction_BlockDragged;
            GameField.Interaction.BlockDragCancelled += Interaction_BlockDragCancelled;
        }

        private void UnsubscribeFromEvents() {
            EasyTouch.On_SwipeStart -= EasyTouch_On_SwipeStart;
            EasyTouch.On_Swipe -= EasyTouch_On_Swipe;
            EasyTouch.On_Pinch -= EasyTouch_On_Pinch;
            EasyTouch.On_PinchEnd -= EasyTouch_On_PinchEnd;

            GameField.Interaction.BlockDragStart -= Interaction_BlockDragStart;
            GameField.Interaction.BlockDragEnd -= Interaction_BlockDragged;
            GameField.Interaction.BlockDragCancelled -= Interaction_BlockDragCancelled;
        }

        /// <summary>
        /// Clears the swipe flag, so a pan cannot continue after zooming until a new swipe starts.
        /// </summary>
        private void Pinch(float value) {
            _isPinching = true;
            _isSwiping = false;
            // After the zoom, the screen factor and the boundary blend are refreshed to match the
            // new depth.
            _panAndZoom.ZoomBy(value);
            _screenFactor = CalculateScreenFactor();

            Debug.Log($"Min: {MinCameraDistance}, Max: {MaxCameraDistance}, Current: {_panAndZoom.ProCamera2D.CameraDepthPos}");

            float distanceAlpha = ZoomAlpha;
            Debug.Log("ZoomAlpha: " + distanceAlpha);

            SetBoundaries(distanceAlpha);
        }

        /// <summary>
        /// Runs every update and does nothing unless a block is being dragged. An object that
        /// became inactive stops the follow.
        /// </summary>
        private void MoveCameraIfDraggedBlockIsCloseToBorder(float deltaTime) {
            if (_followedObject == null) {
                return;
            }

            if (!_followedObject.activeInHierarchy) {
                _followedObject = null;
                Debug.Log("Follow Block stopped3");
                return;
            }
            Vector3 screenPosition = Camera.main.WorldToScreenPoint(_followedObject.transform.position);

            float offsetX = 0;
            float offsetY = 0;

            // Speed rises linearly as the block goes deeper into the margin; e.g. a 1000 px width
            // gives a 100 px margin, and x = 50 gives offsetX = -2 × (1 - 0.5) × dt = -dt.
            if (screenPosition.x < _screenBorderDistanceLeft) {
                offsetX = -_cameraSpeed * (1 - (screenPosition.x / _screenBorderDistanceLeft)) * deltaTime;
            }
            else if (screenPosition.x > _screenBorderDistanceRight) {
                offsetX = _cameraSpeed * ((screenPosition.x - _screenBorderDistanceRight) / _screenBorderDistanceLeft) * deltaTime;
            }

            if (screenPosition.y < _screenBorderDistanceBottom) {
                offsetY = -_cameraSpeed * (1 - (screenPosition.y / _screenBorderDistanceBottom)) * deltaTime;
            }
            else if (screenPosition.y > _screenBorderDistanceTop) {
                offsetY = _cameraSpeed * ((screenPosition.y - _screenBorderDistanceTop) / _screenBorderDistanceBottom) * deltaTime;
            }

            // Called every update, with a zero vector when the block is inside the margins.
            _panAndZoom.PanBy(new Vector2(offsetX, offsetY));
        }

        private void UpdateScreenBorderDistance(float requiredScreenBorderDistance) {
            _requiredScreenBorderDistance = requiredScreenBorderDistance;
            // e.g. 0.1 on a 1000×800 screen gives limits of 100 and 900 px on x and 80 and 720 px
            // on y.
            _screenBorderDistanceLeft = _requiredScreenBorderDistance * Screen.width;
            _screenBorderDistanceRight = (1 - _requiredScreenBorderDistance) * Screen.width;
            _screenBorderDistanceBottom = _requiredScreenBorderDistance * Screen.height;
            _screenBorderDistanceTop = (1 - _requiredScreenBorderDistance) * Screen.height;
        }

        /// <summary>
        /// Projects pixels 0 and 1 onto the plane at the camera's distance from z = 0; their x gap
        /// is the world width of one pixel.
        /// </summary>
        private float CalculateScreenFactor() {
            Vector3 onePixelRight = Camera.main.ScreenToWorldPoint(new Vector3(1, 0, -EasyTouch.GetCamera(0).transform.position.z));
            Vector3 screenOrigin = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -EasyTouch.GetCamera(0).transform.position.z));
            Vector3 delta = onePixelRight - screenOrigin;

            return delta.x;
        }

        private void DetermineBoundaries() {
            DetermineBoundaries(GameField.Manager.LevelMin, GameField.Manager.LevelMax);
        }

        /// <summary>
        /// The inner area adds one tile on each side horizontally, and adds 0.6 tile height
        /// vertically only for levels under two rows. The top gets another half tile.
        /// </summary>
        private void DetermineBoundaries(Vector2 levelMin, Vector2 levelMax) {
            float levelHeight = levelMax.y - levelMin.y;
            float tilesY = levelHeight / Singleton<GameConfig>.Instance.TileSize.Height;
            float innerOffsetY = tilesY < 2 ? Singleton<GameConfig>.Instance.TileSize.Height * 0.6f : 0;

            _innerBoundaries.xMin = _minInnerBoundaries.x = levelMin.x - Singleton<GameConfig>.Instance.TileSize.Width;
            _innerBoundaries.xMax = _maxInnerBoundaries.x = levelMax.x + Singleton<GameConfig>.Instance.TileSize.Width;
            _innerBoundaries.yMin = _minInnerBoundaries.y = levelMin.y - innerOffsetY;
            _innerBoundaries.yMax = _maxInnerBoundaries.y = levelMax.y + innerOffsetY + Singleton<GameConfig>.Instance.TileSize.Height * 0.5f;

            float width = _maxInnerBoundaries.x - _minInnerBoundaries.x;
            float height = _maxInnerBoundaries.y - _minInnerBoundaries.y;

            float innerRatio = width / height;

            // Widens or heightens the size to match the camera aspect; e.g. aspect 1.5 and a 10×10
            // inner area give a width of 15. The taller case adds 20% extra height.
            if (innerRatio < _camera.aspect) {
                width = height * _camera.aspect;
            }
            else if (innerRatio > _camera.aspect) {
                height = width / _camera.aspect * 1.2f;
            }

            Vector2 levelMapCenter = MathHelper.CalculateCenter(levelMin, levelMax);

            // The outer area is centred on the level and gets two extra tiles on each side
            // horizontally. Its vertical extent grows with the row count by 0.4 tile height per
            // row.
            _outerBoundaries.xMin = _minOuterBoundaries.x = levelMapCenter.x - width / 2 - Singleton<GameConfig>.Instance.TileSize.Width * 2;
            _outerBoundaries.xMax = _maxOuterBoundaries.x = levelMapCenter.x + width / 2 + Singleton<GameConfig>.Instance.TileSize.Width * 2;
            _outerBoundaries.yMin = _minOuterBoundaries.y = levelMapCenter.y - height / 2 - innerOffsetY + Singleton<GameConfig>.Instance.TileSize.Height * 0.5f;
            _outerBoundaries.yMax = _maxOuterBoundaries.y = levelMapCenter.y + height / 2 + innerOffsetY + tilesY * Singleton<GameConfig>.Instance.TileSize.Height * 0.4f;

            // Half-height when fully zoomed in, i.e. the initial size divided by the maximum
            // zoom-in factor.
            _minCameraSize = _panAndZoom.InitialCamSize / _panAndZoom.MaxZoomInAmount;
            _innerMaxCameraSize = DetermineCameraSize(_innerBoundaries);
            _outerMaxCameraSize = DetermineCameraSize(_outerBoundaries);

            Debug.Log("MinCamSize: " + _innerMaxCameraSize.ToString() + ", MaxCamSize: " + _outerMaxCameraSize.ToString());
        }

        private void DetermineDepth() {
            float screenSizeAtMaxZoom = (_maxOuterBoundaries.y - _minInnerBoundaries.y) / 2;
            screenSizeAtMaxZoom = (_maxOuterBoundaries.x - _minInnerBoundaries.x) / _camera.aspect / 2;

            screenSizeAtMaxZoom = DetermineMaxSize();

            screenSizeAtMaxZoom = _outerMaxCameraSize.x;

            // Depth d for a half-height s solves s = -d × tan(fov/2). The far limit uses the
            // half-height that fits the outer area's width.
            MinCameraDistance = -_minCameraSize / Mathf.Tan(_camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            MaxCameraDistance = -screenSizeAtMaxZoom / Mathf.Tan(_camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            Debug.Log("ScreenSize: " + screenSizeAtMaxZoom + ", MinDepth: " + MinCameraDistance + ", MaxDepth: " + MaxCameraDistance);

            Vector3 size = _maxOuterBoundaries - _minInnerBoundaries;
            Debug.Log("MaxSize: " + size.x / _camera.aspect / 2 + ", " + size.y / 2);
        }

        /// <summary>
        /// Clamps the blend and records it for later re-blending.
        /// </summary>
        private void SetBoundaries(float distanceAlpha) {
            distanceAlpha = Mathf.Clamp(distanceAlpha, 0, 1);
            Rect newBoundaries = DetermineBoundaries(distanceAlpha);
            SetBoundaries(newBoundaries);
            _previousDistanceAlpha = distanceAlpha;
        }

        /// <summary>
        /// Writes the same values to the ProCamera2D numeric boundaries and to the local record.
        /// </summary>
        private void SetBoundaries(Rect boundaries) {
            _numericBoundaries.LeftBoundary = _currentBoundaries.xMin = boundaries.xMin;
            _numericBoundaries.RightBoundary = _currentBoundaries.xMax = boundaries.xMax;
            _numericBoundaries.BottomBoundary = _currentBoundaries.yMin = boundaries.yMin;
            _numericBoundaries.TopBoundary = _currentBoundaries.yMax = boundaries.yMax;
        }

        /// <summary>
        /// Linear blend from the inner area at 0 to the outer area at 1; e.g. inner xMin -1, outer
        /// xMin -5, alpha 0.5 gives -3.
        /// </summary>
        private Rect DetermineBoundaries(float distanceAlpha) {
            distanceAlpha = Mathf.Clamp(distanceAlpha, 0, 1);

            return new Rect {
                xMin = (_outerBoundaries.xMin - _innerBoundaries.xMin) * distanceAlpha + _innerBoundaries.xMin,
                yMin = (_outerBoundaries.yMin - _innerBoundaries.yMin) * distanceAlpha + _innerBoundaries.yMin,
                xMax = (_outerBoundaries.xMax - _innerBoundaries.xMax) * distanceAlpha + _innerBoundaries.xMax,
                yMax = (_outerBoundaries.yMax - _innerBoundaries.yMax) * distanceAlpha + _innerBoundaries.yMax
            };
        }

        private float DetermineMaxSize() {
            Vector3 worldSize = _maxOuterBoundaries - _minInnerBoundaries;

            if (_panAndZoom.ProCamera2D.ScreenSizeInWorldCoordinates.x * _camera.aspect * 2 > worldSize.x) {
                return worldSize.x / _camera.aspect / 2;
            }
            else if (_panAndZoom.ProCamera2D.ScreenSizeInWorldCoordinates.y * 2 > worldSize.y) {
                return worldSize.y / 2;
            }
            else {
                return _panAndZoom.ProCamera2D.ScreenSizeInWorldCoordinates.y;
            }
        }

        /// <summary>
        /// The width term divides by twice the aspect because the camera size is a half-height.
        /// </summary>
        private Vector2 DetermineCameraSize(Rect rect) {
            return new Vector2(rect.width / (_camera.aspect * 2), rect.height / 2);
        }

        #region EasyTouch
        /// <summary>
        /// Ignored over GUI elements or during a pinch; otherwise it starts tracking from the touch
        /// position.
        /// </summary>
        private void EasyTouch_On_SwipeStart(Gesture gesture) {
            if (SingletonBehaviour<GuiBehaviour>.Instance.IsMouseOverElement) {
                return;
            }
            if (_isPinching) {
                return;
            }

            _screenFactor = CalculateScreenFactor();

            _isSwiping = true;
            _dragStartPositionCamera = gesture.position;
        }

        private void EasyTouch_On_Swipe(Gesture gesture) {
            if (SingletonBehaviour<GuiBehaviour>.Instance.IsMouseOverElement) {
                return;
            }
            if (_isPinching || !_isSwiping) {
                return;
            }
            // Multi-finger drags and drags while a block is selected do not pan.
            if (gesture.touchCount > 1) {
                return;
            }
            if (GameField.Interaction.IsBlockSelected) {
                return;
            }

            Vector3 delta = (Vector3)gesture.position - _dragStartPositionCamera;
            _dragStartPositionCamera = gesture.position;
            delta.z = 0;

            delta.Scale(new Vector3(_screenFactor, _screenFactor, 0));

            // Negated so the content moves with the finger.
            _panAndZoom.PanBy(-delta);
        }

        private void EasyTouch_On_Pinch(Gesture gesture) {
            if (SingletonBehaviour<GuiBehaviour>.Instance.IsMouseOverElement) {
                return;
            }
            if (_followedObject != null) {
                return;
            }
            if (GameField.Interaction.IsBlockSelected) {
                return;
            }
            // Spreading the fingers gives a positive deltaPinch, which becomes a negative zoom
            // step; 2500 px of pinch gives one unit of zoom.
            float pinchDelta = (-gesture.deltaPinch) / 2500;

            Pinch(pinchDelta);
        }

        private void EasyTouch_On_PinchEnd(Gesture gesture) {
            _isPinching = false;
        }
        #endregion 



        #region Interaction Events

        private void Interaction_BlockDragStart(object sender, BlockDragEventArgs e) {
            _followedObject = e.Block.gameObject;
        }

        /// <summary>
        /// Ending or cancelling a drag stops edge scrolling and allows pinch zoom again.
        /// </summary>
        private void Interaction_BlockDragged(object sender, BlockDragEventArgs e) {
            _followedObject = null;
        }

        private void Interaction_BlockDragCancelled(object sender, BlockDragEventArgs e) {
            _followedObject = null;
        }

        #endregion
    }
}
