/*
 * Two language values, Japanese and English, declared for the container namespace.
 */
namespace IrisiumApp.Container
{
	public enum Language
	{
		Japanese,
		English
	}
}
