namespace Elsalix.PowerView.Reporting.PV.Chinese {
    partial class PageRow4LastRow: IPageRowGenerator {
    }
}
