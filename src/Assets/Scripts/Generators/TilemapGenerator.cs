/*
 * Builds a tile level on named layers of a TilemapGroup from the chunks and connections produced
 * by the base Generator's Generate. A run clears all earlier state and optionally seeds Unity's
 * random generator. It fills solid ground over the chunk grid, then carves out rooms and
 * connections. Pattern sets are then stamped over map, chunk and room areas in a fixed order, and
 * a shared list of reserved rectangles collects environment placements. Wires are routed between
 * connection points and to environment pieces. Finally, background is painted under every cell
 * that is not ground.
 */
using CreativeSpore.SuperTilemapEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(TilemapGroup))]
[RequireComponent(typeof(PatternGenerator))]
public class TilemapGenerator : Generator
{
    #region Variables
    /// <summary>
    /// When set, seed is passed to UnityEngine.Random.InitState before anything is generated.
    /// </summary>
    [SerializeField] private bool useSeed;
    [SerializeField] private int seed;

    /// <summary>
    /// groundId is also read back by FillBackground to skip solid cells, and wiresId by
    /// CheckConnection to detect wire already laid.
    /// </summary>
    [SerializeField] private int groundId;
    [SerializeField] private int backgroundId;
    [SerializeField] private int wiresId;

    TilemapGroup tilemapGroup;
    PatternGenerator patternGenerator;

    [Header("Patterns")]
    public ChunkPattern[] mapGround;
    public ChunkPattern[] chunkGround;
    public ChunkPattern[] roomGround;

    public ChunkPattern[] chunkEnvironment;
    public ChunkPattern[] roomEnvironment;

    public ChunkPattern[] chunkEnemies;
    public ChunkPattern[] roomEnemies;
    public ChunkPattern[] mapWires;

    public ChunkPattern[] mapCleaners;
    public ChunkPattern[] mapCoins;

    /// <summary>
    /// Looked up with FindTilemapByName, so they must match the tilemap names in the group.
    /// </summary>
    private const string backgroundLayerName = "Background";
    private const string environmentLayerName = "Environment";
    private const string wiresLayerName = "Wires";
    private const string groundLayerName = "Ground";
    #endregion

    #region Built-in methods
    /// <summary>
    /// Awake is called even when this component is disabled, so the enabled check keeps a disabled
    /// generator from building.
    /// </summary>
    private void Awake()
    {
        if (enabled)
        {
            FullGanerateMap();
        }
    }

    private void Start()
    {
    }
    #endregion

    #region Main methods
    [ContextMenu("Generate")]
    public void FullGanerateMap()
    {
        // Components are fetched on every call, so running this from the context menu does not
        // depend on Awake having run.
        tilemapGroup = GetComponent<TilemapGroup>();
        patternGenerator = GetComponent<PatternGenerator>();
        // Clearing chunks, connections, patterns and every layer first makes repeated calls
        // rebuild from scratch.
        connections.Clear();
        chunks.Clear();
        patternGenerator.Clear();
        tilemapGroup.IterateTilemapWithAction(tilemap => tilemap.ClearMap());

        if (useSeed)
        {
            // Seeding comes before Generate and all drawing, so every later UnityEngine.Random
            // call follows from the seed.
            UnityEngine.Random.InitState(seed);
        }
        Generate();

        // Rooms and connections carve cells out of the ground filled first; swapping these steps
        // would leave the rooms solid.
        FillGround();
        DrawRooms();
        DrawConnections();

        // These ground passes, the cleaner pass and the enemy pass give null for reserved, so
        // their placements are not recorded for later passes.
        DrawPatternsOnMapArea(mapGround, null, true, false);
        DrawPatternsOnChunkArea(chunkGround, null, true, false);
        DrawPatternsOnRoomArea(roomGround, null, true, false);

        DrawPatternsOnMapArea(mapCleaners, null, true, false);
        DrawPatternsOnChunkArea(chunkEnemies, null, true, false);
        // Collects rectangles placed by room environment and then chunk environment, and is handed
        // on to the map coin pass.
        List<RectInt> reservedAreas = new List<RectInt>();
        DrawPatternsOnRoomArea(roomEnvironment, reservedAreas, true, false);
        DrawEnvironment(chunkEnvironment, reservedAreas, true, false);
        // Must follow DrawEnvironment, which fills the per-chunk environment lists that wires are
        // routed to.
        DrawWires();
        DrawPatternsOnMapArea(mapWires, null, true, false);
        DrawPatternsOnMapArea(mapCoins, reservedAreas, true, false);


        // Background runs after every ground edit so it sees the final ground layer; all meshes
        // are then rebuilt at once.
        FillBackground();
        tilemapGroup.IterateTilemapWithAction(tilemap => tilemap.UpdateMeshImmediate());
        GC.Collect();
    }

