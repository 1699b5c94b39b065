/*
 * Shows a small progress window 32 pixels right of and below the given point, and the caller sets
 * StatusText, ProgbarMaxval and ProgbarCurval while it works. The abort button only sets the flag
 * behind AbortPushed, Esc also presses it because it is the CancelButton, and with ControlBox off
 * the window has no close box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	/// <summary>
	/// 進捗状況 (モードレス)
	/// </summary>
	/// <remarks>
	/// 呼び出し側が処理の合間に AbortPushed を見て中断し、自分で Close する。
	/// </remarks>
	public class Talnelin_F10 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_status;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button btn_abort;
		private System.ComponentModel.Container components = null;

		// ---------
		private bool m_abort = false;
		// ---------
		public string StatusText { set { lbl_status.Text = value; } }
		public int ProgbarMaxval { set { progressBar1.Maximum = value; } }
		public int ProgbarCurval
		{
			get { return progressBar1.Value; }
			// ProgressBar.Value throws outside Minimum..Maximum, and Minimum stays at 0, so set
			// ProgbarMaxval before feeding values here.
			set { progressBar1.Value = value; }
		}
		/// <summary>
		/// Nothing clears m_abort again, so once it is pressed the flag stays true for the life of
		/// this form.
		/// </summary>
		public bool AbortPushed { get { return m_abort; } }
		// ---------

		public Talnelin_F10(Point location)
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			// 呼び出し元ウィンドウの左上から少しずらして表示
			this.Location = new Point(location.X + 32, location.Y + 32);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.lbl_status = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.btn_abort = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_status
			// 
			this.lbl_status.Location = new System.Drawing.Point(8, 8);
			this.lbl_status.Name = "lbl_status";
			this.lbl_status.Size = new System.Drawing.Size(400, 32);
			this.lbl_status.TabIndex = 1;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 44);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(400, 20);
			this.progressBar1.TabIndex = 2;
			// 
			// btn_abort
			// 
			this.btn_abort.Location = new System.Drawing.Point(320, 72);
			this.btn_abort.Name = "btn_abort";
			this.btn_abort.Size = new System.Drawing.Size(88, 24);
			this.btn_abort.TabIndex = 0;
			this.btn_abort.Text = "中止";
			this.btn_abort.Click += new System.EventHandler(this.btn_abort_Click);
			// 
			// Talnelin_F10
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btn_abort;
			this.ClientSize = new System.Drawing.Size(418, 105);
			this.ControlBox = false;
			this.Controls.Add(this.btn_abort);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.lbl_status);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Talnelin_F10";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "処理中";
			this.ResumeLayout(false);

		}
		#endregion
		// ---------
		/// <summary>
		/// 中止の要求を残すだけ (閉じるのは呼び出し側)
		/// </summary>
		private void btn_abort_Click(object sender, System.EventArgs e)
		{
			m_abort = true;
			btn_abort.Enabled = false;
			lbl_status.Text = "中止しています･･･";
		}
	}
}
