// The host's side of the Unity engine stand-in (not part of the engine's API): the program that
// plays the engine's part runs frames, reports contacts, holds keys and starts anew (Reset) through
// it. It keeps the scene's objects, behaviours and coroutines and sends the engine's messages to them.
// Frame order: Start for new behaviours, FixedUpdate, Update, coroutines, LateUpdate, then the
// objects destroyed during the frame go, and Time moves on by one frame (1/60 s times timeScale).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Coroutines not yet ended (a coroutine that loops for ever always counts).</summary>
        public static int CoroutineCount { get { return coroutines.Count; } }

        public static void RunFrame()
        {
            StartNewBehaviours();
            // FixedUpdate is sent once per frame in this stub; Unity runs it as often as its fixed
            // timestep fits the elapsed time, which can be zero or several times.
            SendToAll("FixedUpdate");
            SendToAll("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.startFrame != Time.frameCount && coroutines.Contains(coroutine)) StepCoroutine(coroutine);
            }
            SendToAll("LateUpdate");
            DestroyQueued();
            Input.EndFrame();
            Time.EndFrame();
        }

        /// <summary>Keys held down together during the next frame.</summary>
        public static void HoldKeys(params KeyCode[] keys) { Input.held.UnionWith(keys); }

        /// <summary>Sends OnCollisionEnter to both objects, each told about the other.</summary>
        public static void ReportContact(GameObject a, GameObject b) { Contact(a, b, "OnCollisionEnter"); }

        /// <summary>Sends OnCollisionExit to both objects, each told about the other.</summary>
        public static void ReportContactEnd(GameObject a, GameObject b) { Contact(a, b, "OnCollisionExit"); }

        private static void Contact(GameObject a, GameObject b, string message)
        {
            foreach (MonoBehaviour behaviour in a.GetComponents<MonoBehaviour>()) Send(behaviour, message, new Collision(b));
            foreach (MonoBehaviour behaviour in b.GetComponents<MonoBehaviour>()) Send(behaviour, message, new Collision(a));
        }

        /// <summary>Destroys every GameObject and clears the engine's static state, for a new start.</summary>
        public static void Reset()
        {
            destroyQueue.AddRange(gameObjects.FindAll(g => (object)g.transform.parent == null));
            DestroyQueued();
            gameObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            QuitRequested = false;
            PlayerPrefs.Unload();
            Input.Reset();
            Time.Reset();
            QualitySettings.Reset();
            EasyTouch.RemoveAllHandlers();
        }

        internal static void Added(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            if (behaviour.gameObject.activeInHierarchy) Awaken(behaviour);
        }

        /// <summary>Awake for the behaviours an inactive object got, once it is active.</summary>
        internal static void Activated(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy) Awaken(behaviour);
            }
        }

        private static void Awaken(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Send(behaviour, "Awake", null);
        }

        internal static void StepCoroutine(Coroutine coroutine)
        {
            MonoBehaviour owner = coroutine.owner;
            bool alive;
            try
            {
                alive = !owner.isDestroyed && owner.gameObject.activeInHierarchy && coroutine.Step();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                alive = false;
            }
            if (!alive) StopCoroutines(c => c == coroutine);
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine coroutine in coroutines.FindAll(match)) coroutine.done = true;
            coroutines.RemoveAll(match);
        }

        private static void StartNewBehaviours()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour behaviour in behaviours.ToArray())
                {
                    if (!behaviour.started && !behaviour.isDestroyed && behaviour.isActiveAndEnabled)
                    {
                        behaviour.started = true;
                        any = true;
                        Send(behaviour, "Start", null);
                    }
                }
            }
        }

        private static void SendToAll(string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && !behaviour.isDestroyed && behaviour.isActiveAndEnabled) Send(behaviour, message, null);
            }
        }

        // Calls the method of that name (public or not, declared on the type or a base) if it exists.
        private static void Send(MonoBehaviour behaviour, string message, object argument)
        {
            Type type = behaviour.GetType();
            (Type, string) key = (type, message);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                // Only a method taking the argument is found, so a parameterless OnCollisionEnter
                // or OnCollisionExit gets no call in this stub, whereas Unity also calls those
                // forms.
                Type[] parameters = argument == null ? Type.EmptyTypes : new[] { argument.GetType() };
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                }
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in queued) DestroyNow(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed) return;
            GameObject gameObject = obj as GameObject;
            Component component = obj as Component;
            if ((object)gameObject != null)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(gameObject, tree);
                foreach (GameObject g in tree)
                {
                    // Every behaviour in the tree gets OnDestroy in this stub, even one never
                    // awoken; Unity sends OnDestroy only to objects that have been active.
                    foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnDestroy", null);
                }
                foreach (GameObject g in tree)
                {
                    g.isDestroyed = true;
                    foreach (Component c in g.components) Forget(c);
                    gameObjects.Remove(g);
                }
                gameObject.transform.SetParentOnly(null);
            }
            else if ((object)component != null && !(component is Transform))
            {
                if (component is MonoBehaviour) Send((MonoBehaviour)component, "OnDestroy", null);
                Forget(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                // A Transform is only marked destroyed in this stub; Unity refuses to destroy a
                // Transform and logs an error instead.
                obj.isDestroyed = true;
            }
        }

        private static void CollectTree(GameObject gameObject, List<GameObject> tree)
        {
            tree.Add(gameObject);
            foreach (Transform child in gameObject.transform.children) CollectTree(child.gameObject, tree);
        }

        private static void Forget(Component component)
        {
            component.isDestroyed = true;
            MonoBehaviour behaviour = component as MonoBehaviour;
            if ((object)behaviour != null)
            {
                behaviours.Remove(behaviour);
                StopCoroutines(c => ReferenceEquals(c.owner, behaviour));
            }
        }
    }
}
