namespace Sage.Diagnostics
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Builds one trace line from a message and named data, e.g. "OID=12;MC=ERR;Message text",
    /// for the custom trace listeners to split again.
    /// </summary>
    internal sealed class TraceMessageDataWriter
    {
        private readonly List<KeyValuePair<string, object>> data = new List<KeyValuePair<string, object>>();

        public string Message { get; set; }

        public void AddData(string name, object value)
        {
            this.data.Add(new KeyValuePair<string, object>(name, value));
        }

        public void Clear()
        {
            this.data.Clear();
            this.Message = null;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> item in this.data)
            {
                text.AppendFormat(CultureInfo.InvariantCulture, "{0}={1};", item.Key, item.Value);
            }

            return text.Append(this.Message).ToString();
        }
    }
}
