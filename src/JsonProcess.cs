using Newtonsoft.Json;

/// <summary>
/// JSON of the server replies and of the models LocalServer saves (public fields).
/// </summary>
public static class JsonProcess
{
    public static T decode<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json);
    }

    public static string encode(object value)
    {
        return JsonConvert.SerializeObject(value);
    }
}