    /// <summary>
    /// Every pattern with nonzero propability is applied inside the roomBounds, grown by
    /// pattern.expand, of each chunk whose chunkType is among the pattern's selected elements.
    /// Rectangles it reports are appended to reserved when a list is given.
    /// </summary>
    private void DrawPatternsOnRoomArea(ChunkPattern[] chunkPattern, List<RectInt> reserved = null, bool shuffle = true, bool overstep = false)
    {
        foreach (ChunkPattern pattern in chunkPattern)
        {
            if (pattern.propability == 0)
            {
                continue;
            }

            IEnumerable<int> chunkTypes = pattern.ReturnSelectedElements();
            IEnumerable<Chunk> filteredChunks = chunks.values.Where(x => chunkTypes.Contains((int)x.chunkType));
            foreach (Chunk currentChunk in filteredChunks)
            {
                RectInt areaToDraw = currentChunk.roomBounds.Expand(pattern.expand);
                List<RectInt> occupiedAreas = patternGenerator.FindAndApplyPatternsOnArea(areaToDraw, pattern, tilemapGroup, reserved, shuffle, overstep);
                if (reserved != null)
                {
                    reserved.AddRange(occupiedAreas);
                }
            }
        }
    }

    /// <summary>
    /// Same as DrawPatternsOnRoomArea, but it draws over each chunk's chunkBounds instead of
    /// roomBounds.
    /// </summary>
    private void DrawPatternsOnChunkArea(ChunkPattern[] chunkPattern, List<RectInt> reserved = null, bool shuffle = true, bool overstep = false)
    {
        foreach (ChunkPattern pattern in chunkPattern)
        {
            if (pattern.propability == 0)
            {
                continue;
            }

            IEnumerable<int> chunkTypes = pattern.ReturnSelectedElements();
            IEnumerable<Chunk> filteredChunks = chunks.values.Where(x => chunkTypes.Contains((int)x.chunkType));
            foreach (Chunk currentChunk in filteredChunks)
            {
                RectInt areaToDraw = currentChunk.chunkBounds.Expand(pattern.expand);
                List<RectInt> occupiedAreas = patternGenerator.FindAndApplyPatternsOnArea(areaToDraw, pattern, tilemapGroup, reserved, shuffle, overstep);
                if (reserved != null)
                {
                    reserved.AddRange(occupiedAreas);
                }
            }
        }
    }

    /// <summary>
    /// Applies each pattern over every connection's expanded bounds, with no chunk-type filter and
    /// without recording placements in reserved.
    /// </summary>
    private void DrawPatternsOnConnectionArea(ChunkPattern[] chunkPattern, List<RectInt> reserved = null, bool shuffle = true, bool overstep = false)
    {
        foreach (ChunkPattern pattern in chunkPattern)
        {
            if (pattern.propability == 0)
            {
                continue;
            }

            foreach (Connection currentConnection in connections)
            {
                RectInt areaToDraw = currentConnection.connectionBounds.Expand(pattern.expand);
                patternGenerator.FindAndApplyPatternsOnArea(areaToDraw, pattern, tilemapGroup, reserved, shuffle, overstep);

            }
        }
    }

    /// <summary>
    /// Like DrawPatternsOnChunkArea, but it also stores each placed rectangle in the chunk's
    /// environment list, which DrawWires later uses as wire endpoints.
    /// </summary>
    private void DrawEnvironment(ChunkPattern[] chunkPattern, List<RectInt> reserved = null, bool shuffle = true, bool overstep = false)
    {
        foreach (ChunkPattern pattern in chunkPattern)
        {
            if (pattern.propability == 0)
            {
                continue;
            }

            IEnumerable<int> chunkTypes = pattern.ReturnSelectedElements();
            IEnumerable<Chunk> filteredChunks = chunks.values.Where(x => chunkTypes.Contains((int)x.chunkType));
            foreach (Chunk currentChunk in filteredChunks)
            {
                RectInt areaToDraw = currentChunk.chunkBounds.Expand(pattern.expand);
                List<RectInt> occupiedAreas = patternGenerator.FindAndApplyPatternsOnArea(areaToDraw, pattern, tilemapGroup, reserved, shuffle, overstep);
                currentChunk.environment.AddRange(occupiedAreas);
                reserved?.AddRange(occupiedAreas);
            }
        }
    }

