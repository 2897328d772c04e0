namespace CalreLor.Libraries.ImageProcessing
{
    /// <summary>
    /// An 8-bit grey image, row by row.
    /// </summary>
    public class CameraImage
    {
        public CameraImage(int width, int height, byte[] pixels)
        {
            Width = width;
            Height = height;
            Pixels = pixels;
        }

        public int Width { get; }

        public int Height { get; }

        public byte[] Pixels { get; }
    }
}
