using System.Windows.Forms;
using Belnotro.Domain.Facade;

namespace Belnotro.Main.View.ProjectView.OptionPanels
{
    /// <summary>
    /// Base of the option panels of the publish settings forms. A panel reads its values in Load
    /// and writes them in Save, each time for one section (the output format, e.g. "WEB"), through
    /// the story attributes it gets from GetAttribute.
    /// </summary>
    public class OptionsBase : UserControl
    {
        /// <summary>
        /// Writes the panel's controls into the attributes of the section.
        /// </summary>
        public virtual void Save(string section)
        {
        }

        /// <summary>
        /// Shows the attributes of the section in the panel's controls.
        /// </summary>
        public virtual void Load(string section)
        {
        }

        /// <summary>
        /// False when a value the panel holds cannot be saved; the panel shows why.
        /// </summary>
        public virtual bool ValidateSettings()
        {
            return true;
        }

        /// <summary>
        /// The story attribute of that name, through the publish form holding the panel so that
        /// the form stores what the panel sets. Null when the story has no such attribute.
        /// </summary>
        protected AttributeObjectLinkFacade GetAttribute(string name)
        {
            PublishSettingsForm form = FindForm() as PublishSettingsForm;
            if (form != null)
            {
                return form.GetAttribute(name);
            }

            return PublishSettingsForm.GetStoryAttribute(name);
        }
    }
}
