// Stand-in for a microscope on USB and its driver: the real devices can't be had here. Each grab
// returns a generated 8-bit grey pattern that moves with every grab; the LED sets its brightness.
using System.Threading;

namespace UsbDevices
{
    public class UsbDevice
    {
        private int _frame;

        public UsbDevice(string serialNumber, string kind)
        {
            SerialNumber = serialNumber;
            Kind = kind;
        }

        public string SerialNumber { get; }

        public string Kind { get; }

        public int Width => 320;

        public int Height => 240;

        public byte[] Grab(int led)
        {
            var frame = Interlocked.Increment(ref _frame);
            var pixels = new byte[Width * Height];
            for (var y = 0; y < Height; y++)
            {
                for (var x = 0; x < Width; x++)
                {
                    pixels[y * Width + x] = (byte)((((x + frame * 4) ^ y) & 0x7F) + led * 40);
                }
            }

            return pixels;
        }
    }
}
