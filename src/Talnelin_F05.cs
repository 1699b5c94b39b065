/*
 * Collects search settings: a text and one of five search kinds chosen with radio buttons. These
 * are exposed through SearchText and LastRadioCheck. The constructor gathers the radio buttons
 * into rdos in index order, which defines the numbering, and then sets the search button state.
 * Every text or radio change goes through ctl_Changed, which recomputes whether search is allowed.
 * btn_ok_Click checks the same rule again before closing with OK.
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
	/// カタログ項目の検索
	/// </summary>
	/// <remarks>
	/// 検索の種類 (LastRadioCheck): 0 ファイル名 1 コメント 2 最も幅の広い画像 3 最も高さの高い画像
	/// 4 マーク項目。0 と 1 は検索文字列が空の間 OK できない。
	/// </remarks>
	public class Talnelin_F05 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_search;
		private System.Windows.Forms.GroupBox grp_type;
		private System.Windows.Forms.RadioButton rdo_type0;
		private System.Windows.Forms.RadioButton rdo_type1;
		private System.Windows.Forms.RadioButton rdo_type2;
		private System.Windows.Forms.RadioButton rdo_type3;
		private System.Windows.Forms.RadioButton rdo_type4;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.Button btn_cancel;
		private System.ComponentModel.Container components = null;

		// ---------
		private RadioButton[] rdos;
		// ---------
		public string SearchText
		{
			get { return txt_search.Text; }
			set { txt_search.Text = value; }
		}
		public int LastRadioCheck
		{
			get
			{
				for (int i = 0; i < rdos.Length; i++)
				{
					// The buttons share one group box, so at most one is checked, and its position
					// in rdos is the kind number.
					if (rdos[i].Checked) return i;
				}
				// If nothing is checked, this returns 0, which is the file name search.
				return 0;
			}
			set
			{
				// Values outside 0..4, such as -1 or 5, are ignored and the current choice stays.
				if (value >= 0 && value < rdos.Length)
				{
					rdos[value].Checked = true;
				}
			}
		}
		// ---------

		public Talnelin_F05()
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			// This must come before _update_ok, which reads LastRadioCheck through rdos, and
			// before any change event can use the array.
			rdos = new RadioButton[] { rdo_type0, rdo_type1, rdo_type2, rdo_type3, rdo_type4 };
			_update_ok();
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
			this.txt_search = new System.Windows.Forms.TextBox();
			this.grp_type = new System.Windows.Forms.GroupBox();
			this.rdo_type0 = new System.Windows.Forms.RadioButton();
			this.rdo_type1 = new System.Windows.Forms.RadioButton();
			this.rdo_type2 = new System.Windows.Forms.RadioButton();
			this.rdo_type3 = new System.Windows.Forms.RadioButton();
			this.rdo_type4 = new System.Windows.Forms.RadioButton();
			this.btn_ok = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.grp_type.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "検索文字列 :";
			// 
			// txt_search
			// 
			this.txt_search.Location = new System.Drawing.Point(96, 8);
			this.txt_search.Name = "txt_search";
			this.txt_search.Size = new System.Drawing.Size(296, 20);
			this.txt_search.TabIndex = 0;
			this.txt_search.TextChanged += new System.EventHandler(this.ctl_Changed);
			// 
			// grp_type
			// 
			this.grp_type.Controls.Add(this.rdo_type0);
			this.grp_type.Controls.Add(this.rdo_type1);
			this.grp_type.Controls.Add(this.rdo_type2);
			this.grp_type.Controls.Add(this.rdo_type3);
			this.grp_type.Controls.Add(this.rdo_type4);
			this.grp_type.Location = new System.Drawing.Point(8, 40);
			this.grp_type.Name = "grp_type";
			this.grp_type.Size = new System.Drawing.Size(384, 152);
			this.grp_type.TabIndex = 1;
			this.grp_type.TabStop = false;
			this.grp_type.Text = "検索の種類";
			// 
			// rdo_type0
			// 
			this.rdo_type0.Checked = true;
			this.rdo_type0.Location = new System.Drawing.Point(16, 20);
			this.rdo_type0.Name = "rdo_type0";
			this.rdo_type0.Size = new System.Drawing.Size(352, 24);
			this.rdo_type0.TabIndex = 0;
			this.rdo_type0.TabStop = true;
			this.rdo_type0.Text = "ファイル名に検索文字列を含む項目";
			this.rdo_type0.CheckedChanged += new System.EventHandler(this.ctl_Changed);
			// 
			// rdo_type1
			// 
			this.rdo_type1.Location = new System.Drawing.Point(16, 44);
			this.rdo_type1.Name = "rdo_type1";
			this.rdo_type1.Size = new System.Drawing.Size(352, 24);
			this.rdo_type1.TabIndex = 1;
			this.rdo_type1.Text = "コメントに検索文字列を含む項目";
			this.rdo_type1.CheckedChanged += new System.EventHandler(this.ctl_Changed);
			// 
			// rdo_type2
			// 
			this.rdo_type2.Location = new System.Drawing.Point(16, 68);
			this.rdo_type2.Name = "rdo_type2";
			this.rdo_type2.Size = new System.Drawing.Size(352, 24);
			this.rdo_type2.TabIndex = 2;
			this.rdo_type2.Text = "最も幅の広い画像";
			this.rdo_type2.CheckedChanged += new System.EventHandler(this.ctl_Changed);
			// 
			// rdo_type3
			// 
			this.rdo_type3.Location = new System.Drawing.Point(16, 92);
			this.rdo_type3.Name = "rdo_type3";
			this.rdo_type3.Size = new System.Drawing.Size(352, 24);
			this.rdo_type3.TabIndex = 3;
			this.rdo_type3.Text = "最も高さの高い画像";
			this.rdo_type3.CheckedChanged += new System.EventHandler(this.ctl_Changed);
			// 
			// rdo_type4
			// 
			this.rdo_type4.Location = new System.Drawing.Point(16, 116);
			this.rdo_type4.Name = "rdo_type4";
			this.rdo_type4.Size = new System.Drawing.Size(352, 24);
			this.rdo_type4.TabIndex = 4;
			this.rdo_type4.Text = "マーク項目";
			this.rdo_type4.CheckedChanged += new System.EventHandler(this.ctl_Changed);
			// 
			// btn_ok
			// 
			this.btn_ok.Location = new System.Drawing.Point(208, 204);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(88, 24);
			this.btn_ok.TabIndex = 2;
			this.btn_ok.Text = "検索";
			this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(304, 204);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(88, 24);
			this.btn_cancel.TabIndex = 3;
			this.btn_cancel.Text = "キャンセル";
			// 
			// Talnelin_F05
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(402, 237);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.grp_type);
			this.Controls.Add(this.txt_search);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Talnelin_F05";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "カタログ項目の検索";
			this.grp_type.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		// ---------
		/// <summary>
		/// 文字列で探す種類 (0, 1) では空文字列のまま検索させない
		/// </summary>
		private bool _can_search()
		{
			int typ = LastRadioCheck;
			// Kind 1 with empty text gives false, while kind 2 with empty text gives true, since
			// only kinds 0 and 1 need text.
			return !((typ == 0 || typ == 1) && txt_search.Text.Length == 0);
		}
		private void _update_ok()
		{
			btn_ok.Enabled = _can_search();
		}
		private void ctl_Changed(object sender, System.EventArgs e)
		{
			// InitializeComponent 中 (rdos 未設定) の通知は無視
			if (rdos == null) return;
			// This runs for both the newly checked and the unchecked radio button, and each call
			// gives the same result.
			_update_ok();
		}
		private void btn_ok_Click(object sender, System.EventArgs e)
		{
			// This repeats the enable rule, so OK is never returned for an empty file name or
			// comment search.
			if (!_can_search())
			{
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
