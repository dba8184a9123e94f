using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DetectionApp
{
    /// <summary>
    /// Holds a loaded bitmap sequence, its working copies and detected edges, and draws edge and
    /// area highlights onto toShow.
    /// </summary>
    public class ImageWorkerDetection
    {
        public Bitmap toShow;
        public Bitmap[] sequence;
        public Bitmap[] workedOn;
        public Edge[][] Edges;
        public Edge detectionArea;
        public ImageList imgList;
        public GaussFilter filter;
        public Canny cannyDetector;
        public EdgeFind edgeFind;
        public ComputeVibrations vibrDet;
        public bool cannyApplied;

        public ImageWorkerDetection()
        {
            filter = new GaussFilter();
            cannyDetector = new Canny();
            edgeFind = new EdgeFind();
            vibrDet = new ComputeVibrations();
        }
        /// <summary>
        /// Get images for the detection from the given folder.
        /// </summary>
        /// <param name="path">
        /// Path from which to fetch the images
        /// </param>
        public bool getImgs(string path)
        {
            if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path);
                int bmpFiles = files.Count();
                foreach (string f in files)
                {
                    // The extension check is case-sensitive, and the loading loop uses the same
                    // test, so the count and the fill index stay in step.
                    if (!f.EndsWith(".bmp"))
                    {
                        bmpFiles--;
                    }
                }
                //image is valid only in case that there are any .bmp files in the folder
                if (bmpFiles > 0)
                {                    
                    sequence = new Bitmap[bmpFiles];
                    workedOn = new Bitmap[bmpFiles];
                    // Only the outer array is created; each image's edge array stays null until
                    // detection fills it, and highlightEdges needs it set.
                    Edges = new Edge[bmpFiles][];
                    //Saving all images to show into imagelist for easier displaying
                    imgList = new ImageList();
                    imgList.ImageSize = new Size(1, 1);
                    int index = 0;
                    // Images keep the order returned by Directory.GetFiles, which is not
                    // guaranteed to be sorted.
                    foreach (string file in files)
                    {
                        if (file.EndsWith(".bmp"))
                        {
                            sequence[index] = new Bitmap(file);
                            imgList.Images.Add(sequence[index]);
                            index++;
                        }
                    }
                    //for the showing set the first image
                    toShow = (Bitmap)sequence[0].Clone();
                    // Working copies start equal to the originals.
                    copyOrigToWork();
                    // Newly loaded images carry no Canny result yet.
                    cannyApplied = false;
                    return true;
                }
            }
            // A missing folder or no .bmp files leaves all existing state untouched.
            return false;
        }
        /// <summary>
        /// Copy all original image to imgs that will be worked on (because of the setting after highlight-done etc.)
        /// </summary>
        public void copyOrigToWork()
        {
            for(int i = 0;i < sequence.Count();i++)
            {
                // Clones, so processing workedOn leaves sequence as loaded.
                workedOn[i] = (Bitmap)sequence[i].Clone();
            }
        }
        /// <summary>
        /// Highlight an edge for better seeing where it is. It is highlited with red color.
        /// </summary>
        /// <param name="edge">
        /// The index of edge to highlight
        /// </param>
        public void highlightEdges(int edge, int selectedImageIndex)
        {
            // Edge pixels are byte offsets of a pixel's first byte in the packed 24bpp buffer;
            // edge must be a valid index into the selected image's edges.
            if (Edges[selectedImageIndex].Length != 0)
            {
                byte[] pixelValue = new byte[toShow.Width * toShow.Height * 3];
                Rectangle rec = new Rectangle(0, 0, toShow.Width, toShow.Height);
                BitmapData bmpData = toShow.LockBits(rec, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                PackedPixels.read(bmpData, pixelValue);
                for (int i = 0; i < Edges[selectedImageIndex][edge].getPixels().Count; i++)
                {
                    int pixelToDraw = Edges[selectedImageIndex][edge].getPixels()[i];
                    pixelValue[pixelToDraw] = 0;
                    pixelValue[pixelToDraw + 1] = 0;
                    // Memory order is blue, green, red, so this paints pure red.
                    pixelValue[pixelToDraw + 2] = 255;
                }
                PackedPixels.write(pixelValue, bmpData);
                toShow.UnlockBits(bmpData);
            }
        }
        /// <summary>
        /// Highlight detectionArea for better seeing what specter will be used for further computation. Highlighted with green color.
        /// </summary>
        public void highlightArea()
        {
            // detectionArea must be set; its pixels are byte offsets like edge pixels, and +1 is
            // the green byte.
            byte[] pixelValue = new byte[toShow.Width * toShow.Height * 3];
            Rectangle rec = new Rectangle(0, 0, toShow.Width, toShow.Height);
            BitmapData bmpData = toShow.LockBits(rec, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            PackedPixels.read(bmpData, pixelValue);
            for (int i = 0; i < detectionArea.getPixels().Count; i++)
            {
                int pixelToDraw = detectionArea.getPixels()[i];
                pixelValue[pixelToDraw] = 0;
                pixelValue[pixelToDraw + 1] = 255;
                pixelValue[pixelToDraw + 2] = 0;
            }
            PackedPixels.write(pixelValue, bmpData);
            toShow.UnlockBits(bmpData);
        }
        /// <summary>
        /// Saving image
        /// </summary>
        /// <param name="path">Path where image will be saved. The image will be saved to new folder with date and a new file with time inside.</param>
        public void SaveImg(string path)
        {
            string dir = path;

            // Same date folder naming as the capture side.
            dir += Path.DirectorySeparatorChar + System.DateTime.Today.ToString().Replace('.', '_').Remove(10);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            dir += Path.DirectorySeparatorChar + System.DateTime.Now.ToString("HH_mm_ss_ffffff") + ".bmp";
            // Saves toShow, including any highlights drawn on it.
            toShow.Save(dir, ImageFormat.Bmp);
        }
    }
}
