/*
 * Shows a welcome dialog that hosts a WPF demo-story picker inside a WinForms window and fills it
 * with demo stories from the cloud service. The constructor checks connectivity, loads the stories
 * and wires the control's events. If it is offline, the fetch throws, or no stories come back, the
 * control is switched to its no-connection state. Picking a story stores it in SelectedStory and
 * closes the form with DialogResult.OK, so callers should read SelectedStory only after ShowDialog
 * returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using Belnotro.AppCloud.Services;
using Belnotro.Domain.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.WpfControls;

namespace Belnotro.Main.View.Common
{
  public class WelcomeScreenForm : Form
  {
    private StorySummary selectedStory;

    private IContainer components;
    private ElementHost elementHost;
    private DemoSelectionControl demoSelectionControl;

    public WelcomeScreenForm()
    {
      InitializeComponent();

      // Stays false unless a connection exists and at least one story loads, so every failure path
      // ends in the no-connection display below.
      bool canGetStories = false;
      if (NetworkService.IsInternetConnectionAvailable)
      {
        canGetStories = true;
        // The checkbox is the inverse of the stored preference, so ShowWelcomeScreen = true shows
        // it unchecked; the handler below writes the inverse back.
        demoSelectionControl.HideInFuture = (!UserPreferencesManager.ShowWelcomeScreen);
        demoSelectionControl.StorySelected += demoSelectionControl_StorySelected;
        demoSelectionControl.HideInFutureChanged += demoSelectionControl_HideInFutureChanged;

        try
        {
          // An empty result is treated like a failed fetch, and any exception is swallowed into
          // the same state.
          if (PopulateDemoStories() < 1)
          {
            canGetStories = false;
          }
        }
        catch
        {
          canGetStories = false;
        }
      }

      if (!canGetStories)
      {
        demoSelectionControl.NoConnectionAvailable = true;
      }
    }

    public StorySummary SelectedStory
    {
      get { return selectedStory; }
    }

    /// <summary>
    /// Appends one summary per returned item to the control's existing DemoStories collection and
    /// returns that collection's total count, including anything already in it; a null result or
    /// null item list adds nothing.
    /// </summary>
    public int PopulateDemoStories()
    {
      StorySummaries storySummaries = demoSelectionControl.DemoStories;

      ItemSearchService itemSearchService = new ItemSearchService();
      SearchResultOf_Item result = itemSearchService.GetDemoStories();

      if (result != null && result.Items != null)
      {
        foreach (AppCloud.Item storyItem in result.Items)
        {
          StorySummary storySummary = new StorySummary
          {
            Name         = storyItem.Name,
            Description  = storyItem.Description,
            FileSize     = storyItem.FileSize,
            ItemGuid     = storyItem.ItemGuid,
            ThumbnailUri = storyItem.DisplayConfiguration.LargeImageUrl
          };

          storySummaries.Add(storySummary);
        }
      }

      return storySummaries.Count;
    }

    private void demoSelectionControl_HideInFutureChanged(object sender, EventArgs e)
    {
      UserPreferencesManager.ShowWelcomeScreen = (!demoSelectionControl.HideInFuture);
    }

    private void demoSelectionControl_StorySelected(object sender, StorySelectedEventArgs e)
    {
      // The summary is stored before DialogResult is set, so it is already available when
      // ShowDialog returns to the caller.
      selectedStory = e.SelectionSummary;

      DialogResult = DialogResult.OK;
      Close();
    }

    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(WelcomeScreenForm));
      this.elementHost = new ElementHost();
      this.demoSelectionControl = new DemoSelectionControl();
      this.SuspendLayout();
      //
      // elementHost
      //
      this.elementHost.Dock = DockStyle.Fill;
      this.elementHost.Location = new Point(0, 0);
      this.elementHost.Name = "elementHost";
      this.elementHost.Size = new Size(746, 586);
      this.elementHost.TabIndex = 0;
      this.elementHost.Child = this.demoSelectionControl;
      //
      // WelcomeScreenForm
      //
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(746, 586);
      this.Controls.Add(this.elementHost);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.Icon = (Icon)resources.GetObject("$this.Icon");
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "WelcomeScreenForm";
      this.SizeGripStyle = SizeGripStyle.Hide;
      this.Text = "Welcome to Belnotro!";
      this.ResumeLayout(false);
    }

    #endregion // Windows Form Designer generated code
  }
}
