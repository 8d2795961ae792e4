/*
 * Returns a new texture the same size as the source, rotated by angle degrees about its centre.
 * Each destination pixel is inverse-mapped to a source coordinate and sampled nearest-neighbour,
 * and samples landing off the source become transparent. Rot_x and Rot_y apply the 2D rotation
 * matrix, and the loops step the sample point by rotated unit vectors.
 */
using UnityEngine;

public static class TextureHelper
{
    public static Texture2D RotateTexture(Texture2D tex, float angle)
    {
        Texture2D result = new Texture2D(tex.width, tex.height);
        int w = tex.width;
        int h = tex.height;
        int i, j;
        float u0, v0, columnU, columnV;

        // Source coordinate sampled for destination pixel (0,0): the corner offset from the
        // centre, rotated, then moved back; at angle 0 this is (0, 0).
        float x0 = Rot_x(angle,-w/2.0f,-h/2.0f) + w/2.0f;
        float y0 = Rot_y(angle,-w/2.0f,-h/2.0f) + h/2.0f;

        // Per-column and per-row steps through the source. At angle 90 a destination column step
        // moves (0, 1) in the source and a row step moves (-1, 0).
        float dx_x = Rot_x(angle, 1.0f, 0.0f);
        float dx_y = Rot_y(angle, 1.0f, 0.0f);

        float dy_x = Rot_x(angle, 0.0f, 1.0f);
        float dy_y = Rot_y(angle, 0.0f, 1.0f);

        u0 = x0;
        v0 = y0;

        for (i = 0; i < tex.width; i++)
        {
            columnU = u0;
            columnV = v0;

            for (j = 0; j < tex.height; j++)
            {
                // The step is applied after sampling, so row j reads from its own start point.
                result.SetPixel(
                    (int)Mathf.Floor(i),
                    (int)Mathf.Floor(j),
                    GetPixel(tex, columnU, columnV));
                columnU += dy_x;
                columnV += dy_y;
            }
            u0 += dx_x;
            v0 += dx_y;
        }

        // SetPixel changes stay on the CPU copy until Apply uploads them, so without this the
        // rendered texture would not show the rotated pixels.
        result.Apply();
        return result;
    }

    private static Color GetPixel(Texture2D tex, float x, float y)
    {
        Color color;
        int xInt = (int) Mathf.Floor(x);
        int yInt = (int) Mathf.Floor(y);
        
        // Negative coordinates, and those greater than the width or height, return Color.clear.
        if ((xInt > tex.width) || (xInt < 0) || (yInt > tex.height) || (yInt < 0))
        {
            color = Color.clear;
        }
        else
        {
            color = tex.GetPixel(xInt, yInt);
        }
        return color;
    }

    private static float Rot_x(float angle, float x, float y)
    {
        // Converts degrees to radians before taking cosine and sine.
        float cos = Mathf.Cos(angle / 180.0f * Mathf.PI);
        float sin = Mathf.Sin(angle / 180.0f * Mathf.PI);
        return (x * cos + y * (-sin));
    }
    
    private static float Rot_y(float angle, float x, float y)
    {
        float cos = Mathf.Cos(angle / 180.0f * Mathf.PI);
        float sin = Mathf.Sin(angle / 180.0f * Mathf.PI);
        return (x * sin + y * cos);
    }
}
