using System;

namespace RenvaBex
{
    /// <summary>
    /// Used to notify if the title of the OrgCenter has changed (and needs to be toolbar/menu refreshed)
    /// </summary>
    public interface IOrgCenterTitleProvider
    {
        string GetOrgCenterTitle();

        /// <summary>
        /// Raised when GetOrgCenterTitle may return a different title, so the toolbar and menu can
        /// be refreshed.
        /// </summary>
        event EventHandler OrgCenterTitleChanged;
    }
}
