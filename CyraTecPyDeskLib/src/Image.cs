/*
 * Loads a bitmap from a path and reports its width and height to scripts; draw_image reads
 * bitmapImage directly.
 */
using System;
using System.Windows.Media.Imaging;

namespace CyraTec.PyDesk.Lib {
    public class Image {
        internal BitmapImage bitmapImage;

        public Image(String path) {
            bitmapImage = new BitmapImage(new Uri(path)); 
        }

        public double get_width() { return bitmapImage.Width;  }
        public double get_height() { return bitmapImage.Height; }

    }
}
