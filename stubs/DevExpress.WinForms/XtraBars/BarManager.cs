// Stand-in for DevExpress.XtraBars (commercial DevExpress library): the bar manager of a form and its bars, holding
// the customisation settings that the parts set on them.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    public partial class BarManager : Component
    {
        public Bars Bars { get; } = new Bars();
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
    }

    public partial class Bars : Collection<Bar>
    {
    }

    public partial class Bar : Component
    {
        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    public partial class BarOptions
    {
        public bool DrawDragBorder { get; set; } = true;
    }
}
