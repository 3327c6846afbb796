/// <summary>
/// Holds an overall version string plus an array of name-and-version entries.
/// </summary>
public class VersionDataList
{
    public string version;
    public VersionData[] list;
}
public class VersionData
{
    public string name;
    public string version;
}
