/*
 * Plays the items of a CiPlayList one after another with the DirectX Audio class in a small
 * toolbar window. Load starts a one-second timer and the first item. Each tick moves the progress
 * bar, and when the position reaches the track length in whole seconds it advances through
 * getNext, which wraps or returns -1 to close the window depending on Loop. m_index is the cursor
 * that the title and buttons follow, while m_index_playing records which item m_snd was built for,
 * so sndPlay can resume a paused track instead of reloading it.
 */
namespace Talnelin
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using System.Drawing;
	using Microsoft.DirectX.AudioVideoPlayback;

	using Zalmevio;

	/// <summary>
	/// オーディオプレイヤーのフォーム。
	/// </summary>
	public class Talnelin_F60 : System.Windows.Forms.Form
	{

		#region "デリゲート"
		public delegate void F60ClosedEventHandler(object sender);
		#endregion
		#region "イベント報告"
		public event F60ClosedEventHandler F60Closed;
		#endregion

		#region "ウィンドウズフロー作成の項目"
		private System.Windows.Forms.ProgressBar pgbar_duration;
		private System.Windows.Forms.Button btn_prev;
		private System.Windows.Forms.Button btn_next;
		private System.Windows.Forms.Button btn_start;
		private System.Windows.Forms.Button btn_stop;
		private System.Windows.Forms.TrackBar tbar_volume;
		private System.Windows.Forms.Timer timer_1sec;
		private System.Windows.Forms.Label lbl_title;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Panel pnl_ctrl;
		private System.Windows.Forms.Button btn_pause;
		private System.ComponentModel.IContainer components;
		#endregion

		#region "作業用変数"
		private const int INTVAL_1SEC = 1000;
		private const int WM_KEYDOWN = 0x0100;

		private CiPlayList m_playList;
		/// <summary>
		/// Null until the first sndPlay and again after close, and sndPlay disposes and replaces it
		/// for every new track.
		/// </summary>
		private Audio m_snd;
		private int m_loop;
		private int m_index;
		private int m_index_playing;
		/// <summary>
		/// Track length truncated to whole seconds, used both as the progress bar maximum and as
		/// the end test in the timer.
		/// </summary>
		private int m_totalsec;
		#endregion

		#region "コンストラクタ"
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="playlist"></param>
		public Talnelin_F60(CiPlayList playlist)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			this.InitializeComponent();

			this.tbar_volume.ValueChanged += new EventHandler(tbar_volume_ValueChanged);
			this.pgbar_duration.MouseDown += new MouseEventHandler(pgbar_duration_MouseDown);

			this.m_playList = playlist;
			this.m_index = 0;
			this.m_index_playing = 0;
			this.m_loop = 0;
		}
		#endregion

		#region "ウィンドウズフロー作成コード"
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタでこのメソッドの
		/// 内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Talnelin_F60));
			this.lbl_title = new System.Windows.Forms.Label();
			this.pgbar_duration = new System.Windows.Forms.ProgressBar();
			this.btn_prev = new System.Windows.Forms.Button();
			this.btn_next = new System.Windows.Forms.Button();
			this.btn_start = new System.Windows.Forms.Button();
			this.btn_stop = new System.Windows.Forms.Button();
			this.tbar_volume = new System.Windows.Forms.TrackBar();
			this.timer_1sec = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btn_pause = new System.Windows.Forms.Button();
			this.pnl_ctrl = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.tbar_volume)).BeginInit();
			this.pnl_ctrl.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbl_title
			// 
			this.lbl_title.BackColor = System.Drawing.Color.Black;
			this.lbl_title.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbl_title.ForeColor = System.Drawing.Color.Lime;
			this.lbl_title.Location = new System.Drawing.Point(0, 0);
			this.lbl_title.Name = "lbl_title";
			this.lbl_title.Size = new System.Drawing.Size(256, 20);
			this.lbl_title.TabIndex = 1;
			this.lbl_title.Text = "samplemusic";
			this.lbl_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pgbar_duration
			// 
			this.pgbar_duration.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pgbar_duration.Location = new System.Drawing.Point(0, 20);
			this.pgbar_duration.Name = "pgbar_duration";
			this.pgbar_duration.Size = new System.Drawing.Size(452, 10);
			this.pgbar_duration.TabIndex = 7;
			// 
			// btn_prev
			// 
			this.btn_prev.BackColor = System.Drawing.Color.WhiteSmoke;
			this.btn_prev.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_prev.BackgroundImage")));
			this.btn_prev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_prev.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btn_prev.Image = ((System.Drawing.Image)(resources.GetObject("btn_prev.Image")));
			this.btn_prev.Location = new System.Drawing.Point(258, 2);
			this.btn_prev.Name = "btn_prev";
			this.btn_prev.Size = new System.Drawing.Size(24, 16);
			this.btn_prev.TabIndex = 2;
			this.toolTip1.SetToolTip(this.btn_prev, "前の曲");
			this.btn_prev.Click += new System.EventHandler(this.btn_prev_Click);
			// 
			// btn_next
			// 
			this.btn_next.BackColor = System.Drawing.Color.WhiteSmoke;
			this.btn_next.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_next.BackgroundImage")));
			this.btn_next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_next.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btn_next.Image = ((System.Drawing.Image)(resources.GetObject("btn_next.Image")));
			this.btn_next.Location = new System.Drawing.Point(284, 2);
			this.btn_next.Name = "btn_next";
			this.btn_next.Size = new System.Drawing.Size(24, 16);
			this.btn_next.TabIndex = 3;
			this.toolTip1.SetToolTip(this.btn_next, "次の曲");
			this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
			// 
			// btn_start
			// 
			this.btn_start.BackColor = System.Drawing.SystemColors.Control;
			this.btn_start.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_start.BackgroundImage")));
			this.btn_start.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_start.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btn_start.Image = ((System.Drawing.Image)(resources.GetObject("btn_start.Image")));
			this.btn_start.Location = new System.Drawing.Point(310, 2);
			this.btn_start.Name = "btn_start";
			this.btn_start.Size = new System.Drawing.Size(24, 16);
			this.btn_start.TabIndex = 4;
			this.toolTip1.SetToolTip(this.btn_start, "再生");
			this.btn_start.Click += new System.EventHandler(this.btn_start_Click);
			// 
			// btn_stop
			// 
			this.btn_stop.BackColor = System.Drawing.SystemColors.Control;
			this.btn_stop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_stop.BackgroundImage")));
			this.btn_stop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_stop.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btn_stop.Image = ((System.Drawing.Image)(resources.GetObject("btn_stop.Image")));
			this.btn_stop.Location = new System.Drawing.Point(362, 2);
			this.btn_stop.Name = "btn_stop";
			this.btn_stop.Size = new System.Drawing.Size(24, 16);
			this.btn_stop.TabIndex = 6;
			this.toolTip1.SetToolTip(this.btn_stop, "停止");
			this.btn_stop.Click += new System.EventHandler(this.btn_stop_Click);
			// 
			// tbar_volume
			// 
			this.tbar_volume.AutoSize = false;
			this.tbar_volume.BackColor = System.Drawing.SystemColors.Control;
			this.tbar_volume.Location = new System.Drawing.Point(390, 2);
			this.tbar_volume.Maximum = 0;
			this.tbar_volume.Minimum = -60;
			this.tbar_volume.Name = "tbar_volume";
			this.tbar_volume.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.tbar_volume.Size = new System.Drawing.Size(60, 14);
			this.tbar_volume.TabIndex = 0;
			this.tbar_volume.TickStyle = System.Windows.Forms.TickStyle.None;
			this.toolTip1.SetToolTip(this.tbar_volume, "音量");
			// 
			// timer_1sec
			// 
			this.timer_1sec.Tick += new System.EventHandler(this.timer_1sec_Tick);
			// 
			// btn_pause
			// 
			this.btn_pause.BackColor = System.Drawing.SystemColors.Control;
			this.btn_pause.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_pause.BackgroundImage")));
			this.btn_pause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_pause.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.btn_pause.Image = ((System.Drawing.Image)(resources.GetObject("btn_pause.Image")));
			this.btn_pause.Location = new System.Drawing.Point(336, 2);
			this.btn_pause.Name = "btn_pause";
			this.btn_pause.Size = new System.Drawing.Size(24, 16);
			this.btn_pause.TabIndex = 5;
			this.toolTip1.SetToolTip(this.btn_pause, "一時停止");
			this.btn_pause.Click += new System.EventHandler(this.btn_pause_Click);
			// 
			// pnl_ctrl
			// 
			this.pnl_ctrl.BackColor = System.Drawing.SystemColors.Control;
			this.pnl_ctrl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnl_ctrl.Controls.Add(this.btn_pause);
			this.pnl_ctrl.Controls.Add(this.btn_next);
			this.pnl_ctrl.Controls.Add(this.btn_start);
			this.pnl_ctrl.Controls.Add(this.btn_stop);
			this.pnl_ctrl.Controls.Add(this.tbar_volume);
			this.pnl_ctrl.Controls.Add(this.btn_prev);
			this.pnl_ctrl.Controls.Add(this.lbl_title);
			this.pnl_ctrl.Controls.Add(this.pgbar_duration);
			this.pnl_ctrl.Location = new System.Drawing.Point(2, 2);
			this.pnl_ctrl.Name = "pnl_ctrl";
			this.pnl_ctrl.Size = new System.Drawing.Size(454, 32);
			this.pnl_ctrl.TabIndex = 0;
			// 
			// Talnelin_F60
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(458, 36);
			this.Controls.Add(this.pnl_ctrl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Talnelin_F60";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "カタログマネージャ4 - AudioPlayer";
			this.Load += new System.EventHandler(this.Talnelin_F60_Load);
			((System.ComponentModel.ISupportInitialize)(this.tbar_volume)).EndInit();
			this.pnl_ctrl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region "プロパティ"
		/// <summary>
		/// ループ設定。
		/// </summary>
		public int Loop
		{
			set
			{
				this.m_loop = value;
			}
		}

		/// <summary>
		/// 音量設定。
		/// </summary>
		public int Volume
		{
			get
			{
				return this.tbar_volume.Value;
			}
			set
			{
				// TrackBar.Value は範囲外で例外になるので無視する。
				if(value >= this.tbar_volume.Minimum &&
					value <= this.tbar_volume.Maximum)
				{
					this.tbar_volume.Value = value;
				}
			}
		}
		#endregion

		#region "メッセージの処理"

		/// <summary>
		/// フォームロード。
		/// </summary>
		private void Talnelin_F60_Load(object sender, EventArgs e)
		{
			// すぐに再生開始
			this.timer_1sec.Interval = INTVAL_1SEC;
			this.timer_1sec.Enabled = true;
			this.setTitle(this.m_index);
			this.sndPlay(this.m_index);
		}

		/// <summary>
		/// フォームクローズイベント。
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// タイマーを止めてから音声を捨てる。
			this.timer_1sec.Enabled = false;

			if(m_snd != null)
			{
				this.m_snd.Dispose();
				this.m_snd = null;
			}

			// Handlers run after the audio is gone but before the playlist is cleared, so they can
			// still read the list.
			if(this.F60Closed != null)
			{
				this.F60Closed(this);
			}
			// 再生リストはイベントの後で片付ける。
			this.m_playList.Clear();
			GC.Collect();
		}

		/// <summary>
		/// バー処理。
		/// </summary>
		private void timer_1sec_Tick(object sender, System.EventArgs e)
		{
			if(m_snd == null)
			{
				return;
			}

			// The timer keeps ticking while stopped or paused, so only a playing track moves the
			// bar.
			if(this.m_snd.Playing)
			{
				// 経過時間を現示
				this.pgbar_duration.Value = (int)(this.m_snd.CurrentPosition);

				// 音楽が終わると、停止
				if(this.m_snd.CurrentPosition >= this.m_totalsec)
				{
					// For example, a 185.7 second file gives m_totalsec 185, so once a tick sees
					// 185.2 the track is stopped and the next one started, and the last fraction
					// is cut.
					this.m_snd.Stop();
					this.m_snd_Ending();
				}
			}
		}

		/// <summary>
		/// 音量トラックバー変更。
		/// </summary>
		private void tbar_volume_ValueChanged(object sender, EventArgs e)
		{
			// Before any track exists only the trackbar moves, and sndPlay applies the current
			// position when it creates the next Audio.
			if(m_snd == null)
			{
				return;
			}

			try
			{
				// -60..0 の 50 倍で -3000..0 (1/100 dB)、つまり 0 から -30 dB。
				this.m_snd.Volume = this.tbar_volume.Value * 50;
			}
			catch
			{
			}
			// The tooltip shows the raw position, so -20 means -1000, that is -10 dB.
			this.toolTip1.SetToolTip(this.tbar_volume, string.Format("音量 ({0})", this.tbar_volume.Value));
		}

		/// <summary>
		/// プログレスバークリック。
		/// </summary>
		private void pgbar_duration_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left && 
				this.m_snd.State != StateFlags.Stopped)
			{
				// マウスからの位置
				double dPos = (double)e.X / this.pgbar_duration.ClientSize.Width;
				// For example, a click at x 113 on a 452 pixel wide bar during a 200 second track
				// gives 0.25 and jumps to 50 seconds, moving the bar and the audio together.
				double dPos2 = dPos * this.m_totalsec;

				this.pgbar_duration.Value = (int)dPos2;
				this.m_snd.CurrentPosition = dPos2;
			}
		}

		/// <summary>
		/// 曲が終了したら、次へ行く。
		/// </summary>
		private void m_snd_Ending()
		{
			this.pgbar_duration.Value = 0;

			int index;
			if((index = this.getNext()) < 0)
			{
				// エンド
				this.Close();
				return;
			}
			this.sndPlay(index);
		}

		/// <summary>
		/// 前へボタン。
		/// </summary>
		private void btn_prev_Click(object sender, EventArgs e)
		{
			bool blnPlaying = false;
			if(this.m_snd.Playing)
			{
				blnPlaying = true;

				// 停止
				this.m_snd.Stop();
				this.pgbar_duration.Value = 0;
			}

			int index;
			if((index = this.getPrev()) < 0)
			{
				// てっぺん
				this.Close();
				return;
			}
			// 止まっていたら、曲とタイトルだけ移す。
			if(blnPlaying)
			{
				// When nothing was playing, the old Audio stays loaded. A later play or Space
				// calls sndPlay with the new m_index, which differs from m_index_playing and so
				// loads the new item from the start.
				this.sndPlay(index);
			}
		}

		/// <summary>
		/// 次へボタン。
		/// </summary>
		private void btn_next_Click(object sender, EventArgs e)
		{
			bool blnPlaying = false;
			if(this.m_snd.Playing)
			{
				blnPlaying = true;

				// 停止
				this.m_snd.Stop();
				this.pgbar_duration.Value = 0;
			}

			int index;
			if((index = this.getNext()) < 0)
			{
				// エンド
				this.Close();
				return;
			}
			if(blnPlaying)
			{
				this.sndPlay(index);
			}
		}

		/// <summary>
		/// 再生ボタン。
		/// </summary>
		private void btn_start_Click(object sender, EventArgs e)
		{
			// 停止中なら行う。
			if(!this.m_snd.Playing)
			{
				// Playing is false both when stopped and when paused, and sndPlay resumes a pause
				// of the same item and starts anything else from the beginning.
				this.sndPlay(this.m_index);
			}
		}

		/// <summary>
		/// 一時停止ボタン。
		/// </summary>
		private void btn_pause_Click(object sender, EventArgs e)
		{
			if(this.m_snd.Playing)
			{
				this.m_snd.Pause();
			}
		}

		/// <summary>
		/// 停止ボタン。
		/// </summary>
		private void btn_stop_Click(object sender, EventArgs e)
		{
			// 再生中または一時停止中なら行う。
			if(this.m_snd.Playing || this.m_snd.Paused)
			{
				// The Audio object is kept, but since it is no longer paused the next play
				// rebuilds it and starts from zero.
				this.m_snd.Stop();
				this.pgbar_duration.Value = 0;
			}
		}
		#endregion

		#region "作業用関数"
		/// <summary>
		/// 次にあるものを判定する。
		/// </summary>
		private int getNext()
		{
			// For example, with 3 items, index 2 becomes 3, and with Loop 0 it returns -1 and
			// leaves m_index at 3, and every caller closes the window on -1.
			this.m_index++;
			if(this.m_index >= this.m_playList.Count)
			{
				// ループ 0 は端で終わり、それ以外は先頭へ戻る。
				if(this.m_loop == 0)
				{
					return -1;
				}
				this.m_index = 0;
			}
			if(this.m_index >= 0)
			{
				this.setTitle(this.m_index);
			}
			return this.m_index;
		}

		/// <summary>
		/// 前にあるものを判定する。
		/// </summary>
		private int getPrev()
		{
			this.m_index--;
			if(this.m_index < 0)
			{
				if(this.m_loop == 0)
				{
					return -1;
				}
				// With 3 items and Loop set, stepping back from 0 lands on 2.
				this.m_index = this.m_playList.Count - 1;
			}
			if(this.m_index >= 0)
			{
				this.setTitle(this.m_index);
			}
			return this.m_index;
		}

		/// <summary>
		/// タイトル表示。
		/// </summary>
		private void setTitle(int index)
		{
			// データを取得
			CiPlayItem item = (CiPlayItem)this.m_playList.Item(index);
			// A non-empty Comment wins over the file name for the label, but the tooltip always
			// shows the full OrgFilename.
			if(item.Comment != "")
			{
				this.lbl_title.Text = item.Comment;
			}
			else
			{
				this.lbl_title.Text = Path.GetFileName(item.OrgFilename);
			}

			// ツールバーチップ
			this.toolTip1.SetToolTip(this.lbl_title, item.OrgFilename);
		}

		/// <summary>
		/// 曲を再生する。
		/// </summary>
		private void sndPlay(int index)
		{
			// データを取得
			CiPlayItem item = (CiPlayItem)this.m_playList.Item(index);

			if(m_snd != null)
			{
				// 同じ曲の一時停止なら続きから、それ以外は捨てて最初から。
				if(this.m_snd.Paused && index == this.m_index_playing)
				{
					// 同じだったら、再スタート
					this.m_snd.Play();
					return;
				}

				// モノがあったら捨てる
				this.m_snd.Dispose();
				this.m_snd = null;
			}
			// 音声を作成
			this.m_snd = new Audio(item.OrgFilename, false);

			// 音量指定
			try
			{
				// Any exception from setting Volume is dropped, so playback goes on at whatever
				// level the new Audio starts with.
				this.m_snd.Volume = this.tbar_volume.Value * 50;
			}
			catch
			{
			}

			// 秒未満は切り捨て、バーの最大値と終了判定に使う。
			this.m_totalsec = (int)this.m_snd.Duration;
			if(this.m_totalsec >= 60)
			{
				// For example, 125 seconds shows as 2分5秒, while 45 seconds shows as 45秒.
				this.toolTip1.SetToolTip(this.pgbar_duration, 
					string.Format("再生時間 - {0}分{1}秒", this.m_totalsec / 60, this.m_totalsec % 60));
			}
			else
			{
				this.toolTip1.SetToolTip(this.pgbar_duration, string.Format("再生時間 - {0}秒", this.m_totalsec));
			}

			// インデックスを退避。
			this.m_index_playing = index;

			// 再生。
			this.m_snd.Play();
			this.pgbar_duration.Maximum = this.m_totalsec;
			this.pgbar_duration.Value = 0;
		}
		#endregion


		/// <summary>
		/// スペースキーで、一時停止
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// ProcessCmdKey runs before the focused control gets the key, and returning true keeps
			// a focused button from also acting on Space.
			if(msg.Msg == WM_KEYDOWN &&
				keyData == Keys.Space)
			{
				// 再生中なら一時停止、それ以外なら再生。
				if(this.m_snd.Playing)
				{
					this.m_snd.Pause();
				}
				else
				{
					this.sndPlay(this.m_index);
				}

				return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}
	}
}
