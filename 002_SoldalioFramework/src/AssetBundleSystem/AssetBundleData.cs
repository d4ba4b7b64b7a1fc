using System;
using Soldalio.Framework.Json;
using UnityEngine;

namespace Soldalio.Framework.AssetBundleSystem
{
    /// <summary>
    /// A specific data container for Asset Bundle meta-data
    /// </summary>
    [Serializable]
    public class AssetBundleData : IAssetBundleData
    {
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        public string URL { get; set; }

        /// <summary>
        /// Gets or sets the file version.
        /// </summary>
        /// <value>
        /// The file version.
        /// </value>
        public int FileVersion { get; set; }

        /// <summary>
        /// Gets or sets the size of the file.
        /// </summary>
        /// <value>
        /// The size of the file.
        /// </value>
        public long FileSize { get; set; }

        /// <summary>
        /// Gets or sets the CRC value for data validation of the file
        /// </summary>
        /// <value>The CR.</value>
        public uint CRC { get;set;}

        /// <summary>
        /// Initializes a new instance of the <see cref="AssetBundleData"/> class.
        /// </summary>
        public AssetBundleData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssetBundleData"/> class.
        /// </summary>
        /// <param name="assetBundleServerFile">Asset bundle server info.</param>
        public AssetBundleData(PFServerFile assetBundleServerFile)
        {
            // A null server file leaves every field at its default: null strings and zero numbers.
            if (assetBundleServerFile != null)
            {
                FileName = assetBundleServerFile.FileName;
                URL = assetBundleServerFile.URL;
                FileVersion = assetBundleServerFile.FileVersion;
                FileSize = assetBundleServerFile.FileSize;
                // Stored so the downloaded bundle can be checked against this value.
                CRC = assetBundleServerFile.FileCRC;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssetBundleData"/> class.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <param name="url">URL.</param>
        /// <param name="fileVersion">File version.</param>
        /// <param name="fileSize">File size.</param>
        public AssetBundleData(string fileName, string url, int fileVersion, long fileSize, uint crc)
        {
            // Values are stored as given, with no null or range checks.
            FileName = fileName;
            URL = url;
            FileVersion = fileVersion;
            FileSize = fileSize;
            CRC = crc;
        }
    }
}
