/*
 * Asks what to do about a file that already exists at the copy or move target. Each of the three
 * OK buttons first runs its Click handler, which stores its code in m_result, and then closes the
 * dialog through its own DialogResult. That way Result is ready when ShowDialog returns. Enter
 * picks overwrite because it is the AcceptButton, and Esc picks cancel.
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
	/// コピー・移動先に同名ファイルがあるときの確認
	/// </summary>
	/// <remarks>
	/// Result: 1 上書き 0 スキップ 2 以降は確認せずに上書き (いずれも DialogResult.OK)。
	/// キャンセルは DialogResult.Cancel で、呼び出し側は残りの処理をやめる。
	/// </remarks>
	public class Talnelin_F11 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_message;
		private System.Windows.Forms.Button btn_overwrite;
		private System.Windows.Forms.Button btn_skip;
		private System.Windows.Forms.Button btn_overwriteall;
		private System.Windows.Forms.Button btn_cancel;
		private System.ComponentModel.Container components = null;

		// ---------
		private int m_result = 0;
		// ---------
		public string MessageText { set { lbl_message.Text = value; } }
		/// <summary>
		/// Starts at 0, and cancel has no handler, so after a cancel Result keeps whatever it held
		/// before.
		/// </summary>
		public int Result { get { return m_result; } }
		// ---------

		public Talnelin_F11()
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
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
			this.lbl_message = new System.Windows.Forms.Label();
			this.btn_overwrite = new System.Windows.Forms.Button();
			this.btn_skip = new System.Windows.Forms.Button();
			this.btn_overwriteall = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_message
			// 
			this.lbl_message.Location = new System.Drawing.Point(8, 8);
			this.lbl_message.Name = "lbl_message";
			this.lbl_message.Size = new System.Drawing.Size(480, 48);
			this.lbl_message.TabIndex = 4;
			// 
			// btn_overwrite
			// 
			this.btn_overwrite.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_overwrite.Location = new System.Drawing.Point(8, 64);
			this.btn_overwrite.Name = "btn_overwrite";
			this.btn_overwrite.Size = new System.Drawing.Size(88, 24);
			this.btn_overwrite.TabIndex = 0;
			this.btn_overwrite.Text = "上書き(&O)";
			this.btn_overwrite.Click += new System.EventHandler(this.btn_overwrite_Click);
			// 
			// btn_skip
			// 
			this.btn_skip.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_skip.Location = new System.Drawing.Point(104, 64);
			this.btn_skip.Name = "btn_skip";
			this.btn_skip.Size = new System.Drawing.Size(88, 24);
			this.btn_skip.TabIndex = 1;
			this.btn_skip.Text = "スキップ(&S)";
			this.btn_skip.Click += new System.EventHandler(this.btn_skip_Click);
			// 
			// btn_overwriteall
			// 
			this.btn_overwriteall.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_overwriteall.Location = new System.Drawing.Point(200, 64);
			this.btn_overwriteall.Name = "btn_overwriteall";
			this.btn_overwriteall.Size = new System.Drawing.Size(192, 24);
			this.btn_overwriteall.TabIndex = 2;
			this.btn_overwriteall.Text = "以降は確認せずに上書き(&A)";
			this.btn_overwriteall.Click += new System.EventHandler(this.btn_overwriteall_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(400, 64);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(88, 24);
			this.btn_cancel.TabIndex = 3;
			this.btn_cancel.Text = "キャンセル";
			// 
			// Talnelin_F11
			// 
			this.AcceptButton = this.btn_overwrite;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(498, 97);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_overwriteall);
			this.Controls.Add(this.btn_skip);
			this.Controls.Add(this.btn_overwrite);
			this.Controls.Add(this.lbl_message);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Talnelin_F11";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ファイルの上書き確認";
			this.ResumeLayout(false);

		}
		#endregion
		// ---------
		private void btn_overwrite_Click(object sender, System.EventArgs e)
		{
			m_result = 1;
		}
		private void btn_skip_Click(object sender, System.EventArgs e)
		{
			m_result = 0;
		}
		private void btn_overwriteall_Click(object sender, System.EventArgs e)
		{
			m_result = 2;
		}
	}
}
