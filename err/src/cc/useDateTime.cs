/*
 * Reg stores today's year, month and day as separate values under the current user's registry key
 * Software\Test1, and time returns how many whole days have passed since that stored date. For
 * example, a stored day of 3 read again on day 10 of the same month gives 7. Reg must run first:
 * otherwise OpenSubKey returns null and time throws. The value name dtiem must stay identical in
 * both methods.
 */
using System;
using Microsoft.Win32;
namespace err.cc
{
	/// <summary>
	/// useDateTime 的摘要说明。
	/// </summary>
	public class useDateTime
	{
		//创建
		public void Reg()
		{
			RegistryKey myreg=Registry.CurrentUser.CreateSubKey("Software\\Test1");
			myreg.SetValue("ytime",DateTime.Now.Year);
			myreg.SetValue("mtime",DateTime.Now.Month);
			myreg.SetValue("dtiem",DateTime.Now.Day);
			myreg.Close();
		}

		//时间判断
		public int time()
		{
			RegistryKey myreg=Registry.CurrentUser.OpenSubKey("Software\\Test1",true);
			object ytime=myreg.GetValue("ytime");
			object mtime=myreg.GetValue("mtime");
			object dtime=myreg.GetValue("dtiem");
			DateTime nowDate=new DateTime(int.Parse(DateTime.Now.Year.ToString()),int.Parse(DateTime.Now.Month.ToString()),int.Parse(DateTime.Now.Day.ToString()));
			DateTime diffDate=new DateTime(int.Parse(ytime.ToString()),int.Parse(mtime.ToString()),int.Parse(dtime.ToString()));
			TimeSpan d=nowDate-diffDate;
			
			myreg.Close();
			return int.Parse(d.Days.ToString());
		}
	}
}
