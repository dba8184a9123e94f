// Camera board stand-in: a plain replacement for the device, not a rebuild of it. It opens its
// end of the serial line (one pty of a socat pair) and answers the commands Communicator sends:
// "r" with the 256 sensor registers, "dn" with the next 4096-byte packet of a frame and "dr"
// with the last packet again. A frame is width*height grey bytes showing a dark/bright vertical
// edge whose position swings sinusoidally (3 pixels, 20 frames a period) with the frame number.
// Usage: mono CameraBoard.exe DEVICE [WIDTH HEIGHT]   (default 752 480, the sensor's full size)
using System;
using System.IO;

namespace CameraBoard
{
    class Board
    {
        const int PacketSize = 4096;
        const int HeaderSize = 10;
        const int PayloadSize = PacketSize - HeaderSize;
        public const int FullWidth = 752;
        public const int FullHeight = 480;
        readonly int width;
        readonly int height;
        int frameNumber = -1;
        int packetNumber;
        int lastPacketNumber;
        byte[] frame;
        readonly byte[] packet = new byte[PacketSize];

        public Board(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// 513 bytes: registers 0..255 as big-endian pairs, then one more byte. A smaller size is
        /// placed in the middle of the sensor (start column 1 and start row 4 are its corner).
        /// </summary>
        public byte[] Registers()
        {
            ushort[] registers = new ushort[256];
            registers[0x01] = (ushort)(1 + (FullWidth - width) / 2);
            registers[0x02] = (ushort)(4 + (FullHeight - height) / 2);
            registers[0x03] = (ushort)height;
            registers[0x04] = (ushort)width;
            registers[0x05] = 94;
            registers[0x0B] = 480;
            registers[0x35] = 16;
            byte[] reply = new byte[513];
            for (int i = 0; i < registers.Length; i++)
            {
                reply[2 * i] = (byte)(registers[i] >> 8);
                reply[2 * i + 1] = (byte)registers[i];
            }
            return reply;
        }

        /// <summary>
        /// The next packet of the current frame, or the first packet of a new frame after the last
        /// one. Header: frame number, 0, packet number, last packet number, payload length.
        /// </summary>
        public byte[] NextPacket()
        {
            if (frame == null || packetNumber == lastPacketNumber)
            {
                frameNumber++;
                frame = DrawFrame(frameNumber);
                packetNumber = 0;
                lastPacketNumber = (frame.Length - 1) / PayloadSize;
            }
            else
            {
                packetNumber++;
            }
            int offset = packetNumber * PayloadSize;
            int length = Math.Min(PayloadSize, frame.Length - offset);
            Array.Clear(packet, 0, PacketSize);
            int[] header = { frameNumber & 0xFFFF, 0, packetNumber, lastPacketNumber, length };
            for (int i = 0; i < header.Length; i++)
            {
                packet[2 * i] = (byte)(header[i] >> 8);
                packet[2 * i + 1] = (byte)header[i];
            }
            Array.Copy(frame, offset, packet, HeaderSize, length);
            return packet;
        }

        public byte[] LastPacket()
        {
            return packet;
        }

        byte[] DrawFrame(int number)
        {
            double edge = width / 2.0 + 3 * Math.Sin(2 * Math.PI * number / 20);
            byte[] pixels = new byte[width * height];
            for (int x = 0; x < width; x++)
            {
                // A ramp 4 pixels wide from dark (40) to bright (210), centred on the edge.
                double ramp = Math.Max(0, Math.Min(1, (x - edge) / 4 + 0.5));
                byte value = (byte)Math.Round(40 + 170 * ramp);
                for (int y = 0; y < height; y++)
                {
                    pixels[y * width + x] = value;
                }
            }
            return pixels;
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            int width = args.Length > 2 ? int.Parse(args[1]) : Board.FullWidth;
            int height = args.Length > 2 ? int.Parse(args[2]) : Board.FullHeight;
            Board board = new Board(width, height);
            using (FileStream line = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
            {
                int command;
                int previous = 0;
                while ((command = line.ReadByte()) != -1)
                {
                    byte[] reply = null;
                    if (previous == 'd' && command == 'n')
                    {
                        reply = board.NextPacket();
                    }
                    else if (previous == 'd' && command == 'r')
                    {
                        reply = board.LastPacket();
                    }
                    else if (command == 'r')
                    {
                        reply = board.Registers();
                    }
                    previous = command;
                    if (reply != null)
                    {
                        line.Write(reply, 0, reply.Length);
                        line.Flush();
                    }
                }
            }
        }
    }
}
