// Stand-in for the device runtime (Sce.PlayStation.Core): the maths types the project calls, and the
// helpers the other parts of this stand-in share (file paths, frame count, trace). Written from the
// project's callers only.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;

namespace Sce.PlayStation.Core
{
	public static class FMath
	{
		public const float PI = 3.14159265f;
		
		public static float Sqrt(float x)
		{
			return (float)System.Math.Sqrt(x);
		}
		
		public static float Atan2(float y, float x)
		{
			return (float)System.Math.Atan2(y, x);
		}
		
		public static float Cos(float x)
		{
			return (float)System.Math.Cos(x);
		}
		
		public static float Sin(float x)
		{
			return (float)System.Math.Sin(x);
		}
		
		public static float Pow(float x, float y)
		{
			return (float)System.Math.Pow(x, y);
		}
	}
	
	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;
		
		public Vector3(float x, float y, float z)
		{
			this.X = x;
			this.Y = y;
			this.Z = z;
		}
	}
	
	/// <summary>
	/// 4x4 matrix. Mrc is row r, column c; points are column vectors (p' = M p), so in a * b the
	/// matrix b is applied first.
	/// </summary>
	public struct Matrix4
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;
		
		static Matrix4 Identity()
		{
			Matrix4 m = new Matrix4();
			m.M11 = 1.0f;
			m.M22 = 1.0f;
			m.M33 = 1.0f;
			m.M44 = 1.0f;
			return m;
		}
		
		/// <summary>
		/// Orthographic projection mapping left..right, bottom..top and near..far to -1..1 (near to
		/// -1), as OpenGL's glOrtho.
		/// </summary>
		public static Matrix4 Ortho(float left, float right, float bottom, float top, float near, float far)
		{
			Matrix4 m = Identity();
			m.M11 = 2.0f / (right - left);
			m.M22 = 2.0f / (top - bottom);
			m.M33 = -2.0f / (far - near);
			m.M14 = -(right + left) / (right - left);
			m.M24 = -(top + bottom) / (top - bottom);
			m.M34 = -(far + near) / (far - near);
			return m;
		}
		
		public static Matrix4 Translation(Vector3 v)
		{
			Matrix4 m = Identity();
			m.M14 = v.X;
			m.M24 = v.Y;
			m.M34 = v.Z;
			return m;
		}
		
		/// <summary>
		/// Rotation about the Z axis by the angle in radians, from the X axis towards the Y axis.
		/// </summary>
		public static Matrix4 RotationZ(float angle)
		{
			float c = (float)System.Math.Cos(angle);
			float s = (float)System.Math.Sin(angle);
			Matrix4 m = Identity();
			m.M11 = c;
			m.M12 = -s;
			m.M21 = s;
			m.M22 = c;
			return m;
		}
		
		public static Matrix4 Scale(Vector3 v)
		{
			Matrix4 m = Identity();
			m.M11 = v.X;
			m.M22 = v.Y;
			m.M33 = v.Z;
			return m;
		}
		
		public static Matrix4 operator *(Matrix4 a, Matrix4 b)
		{
			float[] x = a.ToArray();
			float[] y = b.ToArray();
			float[] r = new float[16];
			for(int row = 0; row < 4; row++)
			{
				for(int col = 0; col < 4; col++)
				{
					float sum = 0.0f;
					for(int k = 0; k < 4; k++)
					{
						sum += x[row * 4 + k] * y[k * 4 + col];
					}
					r[row * 4 + col] = sum;
				}
			}
			return FromArray(r);
		}
		
		float[] ToArray()
		{
			return new float[]
			{
				M11, M12, M13, M14,
				M21, M22, M23, M24,
				M31, M32, M33, M34,
				M41, M42, M43, M44
			};
		}
		
		static Matrix4 FromArray(float[] a)
		{
			Matrix4 m;
			m.M11 = a[0];  m.M12 = a[1];  m.M13 = a[2];  m.M14 = a[3];
			m.M21 = a[4];  m.M22 = a[5];  m.M23 = a[6];  m.M24 = a[7];
			m.M31 = a[8];  m.M32 = a[9];  m.M33 = a[10]; m.M34 = a[11];
			m.M41 = a[12]; m.M42 = a[13]; m.M43 = a[14]; m.M44 = a[15];
			return m;
		}
	}
	
	/// <summary>
	/// What the parts of the stand-in share: device paths, the frame count and the trace.
	/// </summary>
	internal static class StandIn
	{
		const string ApplicationPrefix = "/Application/";
		
		static int checkEventsCalls = 0;
		static readonly bool traceOn = IsTraceOn();
		static readonly ConditionalWeakTable<byte[], string> bufferNames = new ConditionalWeakTable<byte[], string>();
		
		/// <summary>
		/// The current frame: the first CheckEvents call starts frame 0 (before it, also 0).
		/// </summary>
		public static int Frame
		{
			get
			{
				return checkEventsCalls > 0 ? checkEventsCalls - 1 : 0;
			}
		}
		
		internal static void ResetFrames()
		{
			checkEventsCalls = 0;
		}
		
		/// <summary>
		/// Counts one CheckEvents call and returns the number of the frame it starts.
		/// </summary>
		public static int NextFrame()
		{
			checkEventsCalls++;
			return checkEventsCalls - 1;
		}
		
		/// <summary>
		/// "/Application/x" is the Application folder beside the program; other paths are used as
		/// given.
		/// </summary>
		public static string Resolve(string path)
		{
			if(path == null)
			{
				throw new ArgumentNullException("path");
			}
			if(path.StartsWith(ApplicationPrefix, StringComparison.Ordinal))
			{
				return Path.Combine(AppContext.BaseDirectory, "Application", path.Substring(ApplicationPrefix.Length));
			}
			return path;
		}
		
		/// <summary>
		/// Throws FileNotFoundException when the file isn't there, as the device does.
		/// </summary>
		public static string RequireFile(string path)
		{
			string full = Resolve(path);
			if(!File.Exists(full))
			{
				throw new FileNotFoundException("file not found: " + path + " (" + full + ")", path);
			}
			return full;
		}
		
		public static byte[] ReadFile(string path)
		{
			return File.ReadAllBytes(RequireFile(path));
		}
		
		/// <summary>
		/// The last path component, as the trace names files.
		/// </summary>
		public static string FileName(string path)
		{
			return Path.GetFileName(path);
		}
		
		public static void NameBuffer(byte[] buffer, string name)
		{
			bufferNames.AddOrUpdate(buffer, name);
		}
		
		public static string BufferName(byte[] buffer)
		{
			string name;
			if(buffer != null && bufferNames.TryGetValue(buffer, out name))
			{
				return name;
			}
			return null;
		}
		
		public static bool TraceOn
		{
			get
			{
				return traceOn;
			}
		}
		
		/// <summary>
		/// Writes "frame &lt;n&gt; &lt;text&gt;" on standard output when the trace is on.
		/// </summary>
		public static void Trace(string text)
		{
			if(traceOn)
			{
				Console.Out.WriteLine("frame " + Frame.ToString(CultureInfo.InvariantCulture) + " " + text);
			}
		}
		
		static bool IsTraceOn()
		{
			string value = System.Environment.GetEnvironmentVariable("IRISIUM_TRACE");
			return !string.IsNullOrEmpty(value) && value != "0";
		}
	}
}
