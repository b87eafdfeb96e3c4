using CreativeSpore.SuperTilemapEditor;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PatternGenerator : MonoBehaviour
{
    private const string groundLayerName = "Ground";
    private const string conditionLayerName = "Condition";
    private const uint emptyTile = 0xFFFFFFFF;

    private readonly List<GameObject> spawned = new List<GameObject>();

    public void Clear()
    {
        foreach (GameObject spawnedObject in spawned)
        {
            Destroy(spawnedObject);
        }
        spawned.Clear();
    }

    public List<RectInt> FindAndApplyPatternsOnArea(RectInt area, ChunkPattern pattern, TilemapGroup tilemapGroup, List<RectInt> reserved, bool shuffle, bool overstep)
    {
        List<RectInt> taken = new List<RectInt>();
        STETilemap ground = tilemapGroup.FindTilemapByName(groundLayerName);
        List<(TilemapGroup group, RectInt bounds)> groups = pattern.patterns.Select(group => (group, FindBounds(group))).ToList();

        List<Vector2Int> places = new List<Vector2Int>();
        for (int y = area.min.y; y < area.max.y; y++)
        {
            for (int x = area.min.x; x < area.max.x; x++)
            {
                places.Add(new Vector2Int(x, y));
            }
        }
        if (shuffle)
        {
            places = places.OrderBy(place => Random.value).ToList();
        }

        foreach (Vector2Int place in places)
        {
            foreach ((TilemapGroup group, RectInt bounds) in shuffle ? groups.OrderBy(g => Random.value).ToList() : groups)
            {
                RectInt footprint = new RectInt(place, bounds.size);
                Vector2Int offset = place - bounds.min;
                bool inside = overstep || (footprint.max.x <= area.max.x && footprint.max.y <= area.max.y);
                if (!inside || (reserved != null && reserved.Any(r => r.Overlaps(footprint))) || taken.Any(r => r.Overlaps(footprint))
                    || !MatchesCondition(group.FindTilemapByName(conditionLayerName), ground, bounds, offset) || Random.value > pattern.propability)
                {
                    continue;
                }

                Apply(group, tilemapGroup, bounds, offset);
                taken.Add(footprint);
                break;
            }
        }
        return taken;
    }

    private static RectInt FindBounds(TilemapGroup group)
    {
        int minX = int.MaxValue, minY = int.MaxValue, maxX = int.MinValue, maxY = int.MinValue;
        group.IterateTilemapWithAction(tilemap =>
        {
            minX = Mathf.Min(minX, tilemap.MinGridX);
            minY = Mathf.Min(minY, tilemap.MinGridY);
            maxX = Mathf.Max(maxX, tilemap.MaxGridX);
            maxY = Mathf.Max(maxY, tilemap.MaxGridY);
        });
        return new RectInt(minX, minY, maxX - minX + 1, maxY - minY + 1);
    }

    private static bool MatchesCondition(STETilemap condition, STETilemap ground, RectInt bounds, Vector2Int offset)
    {
        for (int y = bounds.min.y; y < bounds.max.y; y++)
        {
            for (int x = bounds.min.x; x < bounds.max.x; x++)
            {
                if ((condition.GetTileData(x, y) != emptyTile) != (ground.GetTileData(x + offset.x, y + offset.y) != emptyTile))
                {
                    return false;
                }
            }
        }
        return true;
    }

    private void Apply(TilemapGroup group, TilemapGroup tilemapGroup, RectInt bounds, Vector2Int offset)
    {
        group.IterateTilemapWithAction(tilemap =>
        {
            if (tilemap.name == conditionLayerName)
            {
                return;
            }

            STETilemap target = tilemapGroup.FindTilemapByName(tilemap.name);
            for (int y = bounds.min.y; y < bounds.max.y; y++)
            {
                for (int x = bounds.min.x; x < bounds.max.x; x++)
                {
                    target.SetTileData(x + offset.x, y + offset.y, tilemap.GetTileData(x, y));
                }
            }
        });

        foreach (Transform child in group.transform)
        {
            if (child.GetComponent<STETilemap>() == null)
            {
                GameObject instance = Instantiate(child.gameObject, transform, false);
                instance.transform.localPosition = child.localPosition + new Vector3(offset.x, offset.y);
                spawned.Add(instance);
            }
        }
    }
}
