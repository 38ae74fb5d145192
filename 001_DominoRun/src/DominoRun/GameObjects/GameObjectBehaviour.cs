/*
 * Base for field objects: it caches the Collider and MeshRenderer of the same game object during
 * OnAwake. It also offers a platforms-changed notification that subclasses handle by overriding
 * OnNotifyPlatformsChanged, which does nothing by default.
 */
using UnityEngine;

namespace DominoRun.GameObjects
{
    public abstract class GameObjectBehaviour : BaseGameFieldTileAttachment
    {
        public Collider Collider { get; private set; }

        public MeshRenderer MeshRenderer { get; private set; }

        public void NotifyPlatformsChanged()
        {
            OnNotifyPlatformsChanged();
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            Collider = GetComponent<Collider>();
            MeshRenderer = GetComponent<MeshRenderer>();
        }

        protected virtual void OnNotifyPlatformsChanged()
        {
        }
    }
}
