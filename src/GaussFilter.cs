using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DetectionApp
{
    /// <summary>
    /// Blurs a grayscale 24bpp bitmap in place with a square Gaussian kernel; only the first byte
    /// of each pixel is read, and the result is written to all three.
    /// </summary>
    public class GaussFilter
    {
        private void computeKernel(int size, double sigma)
        {
            this.sigma = sigma;
            // A size of 2 gives a 5x5 kernel; the kernel is rebuilt on every apply call.
            kernel = new double[2 * size + 1][];
            for (int i = 0; i < kernel.Length; i++)
            {
                kernel[i] = new double[2 * size + 1];
            }

            for (int i = 0; i < 2 * size + 1; i++)
            {
                for (int j = 0; j < 2 * size + 1; j++)
                {
                    kernel[i][j] = Math.Exp(computeExponent(i + 1, j + 1, size)) / (2.0 * Math.PI * this.sigma);
                }
            }
            normalize();
        }
        double sigma;
        /// <summary>
        /// 2D Gauss kernel
        /// </summary>
        double[][] kernel;
        /// <summary>
        /// i and j are 1-based, so the centre sits at size+1 and gets exponent 0; the squared
        /// distance from it is divided by 2*sigma^2.
        /// </summary>
        private double computeExponent(int i, int j, int size)
        {
            double exponent = (i - (size + 1)) * (i - (size + 1)) + (j - (size + 1)) * (j - (size + 1));
            exponent /= (2 * sigma * sigma);
            exponent = -1 * exponent;   
            return exponent;
        }

        /// <summary>
        /// Scales the weights to sum to 1, so the constant factor from computeKernel cancels and
        /// blurring keeps overall brightness.
        /// </summary>
        private void normalize()
        {
            double sum = 0.0;
            for (int i=0;i<kernel.Length;i++)
            {
                for (int j=0;j<kernel[i].Length;j++)
                {
                    sum += kernel[i][j];
                }
            }
            for (int i = 0; i < kernel.Length; i++)
            {
                for (int j = 0; j < kernel[i].Length; j++)
                {
                    kernel[i][j] /= sum;
                }
            }
        }
        /// <summary>
        /// Applies gauss filter to image.
        /// </summary>
        /// <param name="img">
        /// The image to apply the filter to.
        /// </param>
        /// <param name="kernelSize">
        /// Half the side of the square part of the image that is processed at once.
        /// Resulting kernel side is 2*kernelSize+1
        /// </param>
        /// <param name="sigma">
        /// The sigma for the filter. Used for computing gauss kernel.
        /// </param>
        public void apply(Bitmap img, int kernelSize, double sigma)
        {
            computeKernel(kernelSize,sigma);
            int kernelLength = kernel.Length;
            byte[][] area = new byte[kernelLength][];
            for (int i = 0; i < kernelLength; i++)
            {
                area[i] = new byte[kernelLength]; 
            }
            bool outOfRange = false;
            int w = img.Width; int h = img.Height;
            int n = h * w * 3;
            // Reads come from origPixel and writes go to newPixel, so blurred values never feed
            // later windows.
            byte[] origPixel = new byte[n];
            byte[] newPixel = new byte[n];
            Rectangle rec = new Rectangle(0, 0, w,h);
            // Rows are copied packed, without their padding; n counts exactly h*w pixels of 3
            // bytes.
            BitmapData imgData = img.LockBits(rec, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            PackedPixels.read(imgData, origPixel);
            int k = 0;
            for (int pixCounter = 0; pixCounter < n; pixCounter += 3)
            {             
                for (int i = 0; i < kernelLength; i++)
                {
                    for (int j = 0; j < kernelLength; j++)
                    {
                        // Byte offset of the window pixel at row offset i-kernelSize and column
                        // offset j-kernelSize from the current pixel.
                        k = pixCounter - 3 * kernelSize + 3 * (j + (i - kernelSize) * w);
                        // If any window pixel falls outside the buffer or in the leftmost or
                        // rightmost kernelSize columns, the pixel keeps its original value.
                        if (k < 0 || k >= n || k % (3 * w) >= 3 * (w-  kernelSize) || k % (3*w) < 3*kernelSize)
                        {
                            outOfRange = true;
                            break;
                        }
                        // Stored as [column][row]; the kernel is symmetric, so this does not
                        // change the weighted sum.
                        area[j][i] = origPixel[k];
                    }
                    if (outOfRange)
                        break;
                }
                if (outOfRange)
                {
                    newPixel[pixCounter] = origPixel[pixCounter];
                    // Reset so the next pixel is tested afresh.
                    outOfRange = false;
                }
                else
                    newPixel[pixCounter] = computePixel(area,kernelLength);
                newPixel[pixCounter + 1] = newPixel[pixCounter];
                newPixel[pixCounter + 2] = newPixel[pixCounter];
            }
            PackedPixels.write(newPixel, imgData);
            img.UnlockBits(imgData);
        }

        private byte computePixel(byte[][] area, int kernelLength)
        {
            double sum = 0.0;
            for (int i = 0; i < kernelLength; i++)
            {
                for (int j = 0; j < kernelLength; j++)
                {
                    sum += area[i][j] * kernel[i][j];
                }
            }
            // Truncated, not rounded; the weights sum to 1, so the value stays within 0..255.
            return (byte)sum;
        }
    }
}
