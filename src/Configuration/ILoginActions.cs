/*
 * Text and callbacks for a logged-out info bar; OnSuccessfulLogin returns a BeldaviaInfoBar.
 */
using Common.InfoBar;

namespace Common.Configuration
{
    public interface ILoginActions
    {
        string LoggedOutInfoBarCallToAction { get; }
        string LoggedOutInfoBarMessage { get; }
        void InfoBarItemActionClick();
        BeldaviaInfoBar OnSuccessfulLogin(bool isFullyConfigured);
    }
}
