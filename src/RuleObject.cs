using UnityEngine;

/// <summary>
/// One obstacle or floor of a createrule row: its id and where it stands in the segment.
/// </summary>
public class RuleObject
{
    public int id;
    public Vector3 position;

    public RuleObject(int id, Vector3 position)
    {
        this.id = id;
        this.position = position;
    }
}
