// Stand-in for SharePoint 2010: the base class of SPRibbon in Microsoft.Web.CommandUI.
using System.Web.UI;

namespace Microsoft.Web.CommandUI
{
    public class Ribbon : Control
    {
    }
}
