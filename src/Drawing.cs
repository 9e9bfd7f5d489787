/*
 * Draws straight lines in immediate-mode GUI by stretching and rotating a one-pixel texture. The
 * shorter overloads fill in GUI.contentColor and a width of 1, and a Rect runs from its top-left
 * corner to its bottom-right corner. Every overload ends in the four-argument Vector2 version.
 */
using UnityEngine;

public class Drawing
{
    public static Texture2D lineTex;

    public static void DrawLine(Rect rect) { DrawLine(rect, GUI.contentColor, 1.0f); }
    public static void DrawLine(Rect rect, Color color) { DrawLine(rect, color, 1.0f); }
    public static void DrawLine(Rect rect, float width) { DrawLine(rect, GUI.contentColor, width); }
    public static void DrawLine(Rect rect, Color color, float width) { DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB) { DrawLine(pointA, pointB, GUI.contentColor, 1.0f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) { DrawLine(pointA, pointB, color, 1.0f); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) { DrawLine(pointA, pointB, GUI.contentColor, width); }
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
    {
        Matrix4x4 matrix = GUI.matrix;
        // The 1x1 texture is created once, on first use, and shared by all later calls.
        if (!lineTex) { lineTex = new Texture2D(1, 1); }
        Color savedColor = GUI.color;
        GUI.color = color;
        float angle = Vector3.Angle(pointB - pointA, Vector2.right);
        // Vector3.Angle gives an unsigned 0 to 180 degrees. The angle is negated when pointB lies
        // higher on screen, because GUI y grows downward.
        if (pointA.y > pointB.y) { angle = -angle; }
        // For example, A(0,0) to B(3,4) stretches the unit square to 5 by width, then rotates it
        // 53.13 degrees about A.
        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
        GUIUtility.RotateAroundPivot(angle, pointA);
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
        // Restoring the matrix and color keeps this transform and tint out of later GUI calls.
        GUI.matrix = matrix;
        GUI.color = savedColor;
    }
}
