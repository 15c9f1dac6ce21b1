/*
 * Builds a MeshRenderer with two materials at each path, adds Plugin to a BepInEx_Manager object,
 * then raises the main menu and game scene loads in turn. After each load it prints the texture
 * sizes of every material on each object.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PririRel.Example
{
    public static class Program
    {
        static readonly string[] paths = { "Environment/HangarShip/Plane.001", "Environment/HangarShip/ClipboardManual/Plane", "Environment/HangarShip/ClipboardManual/Plane.001", "Environment/HangarShip/ClipboardManual/Plane.002", "Environment/HangarShip/ClipboardManual/Plane.003", "Environment/HangarShip/LightSwitchContainer/LightSwitch", "Environment/HangarShip/LightSwitchContainer/LightSwitch/Switch" };

        public static void Main()
        {
            foreach (var path in paths)
            {
                new GameObject(path).AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
            }
            // The objects must exist before Plugin is added, because the stub's AddComponent runs
            // Awake at once.
            new GameObject("BepInEx_Manager").AddComponent<Plugin>();
            foreach (var scene in new[] { "MainMenu", "SampleSceneRelay" })
            {
                SceneManager.LoadScene(scene);
                foreach (var path in paths)
                {
                    // Each material gives width x height, so a 3x1 texture prints 3x1 and an unset
                    // one prints none.
                    var textures = GameObject.Find(path).GetComponent<Renderer>().materials.Select(m => m.mainTexture == null ? "none" : m.mainTexture.width + "x" + m.mainTexture.height);
                    Console.WriteLine(path + ": " + string.Join(", ", textures));
                }
            }
        }
    }
}
