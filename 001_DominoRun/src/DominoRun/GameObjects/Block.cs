using System;
using DominoRun.Data;
using Taldaza;
using UnityEngine;

namespace DominoRun.GameObjects
{
    /// <summary>
    /// A domino block. It waits until a push or a hit sets it going (Active), topples towards its target tile and
    /// comes to rest (Resting). It turns over by itself; what it falls against it learns from the collisions the
    /// engine reports, and a block it hits starts toppling in turn. The subclasses change how it reacts.
    /// </summary>
    public class Block : PhysicsObject
    {
        private const float ToppleSpeed = 270f;
        private const float LeanAngle = 30f;
        private const float FallSpeed = 5f;
        private const float SleepDelay = 0.5f;

        private static int _blockCount;

        private BlockState _state;
        private bool _isSelected;
        private Direction _toppleDirection;
        private float _tilt;
        private float _stillTime;
        private bool _hasTargetContact;


        public event Action<Block, BlockState> StateChanged;
        public event Action<Block, bool> SelectionChanged;
        public event Action<Block, Direction> Pushed;


        public BlockType Type { get; protected set; }

        public BlockState State
        {
            get { return _state; }
            protected set
            {
                if (value != _state)
                {
                    _state = value;

                    if (StateChanged != null)
                    {
                        StateChanged(this, value);
                    }
                }
            }
        }

        public ToppleMode ToppleMode { get; protected set; }

