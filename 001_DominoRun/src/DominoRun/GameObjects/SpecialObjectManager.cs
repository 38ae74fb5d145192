/*
 * Builds the special objects placed on the game field: it maps each SpecialObjectType to its
 * component class, and Create turns a requested class into a scene object carrying that component.
 * Saved object records go through Add, which converts them into a type, a tile index and a
 * property string for the base class's Add.
 */
namespace DominoRun.GameObjects
{
    using DominoRun.Data;
    using Taldaza;
    using System;
    using UnityEngine;

    /// <summary>
    /// Represents the special object manager.
    /// </summary>
    public class SpecialObjectManager : BaseGameObjectManager<SpecialObject, SpecialObjectType>
    {
        public SpecialObjectManager(GameField gameField)
            : base(gameField)
        {
        }

        protected override string RootObjectName
        {
            get { return "SpecialObjects"; }
        }

        public SpecialObject Add(SpecialObjectData specialObjectData)
        {
            // The record stores its type as a number, so it is cast to the enum here.
            return Add((SpecialObjectType)specialObjectData.Type, specialObjectData.GetIndex(), specialObjectData.Properties);
        }

        protected override void RegisterTypes()
        {
            RegisterType(SpecialObjectType.RemotePusher, typeof(RemotePusher));
            RegisterType(SpecialObjectType.Rubble, typeof(Rubble));
        }

        protected override SpecialObject Create(Type type)
        {
            GameConfig gameConfig = Singleton<GameConfig>.Instance;

            GameObject gameObject;
            // Only RemotePusher comes from a prefab; any other registered type, such as Rubble,
            // starts as an empty object.
            if (type == typeof(RemotePusher))
            {
                UnityEngine.Object prefab = Resources.Load("Prefabs/RemotePusher");
                gameObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
            }
            else
            {
                gameObject = new GameObject();
            }

            gameObject.name = type.Name;
            // The scale is multiplied rather than set, so a prefab's own scale is kept; with scale
            // 1 and SizeFactor 0.5 the object ends at 0.5.
            gameObject.transform.localScale = gameObject.transform.localScale * gameConfig.SizeFactor;

            gameObject.AddComponent<Rigidbody>();
            // A kinematic body is not moved by forces or collisions, only by its transform.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;

            return gameObject.AddComponent(type) as SpecialObject;
        }
    }
}
