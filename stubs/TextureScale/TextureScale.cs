// Stand-in for the Unify-wiki TextureScale script (global namespace): nearest-neighbour resize of a texture in place.
using UnityEngine;

public static class TextureScale
{
    public static void Point(Texture2D tex, int newWidth, int newHeight)
    {
        // Unlike the Unify script, which splits the rows among worker threads, this resamples all
        // of them on the calling thread.
        Color[] source = tex.GetPixels();
        int width = tex.width;
        int height = tex.height;
        Color[] target = new Color[newWidth * newHeight];
        float ratioX = (float)width / newWidth;
        float ratioY = (float)height / newHeight;
        for (int y = 0; y < newHeight; y++)
        {
            int row = (int)(ratioY * y) * width;
            for (int x = 0; x < newWidth; x++)
            {
                target[y * newWidth + x] = source[row + (int)(ratioX * x)];
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(target);
        tex.Apply();
    }
}
