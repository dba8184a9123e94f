/*
 * Finds bright edges in binary frames and lines them up across frames to build a detection area.
 * Cluster reads each frame, flood-fills each connected group of pixels whose first byte is 255
 * into an Edge, and drops edges much smaller than the rest. sortBySimilarity then merges and
 * reorders each frame's edges so that index i names the matching edge in every frame.
 * getDetectionArea relies on this when it joins one chosen edge over all frames into padded row
 * spans. An Edge stores byte offsets into packed 24-bit rows, three bytes per pixel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using static System.Math;

namespace DetectionApp
{
    public class Edge : IComparable
    {
        /// <summary>
        /// Byte offsets, kept ascending by Merge, Cluster and getDetectionArea; Similarity and the
        /// area code read First and Last on this order.
        /// </summary>
        private List<int> pixels;
        public Edge(int pixel)
        {
            pixels = new List<int>();
            pixels.Add(pixel);
        }
        public Edge()
        {
            pixels = new List<int>();
        }
        public Edge(Edge ed)// copy constructor
        {
            pixels = new List<int>(ed.getPixels());
        }
        public void addPixel(int position)
        {
            pixels.Add(position);
        }
        public List<int> getPixels()
        {
            // Returns the list itself, so callers that add to it or sort it change this Edge.
            return pixels;
        }
        public int getSize()
        {
            return pixels.Count;
        }
        public void Merge(Edge toMerge)
        {
            pixels.AddRange(toMerge.getPixels());
            pixels.Sort();
        }
        public static Edge Merge(Edge toMerge1, Edge toMerge2)
        {
            Edge output = new Edge(toMerge1);
            output.Merge(toMerge2);
            return output;
        }
        public int CompareTo(object obj)
        {
            // Orders larger edges first. A null or non-Edge argument throws inside the try and
            // compares as equal.
            try
            {
                return ((Edge)obj).getSize() - this.getSize();
            }
            catch (Exception)
            {
                return 0;
            }
        }
        public int Similarity(Edge toCompare, int imgWidth)
        {
            // Lower means more alike. The score adds the size difference, the differences of the
            // first-to-last horizontal and vertical spans, and the straight-line distances between
            // the two first pixels and between the two last pixels. X is a byte column, three
            // bytes per pixel, so horizontal terms weigh three times as much as vertical ones.
            int widthInBytes = imgWidth * 3;
            List<int> tocompPixels = toCompare.getPixels();
            int thisFirstX = this.pixels.First() % widthInBytes;
            int thisFirstY = this.pixels.First() / widthInBytes;
            int thisLastX = this.pixels.Last() % widthInBytes;
            int thisLastY = this.pixels.Last() / widthInBytes;
            int compFirstX = tocompPixels.First() % widthInBytes;
            int compFirstY = tocompPixels.First() / widthInBytes;
            int compLastX = tocompPixels.Last() % widthInBytes;
            int compLastY = tocompPixels.Last() / widthInBytes;
            return Abs(this.pixels.Count - tocompPixels.Count)
                + (Abs(thisFirstX - thisLastX - (compFirstX - compLastX))) + (Abs(thisFirstY - thisLastY - (compFirstY - compLastY)))
                + (int)Pow(((thisFirstX - compFirstX) * (thisFirstX - compFirstX) + (thisFirstY - compFirstY) * (thisFirstY - compFirstY)), 0.5)
                + (int)Pow(((thisLastX - compLastX) * (thisLastX - compLastX) + (thisLastY - compLastY) * (thisLastY - compLastY)), 0.5);
        }
    }
    public class EdgeFind
    {
        private class clusterParameters
        {
            /// <summary>
            /// One flood-fill stack entry: the offset to expand from, plus the shared buffer, its
            /// length, the image width and the Edge being built.
            /// </summary>
            public int home;
            public int dataLength;
            public byte[] data;
            public int imgWidth;
            public Edge edg;
            public clusterParameters(int index, int dataLength, byte[] data, int imgWidth, Edge edg)
            {
                this.home = index;
                this.dataLength = dataLength;
                this.data = data;
                this.imgWidth = imgWidth;
                this.edg = edg;
            }
        }
        public void Cluster(Bitmap[] pictures, Edge[][] edges)// updates edges
        {
            byte[] pixelValues;
            Rectangle rect;
            BitmapData data;
            int width, height, bLen;
            List<Edge> toReturn = new List<Edge>();
            for (int k = 0; k < pictures.Count(); k++)
            {
                width = pictures[k].Width;
                height = pictures[k].Height;
                bLen = height * width * 3;
                pixelValues = new byte[bLen];
                rect = new Rectangle(0, 0, width, height);
                data = pictures[k].LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                PackedPixels.read(data, pixelValues);
                pictures[k].UnlockBits(data);
                for (int i = 0; i < bLen; i += 3)
                {
                    // Pixels whose first byte is 255 start a new edge, while findEdge clears the
                    // pixels it takes, so no pixel joins two edges. Like findEdge, the first and
                    // last columns are left out, or their pixel would start an empty edge.
                    if (pixelValues[i] == 255 && i % (3 * width) >= 3 && i % (3 * width) < 3 * (width - 1))//next cluster
                    {
                        toReturn.Add(new Edge());
                        clusterParameters par = new clusterParameters(i, bLen, pixelValues, width, toReturn.Last());
                        findEdge(par);
                    }
                }
                // Filtering runs before copying, so edges[k] keeps only the larger edges. Each
                // copy is sorted because the flood fill adds pixels in visiting order.
                filterMess(toReturn);
                edges[k] = new Edge[toReturn.Count];
                for (int i = 0; i < toReturn.Count; i++)
                {
                    edges[k][i] = new Edge(toReturn.ElementAt(i));
                    edges[k][i].getPixels().Sort();
                }
                // toReturn is reused for the next frame.
                toReturn.Clear();
            }
            // Runs after every frame is filled, since it compares each frame against a reference
            // frame.
            sortBySimilarity(edges, pictures);
        }
        private void findEdge(clusterParameters par)
        {
            // Depth-first flood fill with an explicit stack. The null pushed first marks the
            // bottom, so the loop ends once every pushed entry has been handled.
            Stack<clusterParameters> st = new Stack<clusterParameters>();
            st.Push(null);
            st.Push(par);
            while (st.Peek() != null)
            {
                clusterParameters parameters = st.Pop();
                int index;
                for (byte i = 0; i < 3; i++)
                {
                    for (byte j = 0; j < 3; j++)
                    {
                        // i picks the row above, the same row or the row below, and j picks the
                        // pixel left, same or right. This 8-neighbourhood includes home itself.
                        // With imgWidth 100 and home 3030 (row 10, pixel 10), i 0 and j 0 give
                        // 2727, which is row 9, pixel 9.
                        index = parameters.home - 3 + 3 * (j + (i - 1) * parameters.imgWidth);
                        if (index >= 0 && index < parameters.dataLength &&
                            index % (3 * parameters.imgWidth) < 3 * (parameters.imgWidth - 1)
                            && index % (3 * parameters.imgWidth) >= 3 &&
                            parameters.data[index] == 255)
                        {
                            parameters.edg.addPixel(index);
                            // Clearing the byte before pushing ensures each pixel is added and
                            // expanded only once.
                            parameters.data[index] = 0;
                            clusterParameters par1 = new clusterParameters(index, parameters.dataLength, parameters.data, parameters.imgWidth, parameters.edg);
                            st.Push(par1);
                        }
                    }
                }
            }
        }
        private void filterMess(List<Edge> toFilter)
        {
            if (toFilter.Count < 2)
            {
                return;
            }
            // Sorts largest first, then cuts at the first edge smaller than a fifth of the one
            // before it (integer division), removing it and all after it. Sizes 500, 450, 80 and
            // 70 lose 80 and 70, since 80 < 90. The first comparison is the largest edge against
            // itself.
            toFilter.Sort();
            Edge previous = toFilter.First();
            List<Edge>.Enumerator ent = toFilter.GetEnumerator();
            while (ent.MoveNext())
            {
                if (ent.Current.getSize() < previous.getSize() / 5)
                {
                    break;
                }
                previous = ent.Current;
            }
            // After a full pass without a break, the enumerator's Current is null, so nothing is
            // removed.
            if (ent.Current != null)
            {
                toFilter.RemoveRange(toFilter.IndexOf(ent.Current), toFilter.Count - toFilter.IndexOf(ent.Current));
            }
        }
        private void sortBySimilarity(Edge[][] edges, Bitmap[] picture)
        {
            //prepare
            int minSize = int.MaxValue;
            Edge[] originEdge = edges[0];
            Edge[] working;
            Edge[] work;
            Edge tempEdge;
            int min;
            int minJ = 0;
            int minIndex = 0;
            int minJndex = 0;
            int currentSimilarity;
            int i;
            int j;
            int imgWidth = picture[0].Width;
            foreach (Edge[] einEdge in edges)
            {
                if (einEdge.Length < minSize && einEdge.Length != 0)
                {
                    minSize = einEdge.Length;
                }
            }
            foreach (Edge[] einEdge in edges)
            {
                if (einEdge.Length == minSize)
                {
                    originEdge = (Edge[])einEdge.Clone();
                    break;
                }
            }
            for (int countLines = 0; countLines < edges.Length; countLines++)
            {
                working = (Edge[])edges[countLines].Clone();
                // Greedy matching: each reference edge in turn takes the most similar still-unused
                // edge of this frame.
                if (edges[countLines].Length == minSize)
                {
                    for (i = 0; i < minSize; i++)
                    {
                        min = int.MaxValue;
                        for (j = 0; j < minSize; j++)
                        {
                            if (working[j] != null)
                            {
                                currentSimilarity = originEdge[i].Similarity(working[j], imgWidth);
                                if (currentSimilarity < min)
                                {
                                    min = currentSimilarity;
                                    minJ = j;
                                }
                            }
                        }
                        edges[countLines][i] = working[minJ];
                        working[minJ] = null;
                    }
                }
                else if (edges[countLines].Length != 0)
                {
                    // A frame with more edges is merged pair by pair, each time joining the two
                    // whose union best matches any reference edge, until minSize edges remain. The
                    // result is then matched greedily as above. Frames with no edges are left as
                    // they are.
                    work = new Edge[minSize];
                    for (int merges = working.Length - minSize; merges != 0; merges--)
                    {
                        min = int.MaxValue;
                        for (i = 0; i < working.Length - 1; i++)
                        {
                            for (j = i + 1; j < working.Length; j++)
                            {
                                if (working[i] != null && working[j] != null && i != j)
                                {
                                    tempEdge = Edge.Merge(working[i], working[j]);
                                    for (int count = 0; count < originEdge.Length; count++)
                                    {
                                        currentSimilarity = originEdge[count].Similarity(tempEdge, imgWidth);
                                        if (currentSimilarity < min)
                                        {
                                            min = currentSimilarity;
                                            minIndex = i;
                                            minJndex = j;
                                        }
                                    }
                                }

                            }
                        }
                        // Merge changes working[minIndex] in place, keeping its pixels sorted, and
                        // the Edge is shared with the unsorted array.
                        working[minIndex].Merge(working[minJndex]);
                        working[minJndex] = null;
                    }
                    for (i = 0; i < minSize; i++)
                    {
                        min = int.MaxValue;
                        for (j = 0; j < working.Length; j++)
                        {
                            if (working[j] != null)
                            {
                                currentSimilarity = originEdge[i].Similarity(working[j], imgWidth);
                                if (currentSimilarity < min)
                                {
                                    min = currentSimilarity;
                                    minJ = j;
                                }
                            }
                        }
                        work[i] = working[minJ];
                        working[minJ] = null;
                    }
                    edges[countLines] = work;
                }
            }
        }
        public Edge getDetectionArea(Edge[][] edges, int selectedEdg, int imgWidth, int imgHeight)
        {
            // For each image row, finds the leftmost and rightmost offset of edge selectedEdg in
            // that row across all frames that have it. Frames with fewer edges are skipped.
            Edge detectionArea = new Edge();
            int leftMost;
            int rightMost;
            int pictureWidthInBytes = imgWidth * 3;
            for (int i = 0; i < imgHeight; i++)
            {
                leftMost = int.MaxValue;
                rightMost = int.MinValue;
                for (int j = 0; j < edges.Length; j++)
                {
                    if (edges[j].Length > selectedEdg)
                    {
                        foreach (int pixel in edges[j][selectedEdg].getPixels())
                        {
                            // The pixels are sorted, so once one lies below row i, all the rest do
                            // too.
                            if ((pixel / pictureWidthInBytes) > i)
                            {
                                break;
                            }
                            if ((pixel / pictureWidthInBytes) == i)
                            {
                                if (pixel < leftMost)
                                {
                                    leftMost = pixel;
                                }
                                if (pixel > rightMost)
                                {
                                    rightMost = pixel;
                                }
                            }
                        }
                    }
                }
                // Rows where the union holds only one offset, or none, are skipped.
                if (leftMost < rightMost)
                {
                    // Spans the extent over all frames plus two pixels of margin on each side,
                    // stepping by pixel, within the row.
                    for (int k = Max(leftMost - 2 * 3, i * pictureWidthInBytes); k <= Min(rightMost + 2 * 3, (i + 1) * pictureWidthInBytes - 3); k += 3)
                    {
                        // With imgWidth 100, a row-4 span from 1230 to 1260 yields offsets 1224 to
                        // 1266 in steps of 3. Rows ascend, so the area comes out sorted, which
                        // ComputeVibrations relies on.
                        detectionArea.addPixel(k);
                    }
                }
            }
            return detectionArea;
        }
    }
}
