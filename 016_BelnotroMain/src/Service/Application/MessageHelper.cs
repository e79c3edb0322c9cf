/*
 * Builds UserMessage objects and titles from the Messages resources, passing one shared
 * ResourceManager to BaseMessageHelper for every lookup.
 */
using System;
using System.Resources;
using Belnotro.Utils.UI.Messages;

namespace Belnotro.Main.Service.Application
{
    public static class MessageHelper
    {
        /// <summary>
        /// This manager is created once, when the class is first used, and every method shares it.
        /// </summary>
        private static ResourceManager resources = new ResourceManager(typeof(Belnotro.AppModel.Legacy.Properties.Messages));

        public static UserMessage GetMessage(string resource)
        {
        	return BaseMessageHelper.GetMessage( resource, resources );
        }
        
        public static UserMessage GetCompositeMessage(string resource, params Object[] parameters)
        {
        	return BaseMessageHelper.GetCompositeMessage( resource, resources, parameters );
        }

        public static UserMessage AssembleGeneralErrorMessage(string errorMessage)
        {
        	// The general error text and title come from fixed resource keys, not from a
        	// caller-supplied key.
        	string messageText = resources.GetString( "MessageText.ErrorGeneral" );
        	
            messageText = BaseMessageHelper.ReplaceNewLineTaggedData(messageText);
            // errorMessage is appended after the newline tags are replaced, so any tags inside it
            // stay as they are.
            messageText += errorMessage;

            string messageTitle = resources.GetString("MessageTitle.ErrorGeneral");
            return new UserMessage(messageText, messageTitle);
        }

        public static string GetTitle(string resource)
        {
            return BaseMessageHelper.GetTitle(resource,resources);
        }
    }
}
