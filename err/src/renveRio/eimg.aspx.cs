/*
 * Serves a captcha image. Each load makes a four-digit code from a cryptographic random source,
 * stores it in Session["CheckCode"], draws it with random colors and fonts over gray noise, and
 * writes the JPEG as the whole response.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;

namespace err.renveRio
{
	public class eimg : System.Web.UI.Page
	{
		public string imga;
		private void Page_Load(object sender, System.EventArgs e)
		{
			DrawImage();
		}
		public void DrawImage()
		{
			imga = RndNum();
			System.Web.HttpContext.Current.Session["CheckCode"] = imga;
			CreateImages(System.Web.HttpContext.Current.Session["CheckCode"].ToString());
		}
		/// <summary>
		/// 生成验证码
		/// </summary>
		private void CreateImages(string checkCode)
		{
			// 13 pixels per character, so four digits give a 52 by 23 bitmap.
			int iwidth = checkCode.Length * 13;
			System.Drawing.Bitmap Img = new Bitmap(iwidth,23);
			Graphics g = Graphics.FromImage(Img);
			g.Clear(Color.White);
			Color[] c={Color.Black,Color.Red,Color.DarkBlue,Color.Green,Color.Orange,Color.Brown,Color.DarkCyan,Color.Purple};
			string[] fonts={"Verdana","Microsoft Sans Serif","Comic Sans MS","Arial","宋体"};
			Random rand = new Random();
			//背景噪点生成
			for(int i=0;i<50;i++)
			{
				int x = rand.Next(Img.Width);
				int y = rand.Next(Img.Height);
				// Fifty tiny light gray squares at random spots act as background noise.
				using(Pen p=new Pen(Color.LightGray,0)) g.DrawRectangle(p,x,y,1,1);
			}
			for(int i=0;i<checkCode.Length;i++)
			{
				int cindex=rand.Next(c.Length);
				int findex=rand.Next(fonts.Length);
				
				Font f=new System.Drawing.Font(fonts[findex],10,System.Drawing.FontStyle.Bold);
				Brush b=new System.Drawing.SolidBrush(c[cindex]);
				

				int ii=4;
				// Characters at odd positions (i = 1, 3) sit 2 pixels higher than even ones,
				// staggering the digits.
				if((i+1)%2==0) ii=2;
				// Glyphs start at x = 3, 15, 27 and 39 for four digits.
				g.DrawString(checkCode.Substring(i,1), f ,b , 3 + (i * 12) , ii);
				f.Dispose();
				b.Dispose();
			}
			//画一个边框 
			using(Pen p=new Pen(Color.Black,0)) g.DrawRectangle(p, 0, 0, Img.Width-1, Img.Height-1);
			// 输出图象到页面
			MemoryStream ms =new MemoryStream();
			Img.Save(ms,System.Drawing.Imaging.ImageFormat.Jpeg);
			// Drops any page output already buffered so only the image bytes go out.
			System.Web.HttpContext.Current.Response.ClearContent();
			System.Web.HttpContext.Current.Response.ContentType = "image/Jpeg";
			System.Web.HttpContext.Current.Response.BinaryWrite(ms.ToArray());
			g.Dispose();
			Img.Dispose();
		}
		/// <summary>
		/// 生成随机数字
		/// </summary>
		public string RndNum()
		{
			int Length=4;
			string Pattern = "0,1,2,3,4,5,6,7,8,9";
			string []pattern=Pattern.Split(',');
			string Rand="";
			int nIndex=-1;
			RNGCryptoServiceProvider rng=new RNGCryptoServiceProvider();
			byte[] buffer=new byte[4];
			for(int i=1;i<Length+1;i++)
			{
				rng.GetBytes(buffer);
				// Four random bytes taken modulo 10 choose a digit.
				int n=(int)(BitConverter.ToUInt32(buffer,0)%(uint)pattern.Length);
				// A digit equal to the previous one restarts the whole code, so adjacent digits
				// always differ; 3 then 3 triggers a fresh call.
				if(nIndex!=-1 && nIndex==n) 
				{
					return RndNum();
				}
				nIndex=n;
				Rand+=pattern[n];
			}
			return Rand;
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
