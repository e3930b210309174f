/*
 * Tests for the Irisium engine: the main loop reading a scripted input file, log line formatting,
 * LimitCounter, collision with rotation and scale, mapping screen touches into an image, and step
 * loading of textures. RecordingListener takes the game's place. On each frame it records the
 * touch points and the Button1 status, it keeps every log line, and it ends MainLoop by throwing
 * at StopFrame. Tests that run MainLoop first point IRISIUM_INPUT at a script and reset the input
 * script and the frame count, so the script's frame numbers match the frames the listener sees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Irisium;
using Xunit;

namespace Irisium.Tests
{
	/// <summary>
	/// Records what the listener is handed; Update ends the main loop by throwing at a set frame.
	/// </summary>
	class RecordingListener : IScreenListener
	{
		public IScreen Screen;
		public List<string> Log = new List<string>();
		public List<string> Touch = new List<string>();
		public List<ButtonControlStatus> Circle = new List<ButtonControlStatus>();
		/// <summary>
		/// At -1 the run never stops on its own, since frames count up from 0.
		/// </summary>
		public int StopFrame = -1;

		public void Created(IScreen screen) { Screen = screen; }
		public void Closed() { }
		public void Draw() { }
		public void Update(int frame)
		{
			// Throwing is the only way out of MainLoop here, so the test expects this exception.
			if (frame == StopFrame) throw new OperationCanceledException();
			string points = "";
			// The points are joined with no separator, and a frame with no touch records "".
			foreach (PointStatus p in Screen.TouchPanel.Points) points += p.Status + "@" + System.Math.Round(p.X) + "," + System.Math.Round(p.Y);
			Touch.Add(points);
			Circle.Add(Screen.Buttons.Get(ButtonType.Button1).Status);
		}
		public void CatchLogMessage(string fullMessage, LogLevel level, string Date, string sender, string message)
		{
			// The lock keeps adds made from different threads from colliding in the list.
			lock (Log) Log.Add(fullMessage);
		}
	}

	public class EngineTests
	{
		[Fact]
		public void MainLoopReadsTouchAndPadThroughTheirLifecycles()
		{
			string script = Path.GetTempFileName();
			// Each line gives the frame, the action, the touch index and x y, or a button for
			// press and release. Touch goes Push on frame 1, Down on frames 2 and 3, Up on frame
			// 4, Released on frame 5 and is gone on frame 6. Circle goes Push on 1, Down on 2, Up
			// on 3, Released on 4 and None afterwards.
			File.WriteAllText(script, "1 down 0 480 272\n2 move 0 490 272\n4 up 0 490 272\n1 press Circle\n3 release Circle\n");
			Environment.SetEnvironmentVariable("IRISIUM_INPUT", script);
			Sce.PlayStation.Core.Input.InputScript.Reset();
			Sce.PlayStation.Core.StandIn.ResetFrames();
			var listener = new RecordingListener { StopFrame = 7 };
			var screen = new Screen(listener);
			// Frame 7 throws, so each list holds exactly seven entries, for frames 0 to 6.
			Assert.Throws<OperationCanceledException>(() => screen.MainLoop());

			Assert.Equal(new[] { "", "Push@480,272", "Down@490,272", "Down@490,272", "Up@490,272", "Released@490,272", "" }, listener.Touch);
			Assert.Equal(new[] { ButtonControlStatus.None, ButtonControlStatus.Push, ButtonControlStatus.Down, ButtonControlStatus.Up,
				ButtonControlStatus.Released, ButtonControlStatus.None, ButtonControlStatus.None }, listener.Circle);
		}

		[Fact]
		public void LogLineReachesTheScreenListenerInItsFormat()
		{
			var listener = new RecordingListener();
			var screen = new Screen(listener);
			screen.Log.Error("Loader", "x");
			screen.Log.Warning("", "y");
			// Screen writes this boot line when it is built. Level names are padded to nine
			// characters, and an empty sender drops the "sender: " part.
			Assert.Contains("INFO     Irisium: boot Irisium Application.", listener.Log);
			Assert.Equal("ERROR    Loader: x", listener.Log[listener.Log.Count - 2]);
			Assert.Equal("WARNING  y", listener.Log[listener.Log.Count - 1]);
		}

		[Fact]
		public void LimitCounterCountsDownToFinishAndClampsAtZero()
		{
			// The counter reads as finished until Start. One Update moves it from 3 to 2, which
			// gives a ratio of 2/3. Update(5) would take it below zero, but it stops at 0.
			var counter = new LimitCounter(3);
			Assert.True(counter.IsFinish);
			counter.Start();
			counter.Update();
			Assert.False(counter.IsFinish);
			Assert.Equal(2f / 3f, counter.Ratio);
			counter.Update(5);
			Assert.True(counter.IsFinish);
			Assert.Equal(0, counter.Count);
			counter.Update(5);
			Assert.Equal(0, counter.Count);
		}

		class Box : ICollisionObject
		{
			public float CollitionX { get; set; }
			public float CollitionY { get; set; }
			public float CollitionHotspotX { get; set; }
			public float CollitionHotspotY { get; set; }
			public float CollitionWidth { get; set; }
			public float CollitionHeight { get; set; }
			public float CollitionRotate { get; set; }
			public float CollitionScaleX { get; set; }
			public float CollitionScaleY { get; set; }
		}

		/// <summary>
		/// A 100×20 bar centred on (x, y). At scale 1 and no turn it spans x 50..150 and y 90..110
		/// around (100,100). Turned a quarter, it spans x 90..110 and y 50..150. At scale 2 its
		/// right end reaches x 190.
		/// </summary>
		static Box Bar(float x, float y, float rotate, float scale)
		{
			return new Box { CollitionX = x, CollitionY = y, CollitionHotspotX = 50, CollitionHotspotY = 10, CollitionWidth = 100,
				CollitionHeight = 20, CollitionRotate = rotate, CollitionScaleX = scale, CollitionScaleY = scale };
		}

		[Fact]
		public void CollisionFollowsRotationAndScale()
		{
			float quarter = (float)System.Math.PI / 2;
			Assert.True(CollisionCheck.ObjectOnPoint(Bar(100, 100, 0, 1), 140, 100));
			Assert.False(CollisionCheck.ObjectOnPoint(Bar(100, 100, 0, 1), 100, 140));
			Assert.True(CollisionCheck.ObjectOnPoint(Bar(100, 100, quarter, 1), 100, 140));
			Assert.False(CollisionCheck.ObjectOnPoint(Bar(100, 100, quarter, 1), 140, 100));
			Assert.True(CollisionCheck.ObjectOnPoint(Bar(100, 100, 0, 2), 190, 100));
			Assert.False(CollisionCheck.ObjectOnPoint(Bar(100, 100, 0, 1), 190, 100));

			Assert.True(CollisionCheck.ObjectOnObject(Bar(100, 100, 0, 1), Bar(190, 100, 0, 1)));
			Assert.False(CollisionCheck.ObjectOnObject(Bar(100, 100, 0, 1), Bar(100, 160, 0, 1)));
			// The turned bar spans x 130..150 and y 80..180, so it crosses the flat bar's area.
			Assert.True(CollisionCheck.ObjectOnObject(Bar(100, 100, 0, 1), Bar(140, 130, quarter, 1)));
		}

		[Fact]
		public void ScreenDragIsScaledIntoTheImageOnBothAxes()
		{
			var screen = new Screen(new RecordingListener());
			var window = new Image(screen, new ImageRenderResource(screen, 850, 480));
			window.Scale.Set(2, 2);
			var touch = new PointStatus(0);
			touch.Update(PointControlStatus.Push, 100, 100);
			touch.Update(PointControlStatus.Down, 90, 80);
			touch.Refresh();
			var point = new ImagePoint();
			window.ConvertScreenPointToImagePoint(touch, point);
			// A drag is the previous position minus the current one, divided by the scale:
			// (100−90)/2 = 5 and (100−80)/2 = 10.
			Assert.Equal(5f, point.DragX, 3);
			Assert.Equal(10f, point.DragY, 3);

			// Turned a quarter and stretched on X only: the image's (10, 5) from the hotspot is
			// drawn 5 px left of and 20 px below DrawArea, and a drag straight up on the screen
			// is a drag along the image's X.
			window.Hotspot.Set(30, 40);
			window.Rotate = (float)System.Math.PI / 2;
			window.Scale.Set(2, 1);
			window.DrawArea.X = 100;
			window.DrawArea.Y = 100;
			touch.Update(PointControlStatus.Down, 95, 130);
			touch.Refresh();
			touch.Update(PointControlStatus.Down, 95, 120);
			touch.Refresh();
			window.ConvertScreenPointToImagePoint(touch, point);
			// (95,120) lies 5 px left of and 20 px below DrawArea. That is the image's (10,5) from
			// hotspot (30,40), which gives (40,45).
			Assert.Equal(40f, point.X, 3);
			Assert.Equal(45f, point.Y, 3);
			Assert.Equal(5f, point.DragX, 3);
			Assert.Equal(0f, point.DragY, 3);
		}

		[Fact]
		public void StepLoadManagerMakesTexturesOfTheFilesSizeAndLogsAMissingFile()
		{
			string png = Path.Combine(Path.GetTempPath(), "irisium_3x2.png");
			File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAYAAACddGYaAAAAEUlEQVR4nGP4z8DwH4YZkDkAm34L9XKwuTwAAAAASUVORK5CYII="));
			var listener = new RecordingListener();
			var screen = new Screen(listener);
			var loader = new StepLoadManager(screen);
			var images = new List<ImageFileStepLoader>();
			for (int i = 0; i < 20; i++)
			{
				images.Add(new ImageFileStepLoader(screen, png, "image" + i));
				loader.Add(images[i]);
			}
			var missing = new ImageFileStepLoader(screen, "/Application/none.png");
			loader.Add(missing);

			// The loop allows up to 1000 updates with a 5 ms sleep between them and stops as soon
			// as the loader reports Finish.
			for (int i = 0; i < 1000 && !loader.Finish; i++)
			{
				loader.Update();
				System.Threading.Thread.Sleep(5);
			}
			Assert.True(loader.Finish);
			foreach (var image in images)
			{
				Assert.Equal(3f, image.Width);
				Assert.Equal(2f, image.Height);
				Assert.Equal(4f, image.TextureWidth);
			}
			// The missing file leaves no texture, and the loader logs an error instead.
			Assert.Null(missing.Texture);
			Assert.Contains(listener.Log, line => line.StartsWith("ERROR    /Application/none.png::ImageFileStepLoader: /Application/none.png load image error."));
			Assert.Equal(21, screen.ResouceObjects.Ojbects.Count);
			images[0].Unload();
			// Unloading one image takes it off the screen's resource list.
			Assert.Equal(20, screen.ResouceObjects.Ojbects.Count);
		}
	}
}
