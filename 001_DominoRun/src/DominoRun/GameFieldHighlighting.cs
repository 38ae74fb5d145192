/*
 * Sends highlight requests for tiles, platforms and blocks to visual highlight handlers, and
 * announces every request through HighlightChanged. Handlers are registered per highlight type.
 * ShowHighlight by tile index calls the matching handler if one exists and then raises the event
 * with the tile's platform and first block. Selection changes from the game field interaction
 * arrive as requests for the selection and topple-hint types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DominoRun.Data;
using DominoRun.GameObjects;
using DominoRun.Gamefield.Highlights;
using Taldaza;
using Taldaza.Unity;
using UnityEngine;
using Index = DominoRun.Data.Index;

namespace DominoRun {
    public class GameFieldHighlighting : BaseGameFieldExtension {
        #region Fields

        /// <summary>
        /// One handler per type; a type without an entry only raises the event.
        /// </summary>
        private readonly Dictionary<HighlightType, IHighlight> _highlights = new Dictionary<HighlightType, IHighlight>();

        #endregion Fields

        #region Constructors

        public GameFieldHighlighting(GameField gameField) : base(gameField) {
            gameField.Interaction.BlockSelectionChanged += Interaction_BlockSelectionChanged;

            // Only the drop hint and the block preview have handlers here.
            _highlights.Add(HighlightType.BlockDropHint, new SolutionBlockDropHighlight(this.GameField));
            _highlights.Add(HighlightType.BlockPreview, new BlockPreview(this.GameField));
        }

        #endregion Constructors

        #region Events

        public event EventHandler<HighlightChangedEventArgs> HighlightChanged;

        #endregion Events

        #region Properties

        public GameObject SolutionBlockPreview {
            get;
            private set;
        }

        #endregion Properties

        #region Methods

        public void ShowHighlight(Index tileIndex, HighlightType highlightType, bool showHighlight) {
            // A missing tile leaves the platform and block null, but the handler and the event
            // still run.
            GameFieldTile tile = GameField.GetTile(tileIndex);

            PlatformTile platform = tile?.PlatformTile;
            Block block = tile?.Blocks.FirstBlock;

            IHighlight highlight = null;

            if (_highlights.TryGetValue(highlightType, out highlight)) {
                highlight.Show(tileIndex, showHighlight);
            }

            RaiseHighlightChanged(tileIndex, platform, block, highlightType, showHighlight);
        }

        /// <summary>
        /// This overload and the block one only raise the event; no registered handler is called.
        /// </summary>
        public void ShowHighlight(PlatformTile platform, HighlightType highlightType, bool showHighlight) {
            RaiseHighlightChanged(platform.Index, platform, null, highlightType, showHighlight);
        }

        public void ShowHighlight(Block block, HighlightType highlightType, bool showHighlight) {
            RaiseHighlightChanged(block.Index, null, block, highlightType, showHighlight);
        }

        public void Hide(HighlightType highlightType) {
            IHighlight highlight = null;

            if (_highlights.TryGetValue(highlightType, out highlight)) {
                highlight.Hide();
            }
        }

        /// <summary>
        /// Resets every registered handler; subscribers to HighlightChanged are not notified.
        /// </summary>
        public void Reset() {
            foreach (IHighlight highlight in _highlights.Values) {
                highlight.Reset();
            }
        }

        #endregion Methods

        #region Others

        private void RaiseHighlightChanged(Index tileIndex, PlatformTile platform, Block block, HighlightType highlightType, bool showHighlight) {
            // Nothing happens when there are no subscribers.
            if (HighlightChanged != null) {
                HighlightChanged(this, new HighlightChangedEventArgs(tileIndex, platform, block, highlightType, showHighlight));
            }
        }

        /// <summary>
        /// Selecting or deselecting turns the selection highlight and the topple hint on or off
        /// together, at the block's tile.
        /// </summary>
        private void Interaction_BlockSelectionChanged(object sender, BlockSelectionChangedEventArgs e) {
            ShowHighlight(e.TileIndex, HighlightType.BlockSelection, e.IsSelected);
            ShowHighlight(e.TileIndex, HighlightType.BlockToppleHint, e.IsSelected);
        }

        #endregion Others
    }
}
