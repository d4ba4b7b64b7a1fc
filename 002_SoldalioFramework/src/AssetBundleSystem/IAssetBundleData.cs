namespace Soldalio.Framework.AssetBundleSystem
{
    /// <summary>
    /// Describes a downloadable asset bundle file.
    /// </summary>
    public interface IAssetBundleData
    {
        /// <summary>
        /// Key in the name map and the value substituted into the URL template.
        /// </summary>
        string FileName { get; }
        string URL { get; }
        /// <summary>
        /// With URL, forms the cache key; raising it forces a re-download.
        /// </summary>
        int FileVersion { get; }
        /// <summary>
        /// Added to and taken from BytesToDownload for progress reporting.
        /// </summary>
        long FileSize { get; }
        uint CRC { get; }
    }
}
