/*
 * Stamps pattern groups onto a target TilemapGroup where a pattern's Condition layer matches the
 * target's Ground cell for cell. A match copies the pattern's other tilemaps into the same-named
 * target layers and clones its non-tilemap children under this object, which Clear later destroys.
 */
using CreativeSpore.SuperTilemapEditor;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PatternGenerator : MonoBehaviour
{
    private const uint emptyTile = 0xFFFFFFFF;

    private readonly List<GameObject> spawned = new List<GameObject>();

    public void Clear()
    {
        spawned.ForEach(spawnedObject => Destroy(spawnedObject));
        spawned.Clear();
    }

    public List<RectInt> FindAndApplyPatternsOnArea(RectInt area, ChunkPattern pattern, TilemapGroup tilemapGroup, List<RectInt> reserved, bool shuffle, bool overstep)
    {
        // The list is copied so the caller's list is untouched; reserved rectangles only block
        // overlaps and are dropped from the result.
        List<RectInt> taken = new List<RectInt>(reserved ?? new List<RectInt>());
        STETilemap ground = tilemapGroup.FindTilemapByName("Ground");
        IEnumerable<Vector2Int> places = Cells(area);

        // Every cell of area is tried as a lower-left corner; ToList fixes the shuffled order
        // once.
        foreach (Vector2Int place in shuffle ? places.OrderBy(p => Random.value).ToList() : places)
        {
            foreach (TilemapGroup group in shuffle ? pattern.patterns.OrderBy(g => Random.value).ToArray() : pattern.patterns)
            {
                RectInt bounds = FindBounds(group);
                RectInt footprint = new RectInt(place, bounds.size);
                // Bounds (0,0,1,2) placed at (4,3) give footprint (4,3,1,2) and offset (4,3).
                Vector2Int offset = place - bounds.min;
                STETilemap condition = group.FindTilemapByName("Condition");
                // Without overstep the footprint must end within area's right and top edges; the
                // left and bottom edges hold because place lies inside area.
                bool inside = overstep || (footprint.xMax <= area.xMax && footprint.yMax <= area.yMax);
                // The probability roll is made per fitting candidate, and the first group that
                // passes ends the search for this place. Only presence is compared, not tile ids,
                // and an empty Condition cell requires empty ground.
                if (inside && !taken.Any(r => r.Overlaps(footprint)) && Random.value <= pattern.propability
                    && Cells(bounds).All(c => (condition.GetTileData(c.x, c.y) != emptyTile) == (ground.GetTileData(c.x + offset.x, c.y + offset.y) != emptyTile)))
                {
                    Apply(group, tilemapGroup, bounds, offset);
                    taken.Add(footprint);
                    break;
                }
            }
        }
        return taken.Skip(reserved?.Count ?? 0).ToList();
    }

    private static IEnumerable<Vector2Int> Cells(RectInt rect)
    {
        return from y in Enumerable.Range(rect.y, rect.height) from x in Enumerable.Range(rect.x, rect.width) select new Vector2Int(x, y);
    }

    private static RectInt FindBounds(TilemapGroup group)
    {
        STETilemap[] tilemaps = group.GetComponentsInChildren<STETilemap>(true);
        Vector2Int min = new Vector2Int(tilemaps.Min(t => t.MinGridX), tilemaps.Min(t => t.MinGridY));
        return new RectInt(min, new Vector2Int(tilemaps.Max(t => t.MaxGridX), tilemaps.Max(t => t.MaxGridY)) - min + new Vector2Int(1, 1));
    }

    private void Apply(TilemapGroup group, TilemapGroup tilemapGroup, RectInt bounds, Vector2Int offset)
    {
        group.IterateTilemapWithAction(tilemap =>
        {
            STETilemap target = tilemapGroup.FindTilemapByName(tilemap.name);
            // Every cell in bounds is copied, empty ones included, so empty pattern cells clear
            // whatever the target had there.
            foreach (Vector2Int c in tilemap.name == "Condition" ? new Vector2Int[0] : Cells(bounds))
            {
                target.SetTileData(c.x + offset.x, c.y + offset.y, tilemap.GetTileData(c.x, c.y));
            }
        });

        foreach (Transform child in group.transform)
        {
            if (child.GetComponent<STETilemap>() == null)
            {
                // The clone is parented to this object, so the offset is local to this object and
                // not to tilemapGroup.
                GameObject instance = Instantiate(child.gameObject, transform, false);
                instance.transform.localPosition = child.localPosition + new Vector3(offset.x, offset.y);
                spawned.Add(instance);
            }
        }
    }
}
