/*
 * Lists the icons that windows and tools can ask for. No values are assigned, so they count up
 * from 0 in declared order: DefaultWindowIcon is 0 and Search is 16.
 */
using System.Windows.Forms;

namespace CalvaZo
{
    public enum ElneDorIconType
    {
        DefaultWindowIcon,
        CitationsWindowIcon,
        CitationsAmazonWindowIcon,
        OnlineUpdateIcon,
        DetailWindowIcon,
        FactsWindowIcon,
        OutlinerWindowIcon,
        OrgCenterWindowIcon,
        WordProcessorWindowIcon,
        CalendarWindowIcon,
        ALROLIO,
        ALROLIOBuildIcon,
        AssignmentEditor,
        Citation,
        Crossed_arrows,
        Normal,
        Search
    }
}
