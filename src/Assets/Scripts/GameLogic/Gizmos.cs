/*
 * Static helpers for gizmo drawing; DrawCubeWithOutline draws a translucent filled box and then a
 * wire outline of it in the same hue.
 */
using UnityEngine;

public static class GizmosUtils
{
    public static void DrawText(GUISkin guiSkin, string text, Vector3 position, Color? color = null, int fontSize = 8, float yOffset = 0)
    {
    }
    public static void DrawWireArc(Vector3 position, Vector3 normal, Vector3 from, float angle, float radius, Color? color)
    {
    }
    public static void DrawSolidArc(Vector3 position, Vector3 normal, Vector3 from, float angle, float radius, Color? color)
    {
    }

    public static void DrawCubeWithOutline(Vector3 center, Vector3 size, Color color, float alpha, float outlineAlpha)
    {
        color.a = alpha;
        Gizmos.color = color;
        Gizmos.DrawCube(center, size);
        // Color is a struct, so changing this copy's alpha leaves the caller's value alone, and
        // Gizmos.color is global state that must be set again before each draw.
        color.a = outlineAlpha;
        Gizmos.color = color;
        Gizmos.DrawWireCube(center, size);
    }
}
