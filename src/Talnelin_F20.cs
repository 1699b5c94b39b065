/*
 * A settings dialog edits slide-show options, a gamma value and the internal audio and video
 * player flags. The caller fills SlideParam, the player flags, CiList, the two selection indices
 * and MarkPlane before showing the form, and reads the results back through the getters. The Load
 * handler copies these values into the three tab pages, and the change handlers keep dependent
 * panels enabled or disabled to match. The gamma trackbar writes straight into m_slParam each time
 * it moves. The Find button asks the CiList for a maximum image size and puts it in the size
 * combos.
 */
namespace Talnelin
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Zalmevio;

	public partial class Talnelin_F20 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl_config;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.GroupBox grp_mode;
		private System.Windows.Forms.RadioButton rdo_mode0;
		private System.Windows.Forms.RadioButton rdo_mode1;
		private System.Windows.Forms.GroupBox grp_automode;
		private System.Windows.Forms.CheckBox chk_loop;
		private System.Windows.Forms.CheckBox chk_cursor;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_holdmsec;
		private System.Windows.Forms.GroupBox grp_mkmode;
		private System.Windows.Forms.RadioButton rdo_mkmode2;
		private System.Windows.Forms.RadioButton rdo_mkmode0;
		private System.Windows.Forms.RadioButton rdo_mkmode1;
		private System.Windows.Forms.GroupBox grp_zoom;
		private System.Windows.Forms.RadioButton rdo_zoom1;
		private System.Windows.Forms.RadioButton rdo_zoom0;
		private System.Windows.Forms.CheckBox chk_center;
		private System.Windows.Forms.CheckBox chk_clear;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox chk_slscuse;
		private System.Windows.Forms.Panel pnl_slscuse;
		private System.Windows.Forms.TextBox txt_slscwidth;
		private System.Windows.Forms.TextBox txt_slscheight;
		private System.Windows.Forms.TextBox txt_slscbpp;
		private System.Windows.Forms.TextBox txt_slscfreq;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.Button btn_cancel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cmb_width;
		private System.Windows.Forms.ComboBox cmb_height;
		private System.Windows.Forms.Button btn_find;
		private System.Windows.Forms.GroupBox grp_win;
		private System.Windows.Forms.RadioButton rdo_win0;
		private System.Windows.Forms.RadioButton rdo_win1;
		/// <summary>
		/// Working copy of the slide settings; Load reads it, and the gamma handlers write
		/// SlideGamma back into it.
		/// </summary>
		private SlideParamStruct m_slParam;
		private System.Windows.Forms.Panel pnl_win1;

		/// <summary>
		/// Player flags: only the value 1 checks the matching "internal player" box in Load; any
		/// other value leaves it unchecked.
		/// </summary>
		private int m_audplayer = 0;
		private int m_vdoplayer = 0;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button btn_reset;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label lbl_gamma;
		private System.Windows.Forms.TrackBar trackbar_gamma;
		private System.Windows.Forms.GroupBox grp_gamma;
		private System.Windows.Forms.GroupBox grp_effect;
		private System.Windows.Forms.RadioButton rdo_effect5;
		private System.Windows.Forms.RadioButton rdo_effect4;
		private System.Windows.Forms.RadioButton rdo_effect3;
		private System.Windows.Forms.RadioButton rdo_effect2;
		private System.Windows.Forms.RadioButton rdo_effect1;
		private System.Windows.Forms.RadioButton rdo_effect0;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.CheckBox chk_internalaud;
		private System.Windows.Forms.CheckBox chk_internalvdo;

		/// <summary>
		/// Set by the caller and passed unchanged to isMaxOrgSize by btn_find_Click; a null list
		/// makes that button do nothing.
		/// </summary>
		private CiList m_cilist = null;
		private int m_selindexLeft = -1;
		private int m_selindexRight = -1;
		private int m_markPlane = 0;

		public Talnelin_F20()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Both size combos and all five numeric text boxes share a filter that accepts only
			// digits and backspace.
			cmb_width.KeyPress += new KeyPressEventHandler(cmb_KeyPress_check);
			cmb_height.KeyPress += new KeyPressEventHandler(cmb_KeyPress_check);

			txt_holdmsec.KeyPress += new KeyPressEventHandler(txt_KeyPress_check);
			txt_slscwidth.KeyPress += new KeyPressEventHandler(txt_KeyPress_check);
			txt_slscheight.KeyPress += new KeyPressEventHandler(txt_KeyPress_check);
			txt_slscbpp.KeyPress += new KeyPressEventHandler(txt_KeyPress_check);
			txt_slscfreq.KeyPress += new KeyPressEventHandler(txt_KeyPress_check);
			// Mono centres a dialog over its parent without keeping it inside the screen's working area
			this.Shown += delegate { Rectangle wa = Screen.FromControl(this).WorkingArea; this.Location = new Point(Math.Max(wa.Left, Math.Min(this.Left, wa.Right - this.Width)), Math.Max(wa.Top, Math.Min(this.Top, wa.Bottom - this.Height))); };

			// Subscribed after InitializeComponent, so the designer's trackbar setup does not fire
			// it, but the assignment in Load does.
			trackbar_gamma.ValueChanged += new EventHandler(trackbar_gamma_ValueChanged);
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl_config = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.grp_win = new System.Windows.Forms.GroupBox();
			this.pnl_win1 = new System.Windows.Forms.Panel();
			this.cmb_width = new System.Windows.Forms.ComboBox();
			this.cmb_height = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.btn_find = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.rdo_win1 = new System.Windows.Forms.RadioButton();
			this.rdo_win0 = new System.Windows.Forms.RadioButton();
			this.pnl_slscuse = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.txt_slscfreq = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txt_slscbpp = new System.Windows.Forms.TextBox();
			this.txt_slscheight = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_slscwidth = new System.Windows.Forms.TextBox();
			this.chk_slscuse = new System.Windows.Forms.CheckBox();
			this.chk_clear = new System.Windows.Forms.CheckBox();
			this.chk_center = new System.Windows.Forms.CheckBox();
			this.grp_zoom = new System.Windows.Forms.GroupBox();
			this.rdo_zoom1 = new System.Windows.Forms.RadioButton();
			this.rdo_zoom0 = new System.Windows.Forms.RadioButton();
			this.grp_mkmode = new System.Windows.Forms.GroupBox();
			this.rdo_mkmode1 = new System.Windows.Forms.RadioButton();
			this.rdo_mkmode2 = new System.Windows.Forms.RadioButton();
			this.rdo_mkmode0 = new System.Windows.Forms.RadioButton();
			this.grp_automode = new System.Windows.Forms.GroupBox();
			this.txt_holdmsec = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chk_cursor = new System.Windows.Forms.CheckBox();
			this.chk_loop = new System.Windows.Forms.CheckBox();
			this.grp_mode = new System.Windows.Forms.GroupBox();
			this.rdo_mode1 = new System.Windows.Forms.RadioButton();
			this.rdo_mode0 = new System.Windows.Forms.RadioButton();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.grp_gamma = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.btn_reset = new System.Windows.Forms.Button();
			this.trackbar_gamma = new System.Windows.Forms.TrackBar();
			this.lbl_gamma = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.grp_effect = new System.Windows.Forms.GroupBox();
			this.rdo_effect5 = new System.Windows.Forms.RadioButton();
			this.rdo_effect4 = new System.Windows.Forms.RadioButton();
			this.rdo_effect3 = new System.Windows.Forms.RadioButton();
			this.rdo_effect2 = new System.Windows.Forms.RadioButton();
			this.rdo_effect1 = new System.Windows.Forms.RadioButton();
			this.rdo_effect0 = new System.Windows.Forms.RadioButton();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.chk_internalaud = new System.Windows.Forms.CheckBox();
			this.btn_ok = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.chk_internalvdo = new System.Windows.Forms.CheckBox();
			this.tabControl_config.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.grp_win.SuspendLayout();
			this.pnl_win1.SuspendLayout();
			this.pnl_slscuse.SuspendLayout();
			this.grp_zoom.SuspendLayout();
			this.grp_mkmode.SuspendLayout();
			this.grp_automode.SuspendLayout();
			this.grp_mode.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.grp_gamma.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackbar_gamma)).BeginInit();
			this.grp_effect.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl_config
			// 
			this.tabControl_config.Controls.Add(this.tabPage1);
			this.tabControl_config.Controls.Add(this.tabPage2);
			this.tabControl_config.Controls.Add(this.tabPage3);
			this.tabControl_config.HotTrack = true;
			this.tabControl_config.Location = new System.Drawing.Point(8, 8);
			this.tabControl_config.Name = "tabControl_config";
			this.tabControl_config.SelectedIndex = 0;
			this.tabControl_config.Size = new System.Drawing.Size(488, 336);
			this.tabControl_config.TabIndex = 2;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.grp_win);
			this.tabPage1.Controls.Add(this.pnl_slscuse);
			this.tabPage1.Controls.Add(this.chk_slscuse);
			this.tabPage1.Controls.Add(this.chk_clear);
			this.tabPage1.Controls.Add(this.chk_center);
			this.tabPage1.Controls.Add(this.grp_zoom);
			this.tabPage1.Controls.Add(this.grp_mkmode);
			this.tabPage1.Controls.Add(this.grp_automode);
			this.tabPage1.Controls.Add(this.grp_mode);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(480, 310);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "スライド";
			// 
			// grp_win
			// 
			this.grp_win.Controls.Add(this.pnl_win1);
			this.grp_win.Controls.Add(this.rdo_win1);
			this.grp_win.Controls.Add(this.rdo_win0);
			this.grp_win.Location = new System.Drawing.Point(336, 8);
			this.grp_win.Name = "grp_win";
			this.grp_win.Size = new System.Drawing.Size(136, 208);
			this.grp_win.TabIndex = 4;
			this.grp_win.TabStop = false;
			this.grp_win.Text = "表示モード";
			// 
			// pnl_win1
			// 
			this.pnl_win1.Controls.Add(this.cmb_width);
			this.pnl_win1.Controls.Add(this.cmb_height);
			this.pnl_win1.Controls.Add(this.label6);
			this.pnl_win1.Controls.Add(this.btn_find);
			this.pnl_win1.Controls.Add(this.label5);
			this.pnl_win1.Location = new System.Drawing.Point(32, 64);
			this.pnl_win1.Name = "pnl_win1";
			this.pnl_win1.Size = new System.Drawing.Size(96, 136);
			this.pnl_win1.TabIndex = 2;
			// 
			// cmb_width
			// 
			this.cmb_width.Items.AddRange(new object[] {
														   "240",
														   "320",
														   "400",
														   "480",
														   "500",
														   "512",
														   "600",
														   "640",
														   "700",
														   "768",
														   "800",
														   "900",
														   "1000",
														   "1024",
														   "1150",
														   "1280"});
			this.cmb_width.Location = new System.Drawing.Point(0, 24);
			this.cmb_width.MaxLength = 4;
			this.cmb_width.Name = "cmb_width";
			this.cmb_width.Size = new System.Drawing.Size(76, 21);
			this.cmb_width.TabIndex = 1;
			// 
			// cmb_height
			// 
			this.cmb_height.Items.AddRange(new object[] {
															"240",
															"320",
															"400",
															"480",
															"500",
															"512",
															"600",
															"640",
															"700",
															"768",
															"800",
															"900",
															"1000",
															"1024",
															"1150",
															"1280"});
			this.cmb_height.Location = new System.Drawing.Point(0, 72);
			this.cmb_height.MaxLength = 4;
			this.cmb_height.Name = "cmb_height";
			this.cmb_height.Size = new System.Drawing.Size(76, 21);
			this.cmb_height.TabIndex = 3;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(0, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 24);
			this.label6.TabIndex = 2;
			this.label6.Text = "縦サイズ";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btn_find
			// 
			this.btn_find.Location = new System.Drawing.Point(0, 104);
			this.btn_find.Name = "btn_find";
			this.btn_find.Size = new System.Drawing.Size(88, 24);
			this.btn_find.TabIndex = 4;
			this.btn_find.Text = "最大値検索";
			this.btn_find.Click += new System.EventHandler(this.btn_find_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 24);
			this.label5.TabIndex = 0;
			this.label5.Text = "横サイズ";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rdo_win1
			// 
			this.rdo_win1.Location = new System.Drawing.Point(16, 40);
			this.rdo_win1.Name = "rdo_win1";
			this.rdo_win1.Size = new System.Drawing.Size(96, 24);
			this.rdo_win1.TabIndex = 1;
			this.rdo_win1.Text = "サイズ指定";
			this.rdo_win1.CheckedChanged += new System.EventHandler(this.rdo_win1_CheckedChanged);
			// 
			// rdo_win0
			// 
			this.rdo_win0.Location = new System.Drawing.Point(16, 16);
			this.rdo_win0.Name = "rdo_win0";
			this.rdo_win0.Size = new System.Drawing.Size(96, 24);
			this.rdo_win0.TabIndex = 0;
			this.rdo_win0.Text = "全画面";
			this.rdo_win0.CheckedChanged += new System.EventHandler(this.rdo_win0_CheckedChanged);
			// 
			// pnl_slscuse
			// 
			this.pnl_slscuse.Controls.Add(this.label4);
			this.pnl_slscuse.Controls.Add(this.txt_slscfreq);
			this.pnl_slscuse.Controls.Add(this.label3);
			this.pnl_slscuse.Controls.Add(this.txt_slscbpp);
			this.pnl_slscuse.Controls.Add(this.txt_slscheight);
			this.pnl_slscuse.Controls.Add(this.label2);
			this.pnl_slscuse.Controls.Add(this.txt_slscwidth);
			this.pnl_slscuse.Location = new System.Drawing.Point(192, 272);
			this.pnl_slscuse.Name = "pnl_slscuse";
			this.pnl_slscuse.Size = new System.Drawing.Size(232, 24);
			this.pnl_slscuse.TabIndex = 8;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(204, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 24);
			this.label4.TabIndex = 6;
			this.label4.Text = "Hz";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_slscfreq
			// 
			this.txt_slscfreq.Location = new System.Drawing.Point(168, 0);
			this.txt_slscfreq.MaxLength = 3;
			this.txt_slscfreq.Name = "txt_slscfreq";
			this.txt_slscfreq.Size = new System.Drawing.Size(32, 20);
			this.txt_slscfreq.TabIndex = 5;
			this.txt_slscfreq.Text = "";
			this.txt_slscfreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(138, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(28, 24);
			this.label3.TabIndex = 4;
			this.label3.Text = "bpp";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_slscbpp
			// 
			this.txt_slscbpp.Location = new System.Drawing.Point(108, 0);
			this.txt_slscbpp.MaxLength = 2;
			this.txt_slscbpp.Name = "txt_slscbpp";
			this.txt_slscbpp.Size = new System.Drawing.Size(26, 20);
			this.txt_slscbpp.TabIndex = 3;
			this.txt_slscbpp.Text = "";
			this.txt_slscbpp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// txt_slscheight
			// 
			this.txt_slscheight.Location = new System.Drawing.Point(56, 0);
			this.txt_slscheight.MaxLength = 4;
			this.txt_slscheight.Name = "txt_slscheight";
			this.txt_slscheight.Size = new System.Drawing.Size(40, 20);
			this.txt_slscheight.TabIndex = 2;
			this.txt_slscheight.Text = "";
			this.txt_slscheight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(40, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(16, 24);
			this.label2.TabIndex = 1;
			this.label2.Text = "×";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_slscwidth
			// 
			this.txt_slscwidth.Location = new System.Drawing.Point(0, 0);
			this.txt_slscwidth.MaxLength = 4;
			this.txt_slscwidth.Name = "txt_slscwidth";
			this.txt_slscwidth.Size = new System.Drawing.Size(40, 20);
			this.txt_slscwidth.TabIndex = 0;
			this.txt_slscwidth.Text = "";
			this.txt_slscwidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chk_slscuse
			// 
			this.chk_slscuse.Location = new System.Drawing.Point(8, 272);
			this.chk_slscuse.Name = "chk_slscuse";
			this.chk_slscuse.Size = new System.Drawing.Size(176, 24);
			this.chk_slscuse.TabIndex = 7;
			this.chk_slscuse.Text = "全画面モードの解像度指定";
			this.chk_slscuse.CheckedChanged += new System.EventHandler(this.chk_slscuse_CheckedChanged);
			// 
			// chk_clear
			// 
			this.chk_clear.Location = new System.Drawing.Point(8, 248);
			this.chk_clear.Name = "chk_clear";
			this.chk_clear.Size = new System.Drawing.Size(216, 24);
			this.chk_clear.TabIndex = 6;
			this.chk_clear.Text = "描画時に直前の画像をクリアする";
			// 
			// chk_center
			// 
			this.chk_center.Location = new System.Drawing.Point(8, 224);
			this.chk_center.Name = "chk_center";
			this.chk_center.Size = new System.Drawing.Size(216, 24);
			this.chk_center.TabIndex = 5;
			this.chk_center.Text = "スクリーンの中央に表示する";
			// 
			// grp_zoom
			// 
			this.grp_zoom.Controls.Add(this.rdo_zoom1);
			this.grp_zoom.Controls.Add(this.rdo_zoom0);
			this.grp_zoom.Location = new System.Drawing.Point(8, 168);
			this.grp_zoom.Name = "grp_zoom";
			this.grp_zoom.Size = new System.Drawing.Size(320, 48);
			this.grp_zoom.TabIndex = 3;
			this.grp_zoom.TabStop = false;
			this.grp_zoom.Text = "画像サイズがスクリーンサイズを超える場合";
			// 
			// rdo_zoom1
			// 
			this.rdo_zoom1.Location = new System.Drawing.Point(160, 16);
			this.rdo_zoom1.Name = "rdo_zoom1";
			this.rdo_zoom1.Size = new System.Drawing.Size(88, 24);
			this.rdo_zoom1.TabIndex = 1;
			this.rdo_zoom1.Tag = "1";
			this.rdo_zoom1.Text = "縮小表示";
			// 
			// rdo_zoom0
			// 
			this.rdo_zoom0.Location = new System.Drawing.Point(16, 16);
			this.rdo_zoom0.Name = "rdo_zoom0";
			this.rdo_zoom0.TabIndex = 0;
			this.rdo_zoom0.Tag = "0";
			this.rdo_zoom0.Text = "そのまま表示";
			// 
			// grp_mkmode
			// 
			this.grp_mkmode.Controls.Add(this.rdo_mkmode1);
			this.grp_mkmode.Controls.Add(this.rdo_mkmode2);
			this.grp_mkmode.Controls.Add(this.rdo_mkmode0);
			this.grp_mkmode.Location = new System.Drawing.Point(8, 88);
			this.grp_mkmode.Name = "grp_mkmode";
			this.grp_mkmode.Size = new System.Drawing.Size(320, 72);
			this.grp_mkmode.TabIndex = 2;
			this.grp_mkmode.TabStop = false;
			this.grp_mkmode.Text = "マーク項目のスライド属性";
			// 
			// rdo_mkmode1
			// 
			this.rdo_mkmode1.Location = new System.Drawing.Point(160, 16);
			this.rdo_mkmode1.Name = "rdo_mkmode1";
			this.rdo_mkmode1.Size = new System.Drawing.Size(144, 24);
			this.rdo_mkmode1.TabIndex = 1;
			this.rdo_mkmode1.Tag = "1";
			this.rdo_mkmode1.Text = "マーク項目のみを対象";
			// 
			// rdo_mkmode2
			// 
			this.rdo_mkmode2.Location = new System.Drawing.Point(16, 38);
			this.rdo_mkmode2.Name = "rdo_mkmode2";
			this.rdo_mkmode2.Size = new System.Drawing.Size(136, 24);
			this.rdo_mkmode2.TabIndex = 2;
			this.rdo_mkmode2.Tag = "2";
			this.rdo_mkmode2.Text = "マーク項目を非対象";
			// 
			// rdo_mkmode0
			// 
			this.rdo_mkmode0.Location = new System.Drawing.Point(16, 16);
			this.rdo_mkmode0.Name = "rdo_mkmode0";
			this.rdo_mkmode0.Size = new System.Drawing.Size(136, 24);
			this.rdo_mkmode0.TabIndex = 0;
			this.rdo_mkmode0.Tag = "0";
			this.rdo_mkmode0.Text = "マーク項目を無視";
			// 
			// grp_automode
			// 
			this.grp_automode.Controls.Add(this.txt_holdmsec);
			this.grp_automode.Controls.Add(this.label1);
			this.grp_automode.Controls.Add(this.chk_cursor);
			this.grp_automode.Controls.Add(this.chk_loop);
			this.grp_automode.Location = new System.Drawing.Point(128, 8);
			this.grp_automode.Name = "grp_automode";
			this.grp_automode.Size = new System.Drawing.Size(200, 72);
			this.grp_automode.TabIndex = 1;
			this.grp_automode.TabStop = false;
			this.grp_automode.Text = "自動モードの設定";
			// 
			// txt_holdmsec
			// 
			this.txt_holdmsec.Location = new System.Drawing.Point(132, 40);
			this.txt_holdmsec.MaxLength = 7;
			this.txt_holdmsec.Name = "txt_holdmsec";
			this.txt_holdmsec.Size = new System.Drawing.Size(54, 20);
			this.txt_holdmsec.TabIndex = 3;
			this.txt_holdmsec.Text = "";
			this.txt_holdmsec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 24);
			this.label1.TabIndex = 2;
			this.label1.Text = "ホールド時間(msec)";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chk_cursor
			// 
			this.chk_cursor.Location = new System.Drawing.Point(88, 16);
			this.chk_cursor.Name = "chk_cursor";
			this.chk_cursor.Size = new System.Drawing.Size(96, 24);
			this.chk_cursor.TabIndex = 1;
			this.chk_cursor.Text = "カーソル消去";
			// 
			// chk_loop
			// 
			this.chk_loop.Location = new System.Drawing.Point(16, 16);
			this.chk_loop.Name = "chk_loop";
			this.chk_loop.Size = new System.Drawing.Size(64, 24);
			this.chk_loop.TabIndex = 0;
			this.chk_loop.Text = "ループ";
			// 
			// grp_mode
			// 
			this.grp_mode.Controls.Add(this.rdo_mode1);
			this.grp_mode.Controls.Add(this.rdo_mode0);
			this.grp_mode.Location = new System.Drawing.Point(8, 8);
			this.grp_mode.Name = "grp_mode";
			this.grp_mode.Size = new System.Drawing.Size(112, 72);
			this.grp_mode.TabIndex = 0;
			this.grp_mode.TabStop = false;
			this.grp_mode.Text = "モード設定";
			// 
			// rdo_mode1
			// 
			this.rdo_mode1.Location = new System.Drawing.Point(16, 38);
			this.rdo_mode1.Name = "rdo_mode1";
			this.rdo_mode1.Size = new System.Drawing.Size(88, 24);
			this.rdo_mode1.TabIndex = 1;
			this.rdo_mode1.Tag = "1";
			this.rdo_mode1.Text = "自動モード";
			this.rdo_mode1.CheckedChanged += new System.EventHandler(this.rdo_mode1_CheckedChanged);
			// 
			// rdo_mode0
			// 
			this.rdo_mode0.Location = new System.Drawing.Point(16, 16);
			this.rdo_mode0.Name = "rdo_mode0";
			this.rdo_mode0.Size = new System.Drawing.Size(88, 24);
			this.rdo_mode0.TabIndex = 0;
			this.rdo_mode0.Tag = "0";
			this.rdo_mode0.Text = "手動モード";
			this.rdo_mode0.CheckedChanged += new System.EventHandler(this.rdo_mode0_CheckedChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.grp_gamma);
			this.tabPage2.Controls.Add(this.grp_effect);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(480, 310);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "エフェクト";
			// 
			// grp_gamma
			// 
			this.grp_gamma.Controls.Add(this.label10);
			this.grp_gamma.Controls.Add(this.label9);
			this.grp_gamma.Controls.Add(this.btn_reset);
			this.grp_gamma.Controls.Add(this.trackbar_gamma);
			this.grp_gamma.Controls.Add(this.lbl_gamma);
			this.grp_gamma.Controls.Add(this.label7);
			this.grp_gamma.Location = new System.Drawing.Point(200, 8);
			this.grp_gamma.Name = "grp_gamma";
			this.grp_gamma.Size = new System.Drawing.Size(216, 144);
			this.grp_gamma.TabIndex = 1;
			this.grp_gamma.TabStop = false;
			this.grp_gamma.Text = "ガンマ補正";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(176, 100);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(32, 32);
			this.label10.TabIndex = 5;
			this.label10.Text = "5.0　暗く";
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(12, 100);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 32);
			this.label9.TabIndex = 4;
			this.label9.Text = "0.2　明るく";
			// 
			// btn_reset
			// 
			this.btn_reset.Location = new System.Drawing.Point(72, 100);
			this.btn_reset.Name = "btn_reset";
			this.btn_reset.Size = new System.Drawing.Size(75, 24);
			this.btn_reset.TabIndex = 3;
			this.btn_reset.Text = "リセット";
			this.btn_reset.Click += new System.EventHandler(this.btn_reset_Click);
			// 
			// trackbar_gamma
			// 
			this.trackbar_gamma.LargeChange = 4;
			this.trackbar_gamma.Location = new System.Drawing.Point(8, 56);
			this.trackbar_gamma.Maximum = 80;
			this.trackbar_gamma.Minimum = -80;
			this.trackbar_gamma.Name = "trackbar_gamma";
			this.trackbar_gamma.Size = new System.Drawing.Size(200, 42);
			this.trackbar_gamma.TabIndex = 2;
			this.trackbar_gamma.TickFrequency = 8;
			// 
			// lbl_gamma
			// 
			this.lbl_gamma.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbl_gamma.Location = new System.Drawing.Point(80, 24);
			this.lbl_gamma.Name = "lbl_gamma";
			this.lbl_gamma.Size = new System.Drawing.Size(112, 24);
			this.lbl_gamma.TabIndex = 1;
			this.lbl_gamma.Text = "1.0";
			this.lbl_gamma.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(56, 24);
			this.label7.TabIndex = 0;
			this.label7.Text = "ガンマ値";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grp_effect
			// 
			this.grp_effect.Controls.Add(this.rdo_effect5);
			this.grp_effect.Controls.Add(this.rdo_effect4);
			this.grp_effect.Controls.Add(this.rdo_effect3);
			this.grp_effect.Controls.Add(this.rdo_effect2);
			this.grp_effect.Controls.Add(this.rdo_effect1);
			this.grp_effect.Controls.Add(this.rdo_effect0);
			this.grp_effect.Location = new System.Drawing.Point(8, 8);
			this.grp_effect.Name = "grp_effect";
			this.grp_effect.Size = new System.Drawing.Size(184, 168);
			this.grp_effect.TabIndex = 0;
			this.grp_effect.TabStop = false;
			this.grp_effect.Text = "スライドエフェクト";
			// 
			// rdo_effect5
			// 
			this.rdo_effect5.Location = new System.Drawing.Point(16, 136);
			this.rdo_effect5.Name = "rdo_effect5";
			this.rdo_effect5.Size = new System.Drawing.Size(160, 24);
			this.rdo_effect5.TabIndex = 5;
			this.rdo_effect5.Text = "モザイク";
			// 
			// rdo_effect4
			// 
			this.rdo_effect4.Location = new System.Drawing.Point(16, 112);
			this.rdo_effect4.Name = "rdo_effect4";
			this.rdo_effect4.Size = new System.Drawing.Size(160, 24);
			this.rdo_effect4.TabIndex = 4;
			this.rdo_effect4.Text = "フェードイン/フェードアウト";
			// 
			// rdo_effect3
			// 
			this.rdo_effect3.Location = new System.Drawing.Point(16, 88);
			this.rdo_effect3.Name = "rdo_effect3";
			this.rdo_effect3.Size = new System.Drawing.Size(160, 24);
			this.rdo_effect3.TabIndex = 3;
			this.rdo_effect3.Text = "フェードアウト";
			// 
			// rdo_effect2
			// 
			this.rdo_effect2.Location = new System.Drawing.Point(16, 64);
			this.rdo_effect2.Name = "rdo_effect2";
			this.rdo_effect2.Size = new System.Drawing.Size(160, 24);
			this.rdo_effect2.TabIndex = 2;
			this.rdo_effect2.Text = "フェードイン";
			// 
			// rdo_effect1
			// 
			this.rdo_effect1.Location = new System.Drawing.Point(16, 40);
			this.rdo_effect1.Name = "rdo_effect1";
			this.rdo_effect1.Size = new System.Drawing.Size(160, 24);
			this.rdo_effect1.TabIndex = 1;
			this.rdo_effect1.Text = "オーバーラップ表示";
			// 
			// rdo_effect0
			// 
			this.rdo_effect0.Location = new System.Drawing.Point(16, 16);
			this.rdo_effect0.Name = "rdo_effect0";
			this.rdo_effect0.Size = new System.Drawing.Size(160, 24);
			this.rdo_effect0.TabIndex = 0;
			this.rdo_effect0.Text = "使用しない";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.chk_internalvdo);
			this.tabPage3.Controls.Add(this.chk_internalaud);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(480, 310);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "プレイヤー";
			// 
			// chk_internalaud
			// 
			this.chk_internalaud.Location = new System.Drawing.Point(8, 8);
			this.chk_internalaud.Name = "chk_internalaud";
			this.chk_internalaud.Size = new System.Drawing.Size(344, 24);
			this.chk_internalaud.TabIndex = 0;
			this.chk_internalaud.Text = "Audioファイルの再生に内蔵プレイヤーを使用する";
			// 
			// btn_ok
			// 
			this.btn_ok.Location = new System.Drawing.Point(328, 352);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(80, 24);
			this.btn_ok.TabIndex = 0;
			this.btn_ok.Text = "OK";
			this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(416, 352);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(80, 24);
			this.btn_cancel.TabIndex = 1;
			this.btn_cancel.Text = "キャンセル";
			// 
			// chk_internalvdo
			// 
			this.chk_internalvdo.Location = new System.Drawing.Point(8, 32);
			this.chk_internalvdo.Name = "chk_internalvdo";
			this.chk_internalvdo.Size = new System.Drawing.Size(344, 24);
			this.chk_internalvdo.TabIndex = 1;
			this.chk_internalvdo.Text = "Videoファイルの再生に内蔵プレイヤーを使用する";
			// 
			// Talnelin_F20
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(506, 383);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.tabControl_config);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Talnelin_F20";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "環境設定";
			this.Load += new System.EventHandler(this.Talnelin_F20_Load);
			this.tabControl_config.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.grp_win.ResumeLayout(false);
			this.pnl_win1.ResumeLayout(false);
			this.pnl_slscuse.ResumeLayout(false);
			this.grp_zoom.ResumeLayout(false);
			this.grp_mkmode.ResumeLayout(false);
			this.grp_automode.ResumeLayout(false);
			this.grp_mode.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.grp_gamma.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackbar_gamma)).EndInit();
			this.grp_effect.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public SlideParamStruct SlideParam
		{
			get
			{
				return m_slParam;
			}
			set
			{
				m_slParam = value;
			}
		}

		public int InternalAudioPlayer
		{
			get
			{
				return m_audplayer;
			}
			set
			{
				m_audplayer = value;
			}
		}

		public int InternalVideoPlayer
		{
			get
			{
				return m_vdoplayer;
			}
			set
			{
				m_vdoplayer = value;
			}
		}

		public CiList CiList
		{
			set
			{
				m_cilist = value;
			}
		}

		public int SelectedIndex
		{
			get
			{
				return tabControl_config.SelectedIndex;
			}
			set
			{
				// Only 0 to 2, the three tab pages, are accepted; any other value is ignored and
				// the current tab stays selected.
				if ((value >= 0)&&(value <= 2))
				{
					tabControl_config.SelectedIndex = value;
				}
			}
		}

		public int SelectedLeftIndex
		{
			set	{ m_selindexLeft = value; }
		}

		public int SelectedRightIndex
		{
			set	{ m_selindexRight = value; }
		}

		public int MarkPlane
		{
			set { m_markPlane = value; }
		}

		private void Talnelin_F20_Load(object sender, System.EventArgs e)
		{
			//
			// スライド項目
			//
			if (m_slParam.SlideAuto == 0)
			{
				// SlideAuto 0 means manual mode; any other value selects auto mode and enables its
				// settings group.
				rdo_mode0.Checked	= true;
				grp_automode.Enabled = false;
			}
			else
			{
				rdo_mode1.Checked = true;
				grp_automode.Enabled = true;
			}

			// The checkboxes start unchecked, so only an exact 1 turns them on.
			if (m_slParam.SlideLoop == 1)
			{
				chk_loop.Checked	= true;
			}

			if (m_slParam.SlideCursor == 1)
			{
				chk_cursor.Checked	= true;
			}

			txt_holdmsec.Text = m_slParam.SlideHoldmsec.ToString();

			// Mark mode, zoom and effect values outside their listed cases leave no radio button
			// in that group checked.
			if (m_slParam.SlideMarkmode == 0)
			{
				rdo_mkmode0.Checked = true;
			}
			else if (m_slParam.SlideMarkmode == 1)
			{
				rdo_mkmode1.Checked = true;
			}
			else if (m_slParam.SlideMarkmode == 2)
			{
				rdo_mkmode2.Checked = true;
			}

			if (m_slParam.SlideZoom == 0)
			{
				rdo_zoom0.Checked	= true;
			}
			else if (m_slParam.SlideZoom == 1)
			{
				rdo_zoom1.Checked	= true;
			}

			if (m_slParam.SlideCenter == 1)
			{
				chk_center.Checked	= true;
			}

			if (m_slParam.SlideClear == 1)
			{
				chk_clear.Checked	= true;
			}

			// The "####" format prints zero as an empty string, so an unset size leaves the combo
			// blank rather than showing "0".
			cmb_width.Text	= m_slParam.SlideWinsize.Width.ToString("####");
			cmb_height.Text	= m_slParam.SlideWinsize.Height.ToString("####");

			// A zero width or height means full-screen mode, and the fixed-size panel is disabled.
			if ((m_slParam.SlideWinsize.Width == 0)||(m_slParam.SlideWinsize.Height == 0))
			{
				rdo_win0.Checked			= true;
				pnl_win1.Enabled = false;
			}
			else
			{
				rdo_win1.Checked			= true;
				pnl_win1.Enabled = true;
			}

			txt_slscwidth.Text	= m_slParam.SlScreenChangeWidth.ToString("####");
			txt_slscheight.Text	= m_slParam.SlScreenChangeHeight.ToString("####");
			txt_slscbpp.Text	= m_slParam.SlScreenChangeBpp.ToString("##");
			txt_slscfreq.Text	= m_slParam.SlScreenChangeFreq.ToString("###");

			if (m_slParam.SlScreenChangeUse == 1)
			{
				chk_slscuse.Checked	= true;
				pnl_slscuse.Enabled = true;
			}
			else
			{
				pnl_slscuse.Enabled = false;
			}

			if (m_slParam.SlideEffect == 0)
			{
				rdo_effect0.Checked	= true;
			}
			else if (m_slParam.SlideEffect == 1)
			{
				rdo_effect1.Checked	= true;
			}
			else if (m_slParam.SlideEffect == 2)
			{
				rdo_effect2.Checked	= true;
			}
			else if (m_slParam.SlideEffect == 3)
			{
				rdo_effect3.Checked	= true;
			}
			else if (m_slParam.SlideEffect == 4)
			{
				rdo_effect4.Checked	= true;
			}
			else if (m_slParam.SlideEffect == 5)
			{
				rdo_effect5.Checked = true;
			}
		
			//
			// エフェクト
			//
			lbl_gamma.Text = m_slParam.SlideGamma.ToString("0.00000");

			int pos;
			// Maps gamma to trackbar steps, each step being 1/20. Above 1 the step is (g-1)*20, so
			// 1.5 gives 10. Below 1 it is 20-20/g, so 0.5 gives -20 and 0.1 gives -180, which is
			// clamped to -80.
			if (m_slParam.SlideGamma >= 1.0)
			{
				pos = (int)((m_slParam.SlideGamma - 1.0) * 20.0);
				pos = Math.Min(pos, trackbar_gamma.Maximum);
			}
			else
			{
				pos = (int)(20.0 - (20.0 / m_slParam.SlideGamma));
				pos = Math.Max(pos, trackbar_gamma.Minimum);
			}
			// If pos differs from the current value of 0, ValueChanged fires and rewrites
			// SlideGamma from the step. For example, 1.23 becomes step 4 and then 1.2. A gamma
			// that maps to step 0, such as 1.03, fires no event and keeps its exact value and
			// label.
			trackbar_gamma.Value = pos;

			//
			// プレイヤー
			//
			if (m_audplayer == 1)
			{
				chk_internalaud.Checked = true;
			}
			else
			{
				chk_internalaud.Checked = false;
			}

			if (m_vdoplayer == 1)
			{
				chk_internalvdo.Checked = true;
			}
			else
			{
				chk_internalvdo.Checked = false;
			}
		}

		/// <summary>
		/// Both radio buttons raise CheckedChanged when the selection moves; only the one that
		/// became checked acts.
		/// </summary>
		private void rdo_mode0_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((RadioButton)sender).Checked)
			{
				grp_automode.Enabled = false;
			}
		}

		private void rdo_mode1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((RadioButton)sender).Checked)
			{
				grp_automode.Enabled = true;
			}
		}

		private void rdo_win0_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((RadioButton)sender).Checked)
			{
				pnl_win1.Enabled = false;
				chk_slscuse.Enabled = true;
			}
		}

		/// <summary>
		/// Clearing chk_slscuse also runs chk_slscuse_CheckedChanged, which disables the resolution
		/// panel. The full-screen resolution options therefore stay off while a fixed window size
		/// is chosen.
		/// </summary>
		private void rdo_win1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((RadioButton)sender).Checked)
			{
				pnl_win1.Enabled = true;
				chk_slscuse.Checked = false;
				chk_slscuse.Enabled = false;
			}
		}

		private void btn_find_Click(object sender, System.EventArgs e)
		{
			if (m_cilist == null)
			{
				return;
			}

			// The mark mode comes from the radio buttons currently shown, not from m_slParam, so
			// an unsaved change in that group still affects the search.
			int mkmode = 0;
			if (rdo_mkmode1.Checked)
			{
				mkmode = 1;
			}
			else if (rdo_mkmode2.Checked)
			{
				mkmode = 2;
			}

			// Each dimension is copied only when it is positive, so a zero or negative result
			// leaves that combo as it was.
			Size size = m_cilist.isMaxOrgSize(m_selindexLeft, m_selindexRight, mkmode, m_markPlane);

			if (size.Width > 0)
			{
				cmb_width.Text = size.Width.ToString();
			}

			if (size.Height > 0)
			{
				cmb_height.Text = size.Height.ToString();
			}
		}

		private void chk_slscuse_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((CheckBox)sender).Checked)
			{
				pnl_slscuse.Enabled = true;
			}
			else
			{
				pnl_slscuse.Enabled = false;
			}
		}

		/// <summary>
		/// Characters outside '0' to '9' are swallowed unless they are backspace (code 8), which
		/// stays allowed so the user can still delete.
		/// </summary>
		private void cmb_KeyPress_check(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if ((e.KeyChar < '0')||('9' < e.KeyChar))
			{
				if (e.KeyChar != 8)
				{
					e.Handled = true;
				}
			}
		}

		private void txt_KeyPress_check(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if ((e.KeyChar < '0')||('9' < e.KeyChar))
			{
				if (e.KeyChar != 8)
				{
					e.Handled = true;
				}
			}
		}

		private void trackbar_gamma_ValueChanged(object sender, EventArgs e)
		{
			int pos = ((TrackBar)sender).Value;
			if (pos >= 0)
			{
				// Positive steps add 1/20 each, so step 80 gives 5.0. Negative steps give
				// 1/(1+|pos|/20), so step -20 gives 0.5 and step -80 gives 0.2, matching the 0.2
				// and 5.0 end labels.
				m_slParam.SlideGamma = 1.0 + (pos * (1.0 / 20.0));
			}
			else
			{
				m_slParam.SlideGamma = 1.0 / (1.0 - (pos * (1.0 / 20.0)));
			}

			lbl_gamma.Text = m_slParam.SlideGamma.ToString("0.00000");
		}

		private void btn_reset_Click(object sender, EventArgs e)
		{
			// When the trackbar was not already at 0, this assignment fires ValueChanged, which
			// sets gamma to 1.0. The explicit lines below cover the case where it was already 0
			// and no event fires, for example after Load kept an unquantized gamma such as 1.03.
			trackbar_gamma.Value = 0;
			m_slParam.SlideGamma = 1.0;
			lbl_gamma.Text = m_slParam.SlideGamma.ToString("0.00000");
		}


	}
}
