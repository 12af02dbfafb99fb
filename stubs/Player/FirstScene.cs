// The start's stand-in for the game's first scene: its root objects, the game's singletons that
// set Instance in Awake. Everything else they hold comes from the engine stand-in's scene rules.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class FirstScene
    {
        public static readonly string[] Roots =
        {
            "RestEvents", "RegistrationEvents", "NameLogoEvents", "MapEvents", "EconomyEvents", "RestController",
            "EconomyController", "SocialController", "TutorialController", "AudioManager", "LocalizationController",
            "LoadingAssetBundleController", "InternetConnectionChecker", "AppsFlyerController", "PushController",
            "SocialBuildingResources", "GraphChart3DController", "ScreenController",
        };

        /// <summary>Toasts shown since the last time they were taken.</summary>
        public static readonly List<string> Toasts = new List<string>();

        public static void Load()
        {
            Engine.Reset();
            Toasts.Clear();
            AudioSource.Heard.Clear();
            foreach (var name in Roots)
            {
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
                if (type == null) { Debug.LogWarning("scene: no class " + name); continue; }
                new GameObject(name).AddComponent(type);
            }
            ScreenController.Instance.toast.onShown += (text, type) => Toasts.Add(type + ": " + text);
            UnityEngine.SceneManagement.SceneManager.LoadSceneHandler = _ => Load();
        }
    }
}
