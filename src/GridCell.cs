using UnityEngine;

/// <summary>
/// One cell of a room's spawn grid, at its world position.
/// </summary>
public class GridCell
{
    public Vector3 _GridPos;

    public GridCell(Vector3 gridpos)
    {
        _GridPos = gridpos;
    }
}
