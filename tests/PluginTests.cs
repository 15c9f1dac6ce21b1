/*
 * Checks which picture the plugin puts on which object. The static constructor writes one PNG per
 * name in files beside the Plugin assembly, each i+1 pixels wide so its width tells the files
 * apart. It leaves the leftOut file absent, then builds the objects and adds Plugin. Slot(i) gives
 * the material that file i should reach, and each test sets every slot before it loads scenes.
 */
using System.IO;
using System.Linq;
using StbImageWriteSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace PririRel.Tests
{
    public class PluginTests
    {
        static readonly string[] files = { "TipsPoster2", "posters", "manual1", "manual2v2", "manual3v2", "manual4v2", "LightSwitchTex", "LightSwitchTex2" };
        static readonly string[] paths = { "Environment/HangarShip/Plane.001", "Environment/HangarShip/Plane.001", "Environment/HangarShip/ClipboardManual/Plane", "Environment/HangarShip/ClipboardManual/Plane.001", "Environment/HangarShip/ClipboardManual/Plane.002", "Environment/HangarShip/ClipboardManual/Plane.003", "Environment/HangarShip/LightSwitchContainer/LightSwitch", "Environment/HangarShip/LightSwitchContainer/LightSwitch/Switch" };
        /// <summary>
        /// Lines up with files and paths: Plane.001 is named twice, so TipsPoster2 goes to its
        /// second material and posters to its first.
        /// </summary>
        static readonly int[] slots = { 1, 0, 0, 0, 0, 0, 0, 0 };
        const int leftOut = 5;

        static PluginTests()
        {
            var folder = Path.GetDirectoryName(typeof(Plugin).Assembly.Location);
            for (int i = 0; i < files.Length; i++)
            {
                var file = Path.Combine(folder, files[i] + ".png");
                File.Delete(file);
                if (i != leftOut)
                {
                    using (var stream = File.Create(file))
                    {
                        // (i + 1) * 4 zero bytes fill an (i+1)x1 RGBA image, so for i = 2
                        // manual1.png is 3x1.
                        new ImageWriter().WritePng(new byte[(i + 1) * 4], i + 1, 1, ColorComponents.RedGreenBlueAlpha, stream);
                    }
                }
            }
            // Distinct keeps one object per path, since Find returns only the first object with a
            // given name.
            foreach (var path in paths.Distinct())
            {
                new GameObject(path).AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
            }
            new GameObject("BepInEx_Manager").AddComponent<Plugin>();
        }

        static Material Slot(int i)
        {
            return GameObject.Find(paths[i]).GetComponent<Renderer>().materials[slots[i]];
        }

        [Fact]
        public void GameScenePutsEachPictureOnItsObject()
        {
            for (int i = 0; i < paths.Length; i++)
            {
                Slot(i).mainTexture = new Texture2D(9, 9);
            }
            SceneManager.LoadScene("SampleSceneRelay");
            for (int i = 0; i < paths.Length; i++)
            {
                // With no manual3v2.png, Plane.003 at index leftOut must keep the 9x9 texture it
                // was given.
                Assert.Equal(i == leftOut ? 9 : i + 1, Slot(i).mainTexture.width);
            }
        }

        [Fact]
        public void MenuScenesChangeNoMaterial()
        {
            var before = new Texture2D(9, 9);
            for (int i = 0; i < paths.Length; i++)
            {
                Slot(i).mainTexture = before;
            }
            foreach (var scene in new[] { "MainMenu", "InitScene", "InitSceneLaunchOptions" })
            {
                SceneManager.LoadScene(scene);
            }
            Assert.All(Enumerable.Range(0, paths.Length), i => Assert.Same(before, Slot(i).mainTexture));
        }
    }
}
