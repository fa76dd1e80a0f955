/*
 * String constants naming four banner templates, used where a template name string is expected.
 */
namespace Ads
{
	public static class CrossPromoteAdBannerTemplate
	{
		public const string Template1 = "TEMPLATE1";
		public const string Template2 = "TEMPLATE2";
		public const string Template3 = "TEMPLATE3";
		public const string Template4 = "TEMPLATE4";
	}
}
