/*
 * Produces PNG bytes of the embedded 3840x2160 overlay image fitted to a given window size. A 4K
 * window gets the resource re-encoded unchanged. Other sizes pick a target size and source offset
 * from the rounded aspect ratio, then redraw the resource with bicubic scaling into a new bitmap.
 * Overlay centres the result horizontally, so a narrower result leaves side margins.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;


namespace EliteOverlay
{
    public class ImageResizer
    {
        public byte[] GetFSSOverlay(int xs, int ys)
        {
            Image resourceImage;
            int yct = 0;


                if ((xs == 3840 && ys == 2160))
                {
                    using Bitmap img = Properties.Resources.Overlay_3840x2160v2;

                    using MemoryStream s = new MemoryStream();
                    img.Save(s, ImageFormat.Png);
                    return s.ToArray();
                }


                int nw = xs;
                int nh = ys;

                // The ratio is rounded to two places, so 1920x1080 (1.777…) counts as 16:9 and is
                // scaled straight to the window size.
                if (Math.Round((double)((float)xs / (float)ys), 2) == 1.78) //16x9
                {
                    resourceImage = Properties.Resources.Overlay_3840x2160v2;
                }
                else if (Math.Round((double)((float)xs / (float)ys), 2) == 1.6) //16x10
                {
                    resourceImage = Properties.Resources.Overlay_3840x2160v2;

                    // Example for 16:10: 1920x1200 gives nh = 1080 and yct = -120, so the output
                    // is 1080 tall and the source rectangle starts 120 pixels above the image top.
                    nh = (ys * 9) / 10;
                    yct = -(ys - nh);
                }
                else
                {
                    resourceImage = Properties.Resources.Overlay_3840x2160v2;

                    // Other ratios keep 16:9 at the window height: 3440x1440 gives 2160/1440 =
                    // 1.5, so nw = 2560.
                    nw = (int)(3840f / (2160f / ys));
                }

                var destRect = new Rectangle(0,0, nw,nh);
                var destImage = new Bitmap(nw, nh);

                destImage.SetResolution(resourceImage.HorizontalResolution, resourceImage.VerticalResolution);

                using (var graphics = Graphics.FromImage(destImage))
                {
                    // SourceCopy writes the scaled pixels with their alpha rather than blending
                    // them onto the empty bitmap.
                    graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                    graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    using (var wrapMode = new ImageAttributes())
                    {
                        // Flipped tiling makes bicubic sampling at the edges read mirrored image
                        // pixels instead of a blank border.
                        wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                        graphics.DrawImage(resourceImage, destRect, 0, yct, resourceImage.Width, resourceImage.Height, GraphicsUnit.Pixel, wrapMode);
                    }
                }

                MemoryStream newThumbnailStream = new MemoryStream();
                destImage.Save(newThumbnailStream, ImageFormat.Png);

                resourceImage.Dispose();
                destImage.Dispose();

                var result = newThumbnailStream.ToArray();
                newThumbnailStream.Dispose();
                return result;
            
        }
    }
}
