using System;
using System.Globalization;

public class HebrewDateInfo {
	
	public int month;
	public int day;
	
	public HebrewDateInfo(DateTime date) {
		HebrewCalendar calendar = new HebrewCalendar();
		month = calendar.GetMonth(date);
		day = calendar.GetDayOfMonth(date);
	}
	
}
