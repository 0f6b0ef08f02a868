/*
 * Base class for bindable objects: a property setter calls OnPropChanged with no argument, and the
 * compiler supplies that property's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace InvoiceApp.Core
{
    class Observer : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

       protected void OnPropChanged([CallerMemberName]string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

    }
}
