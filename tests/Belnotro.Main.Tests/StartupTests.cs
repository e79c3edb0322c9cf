using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.Utils.Messaging;
using Xunit;

namespace Belnotro.Main.Tests
{
    [Collection(ProgramCollection.Name)]
    public class StartupTests
    {
        private readonly ProgramFixture m_fixture;

        public StartupTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// A second start with a story path, finding the running instance, sends the path on the
        /// "BelnoTroOpenStory" channel (BelnotroMain.Main); the main window's listener opens it.
        /// </summary>
        [Fact]
        public void AStoryPathSentToTheRunningInstanceOpensInItsMainWindow()
        {
            string file = Path.Combine(m_fixture.DataHome, "HandedOver.fly");
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                StoryEditService.InsertPage();
                Assert.True(StoryFileManager.SaveAs(file, false));
                // With no story loaded, the window opens the path without offering to save.
                StoryFileManager.Close();
            });

            XDBroadcast.SendToChannel("BelnoTroOpenStory", file);

            string opened = null;
            for (int i = 0; i < 100 && opened == null; i++)
            {
                Thread.Sleep(100);
                m_fixture.Run(() => opened = StoryFileManager.IsStoryLoaded ? StoryFileManager.CurrentStoryFile : null);
            }
            Assert.Equal(file, opened);
        }

        /// <summary>
        /// Under Mono the Flybrary's arrow hint (WPF) cannot be shown; choosing a media type still
        /// shows its panel, and the hint is marked as seen.
        /// </summary>
        [Fact]
        public void ChoosingAFlybraryTypeAfterTheFadeInGoesOnWithoutItsArrowHint()
        {
            WaitForFadeIn();
            m_fixture.Run(() =>
            {
                m_fixture.MainWindow.ControlPanelControl.callActiveSearchType("Images");
                Assert.True(UserPreferencesManager.VisualHintsSettings.ImagesArrowHintViewed);
            });
        }

        /// <summary>
        /// Help > Hints starts the hint tour again; its first tooltip (WPF) fails on its own thread
        /// under Mono, where an unhandled exception would end the program.
        /// </summary>
        [Fact]
        public void TheHintTourFromTheHelpMenuEndsNoThread()
        {
            WaitForFadeIn();
            List<object> unhandled = new List<object>();
            UnhandledExceptionEventHandler handler = (sender, e) =>
            {
                lock (unhandled)
                    unhandled.Add(e.ExceptionObject);
            };
            AppDomain.CurrentDomain.UnhandledException += handler;
            try
            {
                m_fixture.Run(() => m_fixture.MenuItem("menuStripSubItemHelpHints").PerformClick());
                Thread.Sleep(3000);
            }
            finally
            {
                AppDomain.CurrentDomain.UnhandledException -= handler;
            }
            lock (unhandled)
                Assert.Empty(unhandled);
        }

        private void WaitForFadeIn()
        {
            bool fadedIn = false;
            for (int i = 0; i < 100 && !fadedIn; i++)
            {
                m_fixture.Run(() => fadedIn = m_fixture.MainWindow.FadeInComplete);
                Thread.Sleep(100);
            }
            Assert.True(fadedIn);
        }
    }
}
