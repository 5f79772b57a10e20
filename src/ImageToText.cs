/*
 * Writes a texture to a text file as run-length encoded pixels. The first line is "width,height",
 * and each later line is one run of identical consecutive colours written as "r,g,b-count" with
 * five decimals. TextToImage reads this format back.
 */
using System.IO;
using UnityEngine;

public class ImageToText :MonoBehaviour
{
    public Texture2D inputImage;

    void Start()
    {
        SaveCompressedImageDataToFile(inputImage, "Assets/image_data_compressed_precise.txt");
    }

    void SaveCompressedImageDataToFile(Texture2D texture, string filePath)
    {
        int width = texture.width;
        int height = texture.height;
        // GetPixels requires a readable texture and returns the pixels row by row, which sets the
        // order of the runs.
        Color[] pixels = texture.GetPixels();

        using (StreamWriter writer = new StreamWriter(filePath))
        {
            writer.WriteLine($"{width},{height}");

            int count = 1;
            // The first pixel opens the first run, so the texture must have at least one pixel.
            Color currentPixel = pixels[0];

            for (int i = 1; i < pixels.Length; i++)
            {
                // Alpha takes part in this comparison but is never written, so two colours that
                // differ only in alpha become separate runs with the same text.
                if (pixels[i] == currentPixel)
                {
                    count++;
                }
                else
                {
                    // For example, red, red, blue writes "1.00000,0.00000,0.00000-2" here, and the
                    // blue run is written later.
                    writer.WriteLine($"{RoundToFiveDigits(currentPixel.r)},{RoundToFiveDigits(currentPixel.g)},{RoundToFiveDigits(currentPixel.b)}-{count}");
                    currentPixel = pixels[i];
                    count = 1;
                }
            }
            // The last run has no following pixel to end it, so it is written after the loop.
            writer.WriteLine($"{RoundToFiveDigits(currentPixel.r)},{RoundToFiveDigits(currentPixel.g)},{RoundToFiveDigits(currentPixel.b)}-{count}");
            Debug.Log($"Compressed and precise image data saved to {filePath}");
        }
    }

    string RoundToFiveDigits(float value)
    {
        // "F5" gives exactly five decimal places, for example 0.5 becomes "0.50000".
        return value.ToString("F5");
    }
}
