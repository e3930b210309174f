/*
 * Callbacks the stage offers to the objects it runs. They cover creating player bullets, enemies,
 * enemy bullets and effects, plus a rifle hit check, player damage and recovery, scoring, reload
 * and berserker notifications.
 */
using IrisiumApp.Enemy;
using IrisiumApp.Enemy.Bullet;
using IrisiumApp.Effect;
using IrisiumApp.Container;

namespace IrisiumApp.Stage {
/// <summary>
/// The bullet, fire, smoke and rifle calls take a position and rotation as x, y and rotate, while
/// CreateEnemy, CreateEnemyBullet and CreateEffect take ready-made objects.
/// </summary>
public interface IStageListener
{
	//マシンガンの弾を作る
	void CreateMachineGunBullet( float x, float y, float rotate );
	//ショットガンの弾を作る
	void CreateShotgunBullet( float x, float y, float rotate );
	//ロケット弾を作る
	void CreateRocketBullet( float x, float y, float rotate, Enemy.Enemy target );
	//敵を作る
	void CreateEnemy( Enemy.Enemy enemy );
	//敵弾を作る
	void CreateEnemyBullet( EnemyBullet bullet );
	//ライフルのダメージ判定
	void RifleBulletHitCheck( float x, float y, float rotate, bool isBerserker );
	//炎エフェクトを作る
	void CreateFireEffect( float x, float y, float rotate );
	//煙A型エフェクトを作る
	void CreateSmokeAEffect( float x, float y, float rotate, bool isInfluenceStageSpeed );
	//サテライトにエフェクトを作ってもらう
	void CreateEffect( Effect.Effect effect );
	//プレイヤがダメージを受ける
	void PlayerDamage( float hp, bool shock );
	//プレイヤのHPを回復する
	void PlayerHpRecover();
	//スコアを追加
	void AddScore( ScoreType score, Enemy.Enemy enemy );
	//リロードされた
	void Reloaded();
	//プレイヤーコントロールがバーサーカー開始
	void PlayerControlBerserkerStart();
	//プレイヤーコントロールがバーサーカー終了
	void PlayerControlBerserkerEnd();
}
} // namespace IrisiumApp.Stage
