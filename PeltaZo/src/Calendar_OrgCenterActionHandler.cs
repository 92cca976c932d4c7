/*
 * Handles org center actions on behalf of the calendar, and only one kind is acted on: a
 * new-record action for an assignment. That case loads the details of the class named by the
 * record key and opens the assignment editor as a modal dialog. PerformAction reports success only
 * when NewAssignment's editor closes with OK. Exceptions from either method are shown to the user
 * in an error report and count as not handled.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;

using AlroNor;
using AlroNor.NullableTypes;
using CalvaZo;
using RenvaBex;
using RenvaBex.Actions;

namespace PeltaZo
{
    public class Calendar_OrgCenterActionHandler : IOrgCenterActionHandler
    {
        #region IOrgCenterActionHandler Members
        public bool PerformAction(OrgCenterAction action)
        {
            try
            {
                // Actions that aren't SimpleRecordAction come out null here and fall through to
                // the false return without showing any error.
                SimpleRecordAction srAction = action as SimpleRecordAction;
                if (null != srAction)
                {
                    switch (srAction.ActionType)
                    {
                        case OrgCenterRecordActionType.New:
                            switch (srAction.RecordType)
                            {
                                case OrgCenterRecordType.Assignment:
                                    // The record key is used as the class ID, and with no start
                                    // time the assignment is due today.
                                    return NewAssignment(srAction.RecordKey, null);
                                default:
                                    throw new Exception("Invalid record type for new");
                            }
                        default:
                            // Unsupported action or record types are thrown so the catch reports
                            // them, and the method then returns false.
                            throw new Exception("Don't know how to handle a " + srAction.ActionType + " action");
                    }
                }
            }
            catch (Exception ex)
            {
                // if any of our code generates an exception, let the user know
                ErrorReportForm.ShowDialog(String.Empty, ex);
            }

            // let org center know that the calendar didn't handle the action
            return false;
        }
        #endregion

        #region Edit Assignment
        public bool NewAssignment(int classID, NullableDateTime startTime)
        {
            try
            {
                DataTable dt = DataAccess.GetClassDetails(classID);
                AssignmentEditorForm form = new AssignmentEditorForm();
                // Only the first row of the class details is used; an empty table throws on this
                // index, is reported, and returns false.
                DataRow row = dt.Rows[0];
                // Without a start time (the org center's New action) the assignment is due today.
                form.NewAssignment(row, startTime == null ? DateTime.Today : (DateTime)startTime);
                form.StartPosition = FormStartPosition.CenterParent;
                form.FormBorderStyle = FormBorderStyle.Fixed3D;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowDialog();
                // Cancelling or closing the editor any other way returns false.
                return DialogResult.OK == form.DialogResult;
            }
            catch (Exception ex)
            {
                // if any of our code generates an exception, let the user know
                ErrorReportForm.ShowDialog(String.Empty, ex);
            }
            return false;
        }
        #endregion 
    }
}
