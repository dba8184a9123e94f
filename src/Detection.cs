/*
 * Holds an ImageWorkerDetection that each new Detection creates.
 */
namespace DetectionApp
{
    public class Detection
    {
        public ImageWorkerDetection imgWorker;
        public Detection()
        {
            imgWorker = new ImageWorkerDetection();
        }
    }
}
