using System;

namespace Zalmevio
{
	/// <summary>
	/// カタログ項目の種別
	/// </summary>
	/// <remarks>
	/// 拡張子による種別 (CiList.isCiType の戻り値) と、その別名のカテゴリ名 (CiItem.ciType の比較に使う) は
	/// 同じ値を持つ. 画像は JPG から PNG まで連続して並ぶこと. ci* は画像読み込み器の種別 (再生リスト用).
	/// </remarks>
	public enum CiTypes
	{
		UNKNOWN = 0,
		// 画像
		JPG, BMP, TGA, PCD, MAG, Q0, RAW, GIF, PNG,
		// 音声
		MID, WAVE, AIFF, RAM, ABS, MP3, M3U, WMA,
		// 動画
		AVI, MPG, MOV, WMV, DIVX,
		// カタログ
		CAT,

		CI_CAT_IMAGE_JPG = JPG,
		CI_CAT_IMAGE_BMP = BMP,
		CI_CAT_IMAGE_TGA = TGA,
		CI_CAT_IMAGE_PCD = PCD,
		CI_CAT_IMAGE_Q0  = Q0,
		CI_CAT_IMAGE_RAW = RAW,
		CI_CAT_IMAGE_GIF = GIF,
		CI_CAT_IMAGE_PNG = PNG,
		CI_CAT_SOUND_MID = MID,
		CI_CAT_SOUND_WAV = WAVE,
		CI_CAT_SOUND_AIF = AIFF,
		CI_CAT_SOUND_ABS = ABS,
		CI_CAT_SOUND_MP3 = MP3,
		CI_CAT_SOUND_WMA = WMA,
		CI_CAT_MOVIE_AVI = AVI,
		CI_CAT_MOVIE_MPG = MPG,
		CI_CAT_MOVIE_MOV = MOV,
		CI_CAT_MOVIE_WMV = WMV,
		CI_CAT_ECMN      = CAT,

		// 画像読み込み器の種別
		ciBmp = 100, ciJpeg, ciPNG, ciTIF, ciTGA, ciPCX, ciDM2, ciDIB
	}
}
