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
        /// Dark (40) left of edge, bright (210) right of it, with a ramp 4 pixels wide between;
        /// the edge moves slant pixels to the right a row.
        /// </summary>
        public static Bitmap Draw(double edge, int width = Width, double slant = 0, PixelFormat format = PixelFormat.Format24bppRgb)
        {
            byte[] pixels = new byte[width * Height * 3];
            for (int i = 0; i < pixels.Length; i++)
            {
                double ramp = Math.Max(0, Math.Min(1, ((i / 3) % width - edge - slant * (i / 3 / width)) / 4 + 0.5));
                pixels[i] = (byte)Math.Round(40 + 170 * ramp);
            }
            return FromBytes(pixels, width, format);
        }

        /// <summary>
        /// A frame of Height packed rows of 3 bytes a pixel.
        /// </summary>
        public static Bitmap FromBytes(byte[] pixels, int width, PixelFormat format = PixelFormat.Format24bppRgb)
        {
            Bitmap frame = new Bitmap(width, Height, format);
            BitmapData data = frame.LockBits(new Rectangle(0, 0, width, Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int row = 0; row < Height; row++)
            {
                Marshal.Copy(pixels, row * width * 3, data.Scan0 + row * data.Stride, width * 3);
            }
            frame.UnlockBits(data);
            return frame;
        }

        /// <summary>
        /// A new folder of count frames whose edge swings sinusoidally by swing pixels around the
        /// middle, 20 frames a period, each turned as turn says.
        /// </summary>
        public static string Folder(int count, double swing, int width = Width, PixelFormat format = PixelFormat.Format24bppRgb,
            RotateFlipType turn = RotateFlipType.RotateNoneFlipNone)
        {
            string dir = NewFolder();
            for (int i = 0; i < count; i++)
            {
                using (Bitmap frame = Draw(width / 2 + swing * Math.Sin(2 * Math.PI * i / 20), width, 0, format))
                {
                    frame.RotateFlip(turn);
                    frame.Save(Path.Combine(dir, i + ".bmp"), ImageFormat.Bmp);
                }
            }
            return dir;
        }

        /// <summary>
        /// The frame as packed rows of 3 bytes a pixel, whatever its format and row padding.
        /// </summary>
        public static byte[] Bytes(Bitmap frame)
        {
            int rowLength = frame.Width * 3;
            byte[] pixels = new byte[rowLength * frame.Height];
            BitmapData data = frame.LockBits(new Rectangle(0, 0, frame.Width, frame.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            for (int row = 0; row < frame.Height; row++)
            {
                Marshal.Copy(data.Scan0 + row * data.Stride, pixels, row * rowLength, rowLength);
            }
            frame.UnlockBits(data);
            return pixels;
        }
    }
}
