/*
 * Process-wide static cache of button images, keyed as "name_state". RegisterImageSource fills it
 * from embedded resources, optionally cropping a rectangle out of the first PNG frame. The getters
 * build a key with GetFullKeyName and look it up. Registration must happen before lookup, since
 * any missing key returns the embedded error image instead.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;

namespace CustomWpfControls.Controls
{
    public class ImageManager
    {
        private static readonly Dictionary<string, BitmapSource> _images = new Dictionary<string, BitmapSource>();

        public static BitmapSource GetDefaultButtonImage(string buttonName)
        {
            return GetImage(GetFullKeyName(buttonName, ImageSource.Normal));
        }

        public static BitmapSource GetMouseOverButtonImage(string buttonName)
        {
            return GetImage(GetFullKeyName(buttonName, ImageSource.Mouseover));
        }

        public static BitmapSource GetClickedButtonImage(string buttonName)
        {
            return GetImage(GetFullKeyName(buttonName, ImageSource.Pressed));
        }

        public static BitmapSource GetImage(string key)
        {
            // The error image is decoded anew on each miss and is never cached; OnLoad lets the
            // resource stream be disposed right after.
            if (!_images.ContainsKey(key))
            {
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CustomWpfControls.Controls.ErrorImage.png"))
                {
                    return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                }
            }

            return _images[key];
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each key can be registered once. The
        /// resource path must name an embedded resource. Leaving imgRect at its default loads the
        /// whole image.
        /// </summary>
        public static void RegisterImageSource(string imageKey, string imageResourcePath, Int32Rect imgRect = default(Int32Rect))
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(imageResourcePath))
            {
                if (imgRect == default(Int32Rect))
                {
                    _images.Add(imageKey, BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad));
                }
                else
                {
                    // Cropping path: the resource must be PNG. The first frame is cut to imgRect
                    // and then turned into a standalone BitmapImage by BitmapOfBitmapSource.
                    var image = new CroppedBitmap(new PngBitmapDecoder(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad).Frames[0], imgRect);
                    _images.Add(imageKey, BitmapOfBitmapSource(image));
                }
            }
        }

        public static string GetFullKeyName(string button, ImageSource imageSource)
        {
            // E.g. "ok" with Normal gives "ok_Normal".
            return $"{button}_{imageSource}";
        }


        /// <summary>
        /// Encodes the source to PNG in memory, then decodes a copy of those bytes with OnLoad so
        /// all pixels are read during EndInit.
        /// </summary>
        private static BitmapImage BitmapOfBitmapSource(BitmapSource bitmapSource)
        {
            var ms = new MemoryStream();
            var encoder = new PngBitmapEncoder();
            var bitmap = new BitmapImage();

            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            encoder.Save(ms);
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = new MemoryStream(ms.ToArray());
            bitmap.EndInit();

            ms.Close();

            return bitmap;
        }
    }
}
