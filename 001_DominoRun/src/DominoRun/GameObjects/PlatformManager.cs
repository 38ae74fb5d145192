/*
 * Builds platform tile game objects through the same base manager as blocks, but with a single
 * tile type, no Rigidbody and the PlatformTile tag on each object. Create scales the platform
 * dimensions by the size factor before building the mesh box.
 */
namespace DominoRun.GameObjects
{
    using DominoRun.Data;
    using Taldaza;
    using UnityEngine;

    /// <summary>
    /// Represents the platform manager.
    /// </summary>
    public class PlatformManager : BaseGameObjectManager<PlatformTile, PlatformTileType>
    {
        public PlatformManager(GameField gameField)
            : base(gameField)
        {
        }

        protected override string RootObjectName
        {
            get { return "Platforms"; }
        }

        public PlatformTile Add(PlatformTileData platformTileData)
        {
            // The tile data is not asked for a type: every tile is created as Standard.
            return Add(PlatformTileType.Standard, platformTileData.GetIndex());
        }

        protected override void RegisterTypes()
        {
            RegisterType(PlatformTileType.Standard, typeof(PlatformTile));
        }

        protected override PlatformTile Create(System.Type type)
        {
            GameConfig gameConfig = Singleton<GameConfig>.Instance;
            Vector3 dimensions = gameConfig.PlatformDimensions * gameConfig.SizeFactor;

            GameObject gameObject = CreateBox(type.Name, MeshCreator.CreatePlatform(dimensions), dimensions);
            gameObject.tag = "PlatformTile";

            return gameObject.AddComponent(type) as PlatformTile;
        }
    }
}
