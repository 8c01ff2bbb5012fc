using System.IO;
using System.Xml.Serialization;

namespace PMTAnalysLib
{
    /// <summary>
    /// XML files of the tool windows (.polygons, .weatherData), through XmlSerializer.
    /// </summary>
    public static class Serializer
    {
        public static T FromXMLFile<T>(string path)
        {
            using (var stream = File.OpenRead(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public static void ToXMLFile<T>(T obj, string path)
        {
            using (var stream = File.Create(path))
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
        }
    }
}
