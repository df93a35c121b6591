/*
 * Holds a time of day as hours and minutes. The setters reject hours outside 0–23 and minutes
 * outside 0–59 by showing a message box and then throwing ArgumentException, so the old value is
 * kept. A default instance is 0:00 because it never passes through the setters.
 */
using System;
using System.Windows.Forms;

namespace SyveRen
{
	public struct STime
	{
		private int hours_a;
		private int minutes_a;
		
		public int hours
		{
			get
			{
				return hours_a;
			}
			set
			{
				if (value > 23 || value < 0)
				{
					MessageBox.Show("Параметр 'часы' изменяется в пределах [0;23].", "Информация",
					                MessageBoxButtons.OK, MessageBoxIcon.Information);
					throw new ArgumentException("Time vilue out of bounds");
				}

				hours_a = value;
			}
		}

		public int minutes
		{
			get
			{
				return minutes_a;
			}
			set
			{
				if (value > 59 || value < 0)
				{
					MessageBox.Show("Параметр 'минуты' изменяется в пределах [0;59].", "Информация",
					                MessageBoxButtons.OK, MessageBoxIcon.Information);
					throw new ArgumentException("Time vilue out of bounds");
				}

				minutes_a = value;
			}
		}
		
		public override string ToString()
		{
			// Each part is padded to two digits: 9:05 gives "0905", and ToString(":") gives
			// "09:05".
			return (this.hours < 10 ? "0" + this.hours.ToString() : this.hours.ToString())
			  + (this.minutes < 10 ? "0" + this.minutes.ToString() : this.minutes.ToString());
		}
		
		public string ToString(string separator)
		{
			return (this.hours < 10 ? "0" + this.hours.ToString() : this.hours.ToString())
			  + separator + (this.minutes < 10 ? "0" + this.minutes.ToString() : this.minutes.ToString());
		}
		
		public int ToInt()
		{
			// Minutes since midnight: 9:05 gives 9*60+5 = 545.
			return (this.hours_a*60 + this.minutes_a);
		}
	}
}
