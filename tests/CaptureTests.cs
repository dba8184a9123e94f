/*
 * Tests Communicator and its ImageWorkerCapture against a socat pseudo-terminal pair, with the
 * test thread playing the camera board on the far end. Each SerialLine creates its own folder and
 * starts socat there. It then waits for both links and opens the board end, through which a test
 * reads the commands sent and writes scripted replies. The readImage helper runs one such script
 * alongside ReadImage to check packet joining, resends after a timeout, and failure. The last
 * three tests use an unconnected Communicator to check frame loading, ROI preview drawing and
 * saved file names.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

// The serial tests time out on purpose; run alone, they are not slowed by the image tests (and
// xunit enforces the tests' timeouts only then).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DetectionApp.Tests
{
    /// <summary>
    /// A socat pty pair: Communicator opens one end, the test plays the board on the other.
    /// </summary>
    sealed class SerialLine : IDisposable
    {
        readonly Process socat;
        public readonly string Folder = Frames.NewFolder();
        public readonly string AppEnd;
        /// <summary>
        /// This is the board's end of the line, opened once in the constructor and disposed with
        /// the socat process.
        /// </summary>
        readonly FileStream board;

        public SerialLine()
        {
            AppEnd = Path.Combine(Folder, "app");
            string boardEnd = Path.Combine(Folder, "board");
            // raw,echo=0 makes both ends pass bytes through unchanged and keeps writes from
            // echoing back.
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + boardEnd + " pty,raw,echo=0,link=" + AppEnd) { UseShellExecute = false });
            // socat creates the links asynchronously, so the loop polls for up to 100 x 50 ms,
            // which is 5 s. If the links never appear, the FileStream below throws.
            for (int i = 0; i < 100 && !(File.Exists(boardEnd) && File.Exists(AppEnd)); i++)
            {
                Thread.Sleep(50);
            }
            // A buffer size of 1 keeps reads from waiting to fill a larger buffer.
            board = new FileStream(boardEnd, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        }

        public string ReadCommand(int length)
        {
            byte[] command = new byte[length];
            for (int read = 0; read < length;)
            {
                // Read can return fewer bytes than asked for, so the loop continues until the
                // whole command has arrived.
                read += board.Read(command, read, length - read);
            }
            return Encoding.ASCII.GetString(command);
        }

        public void Write(byte[] data)
        {
            board.Write(data, 0, data.Length);
            board.Flush();
        }

        /// <summary>
        /// A 4096-byte packet: header of frame number, 0, packet number, last packet number and
        /// payload length (big-endian), then the payload.
        /// </summary>
        public static byte[] Packet(int number, int last, byte[] frame, int offset, int length)
        {
            byte[] packet = new byte[4096];
            // The frame number and the second header field are left at 0.
            int[] header = { 0, 0, number, last, length };
            for (int i = 0; i < header.Length; i++)
            {
                packet[2 * i] = (byte)(header[i] >> 8);
                packet[2 * i + 1] = (byte)header[i];
            }
            // The payload starts at byte 10, after the five big-endian 16-bit header fields.
            Array.Copy(frame, offset, packet, 10, length);
            return packet;
        }

        public Communicator Connect()
        {
            Communicator communicator = new Communicator();
            Assert.True(communicator.Connect(AppEnd));
            return communicator;
        }

        public void Dispose()
        {
            board.Dispose();
            socat.Kill();
        }
    }

    /// <summary>
    /// The Capture page's jobs, through Communicator and the ImageWorkerCapture it holds.
    /// </summary>
    public class CaptureTests
    {
        static byte[] frame(int length)
        {
            // The values cycle through 0 to 250, so consecutive 40- or 100-pixel rows never start
            // with the same byte.
            return Enumerable.Range(0, length).Select(i => (byte)(i % 251)).ToArray();
        }

        static void assertGrey(byte[] expected, Bitmap image)
        {
            byte[] pixels = Frames.Bytes(image);
            // Checks the first and third byte of each 3-byte pixel against the grey value sent.
            Assert.Equal(expected, Enumerable.Range(0, expected.Length).Select(i => pixels[3 * i]));
            Assert.Equal(expected, Enumerable.Range(0, expected.Length).Select(i => pixels[3 * i + 2]));
        }

        [Fact]
        public void ConnectOpensTheLineAndRefusesAMissingDevice()
        {
            using (SerialLine line = new SerialLine())
            {
                Communicator communicator = new Communicator();
                Assert.False(communicator.Connect(Path.Combine(line.Folder, "missing")));
                // Disconnect still returns true after a failed Connect.
                Assert.True(communicator.Disconnect());
                Assert.True(communicator.Connect(line.AppEnd));
                Assert.True(communicator.Disconnect());
            }
        }

        [Fact(Timeout = 20000)]
        public async Task reloadSettReadsTheSensorRegisters()
        {
            using (SerialLine line = new SerialLine())
            {
                Communicator communicator = line.Connect();
                byte[] reply = new byte[513];
                int[,] registers = { { 0x01, 57 }, { 0x02, 44 }, { 0x03, 400 }, { 0x04, 640 }, { 0x05, 94 }, { 0x0B, 10 }, { 0x35, 32 } };
                for (int i = 0; i < registers.GetLength(0); i++)
                {
                    // Each register is stored big-endian at byte 2 × register.
                    reply[2 * registers[i, 0]] = (byte)(registers[i, 1] >> 8);
                    reply[2 * registers[i, 0] + 1] = (byte)registers[i, 1];
                }
                // The board runs on its own task because reloadSett waits for the reply, which
                // this task writes after seeing "r".
                Task board = Task.Run(() =>
                {
                    Assert.Equal("r", line.ReadCommand(1));
                    line.Write(reply);
                });
                Assert.True(await communicator.reloadSett());
                await board;
                CMOS cmos = communicator.cmos;
                Assert.Equal(new[] { 640, 400, 32, 57, 44 }, new[] { cmos.width, cmos.height, cmos.gain, cmos.roiX, cmos.roiY });
                // 10 rows of 640 + 94 pixel clocks at 21 MHz.
                Assert.Equal(349, cmos.exposure);
                Assert.True(cmos.roi);
                // X 56 = 57 − 1 and Y 40 = 44 − 4, counting from the sensor's corner at column 1
                // and row 4.
                Assert.Equal(new Rectangle(56, 40, 640, 400), communicator.imgWork.ROI);
            }
        }

        /// <summary>
        /// ReadImage of a width x height frame while board answers on the other end of the line;
        /// complete tells whether the frame is to be read whole or refused.
        /// </summary>
        static async Task readImage(int width, int height, Action<SerialLine, byte[]> board, bool complete = true)
        {
            using (SerialLine line = new SerialLine())
            {
                Communicator communicator = line.Connect();
                communicator.cmos.width = width;
                communicator.cmos.height = height;
                byte[] sent = frame(width * height);
                Task answer = Task.Run(() => board(line, sent));
                // The buffer is exactly one frame long.
                Assert.Equal(complete, await communicator.ReadImage(new byte[sent.Length], sent.Length));
                // Only a complete read has an image to compare.
                if (complete)
                {
                    await answer;
                    assertGrey(sent, communicator.imgWork.image);
                }
            }
        }

        [Fact(Timeout = 20000)]
        public async Task ReadImageJoinsThePacketsOfAFrame()
        {
            await readImage(100, 50, (line, sent) =>
            {
                Assert.Equal("dn", line.ReadCommand(2));
                // 100 x 50 = 5000 bytes. Packet 0 carries 4096 − 10 = 4086 bytes and packet 1, the
                // last, carries the remaining 914.
                line.Write(SerialLine.Packet(0, 1, sent, 0, 4086));
                Assert.Equal("dn", line.ReadCommand(2));
                line.Write(SerialLine.Packet(1, 1, sent, 4086, 914));
            });
        }

        [Fact(Timeout = 20000)]
        public async Task ReadImageAsksForThePacketAgainAfterATimeout()
        {
            await readImage(40, 30, (line, sent) =>
            {
                Assert.Equal("dn", line.ReadCommand(2));
                // The first "dn" gets no answer, so Communicator must time out and send "dr". The
                // 1200-byte frame then fits into one packet.
                Assert.Equal("dr", line.ReadCommand(2));
                line.Write(SerialLine.Packet(0, 0, sent, 0, 1200));
            });
        }

        [Fact(Timeout = 20000)]
        public async Task ReadImageFailsWhenTheBoardStopsAnswering()
        {
            await readImage(40, 30, (line, sent) =>
            {
                Assert.Equal("dn", line.ReadCommand(2));
                // Neither command is answered, so ReadImage must return false.
                Assert.Equal("dr", line.ReadCommand(2));
            }, false);
        }

        [Fact(Timeout = 20000)]
        public async Task ReadImageFailsWhenTheLastPacketLeavesTheFrameShort()
        {
            await readImage(40, 30, (line, sent) =>
            {
                Assert.Equal("dn", line.ReadCommand(2));
                // The only packet (last = 0) carries 600 of the 1200 bytes. After the resend
                // brings the same 600 bytes, ReadImage gives up.
                line.Write(SerialLine.Packet(0, 0, sent, 0, 600));
                Assert.Equal("dr", line.ReadCommand(2));
                line.Write(SerialLine.Packet(0, 0, sent, 0, 600));
            }, false);
        }

        [Fact]
        public void LoadImageFromSerialDropsAFrameOfTheWrongLength()
        {
            ImageWorkerCapture imgWork = new Communicator().imgWork;
            // The 8 bytes are loaded as a 4 x 2 frame.
            imgWork.LoadImageFromSerial(frame(8), 4, 2);
            Bitmap first = imgWork.image;
            assertGrey(frame(8), first);
            imgWork.LoadImageFromSerial(frame(7), 4, 2);
            // Seven bytes do not fill 4 x 2, so the earlier bitmap object is kept.
            Assert.Same(first, imgWork.image);
            // Rows of 6 pixels take 18 bytes, which the bitmap pads to 20.
            imgWork.LoadImageFromSerial(frame(12), 6, 2);
            assertGrey(frame(12), imgWork.image);
        }

        [Fact]
        public void PreviewDrawsTheRoiOnTheShownFrameOnly()
        {
            ImageWorkerCapture imgWork = new Communicator().imgWork;
            imgWork.preview = true;
            imgWork.ROI = new Rectangle(10, 10, 20, 10);
            imgWork.LoadImageFromSerial(new byte[40 * 30], 40, 30);
            // Pixel (10, 15) lies on the ROI's left edge, since row 15 falls within rows 10 to 19.
            // At 3 bytes per pixel its offset is (15 × 40 + 10) × 3 = 1830.
            int border = (15 * 40 + 10) * 3;
            byte[] shown = Frames.Bytes(imgWork.toShow);
            // A nonzero third byte with a zero second byte means the overlay's colour appears on
            // the black frame.
            Assert.True(shown[border + 2] > 0 && shown[border + 1] == 0);
            Assert.Equal(0, Frames.Bytes(imgWork.image)[border + 2]);

            imgWork.preview = false;
            // With preview off, rebuilding toShow from the image drops the overlay.
            imgWork.changeShowed(imgWork.image);
            Assert.Equal(0, Frames.Bytes(imgWork.toShow)[border + 2]);
        }

        [Fact]
        public void SaveImgWritesTheFrameAndTheSequenceUnderTheirNames()
        {
            ImageWorkerCapture imgWork = new Communicator().imgWork;
            imgWork.LoadImageFromSerial(frame(1200), 40, 30);
            imgWork.sequence = Enumerable.Range(0, 12).Select(i => (Bitmap)imgWork.image.Clone()).ToArray();
            string dir = Frames.NewFolder();
            // The Hz and exposure strings go into the names, which the patterns below check as
            // 100Hz and 349us.
            imgWork.SaveImg(dir, false, "100", "349");
            imgWork.SaveImg(dir, true, "100", "349");

            // The date folder is Today's culture-formatted string with dots turned into
            // underscores and cut to 10 characters, so it matches a dd.MM.yyyy style culture.
            string dateFolder = Path.Combine(dir, DateTime.Today.ToString().Replace('.', '_').Remove(10));
            string single = Path.GetFileName(Directory.GetFiles(dateFolder).Single());
            Assert.Matches(@"^\d\d_\d\d_\d\d_\d{6}_349us\.bmp$", single);
            string sequenceFolder = Directory.GetDirectories(dateFolder).Single();
            Assert.Matches(@"^SEQ_\d\d_\d\d_\d\d_100Hz_349us$", Path.GetFileName(sequenceFolder));
            int[] numbers = Directory.GetFiles(sequenceFolder)
                .Select(file => Regex.Match(Path.GetFileName(file), @"^(\d+)_\d{6}\.bmp$"))
                .Select(match => int.Parse(match.Groups[1].Value)).OrderBy(n => n).ToArray();
            // The 12 sequence files are numbered from 1 to 12.
            Assert.Equal(Enumerable.Range(1, 12), numbers);
            // Disposing the bitmap releases its lock on the file.
            using (Bitmap saved = new Bitmap(Path.Combine(dateFolder, single)))
            {
                assertGrey(frame(1200), saved);
            }
        }
    }
}
