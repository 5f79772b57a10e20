/*
 * Rebuilds a texture from the run-length text format that ImageToText writes and shows it in a
 * RawImage. The header gives the size, and each later line is expanded into its run of pixels in
 * file order before one SetPixels call.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class TextToImage : MonoBehaviour
{
    public RawImage rawImage;
    public string filePath;

    void Start()
    {
        Texture2D texture = LoadCompressedImageDataFromFile(filePath);
        rawImage.texture = texture;


    }

    Texture2D LoadCompressedImageDataFromFile(string filePath)
    {
        // The whole file is read into memory at once.
        string[] lines = File.ReadAllLines(filePath);
        string[] dimensions = lines[0].Split(',');
        int width = int.Parse(dimensions[0]);
        int height = int.Parse(dimensions[1]);

        Texture2D texture = new Texture2D(width, height);
        // Run counts should add up to width × height. Any pixels a short file leaves out stay at
        // (0,0,0,0).
        Color[] pixels = new Color[width * height];

        int index = 0;
        for (int i = 1; i < lines.Length; i++)
        {
            // For example, "0.50000,0.25000,1.00000-3" gives three pixels of that colour.
            string[] parts = lines[i].Split('-');
            string[] rgb = parts[0].Split(',');
            float r = float.Parse(rgb[0]);
            float g = float.Parse(rgb[1]);
            float b = float.Parse(rgb[2]);
            int count = int.Parse(parts[1]);

            // Alpha was not stored, so every rebuilt pixel is opaque.
            Color color = new Color(r, g, b);
            for (int j = 0; j < count; j++)
            {
                // Runs that add up to more than width × height throw IndexOutOfRangeException
                // here.
                pixels[index++] = color;
            }
        }

        texture.SetPixels(pixels);
        // Apply uploads the pixel data set on the CPU side so the RawImage can show it.
        texture.Apply();

        return texture;
    }
}
