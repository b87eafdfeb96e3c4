/*
 * Joins two chunks with the rectangle spanning both centres, grown one cell each way, in world
 * cells and relative to the start chunk.
 */
using UnityEngine;

public class Connection
{
    public Chunk start;
    public Chunk end;
    public RectInt boundsRect;
    public RectInt connectionBounds;

    public Connection(Chunk start, Chunk end)
    {
        this.start = start;
        this.end = end;
        Vector2Int min = Vector2Int.Min(start.centre, end.centre);
        Vector2Int size = Vector2Int.Max(start.centre, end.centre) - min + new Vector2Int(1, 1);
        // Centres (5,4) and (15,4) give (5,4) with size (11,1), which grows to (4,3) with size
        // (13,3).
        connectionBounds = new RectInt(min, size).Expand(1);
        boundsRect = new RectInt(connectionBounds.min - start.position, connectionBounds.size);
    }
}
