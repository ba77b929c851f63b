using System.ComponentModel;
using FileHelpers;

namespace Fenratro.Data
{
    /// <summary>
    /// One row of a data table. The Id is the row's first column.
    /// </summary>
    public abstract class Item : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [FieldOrder(0)]
        public string Id { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A shallow copy of the row; null when the row is not a T.
        /// </summary>
        public virtual T Clone<T>() where T : class
        {
            return MemberwiseClone() as T;
        }
    }
}
