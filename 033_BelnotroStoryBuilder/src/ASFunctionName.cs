/*
 * Defines the enum ASFunctionName with two members, getTextMetrics and Unknowen.
 */
namespace Belnotro.StoryBuilder
{	
	public enum ASFunctionName
	{
		getTextMetrics,
		Unknowen
	}
}
