using System.ComponentModel;

namespace ScenarioManagerLibrary.CommonNamespace
{
    /// <summary>
    /// Base of the model classes: a setter calls Changed with the property name to raise
    /// PropertyChanged.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Changed(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
