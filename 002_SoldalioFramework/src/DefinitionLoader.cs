using System.Collections;
using System.IO;
using Soldalio.Framework.DefinitionsSystem;
using UnityEngine;

namespace Soldalio.Framework
{
    /// <summary>
    /// Loads JSON definition files, from Resources or from the server, on a PFBehaviour.
    /// </summary>
    public static class DefinitionLoaderExtensions
    {
        /// <summary>
        /// Loads a JSON file as T: downloaded from url when one is given, else the Resources text asset at name.
        /// </summary>
        public static PFCoroutine<T> LoadDefinitions<T>(this PFBehaviour behaviour, string name, string url)
        {
            return behaviour.StartPFCoroutine<T>(LoadJson<T>(name, url));
        }

        /// <summary>
        /// Loads a versioned definitions file ({"DefinitionVersion": n, "DefinitionData": ...}): from the Resources text asset at
        /// path, or, with directFileDownload, the server file of that name through the settings' FileRetrievalUrlTemplate.
        /// </summary>
        public static PFCoroutine<VersionedDefinitionData<T>> LoadVersionedDefinitions<T>(this PFBehaviour behaviour, string path, bool directFileDownload)
        {
            IEnumerator loader = directFileDownload ? DownloadJson<VersionedDefinitionData<T>>(path) : LoadJson<VersionedDefinitionData<T>>(path, null);

            return behaviour.StartPFCoroutine<VersionedDefinitionData<T>>(loader);
        }

        private static IEnumerator DownloadJson<T>(string fileName)
        {
            // Builds the URL inside the routine, so that a missing template fails the load rather than the caller.
            yield return LoadJson<T>(null, PFServerFile.BuildURL(fileName));
        }

        private static IEnumerator LoadJson<T>(string resourcePath, string url)
        {
            string json;

            if (!string.IsNullOrEmpty(url))
            {
                using (var request = new WWW(url))
                {
                    yield return request;

                    if (!string.IsNullOrEmpty(request.error))
                        throw new IOException(string.Format("Definitions download failed! URL: {0}; Error: {1}", request.url, request.error));

                    json = request.text;
                }
            }
            else
            {
                TextAsset definitionsFile = Resources.Load<TextAsset>(resourcePath);

                if (definitionsFile == null)
                    throw new FileNotFoundException("Definitions file not found in Resources!", resourcePath);

                json = definitionsFile.text;
            }

            yield return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
