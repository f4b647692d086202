// Stand-in for the outside UI library's view model base class (not served by any package registry).
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace SolriroUI.ViewModel
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises PropertyChanged with the name of the member the expression reads.</summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> member)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)member.Body).Member.Name));
        }

        /// <summary>An empty property name tells every binding on this object to read again.</summary>
        public void RaiseAllPropertyChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
