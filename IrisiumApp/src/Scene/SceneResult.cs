/*
 * Scene outcomes: None, Continue, Exit, or a change to another scene.
 */
namespace IrisiumApp.Scene {
public enum SceneResult {
	None,
	Continue,
	ChangeToPlay,
	ChangeToAreaSelect,
	ChangeToMenu,
	ChangeToShowMarketplace,
	ChangeToManual,
	ChangeToOption,
	Exit
}
} // namespace IrisiumApp.Scene
