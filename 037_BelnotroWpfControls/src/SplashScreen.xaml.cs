/*
 * Drives a splash window. Stop, Pause and Reshow each start a named storyboard resource on the
 * Splash element, and the storyboard Completed handlers either close the window or rotate the info
 * line through a fixed list of messages. Stop and Pause save the current Topmost value and force
 * the window on top; Reshow puts the saved value back, so it restores whatever Topmost was just
 * before the last Stop or Pause.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;

namespace Belnotro.WpfControls
{
	public partial class SplashScreen : Window
	{
        // list of un-shuffled command info messages
        List<string> infoMessages =
            new List<string>(new string[] { "Make cool Flash Stories anyone can maintain...",
                                            "Save time with our Templates and Stories...",
                                            "Build once, re-use often...",
                                            "Show as a presentation, web page, or video...",
                                            "Track your viewers with the Dashboard...",
                                            "Collect data and receive emails from your Stories..." });
        // list of shuffled command info messages
        List<string> shuffledInfoMessages;

        // current message index
        int messageIndex;

        bool origTopmostSetting;

        public SplashScreen()
		{
            // Required to initialize variables
            InitializeComponent();

            // set other non-XAML defined properties..
            copyright.Text = "Copyright © 2005-2008, Belnotro Studio, Inc. All rights reserved.";

            shuffledInfoMessages = this.infoMessages;

            origTopmostSetting = false;
            Topmost = origTopmostSetting;
		}

        public void Stop()
        {
            // Saved before Topmost is forced on so that Reshow can restore it.
            origTopmostSetting = Topmost;
            Topmost = true;
            Storyboard sb = (Storyboard)(FindResource("stopAnimation"));
            sb.Begin(Splash);
        }

        public void Pause()
        {
            origTopmostSetting = Topmost;
            Topmost = true;
            Storyboard sb = (Storyboard)(FindResource("pauseAnimation"));
            sb.Begin(Splash);
        }

        public void Reshow()
        {
            Topmost = origTopmostSetting;
            Storyboard sb = (Storyboard)(FindResource("reshowAnimation"));
            sb.Begin(Splash);
        }

        void showAnimation_Completed(object sender, EventArgs e)
        {
            ShowInfoText();
        }

        void stopAnimation_Completed(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Calling ShowInfoText again each time a storyboard completes makes a loop in which every
        /// pass shows the next message.
        /// </summary>
        void showInfoText_Completed(object sender, EventArgs e)
        {
            ShowInfoText();
        }

        void ShowInfoText()
        {
            // Needs a non-empty list. With the six built-in messages, index 5 shows the last one
            // and then wraps to 0, so the messages repeat in order.
            infoText.Text = this.shuffledInfoMessages[this.messageIndex];
            Storyboard sb = (Storyboard)(FindResource("showInfoText"));
            sb.Begin(Splash);
            this.messageIndex++;
            if (this.messageIndex >= this.shuffledInfoMessages.Count)
                this.messageIndex = 0;
        }

        /// <summary>
        /// Builds a random permutation by repeatedly picking a random remaining element, appending
        /// it and removing it from the input. For example, [A,B,C] with picks 1, 0, 0 gives
        /// [B,A,C]. The caller's list is emptied as a side effect, and an empty input returns a new
        /// empty list.
        /// </summary>
        List<string> ShuffleList(List<string> inputList)
        {
            List<string> randomList = new List<string>();

            if (inputList.Count == 0)
                return randomList;

            Random r = new Random();
            int randomIndex = 0;
            while (inputList.Count > 0)
            {
                randomIndex = r.Next(0, inputList.Count);
                randomList.Add(inputList[randomIndex]);
                inputList.RemoveAt(randomIndex);
            }

            inputList.Clear();
            inputList = null;
            r = null;

            return randomList;
        }
	}
}
