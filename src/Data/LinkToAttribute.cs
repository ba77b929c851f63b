/*
 * Names the member that ItemLinks fills with the rows found from this member's id text.
 */
using System;

namespace Fenratro.Data
{
    public class LinkToAttribute : Attribute
    {
        public LinkToAttribute(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; }
    }
}
