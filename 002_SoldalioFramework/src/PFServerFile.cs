using System;
using System.Collections;
using System.IO;
using Soldalio.Framework.ConfigurationSystem;
using UnityEngine;

namespace Soldalio.Framework
{
    // A file on the server, reached through the settings' FileRetrievalUrlTemplate ("<filename>" is replaced by the file path).
    // Server convention: beside each file lies "<file>.info", a JSON object with its FileVersion, FileSize, FileCRC and
    // Timestamp (last change, milliseconds since the UNIX epoch). Downloads are cached under persistentDataPath together with
    // the timestamp they are current for.
    public class PFServerFile
    {
        private static readonly string InformationSuffix = ".info";
        private static readonly string CacheFolderName = "ServerFileCache";
        private static readonly string TimestampSuffix = ".timestamp";

        private readonly bool _useCaching;

        public PFServerFile() : this(true)
        {
        }

        public PFServerFile(bool useCaching)
        {
            _useCaching = useCaching;
        }

        public string FileName { get; private set; }
        public string URL { get; private set; }
        public int FileVersion { get; private set; }
        public long FileSize { get; private set; }
        public uint FileCRC { get; private set; }

        /// <summary>
        /// The server's timestamp of the file (milliseconds since the UNIX epoch).
        /// </summary>
        public long Timestamp { get; private set; }

        /// <summary>
        /// The file's bytes after DownloadFile; null when the caller's copy was already current.
        /// </summary>
        public byte[] FileData { get; private set; }

        /// <summary>
        /// Reads the file's information from the server; yields this file when done.
        /// </summary>
        public IEnumerator GetFileInformation(string filePath)
        {
            FileName = filePath;
            URL = BuildURL(filePath);

            using (var request = new WWW(URL + InformationSuffix))
            {
                yield return request;

                if (!string.IsNullOrEmpty(request.error))
                    throw new IOException(string.Format("File information request failed! URL: {0}; Error: {1}", request.url, request.error));

                var information = JsonConvert.DeserializeObject<FileInformation>(request.text);
                FileVersion = information.FileVersion;
                FileSize = information.FileSize;
                FileCRC = information.FileCRC;
                Timestamp = information.Timestamp;
            }

            yield return this;
        }

        /// <summary>
        /// Downloads the file unless the caller's copy (currentVersionTimestamp) is current; a cached copy that is current
        /// is used instead of the server. Yields this file when done.
        /// </summary>
        /// <param name="forceDownload">Download from the server whatever the timestamps say.</param>
        /// <param name="progressHandler">Called with the download progress (0 to 1) while downloading; may be null.</param>
        /// <param name="validateFileSize">Fail when the downloaded size differs from the server's FileSize.</param>
        public IEnumerator DownloadFile(string filePath, long currentVersionTimestamp, bool forceDownload, Action<float> progressHandler, bool validateFileSize)
        {
            yield return GetFileInformation(filePath);

            if (forceDownload || currentVersionTimestamp < Timestamp)
            {
                string cachePath = GetCachePath(filePath);

                if (_useCaching && !forceDownload && ReadCachedTimestamp(cachePath) >= Timestamp)
                {
                    FileData = File.ReadAllBytes(cachePath);
                }
                else
                {
                    using (var request = new WWW(URL))
                    {
                        while (!request.isDone)
                        {
                            if (progressHandler != null)
                                progressHandler(request.progress);
                            yield return null;
                        }

                        if (!string.IsNullOrEmpty(request.error))
                            throw new IOException(string.Format("File download failed! URL: {0}; Error: {1}", request.url, request.error));

                        FileData = request.bytes;
                    }

                    if (validateFileSize && FileData.Length != FileSize)
                        throw new InvalidDataException(string.Format("Downloaded file size mismatch! URL: {0}; Expected: {1}; Received: {2}", URL, FileSize, FileData.Length));

                    if (_useCaching)
                        WriteCache(cachePath, FileData, Timestamp);
                }
            }

            yield return this;
        }

        /// <summary>
        /// Caches file bytes as current now, so that a later download of the file comes from the cache until the server's copy changes.
        /// </summary>
        public static void CacheFileData(string filePath, byte[] fileData)
        {
            WriteCache(GetCachePath(filePath), fileData, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        }

        internal static string BuildURL(string filePath)
        {
            string template = ConfigurationManager.GetManager().Settings.FileRetrievalUrlTemplate;

            if (string.IsNullOrEmpty(template))
                throw new InvalidOperationException("File retrieval URL template not configured!");

            return template.Replace("<filename>", filePath);
        }

        private static string GetCachePath(string filePath)
        {
            return Path.Combine(Application.persistentDataPath, CacheFolderName, filePath);
        }

        private static long ReadCachedTimestamp(string cachePath)
        {
            long timestamp;
            if (File.Exists(cachePath) && File.Exists(cachePath + TimestampSuffix) && long.TryParse(File.ReadAllText(cachePath + TimestampSuffix), out timestamp))
                return timestamp;

            return -1L;
        }

        private static void WriteCache(string cachePath, byte[] fileData, long timestamp)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
            File.WriteAllBytes(cachePath, fileData);
            File.WriteAllText(cachePath + TimestampSuffix, timestamp.ToString());
        }

        // The "<file>.info" JSON object.
        private class FileInformation
        {
            public int FileVersion;
            public long FileSize;
            public uint FileCRC;
            public long Timestamp;
        }
    }
}
