using System;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>
	/// The time rules the incoming-route dialog rests on: "HH:MM" fields read by TimeProfile, the
	/// bounds STime keeps, times kept as minutes since midnight, and when profiles overlap. No database is needed: the
	/// profile is made without its constructor, which would read the database.
	/// </summary>
	public class TimeRulesTests
	{
		static TimeProfile Profile()
		{
			return (TimeProfile)FormatterServices.GetUninitializedObject(typeof(TimeProfile));
		}

		/// <summary>A profile of an all-working week whose working, short and off days run from begin to end.</summary>
		static TimeProfile Profile(string begin, string end)
		{
			TimeProfile p = Profile();
			typeof(TimeProfile).GetField("work_week", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(p, new int[7]);
			p.WorkDayBeg = p.ShortDayBeg = p.OffWeekBeg = p.GetTimeFromString(begin);
			p.WorkDayEnd = p.ShortDayEnd = p.OffWeekEnd = p.GetTimeFromString(end);
			return p;
		}

		[Fact]
		public void ProfilesOfOneRouteOverlapWhenEqualOrEnclosingButNotWhenTheyOnlyTouch()
		{
			const string all = "-пересекаются по рабочим дням \n-пересекаются по коротким дням \n-пересекаются по выходным дням \n";
			TimeProfile day = Profile("09:00", "18:00");
			Assert.Equal(all, day.Compare(Profile("09:00", "18:00")));
			Assert.Equal(all, day.Compare(Profile("08:00", "19:00")));
			Assert.Equal(all, day.Compare(Profile("12:00", "20:00")));
			Assert.Equal("", day.Compare(Profile("18:00", "20:00")));
		}

		[Fact]
		public void FieldIsReadAsHoursAndMinutesAndKeptAsMinutesSinceMidnight()
		{
			TimeProfile p = Profile();
			STime t = p.GetTimeFromString("17:45");
			Assert.Equal(17, t.hours);
			Assert.Equal(45, t.minutes);
			Assert.Equal(1065, t.ToInt());

			p.WorkDayBeg = t;
			Assert.Equal("17:45", p.WorkDayBeg.ToString(":"));
			Assert.Equal("1745", p.WorkDayBeg.ToString());
			p.HolydayBeg = p.GetTimeFromString("09:05");
			Assert.Equal("0905", p.HolydayBeg.ToString());
		}

		[Theory]
		[InlineData("24:00", "Параметр 'часы' изменяется в пределах [0;23].")]
		[InlineData("12:60", "Параметр 'минуты' изменяется в пределах [0;59].")]
		public void TimeOutOfBoundsIsRefusedWithAMessage(string field, string message)
		{
			Ui.Run(() =>
			{
				Ui.Messages.Clear();
				Assert.Throws<ArgumentException>(() => Profile().GetTimeFromString(field));
				Assert.Equal(new[] { message }, Ui.Messages);
			});
		}

		[Fact]
		public void ShortFieldIsRefusedWithAMessage()
		{
			Ui.Run(() =>
			{
				Ui.Messages.Clear();
				Assert.Throws<ArgumentOutOfRangeException>(() => Profile().GetTimeFromString("12:"));
				Assert.Equal(new[] { "Не корректно заполнены поля" }, Ui.Messages);
			});
		}
	}
}