    /// <summary>
    /// Each pattern is applied once over the whole map, with bounds recomputed per pattern from the
    /// current layer extents.
    /// </summary>
    private void DrawPatternsOnMapArea(ChunkPattern[] chunkPattern, List<RectInt> reserved = null, bool shuffle = true, bool overstep = false)
    {
        foreach (ChunkPattern pattern in chunkPattern)
        {
            if (pattern.propability == 0)
            {
                continue;
            }

            RectInt areaToDraw = CalculateMapBounds().Expand(pattern.expand);
            patternGenerator.FindAndApplyPatternsOnArea(areaToDraw, pattern, tilemapGroup, reserved, shuffle, overstep);

        }
    }

    /// <summary>
    /// Union of every layer's grid extents. Because it starts from zeros, the result always
    /// contains the origin. Example: layers spanning x -5..20 and 3..30 give minX -5, maxX 30 and
    /// width 35.
    /// </summary>
    private RectInt CalculateMapBounds()
    {
        int minX = 0, minY = 0, maxX = 0, maxY = 0;

        tilemapGroup.IterateTilemapWithAction(tilemap =>
        {
            if (minX > tilemap.MinGridX)
            {
                minX = tilemap.MinGridX;
            }

            if (minY > tilemap.MinGridY)
            {
                minY = tilemap.MinGridY;
            }

            if (maxX < tilemap.MaxGridX)
            {
                maxX = tilemap.MaxGridX;
            }

            if (maxY < tilemap.MaxGridY)
            {
                maxY = tilemap.MaxGridY;
            }
        });

        return new RectInt(minX, minY, maxX - minX, maxY - minY);
    }

    /// <summary>
    /// First joins each connection's start and end wire points. Then, for each chunk, it links the
    /// point from RandomPositionsInRect in every environment rectangle to the chunk's wire point,
    /// stopping at existing wire.
    /// </summary>
    private void DrawWires()
    {
        STETilemap wires = tilemapGroup.FindTilemapByName(wiresLayerName);
        foreach (Connection currentConnection in connections)
        {
            ConnectPointsUsingWires(currentConnection.start.wireConnection, currentConnection.end.wireConnection, wires, false);
        }

        // Reused across chunks and cleared each time.
        List<Vector2Int> toClosest = new List<Vector2Int>();
        foreach (Chunk chunk in chunks.values)
        {
            toClosest.Clear();
            toClosest.AddRange(chunk.environment.Select(x => x.RandomPositionsInRect()));
            Vector2Int wireConnection = chunk.wireConnection;
            foreach (Vector2Int point in toClosest)
            {
                ConnectPointsUsingWires(point, wireConnection, wires, true);
            }
        }
    }

