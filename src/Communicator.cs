/*
 * Talks to a board over a serial port and keeps a CMOS settings copy and an ImageWorkerCapture in
 * step with it. Connect must open the port first. Send writes short text commands with a
 * one-second limit, and ReadData collects exactly the requested bytes through ReadAsync or gives
 * -1 on a timeout. reloadSett asks for the register block, decodes it into cmos and sets the
 * capture's ROI; ReadImage then fetches a frame packet by packet and passes it, with cmos.width
 * and cmos.height, to imgWork, so reloadSett needs to have run before it.
 */
using System;
using System.IO.Ports;
using System.Threading.Tasks;

namespace DetectionApp
{
    public class Communicator
    {
        public SerialPort port;
        public CMOS cmos;
        public ImageWorkerCapture imgWork;
        /// <summary>
        /// The size includes the 10-byte header, so one packet carries at most 4086 payload bytes.
        /// </summary>
        private const int picturePacketSize = 4096;
        private string portName;

        public Communicator()
        {
            port = new SerialPort();
            port.ErrorReceived += new SerialErrorReceivedEventHandler(errDebug);
            cmos = new CMOS();
            imgWork = new ImageWorkerCapture();
        }

        private void errDebug(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Uses 115200 baud, 8 data bits, no parity, one stop bit and no handshake. Returns false
        /// instead of throwing when the port cannot be opened.
        /// </summary>
        public bool Connect(string com)
        {
            portName = com;
            port.PortName = com;
            port.WriteBufferSize = 256;
            port.ReadBufferSize = 8192;
            port.BaudRate = 115200;
            port.Parity = Parity.None;
            port.StopBits = StopBits.One;
            port.DataBits = 8;
            port.Handshake = Handshake.None;


            try
            {
                port.Open();
                // These one-second stream timeouts are what finally end a read that ReadAsync has
                // stopped waiting for.
                port.BaseStream.WriteTimeout = 1000;
                port.BaseStream.ReadTimeout = 1000;
            }
            catch (Exception)
            {
                return false;
            }
        
            // Bytes that were waiting before the connection are dropped so that the first reply is
            // read from its start.
            ClearBuffer();
            return port.IsOpen;
        }

        /// <summary>
        /// Returns true whenever the port ends up closed, including when it was never open.
        /// </summary>
        public bool Disconnect()
        {
            if (port.IsOpen)
            {
                ClearBuffer();
				port.Close();
			}
            return !port.IsOpen;
        }

        /// <summary>
        /// Each character becomes one byte holding only its low 8 bits, so ASCII commands such as
        /// "dn" go out as two bytes.
        /// </summary>
        public async Task<bool> Send(string data)
        {
            byte[] array = new byte[data.Length];

            for (int i = 0; i < data.Length; i++)
            {
                array[i] = (byte)data[i];
            }

            return await WriteAsync(array, 0, array.Length, 1000);
        }

        /// <summary>
        /// On timeout the write task keeps running; only the caller's wait ends. A write that
        /// fails counts as not sent.
        /// </summary>
        private async Task<bool> WriteAsync(byte[] buffer, int offset, int count, int timeOut)
        {
            Task writeTask = Task.Run(async () =>
            {
                await port.BaseStream.WriteAsync(buffer, offset, count);
            });

            Task result = await Task.WhenAny(writeTask, Task.Delay(timeOut));

            if(result != writeTask || writeTask.IsFaulted)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Partial reads are joined by moving the offset: for 4096 bytes, a first read of 1000
        /// makes the next ask for 3096 at offset plus 1000. One timeout ends the whole call with
        /// -1; otherwise the result equals count.
        /// </summary>
        public async Task<int> ReadData(byte[] data, int offset, int count)
        {
            if(count < 1)
            {
                return 0;
            }

            int read = 0;
            int bytes = 0;

            while (read < count)
            {
                bytes = await ReadAsync(data, (offset + read), (count - read), 1000);

                if (bytes == -1)
                {
                    return -1;
                }

                read += bytes;
            }

            return read;
        }

        /// <summary>
        /// The one-second limit applies to each call, not to the whole of a ReadData loop.
        /// </summary>
        private async Task<int> ReadAsync(byte[] buffer, int offset, int count, int timeOut)
        {
            int receiveCount = 0;

            Task receiveTask = Task.Run(async () =>
            {
                receiveCount =  await port.BaseStream.ReadAsync(buffer, offset, count);
            });

            Task result = await Task.WhenAny(receiveTask, Task.Delay(timeOut));

            if (result != receiveTask)
            {
                // The wait does not cancel the read, which would take the bytes of the next one;
                // the stream's own read timeout, set on connect, ends it.
                await Task.WhenAny(receiveTask);
            }

            // A read that failed, as on the stream's own timeout, counts as timed out.
            if (receiveTask.IsFaulted)
            {
                return -1;
            }

            return  receiveCount;
        }

        /// <summary>
        /// Each 4096-byte packet has a 10-byte header of five big-endian 16-bit fields, the fifth
        /// being the payload length. "dn" asks for the next packet while fields 2 and 3 differ; a
        /// timeout sends "dr" and retries the wait once. The frame fails when the last packet
        /// leaves it short or the board does not answer "dr".
        /// </summary>
        public async Task<bool> ReadImage(byte[] data, int count)
        {
            // Stale bytes are dropped first so that they cannot shift where each 4096-byte packet
            // begins.
            ClearBuffer();

            if(count < 1)
            {
                return false;
            }

            byte[] dataRec = new byte[picturePacketSize];
            UInt32[] header = new UInt32[5];
            int offset = 0;
            int received = 0;
            bool resent = false;
            
            await Send("dn");

            while (count > 0)
            {
                received = await ReadData(dataRec, 0, picturePacketSize);
                
                if(received == picturePacketSize)
                {
                    decodePacketHeader(dataRec, header);

                    // The payload length must fit both the packet and the room left in data;
                    // otherwise the frame fails before anything is copied.
                    if (header[4] > (uint)(picturePacketSize - 10) || header[4] > (uint)(data.Length - offset))
                    {
                        return false;
                    }

                    Array.Copy(dataRec, 10, data, offset, (int)header[4]);
                    // With count 8172 and two full packets of 4086, count reaches 0 after the
                    // second packet.
                    count -= (int)header[4];
                    offset += (int)header[4];


                    // A good packet resets the retry flag, so each packet gets its own single "dr"
                    // retry.
                    resent = false;

                    if(header[2] != header[3])
                    {
                        await Send("dn");
                    }
                    else if (count > 0)
                    {
                        return false;
                    }
                }
                else if (received == -1)
                {
                    if(resent || !(await Send("dr")))
                    {
                        return false;
                    }
                    resent = true;
                }
            }

            // The frame is handed on with the width and height that reloadSett last stored.
            imgWork.LoadImageFromSerial(data, cmos.width, cmos.height);

            return true;
        }

        /// <summary>
        /// Each field is the high byte shifted up 8 bits and ORed with the low byte: 15 and 246
        /// give 15 * 256 + 246 = 4086.
        /// </summary>
        private void decodePacketHeader(byte[] data, UInt32[] header)
        {
            UInt32 temp1 = data[0];
            UInt32 temp2 = data[1];

            temp1 <<= 8;

            header[0] = temp1 | temp2;
            
            temp1 = data[2];
            temp2 = data[3];
            
            temp1 <<= 8;

            header[1] = temp1 | temp2;
            
            temp1 = data[4];
            temp2 = data[5];

            temp1 <<= 8;

            header[2] = temp1 | temp2;
            
            temp1 = data[6];
            temp2 = data[7];

            temp1 <<= 8;

            header[3] = temp1 | temp2;
            
            temp1 = data[8];
            temp2 = data[9];

            temp1 <<= 8;

            header[4] = temp1 | temp2;
        }

        /// <summary>
        /// Sends "r" and expects exactly 513 bytes back; fewer, or a timeout, gives false and
        /// leaves cmos unchanged.
        /// </summary>
        public async Task<bool> reloadSett()
        {
            ClearBuffer();
            byte[] data = new byte[513];

            await Send("r");

            if( (await ReadData(data, 0, 513)) < 513)
            {
                return false;
            }

            UInt32 temp1;
            UInt32 temp2;

            // Fills slots 0 to 254 as big-endian pairs taken from the first 510 bytes.
            for(int i = 0; i < 255; i++ )
            {
                temp1 = data[2 * i];
                temp1 <<= 8;
                temp2 = data[(2 * i) + 1];

                cmos.CMOSregisters[i] = (ushort)(temp1 | temp2);
            }

            cmos.gain = cmos.CMOSregisters[0x35];
            cmos.width = cmos.CMOSregisters[0x04];
            cmos.height = cmos.CMOSregisters[0x03];
            cmos.roiX = cmos.CMOSregisters[0x01];
            cmos.roiY = cmos.CMOSregisters[0x02];
            // For example, register 0x0B = 480, width 752 and register 0x05 = 94 give 480 *
            // 1000000 * 846 / 21000000, about 19337.1, truncated to 19337.
            cmos.exposure = (int)(cmos.CMOSregisters[0x0B] * 1000000d * ((double)(cmos.width + cmos.CMOSregisters[0x05]) / 21000000));

            // The roi flag is set whenever the size read back is anything other than 752 by 480.
            if (cmos.width != 752 || cmos.height != 480)
            {
                cmos.roi = true;
            }
            else
            {
                cmos.roi = false;
            }
            // The capture's ROI takes the register offsets, shifted by 1 and 4, and the read-back
            // size; ROIpos gets a copy of the same corner.
            imgWork.ROI.X = cmos.roiX - 1;
            imgWork.ROI.Y = cmos.roiY - 4;
            imgWork.ROI.Width = cmos.width;
            imgWork.ROI.Height = cmos.height;
            imgWork.ROIpos.X = imgWork.ROI.X;
            imgWork.ROIpos.Y = imgWork.ROI.Y;
            return true;
        }

        /// <summary>
        /// Drops only bytes that have been received but not yet read; outgoing data is left as it
        /// is.
        /// </summary>
        public void ClearBuffer()
        {
            port.DiscardInBuffer();
        }

    }
}
