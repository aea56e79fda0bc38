/*
 * Turns enum values into display text by reflection. GetDescription and GetDefaultValue split the
 * value's text into its flag names, read each field's DescriptionAttribute or
 * DefaultValueAttribute, and fall back to the trimmed name when there is none. The extension
 * methods forward to them, and ToList pairs each value of a type with its description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace mireTec.Shared
{
    public static class EnumExtender
    {
        /// <summary>
        /// Used both to split the flag names and to join the results, so changing it affects every
        /// method that builds text.
        /// </summary>
        public static char EnumSeperatorCharacter = ',';

        public static string GetDefaultValue(Enum value)
        {
            string[] valueCollection = value.ToString().Split(EnumSeperatorCharacter);
            string[] descriptions = new string[valueCollection.Length];
            for (int index = 0; index < valueCollection.Length; index++)
            {
                // Trim drops the space after each comma in combined flags such as "Read, Write". A
                // value with no matching field prints as a number, GetField returns null, and that
                // number text is kept.
                FieldInfo fieldInfo = value.GetType().GetField(valueCollection[index].Trim());
                DefaultValueAttribute[] attributes = (fieldInfo == null) ? new DefaultValueAttribute[0] : (DefaultValueAttribute[])fieldInfo.GetCustomAttributes(typeof(DefaultValueAttribute), false);
                descriptions[index] = (attributes.Length > 0) ? attributes[0].Value.ToString() : valueCollection[index].Trim();
            }
            // For example, Read|Write with descriptions "R" and "W" gives "R, W".
            return String.Join(EnumSeperatorCharacter.ToString() + " ", descriptions);
        }

        public static string GetDescription(Enum value)
        {
            string[] valueCollection = value.ToString().Split(EnumSeperatorCharacter);
            string[] descriptions = new string[valueCollection.Length];
            for (int index = 0; index < valueCollection.Length; index++)
            {
                FieldInfo fieldInfo = value.GetType().GetField(valueCollection[index].Trim());
                DescriptionAttribute[] attributes = (fieldInfo == null) ? new DescriptionAttribute[0] : (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                descriptions[index] = (attributes.Length > 0) ? attributes[0].Description : valueCollection[index].Trim();
            }
            return String.Join(EnumSeperatorCharacter.ToString() + " ", descriptions);
        }

        public static string Description(this Enum value)
        {
            return GetDescription(value);
        }

        public static string DefaultValue(this Enum value)
        {
            return GetDefaultValue(value);
        }

        public static System.Collections.IList ToList(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            // Enum.GetValues throws ArgumentException when the type is not an enum.
            Array array = Enum.GetValues(type);
            return array.Cast<Enum>().Select(value =>
                                        new KeyValuePair<Enum, string>(value, GetDescription(value))).ToList();
        }

        public static int ToInt(this Enum value)
        {
            // Convert.ToInt32 throws OverflowException for values outside the int range.
            return Convert.ToInt32(value);
        }
    }
}
