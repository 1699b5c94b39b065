/*
 * Asks for a before and after string and a range of items for replacing text in original file
 * paths. The constructor stores the current index and the range end, and fills both boxes with the
 * given directory. After OK, the caller reads TextBefore and TextAfter. IndexTop and IndexEnd turn
 * the chosen radio button into the range to apply. OK is blocked while the before text is empty.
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
	/// オリジナルファイル パスの一括置換
	/// </summary>
	/// <remarks>
	/// 対象範囲は IndexTop..IndexEnd。IndexEnd -1 は最後の項目まで (全ての項目は 0..-1)。
	/// </remarks>
	public class Talnelin_F06 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_before;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txt_after;
		private System.Windows.Forms.GroupBox grp_range;
		private System.Windows.Forms.RadioButton rdo_range0;
		private System.Windows.Forms.RadioButton rdo_range1;
		private System.Windows.Forms.RadioButton rdo_range2;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.Button btn_cancel;
		private System.ComponentModel.Container components = null;

		// ---------
		private int m_index;
		/// <summary>
		/// This is the end of the selection range, and a negative value means there is no range.
		/// </summary>
		private int m_rightIndex;
		// ---------
		public string TextBefore { get { return txt_before.Text; } }
		public string TextAfter { get { return txt_after.Text; } }
		public int IndexTop
		{
			// Only "all items" starts at 0, while the other two choices start at the current item.
			get { return rdo_range2.Checked ? 0 : m_index; }
		}
		public int IndexEnd
		{
			get
			{
				// With index 3 and rightIndex 7: selected item only gives 3..3, selection range
				// gives 3..7, and all items gives 0..-1.
				if (rdo_range2.Checked) return -1;
				if (rdo_range1.Checked) return m_rightIndex;
				return m_index;
			}
		}
		// ---------

		public Talnelin_F06(int index, int rightIndex, string dir)
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			m_index = index;
			m_rightIndex = rightIndex;
			txt_before.Text = dir;
			txt_after.Text = dir;
			// This matches the OK button to the initial text, so an empty dir leaves OK disabled.
			txt_before_TextChanged(this, EventArgs.Empty);
			// 範囲選択がなければ「選択範囲」は選べない
			rdo_range1.Enabled = (rightIndex >= 0);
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
			this.txt_before = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_after = new System.Windows.Forms.TextBox();
			this.grp_range = new System.Windows.Forms.GroupBox();
			this.rdo_range0 = new System.Windows.Forms.RadioButton();
			this.rdo_range1 = new System.Windows.Forms.RadioButton();
			this.rdo_range2 = new System.Windows.Forms.RadioButton();
			this.btn_ok = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.grp_range.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "置換前の文字列 :";
			// 
			// txt_before
			// 
			this.txt_before.Location = new System.Drawing.Point(8, 28);
			this.txt_before.Name = "txt_before";
			this.txt_before.Size = new System.Drawing.Size(432, 20);
			this.txt_before.TabIndex = 0;
			this.txt_before.TextChanged += new System.EventHandler(this.txt_before_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "置換後の文字列 :";
			// 
			// txt_after
			// 
			this.txt_after.Location = new System.Drawing.Point(8, 76);
			this.txt_after.Name = "txt_after";
			this.txt_after.Size = new System.Drawing.Size(432, 20);
			this.txt_after.TabIndex = 1;
			// 
			// grp_range
			// 
			this.grp_range.Controls.Add(this.rdo_range0);
			this.grp_range.Controls.Add(this.rdo_range1);
			this.grp_range.Controls.Add(this.rdo_range2);
			this.grp_range.Location = new System.Drawing.Point(8, 108);
			this.grp_range.Name = "grp_range";
			this.grp_range.Size = new System.Drawing.Size(432, 96);
			this.grp_range.TabIndex = 2;
			this.grp_range.TabStop = false;
			this.grp_range.Text = "置換の対象";
			// 
			// rdo_range0
			// 
			this.rdo_range0.Checked = true;
			this.rdo_range0.Location = new System.Drawing.Point(16, 20);
			this.rdo_range0.Name = "rdo_range0";
			this.rdo_range0.Size = new System.Drawing.Size(400, 24);
			this.rdo_range0.TabIndex = 0;
			this.rdo_range0.TabStop = true;
			this.rdo_range0.Text = "選択項目のみ";
			// 
			// rdo_range1
			// 
			this.rdo_range1.Location = new System.Drawing.Point(16, 44);
			this.rdo_range1.Name = "rdo_range1";
			this.rdo_range1.Size = new System.Drawing.Size(400, 24);
			this.rdo_range1.TabIndex = 1;
			this.rdo_range1.Text = "選択範囲の項目";
			// 
			// rdo_range2
			// 
			this.rdo_range2.Location = new System.Drawing.Point(16, 68);
			this.rdo_range2.Name = "rdo_range2";
			this.rdo_range2.Size = new System.Drawing.Size(400, 24);
			this.rdo_range2.TabIndex = 2;
			this.rdo_range2.Text = "全ての項目";
			// 
			// btn_ok
			// 
			this.btn_ok.Location = new System.Drawing.Point(256, 216);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(88, 24);
			this.btn_ok.TabIndex = 3;
			this.btn_ok.Text = "置換";
			this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(352, 216);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(88, 24);
			this.btn_cancel.TabIndex = 4;
			this.btn_cancel.Text = "キャンセル";
			// 
			// Talnelin_F06
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(450, 249);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.grp_range);
			this.Controls.Add(this.txt_after);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txt_before);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Talnelin_F06";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オリジナルファイル パスの一括置換";
			this.grp_range.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		// ---------
		/// <summary>
		/// 置換前の文字列が空では置換できない (String.Replace が例外になる)
		/// </summary>
		private void txt_before_TextChanged(object sender, System.EventArgs e)
		{
			// This is the only place btn_ok.Enabled is set, so OK tracks this box alone and
			// ignores the after text.
			btn_ok.Enabled = (txt_before.Text.Length > 0);
		}
		private void btn_ok_Click(object sender, System.EventArgs e)
		{
			// This blocks an empty before text from closing with OK, even if the handler is
			// reached while the button state is out of date.
			if (txt_before.Text.Length == 0)
			{
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
