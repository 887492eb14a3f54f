using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace AppEventHandler.Util
{
    /// <summary>
    /// Image helpers built on System.Drawing (GDI+, libgdiplus under Mono).
    /// </summary>
    public class ImgUtil
    {
        public static Bitmap RotateLeft(Stream imageStream)
        {
            return Rotate(imageStream, "left");
        }

        public static Bitmap RotateRight(Stream imageStream)
        {
            return Rotate(imageStream, "right");
        }
        
        /// <summary>
        /// Rotate270 turns left and Rotate90 turns right; any other direction string decodes
        /// without rotation. The stream must stay readable as long as the bitmap is used.
        /// </summary>
        private static Bitmap Rotate(Stream imageStream, string direction)
        {
            Bitmap bitmap = new Bitmap(imageStream);
            if (direction == "left")
                bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
            else if (direction == "right")
                bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
            return bitmap;
        }
        
        public static Bitmap StreamToImg(Stream imageStream)
        {
            return new Bitmap(imageStream);
        }

        /// <summary>
        /// Always re-encodes to JPEG with default encoder settings, so it is lossy and any rotation
        /// is baked into the pixels.
        /// </summary>
        public static byte[] ImageToByte(Bitmap imageSource)
        {
            Byte[] buffer = null;
            //Image -> ByteArray
            using (MemoryStream ms = new MemoryStream())
            {
                imageSource.Save(ms, ImageFormat.Jpeg);
                buffer = ms.ToArray();
            }
            return buffer;
        }

        /// <summary>
        /// Same JPEG encoding as ImageToByte.
        /// </summary>
        public static byte[] bitmapImageToJpg(Bitmap img)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                img.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }
    }
}
