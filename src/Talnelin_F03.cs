/*
 * Edits a catalog item's original file name and comment, and also offers three follow-up actions.
 * After OK, the caller reads OrgFilename and Comment. Each follow-up button instead stores a code
 * in m_result and closes with DialogResult.Cancel. The caller must therefore check Result before
 * treating Cancel as a plain cancel. The item type passed to the constructor decides which of
 * those buttons can be pressed.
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
	/// カタログ項目の編集 (オリジナルファイル名とコメント)
	/// </summary>
	/// <remarks>
	/// OK 以外で閉じたときは Result が続きの操作を示す: 1 サムネイルの変更 2 パスの一括置換
	/// 3 ID3タグの編集 0 なし (キャンセル)
	/// </remarks>
	public class Talnelin_F03 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_orgname;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txt_comment;
		private System.Windows.Forms.Button btn_thumb;
		private System.Windows.Forms.Button btn_path;
		private System.Windows.Forms.Button btn_id3;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.Button btn_cancel;
		private System.ComponentModel.Container components = null;

		// ---------
		private int m_result = 0;
		// ---------
		public string OrgFilename { get { return txt_orgname.Text; } }
		public string Comment { get { return txt_comment.Text; } }
		/// <summary>
		/// This stays 0 unless a follow-up button closed the form, because OK and the cancel button
		/// never touch m_result.
		/// </summary>
		public int Result { get { return m_result; } }
		// ---------

		public Talnelin_F03(string orgName, CiTypes ctype, string comment)
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			// The properties read these text boxes directly, so edits are visible to the caller
			// without any copy step.
			txt_orgname.Text = orgName;
			txt_comment.Text = comment;
			// サムネイルの変更は画像項目のみ、ID3タグは MP3 のみ
			btn_thumb.Enabled = (ctype >= CiTypes.CI_CAT_IMAGE_JPG && ctype <= CiTypes.CI_CAT_IMAGE_PNG);
			// btn_path is not changed here, so path replacement stays available for every item
			// type.
			btn_id3.Enabled = (ctype == CiTypes.CI_CAT_SOUND_MP3);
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
			this.label1 = new System.Windows.Forms.Label();
			this.txt_orgname = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_comment = new System.Windows.Forms.TextBox();
			this.btn_thumb = new System.Windows.Forms.Button();
			this.btn_path = new System.Windows.Forms.Button();
			this.btn_id3 = new System.Windows.Forms.Button();
			this.btn_ok = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "オリジナルファイル名 :";
			// 
			// txt_orgname
			// 
			this.txt_orgname.Location = new System.Drawing.Point(8, 28);
			this.txt_orgname.Name = "txt_orgname";
			this.txt_orgname.Size = new System.Drawing.Size(480, 20);
			this.txt_orgname.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "コメント :";
			// 
			// txt_comment
			// 
			this.txt_comment.AcceptsReturn = true;
			this.txt_comment.Location = new System.Drawing.Point(8, 76);
			this.txt_comment.Multiline = true;
			this.txt_comment.Name = "txt_comment";
			this.txt_comment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txt_comment.Size = new System.Drawing.Size(480, 120);
			this.txt_comment.TabIndex = 1;
			// 
			// btn_thumb
			// 
			this.btn_thumb.Location = new System.Drawing.Point(8, 208);
			this.btn_thumb.Name = "btn_thumb";
			this.btn_thumb.Size = new System.Drawing.Size(136, 24);
			this.btn_thumb.TabIndex = 4;
			this.btn_thumb.Text = "サムネイルの変更(&T)...";
			this.btn_thumb.Click += new System.EventHandler(this.btn_thumb_Click);
			// 
			// btn_path
			// 
			this.btn_path.Location = new System.Drawing.Point(152, 208);
			this.btn_path.Name = "btn_path";
			this.btn_path.Size = new System.Drawing.Size(136, 24);
			this.btn_path.TabIndex = 7;
			this.btn_path.Text = "パスの一括置換(&P)...";
			this.btn_path.Click += new System.EventHandler(this.btn_path_Click);
			// 
			// btn_id3
			// 
			this.btn_id3.Location = new System.Drawing.Point(296, 208);
			this.btn_id3.Name = "btn_id3";
			this.btn_id3.Size = new System.Drawing.Size(136, 24);
			this.btn_id3.TabIndex = 8;
			this.btn_id3.Text = "ID3タグの編集(&I)...";
			this.btn_id3.Click += new System.EventHandler(this.btn_id3_Click);
			// 
			// btn_ok
			// 
			this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_ok.Location = new System.Drawing.Point(304, 248);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(88, 24);
			this.btn_ok.TabIndex = 2;
			this.btn_ok.Text = "OK";
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(400, 248);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(88, 24);
			this.btn_cancel.TabIndex = 3;
			this.btn_cancel.Text = "キャンセル";
			// 
			// Talnelin_F03
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(498, 281);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.btn_id3);
			this.Controls.Add(this.btn_path);
			this.Controls.Add(this.btn_thumb);
			this.Controls.Add(this.txt_comment);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txt_orgname);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Talnelin_F03";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "カタログ項目の編集";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		// ---------
		/// <summary>
		/// 続きの操作を Result に残し、編集内容は捨てて (OK 以外で) 閉じる
		/// </summary>
		private void _close_with(int result)
		{
			// Closing as Cancel tells the caller to discard the text boxes, and only m_result says
			// which action to run next.
			m_result = result;
			this.DialogResult = DialogResult.Cancel;
		}
		private void btn_thumb_Click(object sender, System.EventArgs e)
		{
			// Code 1 can only come from image items, since the constructor disables this button
			// for other types.
			_close_with(1);
		}
		private void btn_path_Click(object sender, System.EventArgs e)
		{
			_close_with(2);
		}
		private void btn_id3_Click(object sender, System.EventArgs e)
		{
			// Code 3 can only come from MP3 items, as set in the constructor.
			_close_with(3);
		}
	}
}
