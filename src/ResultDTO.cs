/// <summary>
/// Reply envelope NetIO.Post decodes: integer state plus typed result.
/// </summary>
public class ResultDTO<T>
{
    public int state;
    public T result;
}
