// Stand-in for Unity's engine: WWW (a real HTTP GET), Texture2D (blank pixels, a valid PNG), the Android bridge (a logging device stand-in) and the empty UI and Events namespaces.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private volatile bool done;

        /// <summary>Starts a GET of the url; HttpClient honours http_proxy (HttpClient.DefaultProxy at the time).</summary>
        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    // The 20-second timeout belongs to this stub; a timeout or any other failure
                    // ends up as the exception message in error.
                    using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
                    text = await client.GetStringAsync(url);
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                done = true;
            });
        }

        public string text { get; private set; } = "";

        public string error { get; private set; }

        public bool isDone { get { return done; } }

        /// <summary>The request's client is released when the request ends, so nothing is held here.</summary>
        public void Dispose()
        {
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Object
    {
        private readonly int width, height;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>There is no renderer: the pixels stay blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        /// <summary>A valid RGB PNG of width x height blank (black) pixels.</summary>
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            header.Write(BigEndian(width));
            header.Write(BigEndian(height));
            header.Write(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            var rows = new MemoryStream();
            using (var z = new ZLibStream(rows, CompressionLevel.Optimal, true))
            {
                z.Write(new byte[height * (1 + width * 3)]);
            }
            Chunk(png, "IDAT", rows.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static byte[] BigEndian(int v)
        {
            return BitConverter.GetBytes(v).Reverse().ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(BigEndian(data.Length));
            png.Write(typed);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            png.Write(BigEndian((int)~crc));
        }
    }

    /// <summary>A device stand-in: each call is logged; GetStatic of Intent's constants gives Android's own values.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("[Android] new " + className);
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            // This stub returns no Java result. Asking for an AndroidJavaObject gives back this
            // same object, and any other T gives default(T), such as null or 0.
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)this : default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[Android] " + className + "." + fieldName);
            if (typeof(T) == typeof(string))
            {
                // Any string field is answered this way. Apart from ACTION_SEND, the first six
                // characters are dropped and the Android extra prefix is added, so EXTRA_TEXT
                // becomes "android.intent.extra.TEXT". A name like ACTION_VIEW would wrongly come
                // out as "android.intent.extra.VIEW", unlike Android.
                return (T)(object)(fieldName == "ACTION_SEND" ? "android.intent.action.SEND" : "android.intent.extra." + fieldName.Substring(6));
            }
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            // This always returns a new AndroidJavaObject, whatever T is. A T that is not
            // AndroidJavaObject therefore fails the cast with an InvalidCastException, where Unity
            // would convert the Java result.
            return (T)(object)new AndroidJavaObject(className);
        }

        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.UI
{
    internal static class Namespace
    {
    }
}

namespace UnityEngine.Events
{
    internal static class Namespace
    {
    }
}
