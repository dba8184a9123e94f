using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DetectionApp
{
    /// <summary>
    /// Copies between a bitmap locked as 24bpp and a buffer of packed rows, width*3 bytes each,
    /// row by row, so that the padding GDI+ adds to make each row a multiple of 4 bytes is skipped.
    /// Pixel offsets in the buffer are then (row * width + column) * 3 whatever the stride.
    /// </summary>
    public static class PackedPixels
    {
        public static void read(BitmapData locked, byte[] pixels)
        {
            for (int row = 0; row < locked.Height; row++)
            {
                Marshal.Copy(locked.Scan0 + row * locked.Stride, pixels, row * locked.Width * 3, locked.Width * 3);
            }
        }

        public static void write(byte[] pixels, BitmapData locked)
        {
            for (int row = 0; row < locked.Height; row++)
            {
                Marshal.Copy(pixels, row * locked.Width * 3, locked.Scan0 + row * locked.Stride, locked.Width * 3);
            }
        }
    }
}
