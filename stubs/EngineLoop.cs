// Stand-in for the Unity engine's player loop and scene loading (UnityEngine.SceneManagement), for
// example/ and tests: a frame calls Start once and then Update on the active behaviours, carries out the
// deferred destroys and lays out the UI. Lifecycle methods are private in the scripts, so they are
// called by name, as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float frameTime = 1f / 30;

        // Builds the scene; what SceneManager.LoadScene loads.
        public static Action scene;

        internal static List<Object> pendingDestroy = new List<Object>();
        static bool _loadPending;

        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
                    Call(behaviour, "Update");
            }
            foreach (Object obj in pendingDestroy.ToArray())
                Object.DestroyImmediate(obj);
            pendingDestroy.Clear();
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour is VerticalLayoutGroup)
                    ((VerticalLayoutGroup)behaviour).SetLayoutVertical();
            }
            if (_loadPending)
            {
                _loadPending = false;
                UnloadScene();
                scene();
            }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
                RunFrame();
        }

        // Destroys every object but the DontDestroyOnLoad ones.
        public static void UnloadScene()
        {
            pendingDestroy.Clear();
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (go.transform.parent == null && !go.dontDestroyOnLoad)
                    Object.DestroyImmediate(go);
            }
        }

        internal static void LoadScene()
        {
            _loadPending = true;
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour)
                        list.Add((MonoBehaviour)component);
                }
            }
            return list;
        }

        internal static void Awake(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void Call(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is loaded at the end of the frame, as in the engine.
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.LoadScene();
        }
    }
}
