using System;
using System.Collections.Generic;
using System.Drawing;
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
        static ImageWorkerDetection load(int count, double swing)
        {
            ImageWorkerDetection worker = new Detection().imgWorker;
            Assert.True(worker.getImgs(Frames.Folder(count, swing)));
            return worker;
        }

        /// <summary>
        /// The steps the window takes before Compute: blur, Canny, edges, area of edge 0.
        /// </summary>
        static ImageWorkerDetection withArea(double swing)
        {
            ImageWorkerDetection worker = load(60, swing);
            foreach (Bitmap frame in worker.workedOn)
            {
                worker.filter.apply(frame, 2, 2);
                worker.cannyDetector.applyCanny("Sobel", "Apply", frame, true, 100, 300, false);
            }
            worker.edgeFind.Cluster(worker.workedOn, worker.Edges);
            worker.detectionArea = worker.edgeFind.getDetectionArea(worker.Edges, 0, Frames.Width, Frames.Height);
            return worker;
        }

        static int pixel(int x, int y)
        {
            return (y * Frames.Width + x) * 3;
        }

        [Fact]
        public void getImgsLoadsTheBmpFramesAndRefusesAFolderWithoutThem()
        {
            string dir = Frames.Folder(5, 3);
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a frame");
            ImageWorkerDetection worker = new Detection().imgWorker;
            Assert.True(worker.getImgs(dir));
            Assert.Equal(5, worker.sequence.Length);
            Assert.Equal(5, worker.imgList.Images.Count);
            Assert.NotSame(worker.sequence[4], worker.workedOn[4]);
            Assert.Equal(Frames.Bytes(worker.sequence[4]), Frames.Bytes(worker.workedOn[4]));

            string noFrames = Frames.NewFolder();
            File.WriteAllText(Path.Combine(noFrames, "notes.txt"), "not a frame");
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
            Assert.Equal(blurred[pixel(18, 10)], blurred[pixel(18, 10) + 2]);
            // The border rows keep their values.
            Assert.Equal(original[pixel(18, 0)], blurred[pixel(18, 0)]);
        }

        [Fact]
        public void copyOrigToWorkUndoesTheFilters()
        {
            ImageWorkerDetection worker = load(2, 3);
            worker.filter.apply(worker.workedOn[1], 2, 2);
            worker.copyOrigToWork();
            Assert.Equal(Frames.Bytes(worker.sequence[1]), Frames.Bytes(worker.workedOn[1]));
        }

        [Fact]
        public void CannyLeavesOneEdgePixelARow()
        {
            ImageWorkerDetection worker = load(1, 0);
            Bitmap frame = worker.workedOn[0];
            worker.filter.apply(frame, 2, 2);
            worker.cannyDetector.applyCanny("Sobel", "Apply", frame, true, 100, 300, false);
            byte[] edges = Frames.Bytes(frame);
            Assert.All(edges, value => Assert.True(value == 0 || value == 255));
            for (int y = 3; y < Frames.Height - 3; y++)
            {
                int[] row = Enumerable.Range(0, Frames.Width).Where(x => edges[pixel(x, y)] == 255).ToArray();
                Assert.Single(row);
                Assert.InRange(row[0], 19, 21);
            }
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

        [Fact]
        public void EdgesAreFoundAndTheAreaCoversTheirSwing()
        {
            ImageWorkerDetection worker = withArea(3);
            Assert.All(worker.Edges, edges => Assert.Single(edges));
            HashSet<int> area = new HashSet<int>(worker.detectionArea.getPixels());
            Assert.All(worker.Edges, edges => Assert.Subset(area, new HashSet<int>(edges[0].getPixels())));
            // Two pixels of margin beyond the leftmost edge pixel of a row, none beyond that.
            int leftmost = worker.Edges.Min(edges => edges[0].getPixels().Where(p => p / 3 / Frames.Width == 10).Min());
            Assert.Contains(leftmost - 6, area);
            Assert.DoesNotContain(leftmost - 9, area);

            worker.toShow = (Bitmap)worker.workedOn[7].Clone();
            worker.highlightEdges(0, 7);
            byte[] shown = Frames.Bytes(worker.toShow);
            int edgePixel = worker.Edges[7][0].getPixels()[0];
            Assert.Equal(new byte[] { 0, 0, 255 }, shown.Skip(edgePixel).Take(3));
            worker.highlightArea();
            Assert.Equal(new byte[] { 0, 255, 0 }, Frames.Bytes(worker.toShow).Skip(edgePixel).Take(3));
        }

        [Fact]
        public void AmplitudeIsTheDrawnSwingInMicrometres()
        {
            ImageWorkerDetection worker = withArea(3);
            worker.vibrDet.computeDiffs(worker.detectionArea, worker.sequence, 100);
            // At 100 mm a 6 um sensor pixel behind the 50 mm lens sees 6 um, so 3 pixels are 18 um.
            worker.vibrDet.computeRealDistance(100000);
            Assert.InRange(worker.vibrDet.amplitude, 17, 19);
        }

        [Fact]
        public void StillFramesGiveNoAmplitude()
        {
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
            Assert.Equal(0, worker.vibrDet.amplitude);
        }

        [Fact]
        public void MagnifyMultipliesEachFramesChangeByTheFactor()
        {
            ImageWorkerDetection worker = withArea(3);
            worker.vibrDet.computeDiffs(worker.detectionArea, worker.sequence, 100);
            worker.vibrDet.computeRealDistance(100000);
            worker.copyOrigToWork();
            worker.vibrDet.magnifyMovement(worker.detectionArea, worker.workedOn, 5);
            int changed = 0;
            for (int i = 1; i < 60; i++)
            {
                byte[] before = Frames.Bytes(worker.sequence[i - 1]);
                byte[] now = Frames.Bytes(worker.sequence[i]);
                byte[] magnified = Frames.Bytes(worker.workedOn[i]);
                foreach (int p in worker.detectionArea.getPixels().Where(p => p / 3 / Frames.Width == 10))
                {
                    int expected = Math.Max(0, Math.Min(255, now[p] + 4 * (now[p] - before[p])));
                    Assert.Equal(expected, magnified[p]);
                    changed += magnified[p] != now[p] ? 1 : 0;
                }
            }
            Assert.True(changed > 0);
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
                Assert.Equal(worker.vibrDet.amplitude, data.Cell("H1").GetValue<int>());
                // Frame 59: a twentieth of the 10 ms period apart stroboscopically, and 5 periods
                // (the first past 50 ms) plus a twentieth apart in real time.
                Assert.Equal(59 * 500, data.Cell("A61").GetValue<int>());
                Assert.Equal(59 * 50500, data.Cell("B61").GetValue<int>());
                Assert.False(data.Cell("C61").IsEmpty());
                Assert.True(data.Cell("C62").IsEmpty());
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
            string date = DateTime.Today.ToString().Replace('.', '_').Remove(10);
            Assert.Equal(Path.Combine(dir, date), Path.GetDirectoryName(saved));
            using (Bitmap image = new Bitmap(saved))
            {
                Assert.Equal(Frames.Bytes(worker.toShow), Frames.Bytes(image));
            }
        }

        [Fact]
        public void LofScoresAFarValueTwoOrMoreAndClusterValuesAboutOne()
        {
            double[] values = Enumerable.Range(0, 30).Select(i => 10 + 0.1 * i).Concat(new[] { 40.0 }).ToArray();
            double[] scores = new LOF(values).getTrainingScores(20);
            Assert.True(scores[30] >= 2);
            Assert.All(scores.Take(30), score => Assert.InRange(score, 0.7, 1.5));
        }

        [Fact]
        public void LofScoresEqualValuesAsAClusterNotAsOutliers()
        {
            double[] values = Enumerable.Repeat(5.0, 30).Concat(new[] { 5.1, 9.0 }).ToArray();
            double[] scores = new LOF(values).getTrainingScores(20);
            Assert.All(scores.Take(31), score => Assert.InRange(score, 0.7, 1.5));
            Assert.True(scores[31] >= 2);
            Assert.All(new LOF(new[] { 2.0, 2.0, 2.0 }).getTrainingScores(20), score => Assert.Equal(1.0, score));
        }
    }
}
