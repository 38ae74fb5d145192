/*
 * Draws one flat background cube under each tile of the game field, all built under the single
 * type key 0. Show adds a background for every tile returned by GetTiles, and Hide removes them
 * through the base Clear. The constructor subscribes to the field's SizeChanged event, and in the
 * level editor only the handler rebuilds every background to fit the new size; for other field
 * types it returns at once.
 */
namespace DominoRun.GameObjects
{
    using DominoRun.Data;
    using Taldaza;
    using UnityEngine;
    using UnityEngine.Rendering;

    /// <summary>
    /// Represents the background tile manager.
    /// </summary>
    public class TileBackgroundManager : BaseGameObjectManager<TileBackground, int>
    {
        public TileBackgroundManager(GameField gameField)
            : base(gameField)
        {
            // The subscription is made once, when the manager is built, so every later size change
            // reaches the handler.
            this.GameField.SizeChanged += GameField_SizeChanged;
        }

        protected override string RootObjectName
        {
            get
            {
                return "TileBackgrounds";
            }
        }

        public void Show()
        {
            foreach (GameFieldTile tile in this.GameField.GetTiles())
            {
                Add(tile);
            }
        }

        public void Hide()
        {
            Clear();
        }

        public TileBackground Add(GameFieldTile gameFieldTile)
        {
            // Key 0 is the only type registered in RegisterTypes.
            return Add(0, gameFieldTile.Index);
        }

        protected override void RegisterTypes()
        {
            RegisterType(0, typeof(TileBackground));
        }

        protected override TileBackground Create(System.Type type)
        {
            GameConfig gameConfig = Singleton<GameConfig>.Instance;

            GameObject gameObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
            gameObject.name = type.Name;
            // Parenting under Root groups all backgrounds beneath a single scene object.
            gameObject.transform.parent = this.Root.transform;
            // The scale is set outright from the config, not multiplied by SizeFactor.
            gameObject.transform.localScale = gameConfig.TileBackgroundDimensions;

            // Set renderer properties.
            Renderer renderer = gameObject.GetComponent<Renderer>();
            // Shadows, light probes and reflection probes are all switched off for the background
            // cubes.
            renderer.shadowCastingMode = ShadowCastingMode.Off;
            renderer.receiveShadows = false;
            renderer.useLightProbes = false;
            renderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
            renderer.sortingOrder = 100;
            // The shared material is assigned, so every background uses the same material rather
            // than its own copy.
            renderer.sharedMaterial = Resources.Load("Themes/Theme 1/Other/Materials/Mobile/TileBackground") as Material;

            return gameObject.AddComponent(type) as TileBackground;
        }

        private void GameField_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.GameField.Type != GameFieldType.LevelEditor)
            {
                return;
            }

            // Hide runs first so the backgrounds of the old size are removed before Show adds one
            // per tile of the new size.
            Hide();
            Show();
        }
    }

}
