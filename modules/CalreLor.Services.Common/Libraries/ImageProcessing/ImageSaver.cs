/*
 * Turns an 8-bit grey CameraImage into JPEG bytes. Each grey value is copied into all three colour
 * bytes of a 24-bit bitmap, one row at a time. The bitmap is then encoded with the JPEG codec at
 * the requested quality into the caller's stream.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace CalreLor.Libraries.ImageProcessing
{
    public static class ImageSaver
    {
        /// <summary>
        /// Encodes the image into the stream at the given quality (0 to 1), and closes the stream
        /// unless <paramref name="leaveOpen"/>.
        /// </summary>
        public static void SaveToMemoryStream(CameraImage image, MemoryStream stream, ImageProcessingFormat format, double quality, bool leaveOpen)
        {
            using (var bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
            {
                var data = bitmap.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                // The buffer is one stride long: width times 3, rounded up to a multiple of 4. For
                // example, width 5 gives 15 bytes and a stride of 16. The padding bytes stay zero.
                var row = new byte[data.Stride];
                for (var y = 0; y < image.Height; y++)
                {
                    for (var x = 0; x < image.Width; x++)
                    {
                        // The index y*Width+x assumes Pixels is tightly packed with Width bytes
                        // per row. The same grey value fills blue, green and red.
                        row[x * 3] = row[x * 3 + 1] = row[x * 3 + 2] = image.Pixels[y * image.Width + x];
                    }

                    // Copies the whole stride, padding included, to the start of row y in the
                    // locked bitmap memory.
                    Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
                }

                // Unlocking must come before Save, since the pixels are only committed to the
                // bitmap once it is unlocked.
                bitmap.UnlockBits(data);

                // Jpeg is the only format.
                var encoder = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
                using var parameters = new EncoderParameters(1);
                // Quality 0.8 becomes 80. The cast truncates, so 0.999 becomes 99.
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)(quality * 100));
                bitmap.Save(stream, encoder, parameters);
            }

            if (!leaveOpen)
            {
                stream.Close();
            }
        }
    }
}
