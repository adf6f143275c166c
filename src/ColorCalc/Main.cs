/*
 * A Windows Forms color calculator that keeps one ARGB color in step across three inputs and shows
 * it on a preview panel: four 0–255 spinners, one eight-digit hex box and four 0–1 float boxes. A
 * spinner change rewrites the hex text. A hex text change parses it and writes the spinners and
 * the float boxes. A float change writes the spinners, which then rewrite the hex text. The flags
 * F16 and FFloat stop the hex and float handlers from feeding each other in a loop. Two buttons
 * copy the hex value to the clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Com.Syranex;

namespace ColorCalc
{
	/// <summary>
	///  メインフォーム。
	/// </summary>
	public class Main : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblARGB10;
		private System.Windows.Forms.Label lblARGB16;
		private System.Windows.Forms.TextBox edtARGB16;
		private System.Windows.Forms.Panel pnlBox;
		private System.Windows.Forms.Panel pnlColor;
		private System.Windows.Forms.NumericUpDown edtARGB10R;
		private System.Windows.Forms.NumericUpDown edtARGB10G;
		private System.Windows.Forms.NumericUpDown edtARGB10B;
		private System.Windows.Forms.NumericUpDown edtARGB10A;
		private System.Windows.Forms.Button btnARGB16;
		private System.Windows.Forms.TextBox edtARGBFA;
		private System.Windows.Forms.Label lblARGBF;
		private System.Windows.Forms.TextBox edtARGBFR;
		private System.Windows.Forms.TextBox edtARGBFG;
		private System.Windows.Forms.TextBox edtARGBFB;
		private System.Windows.Forms.Button btnRGB16;
		/// <summary>
		/// True while the hex handler runs, so float text it writes is not parsed back into the
		/// spinners.
		/// </summary>
		private bool F16;
		/// <summary>
		/// True while the float handler runs, so the hex text rebuilt from the spinners does not
		/// overwrite the float boxes being edited.
		/// </summary>
		private bool FFloat;
		
		/// <summary>破棄処理</summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>デザイナ用メソッド</summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			this.lblARGB10 = new System.Windows.Forms.Label();
			this.lblARGB16 = new System.Windows.Forms.Label();
			this.edtARGB16 = new System.Windows.Forms.TextBox();
			this.pnlBox = new System.Windows.Forms.Panel();
			this.pnlColor = new System.Windows.Forms.Panel();
			this.edtARGB10R = new System.Windows.Forms.NumericUpDown();
			this.edtARGB10G = new System.Windows.Forms.NumericUpDown();
			this.edtARGB10B = new System.Windows.Forms.NumericUpDown();
			this.edtARGB10A = new System.Windows.Forms.NumericUpDown();
			this.btnARGB16 = new System.Windows.Forms.Button();
			this.edtARGBFA = new System.Windows.Forms.TextBox();
			this.lblARGBF = new System.Windows.Forms.Label();
			this.edtARGBFR = new System.Windows.Forms.TextBox();
			this.edtARGBFG = new System.Windows.Forms.TextBox();
			this.edtARGBFB = new System.Windows.Forms.TextBox();
			this.btnRGB16 = new System.Windows.Forms.Button();
			this.pnlBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtARGB10R)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtARGB10G)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtARGB10B)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtARGB10A)).BeginInit();
			this.SuspendLayout();
			// 
			// lblARGB10
			// 
			this.lblARGB10.AutoSize = true;
			this.lblARGB10.Location = new System.Drawing.Point(12, 9);
			this.lblARGB10.Name = "lblARGB10";
			this.lblARGB10.Size = new System.Drawing.Size(95, 12);
			this.lblARGB10.TabIndex = 0;
			this.lblARGB10.Text = "ARGB 10進数(&D):";
			// 
			// lblARGB16
			// 
			this.lblARGB16.AutoSize = true;
			this.lblARGB16.Location = new System.Drawing.Point(12, 56);
			this.lblARGB16.Name = "lblARGB16";
			this.lblARGB16.Size = new System.Drawing.Size(95, 12);
			this.lblARGB16.TabIndex = 5;
			this.lblARGB16.Text = "ARGB 16進数(&H):";
			// 
			// edtARGB16
			// 
			this.edtARGB16.Location = new System.Drawing.Point(14, 72);
			this.edtARGB16.Margin = new System.Windows.Forms.Padding(4);
			this.edtARGB16.MaxLength = 9;
			this.edtARGB16.Name = "edtARGB16";
			this.edtARGB16.Size = new System.Drawing.Size(103, 19);
			this.edtARGB16.TabIndex = 6;
			this.edtARGB16.Text = "FFFFFFFF";
			this.edtARGB16.TextChanged += new System.EventHandler(this.edtARGB16_TextChanged);
			// 
			// pnlBox
			// 
			this.pnlBox.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.pnlBox.Controls.Add(this.pnlColor);
			this.pnlBox.Location = new System.Drawing.Point(212, 9);
			this.pnlBox.Name = "pnlBox";
			this.pnlBox.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.pnlBox.Size = new System.Drawing.Size(74, 130);
			this.pnlBox.TabIndex = 14;
			// 
			// pnlColor
			// 
			this.pnlColor.BackColor = System.Drawing.SystemColors.Window;
			this.pnlColor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlColor.Location = new System.Drawing.Point(1, 1);
			this.pnlColor.Name = "pnlColor";
			this.pnlColor.Size = new System.Drawing.Size(72, 128);
			this.pnlColor.TabIndex = 0;
			// 
			// edtARGB10R
			// 
			this.edtARGB10R.Location = new System.Drawing.Point(63, 26);
			this.edtARGB10R.Maximum = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.edtARGB10R.Name = "edtARGB10R";
			this.edtARGB10R.Size = new System.Drawing.Size(43, 19);
			this.edtARGB10R.TabIndex = 2;
			this.edtARGB10R.Value = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.edtARGB10R.ValueChanged += new System.EventHandler(this.edtARGB10_TextChanged);
			// 
			// edtARGB10G
			// 
			this.edtARGB10G.Location = new System.Drawing.Point(112, 26);
			this.edtARGB10G.Maximum = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.edtARGB10G.Name = "edtARGB10G";
			this.edtARGB10G.Size = new System.Drawing.Size(43, 19);
			this.edtARGB10G.TabIndex = 3;
			this.edtARGB10G.Value = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.edtARGB10G.ValueChanged += new System.EventHandler(this.edtARGB10_TextChanged);
			// 
			// edtARGB10B
			// 
			this.edtARGB10B.Location = new System.Drawing.Point(161, 26);
			this.edtARGB10B.Maximum = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.edtARGB10B.Name = "edtARGB10B";
			this.edtARGB10B.Size = new System.Drawing.Size(43, 19);
			this.edtARGB10B.TabIndex = 4;
			this.edtARGB10B.Value = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.edtARGB10B.ValueChanged += new System.EventHandler(this.edtARGB10_TextChanged);
			// 
			// edtARGB10A
			// 
			this.edtARGB10A.Location = new System.Drawing.Point(14, 26);
			this.edtARGB10A.Maximum = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.edtARGB10A.Name = "edtARGB10A";
			this.edtARGB10A.Size = new System.Drawing.Size(43, 19);
			this.edtARGB10A.TabIndex = 1;
			this.edtARGB10A.Value = new decimal(new int[] {
			255,
			0,
			0,
			0});
			this.edtARGB10A.ValueChanged += new System.EventHandler(this.edtARGB10_TextChanged);
			// 
			// btnARGB16
			// 
			this.btnARGB16.Location = new System.Drawing.Point(124, 51);
			this.btnARGB16.Name = "btnARGB16";
			this.btnARGB16.Size = new System.Drawing.Size(59, 23);
			this.btnARGB16.TabIndex = 7;
			this.btnARGB16.Text = "#ARGB";
			this.btnARGB16.UseVisualStyleBackColor = true;
			this.btnARGB16.Click += new System.EventHandler(this.btnARGB16_Click);
			// 
			// edtARGBFA
			// 
			this.edtARGBFA.Location = new System.Drawing.Point(14, 120);
			this.edtARGBFA.Margin = new System.Windows.Forms.Padding(4);
			this.edtARGBFA.MaxLength = 7;
			this.edtARGBFA.Name = "edtARGBFA";
			this.edtARGBFA.Size = new System.Drawing.Size(43, 19);
			this.edtARGBFA.TabIndex = 10;
			this.edtARGBFA.Text = "1.000";
			this.edtARGBFA.TextChanged += new System.EventHandler(this.edtARGBF_TextChanged);
			// 
			// lblARGBF
			// 
			this.lblARGBF.AutoSize = true;
			this.lblARGBF.Location = new System.Drawing.Point(12, 104);
			this.lblARGBF.Name = "lblARGBF";
			this.lblARGBF.Size = new System.Drawing.Size(69, 12);
			this.lblARGBF.TabIndex = 9;
			this.lblARGBF.Text = "ARGB &Float:";
			// 
			// edtARGBFR
			// 
			this.edtARGBFR.Location = new System.Drawing.Point(63, 120);
			this.edtARGBFR.Margin = new System.Windows.Forms.Padding(4);
			this.edtARGBFR.MaxLength = 7;
			this.edtARGBFR.Name = "edtARGBFR";
			this.edtARGBFR.Size = new System.Drawing.Size(43, 19);
			this.edtARGBFR.TabIndex = 11;
			this.edtARGBFR.Text = "1.000";
			this.edtARGBFR.TextChanged += new System.EventHandler(this.edtARGBF_TextChanged);
			// 
			// edtARGBFG
			// 
			this.edtARGBFG.Location = new System.Drawing.Point(112, 120);
			this.edtARGBFG.Margin = new System.Windows.Forms.Padding(4);
			this.edtARGBFG.MaxLength = 7;
			this.edtARGBFG.Name = "edtARGBFG";
			this.edtARGBFG.Size = new System.Drawing.Size(43, 19);
			this.edtARGBFG.TabIndex = 12;
			this.edtARGBFG.Text = "1.000";
			this.edtARGBFG.TextChanged += new System.EventHandler(this.edtARGBF_TextChanged);
			// 
			// edtARGBFB
			// 
			this.edtARGBFB.Location = new System.Drawing.Point(161, 120);
			this.edtARGBFB.Margin = new System.Windows.Forms.Padding(4);
			this.edtARGBFB.MaxLength = 7;
			this.edtARGBFB.Name = "edtARGBFB";
			this.edtARGBFB.Size = new System.Drawing.Size(43, 19);
			this.edtARGBFB.TabIndex = 13;
			this.edtARGBFB.Text = "1.000";
			this.edtARGBFB.TextChanged += new System.EventHandler(this.edtARGBF_TextChanged);
			// 
			// btnRGB16
			// 
			this.btnRGB16.Location = new System.Drawing.Point(124, 80);
			this.btnRGB16.Name = "btnRGB16";
			this.btnRGB16.Size = new System.Drawing.Size(59, 23);
			this.btnRGB16.TabIndex = 8;
			this.btnRGB16.Text = "#RGB";
			this.btnRGB16.UseVisualStyleBackColor = true;
			this.btnRGB16.Click += new System.EventHandler(this.btnRGB16_Click);
			// 
			// Main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(300, 148);
			this.Controls.Add(this.btnRGB16);
			this.Controls.Add(this.edtARGBFB);
			this.Controls.Add(this.edtARGBFG);
			this.Controls.Add(this.edtARGBFR);
			this.Controls.Add(this.lblARGBF);
			this.Controls.Add(this.edtARGBFA);
			this.Controls.Add(this.btnARGB16);
			this.Controls.Add(this.edtARGB10A);
			this.Controls.Add(this.edtARGB10B);
			this.Controls.Add(this.edtARGB10G);
			this.Controls.Add(this.edtARGB10R);
			this.Controls.Add(this.pnlBox);
			this.Controls.Add(this.edtARGB16);
			this.Controls.Add(this.lblARGB16);
			this.Controls.Add(this.lblARGB10);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Main";
			this.Text = "ColorCalc";
			this.Load += new System.EventHandler(this.Main_Load);
			this.pnlBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edtARGB10R)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtARGB10G)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtARGB10B)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtARGB10A)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>コンストラクタ</summary>
		public Main()
		{
			/// デザイナ サポートに必要なメソッドです。
			/// このメソッドの内容を変更しないでください。
			InitializeComponent();
		}

		/// <summary>フォーム表示時処理</summary>
		private void Main_Load(object sender, System.EventArgs e)
		{
			Text = Common.Title;
			edtARGB10A.Value = 255;
			edtARGB10R.Value = 0;
			edtARGB10G.Value = 0;
			edtARGB10B.Value = 0;
			edtARGB16.Clear();
			// Clear empties the hex box, so this direct call refills it. Through the hex handler
			// it also fills the float boxes, giving opaque black, "FF000000".
			edtARGB10_TextChanged(sender, e);
		}

		/// <summary>ARGB10の値変更時処理</summary>
		private void edtARGB10_TextChanged(object sender, System.EventArgs e)
		{
			byte A = (byte)edtARGB10A.Value;
			byte R = (byte)edtARGB10R.Value;
			byte G = (byte)edtARGB10G.Value;
			byte B = (byte)edtARGB10B.Value;
			pnlColor.BackColor = Color.FromArgb(A, R, G, B);
			// Each byte becomes two uppercase digits; A=255, R=16, G=0, B=171 gives "FF1000AB".
			edtARGB16.Text = A.ToString("x2").ToUpper() +
				R.ToString("x2").ToUpper() +
				G.ToString("x2").ToUpper() +
				B.ToString("x2").ToUpper();
		}

		/// <summary>ARGB16の値変更時処理</summary>
		private void edtARGB16_TextChanged(object sender, System.EventArgs e)
		{
			F16 = true;
			try
			{
				if( !FFloat )
				{
					string S = edtARGB16.Text;
					// Text shorter than 8 characters is ignored until typing completes it. A
					// leading "#" is stripped, so "#FF000000" is accepted.
					if( S.Length >= 8 )
					{
						if( S.Substring(0,1) == "#" )
						{
							S = S.Substring(1);
							if( S.Length < 8 ) return;
						}
						try
						{
							// A non-hex pair throws and the catch swallows it, so no view changes
							// until all four pairs parse.
							byte A = Convert.ToByte(S.Substring(0,2),16);
							byte R = Convert.ToByte(S.Substring(2,2),16);
							byte G = Convert.ToByte(S.Substring(4,2),16);
							byte B = Convert.ToByte(S.Substring(6,2),16);
							pnlColor.BackColor = Color.FromArgb(A, R, G, B);
							edtARGB10A.Value = A;
							edtARGB10R.Value = R;
							edtARGB10G.Value = G;
							edtARGB10B.Value = B;
							// Each channel is divided by 255 and shown with three decimals; 128
							// gives "0.502".
							edtARGBFA.Text = ((float)A / 255).ToString("F3");
							edtARGBFR.Text = ((float)R / 255).ToString("F3");
							edtARGBFG.Text = ((float)G / 255).ToString("F3");
							edtARGBFB.Text = ((float)B / 255).ToString("F3");
						}
						catch( Exception )
						{
						}
					}
				}
			}
			finally
			{
				F16 = false;
			}
		}

		/// <summary>"#ARGB"ボタンの押下時処理</summary>
		private void btnARGB16_Click(object sender, System.EventArgs e)
		{
			string S = edtARGB16.Text;
			// Eight digits get a "#" prefix; nine-character text is copied as it stands.
			if( S.Length < 9 ) S = "#" + S;
			Clipboard.SetDataObject(S);
		}

		/// <summary>"#RGB"ボタンの押下時処理</summary>
		private void btnRGB16_Click(object sender, System.EventArgs e)
		{
			string S = edtARGB16.Text;
			if( S.Length < 9 ) S = "#" + S;
			// Text still under 9 characters has fewer than 8 digits, so nothing is copied.
			if( S.Length < 9 ) return;
			// Skips "#" and the alpha pair, so "#80FF0000" copies "#FF0000".
			string R = S.Substring(3,2);
			string G = S.Substring(5,2);
			string B = S.Substring(7,2);
			Clipboard.SetDataObject("#" + R + G + B);
		}

		/// <summary>ARGBfloatの値変更時処理</summary>
		private void edtARGBF_TextChanged(object sender, System.EventArgs e)
		{
			FFloat = true;
			try
			{
				if( !F16 )
				{
					try
					{
						// Math.Round rounds halves to even, e.g. 0.5 * 255 = 127.5 gives 128. A
						// field that does not parse, or is out of 0 to 1, leaves all channels as they were.
						byte A = checked((byte)Math.Round( float.Parse(edtARGBFA.Text) * 255 ));
						byte R = checked((byte)Math.Round( float.Parse(edtARGBFR.Text) * 255 ));
						byte G = checked((byte)Math.Round( float.Parse(edtARGBFG.Text) * 255 ));
						byte B = checked((byte)Math.Round( float.Parse(edtARGBFB.Text) * 255 ));
						// Setting a spinner rebuilds the hex text; the hex handler then skips its
						// float writes because FFloat is set.
						edtARGB10A.Value = A;
						edtARGB10R.Value = R;
						edtARGB10G.Value = G;
						edtARGB10B.Value = B;
					}
					catch( Exception )
					{
					}
				}
			}
			finally
			{
				FFloat = false;
			}
		}

	}
}
