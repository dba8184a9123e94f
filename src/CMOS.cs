/*
 * Holds sensor settings and a 256-entry register array; Communicator.reloadSett fills them, and
 * ReadImage uses width and height.
 */
using System;

namespace DetectionApp
{
    public class CMOS
    {
        public int exposure;
        public int gain;
        public int width;
        public int height;
        public ushort[] CMOSregisters;
        public int SDRAM;
        public int roiX;
        public int roiY;
        public Boolean roi;
        public CMOS()
        {
            CMOSregisters = new ushort[256];
            SDRAM = 8388608;
        }
    }
}
