/*
 * Plays short sounds through a pool of five MediaPlayer channels so that several sounds can
 * overlap. Setting Source, or calling the public SetSource, finds the first channel whose
 * IsChannelBusy flag is false, marks it busy, opens the path and plays it. The flag and player
 * lists are index-aligned, so index n in IsChannelBusy always describes ChannelCollection[n]. Each
 * player's ended and failed events reach a handler that clears only its own index, which returns
 * the channel to the pool. If no channel is free the request is dropped rather than queued.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Crossfader
{
    public partial class MediaElement : UserControl
    {
        /// <summary>
        /// One flag per channel: true from the moment SetSource picks the channel until that player
        /// raises MediaEnded or MediaFailed.
        /// </summary>
        ObservableCollection<bool> IsChannelBusy = new ObservableCollection<bool>();
        /// <summary>
        /// Bounds both the search in SetSource and the flag loop below, so it must equal the number
        /// of players added in the constructor.
        /// </summary>
        int ChannelCollectionCount = 5;
        ObservableCollection<MediaPlayer> ChannelCollection = new ObservableCollection<MediaPlayer>();

        public MediaElement()
        {
            InitializeComponent();

            // Each player gets its own ended handler, which frees only that player's index; a
            // sound that fails to open frees its channel through the same handler.
            ChannelCollection.Add(new MediaPlayer());
            ChannelCollection[0].MediaEnded += new EventHandler(MediaElement_MediaEnded);
            ChannelCollection[0].MediaFailed += new EventHandler<ExceptionEventArgs>(MediaElement_MediaEnded);
            ChannelCollection.Add(new MediaPlayer());
            ChannelCollection[1].MediaEnded += new EventHandler(MediaElement1_MediaEnded);
            ChannelCollection[1].MediaFailed += new EventHandler<ExceptionEventArgs>(MediaElement1_MediaEnded);
            ChannelCollection.Add(new MediaPlayer());
            ChannelCollection[2].MediaEnded += new EventHandler(MediaElement2_MediaEnded);
            ChannelCollection[2].MediaFailed += new EventHandler<ExceptionEventArgs>(MediaElement2_MediaEnded);
            ChannelCollection.Add(new MediaPlayer());
            ChannelCollection[3].MediaEnded += new EventHandler(MediaElement3_MediaEnded);
            ChannelCollection[3].MediaFailed += new EventHandler<ExceptionEventArgs>(MediaElement3_MediaEnded);
            ChannelCollection.Add(new MediaPlayer());
            ChannelCollection[4].MediaEnded += new EventHandler(MediaElement4_MediaEnded);
            ChannelCollection[4].MediaFailed += new EventHandler<ExceptionEventArgs>(MediaElement4_MediaEnded);
            // All flags start false, so the first five requests each land on a fresh channel, 0
            // through 4.
            for (int i = 0; i < ChannelCollectionCount; i++)
            {
                IsChannelBusy.Add(false);
            }
        }

        #region Properties
        public static readonly DependencyProperty AutoPlayProperty =
            DependencyProperty.Register("AutoPlay", typeof(bool), typeof(MediaElement), new PropertyMetadata(new PropertyChangedCallback(OnAutoPlayChanged)));

        public bool AutoPlay
        {
            get { return (bool)GetValue(AutoPlayProperty); }

            set { SetValue(AutoPlayProperty, value); }
        }

        /// <summary>
        /// The change callback is empty, so setting AutoPlay starts or stops nothing.
        /// </summary>
        private static void OnAutoPlayChanged(DependencyObject DpObj, DependencyPropertyChangedEventArgs e)
        { }

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(string), typeof(MediaElement), new PropertyMetadata(new PropertyChangedCallback(OnSourceChanged)));

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }

            set
            {
                // The path it already holds raises no change, so it is played again here.
                if (value != null && value == Source)
                {
                    SetSource(value);
                    return;
                }
                SetValue(SourceProperty, value);
            }
        }

        /// <summary>
        /// A new path set through the dependency property, including from XAML or a binding,
        /// reaches playback here instead of through the Source setter.
        /// </summary>
        private static void OnSourceChanged(DependencyObject DpObj, DependencyPropertyChangedEventArgs e)
        {
            MediaElement obj = DpObj as MediaElement;
            if (obj != null)
            {
                obj.SetSource(obj.Source);
            }
        }

        /// <summary>
        /// Scans the channels from index 0 upward and uses the first free one, for example with
        /// channels 0 and 1 busy and 2 free, channel 2 is marked busy and plays the sound. Being
        /// public, it also replays a sound without touching Source.
        /// </summary>
        public void SetSource(string NewUri)
        {
            int ChannelIndex = 0;
            while (ChannelIndex > -1)
            {
                // Ends after the last index: with all five channels busy the sound is not played.
                if (ChannelIndex > ChannelCollectionCount-1)
                {
                    return;
                }
                if (!IsChannelBusy[ChannelIndex])
                {
                    // The channel is marked busy before playback starts so that a second call made
                    // before this sound ends picks a different channel.
                    IsChannelBusy[ChannelIndex] = true;
                    SetSource(NewUri, ChannelCollection[ChannelIndex]);
                    ChannelIndex = -1;
                    return;
                }
                ChannelIndex++;
            }
        }

        private void SetSource(string NewUri, MediaPlayer ChannelBase)
        {
            // The path is always read as a relative Uri, and Play follows Open on the same player.
            ChannelBase.Open(new Uri(NewUri, UriKind.Relative));
            ChannelBase.Play();
        }

        private void ChannelBase_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // Takes the channel index from the sender's Tag string, so a Tag of "3" frees channel
            // 3.
            System.Windows.Controls.MediaElement ChannelBase = (System.Windows.Controls.MediaElement)sender;
            String Id = (String)ChannelBase.Tag;
            int ChannelId = Int32.Parse(Id);
            IsChannelBusy[ChannelId] = false;
        }

        private void ChannelBase_MediaEnded(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MediaElement ChannelBase = (System.Windows.Controls.MediaElement)sender;
            String Id = (String)ChannelBase.Tag;
            int ChannelId = Int32.Parse(Id);
            IsChannelBusy[ChannelId] = false;
        }

        /// <summary>
        /// Wired to player 0 for both ended and failed, so either outcome frees channel 0; the next
        /// four handlers do the same for channels 1 to 4.
        /// </summary>
        private void MediaElement_MediaEnded(object sender, EventArgs e)
        {
            IsChannelBusy[0] = false;
        }
        private void MediaElement1_MediaEnded(object sender, EventArgs e)
        {
            IsChannelBusy[1] = false;
        }
        private void MediaElement2_MediaEnded(object sender, EventArgs e)
        {
            IsChannelBusy[2] = false;
        }
        private void MediaElement3_MediaEnded(object sender, EventArgs e)
        {
            IsChannelBusy[3] = false;
        }
        private void MediaElement4_MediaEnded(object sender, EventArgs e)
        {
            IsChannelBusy[4] = false;
        }
        #endregion
    }
}
