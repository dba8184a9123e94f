/*
 * Measures an object's vibration from a sequence of frames taken at a fixed real interval with a
 * stroboscopic phase step. computeDiffs must run first. It assigns times to the frames and
 * subtracts each frame from the next at the pixels of a detection area. It then reduces every
 * difference to one mean change and derives onePixelChange from a brightness histogram.
 * magnifyMovement reuses the stored differences to exaggerate motion in the frames.
 * computeRealDistance turns the mean changes into position changes, a position track, a zero
 * offset and an amplitude, and exportData writes these out, so it needs computeRealDistance to
 * have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using static System.Math;

namespace DetectionApp
{
    public class ComputeVibrations
    {
        /// <summary>
        /// One entry per input frame, in sequence order, each with its computed times.
        /// </summary>
        private picture[] pictures;
        /// <summary>
        /// diffs[i] holds frame i+1 minus frame i at the area pixels; its shape and index order
        /// depend on vertical, see createArrayDiffs and computeDiff.
        /// </summary>
        private int[][][] diffs;
        /// <summary>
        /// One rounded mean change per consecutive frame pair, so one entry shorter than pictures.
        /// </summary>
        private int[] meanGradChange;
        private double[] positionChange;
        /// <summary>
        /// Cumulative position per frame, starting at 0 before any zero offset is added.
        /// </summary>
        private double[] position;
        /// <summary>
        /// Distance in histogram bins between the dark-side and bright-side peaks of area
        /// brightness; exportData labels it the brightness change for a one-pixel shift, and
        /// computePositionChange divides by it.
        /// </summary>
        private int onePixelChange;
        /// <summary>
        /// focalLength and pixelSize feed only the object pixel size computed in
        /// computeRealDistance.
        /// </summary>
        private const int focalLength = 50000;
        private const int pixelSize = 6;
        // The shortest real time between two frames, in microseconds.
        private const int minFramePeriod = 50000;
        private double objectPixelSize;
        private double zeroOffset;
        private int freq;
        /// <summary>
        /// True when the area has more rows than pixels in its first row; decides both the diffs
        /// layout and the walk order in computeDiff.
        /// </summary>
        private bool vertical;
        /// <summary>
        /// Set by computeRealDistance: 0 when checkIfMovement finds no motion, otherwise the
        /// rounded mean of the largest absolute positions.
        /// </summary>
        public int amplitude;
        //**************************************************************************************
        private class picture
        {
            public Bitmap pic;
            public int timeReal;
            public int timeStrobo;
            public picture(Bitmap pic, int timeReal, int timeStrobo)
            {
                this.pic = pic;
                this.timeReal = timeReal;
                this.timeStrobo = timeStrobo;
            }
        }
        //**************************************************************************************
        public ComputeVibrations()
        {
        }
        //**************************************************************************************
        private void fillPicturesTime(Bitmap[] sequence)
        {
            // The real clock advances by computePeriod and the stroboscopic clock by a twentieth
            // of one vibration period. For freq 100, real times go 0, 50500, 101000 and strobo
            // times go 0, 500, 1000. This works because 50500 is five whole periods plus a
            // twentieth, so each frame samples the motion one twentieth of a cycle later.
            pictures = new picture[sequence.Length];
            int period = computePeriod(freq);
            int stroboPeriod = 1000000 / (freq * 20);
            int realtime = 0;
            int stroboTime = 0;
            for (int i = 0; i < pictures.Length; i++)
            {
                pictures[i] = new picture(sequence[i], realtime, stroboTime);
                realtime += period;
                stroboTime += stroboPeriod;
            }
        }
        //**************************************************************************************
        public void computeDiffs(Edge area, Bitmap[] sequence, int freq)
        {
            // freq is stored before fillPicturesTime reads it, and createArrayDiffs needs pictures
            // to exist, so this order must stay.
            this.freq = freq;
            fillPicturesTime(sequence);
            createArrayDiffs(area);//also computing vertical
            // The first frame's size sets rect and the buffer length for every frame.
            int width = sequence[0].Width;
            int height = sequence[0].Height;
            // Frames are copied as packed rows of 3 bytes a pixel; pixel indices in an Edge are
            // byte offsets in this layout.
            int bLen = height * width * 3;
            Rectangle rect = new Rectangle(0, 0, width, height);
            BitmapData pic1data;
            BitmapData pic2data;
            byte[] data1 = new byte[bLen];
            byte[] data2 = new byte[bLen];

            // diffs[i] pairs frame i with frame i+1, giving one fewer difference than frames.
            for (int i = 0; i < pictures.Length - 1; i++)
            {
                pic1data = pictures[i].pic.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                PackedPixels.read(pic1data, data1);
                pictures[i].pic.UnlockBits(pic1data);

                pic2data = pictures[i+1].pic.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                PackedPixels.read(pic2data, data2);
                pictures[i + 1].pic.UnlockBits(pic2data);

                computeDiff(area, data1, data2, diffs[i]);
            }
            // Both summaries need diffs and pictures to be complete, which this order ensures.
            meanGradsCompute();
            computePixelChange(area);
        }
        //**************************************************************************************
        /// <summary>
        /// Computes differnece between two greyscale frames based on area and saves to result
        /// </summary>
        /// <param name="area"></param>
        /// <param name="data1"></param>
        /// <param name="data2"></param>
        /// <param name="result"></param>
        private void computeDiff(Edge area, byte[] data1, byte[] data2, int[][] result)
        {
            // The enumerator walks the area's pixels in ascending byte offset: top row first, then
            // left to right. Each MoveNext therefore yields the next pixel of the current area
            // row. Only the first byte of each pixel is compared.
            List<int>.Enumerator pixel = area.getPixels().GetEnumerator();
            if (vertical)
            {
                for (int row = 0; row < result.Length; row++)
                {
                    for (int col = 0; col < result[row].Length; col++)
                    {
                        pixel.MoveNext();
                        // The later frame minus the earlier one, as in the horizontal case below.
                        result[row][col] = data2[pixel.Current] - data1[pixel.Current];
                    }
                }
            }
            else
            {
                // Here result.Length is the first row's width and result[0].Length the area
                // height. The outer loop goes over area rows and the inner loop over pixels in a
                // row, so pixel k of the walk lands at [k % width][k / width]. Every row is taken
                // to have the first row's width.
                for (int col = 0; col < result[0].Length; col++)
                {
                    for (int row = 0; row < result.Length; row++)
                    {
                        pixel.MoveNext();
                        result[row][col] = data2[pixel.Current] - data1[pixel.Current];
                    }
                }
            }
        }
        //**************************************************************************************
        /// <summary>
        /// creates array of differneces based on chosen area and antecedes
        /// you should get two dim array containig integers, but you can just create one dim
        /// array containing one dim arrays containg integers
        /// </summary>
        /// <param name="area"></param>
        private void createArrayDiffs(Edge area)
        {
            // One set of diff arrays per consecutive frame pair.
            diffs = new int[pictures.Length - 1][][];
            int width = pictures[0].pic.Width;
            int height = computeHeight(area, width);
            // Tall areas keep one array per area row, each with that row's own width. Wide areas
            // get one array per position along the first row, each as long as the area height. For
            // rows 10 to 14 with 40 pixels in the first row, height 5 is not above 40, so each
            // diffs[i] is 40 arrays of 5.
            if (height > computeWidth(area, 0, width))
            {
                vertical = true;
                for (int i = 0; i < diffs.Length; i++)
                {
                    diffs[i] = new int[height][];
                    for (int h = 0; h < height; h++)
                    {
                        diffs[i][h] = new int[computeWidth(area, h, width)];
                    }
                }
            }
            else
            {
                vertical = false;
                for (int i = 0; i < diffs.Length; i++)
                {
                    diffs[i] = new int[computeWidth(area, 0, width)][];
                    for (int w = 0; w < computeWidth(area, 0, width); w++)
                    {
                        diffs[i][w] = new int[height];
                    }
                }
            }
        }
        //**************************************************************************************
        private int computeHeight(Edge area, int imgWidth)
        {
            // Row count from first to last pixel, relying on a sorted pixel list, e.g. rows 10 to 14
            // give 5.
            return ((area.getPixels().Last() / (imgWidth * 3)) - (area.getPixels().First() / (imgWidth * 3)) + 1);
        }
        //**************************************************************************************
        private int computeWidth(Edge area, int row, int imgWidth)
        {
            // row counts from the area's first row. The pixels must be sorted, both for First to
            // be the top row and for the early break.
            List<int> pixels = area.getPixels();
            int currentRow = pixels.First() / (imgWidth * 3);
            int checkingRow = row + currentRow;
            int width = 0;
            foreach(int einPixel in pixels)
            {
                // Counts area pixels whose byte offset falls inside the given row, where a row
                // spans imgWidth*3 bytes.
                if(einPixel >= checkingRow * imgWidth * 3 && einPixel < (checkingRow + 1) * imgWidth * 3)
                {
                    width++;
                }
                // In sorted order no later pixel can fall in the checked row once one lies past
                // it.
                if(einPixel > (checkingRow + 1) * imgWidth * 3)
                {
                    break;
                }
            }
            return width;
        }
        //**************************************************************************************
        /// <summary>
        /// does the action magnification so that the vibrations aren't so skimpy
        /// movement is magnified by magFactor
        /// </summary>
        /// <param name="area"></param>
        /// <param name="pics"></param>
        /// <param name="magFactor"></param>
        public void magnifyMovement(Edge area, Bitmap[] pics, int magFactor)
        {
            // Frame 0 is left unchanged, and frame i gets diffs[i-1] scaled. The differences used
            // are those stored by computeDiffs, not recomputed from these bitmaps. Each buffer is
            // read, changed and written back while its bitmap stays locked.
            int width = pics[0].Width;
            int height = pics[0].Height;
            int bLen = height * width * 3;
            Rectangle rect = new Rectangle(0, 0, width, height);
            BitmapData picData;
            byte[] data = new byte[bLen];

            for (int i = 1; i < pics.Length; i++)
            {
                picData = pics[i].LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                PackedPixels.read(picData, data);
                magnifyDiffOnePic(area, data, diffs[i - 1], magFactor);
                PackedPixels.write(data, picData);
                pics[i].UnlockBits(picData);
            }
        }
        //**************************************************************************************
        /// <summary>
        /// magnifies one picture based on the results of differences for the picture
        /// </summary>
        /// <param name="area"></param>
        /// <param name="data"></param>
        /// <param name="diff"></param>
        /// <param name="magFactor"></param>
        private void magnifyDiffOnePic(Edge area, byte[] data, int[][] diff, int magFactor)
        {
            // Walks the area pixels in the same order as computeDiff. The row and col counters
            // only serve to count diff.Length times diff[row].Length pixels.
            List<int>.Enumerator pixel = area.getPixels().GetEnumerator();
            int dif;
            int result;
            for (int row = 0; row < diff.Length; row++)
            {
                for (int col = 0; col < diff[row].Length; col++)
                {
                    pixel.MoveNext();
                    // computeDiff stores the k-th pixel of a horizontal area's walk at
                    // [k % width][k / width], so it is read back from there.
                    int k = row * diff[row].Length + col;
                    // The pixel already holds the earlier value plus d, so adding (magFactor - 1)
                    // times d makes the change magFactor times d; for example, d 10 with magFactor
                    // 3 adds 20.
                    dif = (vertical ? diff[row][col] : diff[k % diff.Length][k / diff.Length]) * (magFactor - 1);
                    // Clamp to the byte range: 100 plus 200 gives 255, and 30 minus 50 gives 0.
                    if (dif + data[pixel.Current] > 255)
                    {
                        result = 255;
                    }
                    else if (dif + data[pixel.Current] < 0)
                    {
                        result = 0;
                    }
                    else
                    {
                        result = data[pixel.Current] + dif;
                    }
                    // All three bytes get the same value, so the pixel is written as grey.
                    data[pixel.Current] = (byte)result;
                    data[pixel.Current + 1] = (byte)result;
                    data[pixel.Current + 2] = (byte)result;
                }
            }
        }
        //**************************************************************************************
        private int getMean(int[] diff)
        {
            // Math.Round rounds halves to even by default, so a mean of 2.5 gives 2 and 3.5 gives
            // 4.
            double sum = 0;
            for (int i = 0; i < diff.Length; i++)
            {
                sum += diff[i];
            }
            sum /= diff.Length;

            return (int)Round(sum);
        }
        //**************************************************************************************
        private void meanGradsCompute()
        {
            meanGradChange = new int[diffs.Length];
            for (int i = 0; i < meanGradChange.Length; i++)
            {
                meanGradChange[i] = meanGradCompute(diffs[i]);
            }
        }
        //**************************************************************************************
        private int meanGradCompute(int[][] diffs)
        {
            // Sums each inner array and averages those sums over the outer arrays. With the
            // layouts from createArrayDiffs this sums across the area's short side and averages
            // along its long side. For a tall area with row sums 12, 15 and 9, the result is 12.
            int[] outArr = new int[diffs.Length];
            for (int i = 0; i < diffs.Length; i++)
            {
                for (int j = 0; j < diffs[i].Length; j++)
                {
                    outArr[i] += diffs[i][j];
                }
            }
            return getMean(outArr);
        }
        //**************************************************************************************
        private void computePixelChange(Edge area)
        {
            // The left peak is searched from the dark end. The right peak is searched from the
            // bright end by reversing the histogram and mapping the index back as 255 minus it.
            // Peaks at 30 and 220 give 190.
            int[] hist = computeHistogramOverAllPic(area);
            int leftIndex = getLocalMaxIndex(hist);
            Array.Reverse(hist);
            int rightIndex = 255 - getLocalMaxIndex(hist);

            onePixelChange = rightIndex - leftIndex;
        }
        //**************************************************************************************
        private int[] computeHistogramOverAllPic(Edge area)
        {
            // Counts the first byte of every area pixel over all frames, not only over the pairs
            // used for diffs.
            int[] hist = new int[256];
            int width = pictures[0].pic.Width;
            int height = pictures[0].pic.Height;
            int bLen = height * width * 3;
            Rectangle rect = new Rectangle(0, 0, width, height);
            BitmapData picData;
            byte[] data = new byte[bLen];
            for (int i = 0; i < pictures.Length; i++)
            {
                picData = pictures[i].pic.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                PackedPixels.read(picData, data);
                pictures[i].pic.UnlockBits(picData);
                foreach (int pixel in area.getPixels())
                {
                    hist[data[pixel]]++;
                }
            }
            return hist;
        }
        //**************************************************************************************
        private int getLocalMaxIndex(int[] arr)
        {
            // Tracks the running maximum, with ties moving the index later. Every bin below that
            // maximum is counted, and the count is not reset when a new maximum appears; the 22nd
            // such bin ends the scan. Leading empty bins equal the starting maximum of 0, so they
            // advance the index without being counted, and an all-zero array returns the last
            // index.
            int localMax = 0;
            int localMaxIndex = 0;
            int marginError = 0;
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] >= localMax)
                {
                    localMax = arr[i];
                    localMaxIndex = i;
                }
                else
                {
                    if (marginError > 20)
                    {
                        break;
                    }
                    marginError++;
                }
            }
            return localMaxIndex;
        }
        //**************************************************************************************
        private bool checkIfMovement()
        {
            // Histogram of mean changes, spanning at least -2 to +2, offset so that its lowest
            // value falls in bin 0.
            int[] hist = new int[Max(meanGradChange.Max(), 2) - Min(meanGradChange.Min(), -2) + 1];
            // mult maps a value v to bin v + mult, so mean change 0 sits in bin mult.
            int mult = -Min(meanGradChange.Min(), -2);
            int inMiddle;
            for (int i = 0; i < meanGradChange.Length; i++)
            {
                hist[meanGradChange[i] + mult]++;
            }
            inMiddle = 0;
            // Sums the bins for mean changes from -2 to +2.
            for (int i = mult - 2; i <= mult + 2; i++)
            {
                inMiddle += hist[i];
            }
            // No movement is reported when more than half the mean changes lie within ±2. With 9
            // changes, 9 / 2 is 4, so 5 must lie there.
            if (inMiddle > meanGradChange.Length / 2)
            {
                return false;
            }
            return true;
        }
        //**************************************************************************************
        public void computeRealDistance(int objectDist)
        {
            // The image distance is taken equal to the focal length. The object-side size of one
            // pixel is then pixelSize * (objectDist - focalLength) / focalLength, in the units of
            // objectDist. For example, objectDist 550000 gives 6 * 500000 / 50000 = 60.
            double imageDist = focalLength;
            double truePixelSize = pixelSize;
            objectPixelSize = truePixelSize / (imageDist / (objectDist - focalLength));
            // Each step reads the previous step's array. Without movement, position gets no offset
            // and amplitude is 0.
            computePositionChange();
            computePosition();
            if (checkIfMovement())
            {
                zeroOffset = findOffsetOfZero();
                moveOffset();
                findAmplitude();
            }
            else
            {
                amplitude = 0;
            }
        }
        //**************************************************************************************
        private void computePositionChange()
        {
            positionChange = new double[(meanGradChange.Length)];
        
            for(int i = 0; i < positionChange.Length; i++)
            {
                // Dividing by onePixelChange turns a brightness change into a shift in pixels,
                // which objectPixelSize then scales. Mean 38 with onePixelChange 190 is 0.2
                // pixels, or 12 at objectPixelSize 60. The cast to double avoids integer division.
                double result = (double)meanGradChange[i] / onePixelChange;
                
                positionChange[i] = result * objectPixelSize;
            }
        }
        //**************************************************************************************
        private void computePosition()
        {
            // A running sum with one more entry than there are changes, so every frame has a
            // position: changes 2, -1 and 3 give 0, 2, 1 and 4.
            double nextPosition = 0;
            position = new double[positionChange.Length + 1];
            for(int i = 0; i < positionChange.Length + 1; i++)
            {
                position[i] = nextPosition;
                if (i < positionChange.Length)
                {
                    nextPosition += positionChange[i];
                }
            }
        }
        //**************************************************************************************
        private double findOffsetOfZero()
        {
            double max = 0;
            double min = 0;
            double sum = 0;
            // Sorts a copy so that position stays in frame order.
            double[] pos = new double[position.Length];
            position.CopyTo(pos, 0);
            Array.Sort(pos);
            // Averages the highest and lowest tenth of positions (Length / 10 each, rounded down)
            // and returns minus their midpoint. With 20 positions, the top two averaging 10 and
            // the bottom two averaging -4 give an offset of -3. Once moveOffset adds it, that band
            // is centred on zero.
            for(int i = 1; i <= (pos.Length / 10); i++)
            {
                sum += pos[pos.Length - i];
            }
            max = sum / (pos.Length / 10);
            sum = 0;
            for(int i = 1; i <= (pos.Length / 10); i++)
            {
                sum += pos[i - 1];
            }
            min = sum / (pos.Length / 10);
            return -(max + min)/2;
        }
        //**************************************************************************************
        private void moveOffset()
        {
            for(int i = 0; i < position.Length; i++)
            {
                position[i] += zeroOffset;
            }
        }
        //**************************************************************************************
        private void findAmplitude()
        {
            // Uses the Local Outlier Factor, a measure of irregularity, to leave out a shift of the
            // object off the device (a shift of the accelerometer).
            double amp = 0;
            double[] posAbs = new double[position.Length];
            double[] scores;
            LOF lof;
            int counter;
            for(int i = 0; i < posAbs.Length; i++)
            {
                posAbs[i] = Abs(position[i]);
            }
            lof = new LOF(posAbs);
            scores = lof.getTrainingScores(20);
            // Sorting the scores together with the absolute positions keeps scores[k] paired with
            // posAbs[k].
            Array.Sort(posAbs, scores);
            counter = 0;
            // Takes the largest Length / 20 absolute positions whose score is below 2. Each
            // higher-scored value is skipped and extends the loop by one. With 100 positions and
            // one skip, the loop reads the six largest and averages five.
            for (int i = 1; i <= (posAbs.Length/20) + counter; i++)
            {
                if(scores[posAbs.Length-i] < 2)
                {
                    amp += posAbs[posAbs.Length - i];
                }
                else
                {
                    counter++;
                }
            }
            amp /= (posAbs.Length/20);
            amplitude = (int)Round(amp);
        }
        //**************************************************************************************
        public void exportData(string path)
        {
            // Reads positionChange and position, so computeRealDistance must have run. The Data
            // sheet lists frame times from row 2, one row per frame. Per-pair values start at row
            // 3, because change i leads from frame i to frame i+1, so the position column shows
            // position[i + 1].
            ClosedXML.Excel.XLWorkbook workbook = new ClosedXML.Excel.XLWorkbook();
            ClosedXML.Excel.IXLWorksheet worksheet = workbook.Worksheets.Add("Data");
            ClosedXML.Excel.IXLWorksheet worksheetConstants = workbook.Worksheets.Add("Constatns");
            worksheetConstants.Cell("A1").Value = "Real pixel size:";
            worksheetConstants.Cell("B1").Value = objectPixelSize;
            worksheetConstants.Cell("C1").Value = "μm";

            worksheetConstants.Cell("A2").Value = "Brightnes change corresponding to chnage change in position of 1 pixel:";
            worksheetConstants.Cell("B2").Value = onePixelChange;

            worksheet.Cell("A1").Value = "Stroboscopic time [μs]";
            worksheet.Cell("B1").Value = "Real time [μs]";
            worksheet.Cell("C1").Value = "Brightness change [-]";
            worksheet.Cell("C2").Value = "-";
            worksheet.Cell("D1").Value = "Position change [μm]";
            worksheet.Cell("D2").Value = "-";
            worksheet.Cell("E1").Value = "Absolute position [μm]";
            // Row 2 stands for frame 0, whose position is 0 plus zeroOffset once moveOffset has
            // run.
            worksheet.Cell("E2").Value = zeroOffset;

            worksheet.Cell("G1").Value = "Computed amplitude [μm]:";
            worksheet.Cell("H1").Value = amplitude;

            for (int i = 0; i < meanGradChange.Length; i++)
            {
                worksheet.Cell("C" + (i + 3).ToString()).Value = meanGradChange[i];
                worksheet.Cell("D" + (i + 3).ToString()).Value = positionChange[i];
                worksheet.Cell("E" + (i + 3).ToString()).Value = position[i + 1];
            }
            // meanGradChange.Length + 1 equals the number of frames, so every picture gets a row.
            for (int i = 0; i < meanGradChange.Length + 1; i++)
            {
                worksheet.Cell("A" + (i + 2).ToString()).Value = pictures[i].timeStrobo;
                worksheet.Cell("B" + (i + 2).ToString()).Value = pictures[i].timeReal;
            }
            // The using block disposes the workbook after it is saved.
            using (workbook)
            {
                workbook.SaveAs(path);
            }
        }
        //**************************************************************************************
        private int computePeriod(int freq)
        {
            int ret;
            // A frequency of 1 gives exactly minFramePeriod microseconds; otherwise the smallest
            // multiple of the period at or above minFramePeriod plus a twentieth of a period.
            if (freq == 1)
            {
                ret = minFramePeriod;
            }
            else
            {
                // For freq 100, a period of 10000 climbs to 50000, and adding 500 gives 50500. For
                // freq 30, 33333 becomes 66666, and adding 1666 gives 68332.
                int period = 1000000 / freq;
                ret = period;
                while(ret < minFramePeriod)
                {
                    ret += period;
                }
                ret += (int)(period / 20.0);
            }
            return ret;
            
        }
    }
}
