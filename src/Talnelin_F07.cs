/*
 * Edits the fields of one ID3TagStruct. The caller sets ID3Tag before showing, which copies the
 * fields into the text boxes. After OK, the caller reads ID3Tag back, which builds a new struct
 * from the boxes. The track number is the only converted field: an empty box means 0, and text
 * that does not parse keeps the incoming value. That incoming value is held in m_track between the
 * two calls. Both buttons close the dialog through their DialogResult.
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
	/// ID3タグの編集
	/// </summary>
	public class Talnelin_F07 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_title;
		private System.Windows.Forms.TextBox txt_title;
		private System.Windows.Forms.Label lbl_artist;
		private System.Windows.Forms.TextBox txt_artist;
		private System.Windows.Forms.Label lbl_album;
		private System.Windows.Forms.TextBox txt_album;
		private System.Windows.Forms.Label lbl_year;
		private System.Windows.Forms.TextBox txt_year;
		private System.Windows.Forms.Label lbl_track;
		private System.Windows.Forms.TextBox txt_track;
		private System.Windows.Forms.Label lbl_genre;
		private System.Windows.Forms.TextBox txt_genre;
		private System.Windows.Forms.Label lbl_comment;
		private System.Windows.Forms.TextBox txt_comment;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.Button btn_cancel;
		private System.ComponentModel.Container components = null;

		// ---------
		/// <summary>
		/// トラック番号の欄が数字でないときに残す元の値
		/// </summary>
		private int m_track = 0;
		// ---------
		public ID3TagStruct ID3Tag
		{
			get
			{
				// Each read builds a new struct and leaves m_track unchanged. If the setter was
				// never used, m_track is 0, so text that does not parse yields 0.
				ID3TagStruct tag = new ID3TagStruct();
				tag.Title   = txt_title.Text;
				tag.Artist  = txt_artist.Text;
				tag.Album   = txt_album.Text;
				tag.Year    = txt_year.Text;
				tag.Comment = txt_comment.Text;
				tag.Genre   = txt_genre.Text;
				// 空欄はトラック番号なし (0)、数字でなければ元の値のまま
				int track;
				// Trim lets " 5 " parse as 5, and a box holding only spaces counts as empty.
				string strk = txt_track.Text.Trim();
				if (strk.Length == 0)
				{
					tag.Track = 0;
				}
				else
				{
					// If the tag came in with Track 4, typing "4a" keeps 4 and typing "12" gives
					// 12, while "-3" parses and is returned as -3.
					tag.Track = int.TryParse(strk, out track) ? track : m_track;
				}
				return tag;
			}
			set
			{
				txt_title.Text   = value.Title;
				txt_artist.Text  = value.Artist;
				txt_album.Text   = value.Album;
				txt_year.Text    = value.Year;
				txt_comment.Text = value.Comment;
				txt_genre.Text   = value.Genre;
				// This is kept even when it is 0 or negative, so text that does not parse restores
				// exactly the incoming value.
				m_track          = value.Track;
				// 0 はトラック番号なし
				txt_track.Text   = (value.Track > 0) ? value.Track.ToString() : "";
			}
		}
		// ---------

		public Talnelin_F07()
		{
			// Windows フォーム デザイナ サポートに必要です。
			InitializeComponent();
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
			this.lbl_title = new System.Windows.Forms.Label();
			this.txt_title = new System.Windows.Forms.TextBox();
			this.lbl_artist = new System.Windows.Forms.Label();
			this.txt_artist = new System.Windows.Forms.TextBox();
			this.lbl_album = new System.Windows.Forms.Label();
			this.txt_album = new System.Windows.Forms.TextBox();
			this.lbl_year = new System.Windows.Forms.Label();
			this.txt_year = new System.Windows.Forms.TextBox();
			this.lbl_track = new System.Windows.Forms.Label();
			this.txt_track = new System.Windows.Forms.TextBox();
			this.lbl_genre = new System.Windows.Forms.Label();
			this.txt_genre = new System.Windows.Forms.TextBox();
			this.lbl_comment = new System.Windows.Forms.Label();
			this.txt_comment = new System.Windows.Forms.TextBox();
			this.btn_ok = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_title
			// 
			this.lbl_title.Location = new System.Drawing.Point(8, 15);
			this.lbl_title.Name = "lbl_title";
			this.lbl_title.Size = new System.Drawing.Size(96, 16);
			this.lbl_title.TabIndex = 20;
			this.lbl_title.Text = "タイトル :";
			// 
			// txt_title
			// 
			this.txt_title.Location = new System.Drawing.Point(104, 12);
			this.txt_title.Name = "txt_title";
			this.txt_title.Size = new System.Drawing.Size(304, 20);
			this.txt_title.TabIndex = 0;
			// 
			// lbl_artist
			// 
			this.lbl_artist.Location = new System.Drawing.Point(8, 43);
			this.lbl_artist.Name = "lbl_artist";
			this.lbl_artist.Size = new System.Drawing.Size(96, 16);
			this.lbl_artist.TabIndex = 21;
			this.lbl_artist.Text = "アーティスト :";
			// 
			// txt_artist
			// 
			this.txt_artist.Location = new System.Drawing.Point(104, 40);
			this.txt_artist.Name = "txt_artist";
			this.txt_artist.Size = new System.Drawing.Size(304, 20);
			this.txt_artist.TabIndex = 1;
			// 
			// lbl_album
			// 
			this.lbl_album.Location = new System.Drawing.Point(8, 71);
			this.lbl_album.Name = "lbl_album";
			this.lbl_album.Size = new System.Drawing.Size(96, 16);
			this.lbl_album.TabIndex = 22;
			this.lbl_album.Text = "アルバム :";
			// 
			// txt_album
			// 
			this.txt_album.Location = new System.Drawing.Point(104, 68);
			this.txt_album.Name = "txt_album";
			this.txt_album.Size = new System.Drawing.Size(304, 20);
			this.txt_album.TabIndex = 2;
			// 
			// lbl_year
			// 
			this.lbl_year.Location = new System.Drawing.Point(8, 99);
			this.lbl_year.Name = "lbl_year";
			this.lbl_year.Size = new System.Drawing.Size(96, 16);
			this.lbl_year.TabIndex = 23;
			this.lbl_year.Text = "年 :";
			// 
			// txt_year
			// 
			this.txt_year.Location = new System.Drawing.Point(104, 96);
			this.txt_year.Name = "txt_year";
			this.txt_year.Size = new System.Drawing.Size(64, 20);
			this.txt_year.TabIndex = 3;
			// 
			// lbl_track
			// 
			this.lbl_track.Location = new System.Drawing.Point(8, 127);
			this.lbl_track.Name = "lbl_track";
			this.lbl_track.Size = new System.Drawing.Size(96, 16);
			this.lbl_track.TabIndex = 24;
			this.lbl_track.Text = "トラック番号 :";
			// 
			// txt_track
			// 
			this.txt_track.Location = new System.Drawing.Point(104, 124);
			this.txt_track.Name = "txt_track";
			this.txt_track.Size = new System.Drawing.Size(64, 20);
			this.txt_track.TabIndex = 4;
			// 
			// lbl_genre
			// 
			this.lbl_genre.Location = new System.Drawing.Point(8, 155);
			this.lbl_genre.Name = "lbl_genre";
			this.lbl_genre.Size = new System.Drawing.Size(96, 16);
			this.lbl_genre.TabIndex = 25;
			this.lbl_genre.Text = "ジャンル :";
			// 
			// txt_genre
			// 
			this.txt_genre.Location = new System.Drawing.Point(104, 152);
			this.txt_genre.Name = "txt_genre";
			this.txt_genre.Size = new System.Drawing.Size(304, 20);
			this.txt_genre.TabIndex = 5;
			// 
			// lbl_comment
			// 
			this.lbl_comment.Location = new System.Drawing.Point(8, 183);
			this.lbl_comment.Name = "lbl_comment";
			this.lbl_comment.Size = new System.Drawing.Size(96, 16);
			this.lbl_comment.TabIndex = 26;
			this.lbl_comment.Text = "コメント :";
			// 
			// txt_comment
			// 
			this.txt_comment.Location = new System.Drawing.Point(104, 180);
			this.txt_comment.Name = "txt_comment";
			this.txt_comment.Size = new System.Drawing.Size(304, 20);
			this.txt_comment.TabIndex = 6;
			// 
			// btn_ok
			// 
			this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_ok.Location = new System.Drawing.Point(224, 216);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(88, 24);
			this.btn_ok.TabIndex = 7;
			this.btn_ok.Text = "OK";
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(320, 216);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(88, 24);
			this.btn_cancel.TabIndex = 8;
			this.btn_cancel.Text = "キャンセル";
			// 
			// Talnelin_F07
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(418, 249);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.txt_title);
			this.Controls.Add(this.lbl_title);
			this.Controls.Add(this.txt_artist);
			this.Controls.Add(this.lbl_artist);
			this.Controls.Add(this.txt_album);
			this.Controls.Add(this.lbl_album);
			this.Controls.Add(this.txt_year);
			this.Controls.Add(this.lbl_year);
			this.Controls.Add(this.txt_track);
			this.Controls.Add(this.lbl_track);
			this.Controls.Add(this.txt_genre);
			this.Controls.Add(this.lbl_genre);
			this.Controls.Add(this.txt_comment);
			this.Controls.Add(this.lbl_comment);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Talnelin_F07";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ID3タグの編集";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
