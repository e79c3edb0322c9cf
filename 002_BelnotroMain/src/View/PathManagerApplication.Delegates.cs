/*
 * Declares four private parameterless void delegate types nested in the PathManagerApplication
 * form.
 */
using System.Windows.Forms;
using Belnotro.Main.Event;

namespace Belnotro.Main.View
{
    public partial class PathManagerApplication : Form, IEventListener
    {
        private delegate void update();

        private delegate void updateImage();

        private delegate void EnableControlsCallback();

        private delegate void updateSave();
    }
}
