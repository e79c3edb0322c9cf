/*
 * Declares the command-line options as attributed fields; Program passes an instance to
 * Parameters.CreateParameters and then reads Quiet, Models and Components from it. All options
 * belong to the "Load" set, and their initial values stand unless the parser changes them.
 */
using Belnotro.CmdParser;

namespace Belnotro.Database.Utility
{
    [CmdHelp("Belnotro Model/Component Database Utility.", "Utility to perform database Maintanence.", "www.product-site.example")]
	public sealed class Arguments
	{
		[Help("Load Default Models and/or Components", "Load Default Models and/or Components")]
		[Switch]
		[Parameter("Load", Mandatory = true)]
		public bool Load = false;

		[Parameter("Load")]
		[Switch]
		public bool RefreshOnly = false;

		[Help("Suppress all output other then error messages.")]
		[Switch]
		[Parameter("Load")]
		public bool Quiet;

		[Parameter("Load")]
		public bool Models = true;

		[Parameter("Load")]
		public bool Components = true;

		[Parameter("Load", Mandatory = false), Switch]
		public bool OverWrite = true;
	}
}
