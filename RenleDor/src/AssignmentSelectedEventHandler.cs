/*
 * Delegate for handlers that receive a selected assignment as a DataRow.
 */
using System.Data;

namespace RenleDor
{
    public delegate void AssignmentSelectedEventHandler(object sender, DataRow ar);
}
