/*
 * Player states, from Disable and Stand through Fly to BrownDown.
 */
namespace IrisiumApp.Player {
public enum PlayerState {
	Disable,
	Stand,
	Fly,
	SlowDown,
	LastSceneDown,
	FlyToGrand,
	LiftStandUp,
	BrownDown
}
} // namespace IrisiumApp.Player
