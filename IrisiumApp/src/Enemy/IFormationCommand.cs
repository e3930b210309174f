/*
 * Single-method contract through which a formation is told it has Dispersed.
 */
namespace IrisiumApp.Enemy {
public interface IFormationCommand
{
	void Dispersed();
}
} // namespace IrisiumApp.Enemy
