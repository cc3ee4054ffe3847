// A stand-in for Unity's engine library, written from this project's calls; it is not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's bundle is a UTF-8 text file naming the assets it holds, one a line. Each
    /// asset loads as a new object named after its file name without extension.
    /// </summary>
    public class AssetBundle : Object
    {
        private List<string> _assetNames;

        /// <summary>
        /// Returns null where there is no such file, as the engine does.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path);
            bundle._assetNames = new List<string>(File.ReadAllLines(path, Encoding.UTF8));
            return bundle;
        }

        public bool Contains(string name)
        {
            return _assetNames != null && _assetNames.Contains(name);
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (!Contains(name))
            {
                return null;
            }
            string assetName = Path.GetFileNameWithoutExtension(name);
            if (typeof(T) == typeof(GameObject))
            {
                return (T)(Object)new GameObject(assetName);
            }
            T asset = Activator.CreateInstance<T>();
            asset.name = assetName;
            return asset;
        }

        /// <summary>
        /// Releases the bundle's list, so nothing more loads from it, and destroys the bundle
        /// object, as the engine does. The objects already loaded stay.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            _assetNames = null;
            Destroy(this);
        }
    }

    public class Material : Object
    {
    }

    public class Texture2D : Object
    {
    }
}
