/*
 * Rich text box whose as-you-type spell checking is switched on and off through AutoSpellCheck,
 * which registers or unregisters it with the shared RapidSpellCheckManager.
 */
using Keyoti.RapidSpell;


namespace Belnotro.UIComponents.View.CustomControls
{
    public class FBRichTextBox : AYTRichTextBox 
    {
        private bool m_autoSpellCheck;
     
        public bool AutoSpellCheck
        {
            get { return m_autoSpellCheck; }
            set
            {
                // Only a real change touches the manager, so setting the same value twice never
                // adds or removes the box twice.
                if (m_autoSpellCheck != value)
                {
                    m_autoSpellCheck = value;

                    if (m_autoSpellCheck)
                        RapidSpellCheckManager.Instance.AddTextComponent(this);
                    else
                        RapidSpellCheckManager.Instance.RemoveTextComponent(this);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (m_autoSpellCheck)
                RapidSpellCheckManager.Instance.RemoveDisposedTextComponent(this);

            base.Dispose(disposing);
        }
    }
}
