/*
 * Declares two contracts. IWeapoinListener receives recoil shocks, hand index changes and weapon
 * switches. IWeapon is a weapon driven by point or pad input that receives an equipped update as
 * well as an always-on update, and is drawn either equipped or carried. Almost every control,
 * update, draw and equip call also carries the berserker ratio alongside the separate
 * BerserkerStart and BerserkerEnd notifications.
 */
using IrisiumApp.Stage;
using Irisium;

namespace IrisiumApp.Player.Weapon {
public interface IWeapoinListener
{
	/// <summary>
	/// Shock carries a frame count, a back power and a rotation.
	/// </summary>
	void Shock( int frameCount, float backPower, float rotate );
	
	void ChangeLeftHnadIndex( int index );

	void ChangeRightHnadIndex( int index );

	void ChangeWeapon( IWeapon weapon );
}
/// <summary>
/// Control, PadControl and UpdateEquip all receive the arm point coordinates, while UpdateAlways
/// gets only the frame and berserker ratio.
/// </summary>
public interface IWeapon
{
	void Control( IPointStatus point, float armPointX, float armPointY, float berserkerRatio );
	//点での操作を受け付ける

	void PadControl( PadControl pad, float armPointX, float armPointY, float berserkerRatio );
	//パッドでの操作を受け付ける
	
	void UpdateEquip( int frame, float armPointX, float armPointY, float berserkerRatio );
	//装備中の更新
	
	void UpdateAlways( int frame, float berserkerRatio );
	//常時更新

	float Rotate{ get; set; }
	//回転
	
	void Reload( int bulletCount );
	//リロードされる

	void BerserkerStart();
	//バーサーカー開始

	void BerserkerEnd();
	//バーサーカー終了

	int BulletCount{ get; }

	void DrawEquip
	(
		float x, float y,
		PlayerState state,
		StageEnvironment environment,
		float berserkerRatio
	);
	//装備して描画する
	
	void DraweCarry
	(
		float x, float y,
		PlayerState state,
		StageEnvironment environment,
		float berserkerRatio
	);
	//携帯して描画する

	void Equip( float berserkerRatio );
	
	void Carry( float berserkerRatio );

	/// <summary>
	/// Scale is write-only and has no getter.
	/// </summary>
	float Scale{ set; }
	
	void DrawHub( int frame );
	
	void DrawHubBack( int frame );

	/// <summary>
	/// Read-only width and height, named for the fire point relative to the arm.
	/// </summary>
	float FirePointFormArmWidth{ get; }

	float FirePointFormArmHeight{ get; }
	
	void Unload();
	
	/// <summary>
	/// Hands the weapon an IWeaponButtonChange through which it reports bullet count and status
	/// changes.
	/// </summary>
	void SetWeaponButton( Button.IWeaponButtonChange weaponButtonChange );
}
} // namespace IrisiumApp.Player.Weapon
