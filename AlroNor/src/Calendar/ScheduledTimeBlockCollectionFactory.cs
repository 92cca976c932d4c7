/*
 * Turns a class's weekly meeting pattern into dated lecture and lab time blocks. The factory
 * collects the schedulable days from the term or class dates, minus any vacation, and numbers
 * weeks from the Monday closest to the first day. For each day it adds blocks from every schedule
 * row of that weekday whose All, Even or Odd week rule matches. Each block puts the row's start
 * time on that date.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using Infragistics.Win.UltraWinSchedule;
using AlroNor.GlobalEvents;
using AlroNor.NullableTypes;

namespace AlroNor.Calendar
{
	public class ScheduledTimeBlock
	{
		protected DateTime startTime_;
		protected int duration_;
		protected ScheduledTimeBlockType timeBlockType_;
		protected string name_;

		public ScheduledTimeBlock(ScheduledTimeBlockType timeBlockType, string name, DateTime startTime, int duration)
		{
			timeBlockType_ = timeBlockType;
			startTime_ = startTime;
			duration_ = duration;
			name_ = name;
		}

		public string Name
		{
			get
			{
				return name_;
			}
		}

		public ScheduledTimeBlockType TimeBlockType
		{
			get
			{
				return timeBlockType_;
			}
		}

		public System.DateTime StartTime
		{
			get
			{
				return startTime_;
			}
		}

		/// <summary>
		/// Start plus Duration in minutes, so 09:00 with 90 gives 10:30.
		/// </summary>
		public System.DateTime EndTime
		{
			get
			{
				return startTime_.AddMinutes(Duration);
			}
		}

		public int Duration
		{
			get
			{
				return duration_;
			}
		}
	}

	public class ScheduledTimeBlockCollection : CollectionBase
	{
		public ScheduledTimeBlockCollection()
		{
		}

		public void Add(ScheduledTimeBlock cs)
		{
			base.List.Add(cs);
		}

		public virtual ScheduledTimeBlock this[int index]
		{
			get
			{
				return (ScheduledTimeBlock)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
	}

	public class ScheduledTimeBlockFactory
	{
		public ScheduledTimeBlockFactory()
		{
		}

		public static ScheduledTimeBlockCollection GetIndividualSchedules(int classID)
		{
			DataRow classRow = DataAccess.GetClassDetails(classID).Rows[0];

			return GetIndividualSchedules(classRow);
		}

		public static ScheduledTimeBlockCollection GetIndividualSchedules(DataRow classRow)
		{
			ScheduledTimeBlockCollection scheduleds = new ScheduledTimeBlockCollection();

			DataTable timeBlocks = DataAccess.GetClassSchedulesForClass(Convert.ToInt32(classRow["Class_key"]));
			// Sorted on DayOfWeek so FindRows((int)dow) returns a weekday's rows; the column must
			// hold the System.DayOfWeek number, with Sunday as 0.
			DataView timeBlocksView = new DataView(timeBlocks);
			timeBlocksView.Sort = "DayOfWeek";
			timeBlocksView.ApplyDefaultSort = true;

			DateTime[] schedulableDays = GetSchedulableDays(classRow);
			if(schedulableDays.Length == 0)
				throw new Exception("No days were available for scheduling for class " + Convert.ToInt32(classRow["Class_key"]));

			// Week numbering for the Even and Odd rules counts from this Monday.
			DateTime weekStart = FindBeginningOfClosestWeek(schedulableDays[0]);

			for(int i = 0; i < schedulableDays.Length; i++)
			{
				DateTime now = schedulableDays[i];
				DateTime midnightNow = ResetToMidnight(now);
				DayOfWeek dow = midnightNow.DayOfWeek;
				DataRowView[] schedulesForDay = timeBlocksView.FindRows((int)dow);

				foreach(DataRowView row in schedulesForDay)
				{
					DataRow schedule = row.Row;

					if(IsScheduleActiveForDay(weekStart, midnightNow, schedule["WeeksScheduled"].ToString()))
					{
						// Lecture and lab are independent, so a row may yield either, both or
						// neither. Only the time of day from the start column is kept and placed
						// on the current date.
						if(schedule["Lecture_start"] != null && schedule["Lecture_start"] != System.DBNull.Value)
						{
							DateTime lectureStart = Convert.ToDateTime(schedule["Lecture_start"]);
							ScheduledTimeBlock lecture = new ScheduledTimeBlock(
								ScheduledTimeBlockType.ClassLecture,
								Convert.ToString(classRow["Class_description"]),
								new System.DateTime(midnightNow.Year, midnightNow.Month, midnightNow.Day, lectureStart.Hour, lectureStart.Minute, lectureStart.Second),
								Convert.ToInt32(schedule["Lecture_minutes"]));
							scheduleds.Add(lecture);
						}

						if(schedule["Lab_start"] != null && schedule["Lab_start"] != System.DBNull.Value)
						{
							DateTime labStart = Convert.ToDateTime(schedule["Lab_start"]);
							ScheduledTimeBlock lab = new ScheduledTimeBlock(
								ScheduledTimeBlockType.Lab,
								Convert.ToString(classRow["Class_description"]),
								new System.DateTime(midnightNow.Year, midnightNow.Month, midnightNow.Day, labStart.Hour, labStart.Minute, labStart.Second),
								Convert.ToInt32(schedule["Lab_minutes"]));
							scheduleds.Add(lab);
						}
					}
				}
			}

			return scheduleds;
		}

		public static DateTime FindBeginningOfClosestWeek(DateTime date)
		{
			DayOfWeek dow = date.DayOfWeek;
			// Indexed by DayOfWeek with Sunday as 0. Sunday moves forward 1 and Saturday forward 2
			// to the next Monday, while Tuesday to Friday move back 1 to 4, so a Thursday gives
			// the Monday three days before.
			int daysBackTilMonday = new int[]{1,0,-1,-2,-3,-4,2}[(int)dow];

			return ResetToMidnight(date.AddDays(daysBackTilMonday));
		}

		private static bool IsScheduleActiveForDay(DateTime firstDayOfWeekOne, DateTime date, string weekSchedulingRule)
		{
			// Weeks start at 1, so 9 days after weekStart gives 9/7+1 = 2, an Even week. Days
			// before a forward-moved weekStart give negative counts that truncate toward zero, so
			// a Saturday two days before falls in week 1.
			int daysFromFirstOfWeekOne = (ResetToMidnight(date) - ResetToMidnight(firstDayOfWeekOne)).Days;
			int weeksFromWeekOne = (daysFromFirstOfWeekOne / 7) + 1;

			switch(weekSchedulingRule)
			{
				case "All":
					return true;
				case "Even":
					return (weeksFromWeekOne % 2) == 0;
				case "Odd":
					return (weeksFromWeekOne % 2) == 1;
				default:
					// Any other WeeksScheduled text, including empty, throws.
					throw new Exception("A scheduling rule of '" + weekSchedulingRule + "' is not yet supported");
			}
		}

		private static DateTime ResetToMidnight(DateTime date)
		{
			return new DateTime(date.Year, date.Month, date.Day);
		}

		/// <summary>
		/// Dates come from the class row when OverrideTermDates is set, and from the term
		/// otherwise. The vacation likewise follows OverrideTermVacation, with a DBNull start or
		/// end becoming null. Returns each day from start through end inclusive that is outside the
		/// vacation, whose own bounds are also excluded.
		/// </summary>
		public static DateTime[] GetSchedulableDays(DataRow classRow)
		{
			DataRow trimester = null;

			ArrayList days = new ArrayList();

			// The term row is needed whenever either override is off.
			if(!Convert.ToBoolean(classRow["OverrideTermVacation"]) ||
				!Convert.ToBoolean(classRow["OverrideTermDates"]))
				trimester = DataAccess.GetTermDetails(Convert.ToInt32(classRow["Term"]));

			DateTime classStart = Convert.ToBoolean(classRow["OverrideTermDates"]) ? 
									Convert.ToDateTime(classRow["Start_date"])	   :
									Convert.ToDateTime(trimester["StartsOn"]);

			DateTime classEnd =	 Convert.ToBoolean(classRow["OverrideTermDates"]) ?
									Convert.ToDateTime(classRow["End_date"])	   :
									Convert.ToDateTime(trimester["EndsOn"]);

			NullableDateTime vacationStart = Convert.ToBoolean(classRow["OverrideTermVacation"]) ?
												(	classRow["VacationStart"] == null ||  
													classRow["VacationStart"] == System.DBNull.Value ? 
													null : (NullableDateTime)Convert.ToDateTime(classRow["VacationStart"])) : 
												trimester["VacationStart"] == null || 
												trimester["VacationStart"] == System.DBNull.Value ?
												null : (NullableDateTime)Convert.ToDateTime(trimester["VacationStart"]);


			NullableDateTime vacationEnd =   Convert.ToBoolean(classRow["OverrideTermVacation"]) ?
												(	classRow["VacationEnd"] == null ||  
													classRow["VacationEnd"] == System.DBNull.Value ? 
													null : (NullableDateTime)Convert.ToDateTime(classRow["VacationEnd"])) : 
												trimester["VacationEnd"] == null || 
												trimester["VacationEnd"] == System.DBNull.Value ?
												null : (NullableDateTime)Convert.ToDateTime(trimester["VacationEnd"]);

			if(classStart > classEnd)
				throw new Exception("Start date for a class cannot be after it ends");

			// A set vacation start is read together with its end, so both must be present, and the
			// vacation must lie within the class dates.
			if(vacationStart != null)
			{
				if(vacationStart != null && (DateTime)vacationStart > (DateTime)vacationEnd)
					throw new Exception("Start date for a class's vacation cannot be after it ends");

				if((DateTime)vacationStart < classStart || (DateTime)vacationEnd > classEnd)
					throw new Exception("Vacation cannot overlap with the class total duration: vac:" + 
						vacationStart + "-" + vacationEnd + "/ cls:" + classStart + "-" + classEnd + "/ key:" 
						+  Convert.ToInt32(classRow["Class_key"]));
			}

			DateTime day = classStart;
			// Runs at least once and stops after classEnd's day. A Monday-to-Sunday class with a
			// Wednesday-to-Thursday vacation gives 5 days.
			do {
				if(vacationStart == null || day < (DateTime)vacationStart || day > (DateTime)vacationEnd)
				{
					days.Add(day);
				}

				day = day.AddDays(1);
			} while(day < classEnd.AddDays(1));
			
			return (DateTime[])days.ToArray(typeof(System.DateTime));
		}
	}
}
