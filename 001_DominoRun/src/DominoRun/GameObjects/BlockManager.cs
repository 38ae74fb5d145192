/*
 * Builds block game objects for each block type and holds per-block restriction state for
 * dragging, selecting and toppling. The three Restrict methods share one private Restrict helper
 * and differ only in the lambda that writes the block's flag. That way the choice of blocks (all,
 * the indexed one, or all but it) is made in one place. SelectBlock looks up the tile and hands
 * its first block to the game field's interaction. Create builds the mesh box, adds a Rigidbody
 * and then the component class registered for the type.
 */
namespace DominoRun.GameObjects
{
    using System;
    using DominoRun.Data;
    using Taldaza;
    using UnityEngine;
    using Index = DominoRun.Data.Index;

    /// <summary>
    /// Represents the block manager. Besides creating the blocks it keeps the restrictions a tutorial or level
    /// solution puts on dragging, selecting and toppling them.
    /// </summary>
    public class BlockManager : BaseGameObjectManager<Block, BlockType>
    {
        public BlockManager(GameField gameField)
            : base(gameField)
        {
        }

        protected override string RootObjectName
        {
            get { return "Blocks"; }
        }

        public Block Add(BlockData blockData)
        {
            // The data's Type number is cast to BlockType as it stands, so it picks whichever enum
            // value has that number.
            return Add((BlockType)blockData.Type, blockData.GetIndex());
        }

        public void RestrictDrag(Index index, RestrictionSelection restrictionSelection)
        {
            Restrict(index, restrictionSelection, (block, isRestricted) => block.IsDragRestricted = isRestricted);
        }

        public void RestrictSelection(Index index, RestrictionSelection restrictionSelection)
        {
            Restrict(index, restrictionSelection, (block, isRestricted) => block.IsSelectionRestricted = isRestricted);
        }

        public void RestrictTopple(Index index, RestrictionSelection restrictionSelection, Direction direction)
        {
            // Only the given direction bit changes: restricting sets it and freeing clears it, so
            // restrictions on other directions from earlier calls stay.
            Restrict(index, restrictionSelection, (block, isRestricted) =>
                block.ToppleRestrictions = isRestricted ? block.ToppleRestrictions.Set(direction) : block.ToppleRestrictions.Unset(direction));
        }

        /// <summary>
        /// Resets every block to freely draggable, selectable and topplable, whatever selections
        /// earlier Restrict calls used.
        /// </summary>
        public void ClearAllRestrictions()
        {
            foreach (Block block in this.Items)
            {
                block.IsDragRestricted = false;
                block.IsSelectionRestricted = false;
                block.ToppleRestrictions = Direction.None;
            }
        }

        /// <summary>
        /// Selects or deselects the block on the tile the way a tap does, so that a swipe can push it.
        /// </summary>
        public void SelectBlock(Index index, bool isSelected)
        {
            GameFieldTile tile = this.GameField.GetTile(index);

            // No tile at the index, or a tile without a block, makes the call do nothing.
            if (tile == null || !tile.Blocks.HasBlock)
            {
                return;
            }

            if (isSelected)
            {
                // The tile's FirstBlock is the one passed on; any other block on the tile is not
                // touched.
                this.GameField.Interaction.Select(tile.Blocks.FirstBlock);
            }
            else
            {
                this.GameField.Interaction.Deselect(tile.Blocks.FirstBlock);
            }
        }

        /// <summary>
        /// Each BlockType value listed here maps to the component class that Create adds, so a new
        /// block type needs its own line.
        /// </summary>
        protected override void RegisterTypes()
        {
            RegisterType(BlockType.Standard, typeof(Block));
            RegisterType(BlockType.Delayer, typeof(Delayer));
            RegisterType(BlockType.Stopper, typeof(Stopper));
            RegisterType(BlockType.Exploder, typeof(Exploder));
            RegisterType(BlockType.Finisher, typeof(Finisher));
            RegisterType(BlockType.Splitter, typeof(Splitter));
            RegisterType(BlockType.Vanisher, typeof(Vanisher));
            RegisterType(BlockType.Tumbler, typeof(Tumbler));
            RegisterType(BlockType.Filler, typeof(Filler));
        }

        /// <summary>
        /// The rigidbody and the collider come first: the block caches them when it wakes.
        /// </summary>
        protected override Block Create(Type type)
        {
            GameConfig gameConfig = Singleton<GameConfig>.Instance;
            // Example: block dimensions (1, 2, 0.5) with a SizeFactor of 2 give a box of (2, 4,
            // 1).
            Vector3 dimensions = gameConfig.BlockDimensions * gameConfig.SizeFactor;

            GameObject gameObject = CreateBox(type.Name, MeshCreator.CreateBlock(dimensions), dimensions);
            gameObject.AddComponent<Rigidbody>();

            return gameObject.AddComponent(type) as Block;
        }

        /// <summary>
        /// Applies a restriction to the blocks the selection names: all of them, the one on the tile with the
        /// index, or all but that one (which keeps its state).
        /// </summary>
        private void Restrict(Index index, RestrictionSelection restrictionSelection, Action<Block, bool> apply)
        {
            GameFieldTile tile = this.GameField.GetTile(index);
            // With no tile at the index no block matches, so the This selections change no block
            // and the AllBut selections change all of them.
            Block indexedBlock = tile != null ? tile.Blocks.FirstBlock : null;

            foreach (Block block in this.Items)
            {
                // Blocks are compared by reference with the tile's first block.
                bool isIndexed = block == indexedBlock;

                switch (restrictionSelection)
                {
                    case RestrictionSelection.FreeAll:
                    case RestrictionSelection.RestrictAll:
                        // The paired value decides the flag: RestrictAll gives true and FreeAll
                        // gives false; the other pairs follow the same rule.
                        apply(block, restrictionSelection == RestrictionSelection.RestrictAll);
                        break;
                    case RestrictionSelection.FreeThis:
                    case RestrictionSelection.RestrictThis:
                        if (isIndexed)
                        {
                            apply(block, restrictionSelection == RestrictionSelection.RestrictThis);
                        }
                        break;
                    case RestrictionSelection.FreeAllBut:
                    case RestrictionSelection.RestrictAllBut:
                        if (!isIndexed)
                        {
                            apply(block, restrictionSelection == RestrictionSelection.RestrictAllBut);
                        }
                        break;
                }
            }
        }
    }
}
