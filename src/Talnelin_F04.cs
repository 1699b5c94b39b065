/*
 * Shows a read-only list of AnsCheck results, one line per entry. Each line is a status message
 * followed by the file name. Before showing, the caller may set LabelText, ButtonText and
 * ButtonVisible. The action button closes with OK, and the close button closes with Cancel and
 * handles both Enter and Escape. The list is filled once in the constructor, so later changes to
 * the ArrayList do not appear.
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
	/// エラー一覧 (AnsCheck の一覧表示)
	/// </summary>
	/// <remarks>
	/// 追加ボタン (ButtonText) は DialogResult.OK、閉じるボタンは Cancel で閉じる。
	/// OK のとき呼び出し側が一覧の項目にマークを付ける/外す。
	/// </remarks>
	public class Talnelin_F04 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_message;
		private System.Windows.Forms.ListBox lst_error;
		private System.Windows.Forms.Button btn_action;
		private System.Windows.Forms.Button btn_close;
		private System.ComponentModel.Container components = null;

		// ---------
		public string LabelText { set { lbl_message.Text = value; } }
		public string ButtonText { set { btn_action.Text = value; } }
		public bool ButtonVisible { set { btn_action.Visible = value; } }
		// ---------

		public Talnelin_F04(ref ArrayList alerr)
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			// BeginUpdate and EndUpdate stop the list from redrawing after each added item.
			lst_error.BeginUpdate();
			// Every element must be an AnsCheck, because foreach casts each one and any other type
			// throws InvalidCastException.
			foreach (AnsCheck ans in alerr)
			{
				// For example, ivalue -1 with fname a.jpg gives "ファイルが存在しません : a.jpg".
				lst_error.Items.Add(String.Format("{0} : {1}", _message(ans.ivalue), ans.fname));
			}
			lst_error.EndUpdate();
		}

		/// <summary>
		/// AnsCheck.ivalue の説明
		/// </summary>
		private static string _message(int ivalue)
		{
			switch (ivalue)
			{
				case 1:  return "処理しませんでした";
				case -1: return "ファイルが存在しません";
				case -2: return "コピーに失敗しました";
				case -3: return "削除に失敗しました";
				case -4: return "同じ名前のファイルです";
				case -5: return "追加に失敗しました";
				// Unlisted codes, including 0, fall back to the raw number, so 7 gives "エラー(7)".
				default: return String.Format("エラー({0})", ivalue);
			}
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
			this.lst_error = new System.Windows.Forms.ListBox();
			this.btn_action = new System.Windows.Forms.Button();
			this.btn_close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_message
			// 
			this.lbl_message.Location = new System.Drawing.Point(8, 8);
			this.lbl_message.Name = "lbl_message";
			this.lbl_message.Size = new System.Drawing.Size(480, 20);
			this.lbl_message.TabIndex = 2;
			// 
			// lst_error
			// 
			this.lst_error.HorizontalScrollbar = true;
			this.lst_error.ItemHeight = 13;
			this.lst_error.Location = new System.Drawing.Point(8, 32);
			this.lst_error.Name = "lst_error";
			this.lst_error.Size = new System.Drawing.Size(480, 160);
			this.lst_error.TabIndex = 3;
			// 
			// btn_action
			// 
			this.btn_action.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_action.Location = new System.Drawing.Point(200, 204);
			this.btn_action.Name = "btn_action";
			this.btn_action.Size = new System.Drawing.Size(192, 24);
			this.btn_action.TabIndex = 1;
			this.btn_action.Text = "対象項目にマークを付加";
			// 
			// btn_close
			// 
			this.btn_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_close.Location = new System.Drawing.Point(400, 204);
			this.btn_close.Name = "btn_close";
			this.btn_close.Size = new System.Drawing.Size(88, 24);
			this.btn_close.TabIndex = 0;
			this.btn_close.Text = "閉じる";
			// 
			// Talnelin_F04
			// 
			this.AcceptButton = this.btn_close;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btn_close;
			this.ClientSize = new System.Drawing.Size(498, 237);
			this.Controls.Add(this.btn_close);
			this.Controls.Add(this.btn_action);
			this.Controls.Add(this.lst_error);
			this.Controls.Add(this.lbl_message);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Talnelin_F04";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "カタログマネージャ4";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
