using System;
using System.Runtime.Serialization;
using Xunit;

namespace SyveRen.Tests
{
	/// <summary>
	/// The time rules the incoming-route dialog rests on: "HH:MM" fields read by TimeProfile, the
	/// bounds STime keeps, and times kept as minutes since midnight. No database is needed: the
	/// profile is made without its constructor, which would read the database.
	/// </summary>
	public class TimeRulesTests
	{
		static TimeProfile Profile()
		{
			return (TimeProfile)FormatterServices.GetUninitializedObject(typeof(TimeProfile));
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
