namespace DominoRun.GameObjects
{
    using DominoRun.Data;
    using UnityEngine;

    /// <summary>
    /// Represents the base game field tile attachment class.
    /// </summary>
    public abstract class BaseGameFieldTileAttachment : MonoBehaviour
    {
        private GameFieldTile _gameFieldTile;

        /// <summary>
        /// Gets the game field.
        /// </summary>
        public GameField GameField { get; protected set; }

        /// <summary>
        /// Gets or sets the game field tile.
        /// </summary>
        public GameFieldTile GameFieldTile
        {
            get
            {
                return _gameFieldTile;
            }

            set
            {
                if (value != _gameFieldTile)
                {
                    _gameFieldTile = value;
                    OnGameFieldTileChanged(value);
                }
            }
        }

        /// <summary>
        /// Gets the index of the game field tile.
        /// </summary>
        public Index Index
        {
            get
            {
                return this.GameFieldTile != null ? this.GameFieldTile.Index : Index.Zero;
            }
        }

        /// <summary>
        /// Gets the place sound.
        /// </summary>
        public virtual string PlaceSound
        {
            get
            {
                return null;
            }
        }

        public void Init(GameField gameField, string properties)
        {
            this.GameField = gameField;
            OnInit(properties);
        }

        /// <summary>
        /// Places this game field tile attachemnt on the tile with the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void Place(Index index)
        {
            Place(this.GameField.GetTile(index));
        }

        /// <summary>
        /// Places this game field tile attachemnt on the specified tile.
        /// </summary>
        /// <param name="tile">The game field tile.</param>
        public void Place(GameFieldTile tile)
        {
            if (tile != null)
            {
                OnPlace(tile);
            }
        }

        /// <summary>
        /// Removes this game field attachment from the game field.
        /// </summary>
        public void Remove()
        {
            OnRemove();
        }

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnInit(string properties)
        {
        }

        protected virtual void OnPlace(GameFieldTile gameFieldTile)
        {
            if (this.GameFieldTile != null)
            {
                this.GameFieldTile.RemoveFromTile(this);
            }

            gameFieldTile.Set(this);

            this.GameFieldTile = gameFieldTile;

            if (!string.IsNullOrEmpty(PlaceSound))
            {
                PlaySound(PlaceSound);
            }
        }

        protected virtual void OnRemove()
        {
            if (this.GameFieldTile != null)
            {
                this.GameFieldTile.Remove(this);
            }
        }

        protected virtual void OnGameFieldTileChanged(GameFieldTile gameFieldTile)
        {
        }

        protected void PlaySound(string soundName)
        {
            this.GameField.PlaySound(soundName);
        }

        private void Awake()
        {
            OnAwake();
        }
    }
}
