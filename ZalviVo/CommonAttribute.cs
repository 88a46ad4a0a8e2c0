/*
 * Attaches a string or an integer to enum members and reads them back through extension methods.
 * The methods find the member's field by name and return the first attribute of the wanted type,
 * or null or -1 when there is none.
 */
using System;
using System.Reflection;

namespace ZalviVo
{
    public class StringValueAttribute : Attribute
    {
        public string StringValue { get; protected set; }
        public StringValueAttribute(string value)
        {
            this.StringValue = value;
        }
    }

    public class ParamIntAttribute : Attribute
    {
        public int ParamInt { get; protected set; }
        public ParamIntAttribute(int value)
        {
            this.ParamInt = value;
        }
    }

    public static class CommonAttribute
    {
        public static string GetStringValue(this Enum value)
        {
            // The lookup uses the member name, so a value with no single named member (an
            // undefined number or combined flags) finds no field and gives null.
            FieldInfo fieldinfo = value.GetType().GetField(value.ToString());
            if (fieldinfo == null)
            {
                return null;
            }
            // With several matching attributes the first one is used.
            var att = fieldinfo.GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];
            if (att.Length == 0)
            {
                return null;
            }
            return att[0].StringValue;
        }

        public static int GetParamInt(this Enum value)
        {
            FieldInfo fieldinfo = value.GetType().GetField(value.ToString());
            if (fieldinfo == null)
            {
                // -1 doubles as "not found", so it cannot be told apart from a member that is
                // given -1 on purpose.
                return -1;
            }
            var att = fieldinfo.GetCustomAttributes(typeof(ParamIntAttribute), false) as ParamIntAttribute[];
            if (att.Length == 0)
            {
                return -1;
            }
            return att[0].ParamInt;
        }
    }
}