    private Vector2Int FindNearestPoint(Vector2Int point, List<Vector2Int> points)
    {
        float closestDistance = float.MaxValue;
        Vector2Int closest = points[0];
        foreach (Vector2Int currentPoint in points)
        {
            float distance = Vector2Int.Distance(point, currentPoint);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closest = currentPoint;
            }
        }
        return closest;
    }

    /// <summary>
    /// Lays an L-shaped path one tile per step. When end is both right of and above start, x is
    /// walked first; otherwise y is walked first. Example: (0,0) to (2,1) paints (0,0), (1,0),
    /// (2,0), (2,1). The end tile is painted after the loop, because the loop exits on reaching it.
    /// </summary>
    private void ConnectPointsUsingWires(Vector2Int start, Vector2Int end, STETilemap wires, bool stopOnConnection)
    {
        Vector2Int currentPos = start;
        Vector2Int lastPos = currentPos;
        TileData tileData = new TileData() { brushId = wiresId };
        
        // An axis whose end is not greater, including equal, gets -1. An equal axis is never
        // stepped, because each axis is only stepped until it matches.
        Vector2Int direction = new Vector2Int(end.x > start.x ? 1 : -1, end.y > start.y ? 1 : -1);
        bool xFirst = end.x > start.x && end.y > start.y;

        while (currentPos != end)
        {
            // On the first step lastPos equals start, so all four neighbours count. When it stops
            // here, the tile after the loop marks the touching cell.
            if (stopOnConnection && CheckConnection(currentPos, lastPos,  wires))
            {
                break;
            }

            lastPos = currentPos;
            wires.SetTileData(currentPos.x, currentPos.y, tileData.BuildData());

            if (xFirst)
            {
                if (currentPos.x != end.x)
                {
                    currentPos.x += direction.x;
                }
                else
                {
                    currentPos.y += direction.y;
                }
            }
            else
            {
                if (currentPos.y != end.y)
                {
                    currentPos.y += direction.y;
                }
                else
                {
                    currentPos.x += direction.x;
                }
            }
        }
        wires.SetTileData(currentPos.x, currentPos.y, tileData.BuildData());
    }

    /// <summary>
    /// True if any orthogonal neighbour other than last holds the wires brush.
    /// </summary>
    private bool CheckConnection(Vector2Int cur, Vector2Int last, STETilemap wires)
    {
        bool result = false;

        Vector2Int right = new Vector2Int(cur.x + 1, cur.y);
        Vector2Int left = new Vector2Int(cur.x - 1, cur.y);
        Vector2Int top = new Vector2Int(cur.x, cur.y + 1);
        Vector2Int bot = new Vector2Int(cur.x, cur.y - 1);

        if (left != last && Tileset.GetBrushIdFromTileData(wires.GetTileData(left)) == wiresId)
        {
            result = true;
        }
        if (right != last && Tileset.GetBrushIdFromTileData(wires.GetTileData(right)) == wiresId)
        {
            result = true;
        }
        if (top != last && Tileset.GetBrushIdFromTileData(wires.GetTileData(top)) == wiresId)
        {
            result = true;
        }
        if (bot != last && Tileset.GetBrushIdFromTileData(wires.GetTileData(bot)) == wiresId)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Loops the chunk grid from bounds.min through bounds.max inclusive. Each cell is filled with
    /// ground padded 2 tiles on every side, so neighbouring blocks overlap.
    /// </summary>
    private void FillGround()
    {

        RectInt bounds = chunks.bounds;

        TileData groundData = new TileData { brushId = groundId };
        STETilemap ground = tilemapGroup.FindTilemapByName(groundLayerName);

        for (int y = bounds.min.y; y <= bounds.max.y; y++)
        {
            for (int x = bounds.min.x; x <= bounds.max.x; x++)
            {
                // Example: chunkWidth 10 and x 1 start at tile 8 and span 14 tiles, covering
                // 8..21.
                FillArea(x * chunkWidth - 2, y * chunkHeight - 2, chunkWidth + 4, chunkHeight + 4, groundData.BuildData(), ground);
            }
        }
    }

    /// <summary>
    /// Each chunk's room rect is local to its chunk, so it is offset by the chunk position and
    /// overwritten on ground with 0xFFFFFFFF.
    /// </summary>
    private void DrawRooms()
    {
        STETilemap ground = tilemapGroup.FindTilemapByName(groundLayerName);
        foreach (Chunk currentChunk in chunks.values)
        {
            RectInt r = currentChunk.room;
            Vector2Int pos = currentChunk.position + r.min;
            FillArea(pos.x, pos.y, r.size.x, r.size.y, 0xFFFFFFFF, ground);
        }
    }

    /// <summary>
    /// A connection's boundsRect is offset from its start chunk's position.
    /// </summary>
    private void DrawConnections()
    {
        STETilemap ground = tilemapGroup.FindTilemapByName(groundLayerName);
        foreach (Connection currentConnection in connections)
        {
            RectInt r = currentConnection.boundsRect;
            Vector2Int pos = currentConnection.start.position + r.min;
            FillArea(pos.x, pos.y, r.size.x, r.size.y, 0xFFFFFFFF, ground);
        }
    }


    /// <summary>
    /// x,y is the minimum corner; a width or height of zero or less writes nothing.
    /// </summary>
    private void FillArea(int x, int y, int width, int height, uint tileData, STETilemap tilemap)
    {
        for (int j = 0; j < height; j++)
        {
            for (int i = 0; i < width; i++)
            {
                tilemap.SetTileData(x + i, y + j, tileData);
            }
        }
    }

    /// <summary>
    /// Scans the ground layer's extents, with the max bound exclusive, and paints background
    /// wherever the ground brush is not groundId.
    /// </summary>
    public void FillBackground()
    {
        STETilemap ground = tilemapGroup.FindTilemapByName(groundLayerName);
        STETilemap background = tilemapGroup.FindTilemapByName(backgroundLayerName);
        TileData bgTileData = new TileData() { brushId = backgroundId };
        TileData groundTileData = new TileData();

        for (int y = ground.MinGridY; y < ground.MaxGridY; y++)
        {
            for (int x = ground.MinGridX; x < ground.MaxGridX; x++)
            {
                // One TileData is reused, and SetData decodes each raw cell so its brushId can be
                // compared.
                groundTileData.SetData(ground.GetTileData(x, y));
                if (groundTileData.brushId != groundId)
                {
                    background.SetTileData(x, y, bgTileData.BuildData());
                }
            }
        }
    }
    #endregion
}
