using System;

namespace PSLib
{
    /// <summary>
    /// Turns database and text values into plain types. Null and DBNull give the type's empty value,
    /// and so does a value that does not convert.
    /// </summary>
    public static class cDBFuncs
    {
        public static string ToString(object Value)
        {
            if (Value == null || Value is DBNull) return "";
            return Value.ToString();
        }

        public static long ToLong(object Value)
        {
            long? x = ToNullableLong(Value);
            return x.HasValue ? x.Value : 0;
        }

        /// <summary>
        /// Null for null, DBNull, "" or a value that does not convert.
        /// </summary>
        public static long? ToNullableLong(object Value)
        {
            if (Value == null || Value is DBNull) return null;
            if (Value is string && (string)Value == "") return null;
            try
            {
                return Convert.ToInt64(Value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads "True"/"False" (as bool.ToString() writes them) and numbers; false when it does not convert.
        /// </summary>
        public static bool ToBool(object Value)
        {
            if (Value == null || Value is DBNull) return false;
            try
            {
                return Convert.ToBoolean(Value);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
