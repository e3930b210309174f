/*
 * Boots the framework and runs its frame loop. The constructor builds logging, FPS pacing, the
 * object, button and touch managers, and a graphics context with the default shader, then selects
 * the screen as render target and calls the listener's Created. MainLoop polls events, paces,
 * reads input, then calls Update and Draw around a clear and a buffer swap. The Screen also
 * forwards log messages to the listener and binds the display framebuffer as a render target.
 */
using System;
namespace Irisium
{
	using Sce.PlayStation.Core.Graphics;
	using Sce.PlayStation.Core.Imaging;
	using Sce.PlayStation.Core.Input;
	
public class Screen : IScreen , IRenderTargetObject , ILogListener
{
	static string IrisiumName = "Irisium";
	
	GraphicsContext graphics;
	DefaultShader defaultShader;
	IScreenListener listener;
	int frameCount;
	
	IRenderTargetObject currentRenderTarget;
	
	ObjectManager objectManager;
	LogManager logManager;
	
	ImageResource lastImageResouce;
	FpsManager fpsManager;
	
	public ButtonManager Buttons{get;private set;}
	public TouchPanelManager TouchPanel{get;private set;}
	
	public Screen(IScreenListener listener)
	{
		// Assigned first, because the LogManager gets this Screen as its listener and
		// CatchLogMessage forwards to this field.
		this.listener = listener;
		
		frameCount = 0;
		
		this.logManager = new LogManager(this);
		this.logManager.Information(Screen.IrisiumName,"boot Irisium Application.");
		
		this.fpsManager = new FpsManager();
		this.logManager.Information(Screen.IrisiumName,"created FPS manager.");
		
		this.objectManager = new ObjectManager(this.logManager);
		this.logManager.Information(Screen.IrisiumName,"created object manager.");
		
		this.Buttons = new ButtonManager(this.logManager);
		this.logManager.Information(Screen.IrisiumName,"created button manager.");
		
		this.TouchPanel = new TouchPanelManager();
		this.logManager.Information(Screen.IrisiumName,"created touch panel manager.");
		
		
		this.graphics = new GraphicsContext();
		// The shader is created after the graphics context because its constructor makes itself
		// the context's active program.
		this.defaultShader = new DefaultShader(this.graphics);
		this.logManager.Information(Screen.IrisiumName,"created default shader.");
		
		this.graphics.Enable(EnableMode.CullFace , true);
		this.graphics.SetCullFace(CullFaceMode.Back , CullFaceDirection.Ccw);
		
		
		this.currentRenderTarget = null;
		// With no previous target, ChangeRenderTarget skips the disable step and only binds the
		// display framebuffer.
		this.ChangeRenderTarget(this);
		
		
		
		this.logManager.Information(Screen.IrisiumName,"call application create");
		
		this.listener.Created(this);
		
		this.logManager.Information(Screen.IrisiumName,"call application create finish");
		
		// This runs after Created, so a resource stored with SetLastImageResouce during Created is
		// cleared.
		this.lastImageResouce = null;
	}
	
	public void MainLoop()
	{
		// The loop never exits; each pass is one frame.
		while(true)
		{
			Sce.PlayStation.Core.Environment.SystemEvents.CheckEvents();
			
			this.fpsManager.Sleep();
			
			// Touch and pad state are read before Update so the listener sees this frame's input.
			this.TouchPanel.Update(this);
			this.Buttons.Update();
			
			// Post-increment means the first Update receives frame 0.
			this.listener.Update(this.frameCount ++);
			
			// Each frame is cleared to opaque black before the listener draws.
			this.graphics.SetClearColor(0.0f, 0.0f, 0.0f, 1.0f);
			this.graphics.Clear();
			
			this.listener.Draw();
			
			this.graphics.SwapBuffers();
			
			// Runs after the swap, once the listener has handled this frame's button state.
			this.Buttons.Refresh();
		}
	}
	
	/// <summary>
	/// Disables the current target before enabling the new one. Passing null drops the old target
	/// and leaves none enabled.
	/// </summary>
	public void ChangeRenderTarget(IRenderTargetObject renderTarget)
	{
		if(this.currentRenderTarget != null)
		{
			this.currentRenderTarget.DisableRenderTarget();
		}
		
		this.currentRenderTarget = renderTarget;
		
		if(this.currentRenderTarget != null)
		{
			this.currentRenderTarget.EnableRenderTarget();
		}
	}
	
	public Sce.PlayStation.Core.Graphics.GraphicsContext Graphics {
		get {
			return graphics;
		}
	}
	
	public DefaultShader DefaultShader {
		get {
			return defaultShader;
		}
	}
	
	public float Width {
		get {
			return this.Graphics.Screen.Width;
		}
	}
	
	public float Height {
		get {
			return this.Graphics.Screen.Height;
		}
	}
	
	public IRenderTargetObject CurrentRenderTarget {
		get {
			return currentRenderTarget;
		}
	}
	
	/// <summary>
	/// Binds the display's own framebuffer, which is how the screen serves as a render target.
	/// </summary>
	public void EnableRenderTarget ()
	{
		this.Graphics.SetFrameBuffer(this.Graphics.Screen);
	}
	
	public void DisableRenderTarget ()
	{
		
	}
	
	public float RenderTargetWidth {
		get {
			return this.Width;
		}
	}
	
	public float RenderTargetHeight {
		get {
			return this.Height;
		}
	}
	
	public void AddObject(IIrisiumControlObject controlOjbect)
	{
		this.objectManager.AddObject(controlOjbect);
	}
	
	public void RemoveObject (IIrisiumControlObject controlOjbect)
	{
		this.objectManager.RemoveObject(controlOjbect);
	}
	
	public ObjectManager ResouceObjects {
		get {
			return objectManager;
		}
	}
	
	public ImageResource GetLastImageResouce ()
	{
		return this.lastImageResouce;
	}
	
	public void SetLastImageResouce (ImageResource resource)
	{
		this.lastImageResouce = resource;
	}
	
	public LogManager Log {
		get {
			return logManager;
		}
	}
	
	/// <summary>
	/// Forwards each field unchanged to the application listener.
	/// </summary>
	public void CatchLogMessage (string fullMessage, LogLevel level, string Date, string sender, string message)
	{
		this.listener.CatchLogMessage(fullMessage , level , Date , sender , message);
	}
}
}
