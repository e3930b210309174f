/*
 * Shared enumerations for controller buttons, button and touch-point states, blend modes and log
 * severity.
 */
namespace Irisium
{
	public enum ButtonType
	{
		None = 0
		,Up
		,Down
		,Left
		,Right
		,Escape
		,Select
		,Home
		,Back
		,Button1
		,Button2
		,Button3
		,Button4
		,ButtonL1
		,ButtonR1
		,ButtonL2
		,ButtonR2
		,Start
	}
	
	public enum ButtonControlStatus
	{
		None = 0
		,Push
		,Down
		,Up
		,Released
	}
	
	public enum PointControlStatus
	{
		None = 0
		,Push
		,Down
		,Up
		,Released
	}
	
	/// <summary>
	/// ImageChainRender.Draw sets blend functions only for Normal, AlphaBlend and Add.
	/// </summary>
	public enum BlendMode
	{
		Normal = 0
		,Add
		,AlphaBlend
		,Sub
		,Multiple
		,Screen
		,Color
	}
	
	public enum LogLevel
	{
		Debug = 0,
		Information,
		Warning,
		Error
	}
}
