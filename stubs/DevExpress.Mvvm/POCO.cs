// Stands in for DevExpress.Mvvm.POCO (not served). The screen that imports it calls nothing from it;
// the namespace holds the factory type so that import resolves.
namespace DevExpress.Mvvm.POCO
{
    public static class ViewModelSource
    {
    }
}
