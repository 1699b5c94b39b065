/*
 * Main window of a catalog editor. It keeps an ordered list of file items in m_cilist, shows that
 * list page by page on a panel board held in m_cpboard, and saves it to and loads it from .cmn
 * files. Menu clicks, toolbar buttons, drag-and-drop and board events all lead into the cf_*
 * helpers, which work on the whole catalog, and the ci_* helpers, which work on items; each
 * toolbar button forwards to the MenuItem stored in its Tag. Settings, dialog start folders, the
 * recent-file list and player window placement are read from and written to an ini file beside the
 * executable. Every resize that changes the board's unit grid rebuilds the board and re-attaches
 * the list. Viewer, player and slide windows hide this form through a shared counter until the
 * last of them closes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Threading;
using Zalmevio;

namespace Talnelin
{
	/// <summary>
	/// Talnelin_F01 の概要
	/// </summary>
	public class Talnelin_F01 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel statusbar_100;
		private System.Windows.Forms.StatusBarPanel statusbar_size;
		private System.Windows.Forms.StatusBarPanel statusbar_bpp;
		private System.Windows.Forms.StatusBarPanel statusbar_common;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnu_pop_base0;
		private System.Windows.Forms.MenuItem mnu_pop_base1;
		private System.Windows.Forms.MenuItem mnu_pop_base2;
		private System.Windows.Forms.MenuItem mnu_pop_base3;
		private System.Windows.Forms.MenuItem mnu_pop_base4;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem menuItem25;
		private System.Windows.Forms.MenuItem menuItem30;
		private System.Windows.Forms.MenuItem menuItem31;
		private System.Windows.Forms.MenuItem menuItem34;
		private System.Windows.Forms.MenuItem menuItem42;
		private System.Windows.Forms.MenuItem menuItem49;
		private System.Windows.Forms.MenuItem menuItem52;
		private System.Windows.Forms.MenuItem menuItem59;
		private System.Windows.Forms.MenuItem mnu_open;
		private System.Windows.Forms.MenuItem mnu_new;
		private System.Windows.Forms.MenuItem mnu_saveas;
		private System.Windows.Forms.MenuItem mnu_saveovw;
		private System.Windows.Forms.MenuItem mnu_print;
		private System.Windows.Forms.MenuItem mnu_mergecmn;
		private System.Windows.Forms.MenuItem mnu_exit;
		private System.Windows.Forms.MenuItem mnu_exitall;
		private System.Windows.Forms.MenuItem mnu_editItem;
		private System.Windows.Forms.MenuItem mnu_add;
		private System.Windows.Forms.MenuItem mnu_del;
		private System.Windows.Forms.MenuItem mnu_copyitem;
		private System.Windows.Forms.MenuItem mnu_pasteitem;
		private System.Windows.Forms.MenuItem mnu_sortbyname;
		private System.Windows.Forms.MenuItem mnu_sortbyext;
		private System.Windows.Forms.MenuItem mnu_sortbycomment;
		private System.Windows.Forms.MenuItem mnu_sortbyseqno;
		private System.Windows.Forms.MenuItem mnu_marksetall;
		private System.Windows.Forms.MenuItem mnu_markunsetall;
		private System.Windows.Forms.MenuItem mnu_delbymark;
		private System.Windows.Forms.MenuItem mnu_orgcopy;
		private System.Windows.Forms.MenuItem mnu_orgmove;
		private System.Windows.Forms.MenuItem mnu_markPlane1;
		private System.Windows.Forms.MenuItem mnu_markPlane2;
		private System.Windows.Forms.MenuItem mnu_markPlane3;
		private System.Windows.Forms.MenuItem mnu_buildSeqno;
		private System.Windows.Forms.MenuItem mnu_commentExport;
		private System.Windows.Forms.MenuItem mnu_commentImport;
		private System.Windows.Forms.MenuItem mnu_copyComment;
		private System.Windows.Forms.MenuItem mnu_find;
		private System.Windows.Forms.MenuItem mnu_findnext;
		private System.Windows.Forms.MenuItem mnu_checkExist;
		private System.Windows.Forms.MenuItem mnu_rebuildThumb;
		private System.Windows.Forms.MenuItem mnu_pagePrev;
		private System.Windows.Forms.MenuItem mnu_pageNext;
		private System.Windows.Forms.MenuItem mnu_pageTop;
		private System.Windows.Forms.MenuItem mnu_pageEnd;
		private System.Windows.Forms.MenuItem mnu_view;
		private System.Windows.Forms.MenuItem mnu_viewExt;
		private System.Windows.Forms.MenuItem mnu_start;
		private System.Windows.Forms.MenuItem mnu_volctrl;
		private System.Windows.Forms.MenuItem mnu_help;
		private System.Windows.Forms.MenuItem mnu_about;
		private System.Windows.Forms.MenuItem mnu_associateExt;
		private System.Windows.Forms.MenuItem mnu_config;
		private System.Windows.Forms.MenuItem mnu_recent0;
		private System.Windows.Forms.MenuItem mnu_recent1;
		private System.Windows.Forms.MenuItem mnu_recent2;
		private System.Windows.Forms.MenuItem mnu_recent3;
		private System.Windows.Forms.MenuItem mnu_recent4;
		private System.Windows.Forms.MenuItem mnu_recent5;
		private System.Windows.Forms.MenuItem mnu_recent6;
		private System.Windows.Forms.MenuItem mnu_recent7;
		private System.Windows.Forms.MenuItem mnu_recent8;
		private System.Windows.Forms.MenuItem mnu_recent9;
		private System.Windows.Forms.MenuItem mnu_pop_recent;
		private System.Windows.Forms.MenuItem mnu_pop_sort;
		private System.Windows.Forms.MenuItem mnu_pop_mark;
		private System.Windows.Forms.MenuItem mnu_pop_markPlane;
		private System.Windows.Forms.ContextMenu contextMenu_start;
		private System.Windows.Forms.MenuItem mnu_effect_none;
		private System.Windows.Forms.MenuItem mnu_effect_ovwrap;
		private System.Windows.Forms.MenuItem mnu_effect_fin;
		private System.Windows.Forms.MenuItem mnu_effect_fout;
		private System.Windows.Forms.MenuItem mnu_effect_finfout;
		private System.Windows.Forms.MenuItem mnu_effect_mozaic;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem mnu_slmark_na;
		private System.Windows.Forms.MenuItem mnu_slmark_with;
		private System.Windows.Forms.MenuItem mnu_slmark_without;
		private System.Windows.Forms.ContextMenu contextMenu_order;
		private System.Windows.Forms.MenuItem mnu_sortorder1;
		private System.Windows.Forms.MenuItem mnu_sortorder2;
		private System.Windows.Forms.ImageList imageList_toolbar;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton_new;
		private System.Windows.Forms.ToolBarButton toolBarButton_open;
		private System.Windows.Forms.ToolBarButton toolBarButton_save;
		private System.Windows.Forms.ToolBarButton toolBarButton_exit;
		private System.Windows.Forms.ToolBarButton toolBarButton_prop;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton_add;
		private System.Windows.Forms.ToolBarButton toolBarButton_del;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton_sort1;
		private System.Windows.Forms.ToolBarButton toolBarButton_sort2;
		private System.Windows.Forms.ToolBarButton toolBarButton_order;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton_prev;
		private System.Windows.Forms.ToolBarButton toolBarButton_next;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton_view;
		private System.Windows.Forms.ToolBarButton toolBarButton_start;
		private System.Windows.Forms.Timer timer_cmnopen;
		private System.Windows.Forms.ContextMenu contextMenu_panel;
		private System.Windows.Forms.MenuItem mnu_cpnl_thumbreload;
		private System.Windows.Forms.MenuItem mnu_cpnl_thumbauto;
		private System.Windows.Forms.MenuItem mnu_cpnl_orgcopy;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem mnu_cpnl_markadd;
		private System.Windows.Forms.MenuItem mnu_cpnl_markdel;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem mnu_cpnl_edit;
		/// <summary>
		/// Display size recorded by CsCiLib32.GetDisplaySet just before a slide show switches the
		/// screen mode; frm_F50Closed passes it back, together with m_F50_xdisp_bpp and
		/// m_F50_xdisp_freq, to restore the earlier mode.
		/// </summary>
		private System.Drawing.Size m_F50_xdisp_size;

		/// <summary>
		/// Prefix of every window title; the constructor and change_view_apptitle both build the
		/// title by appending to it.
		/// </summary>
		private string m_appTitle = "カタログマネージャ4 ";
		/// <summary>
		/// Paged panel view over m_cilist. Within this class only OnResize assigns it, and it
		/// disposes and replaces the previous instance, so no other code should hold its own
		/// reference to the board across a resize.
		/// </summary>
		private CPanelBoard  m_cpboard;
		/// <summary>
		/// Catalog being edited. It is null until a file is opened, items are added or pasted, or a
		/// merge creates one, and cf_Open replaces it only after a new file has loaded
		/// successfully.
		/// </summary>
		private CiList       m_cilist;

		/// <summary>
		/// Path of Talnelin.ini in the startup folder; every CsGetProfile and CsWriteProfile call
		/// in this class reads or writes this one file.
		/// </summary>
		private string       m_profile;
		private string       m_hlpfile;
		/// <summary>
		/// Start folders for the open, save, add-item and thumbnail dialogs. Each dialog updates
		/// its own field from the chosen path and writes it to the InitialPath section at once, so
		/// the next session starts in the same folder.
		/// </summary>
		private string       m_path_opencmn;
		private string       m_path_savecmn;
		private string       m_path_addfile;
		private string       m_path_xcgfile;

		/// <summary>
		/// An empty value means the catalog has never been saved or opened, which routes
		/// overwrite-save and the save at close through the Save As dialog.
		/// </summary>
		private string       m_cmnfile = "";		// 編集中の.cmnファイル名
		private string       m_cmntitle = "無題";	// 編集中の.cmnファイルのタイトル
		/// <summary>
		/// Set from the opened file name or from the first folder added to an unnamed catalog, and
		/// offered as the default name in cf_SaveSelect.
		/// </summary>
		private string       m_cmnfile_can = "";	// "名前を付けて保存"での候補ファイル名

		/// <summary>
		/// The ten most recent catalog paths, newest first, mirrored in the OpenHistory keys 0 to 9
		/// of the profile; an empty string marks an unused slot.
		/// </summary>
		private string[]     m_openhist = new string[10];
		/// <summary>
		/// Menu item for each history slot: index i displays and opens m_openhist[i].
		/// </summary>
		private MenuItem[]   m_openhist_menu = new MenuItem[10];

		/// <summary>
		/// Slide parameters given to every CiList that ci_Add or ci_Paste creates while no catalog
		/// is open; the config dialog edits this copy whenever m_cilist is null.
		/// </summary>
		private SlideParamStruct m_slParamDefault;
		/// <summary>
		/// A MenuItem's position in this array is the effect mode number 0 to 5; mnu_effect_Click
		/// and contextMenu_start_Popup convert between item and mode by that index.
		/// </summary>
		private MenuItem[]   m_effect_menu = new MenuItem[6];
		private int          m_effect_mode = 0;
		/// <summary>
		/// Position in this array is the slide mark mode 0 to 2, converted the same way by
		/// mnu_slmark_Click and contextMenu_start_Popup.
		/// </summary>
		private MenuItem[]   m_slmark_menu = new MenuItem[3];
		private int          m_slmark_mode = 0;
		/// <summary>
		/// Index equals the board's MarkPlane, 0 to 2; OnMenuStart checks the item at that index.
		/// </summary>
		private MenuItem[]   m_mplane_menu = new MenuItem[3];
		/// <summary>
		/// Index 0 is ascending and 1 is descending; m_sorder_mode holds that index and is passed
		/// to CiList.Sort as the order.
		/// </summary>
		private MenuItem[]   m_sorder_menu = new MenuItem[2];
		private int          m_sorder_mode = 0;

		/// <summary>
		/// List index where the next cf_Find starts; a new search resets it to 0 and each hit sets
		/// it to one past the hit.
		/// </summary>
		private int          m_search_itop = 0;
		/// <summary>
		/// Chooses which CiList search cf_Find calls: 0 FindFilename, 1 FindComment, 2
		/// FindMaxWidth, 3 FindMaxHeight, 4 FindMarked on the current plane.
		/// </summary>
		private int          m_search_type = 0;
		private string       m_search_text = "";

		/// <summary>
		/// Selected index of the config dialog as it was last closed with OK, handed back when the
		/// dialog reopens.
		/// </summary>
		private int          m_F20_selIndex = 0;

		/// <summary>
		/// Number of open child windows that have hidden this form; F01Hide hides the form when the
		/// count goes from 0 to 1 and shows it again when the count returns to 0.
		/// </summary>
		private int          m_HideCounter = 0;

		/// <summary>
		/// Queue of folders still to scan in ci_AddHelper; it is emptied at the start of each call
		/// and when the user cancels a folder prompt.
		/// </summary>
		private ArrayList    m_alFolder = new ArrayList();
		/// <summary>
		/// Sleep times for the fade and overlap effects, handed to each slide show form; read once
		/// at start with a default of 50.
		/// </summary>
		private int          m_F50_fioSleep;
		private int          m_F50_ovwSleep;
		/// <summary>
		/// True only while a slide show has switched the display mode and that switch succeeded, so
		/// frm_F50Closed knows whether to switch back.
		/// </summary>
		private bool         m_F50_xdisp;
		private int          m_F50_xdisp_bpp;
		private int          m_F50_xdisp_freq;
		/// <summary>
		/// A value of 1 plays audio (m_F60_use) or video (m_F61_use) in the built-in player forms,
		/// and 0 hands playback to the shell. Loaded from the profile, replaced by each opened
		/// catalog, changed by the config dialog and stored into the catalog by cf_Save.
		/// </summary>
		private int          m_F60_use;
		private int          m_F61_use;

		/// <summary>
		/// A value of 1 makes cf_SaveSelect filter for, and complete names with, .CMN instead of
		/// .cmn.
		/// </summary>
		private int          m_saveCmnIsUpperExt;

		/// <summary>
		/// Builds the controls and reads every persistent setting from the ini file. It fills the
		/// menu arrays that the index-based handlers use, sets the toolbar to its empty-catalog
		/// state and prepares the default slide parameters. No catalog is opened here;
		/// Talnelin_F01_Load defers a command-line file to a timer.
		/// </summary>
		public Talnelin_F01()
		{
			//
			// Windows フォーム デザイナ サポートに必須です。
			//
			InitializeComponent();

			m_profile = Path.Combine(Application.StartupPath, "Talnelin.ini");
			m_hlpfile = Path.Combine(Application.StartupPath, "Talnelin.chm");

			// コントロールサイズ調整: 情報パネル表示域の指定
			int  defSizeX = CsWin32.CsGetProfile("Panel", "DefSizeX", 4, m_profile);
			int  defSizeY = CsWin32.CsGetProfile("Panel", "DefSizeY", 2, m_profile);
			// m_cpboard must already exist at this point, and in this class only OnResize assigns
			// it. When the saved DefSizeX and DefSizeY differ from the board's X and Y, the client
			// area is sized to CalcPanelSize plus the status bar and toolbar heights, and the
			// OnResize that follows rebuilds the board.
			if (defSizeX != m_cpboard.X || defSizeY != m_cpboard.Y)
			{
				Size size = CPanelBoard.CalcPanelSize(defSizeX, defSizeY);
				size.Height += statusBar1.Height + toolBar1.Height;
				this.ClientSize = size;
			}

			// スライド表示の内部Playerを使うか否か
			m_F60_use = CsWin32.CsGetProfile("InternalAudioPlayer", "Use", 1, m_profile);
			m_F61_use = CsWin32.CsGetProfile("InternalVideoPlayer", "Use", 1, m_profile);

			// スライド表示の速度に関わるSleepタイムを読み込む
			m_F50_fioSleep = CsWin32.CsGetProfile("Option", "EffectFadeInOutSleep", 50, m_profile);
			m_F50_ovwSleep = CsWin32.CsGetProfile("Option", "EffectOverwrapSleep", 50, m_profile);

			// .cmnファイル名の拡張子を大文字で保存するか否か
			m_saveCmnIsUpperExt = CsWin32.CsGetProfile("Option", "SaveCmnIsUpperExt", 0, m_profile);

			// 各ダイアログの初期パス
			m_path_opencmn = CsWin32.CsGetProfile("InitialPath", "OpenCmn", "", m_profile);
			m_path_savecmn = CsWin32.CsGetProfile("InitialPath", "SaveCmn", "", m_profile);
			m_path_addfile = CsWin32.CsGetProfile("InitialPath", "AddFile", "", m_profile);
			m_path_xcgfile = CsWin32.CsGetProfile("InitialPath", "XcgFile", "", m_profile);

			// 最近使ったカタログ項目をロード
			m_openhist_menu[0] = mnu_recent0;
			m_openhist_menu[1] = mnu_recent1;
			m_openhist_menu[2] = mnu_recent2;
			m_openhist_menu[3] = mnu_recent3;
			m_openhist_menu[4] = mnu_recent4;
			m_openhist_menu[5] = mnu_recent5;
			m_openhist_menu[6] = mnu_recent6;
			m_openhist_menu[7] = mnu_recent7;
			m_openhist_menu[8] = mnu_recent8;
			m_openhist_menu[9] = mnu_recent9;
			// Fills m_openhist from the profile; menu texts and visibility are applied later, each
			// time a menu opens.
			load_openHistory();

			// その他のMenuItemの初期化
			m_mplane_menu[0] = mnu_markPlane1;
			m_mplane_menu[1] = mnu_markPlane2;
			m_mplane_menu[2] = mnu_markPlane3;
			m_effect_menu[0] = mnu_effect_none;
			m_effect_menu[1] = mnu_effect_ovwrap;
			m_effect_menu[2] = mnu_effect_fin;
			m_effect_menu[3] = mnu_effect_fout;
			m_effect_menu[4] = mnu_effect_finfout;
			m_effect_menu[5] = mnu_effect_mozaic;
			m_slmark_menu[0] = mnu_slmark_na;
			m_slmark_menu[1] = mnu_slmark_with;
			m_slmark_menu[2] = mnu_slmark_without;
			m_sorder_menu[0] = mnu_sortorder1;
			m_sorder_menu[1] = mnu_sortorder2;
			// Mono raises no OnMenuStart for a MainMenu, so each top-level item's Popup runs it.
			foreach (MenuItem mi in mainMenu1.MenuItems) mi.Popup += delegate { OnMenuStart(EventArgs.Empty); };

			// ツールバーボタンの初期化
			change_view_toolbarButton();

			// デフォルトのスライドパラメータの設定
			m_slParamDefault.SlideAuto = 1;
			// These values make up m_slParamDefault, which new catalogs receive through
			// CiList(m_slParamDefault) until the config dialog changes them.
			m_slParamDefault.SlideCenter = 1;
			m_slParamDefault.SlideClear = 1;
			m_slParamDefault.SlideCursor = 1;
			m_slParamDefault.SlideEffect = 0;
			m_slParamDefault.SlideGamma = 1.0;
			m_slParamDefault.SlideHoldmsec = 1000;
			m_slParamDefault.SlideLoop = 1;
			m_slParamDefault.SlideMarkmode = 0;
			m_slParamDefault.SlideZoom = 1;
			m_slParamDefault.SlideWinsize = Size.Empty;
			m_slParamDefault.SlideWinpos = Point.Empty;

			// タイトルの初期化
			this.Text = m_appTitle+String.Format("[ {0} ]", m_cmntitle);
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

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Talnelin_F01));
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusbar_100 = new System.Windows.Forms.StatusBarPanel();
            this.statusbar_size = new System.Windows.Forms.StatusBarPanel();
            this.statusbar_bpp = new System.Windows.Forms.StatusBarPanel();
            this.statusbar_common = new System.Windows.Forms.StatusBarPanel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnu_pop_base0 = new System.Windows.Forms.MenuItem();
            this.mnu_open = new System.Windows.Forms.MenuItem();
            this.mnu_new = new System.Windows.Forms.MenuItem();
            this.mnu_saveas = new System.Windows.Forms.MenuItem();
            this.mnu_saveovw = new System.Windows.Forms.MenuItem();
            this.menuItem59 = new System.Windows.Forms.MenuItem();
            this.mnu_print = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.mnu_mergecmn = new System.Windows.Forms.MenuItem();
            this.mnu_pop_recent = new System.Windows.Forms.MenuItem();
            this.mnu_recent0 = new System.Windows.Forms.MenuItem();
            this.mnu_recent1 = new System.Windows.Forms.MenuItem();
            this.mnu_recent2 = new System.Windows.Forms.MenuItem();
            this.mnu_recent3 = new System.Windows.Forms.MenuItem();
            this.mnu_recent4 = new System.Windows.Forms.MenuItem();
            this.mnu_recent5 = new System.Windows.Forms.MenuItem();
            this.mnu_recent6 = new System.Windows.Forms.MenuItem();
            this.mnu_recent7 = new System.Windows.Forms.MenuItem();
            this.mnu_recent8 = new System.Windows.Forms.MenuItem();
            this.mnu_recent9 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.mnu_exit = new System.Windows.Forms.MenuItem();
            this.mnu_exitall = new System.Windows.Forms.MenuItem();
            this.mnu_pop_base1 = new System.Windows.Forms.MenuItem();
            this.mnu_editItem = new System.Windows.Forms.MenuItem();
            this.menuItem25 = new System.Windows.Forms.MenuItem();
            this.mnu_add = new System.Windows.Forms.MenuItem();
            this.mnu_del = new System.Windows.Forms.MenuItem();
            this.mnu_copyitem = new System.Windows.Forms.MenuItem();
            this.mnu_pasteitem = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.mnu_pop_sort = new System.Windows.Forms.MenuItem();
            this.mnu_sortbyname = new System.Windows.Forms.MenuItem();
            this.mnu_sortbyext = new System.Windows.Forms.MenuItem();
            this.mnu_sortbycomment = new System.Windows.Forms.MenuItem();
            this.mnu_sortbyseqno = new System.Windows.Forms.MenuItem();
            this.mnu_pop_mark = new System.Windows.Forms.MenuItem();
            this.mnu_marksetall = new System.Windows.Forms.MenuItem();
            this.mnu_markunsetall = new System.Windows.Forms.MenuItem();
            this.menuItem42 = new System.Windows.Forms.MenuItem();
            this.mnu_delbymark = new System.Windows.Forms.MenuItem();
            this.mnu_orgcopy = new System.Windows.Forms.MenuItem();
            this.mnu_orgmove = new System.Windows.Forms.MenuItem();
            this.mnu_pop_markPlane = new System.Windows.Forms.MenuItem();
            this.mnu_markPlane1 = new System.Windows.Forms.MenuItem();
            this.mnu_markPlane2 = new System.Windows.Forms.MenuItem();
            this.mnu_markPlane3 = new System.Windows.Forms.MenuItem();
            this.menuItem34 = new System.Windows.Forms.MenuItem();
            this.mnu_buildSeqno = new System.Windows.Forms.MenuItem();
            this.mnu_pop_base2 = new System.Windows.Forms.MenuItem();
            this.mnu_commentExport = new System.Windows.Forms.MenuItem();
            this.mnu_commentImport = new System.Windows.Forms.MenuItem();
            this.mnu_copyComment = new System.Windows.Forms.MenuItem();
            this.menuItem49 = new System.Windows.Forms.MenuItem();
            this.mnu_find = new System.Windows.Forms.MenuItem();
            this.mnu_findnext = new System.Windows.Forms.MenuItem();
            this.menuItem52 = new System.Windows.Forms.MenuItem();
            this.mnu_checkExist = new System.Windows.Forms.MenuItem();
            this.mnu_rebuildThumb = new System.Windows.Forms.MenuItem();
            this.mnu_pop_base3 = new System.Windows.Forms.MenuItem();
            this.mnu_pagePrev = new System.Windows.Forms.MenuItem();
            this.mnu_pageNext = new System.Windows.Forms.MenuItem();
            this.mnu_pageTop = new System.Windows.Forms.MenuItem();
            this.mnu_pageEnd = new System.Windows.Forms.MenuItem();
            this.menuItem30 = new System.Windows.Forms.MenuItem();
            this.mnu_view = new System.Windows.Forms.MenuItem();
            this.mnu_viewExt = new System.Windows.Forms.MenuItem();
            this.mnu_start = new System.Windows.Forms.MenuItem();
            this.mnu_pop_base4 = new System.Windows.Forms.MenuItem();
            this.mnu_help = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mnu_about = new System.Windows.Forms.MenuItem();
            this.menuItem31 = new System.Windows.Forms.MenuItem();
            this.mnu_volctrl = new System.Windows.Forms.MenuItem();
            this.mnu_associateExt = new System.Windows.Forms.MenuItem();
            this.mnu_config = new System.Windows.Forms.MenuItem();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.toolBarButton_new = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_open = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_save = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_exit = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_prop = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_add = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_del = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_sort1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_sort2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_order = new System.Windows.Forms.ToolBarButton();
            this.contextMenu_order = new System.Windows.Forms.ContextMenu();
            this.mnu_sortorder1 = new System.Windows.Forms.MenuItem();
            this.mnu_sortorder2 = new System.Windows.Forms.MenuItem();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_prev = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_next = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_view = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton_start = new System.Windows.Forms.ToolBarButton();
            this.contextMenu_start = new System.Windows.Forms.ContextMenu();
            this.mnu_effect_none = new System.Windows.Forms.MenuItem();
            this.mnu_effect_ovwrap = new System.Windows.Forms.MenuItem();
            this.mnu_effect_fin = new System.Windows.Forms.MenuItem();
            this.mnu_effect_fout = new System.Windows.Forms.MenuItem();
            this.mnu_effect_finfout = new System.Windows.Forms.MenuItem();
            this.mnu_effect_mozaic = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnu_slmark_na = new System.Windows.Forms.MenuItem();
            this.mnu_slmark_with = new System.Windows.Forms.MenuItem();
            this.mnu_slmark_without = new System.Windows.Forms.MenuItem();
            this.imageList_toolbar = new System.Windows.Forms.ImageList(this.components);
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timer_cmnopen = new System.Windows.Forms.Timer(this.components);
            this.contextMenu_panel = new System.Windows.Forms.ContextMenu();
            this.mnu_cpnl_thumbreload = new System.Windows.Forms.MenuItem();
            this.mnu_cpnl_thumbauto = new System.Windows.Forms.MenuItem();
            this.mnu_cpnl_orgcopy = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.mnu_cpnl_markadd = new System.Windows.Forms.MenuItem();
            this.mnu_cpnl_markdel = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.mnu_cpnl_edit = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.statusbar_100)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusbar_size)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusbar_bpp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusbar_common)).BeginInit();
            this.SuspendLayout();
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 315);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusbar_100,
            this.statusbar_size,
            this.statusbar_bpp,
            this.statusbar_common});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(632, 22);
            this.statusBar1.TabIndex = 0;
            this.statusBar1.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar1_DrawItem);
            // 
            // statusbar_100
            // 
            this.statusbar_100.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusbar_100.MinWidth = 100;
            this.statusbar_100.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            // 
            // statusbar_size
            // 
            this.statusbar_size.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.statusbar_size.MinWidth = 70;
            this.statusbar_size.Width = 70;
            // 
            // statusbar_bpp
            // 
            this.statusbar_bpp.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.statusbar_bpp.MinWidth = 40;
            this.statusbar_bpp.Width = 40;
            // 
            // statusbar_common
            // 
            this.statusbar_common.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusbar_common.Width = 406;
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_pop_base0,
            this.mnu_pop_base1,
            this.mnu_pop_base2,
            this.mnu_pop_base3,
            this.mnu_pop_base4});
            // 
            // mnu_pop_base0
            // 
            this.mnu_pop_base0.Index = 0;
            this.mnu_pop_base0.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_open,
            this.mnu_new,
            this.mnu_saveas,
            this.mnu_saveovw,
            this.menuItem59,
            this.mnu_print,
            this.menuItem13,
            this.mnu_mergecmn,
            this.mnu_pop_recent,
            this.menuItem18,
            this.mnu_exit,
            this.mnu_exitall});
            this.mnu_pop_base0.Text = "ファイル(&F)";
            // 
            // mnu_open
            // 
            this.mnu_open.Index = 0;
            this.mnu_open.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.mnu_open.Text = "開く(&O)...";
            this.mnu_open.Click += new System.EventHandler(this.mnu_open_Click);
            // 
            // mnu_new
            // 
            this.mnu_new.Index = 1;
            this.mnu_new.Text = "新規作成(&N)";
            this.mnu_new.Click += new System.EventHandler(this.mnu_new_Click);
            // 
            // mnu_saveas
            // 
            this.mnu_saveas.Index = 2;
            this.mnu_saveas.Text = "名前を付けて保存(&A)...";
            this.mnu_saveas.Click += new System.EventHandler(this.mnu_saveas_Click);
            // 
            // mnu_saveovw
            // 
            this.mnu_saveovw.Index = 3;
            this.mnu_saveovw.Text = "上書き保存(&S)";
            this.mnu_saveovw.Click += new System.EventHandler(this.mnu_saveovw_Click);
            // 
            // menuItem59
            // 
            this.menuItem59.Index = 4;
            this.menuItem59.Text = "-";
            // 
            // mnu_print
            // 
            this.mnu_print.Enabled = false;
            this.mnu_print.Index = 5;
            this.mnu_print.Text = "印刷(&P)...";
            this.mnu_print.Click += new System.EventHandler(this.mnu_print_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 6;
            this.menuItem13.Text = "-";
            // 
            // mnu_mergecmn
            // 
            this.mnu_mergecmn.Index = 7;
            this.mnu_mergecmn.Text = "カタログの結合(&L)...";
            this.mnu_mergecmn.Click += new System.EventHandler(this.mnu_mergecmn_Click);
            // 
            // mnu_pop_recent
            // 
            this.mnu_pop_recent.Index = 8;
            this.mnu_pop_recent.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_recent0,
            this.mnu_recent1,
            this.mnu_recent2,
            this.mnu_recent3,
            this.mnu_recent4,
            this.mnu_recent5,
            this.mnu_recent6,
            this.mnu_recent7,
            this.mnu_recent8,
            this.mnu_recent9});
            this.mnu_pop_recent.Text = "最近使ったカタログ(&F)";
            // 
            // mnu_recent0
            // 
            this.mnu_recent0.Index = 0;
            this.mnu_recent0.Text = "&0";
            this.mnu_recent0.Click += new System.EventHandler(this.mnu_recent_Click);
            // 
            // mnu_recent1
            // 
            this.mnu_recent1.Index = 1;
            this.mnu_recent1.Text = "&1";
            this.mnu_recent1.Click += new System.EventHandler(this.mnu_recent_Click);
            // 
            // mnu_recent2
            // 
            this.mnu_recent2.Index = 2;
            this.mnu_recent2.Text = "&2";
            this.mnu_recent2.Click += new System.EventHandler(this.mnu_recent_Click);
            // 
            // mnu_recent3
            // 
            this.mnu_recent3.Index = 3;
            this.mnu_recent3.Text = "&3";
            this.mnu_recent3.Click += new System.EventHandler(this.mnu_recent_Click);
            // 
            // mnu_recent4
            // 
            this.mnu_recent4.Index = 4;
            this.mnu_recent4.Text = "&4";
            this.mnu_recent4.Click += new System.EventHandler(this.mnu_recent_Click);
            // 
            // mnu_recent5
            // 
            this.mnu_recent5.Index = 5;
            this.mnu_recent5.Text = "&5";
            this.mnu_recent5.Click += new System.EventHandler(this.mnu_recent_Click);
            // 
            // mnu_recent6
            // 
            this.mnu_recent6.Index = 6;
            this.mnu_recent6.Text = "&6";
            this.mnu_recent6.Click += new System.EventHandler(this.mnu_recent_Click);
            // 
            // mnu_recent7
            // 
            this.mnu_recent7.Index = 7;
            this.mnu_recent7.Text = "&7";
            this.mnu_recent7.Click += new System.EventHandler(this.mnu_recent_Click);
            // 
            // mnu_recent8
            // 
            this.mnu_recent8.Index = 8;
            this.mnu_recent8.Text = "&8";
            this.mnu_recent8.Click += new System.EventHandler(this.mnu_recent_Click);
            // 
            // mnu_recent9
            // 
            this.mnu_recent9.Index = 9;
            this.mnu_recent9.Text = "&9";
            this.mnu_recent9.Click += new System.EventHandler(this.mnu_recent_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 9;
            this.menuItem18.Text = "-";
            // 
            // mnu_exit
            // 
            this.mnu_exit.Index = 10;
            this.mnu_exit.Text = "カタログマネージャの終了(&X)";
            this.mnu_exit.Click += new System.EventHandler(this.mnu_exit_Click);
            // 
            // mnu_exitall
            // 
            this.mnu_exitall.Index = 11;
            this.mnu_exitall.Text = "全てのカタログマネージャの終了(&Q)";
            this.mnu_exitall.Click += new System.EventHandler(this.mnu_exitall_Click);
            // 
            // mnu_pop_base1
            // 
            this.mnu_pop_base1.Index = 1;
            this.mnu_pop_base1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_editItem,
            this.menuItem25,
            this.mnu_add,
            this.mnu_del,
            this.mnu_copyitem,
            this.mnu_pasteitem,
            this.menuItem11,
            this.mnu_pop_sort,
            this.mnu_pop_mark,
            this.mnu_pop_markPlane,
            this.menuItem34,
            this.mnu_buildSeqno});
            this.mnu_pop_base1.Text = "編集(&E)";
            // 
            // mnu_editItem
            // 
            this.mnu_editItem.Index = 0;
            this.mnu_editItem.Text = "項目内容の編集(&E)...\tAlt+Enter";
            this.mnu_editItem.Click += new System.EventHandler(this.mnu_editItem_Click);
            // 
            // menuItem25
            // 
            this.menuItem25.Index = 1;
            this.menuItem25.Text = "-";
            // 
            // mnu_add
            // 
            this.mnu_add.Index = 2;
            this.mnu_add.Text = "項目の追加(&A)...\tIns";
            this.mnu_add.Click += new System.EventHandler(this.mnu_add_Click);
            // 
            // mnu_del
            // 
            this.mnu_del.Index = 3;
            this.mnu_del.Text = "項目の削除(&D)\tDel";
            this.mnu_del.Click += new System.EventHandler(this.mnu_del_Click);
            // 
            // mnu_copyitem
            // 
            this.mnu_copyitem.Index = 4;
            this.mnu_copyitem.Text = "項目のコピー(&C)\tCtrl+C";
            this.mnu_copyitem.Click += new System.EventHandler(this.mnu_copyitem_Click);
            // 
            // mnu_pasteitem
            // 
            this.mnu_pasteitem.Index = 5;
            this.mnu_pasteitem.Text = "項目の貼り付け(&P)\tCtrl+V";
            this.mnu_pasteitem.Click += new System.EventHandler(this.mnu_pasteitem_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 6;
            this.menuItem11.Text = "-";
            // 
            // mnu_pop_sort
            // 
            this.mnu_pop_sort.Index = 7;
            this.mnu_pop_sort.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_sortbyname,
            this.mnu_sortbyext,
            this.mnu_sortbycomment,
            this.mnu_sortbyseqno});
            this.mnu_pop_sort.Text = "項目のソート(&S)";
            // 
            // mnu_sortbyname
            // 
            this.mnu_sortbyname.Index = 0;
            this.mnu_sortbyname.Text = "名前順でソート(&F)";
            this.mnu_sortbyname.Click += new System.EventHandler(this.mnu_sortbyname_Click);
            // 
            // mnu_sortbyext
            // 
            this.mnu_sortbyext.Index = 1;
            this.mnu_sortbyext.Text = "拡張子順でソート(&E)";
            this.mnu_sortbyext.Click += new System.EventHandler(this.mnu_sortbyext_Click);
            // 
            // mnu_sortbycomment
            // 
            this.mnu_sortbycomment.Index = 2;
            this.mnu_sortbycomment.Text = "コメント内容でソート(&C)";
            this.mnu_sortbycomment.Click += new System.EventHandler(this.mnu_sortbycomment_Click);
            // 
            // mnu_sortbyseqno
            // 
            this.mnu_sortbyseqno.Index = 3;
            this.mnu_sortbyseqno.Text = "項目の記憶順でソート(&I)";
            this.mnu_sortbyseqno.Click += new System.EventHandler(this.mnu_sortbyseqno_Click);
            // 
            // mnu_pop_mark
            // 
            this.mnu_pop_mark.Index = 8;
            this.mnu_pop_mark.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_marksetall,
            this.mnu_markunsetall,
            this.menuItem42,
            this.mnu_delbymark,
            this.mnu_orgcopy,
            this.mnu_orgmove});
            this.mnu_pop_mark.Text = "項目のマーク(&M)";
            // 
            // mnu_marksetall
            // 
            this.mnu_marksetall.Index = 0;
            this.mnu_marksetall.Text = "全項目にマーク付加(&N)\tShift+N";
            this.mnu_marksetall.Click += new System.EventHandler(this.mnu_marksetall_Click);
            // 
            // mnu_markunsetall
            // 
            this.mnu_markunsetall.Index = 1;
            this.mnu_markunsetall.Text = "全項目のマーク解除(&F)\tShift+F";
            this.mnu_markunsetall.Click += new System.EventHandler(this.mnu_markunsetall_Click);
            // 
            // menuItem42
            // 
            this.menuItem42.Index = 2;
            this.menuItem42.Text = "-";
            // 
            // mnu_delbymark
            // 
            this.mnu_delbymark.Index = 3;
            this.mnu_delbymark.Text = "マーク項目を削除(&D)\tShift+Del";
            this.mnu_delbymark.Click += new System.EventHandler(this.mnu_delbymark_Click);
            // 
            // mnu_orgcopy
            // 
            this.mnu_orgcopy.Index = 4;
            this.mnu_orgcopy.Text = "マーク項目のオリジナルファイルをコピー(&C)...";
            this.mnu_orgcopy.Click += new System.EventHandler(this.mnu_orgcopy_Click);
            // 
            // mnu_orgmove
            // 
            this.mnu_orgmove.Index = 5;
            this.mnu_orgmove.Text = "マーク項目のオリジナルファイルを移動(&V)...";
            this.mnu_orgmove.Click += new System.EventHandler(this.mnu_orgmove_Click);
            // 
            // mnu_pop_markPlane
            // 
            this.mnu_pop_markPlane.Index = 9;
            this.mnu_pop_markPlane.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_markPlane1,
            this.mnu_markPlane2,
            this.mnu_markPlane3});
            this.mnu_pop_markPlane.Text = "マークページの切り替え(&X)";
            // 
            // mnu_markPlane1
            // 
            this.mnu_markPlane1.Index = 0;
            this.mnu_markPlane1.RadioCheck = true;
            this.mnu_markPlane1.Text = "ページ1(&1)\tCtrl+M";
            this.mnu_markPlane1.Click += new System.EventHandler(this.mnu_markPlane1_Click);
            // 
            // mnu_markPlane2
            // 
            this.mnu_markPlane2.Index = 1;
            this.mnu_markPlane2.RadioCheck = true;
            this.mnu_markPlane2.Text = "ページ2(&2)\tCtrl+M";
            this.mnu_markPlane2.Click += new System.EventHandler(this.mnu_markPlane2_Click);
            // 
            // mnu_markPlane3
            // 
            this.mnu_markPlane3.Index = 2;
            this.mnu_markPlane3.RadioCheck = true;
            this.mnu_markPlane3.Text = "ページ3(&3)\tCtrl+M";
            this.mnu_markPlane3.Click += new System.EventHandler(this.mnu_markPlane3_Click);
            // 
            // menuItem34
            // 
            this.menuItem34.Index = 10;
            this.menuItem34.Text = "-";
            // 
            // mnu_buildSeqno
            // 
            this.mnu_buildSeqno.Index = 11;
            this.mnu_buildSeqno.Text = "現在の項目順を記憶(&I)";
            this.mnu_buildSeqno.Click += new System.EventHandler(this.mnu_buildSeqno_Click);
            // 
            // mnu_pop_base2
            // 
            this.mnu_pop_base2.Enabled = false;
            this.mnu_pop_base2.Index = 2;
            this.mnu_pop_base2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_commentExport,
            this.mnu_commentImport,
            this.mnu_copyComment,
            this.menuItem49,
            this.mnu_find,
            this.mnu_findnext,
            this.menuItem52,
            this.mnu_checkExist,
            this.mnu_rebuildThumb});
            this.mnu_pop_base2.Text = "拡張(&X)";
            // 
            // mnu_commentExport
            // 
            this.mnu_commentExport.Index = 0;
            this.mnu_commentExport.Text = "コメント内容のエクスポート(&E)...";
            this.mnu_commentExport.Click += new System.EventHandler(this.mnu_commentExport_Click);
            // 
            // mnu_commentImport
            // 
            this.mnu_commentImport.Index = 1;
            this.mnu_commentImport.Text = "コメント内容のインポート(&I)...";
            this.mnu_commentImport.Click += new System.EventHandler(this.mnu_commentImport_Click);
            // 
            // mnu_copyComment
            // 
            this.mnu_copyComment.Index = 2;
            this.mnu_copyComment.Text = "選択項目のコメントをマーク項目のコメントへ複写(&C)";
            this.mnu_copyComment.Click += new System.EventHandler(this.mnu_copyComment_Click);
            // 
            // menuItem49
            // 
            this.menuItem49.Index = 3;
            this.menuItem49.Text = "-";
            // 
            // mnu_find
            // 
            this.mnu_find.Index = 4;
            this.mnu_find.Shortcut = System.Windows.Forms.Shortcut.AltF3;
            this.mnu_find.Text = "検索(&F)...";
            this.mnu_find.Click += new System.EventHandler(this.mnu_find_Click);
            // 
            // mnu_findnext
            // 
            this.mnu_findnext.Enabled = false;
            this.mnu_findnext.Index = 5;
            this.mnu_findnext.Shortcut = System.Windows.Forms.Shortcut.F3;
            this.mnu_findnext.Text = "次を検索(&N)";
            this.mnu_findnext.Click += new System.EventHandler(this.mnu_findnext_Click);
            // 
            // menuItem52
            // 
            this.menuItem52.Index = 6;
            this.menuItem52.Text = "-";
            // 
            // mnu_checkExist
            // 
            this.mnu_checkExist.Index = 7;
            this.mnu_checkExist.Text = "オリジナルファイルの存在チェック(&X)";
            this.mnu_checkExist.Click += new System.EventHandler(this.mnu_checkExist_Click);
            // 
            // mnu_rebuildThumb
            // 
            this.mnu_rebuildThumb.Index = 8;
            this.mnu_rebuildThumb.Text = "項目サムネイルの再構築(&R)";
            this.mnu_rebuildThumb.Click += new System.EventHandler(this.mnu_rebuildThumb_Click);
            // 
            // mnu_pop_base3
            // 
            this.mnu_pop_base3.Enabled = false;
            this.mnu_pop_base3.Index = 3;
            this.mnu_pop_base3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_pagePrev,
            this.mnu_pageNext,
            this.mnu_pageTop,
            this.mnu_pageEnd,
            this.menuItem30,
            this.mnu_view,
            this.mnu_viewExt,
            this.mnu_start});
            this.mnu_pop_base3.Text = "表示(&V)";
            // 
            // mnu_pagePrev
            // 
            this.mnu_pagePrev.Index = 0;
            this.mnu_pagePrev.Text = "前ページ(&P)\tPage Up";
            this.mnu_pagePrev.Click += new System.EventHandler(this.mnu_pagePrev_Click);
            // 
            // mnu_pageNext
            // 
            this.mnu_pageNext.Index = 1;
            this.mnu_pageNext.Text = "次ページ(&N)\tPage Down";
            this.mnu_pageNext.Click += new System.EventHandler(this.mnu_pageNext_Click);
            // 
            // mnu_pageTop
            // 
            this.mnu_pageTop.Index = 2;
            this.mnu_pageTop.Text = "先頭ページ(&T)\tCtrl+Page Up";
            this.mnu_pageTop.Click += new System.EventHandler(this.mnu_pageTop_Click);
            // 
            // mnu_pageEnd
            // 
            this.mnu_pageEnd.Index = 3;
            this.mnu_pageEnd.Text = "最終ページ(&E)\tCtrl+Page Down";
            this.mnu_pageEnd.Click += new System.EventHandler(this.mnu_pageEnd_Click);
            // 
            // menuItem30
            // 
            this.menuItem30.Index = 4;
            this.menuItem30.Text = "-";
            // 
            // mnu_view
            // 
            this.mnu_view.Index = 5;
            this.mnu_view.Text = "内部ビューアで表示(&V)\tEnter";
            this.mnu_view.Click += new System.EventHandler(this.mnu_view_Click);
            // 
            // mnu_viewExt
            // 
            this.mnu_viewExt.Index = 6;
            this.mnu_viewExt.Text = "外部ビューアで表示(&P)\tShift+Enter";
            this.mnu_viewExt.Click += new System.EventHandler(this.mnu_viewExt_Click);
            // 
            // mnu_start
            // 
            this.mnu_start.Index = 7;
            this.mnu_start.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.mnu_start.Text = "スライド表示の開始(&S)";
            this.mnu_start.Click += new System.EventHandler(this.mnu_start_Click);
            // 
            // mnu_pop_base4
            // 
            this.mnu_pop_base4.Index = 4;
            this.mnu_pop_base4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_help,
            this.menuItem7,
            this.mnu_about,
            this.menuItem31,
            this.mnu_volctrl,
            this.mnu_associateExt,
            this.mnu_config});
            this.mnu_pop_base4.Text = "ヘルプ(&H)";
            // 
            // mnu_help
            // 
            this.mnu_help.Index = 0;
            this.mnu_help.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.mnu_help.Text = "ヘルプの目次(&H)";
            this.mnu_help.Click += new System.EventHandler(this.mnu_help_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 1;
            this.menuItem7.Text = "-";
            // 
            // mnu_about
            // 
            this.mnu_about.Index = 2;
            this.mnu_about.Text = "バージョン情報(&A)...";
            this.mnu_about.Click += new System.EventHandler(this.mnu_about_Click);
            // 
            // menuItem31
            // 
            this.menuItem31.Index = 3;
            this.menuItem31.Text = "-";
            // 
            // mnu_volctrl
            // 
            this.mnu_volctrl.Index = 4;
            this.mnu_volctrl.Text = "ボリュームコントロールの起動(&L)";
            this.mnu_volctrl.Click += new System.EventHandler(this.mnu_volctrl_Click);
            // 
            // mnu_associateExt
            // 
            this.mnu_associateExt.Index = 5;
            this.mnu_associateExt.Text = "拡張子の関連付け(&C)";
            this.mnu_associateExt.Click += new System.EventHandler(this.mnu_associateExt_Click);
            // 
            // mnu_config
            // 
            this.mnu_config.Index = 6;
            this.mnu_config.Text = "環境設定(&O)...";
            this.mnu_config.Click += new System.EventHandler(this.mnu_config_Click);
            // 
            // toolBar1
            // 
            this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar1.AutoSize = false;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButton_new,
            this.toolBarButton_open,
            this.toolBarButton_save,
            this.toolBarButton_exit,
            this.toolBarButton_prop,
            this.toolBarButton1,
            this.toolBarButton_add,
            this.toolBarButton_del,
            this.toolBarButton2,
            this.toolBarButton_sort1,
            this.toolBarButton_sort2,
            this.toolBarButton_order,
            this.toolBarButton3,
            this.toolBarButton_prev,
            this.toolBarButton_next,
            this.toolBarButton4,
            this.toolBarButton_view,
            this.toolBarButton_start});
            this.toolBar1.ButtonSize = new System.Drawing.Size(23, 22);
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList_toolbar;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(632, 24);
            this.toolBar1.TabIndex = 1;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // toolBarButton_new
            // 
            this.toolBarButton_new.ImageIndex = 0;
            this.toolBarButton_new.Tag = this.mnu_new;
            this.toolBarButton_new.ToolTipText = "カタログファイルを新規作成します。";
            // 
            // toolBarButton_open
            // 
            this.toolBarButton_open.ImageIndex = 1;
            this.toolBarButton_open.Tag = this.mnu_open;
            this.toolBarButton_open.ToolTipText = "指定されたカタログファイルを開き、項目を表示します。";
            // 
            // toolBarButton_save
            // 
            this.toolBarButton_save.ImageIndex = 2;
            this.toolBarButton_save.Tag = this.mnu_saveovw;
            this.toolBarButton_save.ToolTipText = "現在の項目内容をカタログファイルに上書き保存します。";
            // 
            // toolBarButton_exit
            // 
            this.toolBarButton_exit.ImageIndex = 3;
            this.toolBarButton_exit.Tag = this.mnu_exit;
            this.toolBarButton_exit.ToolTipText = "カタログマネージャ4を終了します。";
            // 
            // toolBarButton_prop
            // 
            this.toolBarButton_prop.ImageIndex = 4;
            this.toolBarButton_prop.Tag = this.mnu_config;
            this.toolBarButton_prop.ToolTipText = "カタログマネージャ4のプロパティを設定します。";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton_add
            // 
            this.toolBarButton_add.ImageIndex = 5;
            this.toolBarButton_add.Tag = this.mnu_add;
            this.toolBarButton_add.ToolTipText = "カタログに項目を追加します。";
            // 
            // toolBarButton_del
            // 
            this.toolBarButton_del.ImageIndex = 6;
            this.toolBarButton_del.Tag = this.mnu_del;
            this.toolBarButton_del.ToolTipText = "選択された項目をカタログから削除します。";
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton_sort1
            // 
            this.toolBarButton_sort1.ImageIndex = 7;
            this.toolBarButton_sort1.Tag = this.mnu_sortbyname;
            this.toolBarButton_sort1.ToolTipText = "項目をファイル名順にソートします。";
            // 
            // toolBarButton_sort2
            // 
            this.toolBarButton_sort2.ImageIndex = 8;
            this.toolBarButton_sort2.Tag = this.mnu_sortbyext;
            this.toolBarButton_sort2.ToolTipText = "項目を拡張子順にソートします。";
            // 
            // toolBarButton_order
            // 
            this.toolBarButton_order.DropDownMenu = this.contextMenu_order;
            this.toolBarButton_order.ImageIndex = 13;
            this.toolBarButton_order.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.toolBarButton_order.ToolTipText = "ソートの昇順・降順を切り替えます。";
            // 
            // contextMenu_order
            // 
            this.contextMenu_order.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_sortorder1,
            this.mnu_sortorder2});
            this.contextMenu_order.Popup += new System.EventHandler(this.contextMenu_order_Popup);
            // 
            // mnu_sortorder1
            // 
            this.mnu_sortorder1.Index = 0;
            this.mnu_sortorder1.RadioCheck = true;
            this.mnu_sortorder1.Text = "昇順";
            this.mnu_sortorder1.Click += new System.EventHandler(this.mnu_sortorder_Click);
            // 
            // mnu_sortorder2
            // 
            this.mnu_sortorder2.Index = 1;
            this.mnu_sortorder2.RadioCheck = true;
            this.mnu_sortorder2.Text = "降順";
            this.mnu_sortorder2.Click += new System.EventHandler(this.mnu_sortorder_Click);
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton_prev
            // 
            this.toolBarButton_prev.ImageIndex = 9;
            this.toolBarButton_prev.Tag = this.mnu_pagePrev;
            this.toolBarButton_prev.ToolTipText = "前ページを表示します。";
            // 
            // toolBarButton_next
            // 
            this.toolBarButton_next.ImageIndex = 10;
            this.toolBarButton_next.Tag = this.mnu_pageNext;
            this.toolBarButton_next.ToolTipText = "次ページを表示します。";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton_view
            // 
            this.toolBarButton_view.ImageIndex = 11;
            this.toolBarButton_view.Tag = this.mnu_view;
            this.toolBarButton_view.ToolTipText = "選択された項目を表示します。";
            // 
            // toolBarButton_start
            // 
            this.toolBarButton_start.DropDownMenu = this.contextMenu_start;
            this.toolBarButton_start.ImageIndex = 12;
            this.toolBarButton_start.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.toolBarButton_start.Tag = this.mnu_start;
            this.toolBarButton_start.ToolTipText = "スライド表示を開始します。";
            // 
            // contextMenu_start
            // 
            this.contextMenu_start.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_effect_none,
            this.mnu_effect_ovwrap,
            this.mnu_effect_fin,
            this.mnu_effect_fout,
            this.mnu_effect_finfout,
            this.mnu_effect_mozaic,
            this.menuItem5,
            this.mnu_slmark_na,
            this.mnu_slmark_with,
            this.mnu_slmark_without});
            this.contextMenu_start.Popup += new System.EventHandler(this.contextMenu_start_Popup);
            // 
            // mnu_effect_none
            // 
            this.mnu_effect_none.Index = 0;
            this.mnu_effect_none.RadioCheck = true;
            this.mnu_effect_none.Text = "エフェクトなし";
            this.mnu_effect_none.Click += new System.EventHandler(this.mnu_effect_Click);
            // 
            // mnu_effect_ovwrap
            // 
            this.mnu_effect_ovwrap.Index = 1;
            this.mnu_effect_ovwrap.RadioCheck = true;
            this.mnu_effect_ovwrap.Text = "オーバーラップ";
            this.mnu_effect_ovwrap.Click += new System.EventHandler(this.mnu_effect_Click);
            // 
            // mnu_effect_fin
            // 
            this.mnu_effect_fin.Index = 2;
            this.mnu_effect_fin.RadioCheck = true;
            this.mnu_effect_fin.Text = "フェードイン";
            this.mnu_effect_fin.Click += new System.EventHandler(this.mnu_effect_Click);
            // 
            // mnu_effect_fout
            // 
            this.mnu_effect_fout.Index = 3;
            this.mnu_effect_fout.RadioCheck = true;
            this.mnu_effect_fout.Text = "フェードアウト";
            this.mnu_effect_fout.Click += new System.EventHandler(this.mnu_effect_Click);
            // 
            // mnu_effect_finfout
            // 
            this.mnu_effect_finfout.Index = 4;
            this.mnu_effect_finfout.RadioCheck = true;
            this.mnu_effect_finfout.Text = "フェードイン・フェードアウト";
            this.mnu_effect_finfout.Click += new System.EventHandler(this.mnu_effect_Click);
            // 
            // mnu_effect_mozaic
            // 
            this.mnu_effect_mozaic.Index = 5;
            this.mnu_effect_mozaic.RadioCheck = true;
            this.mnu_effect_mozaic.Text = "モザイク";
            this.mnu_effect_mozaic.Click += new System.EventHandler(this.mnu_effect_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 6;
            this.menuItem5.Text = "-";
            // 
            // mnu_slmark_na
            // 
            this.mnu_slmark_na.Index = 7;
            this.mnu_slmark_na.RadioCheck = true;
            this.mnu_slmark_na.Text = "マーク項目を無視";
            this.mnu_slmark_na.Click += new System.EventHandler(this.mnu_slmark_Click);
            // 
            // mnu_slmark_with
            // 
            this.mnu_slmark_with.Index = 8;
            this.mnu_slmark_with.RadioCheck = true;
            this.mnu_slmark_with.Text = "マーク項目のみを対象";
            this.mnu_slmark_with.Click += new System.EventHandler(this.mnu_slmark_Click);
            // 
            // mnu_slmark_without
            // 
            this.mnu_slmark_without.Index = 9;
            this.mnu_slmark_without.RadioCheck = true;
            this.mnu_slmark_without.Text = "マーク項目を非対象";
            this.mnu_slmark_without.Click += new System.EventHandler(this.mnu_slmark_Click);
            // 
            // imageList_toolbar
            // 
            this.imageList_toolbar.ColorDepth = System.Windows.Forms.ColorDepth.Depth4Bit;
            this.imageList_toolbar.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_toolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_toolbar.ImageStream")));
            this.imageList_toolbar.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 320);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(40, 16);
            this.progressBar1.TabIndex = 2;
            // 
            // timer_cmnopen
            // 
            this.timer_cmnopen.Tick += new System.EventHandler(this.timer_cmnopen_Tick);
            // 
            // contextMenu_panel
            // 
            this.contextMenu_panel.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_cpnl_thumbreload,
            this.mnu_cpnl_thumbauto,
            this.mnu_cpnl_orgcopy,
            this.menuItem8,
            this.mnu_cpnl_markadd,
            this.mnu_cpnl_markdel,
            this.menuItem12,
            this.mnu_cpnl_edit});
            this.contextMenu_panel.Popup += new System.EventHandler(this.contextMenu_panel_Popup);
            // 
            // mnu_cpnl_thumbreload
            // 
            this.mnu_cpnl_thumbreload.Index = 0;
            this.mnu_cpnl_thumbreload.Text = "この項目のサムネイルを再ロードする(&R)";
            this.mnu_cpnl_thumbreload.Click += new System.EventHandler(this.mnu_cpnl_thumbreload_Click);
            // 
            // mnu_cpnl_thumbauto
            // 
            this.mnu_cpnl_thumbauto.Index = 1;
            this.mnu_cpnl_thumbauto.Text = "このカタログ項目のサムネイルを自動設定する(&A)";
            this.mnu_cpnl_thumbauto.Click += new System.EventHandler(this.mnu_cpnl_thumbauto_Click);
            // 
            // mnu_cpnl_orgcopy
            // 
            this.mnu_cpnl_orgcopy.Index = 2;
            this.mnu_cpnl_orgcopy.Text = "この項目のオリジナルファイルをコピーする(&C)";
            this.mnu_cpnl_orgcopy.Click += new System.EventHandler(this.mnu_cpnl_orgcopy_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 3;
            this.menuItem8.Text = "-";
            // 
            // mnu_cpnl_markadd
            // 
            this.mnu_cpnl_markadd.Index = 4;
            this.mnu_cpnl_markadd.Text = "この項目にマークを付加する(&M)";
            this.mnu_cpnl_markadd.Click += new System.EventHandler(this.mnu_cpnl_markadd_Click);
            // 
            // mnu_cpnl_markdel
            // 
            this.mnu_cpnl_markdel.Index = 5;
            this.mnu_cpnl_markdel.Text = "この項目のマークを解除する(&M)";
            this.mnu_cpnl_markdel.Click += new System.EventHandler(this.mnu_cpnl_markdel_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 6;
            this.menuItem12.Text = "-";
            // 
            // mnu_cpnl_edit
            // 
            this.mnu_cpnl_edit.Index = 7;
            this.mnu_cpnl_edit.Text = "項目内容の編集(&E)...";
            this.mnu_cpnl_edit.Click += new System.EventHandler(this.mnu_cpnl_edit_Click);
            // 
            // Talnelin_F01
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(632, 337);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.statusBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.Name = "Talnelin_F01";
            this.Text = "カタログマネージャ4";
            this.Load += new System.EventHandler(this.Talnelin_F01_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusbar_100)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusbar_size)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusbar_bpp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusbar_common)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// その昔のWinMainに相当します。Cの時はWinMainでした
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The STAThread attribute on Main puts the UI thread in a single-threaded apartment,
			// which Windows Forms clipboard and OLE drag-and-drop require.
			Application.Run(new Talnelin_F01());
		}

		/// <summary>
		/// このフォームのLoadイベントに関連付けられました。
		/// ユーザーインターフェイスが初期化される前に発生します。
		/// </summary>
		private void Talnelin_F01_Load(object sender, System.EventArgs e)
		{
            // GetCommandLineArgs returns the program path at index 0, so index 1 is the first real
            // argument, for example a .cmn path passed by the shell association set up in
            // mnu_associateExt_Click.
            string[] strs = Environment.GetCommandLineArgs();
            if (strs.Length > 1)
			{
				m_cmnfile  = strs[1];
				// Only the first argument is used. The file is opened from timer_cmnopen_Tick once
				// the form has finished loading, not from inside Load.
				timer_cmnopen.Interval = 10; // コントロール生成前に処理しない為
				timer_cmnopen.Enabled  = true;
			}
		}

		/// <summary>
		/// タイマーイベントを処理する
		/// </summary>
		private void timer_cmnopen_Tick(object sender, System.EventArgs e)
		{
			// The timer is disabled first so the tick runs only once; an empty m_cmnfile leaves
			// the window with no catalog.
			timer_cmnopen.Enabled = false;
			if (m_cmnfile != "")
			{
				cf_Open(m_cmnfile);
			}
		}

		/// <summary>
		/// Talnelin_F01がリサイズされる時に発生します。
		/// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Recomputes how many panel units fit the new client area and rebuilds the board only
            // when that grid changes, carrying the selection and the list over to the new board.
            base.OnResize(e);

            // 最小化時は処理しない
            if (WindowState == FormWindowState.Minimized)
            {
                // Nothing is rebuilt while minimized, because the client area then does not
                // reflect a usable size.
                return;
            }

            // resize処理
            int idxLeft = -1;
            int idxRight = -1;
            int cols, rows;
            Size szClient = new Size(ClientSize.Width, ClientSize.Height);
            // Only the area between the toolbar and the status bar is available to the board.
            szClient.Height -= statusBar1.Height + toolBar1.Height;
            // CalcPanelUnits converts that area into the number of cols and rows that fit.
            CPanelBoard.CalcPanelUnits(szClient, out cols, out rows);
            if (m_cpboard != null)
            {
                // Same grid as the existing board: the window is only snapped to the board's exact
                // pixel size plus both bars, and the board is kept.
                if (cols == m_cpboard.X && rows == m_cpboard.Y)
                {
                    this.ClientSize = new Size(
                        m_cpboard.Width,
                        m_cpboard.Height + statusBar1.Height + toolBar1.Height
                    );
                    return;
                }
                // 選択情報を保管して破棄
                idxLeft = m_cpboard.SelectedLeftIndex;
                // The selection range is saved before disposal and passed to AttachCItemList
                // below, so it survives the rebuild.
                idxRight = m_cpboard.SelectedRightIndex;
                m_cpboard.Dispose();

            }
            // At least 3 columns and 1 row, so a computed grid of 1 by 0 still becomes a 3 by 1
            // board.
            cols = Math.Max(3, cols);
            rows = Math.Max(1, rows);
            // The constructor takes rows first and cols second.
            m_cpboard = new CPanelBoard(rows, cols);
            m_cpboard.Parent = this;
            m_cpboard.Location = new Point(0, toolBar1.Height);

            // イベントのハンドラの追加
            m_cpboard.CPanelBoardPageChanged += new CPanelBoard.CPanelBoardPageChangedEventHandler(m_cpboard_CPanelBoardPageChanged);
            // A new board starts with no subscribers, so every board event is wired again after
            // each rebuild; a handler left out of this list would stop being called after the
            // first resize.
            m_cpboard.CPanelBoardLeftSelectChanged += new CPanelBoard.CPanelBoardLeftSelectChangedEventHandler(m_cpboard_CPanelBoardLeftSelectChanged);
            m_cpboard.CPanelBoardCItemDelete += new CPanelBoard.CPanelBoardCItemDeleteEventHandler(m_cpboard_CPanelBoardCItemDelete);
            m_cpboard.CPanelBoardCItemAdd += new CPanelBoard.CPanelBoardCItemAddEventHandler(m_cpboard_CPanelBoardCItemAdd);
            m_cpboard.CPanelBoardCItemView += new CPanelBoard.CPanelBoardCItemViewEventHandler(m_cpboard_CPanelBoardCItemView);
            m_cpboard.CPanelBoardCItemEdit += new CPanelBoard.CPanelBoardCItemEditEventHandler(m_cpboard_CPanelBoardCItemEdit);
            m_cpboard.CPanelBoardCItemContext += new CPanelBoard.CPanelBoardCItemContextEventHandler(m_cpboard_CPanelBoardCItemContext);
            m_cpboard.CPanelBoardCItemChenged += new CPanelBoard.CPanelBoardCItemChangedEventHandler(m_cpboard_CPanelBoardCItemChenged);
            m_cpboard.CPanelBoardCItemPaste += new CPanelBoard.CPanelBoardCItemPasteEventHandler(m_cpboard_CPanelBoardCItemPaste);

            // サイズ変更
            m_cpboard.Focus();
            // The client area is set to fit the new board exactly. The OnResize this raises takes
            // the matching-grid branch when CalcPanelUnits yields the same grid for that size.
            this.ClientSize = new Size(
                m_cpboard.Width,
                m_cpboard.Height + statusBar1.Height + toolBar1.Height
            );

            // リストがあれば関連付ける
            if (m_cilist != null)
            {
                // Attaches the current catalog with the saved selection; idxLeft and idxRight stay
                // -1 when there was no previous board.
                m_cpboard.AttachCItemList(m_cilist, idxLeft, idxRight);
            }
        }

		/// <summary>
		/// Forms close event
		/// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // A prompt appears only when a catalog exists and its Changed flag is set; otherwise
            // the form closes directly.
            if (m_cilist != null && m_cilist.Changed)
            {
                DialogResult ansMB = MessageBox.Show(this,
                    "カタログは変更されています. 変更を保存せずにクローズしてもよろしいですか？",
                    "カタログマネージャ4を閉じる",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question
                );
                // Cancel keeps the window open by setting e.Cancel.
                if (ansMB == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                // A No answer saves: to m_cmnfile when the catalog has a file, otherwise to a name
                // chosen in Save As. Cancelling that dialog returns an empty string and nothing is
                // written.
                if (ansMB == DialogResult.No)
                {
                    string fname;
                    if (m_cmnfile == "")
                    {
                        fname = cf_SaveSelect(m_cmnfile_can);
                    }
                    else
                    {
                        fname = m_cmnfile;
                    }
                    if (fname != "")
                    {
                        cf_Save(fname);
                    }
                }
                // Reached for both Yes and No; the list is cleared whether or not it was saved.
                m_cilist.Clear();
            }
        }

		/// <summary>
		/// Forms closed event
		/// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

	#region 各イベント処理 
        /// <summary>
        /// OnMenuStart event
        /// </summary>
        protected override void OnMenuStart(EventArgs e)
        {
            // Recomputes enable and check states from the current list and board every time a
            // top-level menu opens. Paste is enabled from the board's clipboard check for the
            // CiItem[] format name, even while the list is empty.
            base.OnMenuStart(e);
            int i;
            // メニューイネーブル、およびチェック
            if (m_cilist != null && m_cilist.Count > 0)
            {
                // 各メニューを有効に
                mnu_saveas.Enabled = true;
                mnu_saveovw.Enabled = true;
                mnu_editItem.Enabled = true;
                mnu_copyitem.Enabled = true;
                mnu_del.Enabled = true;
                mnu_pop_sort.Enabled = true;
                mnu_pop_mark.Enabled = true;
                mnu_pop_markPlane.Enabled = true;
                mnu_buildSeqno.Enabled = true;
                mnu_pop_base2.Enabled = true;
                mnu_pop_base3.Enabled = true;
                // ページ選択
                if (m_cpboard.CurPage <= 1)
                {
                    // Pages count from 1, so on page 1 the previous and first-page items are
                    // disabled.
                    mnu_pagePrev.Enabled = false;
                    mnu_pageTop.Enabled = false;
                }
                else
                {
                    mnu_pagePrev.Enabled = true;
                    mnu_pageTop.Enabled = true;
                }
                // On the last page, where CurPage has reached MaxPage, the next and last-page
                // items are disabled.
                if (m_cpboard.CurPage >= m_cpboard.MaxPage)
                {
                    mnu_pageNext.Enabled = false;
                    mnu_pageEnd.Enabled = false;
                }
                else
                {
                    mnu_pageNext.Enabled = true;
                    mnu_pageEnd.Enabled = true;
                }
                // マークモード
                for (i = 0; i < 3; i++)
                {
                    m_mplane_menu[i].Checked = false;
                }
                // Exactly one plane item ends up checked; MarkPlane 0 to 2 indexes m_mplane_menu
                // directly.
                m_mplane_menu[m_cpboard.MarkPlane].Checked = true;
                // マーク項目操作メニューのイネーブル制御
                if (m_cilist.isExistMarkedItem(m_cpboard.MarkPlane))
                {
                    // Delete, copy and move of marked items need at least one item marked on the
                    // current plane.
                    mnu_delbymark.Enabled = true;
                    mnu_orgcopy.Enabled = true;
                    mnu_orgmove.Enabled = true;
                }
                else
                {
                    mnu_delbymark.Enabled = false;
                    mnu_orgcopy.Enabled = false;
                    mnu_orgmove.Enabled = false;
                }
            }
            else
            {
                // 各メニューをグレー化
                mnu_saveas.Enabled = false;
                mnu_saveovw.Enabled = false;
                mnu_editItem.Enabled = false;
                mnu_copyitem.Enabled = false;
                mnu_del.Enabled = false;
                mnu_pop_sort.Enabled = false;
                mnu_pop_mark.Enabled = false;
                mnu_pop_markPlane.Enabled = false;
                mnu_buildSeqno.Enabled = false;
                mnu_pop_base2.Enabled = false;
                mnu_pop_base3.Enabled = false;
            }
            // クリップボードチェック
            mnu_pasteitem.Enabled = m_cpboard.ClipboardCheck(typeof(CiItem[]).ToString());

            // 最近使ったカタログメニュー更新
            load_openHistory();
            // load_openHistory rereads the profile on every menu open, so paths saved by another
            // running instance show up here. For example, a slot 3 holding a.cmn shows as "&3
            // a.cmn" with access key 3; empty slots are hidden, and the submenu is disabled when
            // all ten are empty.
            int cnt = 0;
            for (i = 0; i < 10; i++)
            {
                if (m_openhist[i] != "")
                {
                    m_openhist_menu[i].Text = String.Format("&{0} {1}", i, m_openhist[i]);
                    m_openhist_menu[i].Visible = true;
                    cnt++;
                }
                else
                {
                    m_openhist_menu[i].Visible = false;
                }
            }
            if (cnt == 0)
            {
                mnu_pop_recent.Enabled = false;
            }
            else
            {
                mnu_pop_recent.Enabled = true;
            }
        }
		/// <summary>
		/// キー押下イベントハンドラ
		/// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // KeyPreview is set, so the form sees keys before its child controls. Alt+Enter
            // appears in the menu only as text, so this handler implements it by clicking
            // mnu_editItem.
            switch (e.KeyData)
            {
                case Keys.Alt | Keys.Return: // 項目内容の編集
                    mnu_editItem.PerformClick();
                    break;
            }
        }
		/// <summary>
		/// ドラッグ状態イベント
		/// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Files dropped from outside are always offered as a copy.
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                drgevent.Effect = DragDropEffects.Copy;
            }
            else if (drgevent.Data.GetDataPresent(typeof(CiItem[])))
            {
                // 自分のオーナー時は入れ替え
                if (m_cpboard.isDragOwner)
                {
                    // When the board reports itself as the drag owner, the drop reorders items, so
                    // the effect is Move.
                    drgevent.Effect = DragDropEffects.Move;
                    return;
                }
                else
                {
                    // SHIFTキーを押していると移動
                    if ((drgevent.KeyState & 0x04) != 0)
                    {
                        // KeyState bit 0x04 is the Shift key: with Shift a drag from another
                        // window shows Move, otherwise Copy. OnDragDrop pastes in both cases; only
                        // the reported effect differs.
                        drgevent.Effect = DragDropEffects.Move;
                        return;
                    }
                    else
                    {
                        drgevent.Effect = DragDropEffects.Copy;
                        return;
                    }
                }
            }
            else
            {
                // Any other kind of data is refused.
                drgevent.Effect = DragDropEffects.None;
            }
        }
		/// <summary>
		/// ドロップ終了イベント
		/// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            // Activates this window before any progress or error dialog that the add may show.
            Activate();
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
                if (files != null && files.Length > 0)
                {
                    // 再帰追加
                    for (int i = 0; i < files.Length; i++)
                    {
                        // A single directory anywhere in the drop sends the whole array, files
                        // included, through ci_AddHelper, which scans folders recursively and
                        // collects no per-file errors.
                        if ((((FileAttributes)File.GetAttributes(files[i])) & FileAttributes.Directory) != 0)
                        {
                            ci_AddHelper(files);
                            return; // 復帰
                        }
                    }
                    // 通常の追加
                    ArrayList alerr = new ArrayList();
                    // Plain files use the ci_Add overload that records failures; any failures are
                    // then listed in Talnelin_F04 with its extra button hidden.
                    ci_Add(files, ref alerr);
                    if (alerr.Count > 0)
                    {
                        Talnelin_F04 frmerr = new Talnelin_F04(ref alerr);
                        frmerr.ButtonVisible = false;
                        frmerr.LabelText = "カタログ項目の追加で以下のエラーが発生しました.";
                        frmerr.ShowDialog(this);
                        frmerr.Dispose();
                    }
                    alerr.Clear();
                }
            }
            else if (drgevent.Data.GetDataPresent(typeof(CiItem[])))
            {
                // The data stored under the CiItem[] type is a packed uint, not the items: the
                // high 16 bits hold itop and the low 16 bits hold iend as a signed short. For
                // 0x0003FFFF, itop is 3 and iend is (short)0xFFFF, which is -1.
                uint wItem = (uint)drgevent.Data.GetData(typeof(CiItem[]));
                int itop = (int)(wItem >> 16);
                int iend = (int)(short)(wItem & 0x0000ffff);
                // The dragged items themselves come from the board's clipboard slot named
                // Zalmevio.CiItemDrag.
                CiItem[] ciClipboard = (CiItem[])m_cpboard.ClipboardGet("Zalmevio.CiItemDrag");
                // マウス位置情報に応じて分岐
                if (!m_cpboard.isDragOwner)
                {
                    // A drag from another window is handled like a paste: items whose original
                    // file is already in the list are skipped.
                    ci_Paste(ciClipboard);
                    return;
                }
                // 自パネル上の動作は入れ替え
                int idrop = m_cpboard.CalcDropIndex(drgevent.X, drgevent.Y);
                // ci_Move takes either a list index or one of the special values -1, -2 and -3;
                // CalcDropIndex supplies idrop from the drop point.
                ci_Move(itop, iend, idrop, ciClipboard);
                drgevent.Effect = DragDropEffects.None;
            }
        }

		/// <summary>
		/// パネルページ切り替え通達イベント
		/// </summary>
		private void m_cpboard_CPanelBoardPageChanged(object sender)
		{
			// A page change alters the page numbers in the title and the enabled state of the
			// previous and next buttons.
			change_view_apptitle();
			change_view_toolbarButton();
		}
		/// <summary>
		/// 項目変更通達イベント
		/// </summary>
		private void m_cpboard_CPanelBoardCItemChenged(object sender)
		{
            // Refreshes the title so that its modified marker follows the list's Changed flag.
            change_view_apptitle();
		}
		/// <summary>
		/// 左パネル選択状態変更イベント
		/// </summary>
		private void m_cpboard_CPanelBoardLeftSelectChanged(object sender, int index)
		{
			// A negative index means nothing is selected, so all three info panels are cleared.
			if (index < 0)
			{
				statusbar_size.Text = "";
				statusbar_bpp.Text = "";
				statusbar_common.Text = "";
				return;
			}
			CiTypes citype = m_cilist.Item(index).ciType;
			// The range test relies on the image types lying contiguously in CiTypes from
			// CI_CAT_IMAGE_JPG to CI_CAT_IMAGE_PNG. Only those types show size and depth, for
			// example 1920×1080 and 24bpp; the comment panel is filled for every type.
			if (citype >= CiTypes.CI_CAT_IMAGE_JPG && citype <= CiTypes.CI_CAT_IMAGE_PNG)
			{
				statusbar_size.Text = String.Format("{0}×{1}", m_cilist.Item(index).orgWidth, m_cilist.Item(index).orgHeight);
				statusbar_bpp.Text  = m_cilist.Item(index).orgBpp.ToString() + "bpp";
			}
			else
			{
				statusbar_size.Text = "";
				statusbar_bpp.Text  = "";
			}
			statusbar_common.Text = m_cilist.Item(index).Comment;
		}
		/// <summary>
		/// 追加リクエスト通達イベント
		/// </summary>
		private void m_cpboard_CPanelBoardCItemAdd(object sender)
		{
			// The board's add request goes through the menu item, so it behaves exactly like the
			// menu's add command.
			mnu_add.PerformClick();
		}
		/// <summary>
		/// 削除リクエスト通達イベント
		/// </summary>
		private void m_cpboard_CPanelBoardCItemDelete(object sender, int deltype, int index)
		{
			// deltype is passed through unchanged; ci_Delete handles the values 0, 1, 16 and 17.
			ci_Delete(deltype, index);
		}
		/// <summary>
		/// 表示系リクエスト通達イベント
		/// </summary>
		private void m_cpboard_CPanelBoardCItemView(object sender, int index, int imode)
		{
			// imode 0 uses the internal viewer or player, and 1 the application associated with
			// the file.
			ci_View(index, imode);
		}
		/// <summary>
		/// 編集リクエスト通達イベント
		/// </summary>
		private void m_cpboard_CPanelBoardCItemEdit(object sender, int index)
		{
			ci_Edit(index);
		}
		/// <summary>
		/// コンテキストメニューリクエスト通達イベント
		/// </summary>
		private void m_cpboard_CPanelBoardCItemContext(object sender, int index, Point pt)
		{
			// The menu opens at pt relative to the board. Its Popup handler sets item states from
			// the board's selected item, not from index.
			contextMenu_panel.Show(m_cpboard, pt);
		}
		/// <summary>
		/// 項目貼付リクエスト通達イベント
		/// </summary>
		private void m_cpboard_CPanelBoardCItemPaste(object sender)
		{
			// Same path as the paste menu item: reads the CiItem[] format from the board's
			// clipboard and pastes without duplicates.
			CiItem[] ciClipboard = (CiItem[])m_cpboard.ClipboardGet(typeof(CiItem[]).ToString());
			ci_Paste(ciClipboard);
		}

		/// <summary>
		/// ステータスバーの描画イベントを処理する
		/// </summary>
		private void statusBar1_DrawItem(object sender, StatusBarDrawItemEventArgs sbdevent)
		{
			// プログレスバーのサイズ位置制御はCALLBACKで
			if (sbdevent.Panel == statusbar_100)
			{
				// statusbar_100 is owner-drawn so that its bounds are known here, and progressBar1
				// is laid over it. With the status bar at (0,315) and the panel at (2,2) sized
				// 100×18, the progress bar is placed at (2,316) with size 101×20.
				StatusBar sb = (StatusBar)sender;
				Rectangle b  = sbdevent.Bounds;
				// プログレスバーの原点は元の原点＋パネルの原点
				// 大きさはパネルの一回り小さい矩形
				progressBar1.SetBounds(
					sb.Location.X + b.X, sb.Location.Y + b.Y - 1,
					b.Width + 1, b.Height + 2
				);
			}
		}

		/// <summary>
		/// toolBar1のイベントを処理する
		/// </summary>
        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            ToolBarButton button = e.Button;
            // Each action button's Tag holds the MenuItem it mirrors, so a click reuses the menu
            // handlers. toolBarButton_order has no Tag and is handled before mitem is used.
            MenuItem      mitem  = (MenuItem)button.Tag;
            // The modifier state is read from the keyboard at click time, since
            // ToolBarButtonClickEventArgs carries only the button.
            bool ctrlPressed = CsWin32.CsGetAsyncKeyState(Keys.ControlKey); // CTRLキー押下操作
            bool shiftPressed = CsWin32.CsGetAsyncKeyState(Keys.ShiftKey);   // SHIFTキー押下操作

            // sort frag 
            if (button == toolBarButton_order)
            {
                // Toggles between 0, ascending with image 13, and 1, descending with image 14; the
                // next sort uses the new mode.
                m_sorder_mode = (m_sorder_mode == 0) ? 1 : 0;
                if (m_sorder_mode == 0)
                {
                    button.ImageIndex = 13;
                }
                else
                {
                    button.ImageIndex = 14;
                }
                return;
            }

            // 疑似ホットキー処理
            if (mitem == mnu_pagePrev)
            {
                // Ctrl+click on the previous button goes to the first page and on the next button
                // to the last page; Shift+click on the view button opens the external viewer.
                if (ctrlPressed)
                {
                    mnu_pageTop.PerformClick();
                    return;
                }
            }
            if (mitem == mnu_pageNext)
            {
                if (ctrlPressed)
                {
                    mnu_pageEnd.PerformClick();
                    return;
                }
            }
            if (mitem == mnu_view)
            {
                if (shiftPressed)
                {
                    mnu_viewExt.PerformClick();
                    return;
                }
            }
            mitem.PerformClick();
        }
	#endregion
	
	#region ファイル メニュー 
		/// <summary>
		/// mnu_exit_Click目次
		/// </summary>
		private void mnu_exit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// mnu_exitall_Click目次
		/// </summary>
        private void mnu_exitall_Click(object sender, System.EventArgs e)
        {
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;
            
            // 多重起動していればウィンドウを閉じる
            Process thisProcess = Process.GetCurrentProcess();
            // Candidates are processes with this process's name. Comparing main module paths while
            // ignoring case keeps only copies of this same executable.
            Process[] processes = Process.GetProcessesByName(thisProcess.ProcessName);
            
            foreach(Process process in processes)
            {
                if (process.Id != thisProcess.Id
                    && 0 == String.Compare(process.MainModule.FileName, thisProcess.MainModule.FileName, true))
                {
                    // CloseMainWindow asks each other instance to close its main window, which
                    // runs that instance's OnClosing prompt; the call returns without waiting for
                    // the close.
                    process.CloseMainWindow();
                }
            }
            
            this.Close();
        }

		/// <summary>
		/// mnu_open_Click目次
		/// </summary>
        private void mnu_open_Click(object sender, System.EventArgs e)
        {
            string fname = cf_OpenSelect("カタログファイルを開く");
            if (fname != "")
            {
                cf_Open(fname);
            }
        }
		/// <summary>
		/// [最近使ったカタログ] 個別クリックハンドラ
		/// </summary>
        private void mnu_recent_Click(object sender, System.EventArgs e)
        {
            // The clicked MenuItem is matched against m_openhist_menu to find its slot; a click on
            // an empty slot does nothing.
            for (int i = 0; i < 10; i++)
            {
                if ((MenuItem)sender == m_openhist_menu[i])
                {
                    if (m_openhist[i] != "")
                    {
                        cf_Open(m_openhist[i]);
                    }
                    break;
                }
            }
        }
		/// <summary>
		/// mnu_mergecmn_Click目次
		/// </summary>
        private void mnu_mergecmn_Click(object sender, System.EventArgs e)
        {
            string fname = cf_OpenSelect("カタログファイルを結合する");
            if (fname != "")
            {
                cf_Merge(fname);
            }
        }
		/// <summary>
		/// mnu_saveas_Click目次
		/// </summary>
        private void mnu_saveas_Click(object sender, System.EventArgs e)
        {
            string fname = cf_SaveSelect(m_cmnfile_can);
            if (fname != "")
            {
                cf_Save(fname);
            }
        }

		/// <summary>
		/// mnu_saveovw_Click目次
		/// </summary>
        private void mnu_saveovw_Click(object sender, System.EventArgs e)
        {
            // An empty m_cmnfile means the catalog was never saved or opened, so overwrite falls
            // back to Save As with the candidate name.
            if (m_cmnfile == "")
            {
                string fname = cf_SaveSelect(m_cmnfile_can);
                if (fname != "")
                {
                    cf_Save(fname);
                }
            }
            else
            {
                cf_Save(m_cmnfile);
            }
        }
		/// <summary>
		/// mnu_pagePrev_Click目次
		/// </summary>
		private void mnu_pagePrev_Click(object sender, System.EventArgs e)
		{
			m_cpboard.PrevPage();
		}
		/// <summary>
		/// mnu_pageNext_Click目次
		/// </summary>
		private void mnu_pageNext_Click(object sender, System.EventArgs e)
		{
            m_cpboard.NextPage();
		}
		/// <summary>
		/// mnu_pageTop_Click目次
		/// </summary>
		private void mnu_pageTop_Click(object sender, System.EventArgs e)
		{
            // Pages are numbered from 1, so page 1 is the first page.
            m_cpboard.ToPage(1);
		}
		/// <summary>
		/// mnu_pageEnd_Click目次
		/// </summary>
		private void mnu_pageEnd_Click(object sender, System.EventArgs e)
		{
			m_cpboard.ToPage(m_cpboard.MaxPage);
		}
#endregion
	
	#region 編集メニュー 
		/// <summary>
		/// mnu_new_Click目次
		/// </summary>
		private void mnu_new_Click(object sender, System.EventArgs e)
		{
			// A new catalog is another instance of this executable started with no arguments; the
			// current window and its catalog are left unchanged.
			cm_Exec("");
		}
		/// <summary>
		/// mnu_add_Click目次
		/// </summary>
        private void mnu_add_Click(object sender, System.EventArgs e)
        {
            // A null or empty result means the dialog was cancelled.
            string[] files = ci_AddSelect();
            if (files == null || files.Length == 0)
                return;
            // 再帰追加
            for (int i = 0; i < files.Length; i++)
            {
                // Same rule as in OnDragDrop: one directory anywhere in the selection sends every
                // name through the recursive ci_AddHelper.
                if ((((FileAttributes)File.GetAttributes(files[i])) & FileAttributes.Directory) != 0)
                {
                    ci_AddHelper(files);
                    return; // 復帰
                }
            }
            // 通常の追加
            ArrayList alerr = new ArrayList();
            ci_Add(files, ref alerr);
            if (alerr.Count > 0)
            {
                Talnelin_F04 frmerr = new Talnelin_F04(ref alerr);
                frmerr.ButtonVisible = false;
                frmerr.LabelText = "カタログ項目の追加で以下のエラーが発生しました.";
                frmerr.ShowDialog(this);
                frmerr.Dispose();
            }
            alerr.Clear();
        }
		/// <summary>
		/// mnu_del_Click目次
		/// </summary>
		private void mnu_del_Click(object sender, System.EventArgs e)
		{
			// Type 0 removes only the selected item from the catalog and keeps its original file.
			ci_Delete(0, m_cpboard.SelectedLeftIndex);
		}
		/// <summary>
		/// mnu_delbymark_Click目次
		/// </summary>
		private void mnu_delbymark_Click(object sender, System.EventArgs e)
		{
			// Type 1 removes every item marked on the current plane; the index argument is not
			// used for this type.
			ci_Delete(1, -1);
		}
		/// <summary>
		/// mnu_copyitem_Click目次
		/// </summary>
		private void mnu_copyitem_Click(object sender, System.EventArgs e)
		{
            // GetCiItems takes the range from the left to the right selected index; nothing is put
            // on the clipboard when it yields no items.
            CiItem[] ciClipboard = m_cilist.GetCiItems(m_cpboard.SelectedLeftIndex, m_cpboard.SelectedRightIndex);
            if (ciClipboard != null && ciClipboard.Length > 0)
            {
                m_cpboard.ClipboardSet(ciClipboard, typeof(CiItem[]).ToString());
            }
		}
		
		/// <summary>
		/// mnu_pasteitem_Click目次
		/// </summary>
        private void mnu_pasteitem_Click(object sender, System.EventArgs e)
        {
            CiItem[] ciClipboard = (CiItem[])m_cpboard.ClipboardGet(typeof(CiItem[]).ToString());
            ci_Paste(ciClipboard);
        }
		
		/// <summary>
		/// mnu_editItem_Click目次
		/// </summary>
		private void mnu_editItem_Click(object sender, System.EventArgs e)
		{
			ci_Edit(m_cpboard.SelectedLeftIndex);
		}
		
		/// <summary>
		/// mnu_view_Click目次
		/// </summary>
		private void mnu_view_Click(object sender, System.EventArgs e)
		{
			ci_View(m_cpboard.SelectedLeftIndex, 0);
		}
		/// <summary>
		/// mnu_viewExt_Click目次
		/// </summary>
		private void mnu_viewExt_Click(object sender, System.EventArgs e)
		{
			ci_View(m_cpboard.SelectedLeftIndex, 1);
		}
		/// <summary>
		/// mnu_sortbyname_Click目次
		/// </summary>
		private void mnu_sortbyname_Click(object sender, System.EventArgs e)
		{
			// Sort keys 0 to 3 go to cf_Sort, which applies m_sorder_mode as the order.
			cf_Sort(0);
		}
		/// <summary>
		/// mnu_sortbyext_Click目次
		/// </summary>
		private void mnu_sortbyext_Click(object sender, System.EventArgs e)
		{
			cf_Sort(1);
		}
		/// <summary>
		/// mnu_sortbycomment_Click目次
		/// </summary>
		private void mnu_sortbycomment_Click(object sender, System.EventArgs e)
		{
			cf_Sort(2);
		}
		/// <summary>
		/// mnu_sortbyseqno_Click目次
		/// </summary>
		private void mnu_sortbyseqno_Click(object sender, System.EventArgs e)
		{
			cf_Sort(3);
		}
		/// <summary>
		/// mnu_buildSeqno_Click目次
		/// </summary>
		private void mnu_buildSeqno_Click(object sender, System.EventArgs e)
		{
			cf_BuildSeqno();
		}
		/// <summary>
		/// mnu_marksetall_Click目次
		/// </summary>
		private void mnu_marksetall_Click(object sender, System.EventArgs e)
		{
			if (m_cilist != null)
			{
				// Sets mark value 1 on every item for the current plane, then reloads the same
				// page so the mark indicators are redrawn.
				m_cilist.SetMarkAll(m_cpboard.MarkPlane, 1);
				m_cpboard.ToPage(m_cpboard.CurPage);
			}
		}
		/// <summary>
		/// mnu_markunsetall_Click目次
		/// </summary>
		private void mnu_markunsetall_Click(object sender, System.EventArgs e)
		{
			if (m_cilist != null)
			{
				m_cilist.SetMarkAll(m_cpboard.MarkPlane, 0);
				m_cpboard.ToPage(m_cpboard.CurPage);
			}
		}
		/// <summary>
		/// mnu_markPlane1_Click目次
		/// </summary>
		private void mnu_markPlane1_Click(object sender, System.EventArgs e)
		{
			// Planes are 0 to 2 internally and appear as 1 to 3 in the title.
			m_cpboard.MarkPlane = 0;
		}
		/// <summary>
		/// mnu_markPlane2_Click目次
		/// </summary>
		private void mnu_markPlane2_Click(object sender, System.EventArgs e)
		{
			m_cpboard.MarkPlane = 1;
		}
		/// <summary>
		/// mnu_markPlane3_Click目次
		/// </summary>
		private void mnu_markPlane3_Click(object sender, System.EventArgs e)
		{
			m_cpboard.MarkPlane = 2;
		}
		/// <summary>
		/// mnu_rebuildThumb_Click目次
		/// </summary>
		private void mnu_rebuildThumb_Click(object sender, System.EventArgs e)
		{
			ci_RebuildThumb();
		}
		/// <summary>
		/// mnu_checkExist_Click目次
		/// </summary>
		private void mnu_checkExist_Click(object sender, System.EventArgs e)
		{
			cf_CheckExist();
		}
		/// <summary>
		/// mnu_commentExport_Click目次
		/// </summary>
		private void mnu_commentExport_Click(object sender, System.EventArgs e)
		{
			cf_CommentExport();
		}
		/// <summary>
		/// mnu_commentImport_Click目次
		/// </summary>
		private void mnu_commentImport_Click(object sender, System.EventArgs e)
		{
			cf_CommentImport();
		}
		/// <summary>
		/// mnu_orgcopy_Click目次
		/// </summary>
        private void mnu_orgcopy_Click(object sender, System.EventArgs e)
        {
            string path = "";
            FolderBrowserDialog frm = new FolderBrowserDialog();
            frm.Description = "マークが付加された項目のオリジナルファイルをコピーする、コピー先フォルダを指定します.";
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                path = frm.SelectedPath;
            }
            frm.Dispose();
            if (path == "") return;

            // DoEvents lets the closed folder dialog be repainted away before the copy loop
            // starts.
            Application.DoEvents();
            // Type 0 copies; an index of -1 selects every item marked on the current plane.
            cf_OrgFileCopy(0, path, -1);
        }
		/// <summary>
		/// mnu_orgmove_Click目次
		/// </summary>
        private void mnu_orgmove_Click(object sender, System.EventArgs e)
        {
            string path = "";
            FolderBrowserDialog frm = new FolderBrowserDialog();
            frm.Description = "マークが付加された項目のオリジナルファイルを移動する、移動先フォルダを指定します.";
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                path = frm.SelectedPath;
            }
            frm.Dispose();
            if (path == "") return;

            Application.DoEvents();
            // Type 1 moves: each file is copied, the item is pointed at the copy, and the original
            // is deleted.
            cf_OrgFileCopy(1, path, -1);
        }

		/// <summary>
		/// mnu_find_Click目次
		/// </summary>
		private void mnu_find_Click(object sender, System.EventArgs e)
		{
			Talnelin_F05 frm = new Talnelin_F05();
			frm.SearchText  = m_search_text;
			frm.LastRadioCheck = m_search_type;
			DialogResult ans;
			// The dialog starts from the previous text and search type; only OK stores the new
			// values.
			if ((ans = frm.ShowDialog(this)) == DialogResult.OK)
			{
				m_search_type   = frm.LastRadioCheck;
				m_search_text   = frm.SearchText;
			}
			frm.Dispose();
			if (ans != DialogResult.OK)
			{
				return;
			}
			mnu_findnext.Enabled = true;
			// A new search always starts from the first item; Find Next continues from
			// m_search_itop.
			m_search_itop = 0;
			cf_Find();
		}

		/// <summary>
		/// mnu_findnext_Click目次
		/// </summary>
		private void mnu_findnext_Click(object sender, System.EventArgs e)
		{
			cf_Find();
		}

		/// <summary>
		/// mnu_copyComment_Click目次
		/// </summary>
		private void mnu_copyComment_Click(object sender, System.EventArgs e)
		{
			// Copies the comment of the selected item into the items marked on the current plane.
			m_cilist.CopyComment(m_cpboard.MarkPlane, m_cpboard.SelectedLeftIndex);
		}
#endregion
	
	#region 設定メニュー 
		/// <summary>
		/// mnu_print_Click目次
		/// </summary>
		private void mnu_print_Click(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// mnu_start_Click目次
		/// </summary>
		private void mnu_start_Click(object sender, System.EventArgs e)
		{
			ci_Play();
		}

		/// <summary>
		/// mnu_associateExt_Click目次
		/// </summary>
        private void mnu_associateExt_Click(object sender, System.EventArgs e)
        {
            // The open command becomes the executable path followed by %1 in quotes, and the icon
            // is index 0 in CiLib32.dll in the startup folder. Success is confirmed with a beep; a
            // failure produces no message.
            string exepath = Application.ExecutablePath;
            string cilpath = Path.Combine(Application.StartupPath, "CiLib32.dll");
            // この形式で渡されるので、ダブルクォーテーションがあると外側に一対足されてしまう
            if (CsCiLib32.SetShellOpen(".cmn", "F7CMN_file", "カタログマネージャ ファイル",
                String.Format("{0} \"%1\"", exepath),
                String.Format("{0},0", cilpath)))
            {
                CsWin32.CsBeep(MbSounds.Information);
            }
        }

		/// <summary>
		/// mnu_config_Click目次
		/// </summary>
		private void mnu_config_Click(object sender, System.EventArgs e)
		{
			Talnelin_F20 frm = new Talnelin_F20();

			// The dialog reopens at the SelectedIndex it had when last closed with OK.
			frm.SelectedIndex = m_F20_selIndex;
			// Without a catalog the dialog edits only the default slide parameters and the player
			// flags. With a catalog it edits that catalog's own parameters and also receives the
			// selection range and the mark plane.
			if (m_cilist == null)
			{
				frm.SlideParam           = m_slParamDefault;
				frm.InternalAudioPlayer  = m_F60_use;
				frm.InternalVideoPlayer  = m_F61_use;
			}
			else
			{
				frm.CiList               = m_cilist;
				frm.SelectedLeftIndex    = m_cpboard.SelectedLeftIndex;	// "現在選択の画像/サムネイル"用
				frm.SelectedRightIndex   = m_cpboard.SelectedRightIndex;	// "現在選択の画像/サムネイル"用
				frm.MarkPlane            = m_cpboard.MarkPlane;
				frm.SlideParam           = m_cilist.SlideParam;
				frm.InternalAudioPlayer  = m_F60_use;
				frm.InternalVideoPlayer  = m_F61_use;
			}
			// 色々と調整
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				if (m_cilist == null)
				{
					// New defaults apply to catalogs that ci_Add or ci_Paste create later.
					m_slParamDefault = frm.SlideParam;
				}
				else if (!m_cilist.SlideParam.Equals(frm.SlideParam))
				{
					// 差異があれば
					// スライドパラメータを設定しさらに各項目スライドパラメータを再設定
					m_cilist.SlideParam = frm.SlideParam;
					// modeの切り替え
					m_slmark_mode = m_cilist.SlideMarkmode;
					// The slide mark and effect modes shown in the start button's menu are read
					// back from the list after its parameters change.
					m_effect_mode = m_cilist.SlideEffect;
					// changedによるタイトル表示変更
					m_cilist.Changed = true;
					// After Changed is set, the title shows its modified marker.
					change_view_apptitle();
				}
				m_F60_use = frm.InternalAudioPlayer;
				m_F61_use = frm.InternalVideoPlayer;
				m_F20_selIndex = frm.SelectedIndex;
				// The player flags are written to the ini file on every OK, with or without a
				// catalog.
				CsWin32.CsWriteProfile("InternalAudioPlayer", "Use", m_F60_use, m_profile);
				CsWin32.CsWriteProfile("InternalVideoPlayer", "Use", m_F61_use, m_profile);
			}
			frm.Dispose();
		}
#endregion
	
	#region ヘルプ メニュー 
		/// <summary>
		/// mnu_help_Click目次
		/// </summary>
		private void mnu_help_Click(object sender, System.EventArgs e)
		{
			// When CsCiLib32.CsHtmlHelp returns false, a warning naming the help file is shown.
			if (!CsCiLib32.CsHtmlHelp(m_hlpfile))
			{
				MessageBox.Show(this,
					"HtmlHelpシステム(Talnelin.chm)が起動できません.",
					"カタログマネージャ4ヘルプの表示",
					MessageBoxButtons.OK, MessageBoxIcon.Warning
				);
			}
		}

		/// <summary>
		/// mnu_volctrl_Click目次
		/// </summary>
		private void mnu_volctrl_Click(object sender, System.EventArgs e)
		{
            // NewProcess shows any start failure in a message box titled with its second argument.
            NewProcess("sndvol32.exe", "ボリュームコントロールの起動");
		}

		/// <summary>
		/// mnu_about_Click目次
		/// </summary>
		private void mnu_about_Click(object sender, System.EventArgs e)
		{
			Talnelin_F02 frm = new Talnelin_F02();
			frm.ShowDialog(this);
			frm.Dispose();
		}

		/// <summary>
		/// スライド エフェクトの切り替えイベント処理
		/// </summary>
		private void mnu_effect_Click(object sender, System.EventArgs e)
		{
			// The clicked item's position in m_effect_menu becomes the effect mode, 0 to 5, and is
			// stored directly in the catalog.
			for (int i = 0; i < 6; i++)
			{
				if ((MenuItem)sender == m_effect_menu[i])
				{
					m_effect_mode = i;
					break;
				}
			}
			m_cilist.SlideEffect = m_effect_mode;
		}

		/// <summary>
		/// スライド マーク対象の切り替えイベント処理
		/// </summary>
		private void mnu_slmark_Click(object sender, System.EventArgs e)
		{
			// The clicked item's position in m_slmark_menu becomes the slide mark mode, 0 to 2,
			// and is stored in the catalog.
			for (int i = 0; i < 3; i++)
			{
				if ((MenuItem)sender == m_slmark_menu[i])
				{
					m_slmark_mode = i;
					break;
				}
			}
			m_cilist.SlideMarkmode = m_slmark_mode;
		}
		/// <summary>
		/// ソート順の切り替えイベント処理
		/// </summary>
		private void mnu_sortorder_Click(object sender, System.EventArgs e)
		{
			// Choosing an order from the drop-down sets the mode and the button image in the same
			// way as the button toggle.
			for (int i = 0; i < 2; i++)
			{
				if ((MenuItem)sender == m_sorder_menu[i])
				{
					m_sorder_mode = i;
					if (m_sorder_mode == 0)
					{
						toolBarButton_order.ImageIndex = 13;
					}
					else
					{
						toolBarButton_order.ImageIndex = 14;
					}
					break;
				}
			}
		}
#endregion
	
	#region パネルコンテキストメニュー 
		/// <summary>
		/// mnu_cpnl_thumbreload_Click目次
		/// </summary>
        private void mnu_cpnl_thumbreload_Click(object sender, System.EventArgs e)
        {
            // Changed is read before the operation. If it was false, the title is refreshed so the
            // modified marker can appear; if it was already true, the title already shows the
            // marker.
            bool chgsaved = m_cilist.Changed;
            m_cilist.RebuildThumb(m_cpboard.SelectedLeftIndex);
            m_cpboard.APanelReload(m_cpboard.SelectedLeftIndex);
            if (!chgsaved)
            {
                change_view_apptitle();
            }
        }

		/// <summary>
		/// mnu_cpnl_thumbauto_Click目次
		/// </summary>
        private void mnu_cpnl_thumbauto_Click(object sender, System.EventArgs e)
        {
            bool chgsaved = m_cilist.Changed;
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;
            // The selected item is a nested catalog. Its original file is loaded only to find its
            // first image file, which then becomes the thumbnail.
            string cmnName = m_cilist.Item(m_cpboard.SelectedLeftIndex).orgFilename;
            CiList mlist = new CiList();
            mlist.LoadCmnEz(cmnName);
            string thumbName = mlist.FindFirstImagefile();
            mlist.Clear();
            mlist.Dispose();
            // An empty name means the nested catalog has no image item to use.
            if (thumbName == "")
            {
                Cursor.Current = Cursors.Arrow;
                MessageBox.Show(this,
                    "このカタログファイルにはサムネイルを自動生成できる画像項目が含まれていません.",
                    "サムネイルの自動生成",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning
                );
            }
            else
            {
                if (m_cilist.UpdateThumb(m_cpboard.SelectedLeftIndex, thumbName))
                {
                    m_cpboard.APanelReload(m_cpboard.SelectedLeftIndex);
                }
                Cursor.Current = Cursors.Arrow;
                if (!chgsaved)
                {
                    change_view_apptitle();
                }
            }
        }

		/// <summary>
		/// mnu_cpnl_orgcopy_Click目次
		/// </summary>
        private void mnu_cpnl_orgcopy_Click(object sender, System.EventArgs e)
        {
            string path = "";
            FolderBrowserDialog frm = new FolderBrowserDialog();
            frm.Description = "選択された項目のオリジナルファイルをコピーする、コピー先フォルダを指定します.";
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                path = frm.SelectedPath;
            }
            frm.Dispose();
            if (path == "") return;

            // Copy type 0 for the selected item only; an index of 0 or more skips the marked-item
            // lookup.
            cf_OrgFileCopy(0, path, m_cpboard.SelectedLeftIndex);
        }

		/// <summary>
		/// mnu_cpnl_markadd_Click目次
		/// </summary>
        private void mnu_cpnl_markadd_Click(object sender, System.EventArgs e)
        {
            bool chgsaved = m_cilist.Changed;
            // Sets mark value 1 for the selected item on the current plane and redraws only that
            // item's panel.
            m_cilist.SetMark(m_cpboard.MarkPlane, m_cpboard.SelectedLeftIndex, 1);
            m_cpboard.APanelReload(m_cpboard.SelectedLeftIndex);
            if (!chgsaved)
            {
                change_view_apptitle();
            }
        }

		/// <summary>
		/// mnu_cpnl_markdel_Click目次
		/// </summary>
        private void mnu_cpnl_markdel_Click(object sender, System.EventArgs e)
        {
            bool chgsaved = m_cilist.Changed;
            m_cilist.SetMark(m_cpboard.MarkPlane, m_cpboard.SelectedLeftIndex, 0);
            m_cpboard.APanelReload(m_cpboard.SelectedLeftIndex);
            if (!chgsaved)
            {
                change_view_apptitle();
            }
        }
		/// <summary>
		/// mnu_cpnl_edit_Click目次
		/// </summary>
		private void mnu_cpnl_edit_Click(object sender, System.EventArgs e)
		{
			ci_Edit(m_cpboard.SelectedLeftIndex);
		}
#endregion

	#region アプリケーションインターナル 
		/// <summary>
		/// 最近使ったカタログ以下レジストリに保存されている情報をロード
		/// </summary>
        private void load_openHistory()
        {
            for (int i = 0; i < 10; i++)
            {
                // Keys 0 to 9 in the OpenHistory section, with an empty string for any missing
                // entry.
                m_openhist[i] = CsWin32.CsGetProfile("OpenHistory", i.ToString(), "", m_profile);
            }
        }
		/// <summary>
		/// 最近使ったカタログ以下をレジストリに保存
		/// </summary>
        private void save_openHistory()
        {
            for (int i = 0; i < 10; i++)
            {
                CsWin32.CsWriteProfile("OpenHistory", i.ToString(), m_openhist[i], m_profile);
            }
        }
		/// <summary>
		/// 最近使ったカタログ情報更新
		/// </summary>
        private void update_openHistory(string new_hist)
        {
            // リストに登録されているか検索
            for (int i = 0; i < 10; i++)
            {
                // The comparison ignores case, so paths that differ only in letter case count as
                // the same entry.
                if (0 == String.Compare(m_openhist[i], new_hist, true))
                {
                    // 見つかったインデックスから先頭までを一つ後ろへ下げる
                    for (int j = i; j < 9; j++)
                    {
                        // Removes the match by moving later entries forward, which leaves slots 8
                        // and 9 holding the same value.
                        m_openhist[j] = m_openhist[j + 1];
                    }
                    break;
                }
            }
            // さらに、先頭まで一つ後ろへ
            for (int i = 8; i >= 0; i--)
            {
                // Moves every entry back one slot and drops slot 9. Example: with [A,B,C,D,...]
                // and C reopened, removal gives [A,B,D,...] and the final list is [C,A,B,D,...]. A
                // path that is not yet listed drops the oldest entry instead.
                m_openhist[i + 1] = m_openhist[i];
            }
            // 新情報を先頭に登録
            m_openhist[0] = new_hist;
        }
		/// <summary>
		/// アプリケーションタイトルの変更制御
		/// </summary>
		private void change_view_apptitle()
		{
			string modif = "";
			if (m_cilist != null && m_cilist.Changed)
			{
				modif = "*";
			}
			// Example: title a.cmn, page 2 of 5, plane index 0 and unsaved changes give the suffix
			// "[ a.cmn ] - 2/5 @1 *"; the plane is shown counting from 1.
			this.Text = m_appTitle+
				String.Format("[ {0} ] - {1}/{2} @{3} {4}",
					m_cmntitle,
					m_cpboard.CurPage,
					m_cpboard.MaxPage,
					m_cpboard.MarkPlane+1,
					modif
				);
		}
		/// <summary>
		/// ツールバー部品の変更制御
		/// </summary>
		private void change_view_toolbarButton()
		{
			// Mirrors the list-dependent enabling in OnMenuStart for the toolbar. It is called
			// only from the constructor, the page-change event and cf_Save, so button states
			// reflect the list as of the last such call.
			if (m_cilist != null && m_cilist.Count > 0)
			{
				// 保存、削除、ソート、ビュー系をイネーブル
				toolBarButton_save.Enabled = true;
				toolBarButton_del.Enabled = true;
				toolBarButton_sort1.Enabled = true;
				toolBarButton_sort2.Enabled = true;
				toolBarButton_order.Enabled = true;
				toolBarButton_view.Enabled = true;
				toolBarButton_start.Enabled = true;
				// ページ選択
				if (m_cpboard.CurPage <= 1)
				{
					toolBarButton_prev.Enabled = false;
				}
				else
				{
					toolBarButton_prev.Enabled = true;
				}
				if (m_cpboard.CurPage >= m_cpboard.MaxPage)
				{
					toolBarButton_next.Enabled = false;
				}
				else
				{
					toolBarButton_next.Enabled = true;
				}
			}
			else
			{
				// それ以外をグレー化
				toolBarButton_save.Enabled = false;
				toolBarButton_del.Enabled = false;
				toolBarButton_sort1.Enabled = false;
				toolBarButton_sort2.Enabled = false;
				toolBarButton_order.Enabled = false;
				toolBarButton_prev.Enabled = false;
				toolBarButton_next.Enabled = false;
				toolBarButton_view.Enabled = false;
				toolBarButton_start.Enabled = false;
			}
		}
		/// <summary>
		/// スライド ボタンのポッポアップで状態表示
		/// </summary>
		private void contextMenu_start_Popup(object sender, System.EventArgs e)
		{
			for (int i = 0; i < 6; i++)
			{
				m_effect_menu[i].Checked = false;
			}
			// Exactly the items matching m_effect_mode and m_slmark_mode are checked, so the
			// drop-down always shows the modes the next slide show will use.
			m_effect_menu[m_effect_mode].Checked = true;
			for (int i = 0; i < 3; i++)
			{
				m_slmark_menu[i].Checked = false;
			}
			m_slmark_menu[m_slmark_mode].Checked = true;
		}

		/// <summary>
		/// ソート ボタンのポッポアップで状態表示
		/// </summary>
		private void contextMenu_order_Popup(object sender, System.EventArgs e)
		{
			for (int i = 0; i < 2; i++)
			{
				m_sorder_menu[i].Checked = false;
			}
			m_sorder_menu[m_sorder_mode].Checked = true;
		}

		/// <summary>
		/// パネルのポッポアップで状態表示
		/// </summary>
		private void contextMenu_panel_Popup(object sender, System.EventArgs e)
		{
			// マーク状態
			if (m_cilist.Item(m_cpboard.SelectedLeftIndex).slideMark[m_cpboard.MarkPlane] == 1)
			{
				// A mark value of 1 on the current plane means marked, so only unmark is offered;
				// any other value offers only mark.
				mnu_cpnl_markadd.Enabled = false;
				mnu_cpnl_markdel.Enabled = true;
			}
			else
			{
				mnu_cpnl_markadd.Enabled = true;
				mnu_cpnl_markdel.Enabled = false;
			}
			CiTypes citype = m_cilist.Item(m_cpboard.SelectedLeftIndex).ciType;
			if (citype >= CiTypes.CI_CAT_IMAGE_JPG && citype <= CiTypes.CI_CAT_IMAGE_PNG)
			{
				// Thumbnail reload is offered only for the image types from JPG to PNG, and the
				// automatic thumbnail only for nested catalog items.
				mnu_cpnl_thumbreload.Enabled = true;
			}
			else
			{
				mnu_cpnl_thumbreload.Enabled = false;
			}
			if (citype == CiTypes.CI_CAT_ECMN)
			{
				mnu_cpnl_thumbauto.Enabled = true;
			}
			else
			{
				mnu_cpnl_thumbauto.Enabled = false;
			}
		}
#endregion

	#region === カタログ操作 === 

		/// <summary>
		/// 新しいプロセスの起動(管理なし)
		/// </summary>
		private void NewProcess(string psname, string errcap)
		{
			try
			{
				// Starts the named program without keeping a handle to the process.
				Process.Start(psname);
			}
			catch (Exception e)
			{
				// A failure is shown as Source:Message under the caption passed in.
				string msg = String.Format("{0}:{1}", e.Source, e.Message);
				MessageBox.Show(this,
					msg,
					errcap,
					MessageBoxButtons.OK, MessageBoxIcon.Warning
				);
			}
		}

		/// <summary>
		/// 新しいアプリケーションの起動(管理あり)
		/// </summary>
		private void cm_Exec(string sarg)
		{
			string[] args = Environment.GetCommandLineArgs();
			// args[0] is this program's own path, so this starts another instance with sarg as its
			// command line; no handle to that instance is kept.
			Process.Start(args[0], sarg);
		}

		/// <summary>
		/// 開くカタログファイル名選択
		/// </summary>
		/// <param name="title">ダイアログのタイトル</param>
		private string cf_OpenSelect(string title)
		{
			// Returns an empty string when cancelled. On OK the chosen folder becomes the next
			// start folder and is written to the profile.
			OpenFileDialog ofdlg = new OpenFileDialog();
			ofdlg.Title = title;
			ofdlg.CheckFileExists = true;
			ofdlg.Filter = "CMNファイル(*.cmn)|*.cmn";
			ofdlg.FilterIndex = 1;
			ofdlg.Multiselect = false;
			ofdlg.InitialDirectory = m_path_opencmn;
			if (ofdlg.ShowDialog(this) != DialogResult.OK)
			{
				ofdlg.Dispose();
				return "";
			}
			string fname = ofdlg.FileName;
			m_path_opencmn = Path.GetDirectoryName(fname);
			ofdlg.Dispose();
			Application.DoEvents();

			CsWin32.CsWriteProfile("InitialPath", "OpenCmn", m_path_opencmn, m_profile);

			return fname;
		}

		/// <summary>
		/// カタログファイルを開く
		/// </summary>
		/// <remarks>新規ファイルでもOK</remarks>
		private void cf_Open(string fname)
		{
			if (fname == null || fname == "")
			{
				return;
			}
			// 変更されていても無条件で開く
			// 新データの作成
			CiList citmp = new CiList();
			// The file loads into a separate list first, so a failed load leaves the current
			// catalog untouched.
			int rc = citmp.LoadCmn(fname, progressBar1);
			// A result of 0 or less is a failure: -1 means not found, -2 means not a valid CMN
			// file, and any other value gives a generic read error.
			if (rc <= 0)
			{
				citmp.Dispose();
				string errmsg;
				switch (rc)
				{
					case -1:
						errmsg = String.Format("ファイル {0} が見つかりません.", fname);
						break;
					case -2:
						errmsg = String.Format("ファイル {0} は有効なCMN形式ではありません.", fname);
						break;
					default:
						errmsg = String.Format("ファイル {0} の読み込みに失敗しました.", fname);
						break;
				}
				MessageBox.Show(this,
					errmsg,
					"カタログファイルを開く",
					MessageBoxButtons.OK, MessageBoxIcon.Warning
				);
				return;
			}
			// 読込が成功した場合に古いデータの破棄、新データの関連付け
			if (m_cilist != null)
			{
				// Unsaved changes in the old catalog are discarded without a prompt.
				m_cilist.Clear();
				m_cilist = null;
			}
			m_cmnfile = fname;
			m_cmntitle    = Path.GetFileName(fname);
			// The file name becomes both the title and the default Save As name.
			m_cmnfile_can = m_cmntitle;
			// リサイズ
			if (citmp.X != m_cpboard.X || citmp.Y != m_cpboard.Y)
			{
				// When the file's X and Y differ from the board's, the window is sized for them
				// and OnResize rebuilds the board. m_cilist is null at this moment, so that
				// rebuild attaches nothing; the explicit AttachCItemList below binds the new list
				// with item 0 selected.
				Size size = CPanelBoard.CalcPanelSize(citmp.X, citmp.Y);
				size.Height += statusBar1.Height + toolBar1.Height;
				this.ClientSize = size;
			}

			m_cilist = citmp;
			m_cpboard.AttachCItemList(m_cilist, 0, -1);
			// slmode、effectの切り替え
			m_slmark_mode = m_cilist.SlideMarkmode;
			// The start button's mark and effect modes and the player flags follow the values
			// stored in the file.
			m_effect_mode = m_cilist.SlideEffect;
			// 内部プレイヤー使用状態の反映
			m_F60_use = m_cilist.UseInternalAudio;
			m_F61_use = m_cilist.UseInternalVideo;
			// メニュー制御
			mnu_pop_base2.Enabled = true;
			mnu_pop_base3.Enabled = true;
			// The previous search position is meaningless for the new list, so Find Next stays
			// disabled until a new search is run.
			mnu_findnext.Enabled = false;
			// 最近使ったカタログ情報の更新
			update_openHistory(fname);
			// The opened path moves to the top of the recent list, and the list is written to the
			// profile at once.
			save_openHistory();
		}

		/// <summary>
		/// カタログファイルを結合
		/// </summary>
		private void cf_Merge(string fname)
		{
			if (fname == null || fname == "")
			{
				return;
			}
			// With no catalog open, an empty one is created and attached first so the merge has a
			// target.
			if (m_cilist == null)
			{
				// 結合時対象がなかった場合は空の新規データ作成
				m_cilist = new CiList();
				m_cpboard.AttachCItemList(m_cilist, 0, -1);
			}
			CiList mlist = new CiList();
			mlist.LoadCmn(fname, progressBar1);
			for (int i = 0; i < mlist.Count; i++)
			{
				CiItem ci = mlist.Item(i);
				// An item is added only when its original file path is not already in the catalog,
				// so merging the same file a second time adds nothing.
				if (!m_cilist.isExist(ci.orgFilename))
				{
					m_cilist.Add(ci);
				}
			}
			mlist.Dispose();
			// メニュー制御
			mnu_pop_base2.Enabled = true;
			mnu_pop_base3.Enabled = true;
			// 最近使ったカタログ情報の更新
			update_openHistory(fname);
			save_openHistory();

			// Items were added to the list directly, so the board's page count is recalculated
			// before the view jumps to the last page, where the merged items are.
			m_cpboard.CalcMaxPage();
			m_cpboard.ToPage(m_cpboard.MaxPage);
		}

		/// <summary>
		/// 保存するカタログファイル名選択
		/// </summary>
		private string cf_SaveSelect(string fnm_can)
		{
			SaveFileDialog sfdlg = new SaveFileDialog();
			sfdlg.Title = "名前を付けてカタログファイルを保存";
			sfdlg.CheckPathExists = true;
			// The flag changes only the pattern shown in the dialog; the extension is completed
			// after OK.
			if (m_saveCmnIsUpperExt == 1)
				sfdlg.Filter = "CMNファイル(*.cmn)|*.CMN";
			else
				sfdlg.Filter = "CMNファイル(*.cmn)|*.cmn";
			sfdlg.FilterIndex = 1;
			sfdlg.InitialDirectory = m_path_savecmn;
			sfdlg.FileName = fnm_can;
			if (sfdlg.ShowDialog(this) != DialogResult.OK)
			{
				sfdlg.Dispose();
				return "";
			}
			string fname = sfdlg.FileName;

			// .cmn拡張子ないしは.CMN拡張子を補完
			string ext = Path.GetExtension(fname);
			// The extension test ignores case. For example, photos becomes photos.cmn, or
			// photos.CMN when the flag is 1; a.CMN is kept as it is; a.txt becomes a.txt.cmn.
			if (String.Compare(ext, ".CMN", true) != 0)
			{
				if (m_saveCmnIsUpperExt == 1)
					fname += ".CMN";
				else
					fname += ".cmn";
			}

			// The folder of the final name is remembered and written to the profile.
			m_path_savecmn = Path.GetDirectoryName(fname);
			sfdlg.Dispose();
			Application.DoEvents();

			CsWin32.CsWriteProfile("InitialPath", "SaveCmn", m_path_savecmn, m_profile);

			return fname;
		}

		/// <summary>
		/// カタログファイルを保存
		/// </summary>
		private void cf_Save(string fname)
		{
			if (fname == null || fname == "")
			{
				return;
			}
			if (m_cilist == null)
			{
				return;
			}
			// 各パラメータの反映
			m_cilist.X = m_cpboard.X;
			// The board's X and Y and both player flags are stored in the list before writing, so
			// reopening the file in cf_Open restores that window layout and those flags.
			m_cilist.Y = m_cpboard.Y;
			m_cilist.UseInternalAudio = m_F60_use;
			m_cilist.UseInternalVideo = m_F61_use;
			// カタログファイル保存
			m_cilist.SaveCmn(fname);
			// タイトル変更
			m_cmnfile = fname;
			// The saved name becomes the current file, so later overwrite-saves go to the same
			// path.
			m_cmntitle    = Path.GetFileName(fname);
			change_view_apptitle();
			change_view_toolbarButton();
		}
		/// <summary>
		/// カタログ ビルトインソート
		/// </summary>
		private void cf_Sort(int isort)
		{
			if (m_cilist == null)
			{
				return;
			}
			if (isort < 0 || isort > 3)
			{
				return;
			}
			m_cilist.Sort(isort, m_sorder_mode);
			// Reloading the current page redraws the reordered items; the page number itself is
			// kept.
			m_cpboard.ToPage(m_cpboard.CurPage);
		}

		/// <summary>
		/// カタログ 現在ソート状態記憶
		/// </summary>
		private void cf_BuildSeqno()
		{
			if (m_cilist == null)
			{
				return;
			}
			// Stores the current item order, which sort key 3 uses; the title is refreshed so its
			// modified marker follows the list.
			m_cilist.BuildSeqno();
			change_view_apptitle();
		}

		/// <summary>
		/// カタログ オリジナルファイルの存在確認
		/// </summary>
		private void cf_CheckExist()
		{
			if (m_cilist == null)
			{
				return;
			}
			ArrayList alerr = m_cilist.CheckExist();
			// A null result is answered only with an information beep. Otherwise the reported
			// items are listed in Talnelin_F04.
			if (alerr != null)
			{
				// 内部データをエディットするものではないのでウィンドウクローズ
				Talnelin_F04 frm = new Talnelin_F04(ref alerr);
				frm.LabelText = "オリジナルファイルの存在確認で以下のエラーが発生しました.";
				DialogResult ans = frm.ShowDialog(this);
				frm.Dispose();
				// OK marks exactly the listed items on the current plane, after which the
				// marked-item commands can act on them.
				if (ans == DialogResult.OK)
				{
					// 新規マークで存在エラー分のみ
					int[] idxs = new int[alerr.Count];
					for (int i = 0; i < alerr.Count; i++)
					{
						idxs[i] = ((AnsCheck)alerr[i]).index;
					}
					m_cilist.SetMark(m_cpboard.MarkPlane, idxs, 1);
					m_cpboard.ToPage(m_cpboard.CurPage);
				}
			}
			else
			{
				CsWin32.CsBeep(MbSounds.Information);
			}
		}

		/// <summary>
		/// カタログ コメント(項目内容のみ)をエクスポートする
		/// </summary>
		private void cf_CommentExport()
		{
			if (m_cilist == null)
			{
				return;
			}
			// 書き出しファイルの検索
			SaveFileDialog sfdlg = new SaveFileDialog();
			sfdlg.Title = "コメント内容をファイルにエクスポート";
			sfdlg.CheckPathExists = true;
			sfdlg.Filter = "TXTファイル(*.txt)|*.txt";
			sfdlg.FilterIndex = 1;
			sfdlg.AddExtension = true;
			if (sfdlg.ShowDialog(this) != DialogResult.OK)
			{
				sfdlg.Dispose();
				return;
			}
			string fname = sfdlg.FileName;
			sfdlg.Dispose();
			m_cilist.CommentExport(fname);
		}

		/// <summary>
		/// カタログ コメント(項目内容のみ)をインポートする
		/// </summary>
		private void cf_CommentImport()
		{
			if (m_cilist == null)
			{
				return;
			}
			// 読み込みファイルの検索
			OpenFileDialog ofdlg = new OpenFileDialog();
			ofdlg.Title = "コメント内容をファイルからインポート";
			ofdlg.CheckFileExists = true;
			ofdlg.Filter = "TXTファイル(*.txt)|*.txt";
			ofdlg.FilterIndex = 1;
			ofdlg.AddExtension = true;
			ofdlg.Multiselect = false;
			if (ofdlg.ShowDialog(this) != DialogResult.OK)
			{
				ofdlg.Dispose();
				return;
			}
			string fname = ofdlg.FileName;
			ofdlg.Dispose();

			m_cilist.CommentImport(fname);
			// The current page is reloaded so that imported comments become visible.
			m_cpboard.ToPage(m_cpboard.CurPage);
		}
		/// <summary>
		/// カタログ項目の検索
		/// </summary>
		private void cf_Find()
		{
			int idx_fit = -1;
			switch (m_search_type)
			{
				case 0:
					idx_fit = m_cilist.FindFilename(m_search_itop, m_search_text);
					break;
				case 1:
					idx_fit = m_cilist.FindComment(m_search_itop, m_search_text);
					break;
				case 2:
					idx_fit = m_cilist.FindMaxWidth(m_search_itop);
					break;
				case 3:
					idx_fit = m_cilist.FindMaxHeight(m_search_itop);
					break;
				case 4:
					idx_fit = m_cilist.FindMarked(m_search_itop, m_cpboard.MarkPlane);
					break;
			}
			// A search type outside 0 to 4 leaves idx_fit at -1 and is reported as no match.
			if (idx_fit < 0)
			{
				MessageBox.Show(this,
					"条件に一致する項目をカタログの最後まで検索しました.",
					"カタログ項目の検索結果",
					MessageBoxButtons.OK, MessageBoxIcon.Warning
				);
				mnu_findnext.Enabled = false;
			}
			else
			{
				// CItemShow brings the hit into view, and the next search starts just after it; a
				// hit at 12 makes Find Next search from 13.
				m_cpboard.CItemShow(idx_fit);
				m_search_itop = idx_fit+1;
			}
		}
		/// <summary>
		/// マーク項目のオリジナルファイル複写・移動
		/// </summary>
        private void cf_OrgFileCopy(int itype, string folder, int idx)
        {
            // 処理対象のインデックスを取得
            int[] mid = { idx };
            // An idx of 0 or more processes only that item; a negative idx replaces it with every
            // item marked on the current plane.
            if (idx < 0)
            {
                mid = null;
                mid = m_cilist.FindMarked(m_cpboard.MarkPlane);
            }

            // overwrites stays true while each existing target still needs a prompt. finishNG
            // becomes true once the user cancels, and every later item is then only recorded as
            // ignored.
            bool overwrites = true;
            bool finishNG = false;
            string title = itype == 0 ? "コピー" : "移動";

            // プログレスバーの初期化
            progressBar1.Minimum = 0;
            // One progress step per target item.
            progressBar1.Maximum = mid.Length;
            progressBar1.Step = 1;
            progressBar1.Value = 0;
            Cursor.Current = Cursors.WaitCursor;

            // 各ターゲットの操作
            ArrayList alerr = new ArrayList();
            foreach (int i in mid)
            {
                string fnmSrc = m_cilist.Item(i).orgFilename;
                // The target keeps the source's file name inside the chosen folder.
                string fnmDst = Path.Combine(folder, Path.GetFileName(fnmSrc));

                // プログレスステップ
                progressBar1.PerformStep();

                // 一度異常が出ていたら以降は処理しない
                if (finishNG)
                {
                    AnsCheck ansF = new AnsCheck();
                    ansF.ivalue = 1; // Ignore
                    ansF.fname = fnmSrc;
                    ansF.index = i;
                    alerr.Add(ansF);
                    continue;
                }

                // 元ファイル名コピー
                if (fnmSrc == fnmDst)
                {
                    // A target path equal to the source, by exact string comparison, is recorded
                    // as -4 and skipped.
                    AnsCheck ans1 = new AnsCheck();
                    ans1.ivalue = -4; // 移動先と同じ名前
                    ans1.fname = fnmSrc;
                    ans1.index = i;
                    alerr.Add(ans1);
                    continue; // この範囲での作業なし
                }
                // コピー元ファイル存在確認
                if (!File.Exists(fnmSrc))
                {
                    // A missing source file is recorded as -1 and skipped.
                    AnsCheck ans2 = new AnsCheck();
                    ans2.ivalue = -1; // ソースファイルが存在しない
                    ans2.fname = fnmSrc;
                    ans2.index = i;
                    alerr.Add(ans2);
                    continue; // この範囲での作業なし
                }
                // ファイルコピー
                if (overwrites && File.Exists(fnmDst))
                {
                    // An existing target prompts through Talnelin_F11. Cancel ignores this item
                    // and all later ones; Result 0 skips only this item; Result 2 overwrites and
                    // turns off further prompts; any other Result overwrites this one.
                    Talnelin_F11 frmdlg = new Talnelin_F11();
                    frmdlg.Text = "オリジナルファイルの" + title;
                    frmdlg.MessageText = String.Format(
                        "ファイル {0} は{1}先に同名の既存ファイルが存在します.",
                        fnmSrc, title
                    );
                    if (frmdlg.ShowDialog(this) == DialogResult.Cancel)
                    {
                        // 現在の項目のみ無効扱いにして、以降処理せず
                        frmdlg.Dispose();
                        AnsCheck ansC = new AnsCheck();
                        ansC.ivalue = 1; // Ignore
                        ansC.fname = fnmSrc;
                        ansC.index = i;
                        alerr.Add(ansC);
                        finishNG = true;
                        continue;
                    }
                    int rcMb = frmdlg.Result;
                    frmdlg.Dispose();
                    if (rcMb == 0)
                    {	// アボートの場合
                        AnsCheck ansA = new AnsCheck();
                        ansA.ivalue = 1; // Ignore
                        ansA.fname = fnmSrc;
                        ansA.index = i;
                        alerr.Add(ansA);
                        continue; // この範囲での作業なし
                    }
                    if (rcMb == 2)
                    {	// 以降は確認しない場合
                        overwrites = false;
                    }
                }
                // ファイルをコピーしてから
                try
                {
                    // The copy overwrites any existing target. A failure is recorded as -2 and
                    // leaves the item unchanged.
                    File.Copy(fnmSrc, fnmDst, true);
                }
                catch
                {
                    AnsCheck ansS = new AnsCheck();
                    ansS.ivalue = -2;
                    ansS.fname = fnmSrc;
                    ansS.index = i;
                    alerr.Add(ansS);
                    continue;
                }
                // 移動操作の場合
                if (itype == 1)
                {
                    // オリジナル名称の変更
                    m_cilist.Item(i).orgFilename = fnmDst;
                    // For a move the item already points at the copy before the original is
                    // deleted, so a failed delete, recorded as -3, leaves the item on the new file
                    // while the old file remains.
                    try
                    {
                        File.Delete(fnmSrc);
                    }
                    catch
                    {
                        AnsCheck ansD = new AnsCheck();
                        ansD.ivalue = -3;
                        ansD.fname = fnmSrc;
                        ansD.index = i;
                        alerr.Add(ansD);
                    }
                }
            }
            // The progress bar is reset once the loop ends, whether or not errors occurred.
            progressBar1.Value = 0;
            Cursor.Current = Cursors.Arrow;

            // エラー確認
            if (alerr.Count > 0)
            {
                // OK in the error dialog unmarks every listed item on the current plane, ignored
                // items included.
                Talnelin_F04 frmerr = new Talnelin_F04(ref alerr);
                frmerr.LabelText = String.Format("オリジナルファイルの{0}で以下のエラーが発生しました.", title);
                frmerr.ButtonText = "対象項目のマークを解除";
                DialogResult ansErr = frmerr.ShowDialog(this);
                frmerr.Dispose();
                if (ansErr == DialogResult.OK)
                {
                    // エラー分のマークを解除
                    int[] idxs = new int[alerr.Count];
                    for (int i = 0; i < alerr.Count; i++)
                    {
                        // AnsCheck.index holds the list index of each failed item.
                        idxs[i] = ((AnsCheck)alerr[i]).index;
                    }
                    m_cilist.SetMark(m_cpboard.MarkPlane, idxs, 0);
                    m_cpboard.ToPage(m_cpboard.CurPage);
                }
                alerr.Clear();
            }
        }

		/// <summary>
		/// 情報パネル項目削除
		/// </summary>
        private void ci_Delete(int deltype, int index)
        {
            // 事前チェック
            if ((deltype & 1) > 0 && !m_cilist.isExistMarkedItem(m_cpboard.MarkPlane))
            {
                // Bit 1 selects the items marked on the current plane and bit 16 adds deletion of
                // the original files, giving the types 0, 1, 16 and 17. A marked type with nothing
                // marked returns before any prompt.
                return;
            }
            // ユーザ確認
            string sMes;
            string sCap;
            // Any type other than these four returns before the confirmation.
            switch (deltype)
            {
                case 0:
                    sMes = String.Format("項目 {0} をカタログから削除してよろしいですか？", m_cilist.Item(index).Title);
                    sCap = "カタログ項目の削除";
                    break;
                case 16:
                    sMes = String.Format("項目 {0} とオリジナルファイル {1} を削除してよろしいですか？",
                        m_cilist.Item(index).Title, m_cilist.Item(index).orgFilename);
                    sCap = "カタログ項目とオリジナルファイルの削除";
                    break;
                case 1:
                    sMes = "マークされた項目をカタログから削除してよろしいですか？";
                    sCap = "カタログ項目の削除";
                    break;
                case 17:
                    sMes = "マークされた項目とそのオリジナルファイルを削除してよろしいですか？";
                    sCap = "カタログ項目とオリジナルファイルの削除";
                    break;
                default:
                    return;
            }
            DialogResult rcMB = MessageBox.Show(this,
                sMes, sCap, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (rcMB != DialogResult.Yes)
            {
                return;
            }
            switch (deltype)
            {
                case 0:
                case 16:
                    // For type 16 the original file is deleted first. A failure is reported, but
                    // the item is still removed from the catalog.
                    if (deltype == 16)
                    {
                        if (!m_cilist.KillFile(index))
                        {
                            sMes = String.Format("オリジナルファイル {0} の削除に失敗しました.",
                                m_cilist.Item(index).orgFilename);
                            MessageBox.Show(this, sMes, sCap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    // SelectedCItemRemove acts on the board's own selection; index is used only in
                    // the messages and in KillFile.
                    m_cpboard.SelectedCItemRemove();
                    break;
                case 1:
                case 17:
                    if (deltype == 17)
                    {
                        // A null result leads to the plain MarkedCItemRemove below. A list of
                        // failures is shown first, and the failed indexes are passed to the
                        // MarkedCItemRemove overload instead.
                        ArrayList alerr = m_cilist.KillMarkedFile(m_cpboard.MarkPlane);
                        if (alerr != null)
                        {
                            Talnelin_F04 frm = new Talnelin_F04(ref alerr);
                            frm.LabelText = "マーク項目のオリジナルファイル削除で以下のエラーが発生しました.";
                            frm.ButtonVisible = false;
                            frm.ShowDialog(this);
                            frm.Dispose();
                            // 複数項目のリストを利用
                            ArrayList alerr_kill = new ArrayList();
                            for (int i = 0; i < alerr.Count; i++)
                            {
                                alerr_kill.Add(((AnsCheck)alerr[i]).index);
                            }
                            m_cpboard.MarkedCItemRemove(ref alerr_kill);
                            alerr.Clear();
                            alerr_kill.Clear();
                            break; // ここに分岐する場合は、ファイル削除エラーあり
                        }
                    }
                    m_cpboard.MarkedCItemRemove();
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// 項目追加のファイル名を選択
		/// </summary>
		private string[] ci_AddSelect()
		{
			StringBuilder sfilter = new StringBuilder();
			// The first filter entry combines every supported extension, so all kinds are visible
			// by default; several files can be chosen at once.
			sfilter.Append("全てのファイル|*.cmn;*.jpg;*.jpeg;*.bmp;*.tga;*.pcd;*.q0;*.raw;*.gif;*.png;*.mid;*.wav;*.aif;*.abs;*.mp3;*.wma;*.avi;*.mpg;*.mpeg;*.mov;*.wmv;*.rm;*.ram;*.m3u;*.wpl|");
			sfilter.Append("CMNファイル(*.cmn)|*.cmn|");
			sfilter.Append("JPGファイル(*.jpg;*.jpeg)|*.jpg;*.jpeg|");
			sfilter.Append("BMPファイル(*.bmp)|*.bmp|");
			sfilter.Append("TGAファイル(*.tga)|*.tga|");
			sfilter.Append("PCDファイル(*.pcd)|*.pcd|");
			sfilter.Append("Q0ファイル(*.q0)|*.q0|");
			sfilter.Append("RAWファイル(*.raw)|*.raw|");
			sfilter.Append("GIFファイル(*.gif)|*.gif|");
			sfilter.Append("PNGファイル(*.png)|*.png|");
			sfilter.Append("MIDIファイル(*.mid)|*.mid|");
			sfilter.Append("WAVファイル(*.wav)|*.wav|");
			sfilter.Append("AIFFファイル(*.aif)|*.aif|");
			sfilter.Append("ABSファイル(*.abs)|*.abs|");
			sfilter.Append("MP3ファイル(*.mp3)|*.mp3|");
			sfilter.Append("WMAファイル(*.wma)|*.wma|");
			sfilter.Append("AVIファイル(*.avi)|*.avi|");
			sfilter.Append("MPGファイル(*.mpg;*.mpeg)|*.mpg;*.mpeg|");
			sfilter.Append("MOVファイル(*.mov)|*.mov|");
			sfilter.Append("WMVファイル(*.wmv)|*.wmv|");
			sfilter.Append("RMファイル(*.rm;*.ram)|*.rm;*.ram|");
			sfilter.Append("M3Uファイル(*.m3u)|*.m3u|");
			sfilter.Append("WPLファイル(*.wpl)|*.wpl");

			OpenFileDialog ofdlg = new OpenFileDialog();
			ofdlg.Title = "カタログへ追加する項目ファイルの選択";
			ofdlg.CheckFileExists = true;
			ofdlg.Filter = sfilter.ToString();
			ofdlg.FilterIndex = 1;
			ofdlg.Multiselect = true;
			ofdlg.InitialDirectory = m_path_addfile;
			if (ofdlg.ShowDialog(this) != DialogResult.OK)
			{
				ofdlg.Dispose();
				return null;
			}
			string[] fnames = ofdlg.FileNames;
			ofdlg.Dispose();
			// An OK with no names also returns null, so callers treat it like a cancel.
			if (fnames.Length == 0)
			{
				return null;
			}

			// The first file's folder becomes the next start folder and is saved at once.
			m_path_addfile = Path.GetDirectoryName(fnames[0]);
			CsWin32.CsWriteProfile("InitialPath", "AddFile", m_path_addfile, m_profile);

			return fnames;
		}

		/// <summary>
		/// フォルダ再帰可能な追加
		/// </summary>
		private void ci_AddHelper(string[] strs)
		{
			// callAsk stays true until the user picks Result 2 in a folder prompt; after that no
			// further folder prompts appear.
			bool   callAsk = true;
			if (m_alFolder.Count > 0)
			{
				m_alFolder.Clear();
			}
			for (int i = 0; i < strs.Length; i++)
			{
				// フォルダのみの場合
				if ((((FileAttributes)File.GetAttributes(strs[i])) & FileAttributes.Directory) != 0)
				{
					// A catalog with no file and no candidate name takes the first added folder's
					// name as its Save As default.
					if (m_cmnfile == "" && m_cmnfile_can == "")
					{
						// このフォルダ名を編集中の件名とする
						m_cmnfile_can = Path.GetFileName(strs[i]);
					}
					m_alFolder.Add(strs[i]);
					// Folders go into the queue and are blanked in strs, because ci_Add skips
					// empty entries; the remaining plain files are then added first.
					strs[i] = "";
				}
			}
			// まず呼出データについて処理
			ci_Add(strs);
			// 格納データは全てフォルダのはず
			while (m_alFolder.Count > 0)
			{
				// Breadth-first scan: the first queued folder is taken, its subfolders are
				// appended to the end of the queue, and its files are offered for adding.
				string fldr = (string)m_alFolder[0];
				string[] dirs  = Directory.GetDirectories(fldr);
				string[] files = Directory.GetFiles(fldr);
				m_alFolder.RemoveAt(0);
				for (int i = 0; i < dirs.Length; i++)
				{
					m_alFolder.Add(dirs[i]);
				}
				if (files.Length > 0)
				{
					// ファイルリストの調整
					CiTypes[] ctypes = null;
					if (callAsk)
					{
						// Talnelin_F12 receives the file array by ref and returns a result and the
						// types to keep. Cancel empties the queue and ends the whole scan; Result
						// 0 skips this folder's files, but its subfolders are already queued and
						// are still scanned.
						Talnelin_F12 frm = new Talnelin_F12(fldr, ref files);
						DialogResult ansMB = frm.ShowDialog(this);
						if (ansMB == DialogResult.Cancel)
						{
							frm.Dispose();
							m_alFolder.Clear();
							return;
						}
						int rc = frm.Result;
						ctypes = frm.TypeList;
						frm.Dispose();
						if (rc == 0)
						{
							continue; // このフォルダはスキップ
						}
						if (rc == 2)
						{
							callAsk = false; // 以降の確認は↑与えられたtypesに従う
						}
					}
					// With a type list, each file whose CiList.isCiType result matches none of the
					// listed types is blanked so that ci_Add skips it.
					if (ctypes != null)
					{
						bool prop;
						for (int i = 0; i < files.Length; i++)
						{
							prop = false;
							for (int j = 0; j < ctypes.Length; j++)
							{
								if (CiList.isCiType(files[i]) == ctypes[j])
								{
									prop = true;
									break;
								}
							}
							if (prop == false)
							{
								files[i] = "";
							}
						}
					}
					ci_Add(files);
				}
			}
		}

		/// <summary>
		/// カタログに項目ファイルを追加
		/// </summary>
		private void ci_Add(string[] fnames)
		{
			// Counts the non-empty names. An array of only blanks returns before a catalog is
			// created or a progress form is shown.
			int valid_itemcnt = 0;
			for (int i = 0; i < fnames.Length; i++)
			{
				if (fnames[i] != "")
				{
					valid_itemcnt++;
				}
			}
			if (valid_itemcnt == 0)
			{
				return;
			}

			// With no catalog open, an empty one with m_slParamDefault is created and attached.
			if (m_cilist == null)
			{
				// 追加対象がない場合空のカタログ作成
				m_cilist = new CiList(m_slParamDefault);
				m_cpboard.AttachCItemList(m_cilist, 0, -1);
			}

			// 進捗状況表示開始
			Talnelin_F10 frm = new Talnelin_F10(this.Location);
			// The maximum is the full array length, blanks included, and the value is set to i+1,
			// so with blanks the bar jumps; 5 names with 2 blanks still use a maximum of 5.
			frm.ProgbarMaxval = fnames.Length;
			frm.ProgbarCurval = 0;
			frm.Show();

			// カタログ項目追加
			for (int i = 0; i < fnames.Length; i++)
			{
				// ステータス取得
				Application.DoEvents();   // Sleep
				// DoEvents on each pass lets the progress form handle its abort button; items
				// added before the abort stay in the catalog.
				if (frm.AbortPushed)
				{
					break;
				}
				if (fnames[i] != "")
				{
					frm.StatusText = String.Format("ファイル {0} を処理中･･･", fnames[i]);
					frm.ProgbarCurval = i + 1;
					m_cpboard.CItemAdd(fnames[i]);
				}
			}

			// 進捗状況表示終了
			frm.Close();
			frm.Dispose();
			System.GC.Collect();

			// メニュー制御
			if (m_cilist.Count > 0)
			{
				mnu_pop_base2.Enabled = true;
				mnu_pop_base3.Enabled = true;
			}
			// ページ末尾に移動
			m_cpboard.ToPage(m_cpboard.MaxPage);
		}

		/// <summary>
		/// カタログに項目ファイルを追加(エラー情報付きのオーバーロード)
		/// </summary>
		private void ci_Add(string[] fnames, ref ArrayList alerr)
		{
			// Works like the plain overload, except that each name for which CItemAdd returns a
			// negative value is recorded in alerr with code -5 and index -1, because that item
			// never reached the list.
			int valid_itemcnt = 0;
			for (int i = 0; i < fnames.Length; i++)
			{
				if (fnames[i] != "")
				{
					valid_itemcnt++;
				}
			}
			if (valid_itemcnt == 0)
			{
				return;
			}

			if (m_cilist == null)
			{
				// 追加対象がない場合空のカタログ作成
				m_cilist = new CiList(m_slParamDefault);
				m_cpboard.AttachCItemList(m_cilist, 0, -1);
			}

			// 進捗状況表示開始
			Talnelin_F10 frm = new Talnelin_F10(this.Location);
			frm.ProgbarMaxval = fnames.Length;
			frm.ProgbarCurval = 0;
			frm.Show();

			// カタログ項目追加
			for (int i = 0; i < fnames.Length; i++)
			{
				// ステータス取得
				Application.DoEvents();   // Sleep
				if (frm.AbortPushed)
				{
					break;
				}
				if (fnames[i] != "")
				{
					frm.StatusText = String.Format("ファイル {0} を処理中･･･", fnames[i]);
					frm.ProgbarCurval = i + 1;
					// Passing a null alerr simply turns the recording off.
					if (m_cpboard.CItemAdd(fnames[i]) < 0 && alerr != null)
					{
						// エラー追加
						AnsCheck ans = new AnsCheck();
						ans.ivalue = -5;
						ans.fname = fnames[i];
						ans.index = -1; // 結局NGなので画面には反映していない
						alerr.Add(ans);
					}
				}
			}

			// 進捗状況表示終了
			frm.Close();
			frm.Dispose();
			System.GC.Collect();

			// メニュー制御
			if (m_cilist.Count > 0)
			{
				mnu_pop_base2.Enabled = true;
				mnu_pop_base3.Enabled = true;
			}
			// ページ末尾に移動
			m_cpboard.ToPage(m_cpboard.MaxPage);
		}

		/// <summary>
		/// 情報パネル移動
		/// </summary>
        private void ci_Move(int itop, int iend, int idrop, CiItem[] cis)
        {
            // cis holds the dragged items in order, and itop and iend are their indexes. itop
            // greater than iend means the selection wraps: it runs from itop to the end of the
            // list and continues from 0 to iend.
            int itpPage, ibmPage;
            int bpos, epos;

            // itop から iend を順に drop へ移動
            //
            // １個の場合
            //      イ) 対象データを削除
            //      ロ) 対象データを移動挿入
            // ２個以上の場合
            //      ホ) 削除操作
            //      ヘ) 挿入操作
            //         idrop -1: カレントページ先頭の前、-2: カレントページ末尾の次、-3: データ末尾
            // 反映
            //      チ・リ) カレントページを再構成し、選択範囲を格納位置へ

            if (cis.Length == 1 && itop != idrop)
            {
                // イ) 対象データを削除
                m_cilist.RemoveAt(itop);
                // ロ) 対象データを移動挿入
                if (idrop == -1)
                {
                    // For -1 the item goes just before the current page's top, so a top of 20 puts
                    // it at 19, and never below 0.
                    m_cpboard.GetIndexCurPageTopEnd(out itpPage, out ibmPage);
                    bpos = Math.Max(0, itpPage - 1);
                    m_cilist.Insert(bpos, cis[0]);
                    m_cpboard.SetSelectedIndex(bpos, -1);
                }
                else if (idrop == -2)
                {
                    m_cpboard.GetIndexCurPageTopEnd(out itpPage, out ibmPage);
                    // For -2, the item lands just after the current page's last item. It is
                    // appended when that would be past the end.
                    epos = Math.Min(m_cilist.Count, ibmPage + 1);
                    if (epos < m_cilist.Count)
                    {
                        m_cilist.Insert(epos, cis[0]);
                    }
                    else
                    {
                        m_cilist.Add(cis[0]);
                    }
                    m_cpboard.SetSelectedIndex(epos, -1);
                }
                else if (idrop == -3)
                {
                    // For -3 the item is appended at the end of the list.
                    m_cilist.Add(cis[0]);
                    m_cpboard.SetSelectedIndex(m_cilist.Count - 1, -1);
                }
                else
                {
                    // An index past the last item appends. Otherwise the item is inserted at idrop
                    // as counted in the list after the removal above.
                    if (idrop > m_cilist.Count - 1)
                    {
                        m_cilist.Add(cis[0]);
                    }
                    else
                    {
                        m_cilist.Insert(idrop, cis[0]);
                    }
                    m_cpboard.SetSelectedIndex(idrop, -1);
                }
                // チ・リ) カレントページを再構成
                m_cpboard.ToPage(m_cpboard.CurPage);
                return;
            }
            if (cis.Length > 1)
            {
                int i;
                int tpPage, bmPage;
                if (idrop == -1)
                {
                    // ホ) 削除操作
                    if (itop < iend)
                    {
                        // Removal runs from the highest index down so the lower indexes stay
                        // valid. Wrapped example: with 10 items, itop 8 and iend 1 remove indexes
                        // 9, 8, 1 and 0, leaving 6 items.
                        for (i = iend; i >= itop; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                    }
                    else
                    {
                        for (i = m_cilist.Count - 1; i >= itop; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                        for (i = iend; i >= 0; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                    }
                    m_cpboard.GetIndexCurPageTopEnd(out tpPage, out bmPage);
                    // The block goes just before the current page's top: a top of 20 with 3 items
                    // gives 17, never less than 0.
                    bpos = Math.Max(0, tpPage - cis.Length);
                    if (bpos > m_cilist.Count - 1)
                    {
                        // ヘ) 挿入操作
                        for (i = 0; i < cis.Length; i++)
                        {
                            m_cilist.Add(cis[i]);
                        }
                        bpos = m_cilist.Count - cis.Length;
                    }
                    else
                    {
                        // Inserting the items last-first at one position keeps their original
                        // order: cis[2], then cis[1], then cis[0] inserted at p yields cis[0],
                        // cis[1], cis[2].
                        for (i = cis.Length - 1; i >= 0; i--)
                        {
                            m_cilist.Insert(bpos, cis[i]);
                        }
                    }
                    // The moved block becomes the new selection.
                    m_cpboard.SetSelectedIndex(bpos, bpos + cis.Length - 1);
                }
                else if (idrop == -2)
                {
                    // ホ) 削除操作
                    if (itop < iend)
                    {
                        for (i = iend; i >= itop; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                    }
                    else
                    {
                        for (i = m_cilist.Count - 1; i >= itop; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                        for (i = iend; i >= 0; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                    }
                    m_cpboard.GetIndexCurPageTopEnd(out tpPage, out bmPage);
                    // For -2 the block goes just after the current page's last item, or is
                    // appended when that position is past the end of the list.
                    epos = bmPage + 1;
                    if (epos > m_cilist.Count - 1)
                    {
                        // ヘ) 挿入操作
                        for (i = 0; i < cis.Length; i++)
                        {
                            m_cilist.Add(cis[i]);
                        }
                        epos = m_cilist.Count - cis.Length;
                    }
                    else
                    {
                        for (i = cis.Length - 1; i >= 0; i--)
                        {
                            m_cilist.Insert(epos, cis[i]);
                        }
                    }
                    m_cpboard.SetSelectedIndex(epos, epos + cis.Length - 1);
                }
                else if (idrop == -3)
                {
                    // ホ) 削除操作
                    if (itop < iend)
                    {
                        for (i = iend; i >= itop; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                    }
                    else
                    {
                        for (i = m_cilist.Count - 1; i >= itop; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                        for (i = iend; i >= 0; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                    }
                    // ヘ) 挿入操作
                    for (i = 0; i < cis.Length; i++)
                    {
                        m_cilist.Add(cis[i]);
                    }
                    m_cpboard.SetSelectedIndex(m_cilist.Count - cis.Length, m_cilist.Count - 1);
                }
                else
                {
                    // A drop inside the dragged range is refused, since the block would land on
                    // itself; for a wrapped selection only targets between iend and itop are
                    // accepted.
                    if (itop < iend)
                    {
                        // itop <= idrop <= iend のとき「動かせない」
                        if (itop <= idrop && idrop <= iend) return;
                        // ホ) 削除操作
                        for (i = iend; i >= itop; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                    }
                    else // itop > iend
                    {
                        // itop <= idrop or idrop <= iend のとき「動かせない」
                        if (itop <= idrop || idrop <= iend) return;
                        // ホ) 削除操作
                        for (i = m_cilist.Count - 1; i >= itop; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                        for (i = iend; i >= 0; i--)
                        {
                            m_cilist.RemoveAt(i);
                        }
                    }
                    if (idrop > m_cilist.Count - 1)
                    {
                        // ヘ) 挿入操作
                        for (i = 0; i < cis.Length; i++)
                        {
                            m_cilist.Add(cis[i]);
                        }
                        // When the block is appended, idrop becomes the block's first index so
                        // that the selection below covers it.
                        idrop = m_cilist.Count - cis.Length;
                    }
                    else
                    {
                        for (i = cis.Length - 1; i >= 0; i--)
                        {
                            m_cilist.Insert(idrop, cis[i]);
                        }
                    }
                    m_cpboard.SetSelectedIndex(idrop, idrop + cis.Length - 1);
                }
                // チ・リ) カレントページを再構成
                m_cpboard.ToPage(m_cpboard.CurPage);
            }
        }

		/// <summary>
		/// 情報パネル貼付
		/// </summary>
		private void ci_Paste(CiItem[] cis)
		{
			if (m_cilist == null)
			{
				// 追加対象がない場合空のカタログ作成
				m_cilist = new CiList(m_slParamDefault);
				m_cpboard.AttachCItemList(m_cilist, 0, -1);
			}
			// Only items whose original file path is not yet in the catalog are added. When none
			// is added, a warning beep replaces the page jump.
			int countBefore = m_cilist.Count;
			for (int i = 0; i < cis.Length; i++)
			{
				if ( !m_cilist.isExist(cis[i].orgFilename) )
				{
					m_cilist.Add(cis[i]);
				}
			}
			if (m_cilist.Count > countBefore)
			{
                m_cpboard.CalcMaxPage();
                m_cpboard.ToPage(m_cpboard.MaxPage);
                // メニュー制御
                mnu_pop_base2.Enabled = true;
                mnu_pop_base3.Enabled = true;
			}
			else
			{
				// 重複していた場合
                CsWin32.CsBeep(MbSounds.Warning);
			}
		}

		/// <summary>
		/// 選択範囲のサムネイルの再構築
		/// </summary>
		private void ci_RebuildThumb()
		{
			int[]	idx_top = new int[2];
			int[]	idx_end = new int[2];
			int		ix_sz;
			int loc_top = m_cpboard.SelectedLeftIndex;		// 対象の格納範囲先頭
			int loc_end = m_cpboard.SelectedRightIndex;		// 対象の格納範囲末尾
			// The selection runs from the left index to the right index; when left is greater it
			// wraps and is split into two segments. Example: with 10 items, left 8 and right 1
			// give ix_sz = 10 - 8 + 1 + 1 = 4, covering 8 and 9, then 0 and 1.
			if (loc_top <= loc_end)
			{
				ix_sz         = loc_end - loc_top + 1;
				idx_top[0]    = loc_top;
				idx_end[0]    = loc_end;
			}
			else
			{
				ix_sz         = m_cilist.Count - loc_top + loc_end + 1;
				idx_top[0]    = loc_top;
				idx_end[0]    = m_cilist.Count-1;
				idx_top[1]    = 0;
				idx_end[1]    = loc_end;
			}
            int segments = (loc_top <= loc_end) ? 1 : 2;

            Talnelin_F10 frm = new Talnelin_F10(this.Location);
			frm.ProgbarMaxval = ix_sz;
			frm.ProgbarCurval = 0;
			frm.Show();

			for (int k = 0; k < segments; k++)
			{
				for (int i = idx_top[k]; i <= idx_end[k]; i++)
				{
					// ステータス取得
					Application.DoEvents();   // Sleep
					// break leaves only the inner loop; the next segment checks AbortPushed again
					// at its first item.
					if (frm.AbortPushed)
					{
						break;
					}
                    frm.StatusText = String.Format("項目[ {0} ]のサムネイルを再構成中･･･", (i));
                    m_cilist.RebuildThumb(i);
					frm.ProgbarCurval += 1;
				}
			}
			// 進捗状況表示終了
			frm.Close();
			frm.Dispose();
			System.GC.Collect();

            // The current page is reloaded so the rebuilt thumbnails are shown.
            m_cpboard.ToPage(m_cpboard.CurPage);
		}
		/// <summary>
		/// サムネイル用のファイルを選択
		/// </summary>
		private string ci_ThumbXSelect()
		{
			StringBuilder sfilter = new StringBuilder();
			sfilter.Append("全てのファイル|*.jpg;*.jpeg;*.bmp;*.tga;*.q0;*.pcd;*.raw;*.gif;*.png|");
			sfilter.Append("JPGファイル(*.jpg;*.jpeg)|*.jpg;*.jpeg|");
			sfilter.Append("BMPファイル(*.bmp)|*.bmp|");
			sfilter.Append("TGAファイル(*.tga)|*.tga|");
			sfilter.Append("Q0ファイル(*.q0)|*.q0|");
			sfilter.Append("PCDファイル(*.pcd)|*.pcd|");
			sfilter.Append("RAWファイル(*.raw)|*.raw|");
			sfilter.Append("GIFファイル(*.gif)|*.gif|");
			sfilter.Append("PNGファイル(*.png)|*.png");

			OpenFileDialog ofdlg = new OpenFileDialog();
			ofdlg.Title = "サムネイル用画像の選択";
			ofdlg.CheckFileExists = true;
			ofdlg.Filter = sfilter.ToString();
			ofdlg.FilterIndex = 1;
			ofdlg.Multiselect = false;
			ofdlg.InitialDirectory = m_path_xcgfile;
			if (ofdlg.ShowDialog(this) != DialogResult.OK)
			{
				ofdlg.Dispose();
				// Returns null when cancelled, not an empty string as cf_OpenSelect does; ci_Edit
				// tests for null.
				return null;
			}
			string fname = ofdlg.FileName;
			ofdlg.Dispose();

			m_path_xcgfile = Path.GetDirectoryName(fname);
			CsWin32.CsWriteProfile("InitialPath", "XcgFile", m_path_xcgfile, m_profile);

			return fname;
		}

		/// <summary>
		/// 項目編集
		/// </summary>
		private bool ci_Edit(int index)
		{
			// Returns true only when an edit was applied; the callers in this class ignore the
			// result. An empty or missing list returns false at once.
			if (m_cilist == null || m_cilist.Count <= 0)
			{
				return false;
			}
			// ChangedはCItemEditRecordの変更の有無に依らず更新されて欲しくない
			bool chgsaved = m_cilist.Changed;

			string orgName = "";	// オリジナルファイル名
			CiTypes ctype = CiTypes.UNKNOWN;
			string cmnt = "";
			// 値の取得
			m_cilist.GetEdit(index, out orgName, out ctype, out cmnt);

			// Talnelin_F03 shows the original name, type and comment. OK stores the edited name
			// and comment. Any other close reports Result: 1 replaces the thumbnail, 2 replaces
			// path text over a range, 3 edits the tags in the original file.
			Talnelin_F03 frm = new Talnelin_F03(orgName, ctype, cmnt);
			DialogResult rc = frm.ShowDialog(this);
			if (rc == DialogResult.OK)
			{
				m_cilist.SetEdit(index, frm.OrgFilename, frm.Comment);
				m_cpboard.APanelReload(index);
				frm.Dispose();
				if (!chgsaved)
				{
					change_view_apptitle();
				}
				return true;
			}
			int action = frm.Result;
			frm.Dispose();

			if (action == 1)
			{
				// サムネイルの置き換え
				string thmName = ci_ThumbXSelect();
				if (thmName == null)
				{
					return false;
				}
				if (m_cilist.UpdateThumb(index, thmName))
				{
					m_cpboard.APanelReload(index);
					if (!chgsaved)
					{
						change_view_apptitle();
					}
					return true;
				}
			}
			else if (action == 2)
			{
				// オリジナルファイルパスの一括置き換え
				Talnelin_F06 frmpath = new Talnelin_F06(index, m_cpboard.SelectedRightIndex, Path.GetDirectoryName(orgName));
				if (frmpath.ShowDialog(this) != DialogResult.OK)
				{
					frmpath.Dispose();
					return false;
				}
				int adptIndexTop  = frmpath.IndexTop;
				// IndexEnd -1 means through the last item.
				int adptIndexEnd  = (frmpath.IndexEnd == -1) ? m_cilist.Count - 1 : frmpath.IndexEnd;
				string adptSearch = frmpath.TextBefore;
				string adptChange = frmpath.TextAfter;
				frmpath.Dispose();
				for (int i = adptIndexTop; i <= adptIndexEnd; i++)
				{
					// ファイル名置換
					string orgname1 = m_cilist.Item(i).orgFilename;
					// String.Replace changes every case-sensitive occurrence in each path, so old
					// replaced by new turns D:\old\a.jpg into D:\new\a.jpg. Panels are not
					// reloaded in this branch.
					m_cilist.Item(i).orgFilename = orgname1.Replace(adptSearch, adptChange);
				}
				if (!chgsaved)
				{
					change_view_apptitle();
				}
				return true;
			}
			else if (action == 3)
			{
				// ID3情報編集
				ID3TagStruct id3;
				// A negative result means no ID3 tag could be read. This branch writes only to the
				// original file and leaves the catalog unchanged.
				int rc_cil = CsCiLib32.GetID3TAG(orgName, out id3);
				if (rc_cil < 0)
				{
					MessageBox.Show(this,
						"オリジナルファイルからID3タグ取得ができません.",
						m_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning
					);
					return false;
				}
				// タグ情報初期化
				Talnelin_F07 frmId3 = new Talnelin_F07();
				frmId3.ID3Tag = id3;
				if (frmId3.ShowDialog(this) != DialogResult.OK)
				{
					frmId3.Dispose();
					return false;
				}
				// タグ情報取得
				id3 = frmId3.ID3Tag;
				frmId3.Dispose();
				// タグ情報書き込み
				if (!CsCiLib32.SetID3TAG(orgName, id3))
				{
					MessageBox.Show(this,
						"オリジナルファイルへのID3タグ設定に失敗しました.",
						m_appTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning
					);
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 情報パネル表示
		/// </summary>
		private void ci_View(int index, int imode)
		{
			int bitPP;
			string fname = m_cilist.Item(index).orgFilename;
			string errmsg;
			// The original file must exist; a missing file ends the call with a message.
			if (!File.Exists(fname))
			{
				errmsg = String.Format("項目のオリジナルファイル {0} が見つかりません.", fname);
				MessageBox.Show(this,
					errmsg,
					"カタログ項目の表示",
					MessageBoxButtons.OK, MessageBoxIcon.Warning
				);
				return;
			}

			CiTypes citype = m_cilist.Item(index).ciType;
			// A nested catalog opens in another instance of this program; the path is quoted so
			// that spaces survive the command line.
			if (citype == CiTypes.CI_CAT_ECMN)
			{
				// 外部ウィンドウなので独自に展開する必要
				cm_Exec(String.Format("\"{0}\"", fname));
				return;
			}

			// *imode 0: 簡易表示 or 内部プレイヤー起動
			// *imode 1: 関連付けされたアプリケーション起動
			if (imode == 0)
			{
				Image img = null;
				// Whether Ctrl is held when the item opens is passed on to the image viewer.
				bool shctrl = CsWin32.CsGetAsyncKeyState(Keys.ControlKey);
				if (citype == CiTypes.CI_CAT_IMAGE_JPG)
                {
                    img = CsCiLib32.f7JpgRead(fname);
				}
				else if (citype == CiTypes.CI_CAT_IMAGE_BMP)
				{
                    img = CsCiLib32.f7ImageReadForce24bpp(fname, out bitPP);
				}
				else if (citype == CiTypes.CI_CAT_IMAGE_GIF || citype == CiTypes.CI_CAT_IMAGE_PNG)
				{
					img = CsCiLib32.f7ImageRead(fname);
				}
				else if (citype == CiTypes.CI_CAT_IMAGE_TGA ||
					citype == CiTypes.CI_CAT_IMAGE_Q0   || citype == CiTypes.CI_CAT_IMAGE_PCD ||
					citype == CiTypes.CI_CAT_IMAGE_RAW)
				{
					img = CsCiLib32.f7RgbRead(fname, (int)citype);
				}
				// Gamma other than 1.0 is applied only to 24-bit RGB images; any other format is
				// shown unchanged.
				if (img != null)
				{
					if (m_cilist.SlideGamma != 1.0)
					{
						if (img.PixelFormat == PixelFormat.Format24bppRgb)
						{
							Bitmap b24 = (Bitmap)img;
							CsCiLib32.f7ImageGamma24(ref b24, m_cilist.SlideGamma);
						}
					}
					// 画像ビューア起動
					Talnelin_F51 frmG = new Talnelin_F51(img, shctrl);
					frmG.Show();
					return; // ビューアが正常に起動
				}
				// このパスを通ってる時点で画像表示が失敗している
				if (m_F60_use == 1)
				{
					// AudioPlayer対応形式
					if (citype == CiTypes.CI_CAT_SOUND_MP3 || citype == CiTypes.CI_CAT_SOUND_WMA ||
						citype == CiTypes.CI_CAT_SOUND_MID || citype == CiTypes.CI_CAT_SOUND_WAV ||
						citype == CiTypes.CI_CAT_SOUND_AIF || citype == CiTypes.CI_CAT_SOUND_ABS)
					{
						// リストを生成
						string   comment  = m_cilist.Item(index).Comment;
						// The internal audio player gets a one-item list and restores its last
						// volume and position from the profile. This window stays hidden until
						// frm_F60Closed, and any exception during start is shown as a warning.
						CiPlayList cipl   = new CiPlayList();
						CiPlayItem ciplit = new CiPlayItem(citype, fname, comment);
						cipl.Add(ciplit);
						try
						{
							// 直近のデータに基づく
							int vol = CsWin32.CsGetProfile("InternalAudioPlayer", "Volume", 0, m_profile);
							int locx = CsWin32.CsGetProfile("InternalAudioPlayer", "LocationX", 0, m_profile);
							int locy = CsWin32.CsGetProfile("InternalAudioPlayer", "LocationY", 0, m_profile);
							// 内部AudioPlayerプレイヤーの起動
							Talnelin_F60 frmAp = new Talnelin_F60(cipl);
							frmAp.F60Closed += new Talnelin_F60.F60ClosedEventHandler(frm_F60Closed);
							frmAp.Location = new Point(locx, locy);
							frmAp.Loop = 0;
							frmAp.Volume = vol;
							frmAp.Show();
							F01Hide(true);
						}
						catch
						{
							MessageBox.Show(this,
								"内蔵AudioPlayerの実行には Managed DirectX が必要です.",
								m_appTitle,
								MessageBoxButtons.OK, MessageBoxIcon.Warning
							);
							cipl.Clear();
						}
						return;
					}
				}
                // Video follows the same pattern and also restores the window size. Other types,
                // or a player turned off, fall through to the shell below.
                if (m_F61_use == 1)
                {
                    // VideoPlayer対応形式
                    if (citype == CiTypes.CI_CAT_MOVIE_AVI || citype == CiTypes.CI_CAT_MOVIE_MPG ||
                        citype == CiTypes.CI_CAT_MOVIE_MOV || citype == CiTypes.CI_CAT_MOVIE_WMV)
                    {
						// リストを生成
						string   comment  = m_cilist.Item(index).Comment;
						CiPlayList cipl   = new CiPlayList();
						CiPlayItem ciplit = new CiPlayItem(citype, fname, comment);
						cipl.Add(ciplit);
						try
						{
							// 直近のデータに基づく
							int vol = CsWin32.CsGetProfile("InternalVideoPlayer", "Volume", 0, m_profile);
							int locx = CsWin32.CsGetProfile("InternalVideoPlayer", "LocationX", 0, m_profile);
							int locy = CsWin32.CsGetProfile("InternalVideoPlayer", "LocationY", 0, m_profile);
							int sizx = CsWin32.CsGetProfile("InternalVideoPlayer", "SizeX", 640, m_profile);
							int sizy = CsWin32.CsGetProfile("InternalVideoPlayer", "SizeY", 480, m_profile);
							// 内部VideoPlayerプレイヤーの起動
							Talnelin_F61 frmVp = new Talnelin_F61(cipl);
							frmVp.F61Closed += new Talnelin_F61.F61ClosedEventHandler(frm_F61Closed);
							frmVp.Location = new Point(locx, locy);
							frmVp.Size = new Size(sizx, sizy);
							frmVp.Loop = 0;
							frmVp.Volume = vol;
							frmVp.Show();
							F01Hide(true);
						}
						catch
						{
							MessageBox.Show(this,
								"内蔵VideoPlayerの実行には Managed DirectX が必要です.",
								m_appTitle,
								MessageBoxButtons.OK, MessageBoxIcon.Warning
							);
							cipl.Clear();
						}
                        return;
                    }
                }
			}
			// 関連付けされた既定のアプリケーションで開く
			Process extp = new Process();
			// Opening the file with the open verb starts its associated application; imode 1
			// always comes here.
			extp.StartInfo.FileName = fname;
			extp.StartInfo.Verb = "open";
			try
			{
				extp.Start();
			}
			catch(Exception e)
			{
				errmsg = String.Format("{0}:\n{1}", fname, e.Message);
				MessageBox.Show(this,
					errmsg,
					"外部ビューア・プレイヤーの起動",
					MessageBoxButtons.OK, MessageBoxIcon.Warning
				);
			}
		}
		/// <summary>
		/// スライド表示・再生の開始
		/// </summary>
		private void ci_Play()
		{
			string errmsg;

			// 全ての対象をまとめる
			CiPlayList cipl = m_cilist.GetCiPlayList(m_cilist.SlideMarkmode, m_cpboard.MarkPlane,
				m_cpboard.SelectedLeftIndex, m_cpboard.SelectedRightIndex);
			// The list covers the slide mark mode, the current plane and the selection; null means
			// there is nothing to play.
			if (cipl == null)
			{
				return;
			}

			// 再帰参照検索用
			ArrayList alpaths = new ArrayList();
			// The current catalog's path and each catalog already expanded are listed here, so a
			// nested catalog entry pointing back to one of them is dropped instead of expanded.
			if (m_cmnfile != "")
			{
				alpaths.Add(m_cmnfile);
			}
			string fname;
			int idx;
			// Each nested catalog entry is removed, and, if its path is not yet in alpaths,
			// replaced at the same position by that catalog's items, which may contain further
			// catalogs. The loop ends because every pass removes one entry and each file is
			// expanded at most once.
			while((idx = cipl.isExistCatItem(out fname) ) >= 0)
			{
				// ファイルがあった場合は、まず指定エントリを削除
				cipl.RemoveAt(idx);
				// 再帰参照しない場合はそのまま取り込む
				if (!alpaths.Contains(fname))
				{
					// cipl に情報を取り込む
					CiList     citmp = new CiList();
                    CiPlayList tmplist;
                    citmp.LoadCmn(fname, progressBar1);
					// Nested catalogs use their own mark mode, the current board's mark plane and
					// their whole item range.
					tmplist = citmp.GetCiPlayList(citmp.SlideMarkmode, m_cpboard.MarkPlane, 0, -1);
					if (tmplist != null)
					{
						cipl.Insert(idx, tmplist);
						tmplist.Clear();
					}
					citmp.Dispose();
					alpaths.Add(fname);
				}
			}

            // These counts decide which players start below.
            int imageCount = cipl.CountImageItem();
            int audioCount = cipl.CountAudioItem();
            int videoCount = cipl.CountVideoItem();

			string fnm;

			// AudioPlayer対応形式ファイルの処理
			if (audioCount > 0)
			{
				// External audio: the items are written to Talnelin.m3u in the startup folder, and
				// that file is opened through the shell.
				if (m_F60_use == 0)
				{
					fnm = Path.Combine(Application.StartupPath, "Talnelin.m3u");
					if (cipl.GenerateAudioPlayList(fnm) > 0)
					{
						Process extp = new Process();
						extp.StartInfo.FileName = fnm;
						extp.StartInfo.Verb = "open";
						try
						{
							extp.Start();
						}
						catch(Exception e)
						{
							errmsg = String.Format("{0}:\n{1}", fnm, e.Message);
							MessageBox.Show(this,
								errmsg,
								"外部プレイヤーの起動",
								MessageBoxButtons.OK, MessageBoxIcon.Warning
							);
							return;
						}
					}
				}
				else
				{
					// リストを生成
					CiPlayList playList = cipl.GenerateInternalPlayList(1);
					// The internal audio player gets list kind 1 and loops according to the
					// catalog's SlideLoop.
					try
					{
						// 直近のデータに基づく
						int vol = CsWin32.CsGetProfile("InternalAudioPlayer", "Volume", 0, m_profile);
						int locx = CsWin32.CsGetProfile("InternalAudioPlayer", "LocationX", 0, m_profile);
						int locy = CsWin32.CsGetProfile("InternalAudioPlayer", "LocationY", 0, m_profile);
						// 内部AudioPlayerプレイヤーの起動
						Talnelin_F60 frmVp = new Talnelin_F60(playList);
						frmVp.F60Closed += new Talnelin_F60.F60ClosedEventHandler(frm_F60Closed);
						frmVp.Location = new Point(locx, locy);
						frmVp.Loop = m_cilist.SlideParam.SlideLoop;
						frmVp.Volume = vol;
						frmVp.Show();
						F01Hide(true);
					}
					catch
					{
						MessageBox.Show(this,
							"内蔵AudioPlayerの実行には Managed DirectX が必要です.",
							m_appTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Warning
						);
						cipl.Clear();
						return;
					}
				}
			}
			// VideoPlayer対応形式ファイルの処理
            if (videoCount > 0 && imageCount == 0 && audioCount == 0)
			{
				// Video plays only when the selection contains no images and no audio.
				if (m_F61_use == 0)
				{
					fnm = Path.Combine(Application.StartupPath, "Talnelin.wpl");
					if (cipl.GenerateVideoPlayList(fnm) > 0)
					{
						Process extp = new Process();
						extp.StartInfo.FileName = fnm;
						extp.StartInfo.Verb = "open";
						try
						{
							extp.Start();
						}
						catch(Exception e)
						{
							errmsg = String.Format("{0}:\n{1}", fnm, e.Message);
							MessageBox.Show(this,
								errmsg,
								"外部プレイヤーの起動",
								MessageBoxButtons.OK, MessageBoxIcon.Warning
							);
							return;
						}
					}
				}
				else
				{
					// リストを生成
					CiPlayList playList = cipl.GenerateInternalPlayList(2);
					try
					{
						// 直近のデータに基づく
						int vol = CsWin32.CsGetProfile("InternalVideoPlayer", "Volume", 0, m_profile);
						int locx = CsWin32.CsGetProfile("InternalVideoPlayer", "LocationX", 0, m_profile);
						int locy = CsWin32.CsGetProfile("InternalVideoPlayer", "LocationY", 0, m_profile);
						int sizex = CsWin32.CsGetProfile("InternalVideoPlayer", "SizeX", 640, m_profile);
						int sizey = CsWin32.CsGetProfile("InternalVideoPlayer", "SizeY", 480, m_profile);
						// 内部VideoPlayerプレイヤーの起動
						Talnelin_F61 frmVp = new Talnelin_F61(playList);
						frmVp.F61Closed += new Talnelin_F61.F61ClosedEventHandler(frm_F61Closed);
						frmVp.Location = new Point(locx, locy);
						frmVp.Size = new Size(sizex, sizey);
						frmVp.Loop = m_cilist.SlideParam.SlideLoop;
						frmVp.Volume = vol;
						frmVp.Show();
						F01Hide(true);
					}
					catch
					{
						MessageBox.Show(this,
							"内蔵VideoPlayerの実行には Managed DirectX が必要です.",
							m_appTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Warning
						);
						cipl.Clear();
						return;
					}
				}
			}
			// スライド対応可能なデータのスライド表示
			if (imageCount > 0)
			{
				// 解像度が異なるときは表示の調整
				if (m_cilist.SlScreenChangeUse == 1)
				{
					// The current display mode is recorded before switching. m_F50_xdisp keeps
					// whether the switch succeeded, so frm_F50Closed restores the mode only in
					// that case.
					CsCiLib32.GetDisplaySet(out m_F50_xdisp_size, out m_F50_xdisp_bpp, out m_F50_xdisp_freq);
					m_F50_xdisp = CsCiLib32.ChangeDisplaySet(new Size(m_cilist.SlScreenChangeWidth, m_cilist.SlScreenChangeHeight), m_cilist.SlScreenChangeBpp, m_cilist.SlScreenChangeFreq);
					Application.DoEvents(); // これがないと隠しスリープになっちゃって固まる
				}    
				// リストを生成
				CiPlayList playList = cipl.GenerateInternalPlayList(0);
				// Images run as a slide show with the catalog's parameters. When audio and images
				// are both present, both windows open and F01Hide counts to two, so this form
				// returns only after both have closed.
				Talnelin_F50 frm = new Talnelin_F50(m_cilist.SlideParam, playList);
				frm.F50Closed += new Talnelin_F50.F50ClosedEventHandler(frm_F50Closed);
				frm.FadeInOutSleep = m_F50_fioSleep;
				frm.OverwrapSleep = m_F50_ovwSleep;
				frm.Show();
				F01Hide(true);
			}

			// The combined list is cleared once each player has its own generated list.
			cipl.Clear();
		}
#endregion

		/// <summary>
		/// Hiding by reference count: true hides the form on the first call and counts up, and
		/// false counts down and shows the form again at zero. Starting two players gives 0 to 1
		/// (hide) and 1 to 2; closing both gives 2 to 1, then 1 to 0 (show).
		/// </summary>
		private void F01Hide(bool bsw) 
		{
			if (bsw)
			{
				if (m_HideCounter == 0)
				{
					Hide();
				}
				m_HideCounter++;
			}
			else
			{
				m_HideCounter--;
				if (m_HideCounter == 0)
				{
					Show();
				}
			}
		}

		private void frm_F50Closed(object sender)
		{
			// The position is recorded only in the normal window state, so a minimized or
			// maximized slide window does not overwrite the saved location.
			if (((Talnelin_F50)sender).WindowState == FormWindowState.Normal)
			{
				// 最小化は場所記録禁止
				m_cilist.SlideWinpos = ((Talnelin_F50)sender).Location;
			}
			// Switches the display back to the mode recorded before the show, but only if the
			// switch at start succeeded.
			if (m_cilist.SlScreenChangeUse == 1 && m_F50_xdisp)
			{
				CsCiLib32.ChangeDisplaySet(m_F50_xdisp_size, m_F50_xdisp_bpp, m_F50_xdisp_freq);
				Application.DoEvents(); // これがないと隠しスリープになっちゃって固まる
			}
			// Reset so that a later show without a mode change does not restore an old mode.
			m_F50_xdisp = false;
			F01Hide(false);
		}

		private void frm_F60Closed(object sender)
		{
			// Position and volume are saved to the profile for the next start of the audio player,
			// then this form's hide count drops by one.
			Point pnt = ((Talnelin_F60)sender).Location;
			int vol = ((Talnelin_F60)sender).Volume;
			CsWin32.CsWriteProfile("InternalAudioPlayer", "LocationX", pnt.X.ToString(), m_profile);
			CsWin32.CsWriteProfile("InternalAudioPlayer", "LocationY", pnt.Y.ToString(), m_profile);
			CsWin32.CsWriteProfile("InternalAudioPlayer", "Volume", vol.ToString(), m_profile);
			F01Hide(false);
		}

		private void frm_F61Closed(object sender)
		{
			// Position, size and volume are saved to the profile for the next start of the video
			// player, then this form's hide count drops by one.
			Point pnt = ((Talnelin_F61)sender).Location;
			Size  siz = ((Talnelin_F61)sender).Size;
			int vol = ((Talnelin_F61)sender).Volume;
			CsWin32.CsWriteProfile("InternalVideoPlayer", "LocationX", pnt.X.ToString(), m_profile);
			CsWin32.CsWriteProfile("InternalVideoPlayer", "LocationY", pnt.Y.ToString(), m_profile);
			CsWin32.CsWriteProfile("InternalVideoPlayer", "SizeX", siz.Width.ToString(), m_profile);
			CsWin32.CsWriteProfile("InternalVideoPlayer", "SizeY", siz.Height.ToString(), m_profile);
			CsWin32.CsWriteProfile("InternalVideoPlayer", "Volume", vol.ToString(), m_profile);
			F01Hide(false);
		}
	}
}
