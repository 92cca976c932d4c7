/*
 * Enumerates four tab identifiers: ClassHome, TermHome, InitialSetup and EmptySemester.
 */
namespace RenvaBex
{
    public enum OrgCenterTabs { ClassHome, TermHome, InitialSetup, EmptySemester }
}
