/*
 * Turns a bitmap into a two-valued edge map in place, in the steps of the Canny method. applyCanny
 * locks the image as 24-bit pixels, and applyOperator convolves the first byte of each pixel with
 * a 3x3 kernel and with its transpose to get a gradient magnitude and angle. Optional non-maximum
 * suppression thins the magnitudes, optional Otsu replaces both thresholds, applyThreshold sorts
 * values into 0, 128 or 255, and applyEdgeTrack resolves the 128s. The steps share one int array
 * laid out like the byte buffer and use only every third slot, and the thresholds pass through
 * fields, so the order of calls in applyCanny matters.
 */
using System;

namespace DetectionApp
{
    public class Canny
    {
        /// <summary>
        /// Each kernel is indexed [col][row], like the window computeGrad reads it against, so its
        /// negative weights at [*][0] lie in the top row and it responds to change along Y, as
        /// its name says; the X response is taken by reading the same kernel transposed.
        /// </summary>
        private int[][] robinsY;
        private int[][] prewittY;
        private int[][] sobelY;
        private int[][] scharrY;
        /// <summary>
        /// applyCanny sets both through setThresh, and Otsu may replace them; applyThreshold reads
        /// them, so after a call they hold the values that run actually used.
        /// </summary>
        public int lowerThresh;
        public int upperThresh;
        public Canny()
        {
            //first initialize all arrays, then fill them with values
            // initialize with Robins operator
            robinsY = new int[3][];
            for (int i = 0; i < 3; i++)
            {
                this.robinsY[i] = new int[3];
            }
            this.robinsY[0][0] = -1;
            this.robinsY[1][0] = -1;
            this.robinsY[2][0] = -1;
            this.robinsY[0][1] = 1;
            this.robinsY[1][1] = -2;
            this.robinsY[2][1] = 1;
            this.robinsY[0][2] = 1;
            this.robinsY[1][2] = 1;
            this.robinsY[2][2] = 1;
           
            // initialize with Prewitt operator
            this.prewittY = new int[3][];
            for (int i = 0; i < 3; i++)
            {
                this.prewittY[i] = new int[3];
            }
            this.prewittY[0][0] = -1;
            this.prewittY[1][0] = -1;
            this.prewittY[2][0] = -1;
            this.prewittY[0][1] = 0;
            this.prewittY[1][1] = 0;
            this.prewittY[2][1] = 0;
            this.prewittY[0][2] = 1;
            this.prewittY[1][2] = 1;
            this.prewittY[2][2] = 1;

            // initialize Sobel operator
            this.sobelY = new int[3][];
            for (int i = 0; i < 3; i++)
            {
                this.sobelY[i] = new int[3];
            }
            this.sobelY[0][0] = -1;
            this.sobelY[1][0] = -2;
            this.sobelY[2][0] = -1;
            this.sobelY[0][1] = 0;
            this.sobelY[1][1] = 0;
            this.sobelY[2][1] = 0;
            this.sobelY[0][2] = 1;
            this.sobelY[1][2] = 2;
            this.sobelY[2][2] = 1;

            // initiailize Scharr operator
            this.scharrY = new int[3][];
            for (int i = 0; i < 3; i++)
            {
                this.scharrY[i] = new int[3];
            }
            this.scharrY[0][0] = -3;
            this.scharrY[1][0] = -10;
            this.scharrY[2][0] = -3;
            this.scharrY[0][1] = 0;
            this.scharrY[1][1] = 0;
            this.scharrY[2][1] = 0;
            this.scharrY[0][2] = 3;
            this.scharrY[1][2] = 10;
            this.scharrY[2][2] = 3;
        }

