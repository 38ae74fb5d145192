/*
 * Mirrors the game field's highlight events onto a canvas. For a registered type, a show event
 * creates a highlight object by reflection and places its controls on the canvas. A hide event
 * removes the highlight with the same type and attached object. Update forwards frame time to
 * every live highlight, and with a null canvas the manager neither subscribes nor changes
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DominoRun.Data;
using DominoRun.GameObjects;
using Noesis;

namespace DominoRun.Gui.Game {
    public class HighlightManager {
        BaseGameViewModel _gameViewModel;
        GameField _gameField;

        /// <summary>
        /// Maps each handled highlight type to the class instantiated for it; events of
        /// unregistered types are ignored.
        /// </summary>
        Dictionary<HighlightType, Type> _registeredHighlights = new Dictionary<HighlightType, Type>();

        /// <summary>
        /// Live highlights; Add and Remove keep this list in step with the controls each one placed
        /// on the canvas.
        /// </summary>
        List<BaseHighlight> _highlights = new List<BaseHighlight>();

        Canvas _parentCanvas;

        public HighlightManager(BaseGameViewModel gameViewModel, GameField gameField, Canvas canvas) {
            _gameViewModel = gameViewModel;
            _gameField = gameField;
            _parentCanvas = canvas;

            // Without a canvas no event subscription or type registration happens, so the manager
            // stays inert.
            if (canvas == null) {
                return;
            }

            _gameField.Highlighting.HighlightChanged += Highlighting_HighlightChanged;

            RegisterType(HighlightType.BlockPickupHint, typeof (PickupBlockHighlight));
            RegisterType(HighlightType.BlockDropHint, typeof (DropBlockHighlight));
            RegisterType(HighlightType.BlockSelectionHint, typeof (SelectBlockHighlight));
            RegisterType(HighlightType.BlockToppleHint, typeof (ToppleBlockHighlight));
        }

        public void Update(float deltaTime) {
            // update each highlight object
            foreach (BaseHighlight highlight in _highlights) {
                highlight.Update(deltaTime);
            }
        }

        /// <summary>
        /// Adds the given highlight to the canvas.
        /// </summary>
        /// <param name="highlight">Highlight.</param>
        public void Add(BaseHighlight highlight) {
            if (_parentCanvas == null) {
                return;
            }

            foreach (var contentControl in highlight.ContentControlList) {
                _parentCanvas.Children.Add(contentControl);
            }

            _highlights.Add(highlight);
        }

        public void Remove(HighlightType highlightType, GameObjectBehaviour attachedGameObject) {
            if (_parentCanvas == null) {
                return;
            }

            // Removes at most one highlight, the first one with the same type and attached object.
            BaseHighlight highlightToRemove = _highlights.FirstOrDefault(h => h.HighlightType == highlightType 
                && h.AttachedGameObject == attachedGameObject);

            if (highlightToRemove != null) {
                foreach (var contentControl in highlightToRemove.ContentControlList) {
                    _parentCanvas.Children.Remove(contentControl);
                }

                _highlights.Remove(highlightToRemove);
            }
        }

        public void Clear() {
            if (_parentCanvas == null) {
                return;
            }

            // Removes every child of the canvas, not only the controls this manager added.
            _parentCanvas.Children.Clear();
            _highlights.Clear();
        }

        public ControlTemplate FindControlTemplate(string templateName) {
			return _gameViewModel.TryFindResource(templateName) as ControlTemplate;
		}

        void RegisterType(HighlightType highlightType, Type type) {
            _registeredHighlights.Add(highlightType, type);
        }

        /// <summary>
        /// The registered type needs a constructor taking the manager, the attached object and the
        /// canvas, or Activator throws; Init then receives the same object and canvas.
        /// </summary>
        BaseHighlight Create(HighlightType highlightType, GameObjectBehaviour attachedGameObject) {
            Type type;
            if (!_registeredHighlights.TryGetValue(highlightType, out type)) {
                throw new KeyNotFoundException("Creating highlight " + highlightType
                    + " failed as it is not a registered type.");
            }

            BaseHighlight instance = Activator.CreateInstance(type, this, attachedGameObject, _parentCanvas) as BaseHighlight;
            instance.Init(attachedGameObject, _parentCanvas);
            return instance;
        }

        void Highlighting_HighlightChanged(object sender, HighlightChangedEventArgs e) {
            if (!_registeredHighlights.ContainsKey(e.HighlightType)) {
                return;
            }

            if (e.ShowHighlight) {
                BaseHighlight newHighlight = null;
                // only the platform highlight can send null as a game object in the event data
                if (e.HighlightType == HighlightType.BlockDropHint) {
                    newHighlight = Create(e.HighlightType, e.Platform);
                }
                else {
                    newHighlight = Create(e.HighlightType, e.Block);
                }

                Add(newHighlight);
            }
            else {
                // only the platform highlight can send null as a game object in the event data
                if (e.HighlightType == HighlightType.BlockDropHint) {
                    Remove(e.HighlightType, e.Platform);
                }
                else {
                    Remove(e.HighlightType, e.Block);
                }
            }
        }
    }
}
