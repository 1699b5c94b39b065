/*
 * Copies the settings dialog's controls back into m_slParam and the audio and video player flags
 * when OK is clicked, then sets DialogResult to OK, which closes a modally shown dialog. Check
 * boxes become 1 or 0, and radio groups become the index of the checked button. Every numeric
 * field goes through _parse, so text that is not a whole number leaves the stored value alone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talnelin
{
	public partial class Talnelin_F20
	{
		/// <summary>
		/// 画面の設定を m_slParam とプレイヤーの選択に書き戻して OK で閉じる
		/// </summary>
		/// <remarks>
		/// SlideGamma はトラックバーが常に更新しているので触らない。どのボタンも選ばれていない
		/// ラジオのグループと数字でない欄 (貼り付けは KeyPress で弾けない) は元の値のまま。
		/// </remarks>
		private void btn_ok_Click(object sender, System.EventArgs e)
		{
			//
			// スライド項目
			//
			m_slParam.SlideAuto   = rdo_mode1.Checked ? 1 : 0;
			m_slParam.SlideLoop   = chk_loop.Checked ? 1 : 0;
			m_slParam.SlideCursor = chk_cursor.Checked ? 1 : 0;
			m_slParam.SlideHoldmsec = _parse(txt_holdmsec.Text, m_slParam.SlideHoldmsec);

			if (rdo_mkmode0.Checked)
			{
				m_slParam.SlideMarkmode = 0;
			}
			else if (rdo_mkmode1.Checked)
			{
				m_slParam.SlideMarkmode = 1;
			}
			else if (rdo_mkmode2.Checked)
			{
				m_slParam.SlideMarkmode = 2;
			}

			if (rdo_zoom0.Checked)
			{
				m_slParam.SlideZoom = 0;
			}
			else if (rdo_zoom1.Checked)
			{
				m_slParam.SlideZoom = 1;
			}

			m_slParam.SlideCenter = chk_center.Checked ? 1 : 0;
			m_slParam.SlideClear  = chk_clear.Checked ? 1 : 0;

			// 全画面は Size.Empty。ウィンドウ表示の幅・高さが読めなければ元の大きさのまま
			if (rdo_win0.Checked)
			{
				m_slParam.SlideWinsize = Size.Empty;
			}
			else
			{
				// Width and height are read separately, so "800" and "abc" give 800 by the old
				// height, which is 0 when the old size was Size.Empty.
				m_slParam.SlideWinsize = new Size(
					_parse(cmb_width.Text, m_slParam.SlideWinsize.Width),
					_parse(cmb_height.Text, m_slParam.SlideWinsize.Height));
			}

			// 解像度の切り替え
			m_slParam.SlScreenChangeUse    = chk_slscuse.Checked ? 1 : 0;
			m_slParam.SlScreenChangeWidth  = _parse(txt_slscwidth.Text, m_slParam.SlScreenChangeWidth);
			m_slParam.SlScreenChangeHeight = _parse(txt_slscheight.Text, m_slParam.SlScreenChangeHeight);
			m_slParam.SlScreenChangeBpp    = _parse(txt_slscbpp.Text, m_slParam.SlScreenChangeBpp);
			m_slParam.SlScreenChangeFreq   = _parse(txt_slscfreq.Text, m_slParam.SlScreenChangeFreq);

			//
			// エフェクト
			//
			RadioButton[] effects = { rdo_effect0, rdo_effect1, rdo_effect2, rdo_effect3, rdo_effect4, rdo_effect5 };
			// The stored value is the button's position in this array, so rdo_effect3 saves 3, and
			// reordering the array changes what is saved.
			for (int i = 0; i < effects.Length; i++)
			{
				if (effects[i].Checked)
				{
					m_slParam.SlideEffect = i;
				}
			}

			//
			// プレイヤー
			//
			m_audplayer = chk_internalaud.Checked ? 1 : 0;
			m_vdoplayer = chk_internalvdo.Checked ? 1 : 0;

			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// 数値の欄を読む: 数字でなければ (空欄も) 元の値
		/// </summary>
		/// <remarks>
		/// Load は 0 を "#" 書式の空欄で表示するので、空欄を元の値にすれば 0 はそのまま戻る。
		/// </remarks>
		private static int _parse(string text, int old)
		{
			int val;
			// Trim lets " 500 " read as 500, and a sign such as "-5" is accepted, while "1,000" or
			// "5.5" fail and return old.
			return int.TryParse(text.Trim(), out val) ? val : old;
		}
	}
}