        /// <summary>
        /// Names match exactly and by case, so any other text, "sobel" included, gets the Sobel
        /// kernel. The field's own array is returned, so writing to the result changes the kernel
        /// for later calls.
        /// </summary>
        private int[][] chooseOper(string oper)
        {
            // choose operator
            switch (oper)
            {
                case "Sobel":
                    {
                        return this.sobelY;
                    }
                case "Robins":
                    {
                        return this.robinsY;
                    }
                case "Prewitt":
                    {
                        return this.prewittY;
                    }
                case "Scharr":
                    {
                        return this.scharrY;
                    }
                default:
                    {
                        return this.sobelY;
                    }
            }
        }

        /// <summary>
        /// Gives the mode number that applyEdgeTrack tests. "Apply" gives 0 and "Keep" gives 1; any
        /// other text, misspellings included, gives 2, which drops every weak edge.
        /// </summary>
        private int chooseEdgeTrack(string edgeTrack)
        {
            // choose application in edge tracking test
            if (edgeTrack.Equals("Apply"))
            {
                return 0;
            }
            else if (edgeTrack.Equals("Keep"))
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// The bitmap is overwritten in place with the edge map, worked on as packed rows of 3 bytes
        /// a pixel.
        /// </summary>
        public void applyCanny(string oper, string edgeTrack, System.Drawing.Bitmap img, bool nonMax, int lowerThresh,
            int upperThresh, bool otsu)
        {
            // gradient magnitude is stored and processed in the first channel of each pixel
            setThresh(lowerThresh, upperThresh);
            int[][] usedOper = chooseOper(oper);
            int application = chooseEdgeTrack(edgeTrack);
            byte[] data;
            byte[] grayscale;
            int[] gradMagnitude;
            int[] gradDir;
            System.Drawing.Rectangle imgRect;
            System.Drawing.Imaging.BitmapData imgBitData;
            int imgWidth = img.Width;
            int imgHeight = img.Height;
            // The buffers hold exactly three bytes per pixel with no row padding. For example, a
            // 10x4 image gives 120 slots, and gradient values sit only at indices 0, 3, 6 and so
            // on.
            int dataComp = imgHeight * imgWidth * 3;

            data = new byte[dataComp];
            grayscale = new byte[dataComp];
            gradDir = new int[dataComp];
            imgRect = new System.Drawing.Rectangle(0, 0, imgWidth, imgHeight);
            // Locked as 24bpp whatever the bitmap's own format, so every pixel is three bytes.
            imgBitData = img.LockBits(imgRect, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            PackedPixels.read(imgBitData, data);

            // Only the first byte of each pixel is read, and the magnitudes come back in a new
            // array the size of data.
            gradMagnitude = applyOperator(data, usedOper, imgWidth, imgHeight, gradDir);  

            // Canney detector
            if (nonMax)
            {
                // Suppression runs before Otsu, so Otsu's histogram is built from the thinned
                // magnitudes rather than the raw ones.
                applyNonMax(gradMagnitude, gradDir, imgWidth);
            }

            if (otsu)
            {
                this.upperThresh = otsuThresh(gradMagnitude);
                // The integer division rounds down: an Otsu level of 75 gives a lower threshold of
                // 37.
                this.lowerThresh = this.upperThresh / 2;
            }

            applyThreshold(gradMagnitude);
            // In all three modes every 128 ends up as 0 or 255, so the byte cast below loses
            // nothing, even where raw magnitudes had gone above 255.
            applyEdgeTrack(gradMagnitude, imgWidth, application);

            // Copies the single result channel into all three bytes, so the image comes out gray:
            // black or white per pixel.
            for (int i = 0; i < dataComp; i += 3)
            {
                grayscale[i] = (byte)gradMagnitude[i];
                grayscale[i + 1] = (byte)gradMagnitude[i];
                grayscale[i + 2] = (byte)gradMagnitude[i];
            }

            PackedPixels.write(grayscale, imgBitData);
           
            // The bitmap is unlocked only after the result has been written into the locked
            // buffer, which is what makes the edge map appear in img.
            img.UnlockBits(imgBitData);
        }

        /// <summary>
        /// Returns the gradient magnitude at each pixel's first index and writes the angle in
        /// degrees into gradDir at the same index. The window size comes from the kernel, so with
        /// the 3x3 kernels windowMedian is 1.
        /// </summary>
        private int[] applyOperator(byte[] data, int[][] usedOper, int imgWidth, int imgHeight, int[] gradDir)
        {
            int windowSize = usedOper.Length;
            int windowMedian = windowSize / 2;
            byte[][] window = new byte[windowSize][];
            int currPixel;
            int dataLength = data.Length;
            bool outOfRange = false;
            int[] newValueOfPixel = new int[dataLength];
            int ix;
            int iy;
            double angle;
            double gradDegrees;
            int magn;


            // create new 2D array
            for (int i = 0; i < windowSize; i++)
            {
                window[i] = new byte[windowSize];
            }

            currPixel = 0;
            for (int pixel = 0; pixel < dataLength; pixel += 3)
            {
                for (int i = 0; i < windowSize; i++)
                {
                    for (int j = 0; j < windowSize; j++)
                    {
                        // fill the window array
                        currPixel = ((pixel - (3 * windowMedian)) + 3 * (j + (i - windowMedian) * imgWidth));
                                                
                        // A cell counts as outside when it leaves the buffer or lies in column 0
                        // or the last column, so only pixels in columns 2 to width-3 and rows 1 to
                        // height-2 get a gradient. With width 6, only columns 2 and 3 do.
                        if (!(currPixel >= 0 && currPixel < dataLength 
                            && ((currPixel % (3 * imgWidth)) < 3 * (imgWidth - windowMedian)) 
                            && ((currPixel % (3 * imgWidth)) >= 3 * (windowMedian))))
                        {
                            outOfRange = true;
                            break;
                        }

                        // Stored transposed as window[col][row], which pairs with the kernel
                        // layout so the Y pass sees vertical change.
                        window[j][i] = data[currPixel];

                    }
                    
                    if (outOfRange)
                    {
                        break;
                    }
                }
                if (outOfRange)
                {
                    // Border pixels get magnitude 0 and keep direction 0, and the flag is cleared
                    // so the next pixel starts fresh.
                    newValueOfPixel[pixel] = 0;
                    outOfRange = false;
                    continue;
                }

                // apply cannys
                iy = computeGrad(window, usedOper, windowSize, true);
                ix = computeGrad(window, usedOper, windowSize, false);

                // compute radians and convert to degrees
                angle = Math.Atan2(iy, ix);
                gradDegrees = angle * 180 / Math.PI;
                gradDir[pixel] = (int)gradDegrees;

                // The square root of the sum of squares, truncated: ix 30 and iy 40 give 50. With
                // Sobel a full dark-to-bright step gives 1020 on one axis, so values are not held
                // to 255.
                magn = (int)Math.Pow((ix*ix) + (iy*iy), 0.5);
                newValueOfPixel[pixel] = magn;
            }
            
            return newValueOfPixel;
        }

        private void setThresh(int lowerThresh, int upperThresh)
        {
            this.lowerThresh = lowerThresh;
            this.upperThresh = upperThresh;
        }

        /// <summary>
        /// A plain multiply-and-sum over the window. With Sobel on a window whose top row is 0 and
        /// bottom row is 10, the Y pass gives 10 + 20 + 10 = 40, and the X pass gives 0 because
        /// each column of the transpose sums to zero.
        /// </summary>
        private int computeGrad(byte[][] area, int[][] oper, int operLength, bool direction)
        {
            // direction true == Y ; direction false == X
            int gradientSum = 0;
            if (direction)
            {
                for (int i = 0; i < operLength; i++)
                {
                    for (int j = 0; j < operLength; j++)
                    {
                        gradientSum += area[i][j] * oper[i][j];
                    }
                }
            }
            else
            {
                for (int i = 0; i < operLength; i++)
                {
                    for (int j = 0; j < operLength; j++)
                    {
                        gradientSum += area[i][j] * oper[j][i];
                    }
                }
            }
            return gradientSum;
        }

        /// <summary>
        /// Keeps a magnitude only if it is no smaller than both neighbours along its quantised
        /// direction, compared with the magnitudes before this pass. A two-pixel border per side
        /// is zeroed, so every neighbour index used below stays inside the row.
        /// </summary>
        private void applyNonMax(int[] grad, int[] dir, int imgWidth)
        {
            int dataLength = grad.Length;
            int[] orig = (int[])grad.Clone();
            
            for (int pixel = 0; pixel < dataLength; pixel += 3)
            {

                // out of range fill
                if (pixel < 0 || pixel >= dataLength || (pixel % (3 * imgWidth)) >= (3 * (imgWidth - 2)) || (pixel % (3 * imgWidth)) < 3 * 2)
                {
                    grad[pixel] = 0;
                    continue;
                }

                // The angle is overwritten with its bin number, so after this pass dir holds 1 to
                // 4, not degrees.
                dir[pixel] = getQuadrant(dir[pixel]); // get quadrant

                switch (dir[pixel])
                {
                    // Bin 1 compares the left and right neighbours, bin 2 the pixels above and
                    // below, bin 3 up-left and down-right, and bin 4 up-right and down-left.
                    // Because ties pass (>=), a ridge two pixels wide with equal values keeps
                    // both.
                    case 1:
                        if (grad[pixel] >= orig[pixel - 3] && grad[pixel] >= orig[pixel + 3])
                        {
                            break;
                        }
                        else
                        {
                            grad[pixel] = 0;
                            break;
                        }
                    case 2:
                        if (grad[pixel] >= orig[pixel - (3 * imgWidth)] && grad[pixel] >= orig[pixel + (3 * imgWidth)])
                        {
                            break;
                        }
                        else
                        {
                            grad[pixel] = 0;
                            break;
                        }
                    case 3:
                        if (grad[pixel] >= orig[pixel - (3 * imgWidth) - 3] && grad[pixel] >= orig[pixel + (3 * imgWidth) + 3])
                        {
                            break;
                        }
                        else
                        {
                            grad[pixel] = 0;
                            break;
                        }
                    case 4:
                        if (grad[pixel] >= orig[pixel - (3 * imgWidth) + 3] && grad[pixel] >= orig[pixel + (3 * imgWidth) - 3])
                        {
                            break;
                        }
                        else
                        {
                            grad[pixel] = 0;
                            break;
                        }
                    default:
                        {
                            grad[pixel] = 0;
                            break;
                        }
                }
            }
        }
     
        /// <summary>
        /// Folds negative angles by adding 180, so opposite directions share a bin, then splits
        /// into 45-degree bins. For example, -45 becomes 135 and gives 4, 100 gives 2, and 170
        /// gives 1.
        /// </summary>
        private int getQuadrant(int dir)
        {
            if (dir < 0)
            {
                dir += 180;
            }
            if ((dir >= 0 && dir < 23) || dir > 158)
            {
                return 1;
            }
            else if (dir >= 23 && dir < 68)
            {
                return 3;
            }
            else if (dir >= 68 && dir < 113)
            {
                return 2;
            }
            else
            {
                return 4;
            }
        }

        /// <summary>
        /// Values under the lower threshold become 0, values over the upper become 255, and values
        /// between them, both ends included, become 128. With 50 and 100: 49 gives 0, 50 and 100
        /// give 128, and 101 gives 255.
        /// </summary>
        private void applyThreshold(int[] grad)
        {
            for (int i = 0; i < grad.Length; i+=3)
            {
                if (grad[i] < lowerThresh)
                {
                    grad[i] = 0;
                }
                else if (grad[i] > upperThresh)
                {
                    grad[i] = 255;
                }
                else
                {
                    grad[i] = 128;
                }
            }
        }

        /// <summary>
        /// Otsu's method over the used slots: picks the level maximising between-class variance,
        /// count_low * count_high * (mean_low - mean_high)^2. Returns 0 when all samples are equal,
        /// since no split then has two classes.
        /// </summary>
        public int otsuThresh(int[] data)
        {
            int dataLength = data.Length;
            int sampleCount = dataLength / 3;
            int grayMax = 0;
            double lowMean;
            int lowCount = 0;
            double sumHist = 0;
            int highCount;

            double sumEpsilon = 0;
            double sumEpsilonOld = 0;

            for (int i = 0; i < dataLength; i += 3)
            {
                if (data[i] > grayMax)
                {
                    grayMax = data[i];
                }
            }
            int[] histogram;
            // The histogram is indexed by the value itself, so it needs values of 0 or more; the
            // square-root magnitudes always are.
            histogram = new int[grayMax + 1];

            for (int i = 0; i < histogram.Length; i++)
            {
                histogram[i] = 0;
            }

            for (int i = 0; i < dataLength; i += 3)
            {
                histogram[data[i]]++;
            }

            double meanSum = 0;
            double highMean = 0;
            int outputThresh = 0;

            for (int i = 0; i < histogram.Length; i++)
            {
                meanSum += i * histogram[i];
            }

            // The result is the last level of the low class, and because only a strictly larger
            // score replaces it, ties keep the lowest level. With samples 0, 0, 10, 10: level 0
            // scores 2 * 2 * 10^2 = 400, levels 1 to 9 score the same 400, and level 10 breaks the
            // loop, so 0 is returned.
            for (int i = 0; i < histogram.Length; i++)
            {
                lowCount += histogram[i];
                // Empty levels before the first occupied one are skipped; otherwise lowMean would
                // divide by zero.
                if (lowCount != 0)
                {
                    highCount = sampleCount - lowCount;
                    // Once every sample is in the low class there is no high class, and no later
                    // level can split the samples.
                    if (highCount == 0)
                    {
                        break;
                    }
                    sumHist += i * histogram[i];
                    lowMean = sumHist / lowCount;
                    highMean = (meanSum - sumHist) / highCount;
                    double meanDiff = lowMean - highMean;

                    sumEpsilon = lowCount * (highCount * meanDiff * meanDiff);

                    if (sumEpsilon > sumEpsilonOld)
                    {
                        sumEpsilonOld = sumEpsilon;
                        outputThresh = i;
                    }
                }
                else
                {
                    continue;
                }
            }
            return (outputThresh);
        }

        /// <summary>
        /// Mode 0 keeps a 128 only if one of its eight neighbours is 255, mode 1 keeps every 128,
        /// and mode 2 drops them all. Values change in place and in scan order, so a weak pixel
        /// promoted earlier can promote a weak pixel after it, but not one before it.
        /// </summary>
        private void applyEdgeTrack(int[] data, int imgWidth, int application)
        {
            int position = 0;
            bool wasHigh = false;
            for (int pixel = 0; pixel < data.Length; pixel+=3)
            {
                if (data[pixel] == 128
                    && application == 0)        // checks if user choice is edge track apply
                {
                    wasHigh = false;
                    // iteration in 3x3 area
                    for (int q = 0; q < 3; q++)
                    {
                        for (int w = 0; w < 3; w++)
                        {
                            // This is the same 3x3 offset formula as in applyOperator with a
                            // median of 1. It includes the pixel itself, which is 128 here and so
                            // never matches.
                            position = (pixel - 3 + 3 * (w + (q - 1) * imgWidth));
                            // The bounds test keeps neighbour rows above the first row and below
                            // the last row out of the array.
                            if (position > 0 && position < data.Length && data[position] == 255)
                            {
                                wasHigh = true;
                                break;
                            }
                        }
                        if (wasHigh)
                        {
                            break;
                        }
                    }
                    if (wasHigh)
                    {
                        data[pixel] = 255;
                    }
                    else
                    {
                        data[pixel] = 0;
                    }
                }
                else if (data[pixel] == 128
                    && application == 1)
                {
                    data[pixel] = 255;
                }
                else if (data[pixel] == 128 && application == 2)
                {
                    data[pixel] = 0;
                }
            }
          
        }
    }
   
}
