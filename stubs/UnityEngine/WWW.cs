// Engine stand-in: Unity's WWW (real file:// and http:// transfers) and Caching (kept under persistentDataPath/UnityCache).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Hashing;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();

        private byte[] _bytes;
        private string _error;
        private Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();
        private volatile bool _isDone;
        private AssetBundle _assetBundle;
        private readonly uint _crc;

        public WWW(string url) : this(url, null)
        {
        }

        // When cachePath is given, a successful transfer of a bundle is also stored there.
        private WWW(string url, string cachePath, uint crc = 0)
        {
            this.url = url;
            _crc = crc;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Task.Run(() => Download(cachePath));
            }
            else
            {
                ReadFile(new Uri(url).LocalPath, cachePath);
            }
        }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            string cached = Caching.PathFor(url, version);
            if (File.Exists(cached))
            {
                WWW fromCache = new WWW(new Uri(cached).AbsoluteUri, null);
                fromCache.url = url;
                return fromCache;
            }
            return new WWW(url, cached, crc);
        }

        public string url { get; private set; }

        public bool isDone => _isDone;

        public float progress => _isDone ? 1f : 0f;

        public string error => _isDone ? _error : null;

        public byte[] bytes => _isDone && _bytes != null ? _bytes : new byte[0];

        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');

        public Dictionary<string, string> responseHeaders => _isDone ? _responseHeaders : new Dictionary<string, string>();

        public AssetBundle assetBundle
        {
            get
            {
                if (_assetBundle == null && _isDone && _error == null)
                {
                    _assetBundle = AssetBundle.FromBytes(_bytes);
                }
                return _assetBundle;
            }
        }

        public void Dispose()
        {
        }

        private void ReadFile(string path, string cachePath)
        {
            if (File.Exists(path))
            {
                _bytes = File.ReadAllBytes(path);
                Store(cachePath);
            }
            else
            {
                _error = "Couldn't open file " + path;
            }
            _isDone = true;
        }

        private async Task Download(string cachePath)
        {
            try
            {
                using (HttpResponseMessage response = await Client.GetAsync(url))
                {
                    Dictionary<string, string> headers = new Dictionary<string, string>();
                    headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers.Concat(response.Content.Headers))
                    {
                        headers[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
                    }
                    _responseHeaders = headers;
                    _bytes = await response.Content.ReadAsByteArrayAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        Store(cachePath);
                    }
                    else
                    {
                        _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception exception)
            {
                _error = exception.Message;
            }
            _isDone = true;
        }

        // As Unity, keeps only a bundle that loads, and fails a download whose CRC-32 differs from a given one.
        private void Store(string cachePath)
        {
            if (cachePath == null)
            {
                return;
            }
            if (_crc != 0 && Crc32.HashToUInt32(_bytes) != _crc)
            {
                _error = "CRC Mismatch. Provided " + _crc + ". Will not load AssetBundle";
                return;
            }
            // Loaded once here; assetBundle hands this one on.
            _assetBundle = AssetBundle.FromBytes(_bytes);
            if (_assetBundle != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
                File.WriteAllBytes(cachePath, _bytes);
            }
        }
    }

    // A downloaded copy is kept per url and version.
    public static class Caching
    {
        public static bool ready => true;

        public static bool IsVersionCached(string url, int version) => File.Exists(PathFor(url, version));

        internal static string PathFor(string url, int version)
        {
            string key = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(url))).Substring(0, 32);
            return Path.Combine(Application.persistentDataPath, "UnityCache", key + "_" + version);
        }
    }
}
