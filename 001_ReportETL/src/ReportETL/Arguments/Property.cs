/*
 * Sets IsPR to true unless the arguments include an -sr parameter.
 */
using Common;

namespace ReportETL.Arguments
{
	public class Property
	{
		protected const string PARAM_SERVICERELEASE = "sr";

		public bool IsPR { get; set; }

		public virtual bool ParseArgument(string[] args)
		{
			CommandLine cmd = new CommandLine(args);
			IsPR = !cmd.HasParam(PARAM_SERVICERELEASE);
			return true;
		}
	}
}
