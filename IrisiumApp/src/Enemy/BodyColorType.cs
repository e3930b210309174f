/*
 * Body color choices for enemies: None, Green or Purple.
 */
namespace IrisiumApp.Enemy
{
	public enum BodyColorType
	{
		None,
		Green,
		Purple
	}
}
