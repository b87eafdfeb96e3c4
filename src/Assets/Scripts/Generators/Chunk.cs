/*
 * Places a chunk at a world position and picks a random room inside it, stored both chunk-local
 * and in world cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chunk
{
    public ChunkType chunkType;
    public Vector2Int position;
    public Vector2Int centre;
    public RectInt room;
    public RectInt roomBounds;
    public RectInt chunkBounds;
    public Vector2Int wireConnection;
    public List<RectInt> environment = new List<RectInt>();

    public Chunk(ChunkType chunkType, Vector2Int position, int width, int height)
    {
        this.chunkType = chunkType;
        this.position = position;
        int centreX = width / 2;
        int centreY = height / 2;
        int xMin = Random.Range(1, centreX + 1);
        int yMin = Random.Range(1, centreY + 1);
        // With width 10 and height 8: xMin is 1-5, yMin 1-4, the right edge 6-9 and the top edge
        // 5-7 (both exclusive), so the room always covers the centre cell and never touches the
        // chunk's outer cells.
        room = new RectInt(xMin, yMin, Random.Range(centreX + 1, width) - xMin, Random.Range(centreY + 1, height) - yMin);
        centre = position + new Vector2Int(centreX, centreY);
        roomBounds = new RectInt(position + room.min, room.size);
        chunkBounds = new RectInt(position.x, position.y, width, height);
        wireConnection = roomBounds.RandomPositionsInRect();
    }
}
