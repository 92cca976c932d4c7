/*
 * Keeps the application's calendar and ties its appointments to classes, assignments and tasks.
 * Each appointment's Action.Command holds comma-separated "Type:Value" keys, its own key first and
 * a parent key second; AppointmentKeyParser writes these keys and reads them back.
 * CalendarDataStore lazily loads one shared UltraCalendarInfo from calendar.uws and saves it on a
 * delayed thread after changes. It rebuilds an assignment's or class's appointments when the
 * global change events fire, and InitializeCalendarGlobalEvents must run before CalendarInfo is
 * read.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Data;
using System.Threading;
using Infragistics.Win.UltraWinSchedule;
using AlroNor.GlobalEvents;
using AlroNor.Logging;

namespace AlroNor.Calendar
{
	public class AppointmentKeyParser
	{
		public static bool IsGenericAppointment(Appointment a)
		{
			AppointmentKey key = GetAppointmentKey(a);
			return (key.KeyType == AppointmentKeyType.GenericAppointment);
		}

		public static AppointmentKey GetAppointmentKey(Appointment apt)
		{
			return GetAppointmentKey(apt, 0, true);
		}

		public static AppointmentKey GetParentAppointmentKey(Appointment apt)
		{
			return GetAppointmentKey(apt, 1, true);
		}

		public static AppointmentKey GetParentAppointmentKey(Appointment apt, bool throwException)
		{
			return GetAppointmentKey(apt, 1, throwException);
		}

		/// <summary>
		/// Index 0 is the appointment's own key and index 1 its parent, in the order
		/// SetAppointmentKeys wrote them. An empty Command splits to one empty string, so index 0
		/// gives a generic key while index 1 returns null or throws.
		/// </summary>
		private static AppointmentKey GetAppointmentKey(Appointment apt, int index, bool throwException)
		{
			string command = apt.Action.Command;
			
			string[] keyStrings = command.Split(',');

			if(index >= keyStrings.Length)
			{
				if(!throwException)
					return null;
				throw new Exception("Couldnt find key of index " + index + " for key string [" + apt.Action.Command + "]");
			}

			return AppointmentKeyParser.GetAppointmentKey(keyStrings[index]);
		}

		/// <summary>
		/// Matching is by substring, so the order of tests matters: AssignmentTask is tested before
		/// Assignment because "Assignment" also occurs in "AssignmentTask:7". The number after the
		/// colon is parsed, so "ClassLab:12" gives ClassLab with 12. Text with no known type name
		/// becomes GenericAppointment with -1.
		/// </summary>
		public static AppointmentKey GetAppointmentKey(string parsableKey)
		{
			if(parsableKey.IndexOf(AppointmentKeyType.ClassLecture.ToString()) != -1) 
			{
				int keyValue = int.Parse(parsableKey.Split(':')[1]);
				AppointmentKey key = new AppointmentKey(AppointmentKeyType.ClassLecture, keyValue);
				return key;
			} 
			else if(parsableKey.IndexOf(AppointmentKeyType.ClassLab.ToString()) != -1)
			{
				int keyValue = int.Parse(parsableKey.Split(':')[1]);
				AppointmentKey key = new AppointmentKey(AppointmentKeyType.ClassLab, keyValue);
				return key;
			}
			else if(parsableKey.IndexOf(AppointmentKeyType.AssignmentTask.ToString()) != -1)
			{
				int keyValue = int.Parse(parsableKey.Split(':')[1]);
				AppointmentKey key = new AppointmentKey(AppointmentKeyType.AssignmentTask, keyValue);
				return key;
			}
			else if(parsableKey.IndexOf(AppointmentKeyType.Assignment.ToString()) != -1)
			{
				int keyValue = int.Parse(parsableKey.Split(':')[1]);
				AppointmentKey key = new AppointmentKey(AppointmentKeyType.Assignment, keyValue);
				return key;
			} 
			else 
			{
				AppointmentKey key = new AppointmentKey(AppointmentKeyType.GenericAppointment, -1);
				return key;
			}
		}

		/// <summary>
		/// Generic keys are left out and the rest are joined with commas, so Assignment 5 then
		/// ClassLab 3 gives "Assignment:5,ClassLab:3". If every key is generic the command is
		/// empty, which parses back as generic.
		/// </summary>
		public static void SetAppointmentKeys(Appointment apt, AppointmentKey[] keys)
		{
			string totalCommand = "";
			foreach(AppointmentKey key in keys)
			{
				switch(key.KeyType)
				{
					case AppointmentKeyType.GenericAppointment:
						break;
					default:
					{
						if(totalCommand != "")
						{
							totalCommand += ",";
						}
						
						totalCommand += key.ToString();
						break;
					}
				}
			}

			apt.Action.Enabled = false;
			apt.Action.Command  = totalCommand;

			apt.Locked = true;
		}
	}

	public class AppointmentKey
	{
		public AppointmentKeyType KeyType;
		public int KeyValue;
		public AppointmentKey(AppointmentKeyType keyType, int keyValue)
		{
			this.KeyType = keyType;
			this.KeyValue = keyValue;
		}

		public AppointmentKey(string key)
		{
		}

		public override string ToString()
		{
			return KeyType + ":" + KeyValue;
		}
	}

	public class CalendarDataStore
	{

		private static UltraCalendarInfo calendarInfo_;
		private static bool eventsInitialized_ = false;
		/// <summary>
		/// Non-null while a save is pending; StartAutoSave only starts a thread when it is null.
		/// </summary>
		private static Thread autoSaveThread_ = null;
		/// <summary>
		/// Guards loading and saving; SaveCalendar holds it while the getter takes it again, which
		/// the same thread may re-enter.
		/// </summary>
		private static string calendarAccessLock = "lock";
		public static UltraCalendarInfo CalendarInfo
		{
			get
			{
				lock(calendarAccessLock)
				{
					if(!eventsInitialized_)
						throw new Exception("You must call InitializeCalendarGlobalEvents() in the Main DLL before anything else");

					if(calendarInfo_ == null)
					{
						calendarInfo_ = LoadCalendar();
					}

					return calendarInfo_;
				}
			}
			set
			{
				CalendarDataStore.calendarInfo_ = value;
			}
		}

		static CalendarDataStore()
		{
		}

		/// <summary>
		/// Subscribes the calendar to class and assignment change events so their appointments get
		/// rebuilt. Each call adds the handlers again, so it belongs once at startup before
		/// CalendarInfo is read.
		/// </summary>
		public static void InitializeCalendarGlobalEvents()
		{
			eventsInitialized_ = true;
			OrgCenterGlobalEvents.AssignmentChanged += new AssignmentChangedHandler(OrgCenterGlobalEvents_AssignmentChanged);
			OrgCenterGlobalEvents.ClassChanged += new ClassChangedHandler(OrgCenterGlobalEvents_ClassChanged);
		}

		private static void OrgCenterGlobalEvents_AssignmentChanged(object sender, int assignmentID)
		{
			// Only the first row of the details is used; the assignment and all its tasks are then
			// rebuilt.
			DataRow assignment = DataAccess.GetAssignmentDetails(assignmentID).Rows[0];
			CalendarDataStore.AddAssignment(assignment);
		}

		private static void OrgCenterGlobalEvents_ClassChanged(object sender, int classID)
		{
			DataRow assignment = DataAccess.GetClassDetails(classID).Rows[0];
			CalendarDataStore.AddClass(assignment);
		}


		public static void DisableEvents()
		{
			CalendarInfo.EventManager.AllEventsEnabled = false;
		}

		public static event System.EventHandler EventsEnabled;
		/// <summary>
		/// Re-enables the component's events after a batch begun by DisableEvents, then raises
		/// EventsEnabled with a null sender.
		/// </summary>
		public static void EnableEvents()
		{
			CalendarInfo.EventManager.AllEventsEnabled = true;
			if(EventsEnabled != null)
				EventsEnabled(null, EventArgs.Empty);
		}

		/// <summary>
		/// The saved file loads and gets the handler that schedules auto-saves. A missing file
		/// gives an empty calendar with that handler, and the first save writes the file. Any other
		/// failure tells the user, logs, copies the unreadable file aside and returns an empty
		/// calendar with no change handler.
		/// </summary>
		public static UltraCalendarInfo LoadCalendar()
		{
			try 
			{
				UltraCalendarInfo newCalendarInfo = new UltraCalendarInfo();
				newCalendarInfo.Load(Application.StartupPath + "\\calendar.uws", CalendarInfoCategories.All);
				newCalendarInfo.CalendarInfoChanged += new CalendarInfoChangedEventHandler(uci_CalendarInfoChanged);

				return newCalendarInfo;
			} 
			catch (FileNotFoundException ex)
			{
				ErrorLog.LogException(ex, "Creating new calendar file");
				// The new calendar saves itself as a loaded one does, so the file gets made.
				UltraCalendarInfo newCalendarInfo = new UltraCalendarInfo();
				newCalendarInfo.CalendarInfoChanged += new CalendarInfoChangedEventHandler(uci_CalendarInfoChanged);
				return newCalendarInfo;
			} 
			catch(Exception ex) 
			{
				MessageBox.Show("Couldn't load calendar. Please contact technical support at http://www.support.example/support.\n" +
								"All items in your calendar are currently unavailable.", "Calendar unavailable");				
				ErrorLog.LogException(ex);

				// The copy is named from day of year, hour and minute, so day 45 at 9:05 gives
				// calendar_45_9_5.uws. It overwrites any copy of the same name.
				File.Copy(Application.StartupPath + "\\calendar.uws", 
					Application.StartupPath + "\\calendar_" + DateTime.Now.DayOfYear + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + ".uws", true);

				return new UltraCalendarInfo();
			}
		}

		public static void SaveCalendar()
		{
			lock(calendarAccessLock)
			{
				DateTime start = DateTime.Now;
				CalendarInfo.Save(Application.StartupPath + "\\calendar.uws", CalendarInfoCategories.All);
			}
		}

		/// <summary>
		/// A save thread starts only when none is pending, so a burst of changes within the delay
		/// is written by one save. The thread is not a background thread, so the process waits for
		/// a pending save before it exits.
		/// </summary>
		public static void StartAutoSave()
		{
			if(autoSaveThread_ == null)
			{
				autoSaveThread_ = new Thread(new ThreadStart(_AutoSaveCalendar));
				autoSaveThread_.IsBackground = false;
				autoSaveThread_.Start();
			}
		}

		/// <summary>
		/// Waits five seconds, saves, then clears the field so the next change starts a new save.
		/// </summary>
		public static void _AutoSaveCalendar()
		{
			Thread.Sleep(5000);
			SaveCalendar();
			autoSaveThread_ = null;
		}

		private static void uci_CalendarInfoChanged(object sender, CalendarInfoChangedEventArgs e)
		{
			if(e.PropChangeInfo.PropId == PropertyIds.Appointments)
				StartAutoSave();
		}

		/// <summary>
		/// Compares only each appointment's own key (index 0), never parent keys, and throws when
		/// nothing matches.
		/// </summary>
		public static Appointment FindAppointment(AppointmentKey key)
		{
			foreach(Appointment apt in CalendarInfo.Appointments)
			{
				AppointmentKey aaptKey = AppointmentKeyParser.GetAppointmentKey(apt);
				
				if(aaptKey.KeyType == key.KeyType && aaptKey.KeyValue == key.KeyValue)
				{
					return apt;
				}
			}
			throw new Exception("Couldn't find an appointment with a key of [" + key + "]");
		}

		/// <summary>
		/// StartAutoSave is called directly, so a save is scheduled even while DisableEvents is in
		/// effect during AddAssignment and AddClass.
		/// </summary>
		public static Appointment AddAppointment(string name, DateTime start, DateTime end, AppointmentKey[] keys)
		{
			Infragistics.Win.UltraWinSchedule.Appointment apt = new Appointment(start, end);
			apt.Subject = name;

			AppointmentKeyParser.SetAppointmentKeys(apt, keys);

			StartAutoSave();
			return CalendarInfo.Appointments.Add(apt);
		}

		public static Appointment AddAllDayAppointment(string name, DateTime day, AppointmentKey[] keys)
		{
			Infragistics.Win.UltraWinSchedule.Appointment apt = new Appointment(day, day);
			apt.Subject = name;
			apt.AllDayEvent = true;

			AppointmentKeyParser.SetAppointmentKeys(apt, keys);

			StartAutoSave();
			return CalendarInfo.Appointments.Add(apt);
		}

		public static void FindAndDestroyAppointments(AppointmentKey keyToDelete)
		{
			// -1 is the value generic keys carry, so it is refused.
			if(keyToDelete.KeyValue == -1)
			{
				throw new ArgumentException("Cant pass in a key of -1 !");
			}
			try
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				// Matches are gathered first and removed in a second loop, since removing inside
				// the foreach would change CalendarInfo.Appointments while it is being enumerated.
				ArrayList aptsToDelete = new ArrayList();

				foreach(Appointment apt in CalendarInfo.Appointments)
				{
					AppointmentKey appointmentKey = AppointmentKeyParser.GetAppointmentKey(apt);
				
					if(keyToDelete.KeyType == appointmentKey.KeyType && keyToDelete.KeyValue == appointmentKey.KeyValue)
					{
						aptsToDelete.Add(apt);
					}
				}

				foreach(Appointment aptToDelete in aptsToDelete)
				{
					CalendarInfo.Appointments.Remove(aptToDelete);
				}
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Replaces the assignment's appointment with an all-day one on Due_date, keyed by the
		/// assignment with the class, typed ClassLab, as parent. Each task is then replaced the
		/// same way with the assignment as parent. Rows with no due date only lose their old
		/// appointment.
		/// </summary>
		public static void AddAssignment(DataRow assignment)
		{
			try
			{
				DisableEvents();
				CalendarDataStore.FindAndDestroyAppointments(
					new AppointmentKey(	AppointmentKeyType.Assignment, 
						Convert.ToInt32(assignment["Assign_key"])
						));

				if(assignment["Due_date"] != System.DBNull.Value)
				{
					CalendarDataStore.AddAllDayAppointment( 
						assignment["Assignment"].ToString(),
						Convert.ToDateTime(assignment["Due_date"]), 
						new AppointmentKey[] {
												  new AppointmentKey(
													  AppointmentKeyType.Assignment, 
													  Convert.ToInt32(assignment["Assign_key"])
													  ),
												  new AppointmentKey(
													  AppointmentKeyType.ClassLab, 
													  Convert.ToInt32(assignment["Class_key"])
													  ),
											  } 
						);
				}

				DataTable taskDetails = DataAccess.GetAssignmentDS(Convert.ToInt32(assignment["Assign_key"])).Tables[0];

				foreach(DataRow taskDetail in taskDetails.Rows)
				{
					CalendarDataStore.FindAndDestroyAppointments(
						new AppointmentKey(	AppointmentKeyType.AssignmentTask, 
							Convert.ToInt32(taskDetail["Task_key"])
							));

					if(taskDetail["Due_date"] != System.DBNull.Value)
					{
						CalendarDataStore.AddAllDayAppointment( 
							taskDetail["TaskName"].ToString(),
							Convert.ToDateTime(taskDetail["Due_date"]), 
							new AppointmentKey[] {
													  new AppointmentKey(
														  AppointmentKeyType.AssignmentTask, 
														  Convert.ToInt32(taskDetail["Task_key"])
														  ),
													  new AppointmentKey(
														  AppointmentKeyType.Assignment, 
														  Convert.ToInt32(taskDetail["Assign_key"])
														  ),
												  } 
							);
					}
				}
			}
			finally
			{
				EnableEvents();
			}
		}

		/// <summary>
		/// Both lecture and lab appointments of the class are removed whatever Lab says now, so
		/// switching the flag leaves no old entries. Then one appointment is added per time block,
		/// keyed ClassLab when Lab is true and ClassLecture otherwise, with no parent.
		/// </summary>
		public static void AddClass(DataRow classRow)
		{
			try
			{
				DisableEvents();
				bool lab = Convert.ToBoolean(classRow["Lab"]);

				CalendarDataStore.FindAndDestroyAppointments(
					new AppointmentKey(	AppointmentKeyType.ClassLecture, 
										Convert.ToInt32(classRow["Class_key"])
										));
				CalendarDataStore.FindAndDestroyAppointments(
					new AppointmentKey(	AppointmentKeyType.ClassLab, 
										Convert.ToInt32(classRow["Class_key"])
										));

				ScheduledTimeBlockCollection meetTimes = 
					ScheduledTimeBlockFactory.GetIndividualSchedules(Convert.ToInt32(classRow["Class_key"]));

				DateTime now = DateTime.Now;
				int itemsAdded = 0;
				foreach(ScheduledTimeBlock cs in meetTimes)
				{
					itemsAdded++;
					if(!lab)
					{
						AddAppointment(
							cs.Name, 
							cs.StartTime,
							cs.EndTime,
							new AppointmentKey[] {
													 new AppointmentKey( AppointmentKeyType.ClassLecture, 
													 Convert.ToInt32(classRow["Class_key"]))
												 }
							);
					} 
					else
					{
						AddAppointment(
							cs.Name, 
							cs.StartTime,
							cs.EndTime,
							new AppointmentKey[] {
													 new AppointmentKey( AppointmentKeyType.ClassLab, 
													 Convert.ToInt32(classRow["Class_key"]))
												 }
							);
					}
				}
			}
			finally
			{
				EnableEvents();
			}
		}

		/// <summary>
		/// Takes year, month and day from date, and hour, minute and second from time; milliseconds
		/// and Kind are dropped.
		/// </summary>
		public static DateTime Merge(DateTime date, DateTime time)
		{
			return new DateTime( 
				date.Year,
				date.Month,
				date.Day,
				time.Hour,
				time.Minute,
				time.Second);
		}
	}
}
