/*
 * Picks a warning, info or question icon, with NONE as the zero default.
 */
namespace VMM.Infrastructure
{
	public enum IMAGE_TYPE
	{
		NONE = 0,
		WARNING_ICON = 1,
		INFO_ICON = 2,
		QUESTION_ICON = 3,
	}
}
