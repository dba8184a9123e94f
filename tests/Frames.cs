using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace DetectionApp.Tests
{
    /// <summary>
    /// Test frames: 24bpp grey bitmaps with a dark/bright vertical edge, and temporary folders.
    /// </summary>
    static class Frames
    {
        public const int Width = 40;
        public const int Height = 32;

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "detectionapp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Dark (40) left of edge, bright (210) right of it, with a ramp 4 pixels wide between.
        /// </summary>
        public static Bitmap Draw(double edge)
        {
            byte[] pixels = new byte[Width * Height * 3];
            for (int i = 0; i < pixels.Length; i++)
            {
                double ramp = Math.Max(0, Math.Min(1, ((i / 3) % Width - edge) / 4 + 0.5));
                pixels[i] = (byte)Math.Round(40 + 170 * ramp);
            }
            Bitmap frame = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
            BitmapData data = frame.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, frame.PixelFormat);
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            frame.UnlockBits(data);
            return frame;
        }

        /// <summary>
        /// A new folder of count frames whose edge swings sinusoidally by swing pixels around the
        /// middle, 20 frames a period.
        /// </summary>
        public static string Folder(int count, double swing)
        {
            string dir = NewFolder();
            for (int i = 0; i < count; i++)
            {
                using (Bitmap frame = Draw(Width / 2 + swing * Math.Sin(2 * Math.PI * i / 20)))
                {
                    frame.Save(Path.Combine(dir, i + ".bmp"), ImageFormat.Bmp);
                }
            }
            return dir;
        }

        public static byte[] Bytes(Bitmap frame)
        {
            byte[] pixels = new byte[frame.Width * frame.Height * 3];
            BitmapData data = frame.LockBits(new Rectangle(0, 0, frame.Width, frame.Height), ImageLockMode.ReadOnly, frame.PixelFormat);
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            frame.UnlockBits(data);
            return pixels;
        }
    }
}