        /// <summary>
        /// Gets the number of the block, counted over all blocks created.
        /// </summary>
        public int BlockIndex { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;

                    if (SelectionChanged != null)
                    {
                        SelectionChanged(this, value);
                    }
                }
            }
        }

        public bool IsSelectionRestricted { get; set; }

        /// <summary>
        /// Gets or sets the directions the player must not push the block in.
        /// </summary>
        public Direction ToppleRestrictions { get; set; }

        /// <summary>
        /// Gets whether the block stops a block falling against it.
        /// </summary>
        public bool IsBlocking { get; protected set; }

        public virtual bool IsSelectable
        {
            get { return !IsSelectionRestricted && State == BlockState.Waiting; }
        }

        /// <summary>
        /// Gets whether the level can be won although the block never toppled.
        /// </summary>
        public virtual bool IsSettledForWin
        {
            get { return false; }
        }

        public override bool CanBeDragged
        {
            get { return base.CanBeDragged && State == BlockState.Waiting; }
        }

        public override string PlaceSound
        {
            get { return SoundNames.PlaceBlock; }
        }

        protected Direction FallingDirection { get; set; }

        protected GameFieldTile TargetTile { get; set; }

        protected bool IsFallingLeft
        {
            get { return FallingDirection == Direction.Left; }
        }

        protected bool IsFallingRight
        {
            get { return FallingDirection == Direction.Right; }
        }

        protected bool IsUpsideDown { get; set; }

        protected bool FellFlat { get; set; }


        /// <summary>
        /// Pushes the block over, as the player does.
        /// </summary>
        public void Push(Direction direction)
        {
            if (Pushed != null)
            {
                Pushed(this, direction);
            }

            OnPush(direction);
        }

        /// <summary>
        /// Sets the block toppling in the direction; a block at rest stays where it is.
        /// </summary>
        public void ApplyToppleDirect(Direction direction)
        {
            if (State == BlockState.Resting)
            {
                return;
            }

            _toppleDirection = direction;
            Spin(direction);
            State = BlockState.Active;
        }

        public void Delete()
        {
            GameField.Blocks.Remove(this);
        }


        protected override void OnInit(string properties)
        {
            base.OnInit(properties);

            BlockIndex = ++_blockCount;

            SetType();
            State = BlockState.Waiting;
            ToppleMode = ToppleMode.Idle;

            MeshRenderer.sharedMaterial = Resources.Load("Themes/Theme 1/Blocks/Materials/Mobile/" + Type) as Material;

            Rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            SetupPhysics();
        }

        protected virtual void SetType()
        {
            Type = BlockType.Standard;
        }

        /// <summary>
        /// Stands the block upright on the tile; placed from another tile (dragged there) it has moved.
        /// </summary>
        protected override void OnPlace(GameFieldTile gameFieldTile)
        {
            if (GameFieldTile != null && GameFieldTile != gameFieldTile)
            {
                OnMoveTo(gameFieldTile);
                PlaySound(PlaceSound);
            }
            else
            {
                base.OnPlace(gameFieldTile);
            }

            transform.position = GameField.GetPositionForBlock(gameFieldTile.Index);
            transform.rotation = Quaternion.identity;
        }

        protected virtual void OnPush(Direction direction)
        {
            ApplyToppleDirect(direction);
        }

        /// <summary>
        /// A body touching the block higher than its lower part sets it toppling away from the body.
        /// </summary>
        protected virtual void OnCollisionEnter(Collision collision)
        {
            GameObject other = collision.collider.gameObject;

            if (other.tag == "PlatformTile")
            {
                return;
            }

            BaseGameFieldTileAttachment attachment = other.GetComponent<BaseGameFieldTileAttachment>();

            if (attachment != null && TargetTile != null && attachment.GameFieldTile == TargetTile)
            {
                _hasTargetContact = true;
            }

            if (State == BlockState.Waiting
                && collision.transform.position.y > (transform.position.y - (0.4f * Singleton<GameConfig>.Instance.BlockDimensions.y)))
            {
                PlaySound(SoundNames.BlockTouch);
                ApplyToppleDirect(collision.transform.position.x < transform.position.x ? Direction.Right : Direction.Left);
            }
        }

        protected virtual void FixedUpdate()
        {
            if (State == BlockState.Active && !IsDragged)
            {
                HandlePhysics();
            }
        }

        protected virtual void HandlePhysics()
        {
            switch (ToppleMode)
            {
                case ToppleMode.Idle:
                    HandleIdle();
                    break;
                case ToppleMode.Sidewards:
                    Topple();
                    HandleSidewards();
                    break;
                case ToppleMode.SidewardsRaiseUp:
                    RaiseUp();
                    break;
                case ToppleMode.Downwards:
                    HandleDownwards();
                    break;
                case ToppleMode.DownwardsFailure:
                    HandleDownwardsFailure();
                    break;
            }
        }

        protected virtual void HandleIdle()
        {
            if (_toppleDirection != Direction.None)
            {
                StartToppling(_toppleDirection);
            }
        }

        /// <summary>
        /// Finds the tile the block falls to: the next one if it has a platform (sidewards), else the first one
        /// with a platform below it (downwards); none means the block falls off the field.
        /// </summary>
        protected virtual ToppleMode UpdateTarget(Direction direction)
        {
            FallingDirection = direction;
            TargetTile = GameFieldTile.GetNeighbour(direction);

            if (TargetTile == null)
            {
                return ToppleMode.DownwardsFailure;
            }

            if (TargetTile.PlatformTile != null)
            {
                return ToppleMode.Sidewards;
            }

            do
            {
                TargetTile = TargetTile.GetNeighbour(Direction.Down);
            } while ((TargetTile != null) && (TargetTile.PlatformTile == null));

            return TargetTile != null ? ToppleMode.Downwards : ToppleMode.DownwardsFailure;
        }

        /// <summary>
        /// Finishes once the block lies flat, or leans at rest against what stands on the target tile.
        /// </summary>
        protected virtual void HandleSidewards()
        {
            if (FellFlat || Rigidbody.IsSleeping())
            {
                OnSidewardsFinished();
            }
        }

        protected virtual void OnSidewardsFinished()
        {
            PlayRestSound();

            State = BlockState.Resting;
            ToppleMode = ToppleMode.Finished;

            bool isStopped = !FellFlat && TargetTile != null && TargetTile.Blocks.IsAnyBlocking;
            GameField.IncreaseGameStatisticValue(isStopped ? StatisticType.BlocksStopped : StatisticType.BlocksToppledFlat);

            GameField.Logic.EvaluateBlockStates();
        }

        /// <summary>
        /// Falls down to the platform of the target tile. Landing on a block or special object destroys both.
        /// </summary>
        protected virtual void HandleDownwards()
        {
            Vector3 landing = GameField.GetPositionForBlock(TargetTile.Index);
            Vector3 position = transform.position;

            position.x = landing.x;
            position.y = Mathf.Max(landing.y, position.y - FallSpeed * Time.deltaTime);
            transform.position = position;
            transform.rotation = Quaternion.Euler(0f, 0f, IsFallingLeft ? 90f : -90f);

            if (position.y > landing.y)
            {
                return;
            }

            Block block = TargetTile.Blocks.FirstBlock;
            SpecialObject specialObject = TargetTile.SpecialObject;

            ToppleMode = ToppleMode.Finished;

            if (block != null || specialObject != null)
            {
                Remove();
                Delete();

                if (block != null)
                {
                    block.OnHitFromAbove();
                }
                else
                {
                    specialObject.OnHitFromAbove();
                }
            }
            else
            {
                MoveTo(TargetTile);
                Spin(Direction.None);
                PlayRestSound();

                State = BlockState.Resting;

                GameField.IncreaseGameStatisticValue(StatisticType.BlocksFellDown);
                PlaySound(SoundNames.BlockHitGround);
            }

            GameField.Logic.EvaluateBlockStates();
        }

        /// <summary>
        /// A block falling on this one from above destroys both and leaves rubble.
        /// </summary>
        protected virtual void OnHitFromAbove()
        {
            Remove();
            Delete();

            GameField.SpecialObjects.Add(SpecialObjectType.Rubble, GameFieldTile.Index, string.Empty);
            GameField.IncreaseGameStatisticValue(StatisticType.BlocksDestroyed, 2);
            PlaySound(SoundNames.Rubble);
            GameField.Logic.ReportError(LoseCauses.BlockDestroyed);
        }

        protected virtual void CreateExplosion()
        {
        }

        protected void PlayRestSound()
        {
            PlaySound(SoundNames.BlockRest);
        }


        /// <summary>
        /// Turns the block towards the falling direction, up to lying flat or to leaning against the target tile's
        /// block or special object. A leaning block keeps pressing until a while after it touched what it leans on
        /// and that came to rest, stopped it or stays; then it sleeps.
        /// </summary>
        private void Topple()
        {
            bool isLeaning = TargetTile != null && (TargetTile.Blocks.HasBlock || TargetTile.SpecialObject != null);
            float finalTilt = isLeaning ? LeanAngle : (TargetTile != null && TargetTile.PlatformTile != null ? 90f : 100f);

            _tilt = Mathf.Min(finalTilt, _tilt + ToppleSpeed * Time.deltaTime);
            transform.rotation = Quaternion.Euler(0f, 0f, (IsUpsideDown ? 180f : 0f) + (IsFallingLeft ? _tilt : -_tilt));

            if (_tilt < finalTilt)
            {
                return;
            }

            if (!isLeaning)
            {
                FellFlat = true;
                Spin(Direction.None);
            }
            else if (_hasTargetContact && IsTargetSettled())
            {
                _stillTime += Time.deltaTime;

                if (_stillTime >= SleepDelay)
                {
                    Spin(Direction.None);
                }
            }
        }

        /// <summary>
        /// Sets the body turning towards the direction, or still: a still body sleeps.
        /// </summary>
        private void Spin(Direction direction)
        {
            float speed = direction == Direction.Left ? ToppleSpeed : (direction == Direction.Right ? -ToppleSpeed : 0f);

            Rigidbody.angularVelocity = new Vector3(0f, 0f, speed * Mathf.Deg2Rad);
        }

        private bool IsTargetSettled()
        {
            GameFieldTileBlocks blocks = TargetTile.Blocks;

            return !blocks.HasBlock || blocks.HasAnyState(BlockState.Resting) || blocks.IsSettledForWin || blocks.IsAnyBlocking;
        }

        /// <summary>
        /// After tumbling onto the next tile the block topples on from there.
        /// </summary>
        private void RaiseUp()
        {
            Spin(FallingDirection);
            StartToppling(FallingDirection);
        }

        private void StartToppling(Direction direction)
        {
            _tilt = 0f;
            _stillTime = 0f;
            _hasTargetContact = false;
            FellFlat = false;

            ToppleMode = UpdateTarget(direction);
        }

        private void HandleDownwardsFailure()
        {
            ToppleMode = ToppleMode.Finished;

            Remove();
            Delete();

            GameField.IncreaseGameStatisticValue(StatisticType.BlocksLostInSpace);
            GameField.Logic.ReportError(LoseCauses.BlockLostInSpace);
        }
    }
}
