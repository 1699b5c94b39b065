/*
 * Shows a fixed-size about box with a product name and version. Both values are read from the
 * assembly that defines this form, not from the entry assembly. The constructor fills the labels
 * after InitializeComponent has created them. The one OK button is both the accept and the cancel
 * button.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	/// <summary>
	/// バージョン情報
	/// </summary>
	public class Talnelin_F02 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_product;
		private System.Windows.Forms.Label lbl_version;
		private System.Windows.Forms.Button btn_ok;
		private System.ComponentModel.Container components = null;

		public Talnelin_F02()
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();

			// 名称とバージョンはプログラムのアセンブリから (テストから開かれても同じ値になるよう
			// エントリ アセンブリではなくこのクラスのアセンブリを見る)
			Assembly asm = typeof(Talnelin_F02).Assembly;
			// GetCustomAttribute returns null when the assembly has no title attribute, and the
			// next line then falls back to the assembly's simple name.
			AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyTitleAttribute));
			lbl_product.Text = (title != null) ? title.Title : asm.GetName().Name;
			lbl_version.Text = "Version " + asm.GetName().Version.ToString();
			// This is built from lbl_product.Text, so it must run after that label is filled, and
			// it replaces the designer title set in InitializeComponent.
			this.Text = lbl_product.Text + " のバージョン情報";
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
			this.lbl_product = new System.Windows.Forms.Label();
			this.lbl_version = new System.Windows.Forms.Label();
			this.btn_ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_product
			// 
			this.lbl_product.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lbl_product.Location = new System.Drawing.Point(16, 16);
			this.lbl_product.Name = "lbl_product";
			this.lbl_product.Size = new System.Drawing.Size(272, 24);
			this.lbl_product.TabIndex = 1;
			// 
			// lbl_version
			// 
			this.lbl_version.Location = new System.Drawing.Point(16, 48);
			this.lbl_version.Name = "lbl_version";
			this.lbl_version.Size = new System.Drawing.Size(272, 20);
			this.lbl_version.TabIndex = 2;
			// 
			// btn_ok
			// 
			this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_ok.Location = new System.Drawing.Point(200, 80);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(88, 24);
			this.btn_ok.TabIndex = 0;
			this.btn_ok.Text = "OK";
			// 
			// Talnelin_F02
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btn_ok;
			this.ClientSize = new System.Drawing.Size(304, 113);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.lbl_version);
			this.Controls.Add(this.lbl_product);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Talnelin_F02";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
