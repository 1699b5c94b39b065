/*
 * Shows a folder name and a grid of type check boxes, pre-ticks the boxes for types found among
 * the given file names, and reports the user's choice back through Result and TypeList. The
 * constructor pairs each box with a CiTypes value in its Tag and in the chks array. Load, the
 * select-all and clear-all buttons, and _get_typeList all walk that array. The OK, apply and skip
 * handlers set m_result and the dialog result the caller reads after the form closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Zalmevio;

namespace Talnelin
{
	/// <summary>
	/// Talnelin_F12 の概要の説明です。
	/// </summary>
	public class Talnelin_F12 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbl_folder;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chk_jpg;
		private System.Windows.Forms.CheckBox chk_bmp;
		private System.Windows.Forms.CheckBox chk_tga;
		private System.Windows.Forms.CheckBox chk_pcd;
		private System.Windows.Forms.CheckBox chk_mag;
		private System.Windows.Forms.CheckBox chk_q0;
		private System.Windows.Forms.CheckBox chk_raw;
		private System.Windows.Forms.CheckBox chk_gif;
		private System.Windows.Forms.CheckBox chk_png;
		private System.Windows.Forms.CheckBox chk_mid;
		private System.Windows.Forms.CheckBox chk_wav;
		private System.Windows.Forms.CheckBox chk_aif;
		private System.Windows.Forms.CheckBox chk_ram;
		private System.Windows.Forms.CheckBox chk_abs;
		private System.Windows.Forms.CheckBox chk_mp3;
		private System.Windows.Forms.CheckBox chk_m3u;
		private System.Windows.Forms.CheckBox chk_wma;
		private System.Windows.Forms.CheckBox chk_avi;
		private System.Windows.Forms.CheckBox chk_mpg;
		private System.Windows.Forms.CheckBox chk_mov;
		private System.Windows.Forms.CheckBox chk_wmv;
		private System.Windows.Forms.CheckBox chk_divx;
		private System.Windows.Forms.CheckBox chk_cat;
		private System.Windows.Forms.Button btn_cancel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btn_on;
		private System.Windows.Forms.Button btn_off;

		// ---------
		private CheckBox[] chks = new CheckBox[23];
		/// <summary>
		/// Result codes: 1 for OK with types chosen, 2 for apply-to-all with types chosen, 0 for
		/// skip or for OK with nothing checked, and -1 for apply with nothing checked. It stays 0
		/// on cancel.
		/// </summary>
		private int m_result = 0;
		private string[] m_files = null;
		private CiTypes[] m_typeList = null;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.Button btn_apply;
		private System.Windows.Forms.Button btn_skip;
		private System.ComponentModel.Container components = null;
		// ---------
		public int Result { get { return m_result; } }
		/// <summary>
		/// Null unless OK or apply ran with at least one box checked. The order follows chks, not
		/// the order of clicks.
		/// </summary>
		public CiTypes[] TypeList { get { return m_typeList; } }
		// ---------

		public Talnelin_F12(string foldername, ref string[] files)
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
			lbl_folder.Text = foldername;

			// --- チェックボックス登録
			m_files = files;
			// Each Tag is what Load compares against and what _get_typeList returns. The index
			// fixes the output order, and all 23 slots must be filled because every loop reads the
			// Tag and Enabled state of each entry.
			this.chks[0] = this.chk_jpg; this.chk_jpg.Tag = CiTypes.JPG;
			this.chks[1] = this.chk_bmp; this.chk_bmp.Tag = CiTypes.BMP;
			this.chks[2] = this.chk_tga; this.chk_tga.Tag = CiTypes.TGA;
			this.chks[3] = this.chk_pcd; this.chk_pcd.Tag = CiTypes.PCD;
			this.chks[4] = this.chk_mag; this.chk_mag.Tag = CiTypes.MAG;
			this.chks[5] = this.chk_q0; this.chk_q0.Tag = CiTypes.Q0;
			this.chks[6] = this.chk_raw; this.chk_raw.Tag = CiTypes.RAW;
			this.chks[7] = this.chk_gif; this.chk_gif.Tag = CiTypes.GIF;
			this.chks[8] = this.chk_png; this.chk_png.Tag = CiTypes.PNG;
			this.chks[9] = this.chk_mid; this.chk_mid.Tag = CiTypes.MID;
			this.chks[10] = this.chk_wav; this.chk_wav.Tag = CiTypes.WAVE;
			this.chks[11] = this.chk_aif; this.chk_aif.Tag = CiTypes.AIFF;
			this.chks[12] = this.chk_ram; this.chk_ram.Tag = CiTypes.RAM;
			this.chks[13] = this.chk_abs; this.chk_abs.Tag = CiTypes.ABS;
			this.chks[14] = this.chk_mp3; this.chk_mp3.Tag = CiTypes.MP3;
			this.chks[15] = this.chk_m3u; this.chk_m3u.Tag = CiTypes.M3U;
			this.chks[16] = this.chk_wma; this.chk_wma.Tag = CiTypes.WMA;
			this.chks[17] = this.chk_avi; this.chk_avi.Tag = CiTypes.AVI;
			this.chks[18] = this.chk_mpg; this.chk_mpg.Tag = CiTypes.MPG;
			this.chks[19] = this.chk_mov; this.chk_mov.Tag = CiTypes.MOV;
			this.chks[20] = this.chk_wmv; this.chk_wmv.Tag = CiTypes.WMV;
			this.chks[21] = this.chk_divx; this.chk_divx.Tag = CiTypes.DIVX;
			this.chks[22] = this.chk_cat; this.chk_cat.Tag = CiTypes.CAT;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed when called from Dispose(); the base class then
			// releases the form itself.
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
			this.lbl_folder = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.chk_jpg = new System.Windows.Forms.CheckBox();
			this.chk_bmp = new System.Windows.Forms.CheckBox();
			this.chk_tga = new System.Windows.Forms.CheckBox();
			this.chk_pcd = new System.Windows.Forms.CheckBox();
			this.chk_mag = new System.Windows.Forms.CheckBox();
			this.chk_q0 = new System.Windows.Forms.CheckBox();
			this.chk_raw = new System.Windows.Forms.CheckBox();
			this.chk_mid = new System.Windows.Forms.CheckBox();
			this.chk_wav = new System.Windows.Forms.CheckBox();
			this.chk_aif = new System.Windows.Forms.CheckBox();
			this.chk_ram = new System.Windows.Forms.CheckBox();
			this.chk_abs = new System.Windows.Forms.CheckBox();
			this.chk_mp3 = new System.Windows.Forms.CheckBox();
			this.chk_m3u = new System.Windows.Forms.CheckBox();
			this.chk_wma = new System.Windows.Forms.CheckBox();
			this.chk_avi = new System.Windows.Forms.CheckBox();
			this.chk_mpg = new System.Windows.Forms.CheckBox();
			this.chk_mov = new System.Windows.Forms.CheckBox();
			this.chk_wmv = new System.Windows.Forms.CheckBox();
			this.chk_cat = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btn_on = new System.Windows.Forms.Button();
			this.btn_off = new System.Windows.Forms.Button();
			this.btn_ok = new System.Windows.Forms.Button();
			this.btn_apply = new System.Windows.Forms.Button();
			this.btn_skip = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.chk_gif = new System.Windows.Forms.CheckBox();
			this.chk_png = new System.Windows.Forms.CheckBox();
			this.chk_divx = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "対象フォルダ名 :";
			// 
			// lbl_folder
			// 
			this.lbl_folder.Location = new System.Drawing.Point(104, 8);
			this.lbl_folder.Name = "lbl_folder";
			this.lbl_folder.Size = new System.Drawing.Size(392, 40);
			this.lbl_folder.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(480, 2);
			this.label2.TabIndex = 6;
			// 
			// chk_jpg
			// 
			this.chk_jpg.Location = new System.Drawing.Point(16, 56);
			this.chk_jpg.Name = "chk_jpg";
			this.chk_jpg.Size = new System.Drawing.Size(56, 24);
			this.chk_jpg.TabIndex = 7;
			this.chk_jpg.Text = "JPG";
			// 
			// chk_bmp
			// 
			this.chk_bmp.Location = new System.Drawing.Point(72, 56);
			this.chk_bmp.Name = "chk_bmp";
			this.chk_bmp.Size = new System.Drawing.Size(56, 24);
			this.chk_bmp.TabIndex = 8;
			this.chk_bmp.Text = "BMP";
			// 
			// chk_tga
			// 
			this.chk_tga.Location = new System.Drawing.Point(128, 56);
			this.chk_tga.Name = "chk_tga";
			this.chk_tga.Size = new System.Drawing.Size(56, 24);
			this.chk_tga.TabIndex = 9;
			this.chk_tga.Text = "TGA";
			// 
			// chk_pcd
			// 
			this.chk_pcd.Location = new System.Drawing.Point(184, 56);
			this.chk_pcd.Name = "chk_pcd";
			this.chk_pcd.Size = new System.Drawing.Size(56, 24);
			this.chk_pcd.TabIndex = 10;
			this.chk_pcd.Text = "PCD";
			// 
			// chk_mag
			// 
			this.chk_mag.Enabled = false;
			this.chk_mag.Location = new System.Drawing.Point(240, 56);
			this.chk_mag.Name = "chk_mag";
			this.chk_mag.Size = new System.Drawing.Size(56, 24);
			this.chk_mag.TabIndex = 11;
			this.chk_mag.Text = "MAG";
			// 
			// chk_q0
			// 
			this.chk_q0.Location = new System.Drawing.Point(296, 56);
			this.chk_q0.Name = "chk_q0";
			this.chk_q0.Size = new System.Drawing.Size(56, 24);
			this.chk_q0.TabIndex = 12;
			this.chk_q0.Text = "Q0";
			// 
			// chk_raw
			// 
			this.chk_raw.Location = new System.Drawing.Point(352, 56);
			this.chk_raw.Name = "chk_raw";
			this.chk_raw.Size = new System.Drawing.Size(56, 24);
			this.chk_raw.TabIndex = 13;
			this.chk_raw.Text = "RAW";
			// 
			// chk_mid
			// 
			this.chk_mid.Location = new System.Drawing.Point(16, 104);
			this.chk_mid.Name = "chk_mid";
			this.chk_mid.Size = new System.Drawing.Size(56, 24);
			this.chk_mid.TabIndex = 16;
			this.chk_mid.Text = "MID";
			// 
			// chk_wav
			// 
			this.chk_wav.Location = new System.Drawing.Point(72, 104);
			this.chk_wav.Name = "chk_wav";
			this.chk_wav.Size = new System.Drawing.Size(56, 24);
			this.chk_wav.TabIndex = 17;
			this.chk_wav.Text = "WAV";
			// 
			// chk_aif
			// 
			this.chk_aif.Location = new System.Drawing.Point(16, 128);
			this.chk_aif.Name = "chk_aif";
			this.chk_aif.Size = new System.Drawing.Size(56, 24);
			this.chk_aif.TabIndex = 18;
			this.chk_aif.Text = "AIF";
			// 
			// chk_ram
			// 
			this.chk_ram.Location = new System.Drawing.Point(72, 128);
			this.chk_ram.Name = "chk_ram";
			this.chk_ram.Size = new System.Drawing.Size(56, 24);
			this.chk_ram.TabIndex = 19;
			this.chk_ram.Text = "RAM";
			// 
			// chk_abs
			// 
			this.chk_abs.Location = new System.Drawing.Point(128, 128);
			this.chk_abs.Name = "chk_abs";
			this.chk_abs.Size = new System.Drawing.Size(56, 24);
			this.chk_abs.TabIndex = 20;
			this.chk_abs.Text = "ABS";
			// 
			// chk_mp3
			// 
			this.chk_mp3.Location = new System.Drawing.Point(184, 128);
			this.chk_mp3.Name = "chk_mp3";
			this.chk_mp3.Size = new System.Drawing.Size(56, 24);
			this.chk_mp3.TabIndex = 21;
			this.chk_mp3.Text = "MP3";
			// 
			// chk_m3u
			// 
			this.chk_m3u.Location = new System.Drawing.Point(240, 128);
			this.chk_m3u.Name = "chk_m3u";
			this.chk_m3u.Size = new System.Drawing.Size(56, 24);
			this.chk_m3u.TabIndex = 22;
			this.chk_m3u.Text = "M3U";
			// 
			// chk_wma
			// 
			this.chk_wma.Location = new System.Drawing.Point(296, 128);
			this.chk_wma.Name = "chk_wma";
			this.chk_wma.Size = new System.Drawing.Size(56, 24);
			this.chk_wma.TabIndex = 23;
			this.chk_wma.Text = "WMA";
			// 
			// chk_avi
			// 
			this.chk_avi.Location = new System.Drawing.Point(16, 152);
			this.chk_avi.Name = "chk_avi";
			this.chk_avi.Size = new System.Drawing.Size(56, 24);
			this.chk_avi.TabIndex = 24;
			this.chk_avi.Text = "AVI";
			// 
			// chk_mpg
			// 
			this.chk_mpg.Location = new System.Drawing.Point(72, 152);
			this.chk_mpg.Name = "chk_mpg";
			this.chk_mpg.Size = new System.Drawing.Size(56, 24);
			this.chk_mpg.TabIndex = 25;
			this.chk_mpg.Text = "MPG";
			// 
			// chk_mov
			// 
			this.chk_mov.Location = new System.Drawing.Point(128, 152);
			this.chk_mov.Name = "chk_mov";
			this.chk_mov.Size = new System.Drawing.Size(56, 24);
			this.chk_mov.TabIndex = 26;
			this.chk_mov.Text = "MOV";
			// 
			// chk_wmv
			// 
			this.chk_wmv.Location = new System.Drawing.Point(184, 152);
			this.chk_wmv.Name = "chk_wmv";
			this.chk_wmv.Size = new System.Drawing.Size(56, 24);
			this.chk_wmv.TabIndex = 27;
			this.chk_wmv.Text = "WMV";
			// 
			// chk_cat
			// 
			this.chk_cat.Location = new System.Drawing.Point(352, 152);
			this.chk_cat.Name = "chk_cat";
			this.chk_cat.Size = new System.Drawing.Size(56, 24);
			this.chk_cat.TabIndex = 29;
			this.chk_cat.Text = "CMN";
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.Location = new System.Drawing.Point(8, 184);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(480, 2);
			this.label3.TabIndex = 30;
			// 
			// btn_on
			// 
			this.btn_on.Location = new System.Drawing.Point(432, 120);
			this.btn_on.Name = "btn_on";
			this.btn_on.Size = new System.Drawing.Size(56, 24);
			this.btn_on.TabIndex = 31;
			this.btn_on.Text = "全選択";
			this.btn_on.Click += new System.EventHandler(this.btn_on_Click);
			// 
			// btn_off
			// 
			this.btn_off.Location = new System.Drawing.Point(432, 152);
			this.btn_off.Name = "btn_off";
			this.btn_off.Size = new System.Drawing.Size(56, 24);
			this.btn_off.TabIndex = 32;
			this.btn_off.Text = "全解除";
			this.btn_off.Click += new System.EventHandler(this.btn_off_Click);
			// 
			// btn_ok
			// 
			this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_ok.Location = new System.Drawing.Point(80, 200);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(88, 24);
			this.btn_ok.TabIndex = 0;
			this.btn_ok.Text = "OK";
			this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// btn_apply
			// 
			this.btn_apply.Location = new System.Drawing.Point(176, 200);
			this.btn_apply.Name = "btn_apply";
			this.btn_apply.Size = new System.Drawing.Size(120, 24);
			this.btn_apply.TabIndex = 1;
			this.btn_apply.Text = "以降すべて適用(&A)";
			this.btn_apply.Click += new System.EventHandler(this.btn_apply_Click);
			// 
			// btn_skip
			// 
			this.btn_skip.Location = new System.Drawing.Point(304, 200);
			this.btn_skip.Name = "btn_skip";
			this.btn_skip.Size = new System.Drawing.Size(88, 24);
			this.btn_skip.TabIndex = 2;
			this.btn_skip.Text = "スキップ(&S)";
			this.btn_skip.Click += new System.EventHandler(this.btn_skip_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(400, 200);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(88, 24);
			this.btn_cancel.TabIndex = 3;
			this.btn_cancel.Text = "キャンセル";
			// 
			// chk_gif
			// 
			this.chk_gif.Location = new System.Drawing.Point(408, 56);
			this.chk_gif.Name = "chk_gif";
			this.chk_gif.Size = new System.Drawing.Size(56, 24);
			this.chk_gif.TabIndex = 14;
			this.chk_gif.Text = "GIF";
			// 
			// chk_png
			// 
			this.chk_png.Location = new System.Drawing.Point(16, 80);
			this.chk_png.Name = "chk_png";
			this.chk_png.Size = new System.Drawing.Size(56, 24);
			this.chk_png.TabIndex = 15;
			this.chk_png.Text = "PNG";
			// 
			// chk_divx
			// 
			this.chk_divx.Location = new System.Drawing.Point(240, 152);
			this.chk_divx.Name = "chk_divx";
			this.chk_divx.Size = new System.Drawing.Size(56, 24);
			this.chk_divx.TabIndex = 28;
			this.chk_divx.Text = "DIVX";
			// 
			// Talnelin_F12
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(498, 231);
			this.Controls.Add(this.chk_divx);
			this.Controls.Add(this.chk_png);
			this.Controls.Add(this.chk_gif);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_skip);
			this.Controls.Add(this.btn_apply);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.btn_off);
			this.Controls.Add(this.btn_on);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.chk_cat);
			this.Controls.Add(this.chk_wmv);
			this.Controls.Add(this.chk_mov);
			this.Controls.Add(this.chk_mpg);
			this.Controls.Add(this.chk_avi);
			this.Controls.Add(this.chk_wma);
			this.Controls.Add(this.chk_m3u);
			this.Controls.Add(this.chk_mp3);
			this.Controls.Add(this.chk_abs);
			this.Controls.Add(this.chk_ram);
			this.Controls.Add(this.chk_aif);
			this.Controls.Add(this.chk_wav);
			this.Controls.Add(this.chk_mid);
			this.Controls.Add(this.chk_raw);
			this.Controls.Add(this.chk_q0);
			this.Controls.Add(this.chk_mag);
			this.Controls.Add(this.chk_pcd);
			this.Controls.Add(this.chk_tga);
			this.Controls.Add(this.chk_bmp);
			this.Controls.Add(this.chk_jpg);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbl_folder);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Talnelin_F12";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "処理ファイルタイプの選択";
			this.Load += new System.EventHandler(this.Talnelin_F12_Load);
			this.ResumeLayout(false);

		}
		#endregion
		// ---------
		private void Talnelin_F12_Load(object sender, System.EventArgs e)
		{
			string fnam;
			CiTypes typ;

			for (int i=0; i<m_files.Length; i++)
			{
				fnam = m_files[i];
				// The type comes from the file name alone. A type with no matching box simply
				// checks nothing.
				typ = CiList.isCiType(fnam);
				// MAG is skipped because its box is disabled in the designer, so it is never
				// pre-checked.
				if (typ == CiTypes.MAG) continue;
				for (int k=0; k<this.chks.Length; k++)
				{
					if ((CiTypes)this.chks[k].Tag == typ)
					{
						this.chks[k].Checked = true;
					}
				}
			}

			// The beep sounds once the boxes are pre-checked, as the dialog appears.
			CsWin32.CsBeep(MbSounds.SIMPLE);

			return;
		}
		// ---------
		private void btn_on_Click(object sender, System.EventArgs e)
		{
			for (int i=0; i<chks.Length; i++)
			{
				// Disabled boxes are left as they are, so MAG stays unchecked through select-all
				// and clear-all.
				if (chks[i].Enabled == false) continue;
				this.chks[i].Checked = true;
			}
			return;
		}
		private void btn_off_Click(object sender, System.EventArgs e)
		{
			for (int i=0; i<chks.Length; i++)
			{
				if (chks[i].Enabled == false) continue;
				this.chks[i].Checked = false;
			}
			return;
		}
		/// <summary>
		/// btn_ok carries DialogResult.OK from the designer, so the form closes after this handler
		/// in both branches. With nothing checked the caller sees result 0 and a null TypeList, the
		/// same as skip.
		/// </summary>
		private void btn_ok_Click(object sender, System.EventArgs e)
		{
			m_typeList = _get_typeList();
			if (m_typeList == null)
			{
				m_result = 0;
				return;
			}
			m_result = 1;
			return;
		}

		/// <summary>
		/// This button has no designer DialogResult, so it sets one itself. Nothing checked returns
		/// -1 with Cancel.
		/// </summary>
		private void btn_apply_Click(object sender, System.EventArgs e)
		{
			m_typeList = _get_typeList();
			if (m_typeList == null)
			{
				this.m_result = -1;
				this.DialogResult = DialogResult.Cancel;
				return;
			}
			this.m_result = 2;
			this.DialogResult = DialogResult.OK;
			return;
		}
		/// <summary>
		/// TypeList is not touched here, so it keeps whatever an earlier call left, normally null.
		/// </summary>
		private void btn_skip_Click(object sender, System.EventArgs e)
		{
			this.m_result = 0;
			this.DialogResult = DialogResult.OK;
			return;
		}
		/// <summary>
		/// Collects the Tag of every checked box in chks order and returns null when none is
		/// checked. For example, if only MP3 and JPG are checked, the result is {JPG, MP3}, because
		/// JPG sits at index 0 and MP3 at index 14.
		/// </summary>
		private CiTypes[] _get_typeList()
		{
			ArrayList alst = new ArrayList();

			for (int i=0; i<chks.Length; i++)
			{
				if (chks[i].Checked == false) continue;
				alst.Add(this.chks[i].Tag);
			}
			if (alst.Count == 0)
			{
				return null;
			}
			// The untyped ArrayList is copied into a typed array so callers get CiTypes values
			// directly.
			CiTypes[] rettyps = new CiTypes[alst.Count];
			for (int j=0; j<alst.Count; j++)
			{
				rettyps[j] = (CiTypes)alst[j];
			}
			alst.Clear();

			return rettyps;
		}

	}
}
