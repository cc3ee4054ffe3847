/*
 * Tests the shared chart config against bundle files written at run time. Through NewConfig, each
 * test destroys the shared instance, takes a fresh one and points it at a bundle. That bundle
 * lists the cursor, the control prefab and the chosen materials. The tests cover the instance's
 * lifetime, materials loaded as named copies, and a missing material staying null through a later
 * LoadAssets. They also cover the cursor texture being set on load, the two separate control
 * objects, and what HideControl does to both.
 */
using System;
using System.IO;
using PriviZo.ThreeDChart;
using UnityEngine;
using Xunit;

// ChartConfig.Instance and ChartConfig.CursorTexture are static, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriviZo.ThreeDChart.Tests
{
    public class ChartConfigTests
    {
        private const string Chart = "assets/Resources/chart/";
        private const string Cursor = Chart + "InputField/select.png";
        private const string ControlPrefab = Chart + "控件-资源.prefab";
        /// <summary>
        /// Created once, on first use of the class, under the system temp folder. Every bundle file
        /// of the run is written there.
        /// </summary>
        private static readonly string BundleFolder = Directory.CreateTempSubdirectory("ChartConfigTests").FullName;

        /// <summary>
        /// LoadAsset names an asset after its file name without extension, so each copy is expected
        /// to carry one of these names plus "(Clone)".
        /// </summary>
        private static readonly string[] MaterialNames =
        {
            "chartgradientmaterial", "chartgradientnoglossmaterial", "charttexturematerial",
            "piechartcolormaterial", "linechartcolormaterial", "histogramcolormaterial", "aixsmaterial"
        };

        /// <summary>
        /// Uses the same order as MaterialNames, so index i in both arrays refers to the same
        /// material.
        /// </summary>
        private static Material[] Materials(ChartConfig config)
        {
            return new[]
            {
                config.ChartGradientMaterial, config.ChartGradientNoGlossMaterial, config.ChartTextureMaterial,
                config.PieChartColorMaterial, config.LineChartColorMaterial, config.HistogramColorMaterial,
                config.AxisMaterial
            };
        }

        /// <summary>
        /// Writes a bundle holding the cursor, the control prefab and the materials not left out.
        /// </summary>
        private static string WriteBundle(params string[] leftOut)
        {
            // The left-out names become part of the file name. With none left out, the file is
            // "chart-.bundle", and a later call with the same list overwrites it.
            string path = Path.Combine(BundleFolder, "chart-" + string.Join("-", leftOut) + ".bundle");
            string[] names = Array.FindAll(MaterialNames, name => Array.IndexOf(leftOut, name) < 0);
            // Writes one asset path per line, e.g.
            // "assets/Resources/chart/piechartcolormaterial.mat". AssetBundle.Contains matches
            // against exactly this text.
            File.WriteAllLines(path, Array.ConvertAll(names, name => Chart + name + ".mat"));
            File.AppendAllLines(path, new[] { Cursor, ControlPrefab });
            return path;
        }

        /// <summary>
        /// Destroys the shared config, so the next access makes a new one, and points that at a bundle.
        /// </summary>
        private static ChartConfig NewConfig(params string[] leftOut)
        {
            // A destroyed config compares equal to null, so SingletonBase's check makes the next
            // Instance build a new GameObject and config.
            UnityEngine.Object.Destroy(ChartConfig.Instance);
            ChartConfig config = ChartConfig.Instance;
            config.AssetbundlePath = WriteBundle(leftOut);
            return config;
        }

        [Fact]
        public void InstanceIsSharedUntilDestroyed()
        {
            ChartConfig config = ChartConfig.Instance;
            Assert.Same(config, ChartConfig.Instance);
            Assert.Equal("ChartConfig", config.gameObject.name);
            UnityEngine.Object.Destroy(config);
            Assert.NotSame(config, ChartConfig.Instance);
            // Uses the engine's == operator, which knows about destroyed objects; Assert.NotNull
            // would check only the plain reference.
            Assert.True(ChartConfig.Instance != null);
        }

        [Fact]
        public void MaterialsLoadAsCopiesAndAMissingOneStaysNull()
        {
            Material[] loaded = Materials(NewConfig());
            for (int i = 0; i < MaterialNames.Length; i++)
            {
                // For example, index 3 expects "piechartcolormaterial(Clone)".
                Assert.Equal(MaterialNames[i] + "(Clone)", loaded[i].name);
            }

            foreach (string missing in MaterialNames)
            {
                ChartConfig config = NewConfig(missing);
                Material[] partial = Materials(config);
                // Loads the full bundle into the same config. The checks below expect every slot,
                // including the missing one, to keep what it had.
                config.LoadAssets(WriteBundle());
                Material[] again = Materials(config);
                for (int i = 0; i < MaterialNames.Length; i++)
                {
                    // This is true only at the left-out index: that material is null and every
                    // other one is loaded.
                    Assert.Equal(MaterialNames[i] == missing, partial[i] == null);
                    Assert.Same(partial[i], again[i]);
                }
            }
        }

        [Fact]
        public void LoadSetsTheCursorFromTheBundle()
        {
            // Clears the static cursor first, so a texture left over from an earlier test cannot
            // pass the check.
            ChartConfig.CursorTexture = null;
            ChartConfig config = NewConfig();
            Assert.NotNull(config.AxisMaterial);
            // "select" is the cursor's file name, InputField/select.png, without its extension.
            Assert.Equal("select", ChartConfig.CursorTexture.name);
        }

        [Fact]
        public void ControlObjectsAreSeparateCopiesRemadeAfterDestroy()
        {
            ChartConfig config = NewConfig();
            GameObject first = config.ControlObject;
            GameObject second = config.ControlObject2;
            Assert.NotSame(first, second);
            // Both names are the prefab's name plus "(Clone)", so each object is its own copy.
            Assert.Equal("控件-资源(Clone)", first.name);
            Assert.Equal("控件-资源(Clone)", second.name);
            Assert.Same(first, config.ControlObject);
            Assert.Same(second, config.ControlObject2);

            // Only the first object is destroyed. ControlObject is expected to be remade, while
            // ControlObject2 keeps its object.
            UnityEngine.Object.Destroy(first);
            Assert.NotSame(first, config.ControlObject);
            Assert.True(config.ControlObject != null);
            Assert.Same(second, config.ControlObject2);
        }

        [Fact]
        public void HideControlDeactivatesDetachesAndStripsBothControls()
        {
            ChartConfig config = NewConfig();
            Transform chart = new GameObject("Chart").transform;
            GameObject[] controls = { config.ControlObject, config.ControlObject2 };
            foreach (GameObject control in controls)
            {
                control.AddComponent<ChartControlBase>();
                control.transform.parent = chart;
            }

            config.HideControl();

            // The same two objects are expected back, changed in place rather than replaced.
            Assert.Same(controls[0], config.ControlObject);
            Assert.Same(controls[1], config.ControlObject2);
            foreach (GameObject control in controls)
            {
                Assert.False(control.activeSelf);
                Assert.Null(control.transform.parent);
                // GetComponent finds nothing, because destroying a component removes it from its
                // GameObject's list.
                Assert.Null(control.GetComponent<ChartControlBase>());
            }
        }
    }
}
