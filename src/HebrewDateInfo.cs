/*
 * Converts a date with .NET's HebrewCalendar into its month, its day, and the length of month 3 of
 * that year.
 */
using System;
using System.Globalization;

public class HebrewDateInfo {
	
	public int month;
	public int day;
	public int daysInKislev;
	
	public HebrewDateInfo(DateTime date) {
		HebrewCalendar calendar = new HebrewCalendar();
		month = calendar.GetMonth(date);
		day = calendar.GetDayOfMonth(date);
		daysInKislev = calendar.GetDaysInMonth(calendar.GetYear(date), 3);
	}
	
}
