using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace AppEventHandler.Util
{
    /// <summary>
    /// Image helpers built on WPF BitmapImage.
    /// </summary>
    public class ImgUtil
    {
        public static BitmapImage RotateLeft(Stream imageStream)
        {
            return Rotate(imageStream, "left");
        }

        public static BitmapImage RotateRight(Stream imageStream)
        {
            return Rotate(imageStream, "right");
        }
        
        /// <summary>
        /// Rotate270 turns left and Rotate90 turns right; any other direction string decodes
        /// without rotation. The stream must stay readable until EndInit has run.
        /// </summary>
        private static BitmapImage Rotate(Stream imageStream, string p)
        {
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.StreamSource = imageStream;
            if (p == "left")
                bi.Rotation = Rotation.Rotate270;
            else if (p == "right")
                bi.Rotation = Rotation.Rotate90;
            bi.EndInit();
            return bi;
        }
        
        public static BitmapImage StreamToImg(Stream imageStream)
        {
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.StreamSource = imageStream;
            bi.EndInit();
            return bi;
        }

        /// <summary>
        /// Always re-encodes to JPEG with default encoder settings, so it is lossy and any rotation
        /// is baked into the pixels.
        /// </summary>
        public static byte[] ImageToByte(BitmapImage imageSource)
        {
            Stream stream = imageSource.StreamSource;
            Byte[] buffer = null;
            //Image -> ByteArray
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(imageSource));
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                buffer = ms.ToArray();
            }
            return buffer;
        }

        /// <summary>
        /// Same JPEG encoding as ImageToByte.
        /// </summary>
        public static byte[] bitmapImageToJpg(BitmapImage img)
        {
            JpegBitmapEncoder jpgEncoder = new JpegBitmapEncoder();
            Guid photoID = System.Guid.NewGuid();
            jpgEncoder.Frames.Add(BitmapFrame.Create(img));

            using (MemoryStream ms = new MemoryStream())
            {
                jpgEncoder.Save(ms);
                return ms.ToArray();
            }
        }
    }
}
