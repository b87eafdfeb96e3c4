// Stand-in for Super Tilemap Editor: tilemaps in a TilemapGroup as sparse grids of uint tile data that draw nothing
// (cell size 1; 0xFFFFFFFF is the empty cell, and a cell set empty still counts in the bounds).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor;

/// <summary>
/// Packs a 16-bit tile id and a 12-bit brush id into one uint; groups look up child tilemaps by
/// name, inactive ones included.
/// </summary>
public class TilemapGroup : MonoBehaviour
{
    public STETilemap FindTilemapByName(string name) => GetComponentsInChildren<STETilemap>(true).FirstOrDefault(t => t.name == name);

    public void IterateTilemapWithAction(System.Action<STETilemap> action)
    {
        foreach (STETilemap tilemap in GetComponentsInChildren<STETilemap>(true))
            action(tilemap);
    }
}

public class STETilemap : MonoBehaviour
{
    readonly Dictionary<(int x, int y), uint> cells = new Dictionary<(int x, int y), uint>();

    public int MinGridX => cells.Count == 0 ? 0 : cells.Keys.Min(c => c.x);
    public int MinGridY => cells.Count == 0 ? 0 : cells.Keys.Min(c => c.y);
    public int MaxGridX => cells.Count == 0 ? 0 : cells.Keys.Max(c => c.x);
    public int MaxGridY => cells.Count == 0 ? 0 : cells.Keys.Max(c => c.y);

    public void SetTileData(int gridX, int gridY, uint tileData) => cells[(gridX, gridY)] = tileData;

    public uint GetTileData(int gridX, int gridY) => cells.TryGetValue((gridX, gridY), out uint tileData) ? tileData : 0xFFFFFFFF;

    public uint GetTileData(Vector2 localPosition) => GetTileData(Mathf.FloorToInt(localPosition.x), Mathf.FloorToInt(localPosition.y));

    public void ClearMap() => cells.Clear();

    /// <summary>
    /// Empty here, whereas Super Tilemap Editor's method rebuilds the tilemap mesh at once.
    /// </summary>
    public void UpdateMeshImmediate()
    {
    }
}

public struct TileData
{
    public int brushId;
    public int tileId;

    public uint BuildData()
    {
        return (uint)(tileId & 0xFFFF) | (uint)(brushId & 0xFFF) << 16;
    }

    public void SetData(uint tileData)
    {
        tileId = (int)(tileData & 0xFFFF);
        brushId = Tileset.GetBrushIdFromTileData(tileData);
    }
}

public class Tileset
{
    public static int GetBrushIdFromTileData(uint tileData)
    {
        return (int)(tileData >> 16 & 0xFFF);
    }
}
