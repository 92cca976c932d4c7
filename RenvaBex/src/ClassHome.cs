/*
 * Shows one class and lets the user move between its summary, class editor, assignment editor,
 * assignment list and notes editor, which are cards of a CardLayout inside pnlCards. LoadClass or
 * NewClass fills classDtTbl and its DataView dvClass. BindToDataView then fetches the assignments
 * for classID again, binds the summary labels to the view and calls DisplayClassSchedule to
 * rebuild the schedule labels. The Class property reads the row at the view's current
 * CurrencyManager position. SelectedTab translates between card names and ClassHomeTabs and raises
 * the tab, menu and title events, and the IsActionEnabled overloads and HasUnsavedChanges decide
 * menu state from that tab. Most methods catch their own exceptions, show them with
 * ErrorReportForm and return false, No or nothing.
 */
namespace RenvaBex
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using Syncfusion.Drawing;
    using Syncfusion.Windows.Forms;
    using Syncfusion.Windows.Forms.Tools;
    using RenvaBex.Actions;
    using RenvaBex.MenuContext;
    using CalvaZo;
    using AlroNor;
    using System.Collections;

    /// <summary>
    /// Home page of a single class
    /// </summary>
    public class ClassHome : UserControl, IClassActionConsumer, IClassNoteActionConsumer, IAssignmentActionConsumer, ISaveChangesActionConsumer, IOrgCenterTitleProvider
    {
        /// <summary>
        /// View over classDtTbl that the summary labels and the class editor are bound to. It stays
        /// null until LoadClass or NewClass runs, and Class returns null while it is null.
        /// LoadClass replaces it, and NewClass reuses it when one exists.
        /// </summary>
        DataView dvClass;		
        /// <summary>
        /// Class rows returned by DataAccess.GetClassDetails. NewClass may add one unsaved row to
        /// it with Class_key -1.
        /// </summary>
        DataTable classDtTbl;
        /// <summary>
        /// Schedule rows shown in the summary and handed to classEditor1.ClsSchedule.
        /// DisplayClassSchedule filters them by Class_key, so the table can hold rows for more than
        /// the current class.
        /// </summary>
        DataTable classSchDtTbl;
        /// <summary>
        /// One table object is given to both assignmentList and assignmentsHome, so both show the
        /// same rows. BindToDataView replaces it on every bind.
        /// </summary>
        DataTable assignDtTbl;
        private Panel panel3;
        private Label lblInstructor;
        private Label label2;
        /// <summary>
        /// Public child list; its SelectedAssignment row is the target of edit and delete on the
        /// Summary tab.
        /// </summary>
        public AssignmentList assignmentList;
        private GradientLabel gradientLabel1;
        private Panel pnlClassHome;
        private ClassEditor classEditor1;
        
        
        /// <summary>
        /// Switches which child card is visible. The card names set in InitializeComponent are the
        /// strings that SelectedTab reads and writes.
        /// </summary>
        private CardLayout cardLayout1;
        private Panel pnlCards;
        public NotesEditor notesEditor1;
        private AssignmentEditor assignmentEditor1;        
        private AssignmentsHome assignmentsHome;
        private LinkLabel lnkEmailInstructor;
        private Panel panel5;
        private Panel panel6;
        
        private Label label6;
        private Label lblDescription;
        private Panel panel8;
        private Label label4;
        private Panel panel2;
        private AutoLabel lblDepartment;
        private Panel codePnl;
        private Label codeLbl;
        private AutoLabel lblClassID;
        private Panel pnlInstructorEmailPanel;
        private Panel panel7;
        private Panel panel11;
        private FlowLayout flowLayout_ClassHomeSummary;
        private FlowLayout flowLayout_ClassAttributes;
        private FlowLayout flowLayout_TopSection;
        /// <summary>
        /// Backing field for ActionHandler. NewClass(), DeleteClass and DeleteAssignment call
        /// PerformAction on it, so it has to be set before any of them. NewClass() has no catch of
        /// its own, so a failure there reaches its caller.
        /// </summary>
        private IOrgCenterActionHandler actionHandler_;        
        private Label label3;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Cleared and refilled by DisplayClassSchedule each time the schedule is shown.
        /// </summary>
        private Panel pnlClassSchedules;        
        /// <summary>
        /// Key for the schedule rows of a class that has not been saved yet. NewClass writes the
        /// default rows under it, and DisplayClassSchedule filters on it whenever the current class
        /// has Class_key -1.
        /// </summary>
        private const int NEW_TEMP_CLS_ID = 11111;
        /// <summary>
        /// Flow layout that owns pnlClassSchedules; each schedule label built at run time is
        /// registered with it.
        /// </summary>
        private FlowLayout flowLayout_ClassDailyScheduleSummary;
        private Label label5;        
        private Label label7;
        private Label lblClassScheduleHeader;        
        private Panel pnlClassScheduleHeader;
        /// <summary>
        /// Set only when a delete starts from the summary list. The global AssignmentDeleted
        /// handler reloads this class only while it is true, so deletions made elsewhere do not
        /// reload this view.
        /// </summary>
        private bool isDeletedHere=false; //Bugfix:DE2102       
        /// <summary>
        /// Added to pnlClassSchedules instead of schedule labels when the filtered schedule view
        /// has no rows.
        /// </summary>
        private Label lblNoSchedules;        
        private Panel pnlWebsite;
        private Label label8;
        private LinkLabel lnkWebsite;
        /// <summary>
        /// Key of the loaded class, or -1 before LoadClass runs. SaveChanges reads -1 as nothing
        /// loaded. BindToDataView fetches assignments with this value, and NewClass does not change
        /// it.
        /// </summary>
        private int classID=-1;
        /// <summary>
        /// Backing field for PageHeading; written only through the property, so every change raises
        /// PageHeadingChanged.
        /// </summary>
        private string pageHeading_;
        private Panel pnlClassDates;
        private Panel panel4;
        private AutoLabel lblClassDates;
        private Label label1;
        /// <summary>
        /// Term row for the class shown, fetched by LoadClass and NewClass. GetOrgCenterTitle puts
        /// its name in front of the class description on the Summary tab, and Dispose sets it to
        /// null.
        /// </summary>
        private DataRow ParentTerm;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClassHome()
        {
            // InitializeComponent also subscribes this instance to the global AssignmentDeleted
            // event, which Dispose unsubscribes.
            this.InitializeComponent();            
        }

        /// <summary>
        /// This method return Class dates
        /// </summary>
        /// <param name="classRow">class row to get dates</param>
        /// <returns>class dates</returns>
        public static string GetClassDates(DataRow classRow)
        {
            // A missing Term is checked before the try, so this exception reaches the caller
            // instead of the fallback text below. In this control, the catch in
            // DisplayClassSchedule reports it.
            if ((classRow["Term"]==null) || (classRow["Term"]==System.DBNull.Value))
            {
                throw new Exception("Term was null");
            }

            try
            {
                // An OverrideTermDates of 0 uses the term's dates for the class. Any other number
                // uses the class's own dates. A value that cannot be converted also ends in the
                // catch.
                if (Convert.ToInt32(classRow["OverrideTermDates"]) == 0)
                {
                    return DataAccess.GetTermDates(Convert.ToInt32(classRow["Term"]));
                }
                else
                {
                    return DataAccess.GetClassDates(Convert.ToInt32(classRow["Class_key"]));
                }
            }
            catch (Exception)
            {
                // Any failure while reading the dates gives a placeholder instead. Example:
                // Class_key 42 gives "Class [42]".
                return "Class [" + Convert.ToInt32(classRow["Class_key"]) + "]";
            }
        }

        /// <summary>
        /// Action handler
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IOrgCenterActionHandler ActionHandler
        {
            get { return this.actionHandler_; }
            set { this.actionHandler_ = value; }
        }

        /// <summary>
        /// Don't validate the assignment id
        /// </summary>
        public bool NotValidateAssignmentTask
        {
            // Write-only pass-through; the value is stored only on
            // assignmentEditor1.NotValidateTask.
            set { this.assignmentEditor1.NotValidateTask = value; }
        }

        #region IAssignmentActionConsumer Members


        /// <summary>
        /// Returns true if the action should be enabled
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool IsActionEnabled(AssignmentActions action)
        {            
            try
            {
                switch (this.SelectedTab)
                {
                    // On these two tabs the child card that is showing decides, so this control
                    // adds no rules of its own.
                    case ClassHomeTabs.AssignmentHome:
                        return assignmentsHome.IsActionEnabled(action);

                    case ClassHomeTabs.SelectedAssignment:
                        return assignmentEditor1.IsActionEnabled(action);

                    // On the summary tab, delete and edit need a selected row in assignmentList.
                    // Any action not listed is reported and disabled.
                    case ClassHomeTabs.Summary:
                        switch (action)
                        {
                            case AssignmentActions.AddAssignment:
                                return true;

                            case AssignmentActions.DeleteAssignment:
                                return this.assignmentList.SelectedAssignment != null;

                            case AssignmentActions.EditAssignment:
                                return this.assignmentList.SelectedAssignment != null;

                            default:
                                throw new Exception("Unhandled assignment action of "+action+" for summary");
                        }


                    // The class editor and both notes tabs disable every assignment action.
                    case ClassHomeTabs.ClassSetup:
                        return false;
                        
                    case ClassHomeTabs.ClassNotes:
                        return false;

                    case ClassHomeTabs.NotesEditor:
                         return false;

                    default:
                        // Reached only for a tab value with no case above. The catch below turns
                        // it into an error dialog and a disabled action.
                        throw new Exception("Unhandled assignment action of " + action);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the switch, including the unhandled-action ones, shows an
                // error and disables the action rather than reaching the menu code.
                ErrorReportForm.ShowDialog(ex.Message, ex);                
                return false;
            }
        }

        /// <summary>
        /// Creates a new assignment
        /// </summary>
        /// <returns></returns>
        public bool NewAssignment()
        {
            try
            {
                IAssignmentActionConsumer consumer = MainVisibleControl as IAssignmentActionConsumer;
                // The editor gets a blank assignment before its card is selected, so the title and
                // menu events raised by the tab setter see the new assignment. Focus is requested
                // only after the card is showing.
                this.assignmentEditor1.NewAssignment();
                this.SelectedTab = ClassHomeTabs.SelectedAssignment;
                this.assignmentEditor1.SetFocusToAssignmentName();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }

            return true;
        }        

        /// <summary>
        /// Edits the selected assignment
        /// </summary>
        /// <returns></returns>
        public bool EditAssignment()
        {            
            try
            {
                IAssignmentActionConsumer consumer = MainVisibleControl as IAssignmentActionConsumer;

                // When this control is the consumer, the row selected in assignmentList is edited.
                // Otherwise the visible child handles the call. On the ClassNotes tab
                // MainVisibleControl throws, and the catch reports that error.
                if ((object)consumer == this)
                {
                    // With no row selected, the null row fails when Assign_key is read in
                    // EditAssignment(DataRow). That method reports the error and returns false.
                    return this.EditAssignment(this.assignmentList.SelectedAssignment);
                }
                else
                {
                    // If the visible child does not implement IAssignmentActionConsumer, consumer
                    // is null and this call throws into the catch below, which returns false.
                    return consumer.EditAssignment();
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Edits the assignment that was passed to it.
        /// </summary>
        /// <param name="assignment"></param>
        /// <returns></returns>
        public bool EditAssignment(DataRow assignment)
        {
            try
            {
                // The id is given to the editor before the tab changes, because the SelectedTab
                // setter raises title and menu events whose handlers read the editor's state.
                // Example: GetOrgCenterTitle passes through to assignmentEditor1 on that tab.
                this.assignmentEditor1.AssignmentId = Convert.ToInt32(assignment["Assign_key"]);

                this.SelectedTab = ClassHomeTabs.SelectedAssignment;
                this.assignmentEditor1.SetFocusToAssignmentName();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes the currently viewed assignment
        /// </summary>
        /// <returns></returns>
        public bool DeleteAssignment()
        {            
            try
            {
                IAssignmentActionConsumer consumer = MainVisibleControl as IAssignmentActionConsumer;

                // On the summary tab this control itself is the consumer and deletes the row
                // selected in assignmentList. Any other tab passes the call to the visible child
                // control.
                if ((object)consumer == this)
                {
                    // Must be set before PerformAction, because the deletion event can arrive
                    // while that call is still running.
                    this.isDeletedHere = true; //Bugfix:DE2102
                    // Only a delete request with the selected row's Assign_key is sent here. The
                    // list is refreshed later, when AssignmentDeleted reaches
                    // OrgCenterGlobalEvents_AssignmentDeleted and reloads the class.
                    return ActionHandler.PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.Delete, OrgCenterRecordType.Assignment, Convert.ToInt32(this.assignmentList.SelectedAssignment["Assign_key"])));
                }
                
                else
                {
                    // Other tabs let the visible child delete its own assignment, and this control
                    // does not set isDeletedHere for that path.
                    return consumer.DeleteAssignment();
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }
        }


        /// <summary>
        /// Assignment deleted event handler, concerned with physically removing it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="classID"></param>
        private void OrgCenterGlobalEvents_AssignmentDeleted(object sender, Int32 classID)
        {
            try
            {
                // AssignmentDeleted is a global event raised for any assignment deletion. Only a
                // delete started by this control triggers the reload, and the flag is cleared
                // afterwards.
                if (this.isDeletedHere==true)//Bugfix:DE2102
                {
                    // Reloads with the class id carried by the event, which LoadClass also stores
                    // in classID. Passing true also moves the view back to the Summary tab.
                    this.LoadClass(classID, true);
                    this.isDeletedHere = false;
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        #endregion

        #region IClassActionConsumer Members

        /// <summary>
        /// Returns true if the action should be enabled
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool IsActionEnabled(ClassActions action)
        {            
            try
            {
                switch (action)
                {
                    // Creating and deleting a class are offered on every tab, whatever is showing.
                    case ClassActions.NewClass:
                        return true;
                   
                    case ClassActions.DeleteClass:
                        return true;

                    case ClassActions.EditClass:
                        // Editing is offered only while the class editor is not already showing.
                        return this.SelectedTab != ClassHomeTabs.ClassSetup;

                    default:
                        throw new Exception("Action "+action+" not handlable");
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }
        }

        #endregion

        #region ISaveChangesActionConsumer Members

        /// <summary>
        /// Returns true if unsaved changes are present
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool IsActionEnabled(SaveChangesActions action)
        {
            // Save is enabled only on the two tabs that HasUnsavedChanges reports as changed.
            return this.HasUnsavedChanges;
        }


        /// <summary>
        /// Used for item edit modes where confirmation is used to save the data
        /// </summary>
        /// <returns>DialogResult</returns>
        public DialogResult ConfirmSaveOrDiscardChanges()
        {
            try
            {
                if (this.HasUnsavedChanges)
                {
                    // Yes is returned whatever SaveChanges reports. Calling this with nothing
                    // unsaved shows an error and returns No.
                    this.SaveChanges();
                    return DialogResult.Yes;
                }
                else
                {
                    throw new Exception("There were no unsaved changes!");
                }
            }            
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return DialogResult.No;
            }
        }

        /// <summary>
        /// Return true if unsaved changes are present in the view
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public bool HasUnsavedChanges
        {
            get
            {
                // Unsaved state is judged by the tab alone. The two editor tabs always report
                // changes, and every other tab never does.
                switch (SelectedTab)
                {
                    case ClassHomeTabs.ClassSetup:
                        return true;
                    
                    case ClassHomeTabs.SelectedAssignment:
                        return true;

                    case ClassHomeTabs.Summary:
                        return false;

                    case ClassHomeTabs.AssignmentHome:
                        return false;

                    case ClassHomeTabs.ClassNotes:
                        return false;

                    case ClassHomeTabs.NotesEditor:
                        return false;

                    default:
                        throw new Exception("Invalid tab");
                }
            }
            set
            {
                // The property is read-only in effect; any assignment throws.
                throw new Exception("Invalid call to set method");
            }
        }

        /// <summary>
        /// Cause the save process to trigger
        /// </summary>
        /// <returns></returns>
        public bool SaveChanges()
        {
            try
            {
                if (this.classID != -1)
                {
                    // With a loaded class, only the assignment open in the editor (key not -1) is
                    // saved; every other case returns false. When classID is -1, this returns true.
                    if (this.SelectedTab != ClassHomeTabs.SelectedAssignment || Convert.ToInt32(this.CurrentAssignment["Assign_key"]) == -1)
                    {
                        // Reached on any tab but SelectedAssignment, or for an assignment whose
                        // key is still -1. The tab test runs first in the condition above, so
                        // CurrentAssignment, which throws off that tab, is only read on the
                        // SelectedAssignment tab.
                        return false;
                    }
                    // The editor's own result is returned, so a failed save on that card reports
                    // false here as well.
                    return this.assignmentEditor1.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }

            // Reached only when classID is -1, meaning no class has been loaded; nothing is saved
            // in that case.
            return true;
        }

        /// <summary>
        /// Not used
        /// </summary>
        /// <returns></returns>
        public bool DiscardChanges()
        {
            // Returns true without touching any editor state.
            return true;
        }

        #endregion

        #region IClassNoteActionConsumer Members

        /// <summary>
        /// Returns true if the action should be enabled
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public bool IsActionEnabled(ClassNoteActions action)
        {            
            try
            {                
                // Set only by the switch below. The ClassSetup check above returns before it.
                bool result = false;
                
                // Note actions are all disabled while the class is being edited.
                if (SelectedTab == ClassHomeTabs.ClassSetup)
                {
                    return false;
                }

                switch (action)
                {
                    // A new note can be created on every tab except class setup.
                    case ClassNoteActions.NewClassNote:
                        result = true;
                        break;

                    // Deleting notes is never offered from this control.
                    case ClassNoteActions.DeleteClassNote:
                        result = false;
                        break;

                    default:
                        // Any note action outside these two is reported and disabled by the catch
                        // below.
                        throw new Exception("Class note action of " + action + " is not permitted");
                }

                return result;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }
        }
        
        /// <summary>
        /// Creates a new class using the class that was viw'ed when this method is 
        /// called to acquire the default term
        /// </summary>
        /// <returns></returns>
        public bool NewClass()
        {            
            // The new class takes its term from the class currently shown, so a class must be
            // loaded first.
            return ActionHandler.PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.New, OrgCenterRecordType.Class, Convert.ToInt32(Class["Term"])));                            
        }

        /// <summary>
        /// Editse the currently viw'ed class
        /// </summary>
        /// <returns></returns>
        public bool EditClass()
        {
            try
            {
                // Drop-downs and schedules are prepared before the editor card is shown, so it
                // opens with current data.
                classEditor1.InitializeDropDowns();
                classEditor1.BindSchedules();

                this.SelectedTab = ClassHomeTabs.ClassSetup;
                classEditor1.SetFocus();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes the class curently viw'ed
        /// </summary>
        /// <returns></returns>
        public bool DeleteClass()
        {            
            try
            {
                // Sends a delete request keyed by the shown class's Class_key. With no class
                // loaded, Class is null and the indexer throws into the catch, which returns
                // false.
                return ActionHandler.PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.Delete, OrgCenterRecordType.Class, Convert.ToInt32(Class["Class_key"])));                                
            }
            catch (Exception e)
            {
                ErrorReportForm.ShowDialog(e.Message, e);
                return false;
            }
        }




        /// <summary>
        /// Not used
        /// </summary>
        /// <returns></returns>
        public bool NewClassNote()
        {
            try
            {
                // Does nothing and reports success.
                return true;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Not used
        /// </summary>
        /// <param name="notes"></param>
        /// <returns></returns>
        public bool NewClassNote(string notes)        
        {
            try
            {
                // The notes text is not used; the method only reports success.
                return true;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Not used, class notes are not deleted here
        /// </summary>
        /// <returns></returns>
        public bool DeleteClassNote()
        {
            try
            {
                // Always reports that nothing was deleted.
                return false;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// MenuContextChanged event
        /// </summary>
        public event MenuContextChangedHandler MenuContextChanged;
                

        /// <summary>
        /// Creates a new class
        /// </summary>
        /// <param name="parentTerm"></param>
        /// <param name="parentTermName"></param>
        public void NewClass(string parentTermName, int parentTerm)
        {
            try
            {
                // A term is required. The -1 value marks an unset id elsewhere in this control.
                if (parentTerm == -1)
                {
                    throw new Exception("Oops! ParentTerm cannot be -1 here!");
                }

                // Setting the heading raises PageHeadingChanged before any class data is prepared.
                this.PageHeading = " Adding new class for " + parentTermName;
                // The term row is fetched so the title and the new class both use the parent term.
                this.ParentTerm = DataAccess.GetTermDetails(parentTerm);
                // A view is created only when none exists yet. It then uses classID as it stands,
                // which is -1 if no class has been loaded.
                if (this.dvClass == null)
                {
                    this.classDtTbl = DataAccess.GetClassDetails(this.classID);
                    this.dvClass = new DataView(this.classDtTbl);
                }

                /*For Every new class, we need to create corresponding records between daily schedule and weekly schedule.*/
                /*Delete all the previous entries for New Class*/
                DataAccess.DeleteClassSchedule(NEW_TEMP_CLS_ID);
                // Read after the placeholder rows are deleted in the database, so rows removed
                // there are not picked up by the Select below and inserted again.
                this.classSchDtTbl = DataAccess.GetClassSchedules();
                // AddNew on the view's CurrencyManager appends a row and makes it current, and
                // EndCurrentEdit commits it into classDtTbl. This is why Class points at the new
                // row afterwards.
                CurrencyManager m=(CurrencyManager)this.BindingContext[this.dvClass];				
				
                // A new row is added only when the table is empty or its first row is a saved
                // class. If the first row already has Class_key -1, that unsaved row is reused
                // instead of adding a second blank one.
                if (this.classDtTbl.Rows.Count!= 0)
                {
                    if (Convert.ToInt32(this.classDtTbl.Rows[0]["Class_key"]) != -1)
                    {
                        m.AddNew();
                        m.EndCurrentEdit();
                    }
                }

                // Runs after the check above, and a row added there makes the count non-zero. So
                // at most one row is added per call.
                if(this.classDtTbl.Rows.Count == 0)
                {
                    m.AddNew();
                    m.EndCurrentEdit();
                }
                    

                // Class now points at the current row of dvClass, which is the row just added or
                // the reused unsaved row.
                this.Class["Term"] = parentTerm;
                // The -1 key marks the row as unsaved. DisplayClassSchedule checks for it and
                // shows the NEW_TEMP_CLS_ID schedule rows instead of fetching saved ones.
                this.Class["Class_key"] = -1;


                /*We need to create 5 entries in the daily schedule table*/
                //For Daily Schedule i.e. classSchDtTbl
                DateTime stdt = new DateTime(2000, 1, 1, 9, 0, 0); 
                // Days 1 to 5 are Mon to Fri in GetDayOfWeek, so a new class starts with one
                // weekday lecture each day.
                for(int i=1;i<=5;i++)
                {
                    // Example: each of the five rows starts at 09:00 on a fixed date and lasts 60
                    // minutes. The summary shows only the times, such as "Tue 9:00 AM-10:00 AM" in
                    // the current culture.
                    DataRow newEntry =classSchDtTbl.NewRow();
                    newEntry["Class_key"]=NEW_TEMP_CLS_ID;
                    newEntry["DayOfWeek"] = i;
                    newEntry["Lecture_Start"] = stdt;
                    newEntry["Lecture_minutes"] = 60;
                    // Each default row is marked as scheduled for all weeks.
                    newEntry["WeeksScheduled"] = "All";
                    this.classSchDtTbl.Rows.Add(newEntry);
                }

                //Update database
                DataTable dtClassSchedule = new DataTable();
                // A table with only the five columns the insert needs is built, and the
                // placeholder rows are copied into it one by one.
                dtClassSchedule.Columns.Add("Class_key", typeof(System.Int32));
                dtClassSchedule.Columns.Add("DayOfWeek", typeof(System.Int32));
                dtClassSchedule.Columns.Add("Lecture_start", typeof(System.DateTime));
                dtClassSchedule.Columns.Add("Lecture_minutes", typeof(System.Int32));
                dtClassSchedule.Columns.Add("WeeksScheduled", typeof(System.String));
                // Only the placeholder-key rows just added are copied, so schedule rows of saved
                // classes in the same table are never re-inserted under the new class.
                DataRow[] rowArray = classSchDtTbl.Select("Class_key =" + NEW_TEMP_CLS_ID);
                foreach (DataRow rw in rowArray)
                {
                    DataRow newEntry = dtClassSchedule.NewRow();
                    newEntry["Class_key"]=rw["Class_key"];
                    newEntry["DayOfWeek"] = rw["DayOfWeek"];
                    newEntry["Lecture_start"] = rw["Lecture_start"];
                    newEntry["Lecture_minutes"] = rw["Lecture_minutes"];
                    newEntry["WeeksScheduled"] = rw["WeeksScheduled"];
                    dtClassSchedule.Rows.Add(newEntry);
                }

                // Writes the placeholder rows to the database under NEW_TEMP_CLS_ID, the same key
                // that the next delete at the start of NewClass removes.
                DataAccess.InsertClassSchedule(dtClassSchedule, NEW_TEMP_CLS_ID);
                //To refresh at DataBase Level
                this.classSchDtTbl = DataAccess.GetClassSchedulesForClass(NEW_TEMP_CLS_ID);

                // The editor and DisplayClassSchedule both work from the table just read back from
                // the database.
                this.classEditor1.ClsSchedule = this.classSchDtTbl;
                // DisplayClassSchedule, called from here, sees Class_key -1 and keeps the
                // placeholder schedule table.
                this.BindToDataView();
                // Term is assigned again after binding, so the new row keeps the parent term after
                // the view has been rebound.
                this.Class["Term"] = parentTerm;

                // The editor card is shown last, after its data is ready. When the new row has no
                // Class_description, the title raised by this tab change reads "Adding new class".
                this.SelectedTab = ClassHomeTabs.ClassSetup;
                classEditor1.SetFocus();
            }
            catch (Exception ex)
            {
                // A failure before the tab switch is reported and leaves the previous tab showing.
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }


        /// <summary>
        /// Loads a class
        /// </summary>
        /// <param name="classID"></param>
        /// <param name="switchToSummaryTab"></param>
        public void LoadClass(int classID, bool switchToSummaryTab)
        {
            try
            {
                // Stored first, because BindToDataView fetches the assignments with this.classID.
                this.classID = classID;

                // Callers returning from an assignment edit pass false so that the tab they just
                // selected stays.
                if (switchToSummaryTab)
                {
                    this.SelectedTab = ClassHomeTabs.Summary;
                }

                // A new view gets a new CurrencyManager from the BindingContext, positioned at the
                // first row. If no row is returned, Class is null, the Term read below throws, and
                // the catch at the end reports it.
                this.classDtTbl = DataAccess.GetClassDetails(this.classID);
                this.dvClass = new DataView(this.classDtTbl);

                // Must run after classDtTbl is reloaded, because Class reads its Term from the new
                // view.
                this.ParentTerm = DataAccess.GetTermDetails(Convert.ToInt32(this.Class["Term"]));

                // Bound only after ParentTerm is set, so every event raised during the bind sees
                // the new term.
                BindToDataView();
                // A copy of the stored schedules, kept for the editor as the state before any
                // edits.
                this.classEditor1.OldClsSchedule = DataAccess.GetClassSchedulesForClass(this.classID);                
                		
                             
                try
                {
                    // If any field lookup fails, the heading falls back to "-" and loading
                    // continues.
                    this.PageHeading = this.Class["Department"] + " : " + this.Class["Class_id"] + " " + this.Class["Class_description"];
                }
                catch (Exception)
                {
                    this.PageHeading = "-";
                }
					
                // Raised after the heading and bindings are in place, so a listener calling
                // GetOrgCenterTitle reads the newly loaded class.
                if (this.OrgCenterTitleChanged!=null)
                {
                    this.OrgCenterTitleChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }


        /// <summary>
        /// Event raised when heading changes (eg load Class)
        /// </summary>
        public event EventHandler PageHeadingChanged;


        /// <summary>
        /// Heading (eg statingn which class we are on) of this Home page
        /// </summary>
        public string PageHeading
        {
            get { return this.pageHeading_; }
            set 
            { 
                // The event is raised on every set, even when the value does not change.
                this.pageHeading_=value;

                if (this.PageHeadingChanged != null)
                {
                    this.PageHeadingChanged(this, EventArgs.Empty);
                }
            }
        }
        
        
        /// <summary>
        /// Gets the currently selected class record
        /// </summary>
        public DataRow Class
        {
            // Returns null when nothing is loaded or the currency manager has no current row.
            // Callers that index the result directly will throw in that case.
            get
            {
                 if (this.dvClass == null)
                 {
                     return null;
                 }

                 // The BindingContext gives back the CurrencyManager for this view object, the
                 // same one that the label bindings and NewClass use.
                 CurrencyManager m = (CurrencyManager)this.BindingContext[this.dvClass];

                 if (m.Position != -1)
                 {
                     // Returns the table row behind the current DataRowView, so writes through
                     // Class change classDtTbl directly.
                     return ((DataRowView)m.Current).Row;
                 }
                     else
                     {
                         return null;
                     }                
            }
        }

        /// <summary>
        /// Bind the Name inputs
        /// </summary>
        public void BindToDataView()
        {            
            try
            {
                // Both LoadClass and NewClass create dvClass before they call this method.
                if (this.dvClass == null)
                {
                    throw new Exception("dvClass must be set");
                }

                // The class editor receives the same DataView object that the labels below are
                // bound to.
                this.classEditor1.ClassesDataView = this.dvClass;

                // Assignments are fetched again on every bind, so the list and AssignmentsHome
                // both show the current rows. The status-change handler depends on this.
                this.assignDtTbl = DataAccess.GetAllAssignmentsForClass(this.classID);
                this.assignmentList.Assignments = this.assignDtTbl;
                this.assignmentsHome.Assignments = this.assignDtTbl;

                // Existing bindings are cleared first. Adding a second "Text" binding to the same
                // label would throw.
                this.lblDescription.DataBindings.Clear();
                // Each label follows the current row of dvClass through this control's
                // BindingContext. Changing the row position changes all the labels together.
                this.lblDescription.DataBindings.Add("Text", this.dvClass, "Class_description");

                this.lblDepartment.DataBindings.Clear();
                this.lblDepartment.DataBindings.Add("Text", this.dvClass, "Department");

                this.lblClassID.DataBindings.Clear();
                this.lblClassID.DataBindings.Add("Text", this.dvClass, "Class_id");                

                this.lblInstructor.DataBindings.Clear();
                this.lblInstructor.DataBindings.Add("Text", this.dvClass, "Instructor");
                
                this.lnkEmailInstructor.DataBindings.Clear();
                this.lnkEmailInstructor.DataBindings.Add("Text", this.dvClass, "InstructorEmail");

                this.lnkWebsite.DataBindings.Clear();
                this.lnkWebsite.DataBindings.Add("Text", this.dvClass, "Website");

                
                // The schedule panel is rebuilt last, after the labels and assignments are bound.
                this.DisplayClassSchedule();
            }
            catch (Exception ex)
            {
                // Any bind failure is reported here, so callers such as LoadClass carry on after
                // it.
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Displays class schedule honoring overriding and migrating class dates
        /// </summary>
        private void DisplayClassSchedule()
        {
            try
            {
                // The class is looked up again by its key. When nothing is found, as can happen
                // for an unsaved class, assignmentEditor1.ParentRow keeps its previous value.
                DataTable dtClass = DataAccess.GetClassDetails(Convert.ToInt32(Class["Class_key"]));
                if (dtClass.Rows.Count != 0)
                {
                    assignmentEditor1.ParentRow = Class;
                }

                // If Term is null, GetClassDates throws and the catch at the end reports it. The
                // schedule panel below is then not rebuilt.
                this.lblClassDates.Text = GetClassDates(Class);
                

                if (Class["Class_key"] != null && Class["Class_key"] != DBNull.Value && Convert.ToInt32(Class["Class_key"]) != -1)
                {
                    // Schedules are fetched again only for a saved class. For an unsaved class
                    // (-1), classSchDtTbl keeps the placeholder rows that NewClass loaded.
                    this.classSchDtTbl = DataAccess.GetClassSchedules();
                    this.classEditor1.ClsSchedule = this.classSchDtTbl;
                }
                
                DataView dv = new DataView(this.classSchDtTbl);
                // Example: a saved class with Class_key 42 gets the filter "Class_key = 42". An
                // unsaved class is filtered on the placeholder key instead.
                if (Convert.ToInt32(Class["Class_key"]) == -1)
                {
                    dv.RowFilter = "Class_key = " + NEW_TEMP_CLS_ID;
                }
                else
                {
                    dv.RowFilter = "Class_key = " + Convert.ToInt32(Class["Class_key"]);
                }

                // Rows sort by DayOfWeek, and Sunday is 0, so a Sunday lecture is listed before
                // Monday.
                dv.Sort = "DayOfWeek";
                dv.ApplyDefaultSort = true;

                // Clearing the panel removes the header too, so the header is added back before
                // the rows or the empty-schedule note.
                this.pnlClassSchedules.Controls.Clear();
                this.pnlClassSchedules.Controls.Add(this.pnlClassScheduleHeader);


                // lblNoSchedules is shown under the header when no schedule row matches the
                // filter.
                if (dv.Count == 0)
                {
                    this.pnlClassSchedules.Controls.Add(this.lblNoSchedules);
                }
                else
                {
                    // Labels are collected first and added in one AddRange after the loop.
                    ArrayList controlList = new ArrayList();

                    foreach (DataRowView rw in dv)
                    {
                        try
                        {

                            DataRow dr = rw.Row;
                            Label lbl = new Label();

                            // Every label gets the same fixed size; the flow layout constraints
                            // set below place it.
                            lbl.Size = new Size(100, 16);

                            if (dr["DayOfWeek"] != null)
                            {
                                // Example: DayOfWeek 1, start 09:00 and 60 minutes gives "Mon 9:00
                                // AM-10:00 AM"; the time format follows the current culture.
                                lbl.Text = this.GetDayOfWeek(Convert.ToInt32(dr["DayOfWeek"])) + " " + Convert.ToDateTime(dr["Lecture_start"]).ToShortTimeString() + "-" + Convert.ToDateTime(dr["Lecture_start"]).AddMinutes(Convert.ToDouble(dr["Lecture_minutes"])).ToShortTimeString();
                            }
                            else
                            {
                                lbl.Text = "-";
                            }

                            controlList.Add(lbl);

                            // Registers the label with the flow layout that arranges
                            // pnlClassSchedules.
                            this.flowLayout_ClassDailyScheduleSummary.SetConstraints(
                                    lbl, new FlowLayoutConstraints(true, HorzFlowAlign.Fill,
                                    VertFlowAlign.Top, true, true, false));
                        }
                        catch (StrongTypingException)
                        {
                            // Rethrown to the outer catch, which ends the display. Labels built so
                            // far are then never added to the panel.
                            throw;
                        }
                    }

                    // ToArray with typeof(Control) produces the Control[] that AddRange needs. The
                    // labels follow the header in DayOfWeek order.
                    this.pnlClassSchedules.Controls.AddRange((Control[])controlList.ToArray(typeof(Control)));
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }


        /// <summary>
        /// Maps 0 (Sunday) to 6 (Saturday) to a short name. Any other value gives an empty string.
        /// </summary>
        private string GetDayOfWeek(int dayId)
        {
            try
            {

            
            string dayName = string.Empty;

            switch (dayId)
            { 
                case 1:
                    dayName="Mon";
                    break;

                case 2:
                    dayName="Tue";
                    break;

                case 3:
                    dayName="Wed";
                    break;

                case 4:
                    dayName="Thu";
                    break;

                case 5:
                    dayName="Fri";
                    break;

                case 6:
                    dayName="Sat";
                    break;

                case 0:
                    dayName="Sun";
                    break;

                // Example: a value of 7 or -1 ends here, so that schedule label starts with a
                // space before the times.
                default :
                    dayName="";
                    break;                    
            }

            return dayName;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Select an assignment
        /// </summary>
        /// <param name="assignmentKey"></param>
        public void SelectAssignment(int assignmentKey)
        {            
            throw new Exception("Couldnt find assignment with key of "+assignmentKey+" in the list");
        }

        /// <summary>
        /// The selected assignment changed in this view
        /// </summary>
        public event SelectedAssignmentChangedHandler SelectedAssignmentChanged;


        /// <summary>
        /// Used to raise the SelectedAssignmentChanged even
        /// </summary>
        /// <param name="assignKey"></param>
        public void RaiseSelectedAssignmentChanged(int assignKey)
        {
            try
            {
                // Raised only when someone is subscribed; the assignment key is passed straight
                // through.
                if (this.SelectedAssignmentChanged != null)
                {
                    this.SelectedAssignmentChanged(this, assignKey);
                }
            }            
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Event raised when active console changes (caller should use 
        /// <see cref="SelectedTab"/>
        /// </summary>
        public event ClassHomeSelectedTabChanged TabChanged;
        
        /// <summary>
        /// Returns the assignment being edited on the SelectedAssignment tab
        /// </summary>

        public DataRow CurrentAssignment
        {
            get
            {
                // Valid only on the SelectedAssignment tab. SaveChanges checks the tab first for
                // this reason.
                if (this.SelectedTab == ClassHomeTabs.SelectedAssignment)
                {
                    return this.assignmentEditor1.AssignmentRow;
                }
                else
                {
                    throw new Exception("Cannot call this method before switching to SelectedAssignment tab");                    
                }                
            }
        }

        /// <summary>
        /// The ClassHome currently displays one of various tabs at any time
        /// </summary>
        public ClassHomeTabs SelectedTab
        {
            get
            {
                // InitializeComponent leaves SelectedCard at "SelectedAssignment". A new control
                // therefore reports that tab, and HasUnsavedChanges is true, until another tab is
                // set.
                switch (this.cardLayout1.SelectedCard)
                { 
                    case "AssignmentHome":
                        return ClassHomeTabs.AssignmentHome;

                    case "SelectedAssignment":
                        return ClassHomeTabs.SelectedAssignment;

                    case "ClassSummary":
                        return ClassHomeTabs.Summary;

                    case "Notes":
                        return ClassHomeTabs.ClassNotes;

                    case "ClassEditor":
                        return ClassHomeTabs.ClassSetup;
                    
                    case "NotesEditor":
                        return ClassHomeTabs.NotesEditor;

                    default:
                        throw new Exception("Unrecognized card name of " + this.cardLayout1.SelectedCard);
                }
            }
            // The card names below must match the names given to SetCardName in
            // InitializeComponent. An unmatched name makes the getter throw.
            set
            {
                // Read before the card changes, so the TabChanged test below can compare old and
                // new.
                ClassHomeTabs previous = this.SelectedTab;
                switch (value)
                {
                    case ClassHomeTabs.AssignmentHome:
                        this.cardLayout1.SelectedCard = "AssignmentHome";
                        break;

                    case ClassHomeTabs.SelectedAssignment:
                        this.cardLayout1.SelectedCard = "SelectedAssignment";
                        break;

                    case ClassHomeTabs.Summary:
                        this.cardLayout1.SelectedCard = "ClassSummary";
                        break;

                    case ClassHomeTabs.ClassNotes:
                        this.cardLayout1.SelectedCard = "Notes";
                        break;

                    case ClassHomeTabs.ClassSetup:
                        this.cardLayout1.SelectedCard = "ClassEditor";
                        break;

                    case ClassHomeTabs.NotesEditor:
                        this.cardLayout1.SelectedCard = "NotesEditor";
                        break;

                    default:
                        // Any value with no case here throws before any card changes or event is
                        // raised.
                        throw new Exception("Unrecognized tab");
                }

                // TabChanged fires only on a real change. Menu context and title events fire on
                // every set, so the menus refresh even when the same tab is selected again.
                if (previous != this.SelectedTab && this.TabChanged != null)
                {
                    this.TabChanged(this, this.SelectedTab);
                }

                if (this.MenuContextChanged != null)
                {
                    this.MenuContextChanged(this, new MenuContextChangedArgs());
                }

                if (this.OrgCenterTitleChanged != null)
                {
                    this.OrgCenterTitleChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Returns the correct title for the Org Center App, which depends on what this view shows
        /// </summary>
        /// <returns></returns>
        public string GetOrgCenterTitle()
        { 
            switch(SelectedTab)
            { 
                case ClassHomeTabs.AssignmentHome:
                    // These titles index Class directly, so they expect a loaded class.
                    return "Assignments for " + this.Class["Class_description"].ToString();

                case ClassHomeTabs.ClassNotes:
                    return "Class Notes for " + this.Class["Class_description"].ToString();

                case ClassHomeTabs.NotesEditor:
                    return "Class Notes for " + this.Class["Class_description"].ToString();

                case ClassHomeTabs.ClassSetup:
                    // A null or DBNull description, as on a row that NewClass has just added,
                    // gives the adding-class title.
                    if (this.Class["Class_description"] == null || this.Class["Class_description"] == DBNull.Value)
                    {
                        return "Adding new class";
                    }
                    else
                    {
                        return "Editing class " + this.Class["Class_description"].ToString();
                    }

                case ClassHomeTabs.SelectedAssignment:
                    // The assignment editor supplies its own title on this tab.
                    return this.assignmentEditor1.GetOrgCenterTitle();

                case ClassHomeTabs.Summary:
                    // Example: with ParentTerm null, GetTermName returns an empty string and the
                    // title begins with " > ".
                    return GetTermName(this.ParentTerm) + " > " + this.Class["Class_description"].ToString();

                default:
                    throw new Exception("Unhandled title for "+this.SelectedTab+" tab");
            }
        }


        /// <summary>
        /// Returns a concise user firendyl term name
        /// </summary>
        /// <param name="term"></param>
        /// <returns></returns>
        private string GetTermName(DataRow term)
        {
            // Example: a term named "Fall" of type "Semester" gives "Fall Semester" followed by
            // its year. On any failure the result is "Term [key]".
            if(term==null)return string.Empty;

            try
            {
                return term["TermName"] + " " + term["TermType"] + " " + term["TermYear"];
            }
            catch (Exception)
            {
                return "Term [" + Convert.ToInt32(term["Term_Key"]) + "]";
            }
        }

        /// <summary>
        /// Event raised when the title of the application needs to change. This event can be raised due to
        /// changes to the current tab 
        /// </summary>
        public event EventHandler OrgCenterTitleChanged;

        /// <summary>
        /// Returns the main visible tab
        /// </summary>
        public Control MainVisibleControl
        {
            // The ClassNotes tab has no case here, so reading this property on that tab throws.
            get
            {                
                switch (this.SelectedTab)
                {
                    case ClassHomeTabs.AssignmentHome:
                        return assignmentsHome;                        

                    case ClassHomeTabs.ClassSetup:
                        return classEditor1;

                    case ClassHomeTabs.SelectedAssignment:
                        return assignmentEditor1;

                    case ClassHomeTabs.Summary:
                        // On the Summary tab this control itself is the consumer. The assignment
                        // methods compare the result against this to decide whether to act here.
                        return this;

                    case ClassHomeTabs.NotesEditor:
                        return this.notesEditor1;

                    default:
                        throw new Exception("Unrecognized context tab");
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The cleanup below runs only when disposing with a components container. base.Dispose
            // runs in every case.
            if (disposing && components != null)
            {
                // Handlers on child controls are detached before the child controls are disposed.
                if (assignmentList != null)
                {
                    // Handlers are removed using new delegates that wrap the same methods; removal
                    // matches them by target and method.
                    this.assignmentList.AssignmentSelected -= new AssignmentSelectedHandler(assignmentList_AssignmentSelected);
                    this.assignmentList.AssignmentDoubleClicked -= new AssignmentSelectedHandler(assignmentList_AssignmentDoubleClicked);
                    this.assignmentList.AssignmentStatusChanged -= new AssignmentList.AssignmentStatusHandler(this.OnAssignmentListAssignmentStatusChanged);
                }

                if (classEditor1 != null)
                {
                    this.classEditor1.AddNewCancelled -= new EventHandler(classEditor1_AddNewCancelled);
                    this.classEditor1.ClassEditComplete -= new ClassEditCompleteHandler(classEditor1_ClassEditComplete);
                }

                if (assignmentEditor1 != null)
                {
                    this.assignmentEditor1.AssigmentEditCancelled -= new EventHandler(assignmentEditor1_AssignmentEditCancelled);
                    this.assignmentEditor1.MenuContextChanged -= new MenuContextChangedHandler(assignmentEditor1_MenuContextChanged);
                    this.assignmentEditor1.OrgCenterTitleChanged -= new EventHandler(assignmentEditor1_OrgCenterTitleChanged);
                    this.assignmentEditor1.AssigmentEditComplete -= new AssignmentEditCompleteHandler(assignmentEditor1_AssigmentEditComplete);
                }

                if (assignmentsHome != null)
                {
                    this.assignmentsHome.AssignmentEditRequest -= new AssignmentSelectedHandler(assignmentsHome_AssignmentEditRequest);
                    this.assignmentsHome.MenuContextChanged -= new MenuContextChangedHandler(assignmentsHome_MenuContextChanged);
                    this.assignmentsHome.AssignmentStatusChanged -= new AssignmentsHome.AssignmentStatusHandler(this.OnAssignmentListAssignmentStatusChanged);
                }
                // The global event is static, so this unsubscribe stops it from calling
                // OrgCenterGlobalEvents_AssignmentDeleted on a disposed control.
                AlroNor.GlobalEvents.OrgCenterGlobalEvents.AssignmentDeleted -= new AlroNor.GlobalEvents.AssignmentChangedHandler(this.OrgCenterGlobalEvents_AssignmentDeleted);

                if (this.ParentTerm != null)
                {
                    this.ParentTerm = null;
                }

                if (this.dvClass != null)
                {
                    // The view is disposed before the tables it was built on.
                    this.dvClass.Dispose();
                }

                if (this.classDtTbl != null)
                {
                    this.classDtTbl.Dispose();
                }

                if (this.classSchDtTbl != null)
                {
                    this.classSchDtTbl.Dispose();
                }
                
                if (this.assignDtTbl != null)
                {
                    this.assignDtTbl.Dispose();
                }

                this.Load -= new System.EventHandler(this.ClassHome_Load);

                if (this.pnlCards != null)
                {
                    // The card container and the layout are disposed here, before the components
                    // container.
                    this.pnlCards.Dispose();
                }

                if (this.cardLayout1 != null)
                {
                    this.cardLayout1.Dispose();
                }

                components.Dispose();
            }


            // Runs whether or not the cleanup above ran.
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblDepartment = new Syncfusion.Windows.Forms.Tools.AutoLabel();
            this.codePnl = new System.Windows.Forms.Panel();
            this.codeLbl = new System.Windows.Forms.Label();
            this.lblClassID = new Syncfusion.Windows.Forms.Tools.AutoLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlClassDates = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblClassDates = new Syncfusion.Windows.Forms.Tools.AutoLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lblInstructor = new System.Windows.Forms.Label();
            this.pnlInstructorEmailPanel = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.lnkEmailInstructor = new System.Windows.Forms.LinkLabel();
            this.pnlWebsite = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.lnkWebsite = new System.Windows.Forms.LinkLabel();
            this.pnlClassSchedules = new System.Windows.Forms.Panel();
            this.pnlClassScheduleHeader = new System.Windows.Forms.Panel();
            this.lblClassScheduleHeader = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblNoSchedules = new System.Windows.Forms.Label();
            this.assignmentList = new RenvaBex.AssignmentList();
            this.gradientLabel1 = new Syncfusion.Windows.Forms.Tools.GradientLabel();
            this.pnlClassHome = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.classEditor1 = new RenvaBex.ClassEditor();
            this.cardLayout1 = new Syncfusion.Windows.Forms.Tools.CardLayout(this.components);
            this.pnlCards = new System.Windows.Forms.Panel();
            this.notesEditor1 = new RenvaBex.NotesEditor();
            this.assignmentEditor1 = new RenvaBex.AssignmentEditor();
            this.assignmentsHome = new RenvaBex.AssignmentsHome();
            this.flowLayout_ClassAttributes = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
            this.flowLayout_ClassHomeSummary = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
            this.flowLayout_TopSection = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
            this.flowLayout_ClassDailyScheduleSummary = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
            this.panel3.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel2.SuspendLayout();
            this.codePnl.SuspendLayout();
            this.pnlClassDates.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.pnlInstructorEmailPanel.SuspendLayout();
            this.pnlWebsite.SuspendLayout();
            this.pnlClassSchedules.SuspendLayout();
            this.pnlClassScheduleHeader.SuspendLayout();
            this.pnlClassHome.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cardLayout1)).BeginInit();
            this.pnlCards.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_ClassAttributes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_ClassHomeSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_TopSection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_ClassDailyScheduleSummary)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.flowLayout_TopSection.SetConstraints(this.panel3, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, false, true, false));
            this.panel3.Controls.Add(this.panel6);
            this.panel3.Controls.Add(this.panel8);
            this.panel3.Controls.Add(this.codePnl);
            this.panel3.Controls.Add(this.pnlClassDates);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.pnlInstructorEmailPanel);
            this.panel3.Controls.Add(this.pnlWebsite);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.flowLayout_TopSection.SetMinimumSize(this.panel3, new System.Drawing.Size(50, 70));
            this.panel3.Name = "panel3";
            this.flowLayout_TopSection.SetPreferredSize(this.panel3, new System.Drawing.Size(50, 140));
            this.panel3.Size = new System.Drawing.Size(557, 170);
            this.panel3.TabIndex = 7;
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayout_ClassAttributes.SetConstraints(this.panel6, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, false, false, false));
            this.panel6.Controls.Add(this.label6);
            this.panel6.Controls.Add(this.lblDescription);
            this.panel6.Location = new System.Drawing.Point(7, 5);
            this.flowLayout_ClassAttributes.SetMinimumSize(this.panel6, new System.Drawing.Size(300, 23));
            this.panel6.Name = "panel6";
            this.flowLayout_ClassAttributes.SetPreferredSize(this.panel6, new System.Drawing.Size(635, 23));
            this.panel6.Size = new System.Drawing.Size(545, 23);
            this.panel6.TabIndex = 13;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label6.Location = new System.Drawing.Point(1, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 16);
            this.label6.TabIndex = 0;
            this.label6.Text = "Course Name:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDescription.ForeColor = System.Drawing.Color.Firebrick;
            this.lblDescription.Location = new System.Drawing.Point(115, 5);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(473, 16);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Class Name";
            // 
            // panel8
            // 
            this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayout_ClassAttributes.SetConstraints(this.panel8, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, true, false, false));
            this.panel8.Controls.Add(this.panel2);
            this.panel8.Controls.Add(this.label4);
            this.panel8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.panel8.Location = new System.Drawing.Point(7, 28);
            this.flowLayout_ClassAttributes.SetMinimumSize(this.panel8, new System.Drawing.Size(300, 23));
            this.panel8.Name = "panel8";
            this.flowLayout_ClassAttributes.SetPreferredSize(this.panel8, new System.Drawing.Size(635, 23));
            this.panel8.Size = new System.Drawing.Size(545, 23);
            this.panel8.TabIndex = 15;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.lblDepartment);
            this.panel2.Location = new System.Drawing.Point(115, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(470, 17);
            this.panel2.TabIndex = 9;
            // 
            // lblDepartment
            // 
            this.lblDepartment.DX = 0;
            this.lblDepartment.DY = 0;
            this.lblDepartment.Location = new System.Drawing.Point(0, 0);
            this.lblDepartment.Name = "lblDepartment";
            this.lblDepartment.Size = new System.Drawing.Size(460, 16);
            this.lblDepartment.TabIndex = 1;
            this.lblDepartment.Text = "COMPSCI";
            this.lblDepartment.TextChanged += new System.EventHandler(this.lblDepartment_TextChanged);
            // 
            // codePnl
            // 
            this.codePnl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayout_ClassAttributes.SetConstraints(this.codePnl, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, false, false, false));
            this.codePnl.Controls.Add(this.codeLbl);
            this.codePnl.Controls.Add(this.lblClassID);
            this.codePnl.Location = new System.Drawing.Point(7, 55);
            this.codePnl.Name = "codePnl";
            this.flowLayout_ClassAttributes.SetMinimumSize(this.codePnl, new System.Drawing.Size(354, 23));
            this.codePnl.Size = new System.Drawing.Size(470, 23);
            this.flowLayout_ClassAttributes.SetPreferredSize(this.codePnl, new System.Drawing.Size(354, 23));
            this.codePnl.TabIndex = 9;
            // 
            // codeLbl
            // 
            this.codeLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.codeLbl.Location = new System.Drawing.Point(1, 0);
            this.codeLbl.Name = "codeLbl";
            this.codeLbl.Size = new System.Drawing.Size(110, 16);
            this.codeLbl.TabIndex = 0;
            this.codeLbl.Text = "Code:";
            this.codeLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblClassID
            // 
            this.lblClassID.AutoSize = true;
            this.lblClassID.DX = 0;
            this.lblClassID.DY = 0;
            this.lblClassID.Location = new System.Drawing.Point(116, 0);
            this.lblClassID.Name = "lblClassID";
            this.lblClassID.Size = new System.Drawing.Size(23, 16);
            this.lblClassID.TabIndex = 0;
            this.lblClassID.Text = "123";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label4.Location = new System.Drawing.Point(1, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "Department :";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlClassDates
            // 
            this.pnlClassDates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayout_ClassAttributes.SetConstraints(this.pnlClassDates, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, false, false, false));
            this.pnlClassDates.Controls.Add(this.panel4);
            this.pnlClassDates.Controls.Add(this.label1);
            this.pnlClassDates.Location = new System.Drawing.Point(7, 74);
            this.flowLayout_ClassAttributes.SetMinimumSize(this.pnlClassDates, new System.Drawing.Size(354, 23));
            this.pnlClassDates.Name = "pnlClassDates";
            this.flowLayout_ClassAttributes.SetPreferredSize(this.pnlClassDates, new System.Drawing.Size(354, 23));
            this.pnlClassDates.Size = new System.Drawing.Size(545, 23);
            this.pnlClassDates.TabIndex = 16;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.Controls.Add(this.lblClassDates);
            this.panel4.Location = new System.Drawing.Point(115, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(470, 17);
            this.panel4.TabIndex = 9;
            // 
            // lblClassDates
            // 
            this.lblClassDates.AutoSize = true;
            this.lblClassDates.DX = 0;
            this.lblClassDates.DY = 0;
            this.lblClassDates.Location = new System.Drawing.Point(0, 0);
            this.lblClassDates.Name = "lblClassDates";
            this.lblClassDates.Size = new System.Drawing.Size(144, 16);
            this.lblClassDates.TabIndex = 1;
            this.lblClassDates.Text = "Jun 04, 1978 - Jun 04, 1978";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(1, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Dates:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel5
            // 
            this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayout_ClassAttributes.SetConstraints(this.panel5, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, false, false, false));
            this.panel5.Controls.Add(this.label2);
            this.panel5.Controls.Add(this.lblInstructor);
            this.panel5.Location = new System.Drawing.Point(7, 97);
            this.flowLayout_ClassAttributes.SetMinimumSize(this.panel5, new System.Drawing.Size(300, 23));
            this.panel5.Name = "panel5";
            this.flowLayout_ClassAttributes.SetPreferredSize(this.panel5, new System.Drawing.Size(635, 23));
            this.panel5.Size = new System.Drawing.Size(545, 23);
            this.panel5.TabIndex = 12;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.Location = new System.Drawing.Point(1, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Instructor:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblInstructor
            // 
            this.lblInstructor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInstructor.Location = new System.Drawing.Point(115, 5);
            this.lblInstructor.Name = "lblInstructor";
            this.lblInstructor.Size = new System.Drawing.Size(473, 16);
            this.lblInstructor.TabIndex = 0;
            this.lblInstructor.Text = "Instructor";
            // 
            // pnlInstructorEmailPanel
            // 
            this.pnlInstructorEmailPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayout_ClassAttributes.SetConstraints(this.pnlInstructorEmailPanel, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, false, false, false));
            this.pnlInstructorEmailPanel.Controls.Add(this.label3);
            this.pnlInstructorEmailPanel.Controls.Add(this.lnkEmailInstructor);
            this.pnlInstructorEmailPanel.Location = new System.Drawing.Point(7, 120);
            this.flowLayout_ClassAttributes.SetMinimumSize(this.pnlInstructorEmailPanel, new System.Drawing.Size(300, 23));
            this.pnlInstructorEmailPanel.Name = "pnlInstructorEmailPanel";
            this.flowLayout_ClassAttributes.SetPreferredSize(this.pnlInstructorEmailPanel, new System.Drawing.Size(635, 19));
            this.pnlInstructorEmailPanel.Size = new System.Drawing.Size(545, 19);
            this.pnlInstructorEmailPanel.TabIndex = 14;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label3.Location = new System.Drawing.Point(1, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 16);
            this.label3.TabIndex = 8;
            this.label3.Text = "Email:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lnkEmailInstructor
            // 
            this.lnkEmailInstructor.LinkColor = System.Drawing.Color.Blue;
            this.lnkEmailInstructor.Location = new System.Drawing.Point(115, 3);
            this.lnkEmailInstructor.Name = "lnkEmailInstructor";
            this.lnkEmailInstructor.Size = new System.Drawing.Size(320, 16);
            this.lnkEmailInstructor.TabIndex = 7;
            this.lnkEmailInstructor.TabStop = true;
            this.lnkEmailInstructor.Text = "professor@college.example";
            this.lnkEmailInstructor.TextChanged += new System.EventHandler(this.lnkEmailInstructor_TextChanged);
            this.lnkEmailInstructor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkEmailInstructor_LinkClicked);
            // 
            // pnlWebsite
            // 
            this.pnlWebsite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayout_ClassAttributes.SetConstraints(this.pnlWebsite, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, false, false, false));
            this.pnlWebsite.Controls.Add(this.label8);
            this.pnlWebsite.Controls.Add(this.lnkWebsite);
            this.pnlWebsite.Location = new System.Drawing.Point(7, 143);
            this.flowLayout_ClassAttributes.SetMinimumSize(this.pnlWebsite, new System.Drawing.Size(300, 23));
            this.pnlWebsite.Name = "pnlWebsite";
            this.flowLayout_ClassAttributes.SetPreferredSize(this.pnlWebsite, new System.Drawing.Size(635, 19));
            this.pnlWebsite.Size = new System.Drawing.Size(545, 19);
            this.pnlWebsite.TabIndex = 18;
            this.pnlWebsite.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlWebsite_Paint);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label8.Location = new System.Drawing.Point(1, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(110, 16);
            this.label8.TabIndex = 8;
            this.label8.Text = "Website:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lnkWebsite
            // 
            this.lnkWebsite.LinkColor = System.Drawing.Color.Blue;
            this.lnkWebsite.Location = new System.Drawing.Point(115, 3);
            this.lnkWebsite.Name = "lnkWebsite";
            this.lnkWebsite.Size = new System.Drawing.Size(268, 16);
            this.lnkWebsite.TabIndex = 7;
            this.lnkWebsite.TabStop = true;
            this.lnkWebsite.Text = "http://www.yahoo.com";
            this.lnkWebsite.TextChanged += new System.EventHandler(this.lnkWebsite_TextChanged);
            this.lnkWebsite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWebsite_LinkClicked);
            // 
            // pnlClassSchedules
            // 
            this.pnlClassSchedules.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.flowLayout_TopSection.SetConstraints(this.pnlClassSchedules, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, false, false, false));
            this.pnlClassSchedules.Controls.Add(this.pnlClassScheduleHeader);
            this.pnlClassSchedules.Controls.Add(this.label7);
            this.pnlClassSchedules.Controls.Add(this.label5);
            this.pnlClassSchedules.Controls.Add(this.lblNoSchedules);
            this.pnlClassSchedules.Location = new System.Drawing.Point(562, 0);
            this.flowLayout_TopSection.SetMinimumSize(this.pnlClassSchedules, new System.Drawing.Size(179, 70));
            this.pnlClassSchedules.Name = "pnlClassSchedules";
            this.flowLayout_TopSection.SetPreferredSize(this.pnlClassSchedules, new System.Drawing.Size(179, 133));
            this.pnlClassSchedules.Size = new System.Drawing.Size(179, 133);
            this.pnlClassSchedules.TabIndex = 1;
            // 
            // pnlClassScheduleHeader
            // 
            this.flowLayout_ClassDailyScheduleSummary.SetConstraints(this.pnlClassScheduleHeader, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, false, false, false));
            this.pnlClassScheduleHeader.Controls.Add(this.lblClassScheduleHeader);
            this.pnlClassScheduleHeader.Location = new System.Drawing.Point(7, 7);
            this.flowLayout_ClassDailyScheduleSummary.SetMinimumSize(this.pnlClassScheduleHeader, new System.Drawing.Size(233, 17));
            this.pnlClassScheduleHeader.Name = "pnlClassScheduleHeader";
            this.flowLayout_ClassDailyScheduleSummary.SetPreferredSize(this.pnlClassScheduleHeader, new System.Drawing.Size(233, 17));
            this.pnlClassScheduleHeader.Size = new System.Drawing.Size(233, 17);
            this.pnlClassScheduleHeader.TabIndex = 3;
            // 
            // lblClassScheduleHeader
            // 
            this.lblClassScheduleHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblClassScheduleHeader.Location = new System.Drawing.Point(0, 0);
            this.lblClassScheduleHeader.Name = "lblClassScheduleHeader";
            this.lblClassScheduleHeader.Size = new System.Drawing.Size(89, 16);
            this.lblClassScheduleHeader.TabIndex = 2;
            this.lblClassScheduleHeader.Text = "Class Schedule";
            // 
            // label7
            // 
            this.flowLayout_ClassDailyScheduleSummary.SetConstraints(this.label7, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, true, false, false));
            this.label7.Location = new System.Drawing.Point(7, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(153, 16);
            this.label7.TabIndex = 1;
            this.label7.Text = "Monday 3pm - 4pm";
            // 
            // label5
            // 
            this.flowLayout_ClassDailyScheduleSummary.SetConstraints(this.label5, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, true, false, false));
            this.label5.Location = new System.Drawing.Point(7, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(153, 16);
            this.label5.TabIndex = 0;
            this.label5.Text = "Monday 3pm - 4pm";
            // 
            // lblNoSchedules
            // 
            this.flowLayout_ClassDailyScheduleSummary.SetConstraints(this.lblNoSchedules, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.WrapToNext, true, false, false));
            this.lblNoSchedules.ForeColor = System.Drawing.Color.Red;
            this.lblNoSchedules.Location = new System.Drawing.Point(7, 59);
            this.flowLayout_ClassDailyScheduleSummary.SetMinimumSize(this.lblNoSchedules, new System.Drawing.Size(107, 41));
            this.lblNoSchedules.Name = "lblNoSchedules";
            this.flowLayout_ClassDailyScheduleSummary.SetPreferredSize(this.lblNoSchedules, new System.Drawing.Size(257, 69));
            this.lblNoSchedules.Size = new System.Drawing.Size(167, 69);
            this.lblNoSchedules.TabIndex = 0;
            this.lblNoSchedules.Text = "There are no class schedules set for this class. This means that this class will " +
                "not appear on your calendar. You must click \'Edit Class\' to set the schedules.";
            // 
            // assignmentList
            // 
            this.assignmentList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.assignmentList.Location = new System.Drawing.Point(3, 27);
            this.assignmentList.Name = "assignmentList";
            this.assignmentList.Size = new System.Drawing.Size(738, 411);
            this.assignmentList.TabIndex = 8;
            this.assignmentList.AssignmentDeselected += new System.EventHandler(this.assignmentList_AssignmentDeselected);
            this.assignmentList.AssignmentSelected += new RenvaBex.AssignmentSelectedHandler(this.assignmentList_AssignmentSelected);
            this.assignmentList.AssignmentDoubleClicked += new RenvaBex.AssignmentSelectedHandler(this.assignmentList_AssignmentDoubleClicked);
            this.assignmentList.AssignmentStatusChanged += new RenvaBex.AssignmentList.AssignmentStatusHandler(this.OnAssignmentListAssignmentStatusChanged);
            // 
            // gradientLabel1
            // 
            this.gradientLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gradientLabel1.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
                                                                                                                                                                                        System.Drawing.SystemColors.Desktop,
                                                                                                                                                                                        System.Drawing.SystemColors.Desktop}));
            this.gradientLabel1.BorderSides = ((System.Windows.Forms.Border3DSide)((((System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Top) 
            | System.Windows.Forms.Border3DSide.Right) 
            | System.Windows.Forms.Border3DSide.Bottom)));
            this.gradientLabel1.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.gradientLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gradientLabel1.ForeColor = System.Drawing.Color.White;
            this.gradientLabel1.Location = new System.Drawing.Point(3, 2);
            this.gradientLabel1.Name = "gradientLabel1";
            this.gradientLabel1.Size = new System.Drawing.Size(743, 23);
            this.gradientLabel1.TabIndex = 9;
            this.gradientLabel1.Text = " Class Assignments and due dates";
            this.gradientLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlClassHome
            // 
            this.cardLayout1.SetCardName(this.pnlClassHome, "ClassSummary");
            this.pnlClassHome.Controls.Add(this.panel7);
            this.pnlClassHome.Controls.Add(this.panel11);
            this.pnlClassHome.Location = new System.Drawing.Point(0, 0);
            this.cardLayout1.SetMinimumSize(this.pnlClassHome, new System.Drawing.Size(468, 467));
            this.pnlClassHome.Name = "pnlClassHome";
            this.cardLayout1.SetPreferredSize(this.pnlClassHome, new System.Drawing.Size(468, 467));
            this.pnlClassHome.Size = new System.Drawing.Size(743, 583);
            this.pnlClassHome.TabIndex = 11;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayout_ClassHomeSummary.SetConstraints(this.panel7, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, false, false, false));
            this.panel7.Controls.Add(this.panel3);
            this.panel7.Controls.Add(this.pnlClassSchedules);
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.flowLayout_ClassHomeSummary.SetMinimumSize(this.panel7, new System.Drawing.Size(284, 100));
            this.panel7.Name = "panel7";
            this.flowLayout_ClassHomeSummary.SetPreferredSize(this.panel7, new System.Drawing.Size(584, 140));
            this.panel7.Size = new System.Drawing.Size(743, 140);
            this.panel7.TabIndex = 11;
            // 
            // panel11
            // 
            this.flowLayout_ClassHomeSummary.SetConstraints(this.panel11, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Fill, true, false, true));
            this.panel11.Controls.Add(this.assignmentList);
            this.panel11.Controls.Add(this.gradientLabel1);
            this.panel11.Location = new System.Drawing.Point(0, 145);
            this.flowLayout_ClassHomeSummary.SetMinimumSize(this.panel11, new System.Drawing.Size(338, 543));
            this.panel11.Name = "panel11";
            this.flowLayout_ClassHomeSummary.SetPreferredSize(this.panel11, new System.Drawing.Size(638, 543));
            this.panel11.Size = new System.Drawing.Size(743, 438);
            this.panel11.TabIndex = 12;
            // 
            // classEditor1
            // 
            this.classEditor1.AutoScroll = true;
            this.cardLayout1.SetCardName(this.classEditor1, "ClassEditor");
            this.classEditor1.Location = new System.Drawing.Point(0, 0);
            this.cardLayout1.SetMinimumSize(this.classEditor1, new System.Drawing.Size(659, 709));
            this.classEditor1.Name = "classEditor1";
            this.cardLayout1.SetPreferredSize(this.classEditor1, new System.Drawing.Size(659, 709));
            this.classEditor1.Size = new System.Drawing.Size(743, 583);
            this.classEditor1.TabIndex = 0;
            this.classEditor1.AddNewCancelled += new System.EventHandler(this.classEditor1_AddNewCancelled);
            this.classEditor1.ClassEditComplete += new RenvaBex.ClassEditCompleteHandler(this.classEditor1_ClassEditComplete);
            // 
            // cardLayout1
            // 
            this.cardLayout1.ContainerControl = this.pnlCards;
            this.cardLayout1.LayoutMode = Syncfusion.Windows.Forms.Tools.CardLayoutMode.Stacked;
            this.cardLayout1.HorzNearMargin = 0;
            this.cardLayout1.HorzFarMargin = 0;
            this.cardLayout1.SelectedCard = "SelectedAssignment";
            // 
            // pnlCards
            // 
            this.pnlCards.AllowDrop = true;
            this.pnlCards.Controls.Add(this.classEditor1);
            this.pnlCards.Controls.Add(this.pnlClassHome);
            this.pnlCards.Controls.Add(this.notesEditor1);
            this.pnlCards.Controls.Add(this.assignmentEditor1);
            this.pnlCards.Controls.Add(this.assignmentsHome);
            this.pnlCards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCards.Location = new System.Drawing.Point(0, 0);
            this.pnlCards.Name = "pnlCards";
            this.pnlCards.Size = new System.Drawing.Size(743, 583);
            this.pnlCards.TabIndex = 14;
            // 
            // notesEditor1
            // 
            this.cardLayout1.SetCardName(this.notesEditor1, "NotesEditor");
            this.notesEditor1.Location = new System.Drawing.Point(0, 0);
            this.cardLayout1.SetMinimumSize(this.notesEditor1, new System.Drawing.Size(784, 464));
            this.notesEditor1.Name = "notesEditor1";
            this.cardLayout1.SetPreferredSize(this.notesEditor1, new System.Drawing.Size(784, 464));
            this.notesEditor1.Size = new System.Drawing.Size(743, 583);
            this.notesEditor1.TabIndex = 15;
            // 
            // assignmentEditor1
            // 
            this.assignmentEditor1.AutoScroll = true;
            this.assignmentEditor1.BackColor = System.Drawing.SystemColors.Control;
            this.cardLayout1.SetCardName(this.assignmentEditor1, "SelectedAssignment");
            this.assignmentEditor1.Location = new System.Drawing.Point(0, 0);
            this.cardLayout1.SetMinimumSize(this.assignmentEditor1, new System.Drawing.Size(1007, 464));
            this.assignmentEditor1.Name = "assignmentEditor1";
            this.cardLayout1.SetPreferredSize(this.assignmentEditor1, new System.Drawing.Size(1007, 464));
            this.assignmentEditor1.SaveCancelPanelEnabled = true;
            this.assignmentEditor1.Size = new System.Drawing.Size(743, 583);
            this.assignmentEditor1.TabIndex = 15;
            this.assignmentEditor1.AssigmentEditCancelled += new System.EventHandler(this.assignmentEditor1_AssignmentEditCancelled);
            this.assignmentEditor1.MenuContextChanged += new RenvaBex.MenuContext.MenuContextChangedHandler(this.assignmentEditor1_MenuContextChanged);
            this.assignmentEditor1.OrgCenterTitleChanged += new System.EventHandler(this.assignmentEditor1_OrgCenterTitleChanged);
            this.assignmentEditor1.AssigmentEditComplete += new RenvaBex.AssignmentEditCompleteHandler(this.assignmentEditor1_AssigmentEditComplete);
            // 
            // assignmentsHome
            // 
            this.assignmentsHome.AllowDrop = true;
            this.cardLayout1.SetCardName(this.assignmentsHome, "AssignmentHome");
            this.assignmentsHome.Location = new System.Drawing.Point(0, 0);
            this.cardLayout1.SetMinimumSize(this.assignmentsHome, new System.Drawing.Size(150, 150));
            this.assignmentsHome.Name = "assignmentsHome";
            this.cardLayout1.SetPreferredSize(this.assignmentsHome, new System.Drawing.Size(150, 150));
            this.assignmentsHome.Size = new System.Drawing.Size(743, 583);
            this.assignmentsHome.TabIndex = 15;
            this.assignmentsHome.AssignmentEditRequest += new RenvaBex.AssignmentSelectedHandler(this.assignmentsHome_AssignmentEditRequest);
            this.assignmentsHome.MenuContextChanged += new RenvaBex.MenuContext.MenuContextChangedHandler(this.assignmentsHome_MenuContextChanged);
            this.assignmentsHome.AssignmentStatusChanged += new RenvaBex.AssignmentsHome.AssignmentStatusHandler(this.OnAssignmentListAssignmentStatusChanged);
            // 
            // flowLayout_ClassAttributes
            // 
            this.flowLayout_ClassAttributes.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Near;
            this.flowLayout_ClassAttributes.AutoHeight = true;
            this.flowLayout_ClassAttributes.BottomMargin = 5;
            this.flowLayout_ClassAttributes.ContainerControl = this.panel3;
            this.flowLayout_ClassAttributes.HorzFarMargin = 5;
            this.flowLayout_ClassAttributes.HorzNearMargin = 7;
            this.flowLayout_ClassAttributes.HorzNearMargin = 7;
            this.flowLayout_ClassAttributes.HorzFarMargin = 5;
            this.flowLayout_ClassAttributes.TopMargin = 5;
            this.flowLayout_ClassAttributes.VGap = 0;
            // 
            // flowLayout_ClassHomeSummary
            // 
            this.flowLayout_ClassHomeSummary.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Near;
            this.flowLayout_ClassHomeSummary.ContainerControl = this.pnlClassHome;
            this.flowLayout_ClassHomeSummary.HGap = 0;
            this.flowLayout_ClassHomeSummary.HorzNearMargin = 0;
            this.flowLayout_ClassHomeSummary.HorzFarMargin = 0;
            // 
            // flowLayout_TopSection
            // 
            this.flowLayout_TopSection.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Near;
            this.flowLayout_TopSection.AutoHeight = true;
            this.flowLayout_TopSection.ContainerControl = this.panel7;
            this.flowLayout_TopSection.HorzNearMargin = 0;
            this.flowLayout_TopSection.HorzFarMargin = 0;
            // 
            // flowLayout_ClassDailyScheduleSummary
            // 
            this.flowLayout_ClassDailyScheduleSummary.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Near;
            this.flowLayout_ClassDailyScheduleSummary.AutoHeight = true;
            this.flowLayout_ClassDailyScheduleSummary.BottomMargin = 5;
            this.flowLayout_ClassDailyScheduleSummary.ContainerControl = this.pnlClassSchedules;
            this.flowLayout_ClassDailyScheduleSummary.HorzFarMargin = 5;
            this.flowLayout_ClassDailyScheduleSummary.HorzNearMargin = 7;
            this.flowLayout_ClassDailyScheduleSummary.HorzNearMargin = 7;
            this.flowLayout_ClassDailyScheduleSummary.HorzFarMargin = 5;
            this.flowLayout_ClassDailyScheduleSummary.TopMargin = 7;
            this.flowLayout_ClassDailyScheduleSummary.VGap = 1;
            // 
			// OrgCenterGlobalEvents.AssignmentDeleted
			//
            AlroNor.GlobalEvents.OrgCenterGlobalEvents.AssignmentDeleted += new AlroNor.GlobalEvents.AssignmentChangedHandler(this.OrgCenterGlobalEvents_AssignmentDeleted);
            // 
            // ClassHome
            // 
            this.AllowDrop = true;
            this.Controls.Add(this.pnlCards);
            this.Name = "ClassHome";
            this.Size = new System.Drawing.Size(743, 583);
            this.Load += new System.EventHandler(this.ClassHome_Load);
            this.panel3.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlClassDates.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.pnlInstructorEmailPanel.ResumeLayout(false);
            this.pnlWebsite.ResumeLayout(false);
            this.pnlClassSchedules.ResumeLayout(false);
            this.pnlClassScheduleHeader.ResumeLayout(false);
            this.pnlClassHome.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cardLayout1)).EndInit();
            this.pnlCards.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_ClassAttributes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_ClassHomeSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_TopSection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_ClassDailyScheduleSummary)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        
        /// <summary>
        /// Raises the MenuContextChanged event
        /// </summary>
        public void RaiseMenuContextChanged()
        {
            try
            {
                // Raised only when someone is subscribed, with a fresh MenuContextChangedArgs and
                // this control as sender.
                if (this.MenuContextChanged != null)
                {
                    this.MenuContextChanged(this, new MenuContextChangedArgs());
                }
            } 
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
		}


        /// <summary>
        /// Not used
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ne"></param>
        private void dataGrid1_Navigate(object sender, NavigateEventArgs ne)
        {
        }


        /// <summary>
        /// Load event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClassHome_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Not used
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkAddNewNote_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// switches visibility to viw the list of notes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkViewNotes_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The tab setter raises TabChanged, menu and title events. The title for this tab
                // is "Class Notes for" followed by the description.
                this.SelectedTab = ClassHomeTabs.ClassNotes;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message,ex);
            }
        }


        /// <summary>
        /// Edits the current class in this view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkEditClass_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {            
            try
            {
                // EditClass already catches its own errors, so this catch is reached only if
                // something escapes it.
                this.EditClass();
            } 
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }


        /// <summary>
        /// Event raised when this view requests an update
        /// </summary>
        public event ClassEditCompleteHandler ClassEditComplete;


        /// <summary>
        /// When an edit is completed at the Class Edit view this event passes on the 
        /// updated class to caller
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="classid"></param>
        private void classEditor1_ClassEditComplete(object sender, int classid)
        {
            try
            {
                // The view goes back to Summary first, then the schedule is redrawn because the
                // edit may have changed it.
                this.SelectedTab = ClassHomeTabs.Summary;
                // For a saved class this fetches schedules from the database again. The bound
                // labels follow the edited row without further work.
                DisplayClassSchedule();
                if (this.ClassEditComplete != null)
                {
                    // A class id of -1 is never forwarded to ClassEditComplete listeners.
                    if (classid != -1)
                    {
                        this.ClassEditComplete(this, classid);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }		
        }

        /// <summary>
        /// Add new Cancelled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void classEditor1_AddNewCancelled(object sender, EventArgs e)
        {
            try
            {
                // The cancel from the class editor is passed on as this control's own
                // AddNewCancelled, with this control as sender.
                if (this.AddNewCancelled != null)
                {
                    this.AddNewCancelled(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message,ex);
            }
        }

        /// <summary>
        /// Add New Cancelled
        /// </summary>
        public event EventHandler AddNewCancelled;

        /// <summary>
        /// Switches to assignment edit when an assignment is double-clicked from 
        /// the list of assignments
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="assignment"></param>
        private void assignmentList_AssignmentDoubleClicked(object sender, DataRow assignment)
        {
            try
            {
                // A double-click opens the row in the assignment editor and switches to the
                // SelectedAssignment tab.
                this.EditAssignment(assignment);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Raised when the Assignment home view requests edit of an assignment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="assignment"></param>
        private void assignmentsHome_AssignmentEditRequest(object sender, DataRow assignment)
        {
            try
            {
                // An edit request from the assignment list card takes the same path as a
                // double-click in the summary list.
                this.EditAssignment(assignment);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Launches mail program to send email
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkEmailInstructor_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {            
            try
            {
                // The link text comes from the InstructorEmail binding, so the address sent is the
                // bound value.
                EmailClientLauncher.SendEmail(this.lnkEmailInstructor.Text); 
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message,ex);
            }
        }
		
        /// <summary>
        /// Shows the email panel only when there is an email address
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkEmailInstructor_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // A blank or whitespace-only address hides the whole email row.
                this.pnlInstructorEmailPanel.Visible = this.lnkEmailInstructor.Text.Trim().Length > 0;
            } 
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message,ex);			
            }
        }

        /// <summary>
        /// Shows the website panel only when there is a website
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkWebsite_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // A blank or whitespace-only address hides the whole website row.
                this.pnlWebsite.Visible = this.lnkWebsite.Text.Trim().Length > 0;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);			
            }
        }

        private void lblDepartment_TextChanged(object sender, EventArgs e)
        {
            
        }


        /// <summary>
        /// Selection of assignments changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="assignment"></param>
        private void assignmentList_AssignmentSelected(object sender, DataRow assignment)
        {
            try
            {
                // The Summary tab's edit and delete actions depend on whether a row is selected,
                // so menu state is asked for again.
                this.RaiseMenuContextChanged();
            } 
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }


        /// <summary>
        /// "Selection of assignments changed" event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void assignmentList_AssignmentDeselected(object sender, EventArgs e)
        {
            try
            {
                // Deselecting leaves SelectedAssignment empty, so edit and delete become disabled
                // when the menu refreshes.
                this.RaiseMenuContextChanged();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Class home list menu context changed handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void assignmentsHome_MenuContextChanged(object sender, RenvaBex.MenuContext.MenuContextChangedArgs args)
        {
            try
            {
                // The child's menu change is passed on as this control's own event, with this
                // control as sender.
                this.RaiseMenuContextChanged();
            } 
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }


        /// <summary>
        /// Class home assingment menu context changed handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void assignmentEditor1_MenuContextChanged(object sender, RenvaBex.MenuContext.MenuContextChangedArgs args)
        {
            try
            {
                // Passed on like the list card's menu change, so listeners only have to subscribe
                // to this control.
                this.RaiseMenuContextChanged();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void lblClassTitle_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Website panel paint handler, paints nothing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlWebsite_Paint(object sender, PaintEventArgs e)
        {
        }


        /// <summary>
        /// Clicking the URL opens the site in a browser window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The address is read from the class row, not the link text, and trimmed.
                string url = Class["Website"].ToString().Trim();
                
                if (! url.ToLower().StartsWith("http"))
                {
                    url= "http://" + url;
                }

                // Starting a process with the address as its file name hands it to the shell,
                // which opens it in the registered browser.
                Process web = new Process();
                web.StartInfo.FileName=url;

                web.Start();                
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Only a failure to start the process is caught here. Other exceptions, such as a
                // null Class, leave this handler.
                MessageBox.Show("Could not open the website. Please check you have adefault web browser and that the website address is valid.", "Cannot open website");
            }
        }

        /// <summary>
        /// Event handler when assignment edit complete, refreshes the summary view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="assignmentID"></param>
        private void assignmentEditor1_AssigmentEditComplete(object sender, int assignmentID)
        {
            try
            {
                // After saving, the view returns to the assignment list. LoadClass is told not to
                // switch to Summary, so that tab stays selected.
                this.SelectedTab = ClassHomeTabs.AssignmentHome;
                // The same class is reloaded to refresh its assignments, heading and schedule.
                // Passing false keeps the AssignmentHome tab set just above.
                this.LoadClass(this.classID, false);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        
        /// <summary>
        /// Eventt fired when assignment edit cancelled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void assignmentEditor1_AssignmentEditCancelled(object sender, EventArgs args)
        {
            try
            {
                // A cancel reloads in the same way as a completed edit, so any changes not saved
                // are dropped from the view.
                this.SelectedTab = ClassHomeTabs.AssignmentHome;
                this.LoadClass(this.classID, false);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }


        /// <summary>
        /// Event passed through that the page heading has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void assignmentEditor1_OrgCenterTitleChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The editor's title change is raised again as this control's event, and
                // GetOrgCenterTitle then asks the editor for the text.
                if (this.OrgCenterTitleChanged != null)
                {
                    this.OrgCenterTitleChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }            
        }
        #region bugfix
        /// <summary>
        /// Subscribed to both assignmentList and assignmentsHome, so a status change in either list
        /// rebinds the whole view.
        /// </summary>
        private void OnAssignmentListAssignmentStatusChanged(object sender, System.EventArgs e)
        {
            // A status change can alter the assignment rows, so everything is rebound, which also
            // rebuilds the schedule panel.
            this.BindToDataView();
        }

        #endregion
    }
}
