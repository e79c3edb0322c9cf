using Belnotro.UIComponents.Dialogs;

namespace Belnotro.FlashPreview
{
    /// <summary>
    /// The story preview window is the Flash player dialog (FlashPlayer): it plays a story's SWF
    /// file in one shared window. As with the other preview windows, opening it closes the template
    /// and web previews, so only one preview is open.
    /// </summary>
    public static class StoryPreviewForm
    {
        private static FlashPlayer sm_instance;

        public static FlashPlayer Instance
        {
            get
            {
                if (sm_instance == null || sm_instance.IsDisposed)
                {
                    PreviewModelForm.CloseForm();
                    WebPreviewForm.CloseForm();
                    sm_instance = FlashPlayer.Instance;
                }
                return sm_instance;
            }
        }

        public static void CloseForm()
        {
            if (sm_instance != null && !sm_instance.IsDisposed)
            {
                sm_instance.Close();
            }
            sm_instance = null;
        }
    }
}
