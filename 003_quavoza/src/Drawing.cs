/*
 * Draws a straight line in immediate-mode GUI by stretching and rotating a 1×1 texture through
 * GUI.matrix. Every overload feeds the four-argument Vector2 version, filling in GUI.contentColor
 * and a width of 1.
 */
using UnityEngine;

public class Drawing {

	public static Texture2D lineTex;

	public static void DrawLine(Rect rect) { DrawLine(rect, GUI.contentColor, 1.0f); }
	public static void DrawLine(Rect rect, Color color) { DrawLine(rect, color, 1.0f); }
	public static void DrawLine(Rect rect, float width) { DrawLine(rect, GUI.contentColor, width); }
	/// <summary>
	/// The rect is read as a segment from its corner (x, y) to (x + width, y + height), not as an
	/// outline.
	/// </summary>
	public static void DrawLine(Rect rect, Color color, float width) {
		DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);
	}
	public static void DrawLine(Vector2 pointA, Vector2 pointB) { DrawLine(pointA, pointB, GUI.contentColor, 1.0f); }
	public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) { DrawLine(pointA, pointB, color, 1.0f); }
	public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) { DrawLine(pointA, pointB, GUI.contentColor, width); }
	public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width) {
        Matrix4x4 matrix = GUI.matrix;
        
        if(!lineTex)
            lineTex = new Texture2D(1, 1);
        
        Color savedColor = GUI.color;
        GUI.color = color;
        float angle = Vector3.Angle(pointB - pointA, Vector2.right);

        // Vector3.Angle is unsigned (0 to 180) and GUI y grows downward, so a segment rising on
        // screen gets a negative angle; from (0,0) to (3,4) the angle stays +53.13 and the length
        // is 5.
        if (pointA.y > pointB.y) angle = -angle;

        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
        GUIUtility.RotateAroundPivot(angle, pointA);
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
        // Restoring the saved matrix and color keeps the stretch and tint out of later GUI calls.
        GUI.matrix = matrix;
        GUI.color = savedColor;
	}
	
}
