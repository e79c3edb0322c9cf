/*
 * Presents a sorted list of demo stories with intro text, a get-started video and horizontal
 * scroll buttons, and reports the user's choices through events. On load the control either fades
 * in a no-connection message or plays the first text storyboard. When that storyboard completes,
 * the first story is selected and the idle animation starts. Changing the selection animates the
 * previous story's thumbnail away, and Start raises StorySelected with the current item. Scroll
 * button state is recomputed from the list box's inner ScrollViewer after loading and after each
 * scroll click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Data;

namespace Belnotro.WpfControls
{
    public partial class DemoSelectionControl : UserControl
    {
        /// <summary>
        /// Sorted view over the "sortedStories" resource; its CurrentItem, not the event arguments,
        /// decides which story the selection handler records.
        /// </summary>
        ListCollectionView listBoxView;
        /// <summary>
        /// Story and thumbnail from the previous selection change; a null story marks the first
        /// selection, which skips the throw-away animation.
        /// </summary>
        StorySummary lastSelectedStory;
        BitmapImage lastSelectedImage;
        /// <summary>
        /// Read only in UserControl_Loaded, so it must be set before the control loads to have any
        /// effect.
        /// </summary>
        bool noConnectionAvailable = false;

        public delegate void StorySelectedEventHandler(object sender, StorySelectedEventArgs e);



        public DemoSelectionControl()
        {
            InitializeComponent();

            // Insert code required on object creation below this point.
            CollectionViewSource sortedSource = (CollectionViewSource)this.FindResource("sortedStories");
            listBoxView = (ListCollectionView)sortedSource.View;

            listBox.Loaded += new RoutedEventHandler(listBox_Loaded);
            // Play followed at once by Pause leaves the video paused instead of playing from
            // construction on.
            getStartedVideo.Play();
            getStartedVideo.Pause();
            Storyboard showTextPage1 = (Storyboard)this.FindResource("showTextPage1");
            // Stories are shown only from this completion, so they stay hidden when the load
            // handler skips showTextPage1.
            showTextPage1.Completed += new EventHandler(storyboard_Completed);
            getStartedVideo.MediaEnded += new RoutedEventHandler(getStartedVideo_MediaEnded);

        }

        public bool NoConnectionAvailable
        {
            get { return noConnectionAvailable; }
            set { noConnectionAvailable = value; }
        }


        private void listBox_Loaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer myListBoxScroller = FindScroll(listBox);
            if (myListBoxScroller != null)
            {
                // With content scrolling off, the viewer scrolls by pixels, so LineLeft and
                // LineRight move a fixed pixel amount rather than one item.
                myListBoxScroller.CanContentScroll = false;
                myListBoxScroller.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                // Example: extent 900 and viewport 300 shows the buttons and fade regions; extent
                // 250 with viewport 300 collapses them.
                if (myListBoxScroller.ExtentWidth > myListBoxScroller.ViewportWidth) // scrolling needed
                {
                    scrollLeftButton.Visibility = Visibility.Visible;
                    scrollRightButton.Visibility = Visibility.Visible;
                    leftScrollFadeRegion.Visibility = Visibility.Visible;
                    rightScrollFadeRegion.Visibility = Visibility.Visible;
                }
                else
                {
                    scrollLeftButton.Visibility = Visibility.Collapsed;
                    scrollRightButton.Visibility = Visibility.Collapsed;
                    leftScrollFadeRegion.Visibility = Visibility.Collapsed;
                    rightScrollFadeRegion.Visibility = Visibility.Collapsed;
                }
                // The left button is disabled at offset 0 and the right one once the offset
                // reaches extent minus viewport; with extent 900 and viewport 300, offset 600
                // disables the right button.
                scrollLeftButton.IsEnabled = myListBoxScroller.HorizontalOffset > 0;
                scrollRightButton.IsEnabled = myListBoxScroller.HorizontalOffset < myListBoxScroller.ExtentWidth - myListBoxScroller.ViewportWidth;
            }
            else
            {
                throw new Exception("Could not find ScrollViewer");
            }
        }

        /// <summary>
        /// Runs when showTextPage1 finishes; StartIdleStickyBehavior is shared with the
        /// no-connection path in UserControl_Loaded.
        /// </summary>
        private void storyboard_Completed(object sender, EventArgs e)
        {
            ShowStories();

            StartIdleStickyBehavior();
        }

        private void StartIdleStickyBehavior()
        {
            Storyboard idleStickyBehavior = (Storyboard)this.FindResource("idleStickyBehavior");
            idleStickyBehavior.Begin(storySelectionGrid);
        }

        public StorySummaries DemoStories
        {
            get { return (StorySummaries)this.FindResource("demoStories"); }
        }

        public void ShowStories()
        {
            // Setting the index triggers listBox_SelectionChanged, which records this first story
            // without the throw-away animation.
            listBox.SelectedIndex = 0;  // start the demos listbox with an item selected.
            Storyboard introduceSelection = (Storyboard)this.FindResource("introduceSelection");
            introduceSelection.Begin(storySelectionGrid);
        }

        public bool HideInFuture
        {
            get { return hideInFutureCheckBox.IsChecked.Value; }
            set { hideInFutureCheckBox.IsChecked = value; }
        }


        public event EventHandler HideInFutureChanged;
        public event EventHandler QuickTourVideoRequested;
        public event StorySelectedEventHandler StorySelected;

        private void startButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedValue is cast with as, so the arguments carry null when nothing is selected
            // or the value is not a StorySummary.
            if (StorySelected != null)
                StorySelected(this, new StorySelectedEventArgs() { SelectionSummary= listBox.SelectedValue as StorySummary });
        }

        private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lastSelectedStory != null)
            {
                // The previous story's thumbnail is set before the animations start, so the
                // outgoing story is the one thrown away.
                thrownImage.Source = lastSelectedImage;
                Storyboard throwAwaySelectedStory = (Storyboard)this.FindResource("throwAwaySelectedStory");
                Storyboard selectionChanging = (Storyboard)this.FindResource("selectionChanging");
                throwAwaySelectedStory.Begin(storySelectionGrid);
                selectionChanging.Begin(storySelectionGrid);
            }

            // The thumbnail is loaded now and kept until the next change, when it is handed to
            // thrownImage.
            lastSelectedStory = (StorySummary)listBoxView.CurrentItem;
            lastSelectedImage = new BitmapImage(lastSelectedStory.ThumbnailUri);
        }

        private void ShowGetStartedVideo()
        {
            Storyboard fadeInGetStartedVideo = (Storyboard)this.FindResource("fadeInGetStartedVideo");
            getStartedVideo.Play();
            fadeInGetStartedVideo.Begin(storySelectionGrid);
        }

        private void HideGetStartedVideo()
        {
            Storyboard fadeOutGetStartedVideo = (Storyboard)this.FindResource("fadeOutGetStartedVideo");
            // Stop returns the video to its start, so the next ShowGetStartedVideo plays from the
            // beginning.
            getStartedVideo.Stop();
            fadeOutGetStartedVideo.Begin(storySelectionGrid);
        }

        /// <summary>
        /// The event is raised before the video is shown, and the video is shown whether or not
        /// anyone handles it.
        /// </summary>
        private void GetStartedVideo_Click(object sender, RoutedEventArgs e)
        {
            if (QuickTourVideoRequested != null)
                QuickTourVideoRequested(this, EventArgs.Empty);
            ShowGetStartedVideo();
        }

        private void SkipIntro_Click(object sender, RoutedEventArgs e)
        {
            HideGetStartedVideo();
        }

        /// <summary>
        /// Reaching the end of the video hides it the same way the Skip button does.
        /// </summary>
        private void getStartedVideo_MediaEnded(object sender, RoutedEventArgs e)
        {
            HideGetStartedVideo();
        }


        private void scrollLeftButton_Click(object sender, RoutedEventArgs e)
        {
            ScrollViewer myListBoxScroller = FindScroll(listBox);
            if (myListBoxScroller != null)
            {
                myListBoxScroller.LineLeft();
                scrollLeftButton.IsEnabled = myListBoxScroller.HorizontalOffset > 0;
                scrollRightButton.IsEnabled = myListBoxScroller.HorizontalOffset < myListBoxScroller.ExtentWidth - myListBoxScroller.ViewportWidth;
            }
            else
            {
                throw new Exception("Could not find ScrollViewer");
            }
        }

        private void scrollRightButton_Click(object sender, RoutedEventArgs e)
        {
            ScrollViewer myListBoxScroller = FindScroll(listBox);
            if (myListBoxScroller != null)
            {
                myListBoxScroller.LineRight();
                scrollLeftButton.IsEnabled = myListBoxScroller.HorizontalOffset > 0;
                scrollRightButton.IsEnabled = myListBoxScroller.HorizontalOffset < myListBoxScroller.ExtentWidth - myListBoxScroller.ViewportWidth;
            }
            else
            {
                throw new Exception("Could not find ScrollViewer");
            }
        }

        /// <summary>
        /// Looks only at the first visual child of the list box: a ScrollViewer is returned
        /// directly, a Border's child is returned if it is a ScrollViewer, and anything else gives
        /// null. It needs the list box template applied, so it is first used from the Loaded
        /// handler; every caller throws when it returns null.
        /// </summary>
        private ScrollViewer FindScroll(DependencyObject myListBox)
        {
            var myListBoxBorder = VisualTreeHelper.GetChild(myListBox, 0);
            if (myListBoxBorder is ScrollViewer)
            {
                return myListBoxBorder as ScrollViewer;
            }
            else
            {
                Border b = myListBoxBorder as Border;
                if (b != null)
                    return b.Child as ScrollViewer;
            }
            return null;
        }

        private void hideInFutureCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (HideInFutureChanged != null)
                HideInFutureChanged(this, EventArgs.Empty);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // This path never begins showTextPage1, so storyboard_Completed does not run and no
            // story is selected or introduced here.
            if (NoConnectionAvailable)
            {
                Storyboard fadeInNoConnectionMessage = (Storyboard)this.FindResource("fadeInNoConnectionMessage");
                fadeInNoConnectionMessage.Begin(storySelectionGrid);
                StartIdleStickyBehavior();
            }
            else
            {
                Storyboard showTextPage1 = (Storyboard)this.FindResource("showTextPage1");
                showTextPage1.Begin(storySelectionGrid);
            }

        }
    }
}
