// Stand-in for the WpfAnimatedGif library: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace WpfAnimatedGif
{
    public static class ImageBehavior
    {
        private static readonly DependencyProperty AnimationControllerProperty =
            DependencyProperty.RegisterAttached("AnimationController", typeof(ImageAnimationController), typeof(ImageBehavior), null);

        /// <summary>
        /// The controller that animates the image's GIF source (a BitmapImage loaded from a URI),
        /// made and started on the first request.
        /// </summary>
        public static ImageAnimationController GetAnimationController(Image imageControl)
        {
            var controller = (ImageAnimationController)imageControl.GetValue(AnimationControllerProperty);
            if (controller == null)
            {
                controller = new ImageAnimationController(imageControl);
                imageControl.SetValue(AnimationControllerProperty, controller);
            }
            return controller;
        }
    }

    /// <summary>
    /// Plays a GIF's frames in a loop on an image's Source, each for its own delay.
    /// </summary>
    public class ImageAnimationController
    {
        private readonly List<TimeSpan> m_frameStarts = new List<TimeSpan>();
        private readonly AnimationClock m_clock;

        internal ImageAnimationController(Image image)
        {
            var decoder = BitmapDecoder.Create(((BitmapImage)image.Source).UriSource, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            int width = Query(decoder.Metadata, "/logscrdesc/Width");
            int height = Query(decoder.Metadata, "/logscrdesc/Height");

            var animation = new ObjectAnimationUsingKeyFrames { RepeatBehavior = RepeatBehavior.Forever };
            var time = TimeSpan.Zero;
            BitmapSource picture = null;
            foreach (var frame in decoder.Frames)
            {
                picture = DrawOver(picture, frame, width, height);
                m_frameStarts.Add(time);
                animation.KeyFrames.Add(new DiscreteObjectKeyFrame(picture, KeyTime.FromTimeSpan(time)));
                // Delays are in hundredths of a second; a delay of 0 is shown as 10.
                int delay = Query(frame.Metadata, "/grctlext/Delay");
                time += TimeSpan.FromMilliseconds(10 * (delay == 0 ? 10 : delay));
            }
            animation.Duration = time;

            m_clock = animation.CreateClock();
            image.ApplyAnimationClock(Image.SourceProperty, m_clock);
        }

        public void GotoFrame(int index)
        {
            m_clock.Controller.Seek(m_frameStarts[index], TimeSeekOrigin.BeginTime);
        }

        /// <summary>
        /// A GIF frame may cover only part of the picture, at its own offset, over the frames
        /// before it.
        /// </summary>
        private static BitmapSource DrawOver(BitmapSource previous, BitmapFrame frame, int width, int height)
        {
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
            {
                if (previous != null)
                {
                    context.DrawImage(previous, new Rect(0, 0, width, height));
                }
                var bounds = new Rect(Query(frame.Metadata, "/imgdesc/Left"), Query(frame.Metadata, "/imgdesc/Top"), frame.PixelWidth, frame.PixelHeight);
                context.DrawImage(frame, bounds);
            }

            var picture = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            picture.Render(visual);
            picture.Freeze();
            return picture;
        }

        private static int Query(ImageMetadata metadata, string query)
        {
            return ((BitmapMetadata)metadata).GetQuery(query) is ushort value ? value : 0;
        }
    }
}
