/*
 * Effect contract: an active flag, per-frame update and draw with the stage environment, and
 * unloading.
 */
using IrisiumApp.Stage;

namespace IrisiumApp.Effect {
public interface Effect
{
	bool IsActive { get; }
	
	void Update( int frame, StageEnvironment environment );

	void Draw( int frame, StageEnvironment environment );

	void Unload();
}
} // namespace IrisiumApp.Effect
