/*
 * Turns raw grey frames into 24-bit bitmaps, keeps a display copy with an optional region outline,
 * and saves single frames or whole sequences as BMP files under a per-day folder.
 * LoadImageFromSerial expands each grey byte to three channels and hands them to FillBitmap, which
 * writes them into image and then clones toShow from it. changeShowed replaces toShow with a given
 * bitmap and draws the same outline on it. preview, ROI and ROIpos must be set before these calls
 * for the outline to appear.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace DetectionApp
{
    public class ImageWorkerCapture
    {
        public Bitmap image,toShow;
        public Bitmap[] sequence;
        public Rectangle ROI;
        public ImageList imgList; 
        public string path;
        public bool preview;
        public Rectangle ROIpos;

        public ImageWorkerCapture()
        {
            ROI = new Rectangle(0, 0, 0, 0);
            ROIpos = new Rectangle(0, 0, 0, 0);
            preview = false;
        }

        public void LoadImageFromSerial(byte[] data,int width,int height)
        {
            // A buffer whose length differs from width*height is ignored, so image and toShow keep
            // their previous contents.
            if (width * height == data.Length)
            {
                image = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                // Each grey byte becomes three equal B, G, R bytes, so a 2x2 frame of 4 bytes
                // yields 12.
                byte[] pixelValues = new byte[data.Length * 3];
                for (int i = 0; i < pixelValues.Length; i += 3)
                {
                    pixelValues[i] = data[i / 3];
                    pixelValues[i + 1] = data[i / 3];
                    pixelValues[i + 2] = data[i / 3];
                }
                FillBitmap(pixelValues, image);
            }
        }
    


        private void FillBitmap(byte[] pixelValues, Bitmap pic)
        {

            Rectangle rec = new Rectangle(0, 0, pic.Width, pic.Height);
            BitmapData picData = pic.LockBits(rec, ImageLockMode.ReadWrite, pic.PixelFormat);
            // Copies packed rows, each into its row of the bitmap whatever the stride.
            PackedPixels.write(pixelValues, picData);
            pic.UnlockBits(picData);
            // The outline goes on the clone, so image stays unmarked and is what SaveImg writes.
            toShow = (Bitmap)image.Clone();
            if (preview)
            {
                using (Graphics g = Graphics.FromImage(toShow))
                {
                    Pen p = new Pen(Color.FromArgb(100, Color.Red), 5);
                    // ROI is drawn relative to ROIpos: with ROI at (50,40) and ROIpos at (10,10),
                    // the outline starts at (40,30).
                    g.DrawRectangle(p, ROI.X - ROIpos.X, ROI.Y - ROIpos.Y, ROI.Width, ROI.Height);
                    p.Dispose();
                }
            }
        }

        public void changeShowed(Bitmap show)
        {
            // Nothing changes until a frame or a sequence has been loaded.
            if (image != null || sequence != null)
            {
                toShow = (Bitmap)show.Clone();
                if (preview)
                {
                    using (Graphics g = Graphics.FromImage(toShow))
                    {                       
                        Pen p = new Pen(Color.FromArgb(100, Color.Red), 5);
                        g.DrawRectangle(p, ROI.X - ROIpos.X, ROI.Y - ROIpos.Y, ROI.Width, ROI.Height);
                        p.Dispose();
                    }
                }
            }
        }

        public void SaveImg(string path, bool seq, string hz, string exposure)
        {
            string dir = path;
          
            dir += Path.DirectorySeparatorChar + System.DateTime.Today.ToString().Replace('.', '_').Remove(10);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            if (!seq)
            {
                dir += Path.DirectorySeparatorChar + System.DateTime.Now.ToString("HH_mm_ss_ffffff")+"_"+exposure + "us.bmp";
                image.Save(dir, ImageFormat.Bmp);
            }
                else
            {
                // Each sequence gets its own subfolder named by its start time, rate and exposure.
                dir += Path.DirectorySeparatorChar + "SEQ_" + System.DateTime.Now.ToString("HH_mm_ss") +"_"+ hz + "Hz_" + exposure + "us";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }                
                for (int i = 0; i < sequence.Length; i++)
                {
                    // The frame name is appended to dir and removed after saving, so every frame
                    // lands in the same subfolder.
                    dir += Path.DirectorySeparatorChar +(i+1).ToString() + System.DateTime.Now.ToString("_ffffff") + ".bmp";
                    sequence[i].Save(dir, ImageFormat.Bmp);
                    // Strips what was appended: 1 for the separator, the index digits, 7 for
                    // "_ffffff" and 4 for ".bmp", so 14 characters for frame 10.
                    dir = dir.Remove(dir.Length-(12 + (i + 1).ToString().Length));
                }
                 
            }
        }
    }
}
