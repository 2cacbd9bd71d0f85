// Stand-in for Unity's Resources folder and asset types: any path gives a blank placeholder asset, or the one the host registered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, object> assets = new Dictionary<string, object>();

        public static void Register(string path, Object asset)
        {
            var go = asset as GameObject;
            if (go != null) go.asset = true;
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var found)) return (Object)found;
            // An unregistered path gives a new blank font or object, cached under that path, where
            // Unity returns null for a missing asset.
            Object asset = path.EndsWith(" SDF") ? new TMPro.TMP_FontAsset() : path.StartsWith("Fonts/") ? new Font()
                : new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { lenient = true, asset = true };
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            assets[path] = asset;
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            var key = typeof(T).Name + ":" + path;
            if (!assets.TryGetValue(key, out var found))
                assets[key] = found = Enumerable.Range(0, 64).Select(i => new T { name = path + "_" + i }).ToArray();
            return (T[])found;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public class Sprite : Object
    {
        public Bounds bounds => new Bounds { size = Vector3.one };
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        byte[] image = new byte[0];
        Color[] pixels;
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) => Resize(width, height);

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
        public void Apply() { }
        public bool LoadImage(byte[] data)
        {
            image = data;
            return true;
        }
        public byte[] EncodeToPNG() => image;
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; } = new byte[0];
    }

    public class Font : Object { }
    public class AudioClip : Object { }
}
