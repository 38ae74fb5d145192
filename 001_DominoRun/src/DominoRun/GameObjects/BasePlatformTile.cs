/*
 * Sets up platform tiles: on init each is made static, its renderer stops casting shadows and
 * using reflection and light probes, and a shared material named after the subclass's Type is
 * applied. When placed, the tile moves to the field position of its tile's index.
 */
using DominoRun.Data;
using UnityEngine;

namespace DominoRun.GameObjects
{
    public abstract class BasePlatformTile : GameObjectBehaviour
    {
        public override string PlaceSound
        {
            get { return SoundNames.PlacePlatform; }
        }

        public abstract PlatformTileType Type { get; }

        protected override void OnInit(string properties)
        {
            base.OnInit(properties);

            gameObject.isStatic = true;
            InitAppearance();
        }

        protected virtual void InitAppearance()
        {
            MeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            MeshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
            MeshRenderer.useLightProbes = false;

            // The enum name of Type completes the resource path, so every platform tile type needs
            // a material asset with exactly that name.
            var material = Resources.Load("Themes/Theme 1/Platforms/Materials/Mobile/" + Type) as Material;
            SetMaterial(material);
        }

        protected void SetMaterial(Material material)
        {
            MeshRenderer.sharedMaterial = material;
        }

        protected override void OnPlace(GameFieldTile gameFieldTile)
        {
            base.OnPlace(gameFieldTile);

            transform.position = GameField.GetPosition(gameFieldTile.Index);
        }
    }
}
