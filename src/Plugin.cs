/*
 * Loads up to eight replacement PNG images from the folder holding the plugin's assembly and,
 * after each gameplay scene loads, puts them onto fixed ship objects. Awake reads every file that
 * exists into the textures array and subscribes OnSceneLoaded, which starts the LoadTextures
 * coroutine for any scene other than the three menu and init scenes. texturepaths, hierarchypaths,
 * materialnumber and textures are parallel arrays read by the same index, so an entry added to one
 * belongs at the same position in all four. A missing file leaves a null slot, which LoadTextures
 * skips.
 */
using BepInEx;
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PririRel
{
    /// <summary>
    /// Registers with BepInEx under the GUID from PluginInfo, with a display name and version
    /// written here instead of PluginInfo's PLUGIN_NAME and PLUGIN_VERSION.
    /// </summary>
    [BepInPlugin(PluginInfo.PLUGIN_GUID, "Mira's Poster Changer", "1.0")]
    public class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Each name is appended directly to the assembly's directory path, so the leading slash
        /// acts as the separator.
        /// </summary>
        string[] texturepaths = { "/TipsPoster2.png", "/posters.png", "/manual1.png", "/manual2v2.png", "/manual3v2.png", "/manual4v2.png", "/LightSwitchTex.png", "/LightSwitchTex2.png" };
        /// <summary>
        /// Paths passed to GameObject.Find; entries 0 and 1 name the same object, so two images go
        /// onto different materials of one renderer.
        /// </summary>
        string[] hierarchypaths = { "Environment/HangarShip/Plane.001", "Environment/HangarShip/Plane.001", "Environment/HangarShip/ClipboardManual/Plane", "Environment/HangarShip/ClipboardManual/Plane.001", "Environment/HangarShip/ClipboardManual/Plane.002", "Environment/HangarShip/ClipboardManual/Plane.003", "Environment/HangarShip/LightSwitchContainer/LightSwitch", "Environment/HangarShip/LightSwitchContainer/LightSwitch/Switch" };
        /// <summary>
        /// One-based material slots: the code subtracts one, so 2 selects materials[1] and 1
        /// selects materials[0].
        /// </summary>
        int[] materialnumber = { 2, 1, 1, 1, 1, 1, 1, 1 };

        Texture2D[] textures = new Texture2D[8];

        static Plugin Instance; // Instance of plugin

        public void Awake()
        {
            // The first Plugin becomes Instance and its object is hidden from the hierarchy and
            // from scene saving; a later copy has its object destroyed.
            if (Instance == null)
            {
                Instance = this;
                gameObject.hideFlags = HideFlags.HideAndDontSave;
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }

            Logger.LogInfo($"Plugin {PluginInfo.PLUGIN_NAME} is loaded!");

            // With the assembly in folder D, slot 0 checks D + "/TipsPoster2.png"; the same path
            // is read again on the next lines.
            if (File.Exists((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[0]))
            {
                Logger.LogInfo(String.Format($"Texture {0} loading!"));
                // The 2x2 size is only a starting value; LoadImage replaces the size and pixels
                // with those of the decoded image.
                textures[0] = new Texture2D(2,2);
                textures[0].LoadImage(File.ReadAllBytes((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[0]));
                Logger.LogInfo(String.Format($"Texture {0} loaded!"));
            }

            if (File.Exists((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[1]))
            {
                Logger.LogInfo(String.Format($"Texture {1} loading!"));
                textures[1] = new Texture2D(2,2);
                textures[1].LoadImage(File.ReadAllBytes((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[1]));
                Logger.LogInfo(String.Format($"Texture {1} loaded!"));
            }

            if (File.Exists((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[2]))
            {
                Logger.LogInfo(String.Format($"Texture {2} loading!"));
                textures[2] = new Texture2D(2,2);
                textures[2].LoadImage(File.ReadAllBytes((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[2]));
                Logger.LogInfo(String.Format($"Texture {2} loaded!"));
            }

            if (File.Exists((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[3]))
            {
                Logger.LogInfo(String.Format($"Texture {3} loading!"));
                textures[3] = new Texture2D(2,2);
                textures[3].LoadImage(File.ReadAllBytes((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[3]));
                Logger.LogInfo(String.Format($"Texture {3} loaded!"));
            }

            if (File.Exists((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[4]))
            {
                Logger.LogInfo(String.Format($"Texture {4} loading!"));
                textures[4] = new Texture2D(2,2);
                textures[4].LoadImage(File.ReadAllBytes((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[4]));
                Logger.LogInfo(String.Format($"Texture {4} loaded!"));
            }

            if (File.Exists((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[5]))
            {
                Logger.LogInfo(String.Format($"Texture {5} loading!"));
                textures[5] = new Texture2D(2,2);
                textures[5].LoadImage(File.ReadAllBytes((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[5]));
                Logger.LogInfo(String.Format($"Texture {5} loaded!"));
            }
            
            if (File.Exists((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[6]))
            {
                Logger.LogInfo(String.Format($"Texture {6} loading!"));
                textures[6] = new Texture2D(2,2);
                textures[6].LoadImage(File.ReadAllBytes((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[6]));
                Logger.LogInfo(String.Format($"Texture {6} loaded!"));
            }
            
            if (File.Exists((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[7]))
            {
                Logger.LogInfo(String.Format($"Texture {7} loading!"));
                textures[7] = new Texture2D(2,2);
                textures[7].LoadImage(File.ReadAllBytes((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) + texturepaths[7]));
                Logger.LogInfo(String.Format($"Texture {7} loaded!"));
            }

            // Each later scene load calls OnSceneLoaded through this subscription.
            SceneManager.sceneLoaded += this.OnSceneLoaded;
        }

        public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // Menu and startup scenes are skipped; every other load, including repeat loads of the
            // same scene, starts a new run of LoadTextures.
            if (scene.name != "MainMenu" && scene.name != "InitScene" && scene.name != "InitSceneLaunchOptions")
            {
                this.StartCoroutine(this.LoadTextures());
            }
        }

        private IEnumerator LoadTextures()
        {
            // Waits five seconds of scaled game time after the scene load before GameObject.Find
            // looks up the target objects.
            yield return new WaitForSeconds(5f);

            // The loop count comes from texturepaths, so the other three arrays must be at least
            // as long.
            for (int i = 0; i < texturepaths.Length; i++)
            {
                // No file was found for this slot, so the object keeps its existing texture.
                if (textures[i] == null)
                {
                    continue;
                }
                if (GameObject.Find(hierarchypaths[i]).GetComponent<Renderer>() != null)
                {
                    // Renderer.materials returns this renderer's own material instances, so the
                    // new texture applies to this object only.
                    GameObject.Find(hierarchypaths[i]).GetComponent<Renderer>().materials[materialnumber[i]-1].mainTexture = textures[i];
                }
                else if (GameObject.Find(hierarchypaths[i]).GetComponent<Renderer>() == null)
                {
                    GameObject.Find(hierarchypaths[i]).GetComponent<MeshRenderer>().materials[materialnumber[i]-1].mainTexture = textures[i];
                }
            }
        }
    }
}
