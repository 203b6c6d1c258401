/*
 * EULA text together with the language code it is written in.
 */
namespace VelraTra.Core
{
	public class EulaModel
	{
		public string EulaText { get; set; }
		public string LanguageCode { get; set; }
	}
}
