namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// One WBS field name and the code to set in it.
    /// </summary>
    public class WbsCodePreferenceDto : ModelBase
    {
        private string _value;

        public string Name { get; set; }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }
    }
}
