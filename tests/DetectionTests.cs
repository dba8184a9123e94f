/*
 * Tests for the detection pipeline, run on the ImageWorkerDetection that a fresh Detection
 * creates. The pipeline covers frame loading, Gauss blur, Canny, edge clustering, the detection
 * area, amplitude and magnification, export and saving, plus LOF scoring. The helpers build
 * workers in pipeline order: load reads frames that Frames.Folder generates, and withArea then
 * blurs and Canny-filters each working frame, clusters the edges and takes the area of edge 0.
 * clustered skips images and feeds hand-drawn edge maps straight to Cluster. Filters change
 * workedOn in place, while sequence keeps the loaded frames that computeDiffs, magnification
 * checks and copyOrigToWork read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace DetectionApp.Tests
{
    /// <summary>
    /// The Detection page's jobs, through ImageWorkerDetection as Detection holds it.
    /// </summary>
    public class DetectionTests
    {
        static ImageWorkerDetection load(int count, double swing, int width = Frames.Width,
            PixelFormat format = PixelFormat.Format24bppRgb, RotateFlipType turn = RotateFlipType.RotateNoneFlipNone)
        {
            // A new Detection each time gives every test its own worker, so no frames or edges
            // carry over between tests.
            ImageWorkerDetection worker = new Detection().imgWorker;
            // Asserting here stops the test at once if loading fails, before any step runs on an
            // empty sequence.
            Assert.True(worker.getImgs(Frames.Folder(count, swing, width, format, turn)));
            return worker;
        }

        /// <summary>
        /// The steps the window takes before Compute: blur, Canny, edges, area of edge 0.
        /// </summary>
        static ImageWorkerDetection withArea(double swing, int width = Frames.Width,
            PixelFormat format = PixelFormat.Format24bppRgb, RotateFlipType turn = RotateFlipType.RotateNoneFlipNone)
        {
            // Sixty frames give the detector a full run of the swinging edge.
            ImageWorkerDetection worker = load(60, swing, width, format, turn);
            foreach (Bitmap frame in worker.workedOn)
            {
                worker.filter.apply(frame, 2, 2);
                worker.cannyDetector.applyCanny("Sobel", "Apply", frame, true, 100, 300, false);
            }
            // Cluster fills Edges with one array per frame, indexed by frame and then by edge.
            worker.edgeFind.Cluster(worker.workedOn, worker.Edges);
            Bitmap first = worker.sequence[0];
            // The area is sized from the first loaded frame, so all frames are expected to share
            // its dimensions.
            worker.detectionArea = worker.edgeFind.getDetectionArea(worker.Edges, 0, first.Width, first.Height);
            return worker;
        }

        static int pixel(int x, int y, int width = Frames.Width)
        {
            // First byte of pixel (x, y) in a packed buffer of three bytes per pixel with no row
            // padding. For example, (18, 10) at width 40 gives (400 + 18) * 3 = 1254.
            return (y * width + x) * 3;
        }

        /// <summary>
        /// Canny-like edge maps, 255 on the given lines {x, first row, last row} and 0 elsewhere,
        /// as the frames of a worker, with their edges clustered.
        /// </summary>
        static ImageWorkerDetection clustered(params int[][][] frames)
        {
            ImageWorkerDetection worker = new Detection().imgWorker;
            worker.workedOn = frames.Select(lines =>
            {
                // A fresh map is all zero. Each line sets only the first byte of its pixels, which
                // is the byte that pixel returns.
                byte[] map = new byte[Frames.Width * Frames.Height * 3];
                foreach (int[] line in lines)
                {
                    for (int y = line[1]; y <= line[2]; y++)
                    {
                        map[pixel(line[0], y)] = 255;
                    }
                }
                return Frames.FromBytes(map, Frames.Width);
            }).ToArray();
            // Cluster writes into Edges, so it needs one slot per frame first.
            worker.Edges = new Edge[frames.Length][];
            worker.edgeFind.Cluster(worker.workedOn, worker.Edges);
            return worker;
        }

        [Fact]
        public void getImgsLoadsTheBmpFramesAndRefusesAFolderWithoutThem()
        {
            string dir = Frames.Folder(5, 3);
            // The text file shows that getImgs picks out the frames and skips other files.
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a frame");
            ImageWorkerDetection worker = new Detection().imgWorker;
            Assert.True(worker.getImgs(dir));
            Assert.Equal(5, worker.sequence.Length);
            Assert.Equal(5, worker.imgList.Images.Count);
            // Working frames are separate copies with the same bytes, so filters on them leave
            // sequence untouched.
            Assert.NotSame(worker.sequence[4], worker.workedOn[4]);
            Assert.Equal(Frames.Bytes(worker.sequence[4]), Frames.Bytes(worker.workedOn[4]));

            string noFrames = Frames.NewFolder();
            File.WriteAllText(Path.Combine(noFrames, "notes.txt"), "not a frame");
            // A folder without frames returns false and keeps the frames loaded before, as the
            // next assert shows.
            Assert.False(worker.getImgs(noFrames));
            Assert.Equal(5, worker.sequence.Length);
        }

        [Fact]
        public void GaussBlursTheRampOfAWorkingFrameOnly()
        {
            ImageWorkerDetection worker = load(1, 0);
            worker.filter.apply(worker.workedOn[0], 2, 2);
            byte[] blurred = Frames.Bytes(worker.workedOn[0]);
            byte[] original = Frames.Bytes(worker.sequence[0]);
            // The ramp runs from x = 18 (dark) to x = 22 (bright).
            Assert.True(blurred[pixel(18, 10)] > original[pixel(18, 10)]);
            Assert.True(blurred[pixel(22, 10)] < original[pixel(22, 10)]);
            // The first and third byte of a blurred pixel stay equal, so the gray frame stays
            // gray.
            Assert.Equal(blurred[pixel(18, 10)], blurred[pixel(18, 10) + 2]);
            // The border rows keep their values.
            Assert.Equal(original[pixel(18, 0)], blurred[pixel(18, 0)]);
        }

        [Fact]
        public void copyOrigToWorkUndoesTheFilters()
        {
            ImageWorkerDetection worker = load(2, 3);
            worker.filter.apply(worker.workedOn[1], 2, 2);
            // Copying sequence back over workedOn must restore the bytes exactly.
            worker.copyOrigToWork();
            Assert.Equal(Frames.Bytes(worker.sequence[1]), Frames.Bytes(worker.workedOn[1]));
        }

        [Theory]
        [InlineData(20, 0, 100, 300, 1)]
        // Every magnitude is strong: non-maximum suppression alone thins the blurred ramp.
        [InlineData(20, 0, 1, 2, 1)]
        // Diagonal edges are thinned across, not along, themselves.
        [InlineData(4.3, 1, 100, 300, 2)]
        [InlineData(36.3, -1, 100, 300, 2)]
        public void CannyLeavesOneEdgePixelARow(double edge, double slant, int lower, int upper, int most)
        {
            ImageWorkerDetection worker = new Detection().imgWorker;
            Bitmap frame = Frames.Draw(edge, Frames.Width, slant);
            worker.filter.apply(frame, 2, 2);
            worker.cannyDetector.applyCanny("Sobel", "Apply", frame, true, lower, upper, false);
            byte[] edges = Frames.Bytes(frame);
            Assert.All(edges, value => Assert.True(value == 0 || value == 255));
            // Three rows at the top and bottom are skipped, since the blur and gradient borders
            // there are not tested.
            for (int y = 3; y < Frames.Height - 3; y++)
            {
                int[] row = Enumerable.Range(0, Frames.Width).Where(x => edges[pixel(x, y)] == 255).ToArray();
                Assert.InRange(row.Length, 1, most);
                // Each edge pixel lies within one pixel of edge + slant * y. For edge 4.3 and
                // slant 1 on row 10, the line is at 14.3, so only x = 14 or 15 pass.
                Assert.All(row, x => Assert.InRange(x - edge - slant * y, -1, 1));
            }
        }

        [Fact]
        public void OtsuSplitsMagnitudesAbove255()
        {
            // Magnitudes sit in the first of every three slots.
            Assert.Equal(300, new Canny().otsuThresh(new[] { 300, 0, 0, 300, 0, 0, 900, 0, 0, 900, 0, 0 }));
        }

        [Theory]
        [InlineData("Keep", true)]
        [InlineData("Apply", false)]
        [InlineData("Drop", false)]
        public void CannyEdgeTrackingDecidesWeakEdges(string edgeTrack, bool kept)
        {
            ImageWorkerDetection worker = load(1, 0);
            Bitmap frame = worker.workedOn[0];
            // Every magnitude lies between the thresholds, so every edge pixel is weak.
            worker.cannyDetector.applyCanny("Scharr", edgeTrack, frame, true, 1, 20000, false);
            Assert.Equal(kept, Frames.Bytes(frame).Any(value => value == 255));
        }

        /// <summary>
        /// 42 pixels make rows of 126 bytes, which the bitmap pads to 128.
        /// </summary>
        [Theory]
        [InlineData(Frames.Width)]
        [InlineData(42)]
        public void EdgesAreFoundAndTheAreaCoversTheirSwing(int width)
        {
            ImageWorkerDetection worker = withArea(3, width);
            // Each frame yields exactly one clustered edge, and the area must hold every frame's
            // edge.
            Assert.All(worker.Edges, edges => Assert.Single(edges));
            HashSet<int> area = new HashSet<int>(worker.detectionArea.getPixels());
            Assert.All(worker.Edges, edges => Assert.Subset(area, new HashSet<int>(edges[0].getPixels())));
            // Two pixels of margin beyond the leftmost edge pixel of a row, none beyond that.
            int leftmost = worker.Edges.Min(edges => edges[0].getPixels().Where(p => p / 3 / width == 10).Min());
            // Three bytes per pixel: leftmost - 6 is two pixels to the left and must be in the
            // area, and leftmost - 9 is three pixels to the left and must not be.
            Assert.Contains(leftmost - 6, area);
            Assert.DoesNotContain(leftmost - 9, area);

            worker.toShow = (Bitmap)worker.workedOn[7].Clone();
            worker.highlightEdges(0, 7);
            byte[] shown = Frames.Bytes(worker.toShow);
            int edgePixel = worker.Edges[7][0].getPixels()[0];
            // Highlighting works on a clone of frame 7, so the working frame itself stays as it
            // was. Edge 0 of frame 7 is painted with bytes 0, 0, 255.
            Assert.Equal(new byte[] { 0, 0, 255 }, shown.Skip(edgePixel).Take(3));
            worker.highlightArea();
            // The area highlight paints over the same pixel with 0, 255, 0, so it is drawn on top
            // of the edge highlight.
            Assert.Equal(new byte[] { 0, 255, 0 }, Frames.Bytes(worker.toShow).Skip(edgePixel).Take(3));
        }

        [Fact]
        public void EdgesMergedInAFrameKeepTheirRowsInTheArea()
        {
            // Frame 1 holds the edge in two pieces, the larger one below, which are merged.
            ImageWorkerDetection worker = clustered(new[] { new[] { 20, 1, 30 } },
                new[] { new[] { 24, 1, 9 }, new[] { 24, 12, 30 } });
            // Frame 1's pieces at x = 24 cover rows 1 to 9 and 12 to 30, 9 + 19 = 28 pixels, and
            // merge into one edge.
            Assert.Equal(28, worker.Edges[1].Single().getSize());
            Edge area = worker.edgeFind.getDetectionArea(worker.Edges, 0, Frames.Width, Frames.Height);
            // Row 5 comes only from the smaller piece, and x = 26 is two pixels right of it. So
            // the area keeps the rows of a merged piece together with its margin.
            Assert.Contains(pixel(26, 5), area.getPixels());
        }

        [Fact]
        public void ClusterLeavesOutThePixelsOfTheBorderColumns()
        {
            ImageWorkerDetection worker = clustered(new[] { new[] { 0, 5, 5 }, new[] { 10, 10, 12 } });
            // The pixel at x = 0 is left out, so only the three pixels of the line at x = 10, rows
            // 10 to 12, remain.
            Assert.Equal(3, worker.Edges[0].Single().getSize());
        }

        [Theory]
        [InlineData(Frames.Width, PixelFormat.Format24bppRgb)]
        [InlineData(42, PixelFormat.Format24bppRgb)]
        [InlineData(Frames.Width, PixelFormat.Format32bppRgb)]
        public void AmplitudeIsTheDrawnSwingInMicrometres(int width, PixelFormat format)
        {
            ImageWorkerDetection worker = withArea(3, width, format);
            worker.vibrDet.computeDiffs(worker.detectionArea, worker.sequence, 100);
            // At 100 mm a 6 um sensor pixel behind the 50 mm lens sees 6 um, so 3 pixels are 18 um.
            worker.vibrDet.computeRealDistance(100000);
            // The range allows one micrometre either side of the drawn swing.
            Assert.InRange(worker.vibrDet.amplitude, 17, 19);
        }

        [Fact]
        public void StillFramesGiveNoAmplitude()
        {
            // Forty still frames give zero swing, and the area covers columns 15 to 25 on every
            // inner row.
            ImageWorkerDetection worker = load(40, 0);
            Edge area = new Edge();
            for (int y = 1; y < Frames.Height - 1; y++)
            {
                for (int x = 15; x <= 25; x++)
                {
                    area.addPixel(pixel(x, y));
                }
            }
            worker.vibrDet.computeDiffs(area, worker.sequence, 100);
            worker.vibrDet.computeRealDistance(100000);
            // Frames without change must give exactly zero, not a small rounding value.
            Assert.Equal(0, worker.vibrDet.amplitude);
        }

        /// <summary>
        /// Turned, the edge lies across the frames, so its area is wider than high.
        /// </summary>
        [Theory]
        [InlineData(Frames.Width, RotateFlipType.RotateNoneFlipNone)]
        [InlineData(42, RotateFlipType.RotateNoneFlipNone)]
        [InlineData(Frames.Width, RotateFlipType.Rotate90FlipNone)]
        public void MagnifyMultipliesEachFramesChangeByTheFactor(int width, RotateFlipType turn)
        {
            ImageWorkerDetection worker = withArea(3, width, PixelFormat.Format24bppRgb, turn);
            worker.vibrDet.computeDiffs(worker.detectionArea, worker.sequence, 100);
            worker.vibrDet.computeRealDistance(100000);
            // Without this copy, magnification would start from the Canny maps rather than the
            // loaded frames.
            worker.copyOrigToWork();
            worker.vibrDet.magnifyMovement(worker.detectionArea, worker.workedOn, 5);
            int changed = 0;
            for (int i = 1; i < 60; i++)
            {
                byte[] before = Frames.Bytes(worker.sequence[i - 1]);
                byte[] now = Frames.Bytes(worker.sequence[i]);
                byte[] magnified = Frames.Bytes(worker.workedOn[i]);
                foreach (int p in worker.detectionArea.getPixels())
                {
                    // With factor 5, each value becomes now + 4 * (now - before), clamped to 0 to
                    // 255. For before 100 and now 110, that gives 150.
                    int expected = Math.Max(0, Math.Min(255, now[p] + 4 * (now[p] - before[p])));
                    Assert.Equal(expected, magnified[p]);
                    changed += magnified[p] != now[p] ? 1 : 0;
                }
            }
            // At least one byte must change, so the equality checks are not met by an unchanged
            // area.
            Assert.True(changed > 0);
            // Frame 0 has no frame before it and stays as loaded.
            Assert.Equal(Frames.Bytes(worker.sequence[0]), Frames.Bytes(worker.workedOn[0]));
        }

        [Fact]
        public void exportDataWritesTheAmplitudeAndTheTimeOfEveryFrame()
        {
            ImageWorkerDetection worker = withArea(3);
            worker.vibrDet.computeDiffs(worker.detectionArea, worker.sequence, 100);
            worker.vibrDet.computeRealDistance(100000);
            string path = Path.Combine(Frames.NewFolder(), "data.xlsx");
            worker.vibrDet.exportData(path);
            using (XLWorkbook workbook = new XLWorkbook(path))
            {
                IXLWorksheet data = workbook.Worksheet("Data");
                // H1 holds the amplitude. The data rows start at row 2, so frame 59 is in row 61.
                Assert.Equal(worker.vibrDet.amplitude, data.Cell("H1").GetValue<int>());
                // Frame 59: a twentieth of the 10 ms period apart stroboscopically, and 5 periods
                // (the first past 50 ms) plus a twentieth apart in real time.
                Assert.Equal(59 * 500, data.Cell("A61").GetValue<int>());
                Assert.Equal(59 * 50500, data.Cell("B61").GetValue<int>());
                Assert.False(data.Cell("C61").IsEmpty());
                // C61 is filled and C62 is empty, so there are exactly 60 data rows, one per
                // frame.
                Assert.True(data.Cell("C62").IsEmpty());
                // The sheet name is used as it stands, and B1 must equal 6.0 to six decimal
                // places.
                Assert.Equal(6.0, workbook.Worksheet("Constatns").Cell("B1").GetValue<double>(), 6);
            }
        }

        [Fact]
        public void SaveImgWritesTheShownImageIntoTheDateFolder()
        {
            ImageWorkerDetection worker = load(1, 3);
            string dir = Frames.NewFolder();
            worker.SaveImg(dir);
            string saved = Directory.GetFiles(dir, "*.bmp", SearchOption.AllDirectories).Single();
            // The folder name is today's date as the current culture writes it, with dots turned
            // into underscores and cut to ten characters.
            string date = DateTime.Today.ToString().Replace('.', '_').Remove(10);
            Assert.Equal(Path.Combine(dir, date), Path.GetDirectoryName(saved));
            using (Bitmap image = new Bitmap(saved))
            {
                // The saved bitmap must hold the same bytes as toShow.
                Assert.Equal(Frames.Bytes(worker.toShow), Frames.Bytes(image));
            }
        }

        [Fact]
        public void LofScoresAFarValueTwoOrMoreAndClusterValuesAboutOne()
        {
            // Thirty values from 10.0 to 12.9 in steps of 0.1, plus a far value at 40, scored with
            // 20 neighbours.
            double[] values = Enumerable.Range(0, 30).Select(i => 10 + 0.1 * i).Concat(new[] { 40.0 }).ToArray();
            double[] scores = new LOF(values).getTrainingScores(20);
            // The far value scores at least 2, while the cluster scores stay between 0.7 and 1.5.
            Assert.True(scores[30] >= 2);
            Assert.All(scores.Take(30), score => Assert.InRange(score, 0.7, 1.5));
        }

        [Fact]
        public void LofScoresEqualValuesAsAClusterNotAsOutliers()
        {
            // Thirty equal values put many zero distances among the neighbours, and they must
            // still score about 1. The last value, 9.0, must stand out.
            double[] values = Enumerable.Repeat(5.0, 30).Concat(new[] { 5.1, 9.0 }).ToArray();
            double[] scores = new LOF(values).getTrainingScores(20);
            Assert.All(scores.Take(31), score => Assert.InRange(score, 0.7, 1.5));
            Assert.True(scores[31] >= 2);
            // Three equal values with 20 neighbours asked, more than there are, each score exactly
            // 1.0.
            Assert.All(new LOF(new[] { 2.0, 2.0, 2.0 }).getTrainingScores(20), score => Assert.Equal(1.0, score));
        }
    }
}
