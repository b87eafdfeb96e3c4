/*
 * Lays out a chain of chunks by a random walk on a cell grid, one chunk per cell, and links each
 * new chunk to the previous one with a Connection. The first chunk is Start and the last becomes
 * End. The walk steps only from its newest cell and stops early when all four neighbours are
 * taken.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ChunkPattern tests bit 1 &lt;&lt; value, so as flags Start is 1, Middle 2 and End 4.
/// </summary>
public enum ChunkType
{
    Start,
    Middle,
    End
}

public class ChunkGrid : Dictionary<Vector2Int, Chunk>
{
    public IEnumerable<Chunk> values { get { return Values; } }

    public RectInt bounds
    {
        get
        {
            Vector2Int min = new Vector2Int(Keys.Min(c => c.x), Keys.Min(c => c.y));
            // Works in cell coordinates; the size is max minus min, so cells (0,0) to (2,1) give
            // size (2,1). Throws on an empty grid.
            return new RectInt(min, new Vector2Int(Keys.Max(c => c.x), Keys.Max(c => c.y)) - min);
        }
    }
}

public class Generator : MonoBehaviour
{
    public int chunkWidth = 12;
    public int chunkHeight = 10;
    public int chunkCount = 5;

    public List<Connection> connections = new List<Connection>();
    public ChunkGrid chunks = new ChunkGrid();

    private static readonly Vector2Int[] directions =
    {
        new Vector2Int(1, 0), new Vector2Int(-1, 0), new Vector2Int(0, 1), new Vector2Int(0, -1)
    };

    public void Generate()
    {
        // Expects an empty grid: cell (0,0) is added with Dictionary.Add, which throws if the cell
        // is already there.
        Vector2Int cell = new Vector2Int(0, 0);
        Chunk last = AddChunk(cell, ChunkType.Start);
        for (int i = 1; i < chunkCount; i++)
        {
            List<Vector2Int> free = directions.Select(d => cell + d).Where(c => !chunks.ContainsKey(c)).ToList();
            if (free.Count == 0)
            {
                break;
            }

            cell = free[Random.Range(0, free.Count)];
            Chunk chunk = AddChunk(cell, ChunkType.Middle);
            connections.Add(new Connection(last, chunk));
            last = chunk;
        }

        // A chain of a single chunk keeps that chunk as Start.
        if (last.chunkType != ChunkType.Start)
        {
            last.chunkType = ChunkType.End;
        }
    }

    private Chunk AddChunk(Vector2Int cell, ChunkType chunkType)
    {
        Chunk chunk = new Chunk(chunkType, new Vector2Int(cell.x * chunkWidth, cell.y * chunkHeight), chunkWidth, chunkHeight);
        chunks.Add(cell, chunk);
        return chunk;
    }
}
