// Stand-in for Super Tilemap Editor (CreativeSpore.SuperTilemapEditor): tilemaps as sparse grids of uint tile data
// (cell size 1, 0xFFFFFFFF is the empty cell; a cell set empty still counts in the bounds) that draw nothing, grouped
// under a TilemapGroup.
using System.Collections.Generic;
using UnityEngine;

namespace CreativeSpore.SuperTilemapEditor
{
    public class TilemapGroup : MonoBehaviour
    {
        public STETilemap FindTilemapByName(string name)
        {
            foreach (STETilemap tilemap in GetComponentsInChildren<STETilemap>(true))
            {
                if (tilemap.gameObject.name == name)
                    return tilemap;
            }
            return null;
        }

        public void IterateTilemapWithAction(System.Action<STETilemap> action)
        {
            foreach (STETilemap tilemap in GetComponentsInChildren<STETilemap>(true))
                action(tilemap);
        }
    }

    public class STETilemap : MonoBehaviour
    {
        readonly Dictionary<(int x, int y), uint> cells = new Dictionary<(int x, int y), uint>();
        bool boundsDirty;
        int minX, minY, maxX, maxY;

        public int MinGridX { get { UpdateBounds(); return minX; } }
        public int MinGridY { get { UpdateBounds(); return minY; } }
        public int MaxGridX { get { UpdateBounds(); return maxX; } }
        public int MaxGridY { get { UpdateBounds(); return maxY; } }

        public void SetTileData(int gridX, int gridY, uint tileData)
        {
            cells[(gridX, gridY)] = tileData;
            boundsDirty = true;
        }

        public uint GetTileData(int gridX, int gridY)
        {
            return cells.TryGetValue((gridX, gridY), out uint tileData) ? tileData : 0xFFFFFFFF;
        }

        public uint GetTileData(Vector2 localPosition)
        {
            return GetTileData(Mathf.FloorToInt(localPosition.x), Mathf.FloorToInt(localPosition.y));
        }

        public void ClearMap()
        {
            cells.Clear();
            boundsDirty = true;
        }

        public void UpdateMeshImmediate()
        {
        }

        void UpdateBounds()
        {
            if (!boundsDirty)
                return;
            boundsDirty = false;
            minX = minY = int.MaxValue;
            maxX = maxY = int.MinValue;
            foreach ((int x, int y) in cells.Keys)
            {
                minX = System.Math.Min(minX, x);
                minY = System.Math.Min(minY, y);
                maxX = System.Math.Max(maxX, x);
                maxY = System.Math.Max(maxY, y);
            }
            if (cells.Count == 0)
                minX = minY = maxX = maxY = 0;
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
}
