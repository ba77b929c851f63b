using System;

namespace Fenratro.Flow
{
    public class InputFieldAttribute : Attribute
    {
        public InputFieldAttribute(string label)
        {
            Label = label;
        }

        public string Label { get; }
    }
}
