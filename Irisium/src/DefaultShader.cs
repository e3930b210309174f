/*
 * Loads the vertex-color shader program from the application's shader file. It binds the
 * WorldViewProj uniform and the position, texture-coordinate and color attributes to fixed slots,
 * then makes the program active on the given graphics context.
 */
namespace Irisium
{
	using Sce.PlayStation.Core.Graphics;
	using Sce.PlayStation.Core.Imaging;
	using Sce.PlayStation.Core.Input;
	
	
	
public class DefaultShader
{
	ShaderProgram program;
	GraphicsContext graphic;
	public ShaderProgram Program {
		get {
			return program;
		}
	}
	
	public DefaultShader(GraphicsContext graphic)
	{
		this.graphic = graphic;
		this.program = new ShaderProgram("/Application/shaders/VertexColor.cgx");
		this.program.SetUniformBinding(0 , "WorldViewProj");
		this.program.SetAttributeBinding(0 , "a_Position");
		this.program.SetAttributeBinding(1 , "a_TexCoord");
		this.program.SetAttributeBinding(2 , "a_Color");
		
		this.Active();
	}
	
	public void Unload()
	{
		this.program.Dispose();
	}
	
	public void Active()
	{
		this.graphic.SetShaderProgram(this.program);
	}
}
}
