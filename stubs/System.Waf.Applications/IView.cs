// Stand-in for WAF's System.Waf.Applications.IView and IModalView (the product's WAF fork), as the views in 009/013/021/034 implement them.
namespace System.Waf.Applications
{
    public interface IView
    {
        object DataContext { get; set; }
    }

    public interface IModalView : IView
    {
        bool? DialogResult { get; set; }
        event EventHandler Closed;
        void Show();
        void ShowDialogEx();
        void Close();
    }
}
