/*
 * Produces resized System.Drawing bitmaps from an image file and builds a bitmap from raw BMP
 * bytes. The three file-based methods open the source with new Bitmap(path) and draw it into a new
 * bitmap using high-quality bicubic interpolation. They then dispose the source and the Graphics,
 * and return null if anything inside the try throws. The caller owns the bitmap that is returned.
 */
using System;
using System.Linq;
using System.Web;
using System.Drawing;
using System.Drawing.Drawing2D;

public class ImageController
{
    public ImageController()
    {

    }

    /// <summary>
    /// Stretches the source to exactly 200 by 200 whatever its aspect ratio. A 400 by 100 image is
    /// halved in width and doubled in height.
    /// </summary>
    public static Bitmap CreateThumbnail(string imagePath)
    {
        Bitmap resultImage = null;
        try
        {
            Bitmap origImage = new Bitmap(imagePath);
            int width = 200;
            int height = 200;
            resultImage = new Bitmap(width, height);
            // Under Mono, MakeTransparent replaces the bitmap's native image, so it must run before
            // a Graphics is taken from the bitmap.
            resultImage.MakeTransparent();
            Graphics g = Graphics.FromImage(resultImage);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(origImage, 0, 0, width, height);
            origImage.Dispose();
            g.Dispose();
        }
        catch (Exception)
        {
            return null;
        }
            return resultImage;
        
    }
    /// <summary>
    /// Same steps as CreateThumbnail, but the output is fixed at 160 by 160.
    /// </summary>
    public static Bitmap CreateSmallThumbnail(string imagePath)
    {
        Bitmap resultImage = null;
        try
        {
            Bitmap origImage = new Bitmap(imagePath);
            int width = 160;
            int height = 160;
            resultImage = new Bitmap(width, height);
            // Before the Graphics is taken, as in CreateThumbnail.
            resultImage.MakeTransparent();
            Graphics g = Graphics.FromImage(resultImage);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(origImage, 0, 0, width, height);
            origImage.Dispose();
            g.Dispose();
        }
        catch (Exception)
        {
            return null;
        }
        return resultImage;
    }

    /// <summary>
    /// Images under 90 wide and under 95 high are returned as loaded, with no copy. Otherwise the
    /// longer side is halved, and the other side is scaled by ratio = (long / 2) / long and
    /// truncated. An 800 by 600 image gives ratio 0.5 and a 400 by 300 result; 301 by 100 gives 150
    /// / 301 ≈ 0.498 and 150 by 49. A side that truncates to 0 makes the Bitmap constructor throw,
    /// so null is returned.
    /// </summary>
    public static Bitmap CreateMidSizeImage(string imagePath)
    {
        Bitmap resultImage = null;
        try
        {
            int thumbWidth = 0;
            int thumbHeight = 0;
            decimal updatedWidth = 90;
            decimal updateHeight = 95;
            Bitmap origImage = new Bitmap(imagePath);
            decimal ratio;
            if (origImage.Width < updatedWidth && origImage.Height < updateHeight)
            {
                return origImage;
            }
            else if (origImage.Width > origImage.Height)
            {
                ratio = (decimal)(origImage.Width / 2) / origImage.Width;
                thumbWidth = origImage.Width/2;
                updateHeight = origImage.Height * ratio;
                thumbHeight = (int)updateHeight;
            }
            else
            {
                ratio = (decimal)(origImage.Height / 2) / origImage.Height;
                thumbHeight = origImage.Height/ 2;
                updatedWidth = origImage.Width * ratio;
                thumbWidth = (int)updatedWidth;
            }

            resultImage = new Bitmap(thumbWidth, thumbHeight);
            Graphics g = Graphics.FromImage(resultImage);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            // Fills white first, so any transparent parts of the source come out white rather than
            // transparent.
            g.FillRectangle(Brushes.White, 0, 0, thumbWidth, thumbHeight);
            // draw the image into the target bitmap
            g.DrawImage(origImage, 0, 0, thumbWidth, thumbHeight);
            origImage.Dispose();
            g.Dispose();
        }
        catch (Exception)
        {
            return null;
        }
        return resultImage;
    }
    // create a bitmap from a file
   public static Bitmap GetBitmap(byte[] buf)
   {
       // Reads the width at byte 18, the height at byte 22 and the pixel-data start at byte 10 of
       // a BMP header, each as a 16-bit value. For a 2 by 2 image with data at 54, pixel (0,1)
       // comes from bytes 54 to 57, pixel (1,1) from 58 to 61, and row 0 starts at byte 62.
       short width = BitConverter.ToInt16(buf, 18);
       short height = BitConverter.ToInt16(buf, 22);
       Bitmap bmp = new Bitmap(width, height);
       int offset = BitConverter.ToInt16(buf, 10);
       int index = offset;
       for (int y = 0; y < height; y++)
       {
           for (int x = 0; x < width; x++)
           {
               // Each pixel takes four bytes with no row padding. The fourth byte is alpha and the
               // first three are blue, green and red. Rows are filled from the bottom up.
               bmp.SetPixel(x, (height - 1) - y, Color.FromArgb(buf[index + 3], buf[index + 2], buf[index + 1], buf[index + 0]));
               index += 4;
           }
       }
       return bmp;
   }
}
