using System.Collections.Generic;

namespace SDKSupplier.ZENVARO.TMEAPI
{
    /// <summary>
    /// One request parameter; its text is "Name=Value".
    /// </summary>
    public class Parameter
    {
        public Parameter(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public override string ToString()
        {
            return string.Format("{0}={1}", this.Name, this.Value);
        }
    }

    /// <summary>
    /// Orders parameters by name, ordinal, as the signature needs.
    /// </summary>
    public class ParametersComparer : IComparer<Parameter>
    {
        public int Compare(Parameter x, Parameter y)
        {
            return string.CompareOrdinal(x.Name, y.Name);
        }
    }
}
