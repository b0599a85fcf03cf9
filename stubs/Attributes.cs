// Stand-in for the host framework's parameter valorizations, which cannot be had: an attribute of the
// parameter tree that holds one value, and for an enumerated parameter the labels of its codes.
using System;
using System.Collections.Generic;

namespace ParametersManager.Valorizations.Attributes
{
    /// <summary>
    /// Attribute of a parameter: its value, read in several forms and changed by a source.
    /// </summary>
    public interface IAttribute
    {
        Boolean AsBoolean();

        String AsString();

        Object AsObject();

        void ChangeFrom(Object source, Object value);
    }

    /// <summary>
    /// Attribute that holds one value; an enumerated one answers AsString with the label of its code.
    /// </summary>
    public class ValueAttribute : IAttribute
    {
        private Object value;

        /// <summary>
        /// Labels by code of an enumerated value, null for a plain one.
        /// </summary>
        private Dictionary<UInt16, String> labels;

        public ValueAttribute(Object value, Dictionary<UInt16, String> labels = null)
        {
            this.value = value;
            this.labels = labels;
        }

        public Boolean AsBoolean()
        {
            return Convert.ToBoolean(value);
        }

        public String AsString()
        {
            String label;
            if (labels != null && labels.TryGetValue(Convert.ToUInt16(value), out label))
            {
                return label;
            }
            return Convert.ToString(value);
        }

        public Object AsObject()
        {
            return value;
        }

        public void ChangeFrom(Object source, Object value)
        {
            this.value = value;
        }
    }
}
