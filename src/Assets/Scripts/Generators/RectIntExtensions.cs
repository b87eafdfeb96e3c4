/*
 * Grows a RectInt by n cells on each side, so (2,2,3,1) grown by 1 gives (1,1,5,3), and picks a
 * random cell in a rect with exclusive max edges.
 */
using UnityEngine;

public static class RectIntExtensions
{
    public static RectInt Expand(this RectInt rect, int n)
    {
        return new RectInt(rect.x - n, rect.y - n, rect.width + 2 * n, rect.height + 2 * n);
    }

    public static Vector2Int RandomPositionsInRect(this RectInt rect)
    {
        return new Vector2Int(Random.Range(rect.min.x, rect.max.x), Random.Range(rect.min.y, rect.max.y));
    }
}
