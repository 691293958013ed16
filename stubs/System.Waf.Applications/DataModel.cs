// Stand-in for WAF's System.Waf.Applications.DataModel (the product's WAF fork): property-change base class.
using System.ComponentModel;
using System.Linq.Expressions;

namespace System.Waf.Applications
{
    public abstract class DataModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises PropertyChanged with the name of the member in the expression, e.g. () => Name.</summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var member = propertyExpression.Body as MemberExpression
                ?? throw new ArgumentException("The expression must name a property.", nameof(propertyExpression));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(member.Member.Name));
        }
    }
}
