/*
 * Checks each expected type against the argument at the same index, and throws ArgumentException
 * at the first missing or mismatched argument.
 */
using System;

namespace Belnotro.AppCloud
{
	public static class ArgumentHelper
	{
		public static void CheckArguments(object[] args, params Type[] types)
		{
			for (int i = 0; i < types.Length; i++)
			{
				if (args.Length <= i || !types[i].IsAssignableFrom(args[i].GetType()))
				{
					throw new ArgumentException(string.Format("Argument at index {0} must be of type {1}.", i, types[i]));
				}
			}
		}
	}
}
