/*
 * Exposes a single read-only GrandY value for stage view objects.
 */
namespace IrisiumApp.Stage.View
{
	public interface IGrand
	{
		float GrandY{ get; }
	}
}
