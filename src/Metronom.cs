/*
 * Runs a borderless, always-on-top metronome window. A WinForms timer fires once per beat and
 * plays an embedded tick sound on the first beat of each bar and a tock sound on the others. The
 * track bar sets beats per minute, which sets the timer interval and a tempo name looked up in a
 * range table. The 2/4, 3/4 and 4/4 buttons set how many beats make a bar. The beat position is
 * kept in tockCount, and each of these controls resets it so the next beat starts a new bar.
 * Window position and BPM live in user settings, which are read on Load and saved only when the
 * exit picture is clicked.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Media;

namespace MiniMetronom
{
    public class Metronom
		:	System.Windows.Forms.Form
    {
		private	System.ComponentModel.IContainer	components;
		private	System.Windows.Forms.Button				buttonStop;
		private	System.Windows.Forms.TrackBar			trackBarBPM;
		private	System.Windows.Forms.Label				labelBPM;
		private	System.Windows.Forms.Button				buttonPlay;
		private	System.Windows.Forms.PictureBox			pictureBoxExit;
		private	System.Windows.Forms.Button				button24;
		private	System.Windows.Forms.Button				button34;
		private	System.Windows.Forms.Button				button44;
		private	System.Windows.Forms.Label				labelSpeedName;
		private	System.Windows.Forms.Label				labelWeb;

		/// <summary>
		/// Client-coordinate mouse position at the press that started a drag.
		/// </summary>
		private	int						oldX;
		private	int						oldY;
		private	bool					mousePressed;
		/// <summary>
		/// Zero-based index of the next beat in the bar; 0 means the next sound is the tick.
		/// </summary>
		private	int						tockCount;
		/// <summary>
		/// Beats per bar, from 2 to 4; Timer_Tick wraps tockCount to 0 when it reaches this.
		/// </summary>
		private	int						maxTock;
		private	System.Windows.Forms.Timer	timer;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private	void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Metronom));
			this.trackBarBPM = new System.Windows.Forms.TrackBar();
			this.labelBPM = new System.Windows.Forms.Label();
			this.button24 = new System.Windows.Forms.Button();
			this.button34 = new System.Windows.Forms.Button();
			this.button44 = new System.Windows.Forms.Button();
			this.labelSpeedName = new System.Windows.Forms.Label();
			this.pictureBoxExit = new System.Windows.Forms.PictureBox();
			this.buttonPlay = new System.Windows.Forms.Button();
			this.buttonStop = new System.Windows.Forms.Button();
			this.labelWeb = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.trackBarBPM)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxExit)).BeginInit();
			this.SuspendLayout();
			//
			// trackBarBPM
			//
			this.trackBarBPM.Location = new System.Drawing.Point(12, 123);
			this.trackBarBPM.Maximum = 220;
			this.trackBarBPM.Minimum = 20;
			this.trackBarBPM.Name = "trackBarBPM";
			this.trackBarBPM.Size = new System.Drawing.Size(426, 45);
			this.trackBarBPM.TabIndex = 1;
			this.trackBarBPM.TickFrequency = 10;
			this.trackBarBPM.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.trackBarBPM.Value = 120;
			this.trackBarBPM.ValueChanged += new System.EventHandler(this.trackBarBPM_ValueChanged);
			//
			// labelBPM
			//
			this.labelBPM.AutoSize = true;
			this.labelBPM.Font = new System.Drawing.Font("Arial", 72F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelBPM.ForeColor = System.Drawing.Color.LawnGreen;
			this.labelBPM.Location = new System.Drawing.Point(128, 9);
			this.labelBPM.Name = "labelBPM";
			this.labelBPM.Size = new System.Drawing.Size(206, 111);
			this.labelBPM.TabIndex = 2;
			this.labelBPM.Text = "120";
			this.labelBPM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// button24
			//
			this.button24.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button24.Location = new System.Drawing.Point(12, 174);
			this.button24.Name = "button24";
			this.button24.Size = new System.Drawing.Size(52, 50);
			this.button24.TabIndex = 5;
			this.button24.Text = "2/4";
			this.button24.UseVisualStyleBackColor = true;
			this.button24.Click += new System.EventHandler(this.button24_Click);
			//
			// button34
			//
			this.button34.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button34.Location = new System.Drawing.Point(70, 174);
			this.button34.Name = "button34";
			this.button34.Size = new System.Drawing.Size(52, 50);
			this.button34.TabIndex = 6;
			this.button34.Text = "3/4";
			this.button34.UseVisualStyleBackColor = true;
			this.button34.Click += new System.EventHandler(this.button34_Click);
			//
			// button44
			//
			this.button44.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button44.Location = new System.Drawing.Point(128, 174);
			this.button44.Name = "button44";
			this.button44.Size = new System.Drawing.Size(52, 50);
			this.button44.TabIndex = 7;
			this.button44.Text = "4/4";
			this.button44.UseVisualStyleBackColor = true;
			this.button44.Click += new System.EventHandler(this.button44_Click);
			//
			// labelSpeedName
			//
			this.labelSpeedName.AutoSize = true;
			this.labelSpeedName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelSpeedName.ForeColor = System.Drawing.Color.LawnGreen;
			this.labelSpeedName.Location = new System.Drawing.Point(8, 9);
			this.labelSpeedName.Name = "labelSpeedName";
			this.labelSpeedName.Size = new System.Drawing.Size(63, 19);
			this.labelSpeedName.TabIndex = 8;
			this.labelSpeedName.Text = "Adagio";
			//
			// pictureBoxExit
			//
			this.pictureBoxExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxExit.Image = global::MiniMetronom.Properties.Resources.exit;
			this.pictureBoxExit.Location = new System.Drawing.Point(427, 4);
			this.pictureBoxExit.Name = "pictureBoxExit";
			this.pictureBoxExit.Size = new System.Drawing.Size(22, 22);
			this.pictureBoxExit.TabIndex = 4;
			this.pictureBoxExit.TabStop = false;
			this.pictureBoxExit.Click += new System.EventHandler(this.exit_Click);
			//
			// buttonPlay
			//
			this.buttonPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonPlay.Image = global::MiniMetronom.Properties.Resources.play_35;
			this.buttonPlay.Location = new System.Drawing.Point(388, 175);
			this.buttonPlay.Name = "buttonPlay";
			this.buttonPlay.Size = new System.Drawing.Size(50, 50);
			this.buttonPlay.TabIndex = 3;
			this.buttonPlay.UseVisualStyleBackColor = false;
			this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
			//
			// buttonStop
			//
			this.buttonStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonStop.Image = global::MiniMetronom.Properties.Resources.stop_35;
			this.buttonStop.Location = new System.Drawing.Point(388, 175);
			this.buttonStop.Name = "buttonStop";
			this.buttonStop.Size = new System.Drawing.Size(50, 50);
			this.buttonStop.TabIndex = 0;
			this.buttonStop.UseVisualStyleBackColor = false;
			this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
			//
			// labelWeb
			//
			this.labelWeb.AutoSize = true;
			this.labelWeb.Cursor = System.Windows.Forms.Cursors.Help;
			this.labelWeb.ForeColor = System.Drawing.Color.Silver;
			this.labelWeb.Location = new System.Drawing.Point(237, 217);
			this.labelWeb.Name = "labelWeb";
			this.labelWeb.Size = new System.Drawing.Size(97, 13);
			this.labelWeb.TabIndex = 10;
			this.labelWeb.Text = "www.freeware-author.example";
			this.labelWeb.Click += new System.EventHandler(this.labelWeb_Click);
			//
			// Metronom
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(450, 237);
			this.Controls.Add(this.labelWeb);
			this.Controls.Add(this.labelSpeedName);
			this.Controls.Add(this.button44);
			this.Controls.Add(this.button34);
			this.Controls.Add(this.button24);
			this.Controls.Add(this.pictureBoxExit);
			this.Controls.Add(this.buttonPlay);
			this.Controls.Add(this.labelBPM);
			this.Controls.Add(this.trackBarBPM);
			this.Controls.Add(this.buttonStop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Metronom";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "MiniMetronom";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Metronom_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Metronom_MouseUp);
			this.MouseEnter += new System.EventHandler(this.Metronom_MouseEnter);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Metronom_MouseDown);
			this.MouseLeave += new System.EventHandler(this.Metronom_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Metronom_MouseMove);
			this.MouseHover += new System.EventHandler(this.Metronom_MouseHover);
			((System.ComponentModel.ISupportInitialize)(this.trackBarBPM)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxExit)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private class TempoDef
		{
			public	int				Min;
			public	int				Max;
			public	string			Name;

			public	TempoDef(int min, int max, string name)
			{
				Min		= min;
				Max		= max;
				Name	= name;
			}
		}

		private TempoDef[] Tempi = new TempoDef[10];

		private	System.Media.SoundPlayer	tickPlayer = new System.Media.SoundPlayer();
		private SoundPlayer tockPlayer = new SoundPlayer();
        private SoundPlayer crashPlayer = new SoundPlayer();


		public	Metronom()
		{
			InitializeComponent();
			PrepareTempi();

			tickPlayer.Stream = Assembly.GetExecutingAssembly().
				GetManifestResourceStream("MiniMetronom.tick.wav");

			tockPlayer.Stream = Assembly.GetExecutingAssembly().
				GetManifestResourceStream("MiniMetronom.tock.wav");

			crashPlayer.Stream = Assembly.GetExecutingAssembly().
				GetManifestResourceStream("MiniMetronom.crash.wav");

			tickPlayer.Load();
			tockPlayer.Load();
			
			timer			= new System.Windows.Forms.Timer();
			timer.Tick		+= new EventHandler(Timer_Tick);
			// Matches the track bar's starting value under the formula in
			// trackBarBPM_ValueChanged: 59000 / 120 = 491.
			timer.Interval	= 491;
			maxTock			= 4;

			mousePressed	= false;

			// The bar starts in 4/4, so the 4/4 button is disabled, as the active metre's button
			// always is.
			button44.Enabled = false;
		}

		private	void PrepareTempi()
		{
			Tempi[0] = new TempoDef(  0,  10, "Largamente");
			Tempi[1] = new TempoDef( 11,  30, "Larghissimo");
			Tempi[2] = new TempoDef( 31,  59, "Largo");
			Tempi[3] = new TempoDef( 60,  65, "Larghetto");
			Tempi[4] = new TempoDef( 66,  75, "Adagio");
			Tempi[5] = new TempoDef( 76, 107, "Andante");
			Tempi[6] = new TempoDef(108, 119, "Moderato");
			Tempi[7] = new TempoDef(120, 167, "Allegro");
			Tempi[8] = new TempoDef(168, 199, "Presto");
			Tempi[9] = new TempoDef(200, 999, "Prestissimo");
		}

		/// <summary>
		/// Returns the name of the first range whose inclusive Min and Max contain tempo, so 120
		/// gives Allegro; a tempo outside 0 to 999 gives "Unknown".
		/// </summary>
		private	string GetTempoName(int tempo)
		{
			string st = "Unknown";

			for (int i=0; i<Tempi.Length; ++i)
			{
				if (tempo >= Tempi[i].Min && tempo <= Tempi[i].Max)
				{
					st = Tempi[i].Name;
					break;
				}
			}

			return st;
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			tockPlayer.Stop();
			tickPlayer.Stop();

			if (tockCount == 0)
			{
				tickPlayer.Play();
			}
			else
			{
				tockPlayer.Play();
			}
			// With maxTock 3, tockCount runs 0, 1, 2, 0, giving tick, tock, tock in each bar.
			tockCount++;

			if (tockCount >= maxTock)
			{
				tockCount = 0;
			}
		}

		void trackBarBPM_ValueChanged(object sender, System.EventArgs e)
		{
			labelBPM.Text			= trackBarBPM.Value.ToString();
			int val					= trackBarBPM.Value;
			// Integer milliseconds per beat, so 60 BPM gives 983 and 220 gives 268. val is at
			// least the track bar Minimum of 20, so it is never zero.
			timer.Interval			= 59000 / val;
			labelSpeedName.Text		= GetTempoName(val);

			// Changed in memory only; exit_Click writes the settings to disk.
			Properties.Settings.Default.BPM = val;

			tockCount				= 0;
		}

		void buttonPlay_Click(object sender, System.EventArgs e)
		{
			timer.Start();
			buttonStop.Visible	= true;
			buttonPlay.Visible	= false;
			// Restarts the bar so the first sound after Play is the tick.
			tockCount			= 0;
		}

		void buttonStop_Click(object sender, System.EventArgs e)
		{
			timer.Stop();
			buttonStop.Visible	= false;
			buttonPlay.Visible	= true;
		}

		void exit_Click(object sender, System.EventArgs e)
		{
			Properties.Settings.Default.Save();

			Close();
		}

		void button24_Click(object sender, System.EventArgs e)
		{
			button24.Enabled	= false;
			button34.Enabled	= true;
			button44.Enabled	= true;

			maxTock				= 2;
			tockCount			= 0;
		}

		void button34_Click(object sender, System.EventArgs e)
		{
			button24.Enabled	= true;
			button34.Enabled	= false;
			button44.Enabled	= true;

			maxTock				= 3;
			tockCount			= 0;
		}

		void button44_Click(object sender, System.EventArgs e)
		{
			button24.Enabled	= true;
			button34.Enabled	= true;
			button44.Enabled	= false;

			maxTock				= 4;
			tockCount			= 0;
		}

		void Metronom_Load(object sender, System.EventArgs e)
		{
			this.Left	= Properties.Settings.Default.X;
			this.Top	= Properties.Settings.Default.Y;

			int val					= Properties.Settings.Default.BPM;
			labelBPM.Text			= val.ToString();
			// The stored value must lie within the track bar range of 20 to 220. A changed Value
			// raises ValueChanged, which also sets the timer interval; an unchanged 120 leaves the
			// constructor's 491 in place.
			trackBarBPM.Value		= val;
			labelSpeedName.Text		= GetTempoName(val);
		}

		void Metronom_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mousePressed	= true;
			oldX			= e.X;
			oldY			= e.Y;
			Cursor.Current	= System.Windows.Forms.Cursors.Hand;
		}

		void Metronom_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (mousePressed)
			{
				// e.X is relative to the form, which moves with the pointer, so adding the offset
				// from the press point keeps that point under the pointer.
				this.Left	= this.Left + e.X - oldX;
				this.Top	= this.Top + e.Y - oldY;
			}
		}

		void Metronom_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mousePressed	= false;
			Cursor.Current	= System.Windows.Forms.Cursors.Default;

			// The dragged position stays in memory until exit_Click saves it.
			Properties.Settings.Default.X = this.Left;
			Properties.Settings.Default.Y = this.Top;
		}

		void Metronom_MouseEnter(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.Hand;
		}

		void Metronom_MouseLeave(object sender, System.EventArgs e)
		{
			this.BackColor	= System.Drawing.Color.Black;
			Cursor.Current	= System.Windows.Forms.Cursors.Default;
		}

		void Metronom_MouseHover(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.Hand;
		}

		void labelWeb_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("FREEWARE!\n\n(c) 2010 Jane Doe\n\nwww.freeware-author.example",
				"Mini Metronom", MessageBoxButtons.OK ,MessageBoxIcon.Asterisk);
		}
    }
}
