using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace valvador.data.providers
{
    /// <summary>
    /// Reads bundled XML from Resources and reads and writes the user's XML in the persistent data
    /// folder.
    /// </summary>
    public static class NXmlDataProvider
    {
        public static T LoadFromResource<T>(string path)
        {
            TextAsset textAsset = Resources.Load<TextAsset>(path);
            return Deserialize<T>(textAsset.text);
        }

        /// <summary>
        /// Null when nothing was saved under this name.
        /// </summary>
        public static T LoadFromPersistent<T>(string name) where T : class
        {
            string path = GetPersistentPath(name);
            if (!File.Exists(path))
            {
                return null;
            }

            return Deserialize<T>(File.ReadAllText(path));
        }

        public static void Save<T>(string name, T data)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            using (var writer = new StreamWriter(GetPersistentPath(name)))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, data);
            }
        }

        static string GetPersistentPath(string name)
        {
            return Path.Combine(Application.persistentDataPath, name + ".xml");
        }

        static T Deserialize<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
