using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Reads the xml tables: an array of a class with public fields (ArrayOfClothesandwing...).
/// </summary>
public static class XmlProcess
{
    public static T DeserializeObject<T>(string xml)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StringReader reader = new StringReader(xml))
        {
            return (T)serializer.Deserialize(reader);
        }
    }
}
