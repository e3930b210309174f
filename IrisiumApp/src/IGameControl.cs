/*
 * Exposes a readable and writable NextArea index for game control.
 */
namespace IrisiumApp
{
	public interface IGameControl
	{
		int NextArea{ get; set; }
	}
}
