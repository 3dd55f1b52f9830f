/*
 * Tests the Metronom form with xUnit, using reflection to read its private fields and to call its
 * non-public event methods. Each test builds a fresh, shown form after resetting the saved
 * settings, so a tempo or window position stored by an earlier test cannot leak in, and disposes
 * the form afterwards. The tests act as a user would, through slider values, button clicks,
 * simulated mouse input and timer ticks. They then check labels, timer state, button states and
 * the Settings values the form persists.
 */
using System;
using System.Reflection;
using System.Media;
using System.Windows.Forms;
using MiniMetronom.Properties;
using Xunit;

namespace MiniMetronom.Tests
{
	public class MetronomTests : IDisposable
	{
		private	Metronom	form;

		public MetronomTests()
		{
			// Reset has to come before construction, because the restore test shows that a new
			// form takes its tempo and position from Settings.
			Settings.Default.Reset();
			form = new Metronom();
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		/// <summary>
		/// Reads a private instance field by name; a misspelled name makes GetField return null,
		/// and the call then throws NullReferenceException.
		/// </summary>
		private T Field<T>(string name)
		{
			return (T)typeof(Metronom).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Calls a non-public method such as OnClick or OnTick with one event argument, raising the
		/// event without real input.
		/// </summary>
		private static void Raise(object target, string method, EventArgs e)
		{
			target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
		}

		[Fact]
		public void OpensWithDefaultTempo()
		{
			Assert.Equal("120", Field<Label>("labelBPM").Text);
			Assert.Equal("Allegro", Field<Label>("labelSpeedName").Text);
			Assert.Equal(491, Field<Timer>("timer").Interval);
			// The 4/4 button is disabled while 4/4 is the active bar.
			Assert.False(Field<Button>("button44").Enabled);
		}

		[Fact]
		public void SliderSetsTempo()
		{
			// Setting Value raises ValueChanged, so the form updates its labels, timer and
			// Settings without a drag.
			Field<TrackBar>("trackBarBPM").Value = 60;

			Assert.Equal("60", Field<Label>("labelBPM").Text);
			Assert.Equal("Larghetto", Field<Label>("labelSpeedName").Text);
			Assert.Equal(983, Field<Timer>("timer").Interval);
			Assert.Equal(60, Settings.Default.BPM);
		}

		[Fact]
		public void PlayAndStopSwapButtons()
		{
			Timer timer = Field<Timer>("timer");
			Button play = Field<Button>("buttonPlay"), stop = Field<Button>("buttonStop");

			play.PerformClick();
			Assert.True(timer.Enabled);
			Assert.True(stop.Visible);
			Assert.False(play.Visible);

			stop.PerformClick();
			Assert.False(timer.Enabled);
			Assert.False(stop.Visible);
			Assert.True(play.Visible);
		}

		[Fact]
		public void TimeButtonsSetBar()
		{
			string[] names = { "button24", "button34", "button44" };
			for (int i = 0; i < 3; i++)
			{
				Field<Button>(names[i]).PerformClick();
				for (int j = 0; j < 3; j++)
				{
					Assert.Equal(i != j, Field<Button>(names[j]).Enabled);
				}
				// button24, button34 and button44 give maxTock values of 2, 3 and 4.
				Assert.Equal(i + 2, Field<int>("maxTock"));
			}
		}

		[Fact]
		public void DragMovesWindowAndKeepsPosition()
		{
			int left = form.Left, top = form.Top;

			// Pressing at (10,10) and moving to (30,25) should shift the window by 20 and 15, and
			// releasing should store the new position.
			Raise(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
			Raise(form, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 30, 25, 0));
			Raise(form, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 30, 25, 0));

			Assert.Equal(left + 20, form.Left);
			Assert.Equal(top + 15, form.Top);
			Assert.Equal(form.Left, Settings.Default.X);
			Assert.Equal(form.Top, Settings.Default.Y);
		}

		[Fact]
		public void ExitSavesAndNextStartRestores()
		{
			Field<TrackBar>("trackBarBPM").Value = 100;
			Settings.Default.X = 40;
			Settings.Default.Y = 30;

			Raise(Field<PictureBox>("pictureBoxExit"), "OnClick", EventArgs.Empty);
			Assert.True(form.IsDisposed);

			// Reload rereads the stored values, so the restored tempo proves that exiting saved
			// it.
			Settings.Default.Reload();
			form = new Metronom();
			form.Show();
			Assert.Equal("100", Field<Label>("labelBPM").Text);
			Assert.Equal("Andante", Field<Label>("labelSpeedName").Text);
			Assert.Equal(40, form.Left);
			Assert.Equal(30, form.Top);
		}

		[Fact]
		public void TempoNamesAtRangeEdges()
		{
			MethodInfo name = typeof(Metronom).GetMethod("GetTempoName", BindingFlags.NonPublic | BindingFlags.Instance);
			// The cases sit on both sides of range edges, and values outside 0 to 999 give
			// Unknown.
			object[,] cases = { { 0, "Largamente" }, { 10, "Largamente" }, { 11, "Larghissimo" }, { 59, "Largo" }, { 60, "Larghetto" },
				{ 119, "Moderato" }, { 120, "Allegro" }, { 999, "Prestissimo" }, { -1, "Unknown" }, { 1000, "Unknown" } };
			for (int i = 0; i < cases.GetLength(0); i++)
			{
				Assert.Equal(cases[i, 1], name.Invoke(form, new[] { cases[i, 0] }));
			}
		}

		[Fact]
		public void PlayersHoldTheSounds()
		{
			Assert.True(Field<SoundPlayer>("tickPlayer").IsLoadCompleted);
			Assert.True(Field<SoundPlayer>("tockPlayer").IsLoadCompleted);
			foreach (string name in new[] { "tickPlayer", "tockPlayer", "crashPlayer" })
			{
				Assert.NotNull(Field<SoundPlayer>(name).Stream);
			}
		}

		/// <summary>
		/// Before each tick, records T if tockCount is 0, which is the accented beat, and t
		/// otherwise.
		/// </summary>
		private string Beats(int count)
		{
			string beats = "";
			for (int i = 0; i < count; i++)
			{
				beats += Field<int>("tockCount") == 0 ? "T" : "t";
				Raise(Field<Timer>("timer"), "OnTick", EventArgs.Empty);
			}
			return beats;
		}

		[Fact]
		public void AccentFallsOnFirstBeatOfEachBar()
		{
			Field<Button>("buttonPlay").PerformClick();
			Assert.Equal("TtttT", Beats(5));

			Field<Button>("button34").PerformClick();
			// The leading T shows that choosing a bar restarts the count, even in the middle of a
			// bar.
			Assert.Equal("TttT", Beats(4));

			Field<Button>("button24").PerformClick();
			Assert.Equal("TtT", Beats(3));

			Field<TrackBar>("trackBarBPM").Value = 90;
			// The leading T means that a tempo change also restarts the count at an accent.
			Assert.Equal("Tt", Beats(2));
			Field<Button>("buttonStop").PerformClick();
		}
	}
}
