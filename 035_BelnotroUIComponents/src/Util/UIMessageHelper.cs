/*
 * Builds user-facing messages from the UIMessages resource set by handing one shared
 * ResourceManager to BaseMessageHelper. GetMessage looks up a single resource, and
 * GetCompositeMessage also passes format parameters.
 */
namespace Belnotro.UIComponents.Util
{
    #region Imports

    using System.Resources;
    using Belnotro.Utils.UI.Messages;
    using Belnotro.UIComponents.Util.Resources;

    #endregion

    #region Documentation
    ///#expand <summary><codefile><file path="DeveloperDocumentation/UIComponents/UIMessageHelper.cs.xml" /></codefile></summary>
    #endregion
    internal class UIMessageHelper
    {
        #region Resources/ResourceManager

        /// <summary>
        /// Created once for the type and shared by both methods.
        /// </summary>
        private static ResourceManager resources = new ResourceManager(typeof(UIMessages));

        #endregion

        #region Methods

        public static UserMessage GetMessage(string resource)
        {
            return BaseMessageHelper.GetMessage(resource, resources);
        }


        public static UserMessage GetCompositeMessage(string resource, params object[] parameters)
        {
            return BaseMessageHelper.GetCompositeMessage(resource, resources, parameters);
        }

        #endregion
    }
}
