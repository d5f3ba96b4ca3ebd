using System.Windows;

namespace ShareLinkService
{
    public partial class App : Application
    {
    }

}
